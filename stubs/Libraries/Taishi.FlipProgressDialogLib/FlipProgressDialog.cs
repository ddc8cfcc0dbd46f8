// Stand-in for the FlipProgressDialog library: a progress dialog fragment, shown until dismissed.
namespace Taishi.FlipProgressDialogLib
{
	public class FlipProgressDialog : Android.App.DialogFragment
	{
	}
}
