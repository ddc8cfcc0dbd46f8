// Stand-in for the CurrentActivity plugin: keeps the activity that the app hands it.
using Android.App;
using Android.OS;

namespace Plugin.CurrentActivity
{
	public class CrossCurrentActivity
	{
		public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

		public Activity Activity { get; private set; }

		public void Init(Activity activity, Bundle bundle) => Activity = activity;
	}
}
