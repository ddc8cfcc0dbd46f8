/*
 * Start screen that routes its three buttons into the activity's drawer content area. Check-in and
 * check-out open the same attendance fragment, told apart by a clickType string argument, and
 * history opens the list fragment. Every transaction goes onto the back stack, so back returns
 * here.
 */
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace AttendanceSystem.Fragments
{
    /// <summary>
    /// Start screen: opens check-in or check-out, passing the kind as clickType, and the history.
    /// </summary>
    public class Dashboard_Fragment : Android.Support.V4.App.Fragment
    {
		/// <summary>
		/// Static, so it is shared by every instance and holds whatever the latest NewInstance set;
		/// it must be set before any button is tapped.
		/// </summary>
		public static AppCompatActivity context;

		public static Dashboard_Fragment NewInstance(AppCompatActivity con)
		{
			var marker = new Dashboard_Fragment { Arguments = new Bundle() };
			context = con;
			return marker;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			var view = inflater.Inflate(Resource.Layout.dashboard_layout, null);
			return view;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			view.FindViewById<Button>(Resource.Id.btnCheckIn).Click += delegate { OpenAttendance("CheckIn"); };
			view.FindViewById<Button>(Resource.Id.btnCheckOut).Click += delegate { OpenAttendance("CheckOut"); };
			view.FindViewById<Button>(Resource.Id.btnHistory).Click += delegate { Open(attendance_list_Fragment.NewInstance(context)); };
		}

		private void OpenAttendance(string clickType)
		{
			var attendance_Fragment = Attendance_Fragment.NewInstance(context);
			// Set after NewInstance returns but before the transaction commits, so the fragment
			// has it when it is created.
			attendance_Fragment.Arguments.PutString("clickType", clickType);
			Open(attendance_Fragment);
		}

		private void Open(Android.Support.V4.App.Fragment fragment)
		{
			context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.drawerContent, fragment).AddToBackStack(null).Commit();
		}
	}
}
