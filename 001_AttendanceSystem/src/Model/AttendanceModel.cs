/*
 * Payload for one attendance mark: user id, photo name and bytes, remarks, and decimal coordinates
 * matching those GetLocation returns.
 */
namespace AttendanceSystem.Model
{
    public class AttendanceModel
    {
        public string UserId { get; set; }
        public string FileName { get; set; }
        public byte[] ImageBytes { get; set; }
        public string Remarks { get; set; }
        public decimal Longitude { get; set; }
        public decimal Latitude { get; set; }
    }
}
