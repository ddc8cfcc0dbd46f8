/*
 * Shows a list of attendance history records passed in by the caller, using the detail adapter and
 * without fetching on creation. NewInstance stores the activity and the list on the instance
 * rather than in a static field. The date button is hidden, but its click handler and OnDateSet
 * still work as they do in the history list: a month absent from lstData is fetched, appended, and
 * rebound.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using AttendanceSystem.Adaptor;
using AttendanceSystem.Lib;
using AttendanceSystem.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Tsongkha.SpinnerDatePicker;

namespace AttendanceSystem.Fragments
{
    public class attendance_list_detail_Fragment : Android.Support.V4.App.Fragment, DatePickerDialog.IOnDateSetListener
    {
		/// <summary>
		/// An instance field set by NewInstance, unlike the static field in the other list
		/// fragments.
		/// </summary>
		public AppCompatActivity context;
		private Button button1;
		private GridView gridview;
		private int cyear;
		private int cmonth;
		private int cday;
		List<AttendanceHistoryModel> lstData = new List<AttendanceHistoryModel>();
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public static attendance_list_detail_Fragment NewInstance(AppCompatActivity con,List<AttendanceHistoryModel> modelData)
		{
			var marker = new attendance_list_detail_Fragment { Arguments = new Bundle() };
			marker.context = con;
			// Holds the caller's list object itself, so records appended in OnDateSet also show up
			// in the caller's list.
			marker.lstData = modelData;
			return marker;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{

			base.OnCreateView(inflater, container, savedInstanceState);
			var view = inflater.Inflate(Resource.Layout.attendance_list_layout, null);
			return view;
		}
	

		public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
			button1 = view.FindViewById<Button>(Resource.Id.button1);
			// Hidden, so the date picker is not reachable from this view.
			button1.Visibility = ViewStates.Gone;
			gridview = view.FindViewById<GridView>(Resource.Id.gridview);
			cyear = DateTime.Now.Year;
			cmonth = DateTime.Now.Month - 1;
			cday = DateTime.Now.Day;
			// Binds the detail adapter to the records passed in. The adapter is not changed until
			// OnDateSet runs.
			var adapter = new AttendanceHistoryDetailAdapter(context, lstData);
			try
			{
				gridview.Adapter = null;
			}
			catch { }
			gridview.Adapter = adapter;
			button1.Click += (c, x) => {
				new SpinnerDatePickerDialogBuilder().Context(context)
					.Callback(this).SpinnerTheme(Resource.Style.NumberPickerStyle)
		.ShowTitle(true)
		.ShowDaySpinner(true)

		.DefaultDate(cyear, cmonth,cday)

		.MaxDate(2099, 0, 1)
		.MinDate(1900, 0, 1)


		.Build()
		.Show();
			};
		}

		public void OnDateSet(Tsongkha.SpinnerDatePicker.DatePicker view, int year, int monthOfYear, int dayOfMonth)
		{

			
			// monthOfYear is 0-based, as the picker's months are.
			var date = new DateTime(year, monthOfYear + 1, dayOfMonth);

			button1.SetText(date.ToString("dd/MMM/yyyy"), TextView.BufferType.Normal);

			// The server is queried only when no loaded record is in this month; new data is
			// appended, not replaced.
			var isExist = lstData.Where(x => x.Date.Year == date.Year && x.Date.Month == date.Month).FirstOrDefault();
			if (isExist == null)
			{ 
			var pref = new UserPreference();
			var userInfo = pref.GetUserInfo();

			var dialog = BaseActivity.ShowProgressDialog(context.FragmentManager);
			new Thread(new ThreadStart(delegate
			{
				var helper = new WebApiHelperMethod();

					var apiResponse = helper.GetData<ApiResponse<AttendanceHistoryModel>>("/Attendance/GetLoginHistory?userId=" + userInfo.Id + "&month=" + (monthOfYear + 1).ToString() + "&year=" + year.ToString());
					if (apiResponse != null && apiResponse.IsSuccess)
					{
						context.RunOnUiThread(() =>
						{
							lstData.AddRange(apiResponse.Data.ToList());
							// Rebinds with AttendanceHistoryAdapter, not the detail adapter used
							// in OnViewCreated, so after a fetch the grid uses that adapter.
							var adapter = new AttendanceHistoryAdapter(context, lstData);
							gridview.Adapter = adapter;
							adapter.NotifyDataSetChanged();
							cday = dayOfMonth;
							cyear = year;
							cmonth = monthOfYear;
						});
					}

					dialog.Dismiss();
			})).Start();
			}
		}
	}
}
