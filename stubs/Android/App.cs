// Stand-in for Mono.Android's Android.App, Android.Content, Android.OS and Android.Net: activities on one main looper
// thread, shared preferences in the phone's storage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.Interop;

namespace Android
{
	public sealed class Resource
	{
		public sealed class Color
		{
			public const int White = 17170443;
		}

		public sealed class Layout
		{
			public const int SimpleSpinnerItem = 17367048;
		}
	}
}

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
	}

	public enum Result
	{
		Canceled = 0,
		Ok = -1,
	}

	public static class Application
	{
		// The phone's storage, set by the device.
		public static string DataDir { get; set; }
		public static Context Context { get; } = new Context();
		// The running activities, the current one last.
		public static List<Activity> Activities { get; } = new List<Activity>();
	}

	public class Activity : Context
	{
		public Activity()
		{
			LayoutInflater.App ??= GetType().Assembly.GetTypes().FirstOrDefault(t => t.Name == "Resource");
		}

		public View ContentView { get; private set; }
		public LayoutInflater LayoutInflater { get; } = new LayoutInflater();
		public FragmentManager FragmentManager { get; } = new FragmentManager();

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		public void SetContentView(int layoutResID) => ContentView = LayoutInflater.Inflate(layoutResID, null);

		public void SetContentView(View view) => ContentView = view;

		public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

		public void RunOnUiThread(Action action)
		{
			if (Looper.MainLooper.IsCurrentThread)
				action();
			else
				Looper.MainLooper.Post(action);
		}

		public void Finish()
		{
			lock (Application.Activities)
				Application.Activities.Remove(this);
		}

		/// <summary>
		/// Finishes at once in this stub; Android's Activity first pops the fragment back stack and
		/// finishes only when that stack is empty.
		/// </summary>
		public virtual void OnBackPressed() => Finish();

		internal void Create()
		{
			lock (Application.Activities)
				Application.Activities.Add(this);
			OnCreate(null);
		}
	}

	public class FragmentManager
	{
	}

	// A dialog fragment is work in progress while it shows: the device waits for it.
	public class DialogFragment : Java.Lang.Object
	{
		int showing;

		/// <summary>
		/// Manager and tag are ignored here and nothing is displayed; Android adds the fragment to
		/// that manager under the tag and shows its dialog.
		/// </summary>
		public void Show(FragmentManager manager, string tag)
		{
			if (Interlocked.Exchange(ref showing, 1) == 0)
				Interlocked.Increment(ref Looper.busy);
		}

		public void Dismiss()
		{
			if (Interlocked.Exchange(ref showing, 0) == 1)
				Interlocked.Decrement(ref Looper.busy);
		}
	}

	public class Dialog : Java.Lang.Object
	{
		// The open dialogs, the top one last.
		public static List<Dialog> Shown { get; } = new List<Dialog>();

		public string Title { get; private set; }
		public View ContentView { get; private set; }

		public void SetTitle(string title) => Title = title;

		public void SetContentView(View view) => ContentView = view;

		public void Show()
		{
			lock (Shown)
				Shown.Add(this);
		}

		public void Dismiss()
		{
			lock (Shown)
				Shown.Remove(this);
		}
	}
}

namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0,
	}

	public class Context : Java.Lang.Object
	{
		/// <summary>
		/// Each call makes a new object that rereads the file, and mode is ignored; Android returns
		/// one shared instance per name.
		/// </summary>
		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(Path.Combine(Android.App.Application.DataDir, "shared_prefs", name + ".xml"));

		public void StartActivity(Intent intent) => ((Android.App.Activity)Activator.CreateInstance(intent.Component.Type)).Create();
	}

	public class Intent : Java.Lang.Object
	{
		readonly Dictionary<string, string> extras = new Dictionary<string, string>();

		public Intent()
		{
		}

		public Intent(Context packageContext, Java.Lang.Class type)
		{
			Component = type;
		}

		internal Java.Lang.Class Component { get; }
		public Android.Net.Uri Data { get; set; }

		public Intent PutExtra(string name, string value)
		{
			extras[name] = value;
			return this;
		}

		public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? value : null;
	}

	public interface ISharedPreferences
	{
		string GetString(string key, string defValue);
		bool GetBoolean(string key, bool defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		void Apply();
	}

	// Android's own file: <map> holding <string name="key">value</string> and <boolean name="key" value="true" />.
	sealed class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
	{
		static readonly object files = new object();
		readonly string path;
		readonly Dictionary<string, XElement> values = new Dictionary<string, XElement>();

		public SharedPreferences(string path)
		{
			this.path = path;
			lock (files)
				if (File.Exists(path))
					foreach (var element in XElement.Load(path).Elements())
						values[(string)element.Attribute("name")] = element;
		}

		public string GetString(string key, string defValue) => values.TryGetValue(key, out var element) ? element.Value : defValue;

		public bool GetBoolean(string key, bool defValue) => values.TryGetValue(key, out var element) ? (bool)element.Attribute("value") : defValue;

		/// <summary>
		/// Returns the same object, so puts show in reads before Apply; an Android editor's changes
		/// stay hidden until commit or apply.
		/// </summary>
		public ISharedPreferencesEditor Edit() => this;

		public ISharedPreferencesEditor PutString(string key, string value) => Put(key, new XElement("string", value));

		public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, new XElement("boolean", new XAttribute("value", value)));

		ISharedPreferencesEditor Put(string key, XElement element)
		{
			element.SetAttributeValue("name", key);
			values[key] = element;
			return this;
		}

		/// <summary>
		/// Writes the file synchronously; Android's apply updates memory at once and writes to disk
		/// in the background.
		/// </summary>
		public void Apply()
		{
			lock (files)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XElement("map", values.Values)).Save(path);
			}
		}
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		Unspecified = -1,
		Portrait = 1,
	}
}

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public string GetString(string key, string defaultValue) => values.TryGetValue(key, out var value) ? value : defaultValue;

		public void PutString(string key, string value) => values[key] = value;
	}

	// The main thread's message queue; the device and tests post to it and wait until the app is idle.
	public sealed class Looper
	{
		// Work that the app awaits outside the queue: shown progress dialogs and running async tasks.
		internal static int busy;
		readonly List<(DateTime due, Action action)> queue = new List<(DateTime, Action)>();
		readonly Thread thread;
		bool running;

		Looper()
		{
			thread = new Thread(Loop) { IsBackground = true, Name = "main" };
			thread.Start();
		}

		public static Looper MainLooper { get; } = new Looper();
		public bool IsCurrentThread => Thread.CurrentThread == thread;

		public void Post(Action action, long delayMillis = 0)
		{
			lock (queue)
			{
				var due = DateTime.UtcNow.AddMilliseconds(delayMillis);
				var at = queue.FindIndex(q => q.due > due);
				queue.Insert(at < 0 ? queue.Count : at, (due, action));
				Monitor.Pulse(queue);
			}
		}

		// Runs the action on the main thread and returns when it is done.
		public void Send(Action action)
		{
			using var done = new ManualResetEventSlim();
			Post(() =>
			{
				try { action(); }
				finally { done.Set(); }
			});
			done.Wait();
		}

		// True once nothing is queued, running or awaited for a moment; false when the timeout comes first.
		public bool WaitIdle(int timeoutMillis)
		{
			var end = DateTime.UtcNow.AddMilliseconds(timeoutMillis);
			for (int quiet = 0; quiet < 5; Thread.Sleep(40))
			{
				if (DateTime.UtcNow > end)
					return false;
				lock (queue)
					quiet = queue.Count == 0 && !running && busy == 0 ? quiet + 1 : 0;
			}
			return true;
		}

		void Loop()
		{
			while (true)
			{
				Action action;
				lock (queue)
				{
					while (queue.Count == 0 || queue[0].due > DateTime.UtcNow)
						Monitor.Wait(queue, queue.Count == 0 ? Timeout.Infinite : Math.Max(1, (int)(queue[0].due - DateTime.UtcNow).TotalMilliseconds));
					action = queue[0].action;
					queue.RemoveAt(0);
					running = true;
				}
				// An exception is logged and the loop keeps going; on Android an uncaught
				// exception on the main thread ends the app.
				try { action(); }
				catch (Exception e) { Console.Error.WriteLine("FATAL EXCEPTION: main " + e); }
				finally { running = false; }
			}
		}
	}

	public abstract class AsyncTask : Java.Lang.Object
	{
		protected AsyncTask(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params);

		// Reaches the Java side's onPostExecute, as Android's own AsyncTask does.
		protected virtual unsafe void OnPostExecute(Java.Lang.Object result)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue[1];
			args[0] = new JniArgumentValue(result == null ? IntPtr.Zero : result.Handle);
			JNIEnv.CallMethod(Handle, "onPostExecute.(Ljava/lang/Object;)V", args);
		}

		public AsyncTask Execute(params Java.Lang.Object[] @params)
		{
			Interlocked.Increment(ref Looper.busy);
			// Each call gets its own thread and onPreExecute is never called. Android runs tasks
			// in turn on a shared background thread, calls onPreExecute first and throws if a task
			// is executed twice.
			new Thread(() =>
			{
				var result = DoInBackground(@params);
				Looper.MainLooper.Post(() => OnPostExecute(result));
				Interlocked.Decrement(ref Looper.busy);
			}).Start();
			return this;
		}
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		Uri(string path)
		{
			Path = path;
		}

		public string Path { get; }

		public static Uri FromFile(Java.IO.File file) => new Uri(file.Path);

		public override string ToString() => "file://" + Path;
	}
}
