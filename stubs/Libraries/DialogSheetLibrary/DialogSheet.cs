// Stand-in for the DialogSheet library: a message dialog with a title, a message and a button that closes it.
using Android.App;
using Android.Content;
using Android.Widget;

namespace DialogSheetLibrary
{
	public class DialogSheet
	{
		readonly Dialog dialog = new Dialog();
		readonly TextView message = new TextView();
		readonly Button button = new Button();

		public DialogSheet(Context context)
		{
			var layout = new LinearLayout();
			layout.AddView(message);
			layout.AddView(button);
			dialog.SetContentView(layout);
			button.Click += delegate { dialog.Dismiss(); };
		}

		public DialogSheet SetTitle(string title)
		{
			dialog.SetTitle(title);
			return this;
		}

		public DialogSheet SetMessage(string text)
		{
			message.Text = text;
			return this;
		}

		public DialogSheet SetPositiveButton(string text)
		{
			button.Text = text;
			return this;
		}

		public void Show() => dialog.Show();
	}
}
