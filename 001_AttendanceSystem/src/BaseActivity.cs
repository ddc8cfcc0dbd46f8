/*
 * Static UI helpers that any screen can call with its own context. They cover message sheets with
 * one OK button, a flip-style progress dialog, App Center error reporting and recursive clearing
 * of text inputs.
 */
using System;
using Android.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using DialogSheetLibrary;
using Microsoft.AppCenter.Crashes;
using Taishi.FlipProgressDialogLib;

namespace AttendanceSystem
{
    public class BaseActivity : AppCompatActivity
    {
        public static void ShowMessage(Context context, string title, string message)
        {
            new DialogSheet(context)
                .SetTitle(title)
                .SetMessage(message)
                .SetPositiveButton("OK")
                .Show();
        }

        public static void ShowErrorMessage(Context context, string message)
        {
            ShowMessage(context, "Error", message);
        }

        public static void ShowSuccessMessage(Context context, string message)
        {
            ShowMessage(context, "Success", message);
        }

        /// <summary>
        /// Shows the dialog at once under an empty tag and returns it, so the caller must keep it
        /// and dismiss it when the work ends.
        /// </summary>
        public static FlipProgressDialog ShowProgressDialog(Android.App.FragmentManager fragmentManager)
        {
            var dialog = new FlipProgressDialog();
            dialog.Show(fragmentManager, "");
            return dialog;
        }

        public static void TrackCrashError(Exception ex)
        {
            Crashes.TrackError(ex);
        }

        /// <summary>
        /// Walks the view tree depth first: EditTexts are emptied, nested groups are searched and
        /// any other view is left alone. For example, a form holding one EditText and a layout with
        /// two more clears all three.
        /// </summary>
        public static void ClearFields(ViewGroup group)
        {
            for (int i = 0; i < group.ChildCount; i++)
            {
                var child = group.GetChildAt(i);
                if (child is EditText editText)
                {
                    editText.Text = string.Empty;
                }
                else if (child is ViewGroup childGroup)
                {
                    ClearFields(childGroup);
                }
            }
        }
    }
}
