/*
 * Holds the key names under which the logged-in user's details are stored in preferences, and
 * builds the server addresses from one base URL.
 */
namespace AttendanceSystem.Lib
{
    public class Constant
    {
        public const string Login_prefs = "Login_prefs";
        public const string LoggedInUserId = "Id";
        public const string LoggedInName = "Name";
        public const string LoggedInUserName = "UserName";
        public const string LoggedInMobile = "Mobile";
        public const string LoggedInEmail = "Email";
        public const string LoggedInPassword = "Password";

        public static string GetBaseUrl()
        {
            string baseUrl = "http://pms.example";
            return baseUrl;
        }

        public static string GetBaseServiceUrl()
        {
            // The service URL is the base followed by "/Api" with no separator added. A request
            // path without a leading slash would be joined directly onto "Api".
            return GetBaseUrl() + "/Api";
        }

    }
}
