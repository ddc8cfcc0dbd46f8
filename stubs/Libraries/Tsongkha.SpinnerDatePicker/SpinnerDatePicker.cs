// Stand-in for the SpinnerDatePicker library: a date dialog that the device answers; months are 0-based, as in the library.
using System;
using Android.App;
using Android.Widget;

namespace Tsongkha.SpinnerDatePicker
{
	// Shows the date as the device types it: year, 0-based month, day.
	public class DatePicker : TextView
	{
	}

	public class DatePickerDialog : Dialog
	{
		readonly DatePicker picker = new DatePicker();
		readonly IOnDateSetListener callback;
		readonly DateTime minDate, maxDate;

		internal DatePickerDialog(IOnDateSetListener callback, DateTime date, DateTime minDate, DateTime maxDate, bool showTitle, bool showDaySpinner)
		{
			this.callback = callback;
			this.minDate = minDate;
			this.maxDate = maxDate;
			picker.Text = date.Year + " " + (date.Month - 1) + (showDaySpinner ? " " + date.Day : "");
			SetContentView(picker);
			if (showTitle)
				SetTitle(date.ToString("ddd, dd MMM yyyy"));
		}

		// The device's answer: the date, kept inside the picker's range, goes to the callback.
		public void SetDate(int year, int monthOfYear, int dayOfMonth)
		{
			var date = new DateTime(year, monthOfYear + 1, dayOfMonth);
			date = date < minDate ? minDate : date > maxDate ? maxDate : date;
			Dismiss();
			callback.OnDateSet(picker, date.Year, date.Month - 1, date.Day);
		}

		public interface IOnDateSetListener
		{
			void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth);
		}
	}

	public class SpinnerDatePickerDialogBuilder
	{
		DatePickerDialog.IOnDateSetListener callback;
		DateTime defaultDate = DateTime.Today, minDate = DateTime.MinValue, maxDate = DateTime.MaxValue;
		bool showTitle = true, showDaySpinner = true;

		// The device draws no spinners, so neither the context nor the theme changes what it shows.
		public SpinnerDatePickerDialogBuilder Context(Android.Content.Context context) => this;

		public SpinnerDatePickerDialogBuilder SpinnerTheme(int spinnerTheme) => this;

		public SpinnerDatePickerDialogBuilder Callback(DatePickerDialog.IOnDateSetListener callback)
		{
			this.callback = callback;
			return this;
		}

		public SpinnerDatePickerDialogBuilder ShowTitle(bool showTitle)
		{
			this.showTitle = showTitle;
			return this;
		}

		public SpinnerDatePickerDialogBuilder ShowDaySpinner(bool showDaySpinner)
		{
			this.showDaySpinner = showDaySpinner;
			return this;
		}

		public SpinnerDatePickerDialogBuilder DefaultDate(int year, int monthIndexedFromZero, int day)
		{
			defaultDate = new DateTime(year, monthIndexedFromZero + 1, day);
			return this;
		}

		public SpinnerDatePickerDialogBuilder MaxDate(int year, int monthIndexedFromZero, int day)
		{
			maxDate = new DateTime(year, monthIndexedFromZero + 1, day);
			return this;
		}

		public SpinnerDatePickerDialogBuilder MinDate(int year, int monthIndexedFromZero, int day)
		{
			minDate = new DateTime(year, monthIndexedFromZero + 1, day);
			return this;
		}

		public DatePickerDialog Build() => new DatePickerDialog(callback, defaultDate, minDate, maxDate, showTitle, showDaySpinner);
	}
}
