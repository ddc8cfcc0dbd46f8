// Stand-in for the App Center analytics and crash service: records the events and errors the app reports; the device prints them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Analytics
{
	public static class Analytics
	{
		public static List<string> Events { get; } = new List<string>();

		public static void TrackEvent(string name, IDictionary<string, string> properties = null)
		{
			lock (Events)
				Events.Add(name + string.Concat((properties ?? new Dictionary<string, string>()).Select(p => " " + p.Key + " " + p.Value)));
		}
	}
}

namespace Microsoft.AppCenter.Crashes
{
	public static class Crashes
	{
		public static List<string> Errors { get; } = new List<string>();

		public static void TrackError(Exception exception)
		{
			lock (Errors)
				Errors.Add(exception.GetType().Name + ": " + exception.Message);
		}
	}
}
