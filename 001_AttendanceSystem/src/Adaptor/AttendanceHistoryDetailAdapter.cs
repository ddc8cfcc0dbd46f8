/*
 * Shows one attendance record in full. It keeps the base adapter's list, count and ids but builds
 * a richer row, with the remarks, photo file names and check-in and check-out coordinates. It adds
 * no click handler.
 */
using System.Collections.Generic;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using AttendanceSystem.Model;

namespace AttendanceSystem.Adaptor
{
    /// <summary>
    /// The day's record in full: remarks, file names and coordinates of the check-in and the check-out.
    /// </summary>
    public class AttendanceHistoryDetailAdapter : AttendanceHistoryAdapter
    {
        public AttendanceHistoryDetailAdapter(AppCompatActivity context, List<AttendanceHistoryModel> lstData) : base(context, lstData)
        {
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = lstData[position];
            // The detail layout must contain all eight text views looked up below; a missing id
            // gives null and the assignment that follows throws.
            var view = context.LayoutInflater.Inflate(Resource.Layout.attendance_history_detail_row, null);
            view.FindViewById<TextView>(Resource.Id.txtDate).Text = item.Date.ToString("dd/MMM/yyyy");
            view.FindViewById<TextView>(Resource.Id.txtTime).Text = item.Time;
            view.FindViewById<TextView>(Resource.Id.txtInRemarks).Text = "In Remarks: " + item.InRemarks;
            view.FindViewById<TextView>(Resource.Id.txtOutRemarks).Text = "Out Remarks: " + item.OutRemarks;
            view.FindViewById<TextView>(Resource.Id.txtInFileName).Text = "In Photo: " + item.InFileName;
            view.FindViewById<TextView>(Resource.Id.txtOutFileName).Text = "Out Photo: " + item.OutFileName;
            // String concatenation turns a null field into empty text, so a missing coordinate
            // shows only the label and the comma.
            view.FindViewById<TextView>(Resource.Id.txtInLocation).Text = "In Location: " + item.InLat + ", " + item.InLong;
            view.FindViewById<TextView>(Resource.Id.txtOutLocation).Text = "Out Location: " + item.OutLat + ", " + item.OutLong;
            return view;
        }
    }
}
