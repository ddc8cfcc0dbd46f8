/*
 * Lets a user check in: it takes a photo, checks that the device is within range of the chosen
 * location, and posts the photo, coordinates and remarks to the web API. When the view is created,
 * two background threads load the last login time and the list of locations and fill the labels
 * and the spinner on the UI thread. The capture button fills filePath, either straight from the
 * camera or later in OnActivityResult when the gallery picker is used. Submit reads filePath and
 * the loaded locations list on a worker thread. NewInstance must set the static context before the
 * view is created.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Plugin.CurrentActivity;
using Android.Graphics.Drawables;
using System.IO;
using System.Threading;
using Taishi.FlipProgressDialogLib;
using Android.Support.V7.App;
using Android.Support.Design.Widget;
using AttendanceSystem.Lib;
using System.Threading.Tasks;
using Uri = Android.Net.Uri;
using Android.Content;
using Android.Content.PM;
using Android.Support.V4.App;
using Xamarin.Essentials;
using AttendanceSystem.Model;
using System.Collections.Generic;
using System.Linq;
using System;
using Dhaval2404.ImagePickerLib;
using DialogSheetLibrary;
using Microsoft.AppCenter.Analytics;
namespace AttendanceSystem.Fragments
{
    public class Attendance_Fragment : Android.Support.V4.App.Fragment
    {
		/// <summary>
		/// Static, so it is shared by every instance and the last NewInstance call sets it. All
		/// dialogs, messages, RunOnUiThread posts and the media plugin init go through it.
		/// </summary>
		public static AppCompatActivity context;
		/// <summary>
		/// Read from Arguments in OnCreateView with "" as the default. NewInstance puts nothing in
		/// the Bundle, so it stays "" unless a caller adds the key. It is stored with
		/// SaveCheckInPref only after a successful submit.
		/// </summary>
		private string clickType = string.Empty;
		private Dhaval2404.ImagePickerLib.ImagePicker.Builder builder;
		private ImageView image;
		/// <summary>
		/// Path of the image that submit compresses and uploads. It is reset on each OnViewCreated
		/// and set by the camera branch or by OnActivityResult.
		/// </summary>
		private string filePath;
		/// <summary>
		/// Empty until the location drop-down load succeeds. Submit looks up the spinner's selected
		/// name here to get the target coordinates and allowed distance.
		/// </summary>
		List<LocationModel> locations = new List<LocationModel>();

		public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Stores the activity in the static context field rather than on the instance, so an older
        /// instance that is still alive uses the newest activity.
        /// </summary>
        public static Attendance_Fragment NewInstance(AppCompatActivity con)
        {
			var marker = new Attendance_Fragment { Arguments = new Bundle() };
			context = con;
			return marker;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

			clickType = Arguments.GetString("clickType", "");
			var view = inflater.Inflate(Resource.Layout.attendance_layout, null);
			return view;
        }        

        public override void OnViewStateRestored(Android.OS.Bundle savedInstanceState)
        {
            base.OnViewStateRestored(savedInstanceState);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // Registers the activity with the current-activity plugin so that TakePhotoAsync below
            // has an activity to launch the camera from.
            CrossCurrentActivity.Current.Init(context, savedInstanceState);
			UserPreference user_pref = new UserPreference();
			var userInfo = user_pref.GetUserInfo();
			// Cleared so that a photo from an earlier view of this fragment is not submitted
			// again.
			filePath = string.Empty;
			var lblEditName = view.FindViewById<TextView>(Resource.Id.lblEditName);
			var lblInTime = view.FindViewById<TextView>(Resource.Id.lblInTime);
			var lblEditInTime = view.FindViewById<TextView>(Resource.Id.lblEditInTime);
			var txtStatusRemarks = view.FindViewById<TextInputEditText>(Resource.Id.txtStatusRemarks);
			var btnCapture = view.FindViewById<ImageButton>(Resource.Id.btnCapture);
			var spinnerLocation = view.FindViewById<Spinner>(Resource.Id.spinnerLocation);
			var btnSubmit = view.FindViewById<Button>(Resource.Id.btnSubmit);
			image = view.FindViewById<ImageView>(Resource.Id.image);
			var helper = new WebApiHelperMethod();
			btnCapture.Click += async delegate
			{
				try
				{
					// UseGallery is nullable, so both null and false take the camera path.
					if (userInfo.UseGallery != null && userInfo.UseGallery == true)
					{
						// The gallery picker returns through OnActivityResult, which sets
						// filePath for submit.
						builder = new ImagePicker.Builder(this);
						// Gallery only, square crop, compressed and capped at 1080 by 1080 pixels
						// before the result is returned to OnActivityResult.
						builder.GalleryOnly();
						builder.CropSquare();
						builder.Compress(1024);
						builder.MaxResultSize(1080, 1080);
						builder.Start();
					}
					else
					{
						// The file name is the first space-separated word of the user's name, an
						// underscore, and a ddMMyyyyhhmmss timestamp; hh is the 12-hour clock.
						var picture = await Plugin.Media.CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
						{
							Directory = "Attendance",
							AllowCropping = true,
							DefaultCamera = Plugin.Media.Abstractions.CameraDevice.Front,
							CompressionQuality = 60,
							Name = userInfo.Name.Split(' ')[0] + "_" + DateTime.Now.ToString("ddMMyyyyhhmmss"),
							PhotoSize = Plugin.Media.Abstractions.PhotoSize.Medium
						});
						// A null result leaves filePath and the preview as they were.
						if (picture == null)
						{
							return;
						}
						var imageBitmap = BitmapFactory.DecodeFile(picture.Path);
						filePath = picture.Path;
						image.SetImageBitmap(imageBitmap);
						// Only the path string is kept after dispose; submit decodes the file
						// again from that path.
						picture.Dispose();
					}
				}
				catch (Exception ex)
				{
					// On failure filePath is not changed, and the error is shown and also tracked.
					BaseActivity.ShowMessage(context, "Error", ex.Message);
					BaseActivity.TrackCrashError(ex);
				}
			};

			btnSubmit.Click += delegate
			{					
				// Shown on the UI thread before the worker starts. Each exit path in the worker
				// dismisses it.
				var dialog2 = BaseActivity.ShowProgressDialog(context.FragmentManager);
				// Runs on its own thread because the Wait below and the synchronous API post
				// block.
				new Thread(new ThreadStart(delegate
				{
					try
					{
						var task = Task<MobileLocationModel>.Run(async () =>
						{
							var userLocation = await user_pref.GetLocation();
							return userLocation;
						});
						// With OnlyOnRanToCompletion, a faulted location lookup cancels this
						// continuation. Wait then throws, and the catch below reports the inner
						// exception.
						task.ContinueWith((antecedent) =>
						{
							var apiHelper = new WebApiHelperMethod();
							if (task.IsCompleted == true)
							{
								MobileLocationModel userLocation = task.Result;
								// A latitude of exactly 0 is treated as no location fix.
								if (userLocation.Latitude == 0)
								{
									context.RunOnUiThread(() =>
									{
										BaseActivity.ShowErrorMessage(context, "Location Not found.Please turn on your mobile location");
									});
									dialog2.Dismiss();
									return;
								}
								// Saved before the distance check, so the choice is remembered
								// even when the check-in is rejected. The location load reads it
								// back to preselect the spinner.
								user_pref.SaveLocationPref(spinnerLocation.SelectedItem.ToString());
								// Takes the first location whose name matches; among duplicate
								// names the earlier entry wins.
								var location = locations.Where(x => x.LocationName == spinnerLocation.SelectedItem.ToString()).FirstOrDefault();
								var distance = Xamarin.Essentials.Location.CalculateDistance(new Xamarin.Essentials.Location(location.LocationLat, location.LocationLong), new Xamarin.Essentials.Location(Convert.ToDouble(userLocation.Latitude), Convert.ToDouble(userLocation.Longitude)), Xamarin.Essentials.DistanceUnits.Kilometers);
								// The distance is in kilometres and is rounded to three places
								// (metres) before the comparison. With Distance 0.15, a distance
								// of 0.1504 rounds to 0.150 and passes, while 0.1506 rounds to
								// 0.151 and is rejected.
								if (Math.Round(distance,3) > location.Distance)
								{
									context.RunOnUiThread(() =>
									{
										BaseActivity.ShowErrorMessage(context, "You are not inside the location.Please reach center for Check In");
										try
										{
											// Logs the rejected attempt, with name and
											// coordinates, as an analytics event. Failures are
											// swallowed so that the error message still shows.
											Dictionary<string, string> dt = new Dictionary<string, string>();
											dt.Add("User Location Info:-", "Date: "+DateTime.Now.ToString()+ " | "+ userInfo.Name+ " | Lat: " + userLocation.Latitude + " | Long: "+userLocation.Longitude);
											Analytics.TrackEvent(userInfo.UserName + " Location Event",dt);
										}
										catch
										{
										}
                                    });
									dialog2.Dismiss();
									return;
								}
								
								// filePath is set by the camera or the gallery picker; if it is empty,
								// DecodeFile gets no usable file and the Compress call fails, which the
								// catch below shows.
								var model = new AttendanceModel { UserId = userInfo.Id, FileName = System.IO.Path.GetFileName(filePath), Remarks = txtStatusRemarks.Text, Longitude = userLocation.Longitude, Latitude = userLocation.Latitude };
								// Decodes the picked file and re-encodes it as JPEG at quality 40
								// into ImageBytes. Only the bare file name goes in FileName.
								using (Bitmap b = BitmapFactory.DecodeFile(filePath))
								{
									using (MemoryStream memoryStream = new MemoryStream())
									{
										b.Compress(Bitmap.CompressFormat.Jpeg, 40, memoryStream);
										model.ImageBytes = memoryStream.ToArray();
									}
								}
								// Synchronous post. A null response means no usable reply and
								// shows a generic error.
								var apiResponse = apiHelper.PostDataList<ApiResponse<object>>("/Attendance/SubmitAttendance", model);
								if (apiResponse!=null)
								{
									if (apiResponse.IsSuccess)
									{
										user_pref.SaveCheckInPref(clickType);
										context.RunOnUiThread(() =>
										{
											BaseActivity.ShowSuccessMessage(context, apiResponse.Message);
										});
										dialog2.Dismiss();
										context.RunOnUiThread(() =>
										{
											// Clears the inputs in the scroll view and the
											// preview, then swaps in the dashboard with a
											// back-stack entry so Back returns here.
											BaseActivity.ClearFields(view.FindViewById<ScrollView>(Resource.Id.linearLayout2));
											try
											{
												view.FindViewById<ImageView>(Resource.Id.image).SetImageDrawable(null);
												var dashboard_Fragment = Dashboard_Fragment.NewInstance(context);
												context.SupportFragmentManager.BeginTransaction().Replace(Resource.Id.drawerContent, dashboard_Fragment).AddToBackStack(null).Commit();
											}
											catch(Exception ex)
											{
												context.RunOnUiThread(() =>
												{
													BaseActivity.TrackCrashError(ex);
												});
											}
										});
									}
									else
									{
										context.RunOnUiThread(() =>
										{
											BaseActivity.ShowErrorMessage(context, apiResponse.Message);
										});
										dialog2.Dismiss();
									}
								}
								else
								{
									context.RunOnUiThread(() =>
									{
										BaseActivity.ShowErrorMessage(context, "Something went wrong");
									});
									dialog2.Dismiss();
								}
							}
						}, TaskContinuationOptions.OnlyOnRanToCompletion).Wait();
					}
					catch(Exception ex)
					{
						context.RunOnUiThread(() =>
						{
							// GetBaseException unwraps the AggregateException thrown by Wait, so
							// the innermost message is shown.
							BaseActivity.ShowErrorMessage(context, ex.GetBaseException().Message);
							BaseActivity.TrackCrashError(ex);
						});
						dialog2.Dismiss();
					}
				})).Start(); };


			// This dialog is dismissed only by the location-list thread; the login-time thread
			// does not touch it.
			var dialog = BaseActivity.ShowProgressDialog(context.FragmentManager);
			new Thread(new ThreadStart(delegate
			{
				var apiResponses = helper.GetData<ApiResponse<TimeSpan>>("/Attendance/GetLoginTime?userId=" + userInfo.Id);
				context.RunOnUiThread(() =>
				{
					lblInTime.Visibility = ViewStates.Gone;
					lblEditInTime.Visibility = ViewStates.Gone;
					// Both time labels stay hidden unless a response arrives with a non-zero time.
					// For example, 9 h 5 min is shown as "09:05".
					if (apiResponses != null && apiResponses.Record!=TimeSpan.Zero)
					{
						lblEditInTime.Visibility = ViewStates.Visible;
						lblInTime.Visibility = ViewStates.Visible;
						lblEditInTime.Text = apiResponses.Record.ToString(@"hh\:mm");
					}
					// The name is set whatever the login-time call returned.
					lblEditName.Text = userInfo.Name;
				});
			})).Start();


			new Thread(new ThreadStart(delegate
			{
				var apiResponse = helper.GetData<ApiResponse<LocationModel>>("/Attendance/GetLocationDropDown");
				context.RunOnUiThread(() =>
				{
					if (apiResponse != null && apiResponse.IsSuccess)
					{
						// Replaces the list that submit searches, and the spinner shows the names
						// in response order.
						locations =apiResponse.Data.ToList();
						var locationList = apiResponse.Data.Select(x => x.LocationName).ToList();
						var adapter = new ArrayAdapter<string>(context, Android.Resource.Layout.SimpleSpinnerItem, locationList);
						spinnerLocation.Adapter = adapter;
						try
						{
							// Preselects the last saved location. Any error from the lookup is
							// ignored, which leaves the spinner on its default item.
							if (!string.IsNullOrEmpty(user_pref.GetLocationPref()))
							{
								spinnerLocation.SetSelection(adapter.GetPosition(user_pref.GetLocationPref()));
							}
						}
						catch
						{

						}
						
					}
					// Dismissed whether or not the load succeeded.
					dialog.Dismiss();
				});
			})).Start();

		}

		/// <summary>
		/// Handles every request code and reads only resultCode. Ok shows the picked image and
		/// stores its file path for submit. Canceled shows the text that the picker's GetError
		/// gives for the intent. Any other code shows "Task Cancelled".
		/// </summary>
		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if (resultCode == (int)Android.App.Result.Ok)
			{
				var uri = data.Data;
				image.SetImageURI(uri);
				var file = Dhaval2404.ImagePickerLib.ImagePicker.MCompanion.GetFile(data);
				filePath = file.Path; //returns File from Intent Result
			}
			else if (resultCode == (int)Android.App.Result.Canceled)
			{
				BaseActivity.ShowMessage(context, "Error", Dhaval2404.ImagePickerLib.ImagePicker.MCompanion.GetError(data));

			}
			else
			{
				BaseActivity.ShowMessage(context, "Error", "Task Cancelled");
			}
		}
	}
}
