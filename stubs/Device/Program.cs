// Stand-in for the phone: starts the app's launcher activity, then plays the phone from typed commands, one a line,
// and prints the screen once the app is idle.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dhaval2404.ImagePickerLib;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Plugin.Media;
using Tsongkha.SpinnerDatePicker;
using Xamarin.Essentials;

namespace Device
{
	public class Phone
	{
		static readonly FieldInfo[] ids = typeof(AttendanceSystem.Resource.Id).GetFields();
		int events = Analytics.Events.Count, errors = Crashes.Errors.Count;

		// --data is the phone's storage, --proxy its network proxy.
		public Phone(string data, string proxy)
		{
			Application.DataDir = data;
			HttpClient.DefaultProxy = new WebProxy(proxy);
			Application.Activities.Clear();
			Dialog.Shown.Clear();
			var launcher = typeof(AttendanceSystem.Resource).Assembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			Looper.MainLooper.Send(() => Application.Context.StartActivity(new Intent(Application.Context, new Java.Lang.Class(launcher))));
		}

		public string Run(string command)
		{
			var words = command.Split(' ');
			string problem = null;
			Looper.MainLooper.WaitIdle(10000);
			Looper.MainLooper.Send(() =>
			{
				// Any exception, even one thrown by the app's own click handler, is caught and
				// printed ahead of the screen, where on Android an uncaught exception on the main
				// thread closes the app.
				try { Do(words); }
				catch (Exception e) { problem = "! " + e.Message + "\n"; }
			});
			Looper.MainLooper.WaitIdle(10000);
			return problem + Screen();
		}

		void Do(string[] words)
		{
			var activity = Application.Activities.LastOrDefault();
			string Rest(int i) => string.Join(" ", words.Skip(i));
			int Number(int i) => int.Parse(words[i], CultureInfo.InvariantCulture);
			View Find() => (ids.FirstOrDefault(f => f.Name == words[1])?.GetValue(null) is int id ? activity?.FindViewById<View>(id) : null) ?? throw new ArgumentException("no view " + words[1] + " on the screen");
			switch (words[0])
			{
				case "screen": break;
				case "tap": Find().PerformClick(); break;
				case "type": ((TextView)Find()).Text = Rest(2); break;
				case "pick": ((Spinner)Find()).SetSelection(Number(2)); break;
				case "item": ((ViewGroup)Find()).GetChildAt(Number(2)).PerformClick(); break;
				case "date": Dialog.Shown.OfType<DatePickerDialog>().Last().SetDate(Number(1), Number(2), Number(3)); break;
				case "ok": Dialog.Shown.Last().Dismiss(); break;
				case "back": activity.OnBackPressed(); break;
				case "gps": Geolocation.Position = words[1] == "off" ? null : new Location(double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture)); break;
				case "camera": CrossMedia.Current.Sees = Rest(1); break;
				case "gallery": ImagePicker.Gallery = words[1] == "cancel" ? null : Rest(1); break;
				default: throw new ArgumentException("unknown command " + words[0]);
			}
		}

		public string Screen()
		{
			var text = new StringBuilder();
			Looper.MainLooper.Send(() =>
			{
				var activity = Application.Activities.LastOrDefault();
				text.AppendLine("== " + (activity?.GetType().Name ?? "no activity: the app is closed") + " ==");
				Print(activity?.ContentView, text);
				foreach (var dialog in Dialog.Shown)
				{
					text.AppendLine("-- dialog: " + dialog.Title + " --");
					Print(dialog.ContentView, text);
				}
				lock (Analytics.Events)
					for (; events < Analytics.Events.Count; events++)
						text.AppendLine("analytics event: " + Analytics.Events[events]);
				lock (Crashes.Errors)
					for (; errors < Crashes.Errors.Count; errors++)
						text.AppendLine("crash report: " + Crashes.Errors[errors]);
			});
			return text.ToString();
		}

		static void Print(View view, StringBuilder text)
		{
			if (view == null || view.Visibility != ViewStates.Visible)
				return;
			var name = ids.FirstOrDefault(f => (int)f.GetValue(null) == view.Id)?.Name;
			var shows = view switch
			{
				TextView t => t.Text,
				ImageView i => i.Bitmap == null ? "(no image)" : "(" + i.Bitmap.Width + "x" + i.Bitmap.Height + " image)",
				Spinner s => string.Join(" | ", Enumerable.Range(0, s.Adapter?.Count ?? 0).Select(n => (n == s.SelectedItemPosition ? "*" : "") + s.Adapter.GetItem(n))),
				GridView g => g.ChildCount + " rows",
				_ => null,
			};
			if (name != null || shows != null)
				text.AppendLine(("  " + view.GetType().Name + " " + name).TrimEnd() + ": " + shows);
			if (view is GridView grid)
				for (int n = 0; n < grid.ChildCount; n++)
					text.AppendLine("    [" + n + "] " + string.Join(" | ", Texts(grid.GetChildAt(n))));
			else if (view is ViewGroup group)
				for (int n = 0; n < group.ChildCount; n++)
					Print(group.GetChildAt(n), text);
		}

		static IEnumerable<string> Texts(View view) => view is ViewGroup group
			? Enumerable.Range(0, group.ChildCount).SelectMany(n => Texts(group.GetChildAt(n)))
			: new[] { (view as TextView)?.Text };
	}

	static class Program
	{
		static void Main(string[] args)
		{
			string Setting(string name) => args[Array.IndexOf(args, name) + 1];
			var phone = new Phone(Setting("--data"), Setting("--proxy"));
			Console.Write(phone.Screen());
			for (string line; (line = Console.ReadLine()?.Trim()) != null && line != "quit";)
				if (line != "")
					Console.Write("> " + line + "\n" + phone.Run(line));
		}
	}
}
