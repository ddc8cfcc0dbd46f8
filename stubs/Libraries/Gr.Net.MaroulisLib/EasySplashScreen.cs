// Stand-in for the EasySplashScreen library: builds the splash view and, after the timeout, opens the target activity.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Gr.Net.MaroulisLib
{
	public class EasySplashScreen
	{
		readonly Activity activity;
		Java.Lang.Class targetActivity;
		int timeout, backgroundResource, logo;
		string afterLogoText, footerText;

		public EasySplashScreen(Activity activity)
		{
			this.activity = activity;
		}

		// The device shows no status bar, so every screen is full.
		public EasySplashScreen WithFullScreen() => this;

		public EasySplashScreen WithTargetActivity(Java.Lang.Class targetActivity)
		{
			this.targetActivity = targetActivity;
			return this;
		}

		public EasySplashScreen WithSplashTimeOut(int timeout)
		{
			this.timeout = timeout;
			return this;
		}

		public EasySplashScreen WithBackgroundResource(int resId)
		{
			backgroundResource = resId;
			return this;
		}

		public EasySplashScreen WithAfterLogoText(string text)
		{
			afterLogoText = text;
			return this;
		}

		public EasySplashScreen WithFooterText(string text)
		{
			footerText = text;
			return this;
		}

		public EasySplashScreen WithLogo(int logo)
		{
			this.logo = logo;
			return this;
		}

		public View Create()
		{
			var layout = new LinearLayout();
			layout.SetBackgroundResource(backgroundResource);
			var image = new ImageView();
			image.SetImageResource(logo);
			layout.AddView(image);
			layout.AddView(new TextView { Text = afterLogoText });
			layout.AddView(new TextView { Text = footerText });
			Looper.MainLooper.Post(() =>
			{
				activity.StartActivity(new Intent(activity, targetActivity));
				activity.Finish();
			}, timeout);
			return layout;
		}
	}
}
