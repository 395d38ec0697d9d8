using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>
    /// Builds the RFC 5545 RRULE line of an appointment's recurrence for Google Calendar.
    /// </summary>
    public class CreateRecurrence
    {
        /// <summary>
        /// A day's int value picks its code, so 0 maps to SU and 6 to SA. A value outside 0 to 6
        /// throws.
        /// </summary>
        private static readonly string[] s_arrDayCodes = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };

        public string CreateDailyRecurrence(AppointmentItem p_objItem)
        {
            return Rule("DAILY", p_objItem.RecurrenceObject, null);
        }

        public string CreateWeeklyRecurrence(AppointmentItem p_objItem)
        {
            RecurrenceInfo objRec = p_objItem.RecurrenceObject;
            // With no days set, BYDAY is left out and the rule repeats on the start day.
            return Rule("WEEKLY", objRec, objRec.DaysOfWeek.Count == 0 ? null : "BYDAY=" + string.Join(",", objRec.DaysOfWeek.Select(d => s_arrDayCodes[(int)d])));
        }

        public string CreateMonthlyRecurrence(AppointmentItem p_objItem)
        {
            RecurrenceInfo objRec = p_objItem.RecurrenceObject;
            // Zero means no day of month, so BYMONTHDAY is left out.
            return Rule("MONTHLY", objRec, objRec.DayOfMonth == 0 ? null : "BYMONTHDAY=" + objRec.DayOfMonth);
        }

        public string CreateYearlyRecurrence(AppointmentItem p_objItem)
        {
            RecurrenceInfo objRec = p_objItem.RecurrenceObject;
            List<string> lstParts = new List<string>();
            if (objRec.MonthOfYear != 0)
                lstParts.Add("BYMONTH=" + objRec.MonthOfYear);
            if (objRec.DayOfMonth != 0)
                lstParts.Add("BYMONTHDAY=" + objRec.DayOfMonth);
            // Month 3 and day 15 give "BYMONTH=3;BYMONTHDAY=15". With both zero, only FREQ and
            // INTERVAL remain.
            return Rule("YEARLY", objRec, lstParts.Count == 0 ? null : string.Join(";", lstParts));
        }

        /// <summary>
        /// FREQ, INTERVAL (1 when not set), the pattern's own parts, then COUNT or UNTIL (the end
        /// date's last second, in UTC).
        /// </summary>
        private static string Rule(string p_strFreq, RecurrenceInfo p_objRec, string p_strPatternParts)
        {
            // Math.Max turns a zero or negative interval into 1.
            string strRule = "RRULE:FREQ=" + p_strFreq + ";INTERVAL=" + Math.Max(p_objRec.Interval, 1);
            if (p_strPatternParts != null)
                strRule += ";" + p_strPatternParts;
            // COUNT wins over the end date, since RFC 5545 forbids both in one rule. UNTIL takes
            // the end day at 23:59:59 local time converted to UTC with a Z suffix, so occurrences
            // on the end day itself are still included.
            if (p_objRec.Occurrences > 0)
                strRule += ";COUNT=" + p_objRec.Occurrences;
            else if (p_objRec.PatternEndDate.HasValue)
                strRule += ";UNTIL=" + p_objRec.PatternEndDate.Value.Date.AddDays(1).AddSeconds(-1).ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
            return strRule;
        }
    }
}
