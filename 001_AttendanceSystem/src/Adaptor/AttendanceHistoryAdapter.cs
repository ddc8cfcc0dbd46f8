/*
 * Feeds a list of attendance records to a list view, one row per record showing its date and time
 * text. Tapping a row replaces the drawer content area with a detail fragment built from that one
 * record. The transaction goes onto the back stack, so back returns to this list.
 */
using System.Collections.Generic;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using AttendanceSystem.Fragments;
using AttendanceSystem.Model;

namespace AttendanceSystem.Adaptor
{
    /// <summary>
    /// One grid row a day: date and in/out time; a row's click opens that day's detail.
    /// </summary>
    public class AttendanceHistoryAdapter : BaseAdapter
    {
        protected AppCompatActivity context;
        protected List<AttendanceHistoryModel> lstData;

        public AttendanceHistoryAdapter(AppCompatActivity context, List<AttendanceHistoryModel> lstData)
        {
            this.context = context;
            this.lstData = lstData;
        }

        /// <summary>
        /// The count is read from the shared list on each call, so the list passed in must not be
        /// null.
        /// </summary>
        public override int Count => lstData.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = lstData[position];
            // A new row is inflated on every call and convertView is not reused, so each row gets
            // its own click handler bound to its own record.
            var view = context.LayoutInflater.Inflate(Resource.Layout.attendance_history_row, null);
            view.FindViewById<TextView>(Resource.Id.txtDate).Text = item.Date.ToString("dd/MMM/yyyy");
            view.FindViewById<TextView>(Resource.Id.txtTime).Text = item.Time;
            view.Click += delegate
            {
                var detail_Fragment = attendance_list_detail_Fragment.NewInstance(context, new List<AttendanceHistoryModel> { item });
                context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.drawerContent, detail_Fragment).AddToBackStack(null).Commit();
            };
            return view;
        }
    }
}
