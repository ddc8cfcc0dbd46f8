/*
 * Shape of one day's attendance as read back: date, time text, and for both check-in and check-out
 * a remark, a file name and optional coordinates. The coordinates are nullable so a missing
 * position stays null.
 */
using System;

namespace AttendanceSystem.Model
{
   public class AttendanceHistoryModel
    {
        public DateTime Date { get; set; }
        public string Time { get; set; }
        public string InRemarks { get; set; }
        public string OutRemarks { get; set; }
        public string InFileName { get; set; }
        public string OutFileName { get; set; }
        public decimal? InLat { get; set; }
        public decimal? InLong { get; set; }
        public decimal? OutLat { get; set; }
        public decimal? OutLong { get; set; }

    }
}
