/*
 * Exercises GmailEngine against a shared local Google server fixture. Each test builds
 * appointments or temp files and pushes them through addItem, saveFolderToDrive or saveFileToDrive
 * while signed in as one user. It then reads the JSON the server stored to check what arrived.
 * Meeting and Add give every appointment the same one-hour slot and route it through a
 * calendar-type Folder whose path is the item's own FolderPath. EventsOfCalendar finds a calendar
 * by its summary, then loads the events stored under that calendar's id.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SysGappWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Tests in one xUnit collection share a single GoogleServerFixture instance and do not run in
    /// parallel with each other.
    /// </summary>
    [Collection("Google server")]
    public class GmailEngineCalendarDriveTests
    {
        private readonly GoogleServerFixture m_objServer;

        public GmailEngineCalendarDriveTests(GoogleServerFixture p_objServer)
        {
            m_objServer = p_objServer;
        }

        private static AppointmentItem Meeting(string p_strSubject, string p_strFolder)
        {
            // The segment after the calendar prefix decides which calendar the event is filed
            // into. The fixed start and end let tests assert exact dateTime strings.
            return new AppointmentItem { Subject = p_strSubject, Body = "plain " + p_strSubject, FolderPath = "\\Calendar\\" + p_strFolder, TimeZone = "India Standard Time", Start = new DateTime(2024, 2, 1, 9, 0, 0), End = new DateTime(2024, 2, 1, 10, 0, 0) };
        }

        private bool Add(GmailEngine p_objEngine, AppointmentItem p_objItem)
        {
            // The folder type CALENDER_FOLDER makes addItem treat the generic item as an
            // appointment, and the returned flag is the engine's success result.
            return p_objEngine.addItem(new Folder { m_folderPath = p_objItem.FolderPath, m_FolderType = FolderType.CALENDER_FOLDER }, new CreateParams { objGenericMsgItem = p_objItem });
        }

        /// <summary>
        /// The calendar the server made with this summary, and its events.
        /// </summary>
        private JObject[] EventsOfCalendar(string p_strSummary)
        {
            // Single throws unless exactly one stored calendar has this summary. The second test
            // finds the "Team" calendar by its first appointment's subject, so a folder's calendar
            // is expected to take that subject as its name.
            JObject objCalendar = m_objServer.StoredJson(GoogleServerFixture.ALICE, "calendar").Single(c => (string)c["summary"] == p_strSummary);
            return m_objServer.StoredJson(GoogleServerFixture.ALICE, Path.Combine("calendar", (string)objCalendar["id"]));
        }

        private static string TempFile(string p_strName, string p_strText)
        {
            // A fresh Guid directory per call keeps file names from colliding and makes the
            // directory name unique when a test looks up an uploaded folder by name.
            string strFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strFolder);
            File.WriteAllText(Path.Combine(strFolder, p_strName), p_strText);
            return Path.Combine(strFolder, p_strName);
        }

        [Fact]
        public void Appointment_CarriesItsFieldsRecurrenceAndAttachment()
        {
            AppointmentItem objItem = Meeting("Board review", "Board");
            // With E_HTML set, the event description is expected to be HTMLBody, not the plain
            // Body that Meeting filled in.
            objItem.BodyFormat = BodyFormatTyp.E_HTML;
            objItem.HTMLBody = "<p>Agenda</p>";
            objItem.To = "bob@example.com";
            objItem.CC = "cy@example.com";
            objItem.BCC = "dee@example.com";
            objItem.ApptColor = 5;
            objItem.Location = "Room 1";
            objItem.Organizer = "ann@example.com";
            // Monthly on day 1 for six occurrences is expected back as one RRULE line, with
            // INTERVAL=1 added even though none was given.
            objItem.RecurrenceObject = new RecurrenceInfo { RecurrencePattern = RecType.MONTHLY, DayOfMonth = 1, Occurrences = 6 };
            objItem.Attachments.Add(new Attachment { PathName = TempFile("minutes.txt", "Minutes of the board.") });

            Assert.True(Add(m_objServer.SignedIn(GoogleServerFixture.ALICE), objItem));
            JObject objEvent = Assert.Single(EventsOfCalendar("Board review"));
            Assert.Equal("2024-02-01T09:00:00", (string)objEvent["start"]["dateTime"]);
            // The Windows zone name on the item is expected as the IANA name on the event.
            Assert.Equal("Asia/Kolkata", (string)objEvent["end"]["timeZone"]);
            Assert.Equal("<p>Agenda</p>", (string)objEvent["description"]);
            // To, CC and BCC are each expected as an attendee, in that order.
            Assert.Equal(new[] { "bob@example.com", "cy@example.com", "dee@example.com" }, objEvent["attendees"].Select(a => (string)a["email"]));
            Assert.Equal("5", (string)objEvent["colorId"]);
            Assert.Equal("Room 1", (string)objEvent["location"]);
            Assert.Equal("ann@example.com", (string)objEvent["organizer"]["email"]);
            Assert.Equal("RRULE:FREQ=MONTHLY;INTERVAL=1;BYMONTHDAY=1;COUNT=6", (string)Assert.Single(objEvent["recurrence"]));
            JToken objAttachment = Assert.Single(objEvent["attachments"]);
            Assert.Equal("minutes.txt", (string)objAttachment["title"]);
            // The attachment's fileUrl is a file URI, and its LocalPath leads to a copy holding
            // the uploaded text.
            Assert.Equal("Minutes of the board.", File.ReadAllText(new Uri((string)objAttachment["fileUrl"]).LocalPath));
        }

        [Fact]
        public void Appointments_ReuseTheirFolderCalendar_AndAnotherFolderGetsANewOne()
        {
            GmailEngine objEngine = m_objServer.SignedIn(GoogleServerFixture.ALICE);
            AppointmentItem objSecond = Meeting("Team lunch", "Team");
            // An organizer that is not an e-mail address is expected to leave the event with no
            // organizer field.
            objSecond.Organizer = "Ann Lee/Sales";
            // Both "Team" items must land in one calendar. Because the first one added is the
            // standup, the lookup below uses its subject.
            Assert.True(Add(objEngine, Meeting("Team standup", "Team")));
            Assert.True(Add(objEngine, objSecond));
            AppointmentItem objTravel = Meeting("Travel", "Travel");
            objTravel.TimeZone = "Pacific Standard Time";
            Assert.True(Add(objEngine, objTravel));

            JObject[] arrTeam = EventsOfCalendar("Team standup");
            Assert.Equal(new[] { "Team lunch", "Team standup" }, arrTeam.Select(e => (string)e["summary"]).OrderBy(n => n));
            JObject objLunch = arrTeam.Single(e => (string)e["summary"] == "Team lunch");
            // Meeting sets no RecurrenceObject, so the event has no recurrence. With no HTML
            // format set, the description falls back to the plain Body.
            Assert.Null(objLunch["recurrence"]);
            Assert.Null(objLunch["organizer"]);
            Assert.Equal("plain Team lunch", (string)objLunch["description"]);
            JObject objTravelEvent = Assert.Single(EventsOfCalendar("Travel"));
            // A different folder gets its own calendar, and Pacific Standard Time is expected as
            // America/Los_Angeles.
            Assert.Equal("Travel|America/Los_Angeles", objTravelEvent["summary"] + "|" + objTravelEvent["start"]["timeZone"]);
        }

        [Fact]
        public void SaveFileToDrive_StoresItsBytes_InTheGivenFolder()
        {
            GmailEngine objEngine = m_objServer.SignedIn(GoogleServerFixture.ALICE);
            string strFolder = Path.GetDirectoryName(TempFile("first.txt", "first"));
            // The folder is uploaded first so that a Drive folder id exists to serve as the parent
            // of the single-file upload.
            Assert.True(objEngine.saveFolderToDrive(strFolder));
            JObject objFolder = m_objServer.StoredJson(GoogleServerFixture.ALICE, "drive-files").Single(f => (string)f["name"] == Path.GetFileName(strFolder));

            // saveFileToDrive returns the new file's id, which is the only handle used to find its
            // stored record.
            string strId = objEngine.saveFileToDrive(TempFile("second.txt", "second file"), (string)objFolder["id"]);
            JObject objFile = m_objServer.StoredJson(GoogleServerFixture.ALICE, "drive-files").Single(f => (string)f["id"] == strId);
            Assert.Equal((string)objFolder["id"], (string)Assert.Single(objFile["parents"]));
            // storedAt on the folder record is the directory where the server keeps that folder's
            // files.
            Assert.Equal("second file", File.ReadAllText(Path.Combine((string)objFolder["storedAt"], "second.txt")));
        }

        [Fact]
        public void SaveFolderToDrive_MakesAFolderHoldingEachOfItsFiles()
        {
            string strFolder = Path.GetDirectoryName(TempFile("a.txt", "alpha"));
            File.WriteAllText(Path.Combine(strFolder, "b.txt"), "beta");
            Assert.True(m_objServer.SignedIn(GoogleServerFixture.ALICE).saveFolderToDrive(strFolder));
            JObject objFolder = m_objServer.StoredJson(GoogleServerFixture.ALICE, "drive-files").Single(f => (string)f["name"] == Path.GetFileName(strFolder));
            Assert.Equal("application/vnd.google-apps.folder", (string)objFolder["mimeType"]);
            // Both files from the local directory are expected in the stored folder, sorted so
            // that upload order does not matter.
            Assert.Equal(new[] { "a.txt", "b.txt" }, Directory.GetFiles((string)objFolder["storedAt"]).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("beta", File.ReadAllText(Path.Combine((string)objFolder["storedAt"], "b.txt")));
        }
    }
}
