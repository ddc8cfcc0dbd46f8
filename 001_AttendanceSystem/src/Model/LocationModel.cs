/*
 * A named place with double-precision coordinates and a stored Distance value.
 */
namespace AttendanceSystem.Model
{
    public class LocationModel
    {
        public string LocationName { get; set; }
        public double LocationLat { get; set; }
        public double LocationLong { get; set; }
        public double Distance { get; set; }
    }
}
