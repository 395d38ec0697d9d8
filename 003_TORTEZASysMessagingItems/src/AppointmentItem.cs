using System;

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
    /// How an appointment repeats.
    /// </summary>
    public class RecurrenceInfo
    {
        public RecType RecurrencePattern { get; set; }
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
