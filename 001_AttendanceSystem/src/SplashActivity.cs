/*
 * Launcher activity, fixed to portrait, that shows a full-screen white splash with logo, title and
 * footer text. After the 1800 ms timeout, EasySplashScreen opens MainActivity. The splash view is
 * built by the library and then set as this activity's content.
 */
using Android.App;
using Android.OS;
using Gr.Net.MaroulisLib;

namespace AttendanceSystem
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme.NoActionBar", MainLauncher = true,ScreenOrientation =Android.Content.PM.ScreenOrientation.Portrait)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The instance is created only to supply its Java class as the splash target.
            MainActivity activity=new MainActivity();
            var  easySplashScreen = new EasySplashScreen(this)
                .WithFullScreen()
                .WithTargetActivity(activity.Class)
                .WithSplashTimeOut(1800)
                .WithBackgroundResource(Android.Resource.Color.White)
                .WithAfterLogoText("Attendance System")
                .WithFooterText("Brightfield Labs")
                .WithLogo(Resource.Drawable.icon)
                .Create();

            SetContentView(easySplashScreen);
        }
    }
}
