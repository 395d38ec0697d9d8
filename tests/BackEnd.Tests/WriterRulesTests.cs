/*
 * Tests two helpers of the writer: MailManipulator, which turns a Mail into an EML file, and
 * CreateRecurrence, which turns an appointment's recurrence into an RRULE string. WriteEml writes
 * a mail to a temp file and returns its text. DecodedPart pulls the base64 body under a given
 * Content-Type, and GmailEngineMailTests uses it too. The recurrence tests show how unset fields
 * default and which limit wins when both are set.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace BackEnd.Tests
{
    public class MailManipulatorTests
    {
        private static string WriteEml(Mail p_objMail)
        {
            // The same temp path is passed as both path arguments; the file is read back and then
            // deleted.
            string strPath = Path.GetTempFileName();
            Assert.True(new MailManipulator().convertEmailItemToEml(ref p_objMail, strPath, strPath));
            string strEml = File.ReadAllText(strPath);
            File.Delete(strPath);
            return strEml;
        }

        /// <summary>
        /// The decoded body of the part (or message) whose headers name p_strType.
        /// </summary>
        internal static string DecodedPart(string p_strEml, string p_strType)
        {
            // The pattern matches the Content-Type line, any further header lines up to the blank
            // line, then base64 characters over several lines. Convert.FromBase64String ignores
            // the line breaks inside them.
            Match objPart = Regex.Match(p_strEml, "Content-Type: " + Regex.Escape(p_strType) + "[^\\r]*\\r\\n(?:[^\\r]+\\r\\n)*\\r\\n([A-Za-z0-9+/=\\r\\n]+)");
            Assert.True(objPart.Success, p_strType + " part missing");
            return Encoding.UTF8.GetString(Convert.FromBase64String(objPart.Groups[1].Value));
        }

        [Fact]
        public void PlainMail_HasItsHeadersAndPlainBody()
        {
            Mail objMail = new Mail { From = "ann@example.com", To = "bob@example.com; cy@example.com", CC = "dee@example.com", Subject = "Plän", Body = "Hello Bob", HTMLBody = "<b>not this</b>", ReceivedTime = new DateTime(2024, 3, 5, 9, 30, 0) };
            string strEml = WriteEml(objMail);
            Assert.Contains("From: ann@example.com\r\n", strEml);
            // Recipients separated by semicolons are written comma-separated in the header.
            Assert.Contains("To: bob@example.com, cy@example.com\r\n", strEml);
            Assert.Contains("Cc: dee@example.com\r\n", strEml);
            // A non-ASCII subject is expected as a UTF-8 base64 encoded word.
            Assert.Contains("Subject: =?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes("Plän")) + "?=\r\n", strEml);
            // Only the day, date and time are checked; the zone offset that follows is left open.
            Assert.Contains("Date: Tue, 05 Mar 2024 09:30:00 ", strEml);
            // With no attachments the message is single-part, and the plain body is chosen over
            // HTMLBody.
            Assert.DoesNotContain("multipart", strEml);
            Assert.Equal("Hello Bob", DecodedPart(strEml, "text/plain"));
        }

        [Fact]
        public void HtmlMail_CarriesTheHtmlBody()
        {
            // With BodyFormat set to E_HTML only the HTML body is written, with no plain-text
            // part.
            string strEml = WriteEml(new Mail { Subject = "s", Body = "plain", HTMLBody = "<p>Hi</p>", BodyFormat = BodyFormatTyp.E_HTML });
            Assert.Equal("<p>Hi</p>", DecodedPart(strEml, "text/html"));
            Assert.DoesNotContain("text/plain", strEml);
        }

        [Fact]
        public void MailWithAttachment_IsMultipartWithTheFileBytes()
        {
            string strFile = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(strFile, "attached text");
            Mail objMail = new Mail { Subject = "s", Body = "see file" };
            objMail.Attachments.Add(new Attachment { PathName = strFile });
            string strEml = WriteEml(objMail);
            File.Delete(strFile);
            Assert.Contains("Content-Type: multipart/mixed; boundary=", strEml);
            Assert.Contains("Content-Disposition: attachment; filename=\"" + Path.GetFileName(strFile) + "\"", strEml);
            Assert.Equal("see file", DecodedPart(strEml, "text/plain"));
            // The attachment's bytes are sent as application/octet-stream under the file's own
            // name.
            Assert.Equal("attached text", DecodedPart(strEml, "application/octet-stream"));
        }
    }

    public class CreateRecurrenceTests
    {
        private static AppointmentItem Appointment(RecurrenceInfo p_objRec)
        {
            return new AppointmentItem { RecurrenceObject = p_objRec };
        }

        [Fact]
        public void Daily_WithCount_AndIntervalOneWhenUnset()
        {
            // Interval left unset is written as INTERVAL=1, and Occurrences becomes COUNT.
            Assert.Equal("RRULE:FREQ=DAILY;INTERVAL=1;COUNT=5", new CreateRecurrence().CreateDailyRecurrence(Appointment(new RecurrenceInfo { Occurrences = 5 })));
        }

        [Fact]
        public void Weekly_OnItsDays_UntilTheEndOfItsEndDate()
        {
            // An end date at midnight UTC becomes UNTIL at 23:59:59 UTC of that same day, so the
            // last day still counts.
            RecurrenceInfo objRec = new RecurrenceInfo { Interval = 2, PatternEndDate = new DateTime(2024, 6, 30, 0, 0, 0, DateTimeKind.Utc) };
            objRec.DaysOfWeek.Add(DayOfWeek.Monday);
            objRec.DaysOfWeek.Add(DayOfWeek.Thursday);
            Assert.Equal("RRULE:FREQ=WEEKLY;INTERVAL=2;BYDAY=MO,TH;UNTIL=20240630T235959Z", new CreateRecurrence().CreateWeeklyRecurrence(Appointment(objRec)));
        }

        [Fact]
        public void Monthly_OnItsDay_WithoutEnd()
        {
            // With neither Occurrences nor an end date the rule has no COUNT or UNTIL.
            Assert.Equal("RRULE:FREQ=MONTHLY;INTERVAL=3;BYMONTHDAY=15", new CreateRecurrence().CreateMonthlyRecurrence(Appointment(new RecurrenceInfo { Interval = 3, DayOfMonth = 15 })));
        }

        [Fact]
        public void Yearly_OnItsMonthAndDay_CountBeforeEndDate()
        {
            RecurrenceInfo objRec = new RecurrenceInfo { MonthOfYear = 2, DayOfMonth = 29, Occurrences = 3, PatternEndDate = new DateTime(2030, 1, 1) };
            // When both are set, Occurrences is written as COUNT and the end date is dropped.
            Assert.Equal("RRULE:FREQ=YEARLY;INTERVAL=1;BYMONTH=2;BYMONTHDAY=29;COUNT=3", new CreateRecurrence().CreateYearlyRecurrence(Appointment(objRec)));
        }
    }
}
