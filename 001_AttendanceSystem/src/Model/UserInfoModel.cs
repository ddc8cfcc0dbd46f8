/*
 * Plain holder for a user's profile fields, all of them text except UseGallery, a nullable flag so
 * that unset differs from false.
 */
namespace AttendanceSystem.Model
{
    public class UserInfoModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string UserName { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Designation { get; set; }
        public string CurrentDate { get; set; }
        public bool? UseGallery { get; set; }
    }
}
