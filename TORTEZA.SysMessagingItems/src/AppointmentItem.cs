using System;
using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    public enum RecType
    {
        DAILY,
        WEEKLY,
        MONTHLY,
        YEARLY
    }

    /// <summary>
    /// How an appointment repeats: every Interval days, weeks, months or years, on DaysOfWeek
    /// (weekly), on DayOfMonth (monthly, yearly) of MonthOfYear (yearly), Occurrences times or
    /// until PatternEndDate, or without end when neither is set.
    /// </summary>
    public class RecurrenceInfo
    {
        public RecType RecurrencePattern { get; set; }
        public int Interval { get; set; }
        public List<DayOfWeek> DaysOfWeek { get; set; } = new List<DayOfWeek>();
        public int DayOfMonth { get; set; }
        public int MonthOfYear { get; set; }
        public int Occurrences { get; set; }
        public DateTime? PatternEndDate { get; set; }
    }

    public class AppointmentItem : GenericMessageItem
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string TimeZone { get; set; }
        public string Location { get; set; }
        public string Organizer { get; set; }
        public int ApptColor { get; set; }
        public string FolderPath { get; set; }
        public string ICSPath { get; set; }
        public RecurrenceInfo RecurrenceObject { get; set; }

        public AppointmentItem()
        {
            m_objIPMClassType = IPMClassType.APPOINTMENT;
        }
    }
}
