/*
 * Launch screen locked to portrait: it loads the main layout and puts the dashboard in its drawer
 * content area.
 */
using Android.App;
using Android.OS;
using AttendanceSystem.Fragments;

namespace AttendanceSystem
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MainActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_main);

            var dashboard_Fragment = Dashboard_Fragment.NewInstance(this);
            // Not added to the back stack, so back from the dashboard leaves the activity instead
            // of showing an empty area.
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.drawerContent, dashboard_Fragment).Commit();
        }
    }
}
