/*
 * Shows the user's attendance history in a grid and lets them pick a date to load further months.
 * OnViewCreated loads the history on a background thread, fills lstData and binds the adapter on
 * the UI thread, and only then wires the date button. OnDateSet, the picker callback, fetches a
 * month only when lstData has no record from it, and appends the results. The static context set
 * by NewInstance carries every dialog and UI-thread post.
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
    public class attendance_list_Fragment : Android.Support.V4.App.Fragment, DatePickerDialog.IOnDateSetListener
    {
		public static AppCompatActivity context;
		private Button button1;
		private GridView gridview;
		/// <summary>
		/// Default date for the picker. The month is 0-based like the picker's, and all three
		/// change only after a month fetch succeeds.
		/// </summary>
		private int cyear;
		private int cmonth;
		private int cday;
		/// <summary>
		/// Grows as months are appended and is never trimmed except by the reload in OnViewCreated.
		/// </summary>
		List<AttendanceHistoryModel> lstData = new List<AttendanceHistoryModel>();
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public static attendance_list_Fragment NewInstance(AppCompatActivity con)
		{
			var marker = new attendance_list_Fragment { Arguments = new Bundle() };
			context = con;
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
			gridview = view.FindViewById<GridView>(Resource.Id.gridview);
			var pref = new UserPreference();
			var userInfo = pref.GetUserInfo();
			cyear = DateTime.Now.Year;
			// The picker counts months from 0, so March (3) is stored as 2.
			cmonth = DateTime.Now.Month - 1;
			cday = DateTime.Now.Day;
			var dialog = BaseActivity.ShowProgressDialog(context.FragmentManager);
			new Thread(new ThreadStart(delegate
			{
				var helper = new WebApiHelperMethod();

				var apiResponse = helper.GetData<ApiResponse<AttendanceHistoryModel>>("/Attendance/GetLoginHistory?userId="+ userInfo.Id+"&month=0&year=0");
				if (apiResponse != null && apiResponse.IsSuccess)
				{

					context.RunOnUiThread(() =>
					{
						// The fragment keeps lstData when Back re-creates its view, so the load starts it afresh.
						lstData.Clear();
						lstData.AddRange(apiResponse.Data.ToList());
						var adapter = new AttendanceHistoryAdapter(context, lstData);
						try
						{
							gridview.Adapter = null;
						}
						catch { }
						gridview.Adapter = adapter;
						// Wired only after a successful load, so the date button does nothing if
						// the first request fails.
						button1.Click += (c, x) => {
							new SpinnerDatePickerDialogBuilder().Context(context)
								.Callback(this).SpinnerTheme(Resource.Style.NumberPickerStyle)
					.ShowTitle(true)
					.ShowDaySpinner(true)

					.DefaultDate(cyear, cmonth, cday)

					.MaxDate(2099, 0, 1)
					.MinDate(1900, 0, 1)


					.Build()
					.Show();
						};
					});
				}

				// Called from the worker thread, after either outcome.
				dialog.Dismiss();
			})).Start();
		}	

		public void OnDateSet(Tsongkha.SpinnerDatePicker.DatePicker view, int year, int monthOfYear, int dayOfMonth)
		{
			// monthOfYear is 0-based, as the picker's months are.
			var date = new DateTime(year, monthOfYear + 1, dayOfMonth);

			button1.SetText(date.ToString("dd/MMM/yyyy"), TextView.BufferType.Normal);

			// A month already in lstData skips the fetch. Days outside the loaded months are
			// missing, so picking one fetches that month and appends it.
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
							// Appended without removing duplicates. The grid gets a new adapter
							// over the whole list.
							lstData.AddRange(apiResponse.Data.ToList());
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
