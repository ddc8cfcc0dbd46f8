/*
 * Reads and writes three private Android preference stores: one for the logged-in user, one for
 * the last check-in type and date, and one for a saved location string. It also takes a single GPS
 * fix through Xamarin.Essentials. SaveCheckInPref stamps its entry with the CurrentDate stored by
 * SaveUserPref, so the check-in date is empty unless a user was saved first. GetLocation never
 * throws for location failures; it reports them through ErrorMessage on the returned model.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using AttendanceSystem.Model;
using Plugin.CurrentActivity;
using System.Threading.Tasks;
using System.Threading;
using Xamarin.Essentials;

namespace AttendanceSystem.Lib
{
    public class UserPreference
    {
        /// <summary>
        /// Supplies the token passed to the current location request; GetLocation replaces it with
        /// a new source on each call.
        /// </summary>
        CancellationTokenSource cts;

        /// <summary>
        /// The date comes from the stored login CurrentDate, not from the device clock. If no user
        /// has been saved, an empty string is written.
        /// </summary>
        public void SaveCheckInPref(string prefType)
        {
            var userInfo = GetUserInfo();

            ISharedPreferences prefs = Application.Context.GetSharedPreferences("checkInPref", FileCreationMode.Private);
            ISharedPreferencesEditor editor = prefs.Edit();
            editor.PutString("prefType", prefType);
            editor.PutString("Date", userInfo.CurrentDate);
            // Apply updates the in-memory preferences at once and writes them to disk in the
            // background.
            editor.Apply();
        }

        public void SaveLocationPref(string location)
        {
            var userInfo = GetUserInfo();

            // Locations go to their own store, so saving one never touches the check-in or login
            // entries.
            ISharedPreferences prefs = Application.Context.GetSharedPreferences("locInPref", FileCreationMode.Private);
            ISharedPreferencesEditor editor = prefs.Edit();
            editor.PutString("location", location);
            editor.Apply();
        }

        public string GetLocationPref()
        {
            ISharedPreferences prefs = Application.Context.GetSharedPreferences("locInPref", FileCreationMode.Private);
            // Returns an empty string when no location has been saved.
            return prefs.GetString("location", "");
        }

        public CheckPrefModel GetCheckInPref()
        {
            ISharedPreferences prefs = Application.Context.GetSharedPreferences("checkInPref", FileCreationMode.Private);
            DateTime? date = null;
            // A missing key comes back as "", which leaves date null rather than attempting a
            // parse.
            if (!string.IsNullOrEmpty(prefs.GetString("Date", "")))
            {
                // Convert.ToDateTime parses with the current culture and throws FormatException
                // for text it cannot read as a date.
                date = Convert.ToDateTime(prefs.GetString("Date", ""));
            }
            // prefType is "" when nothing has been saved.
            var checkIn = new CheckPrefModel()
            {
                prefType = prefs.GetString("prefType", ""),
                Date = date,
            };
            return checkIn;
        }

        /// <summary>
        /// Stores the user fields, the password as given, and a flag that defaults to false;
        /// GetUserInfo reads them back under the same keys.
        /// </summary>
        public void SaveUserPref(UserInfoModel userInfo, string password)
        {
            ISharedPreferences prefs = Application.Context.GetSharedPreferences(Constant.Login_prefs, FileCreationMode.Private);
            ISharedPreferencesEditor editor = prefs.Edit();
            editor.PutString(Constant.LoggedInUserId, userInfo.Id);
            editor.PutString(Constant.LoggedInName, userInfo.Name);
            editor.PutString(Constant.LoggedInUserName, userInfo.UserName);
            editor.PutString(Constant.LoggedInMobile, userInfo.Mobile);
            editor.PutString(Constant.LoggedInEmail, userInfo.Email);
            editor.PutString(Constant.LoggedInPassword, password);
            editor.PutString("Designation", userInfo.Designation);
            editor.PutString("CurrentDate", userInfo.CurrentDate);
            // A null UseGallery is stored as false, so a later read cannot tell "unset" from
            // "false".
            editor.PutBoolean("UseGallery", userInfo.UseGallery.HasValue ? userInfo.UseGallery.Value : false);
            editor.Apply();
        }

        /// <summary>
        /// Every missing string defaults to "", so an empty store yields a model with empty strings
        /// and UseGallery false, never null fields.
        /// </summary>
        public UserInfoModel GetUserInfo()
        {
            ISharedPreferences prefs = Application.Context.GetSharedPreferences(Constant.Login_prefs, FileCreationMode.Private);

            var validUser = new UserInfoModel()
            {
                Id = prefs.GetString(Constant.LoggedInUserId, ""),
                Name = prefs.GetString(Constant.LoggedInName, ""),
                UserName = prefs.GetString(Constant.LoggedInUserName, ""),
                Mobile = prefs.GetString(Constant.LoggedInMobile, ""),
                Email = prefs.GetString(Constant.LoggedInEmail, ""),
                Password = prefs.GetString(Constant.LoggedInPassword, ""),
                Designation = prefs.GetString("Designation", ""),
                CurrentDate= prefs.GetString("CurrentDate", ""),
                UseGallery= prefs.GetBoolean("UseGallery", false),
            };

            return validUser;
        }


        /// <summary>
        /// Asks for the best accuracy and allows up to 10 seconds. On any failure, Latitude and
        /// Longitude stay 0 and ErrorMessage carries the reason. On success, ErrorMessage stays
        /// null.
        /// </summary>
        public async Task<MobileLocationModel> GetLocation()
        {
            MobileLocationModel mobileLocation = new MobileLocationModel();
            try
            {
                var request = new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(10));
                cts = new CancellationTokenSource();
                // ConfigureAwait(false) lets the rest of this method run off the caller's context;
                // nothing after it touches the UI.
                var location = await Geolocation.GetLocationAsync(request, cts.Token).ConfigureAwait(false);

                // A null result means no fix was obtained, which is reported as a message rather
                // than as zero coordinates.
                if (location == null)
                {
                    mobileLocation.ErrorMessage="Please Turn GPS ON.";
                    return mobileLocation;   
                }

                // The platform gives doubles; they are converted to decimal to match the model and
                // AttendanceModel.
                mobileLocation.Latitude= Convert.ToDecimal(location.Latitude);
                mobileLocation.Longitude = Convert.ToDecimal(location.Longitude);
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Handle not supported on device exception
                mobileLocation.ErrorMessage = "Handle not supported on device exception : "+ fnsEx.Message;
                return mobileLocation;
            }

            catch (FeatureNotEnabledException fneEx)
            {
                // Handle not enabled on device exception
                mobileLocation.ErrorMessage = "Feature not enabled on device exception : " + fneEx.Message;
                return mobileLocation;
            }
            catch (PermissionException pEx)
            {
                // Handle permission exception
                mobileLocation.ErrorMessage = "Handle permission exception : " + pEx.Message;
                return mobileLocation;
            }
            catch (Exception ex)
            {
                // Unable to get location
                mobileLocation.ErrorMessage = "Unable to get location exception : " + ex.Message;
                return mobileLocation;
                
            }

            // Reached only on success, with both coordinates set and ErrorMessage null.
            return mobileLocation;
        }


    }

    /// <summary>
    /// Callers should check ErrorMessage first, since coordinates of 0 can also mean a failed
    /// request.
    /// </summary>
    public class MobileLocationModel
    {
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class CheckPrefModel
    {
        public string prefType { get; set; }
        /// <summary>
        /// Null when no check-in date has been stored.
        /// </summary>
        public DateTime? Date { get; set; }
    }
}
