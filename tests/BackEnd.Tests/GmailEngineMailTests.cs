/*
 * Tests that GmailEngine, once signed in through GoogleServerFixture, turns folders into Gmail
 * labels and writes mails under them, checking the outcome in the files the fixture's server
 * stores. Every test signs in afresh with SignedIn and then reads the server's label or message
 * files through LabelNames and Messages. Tests use different folder names because the server and
 * its data last across the whole collection. Mail bodies are decoded with
 * MailManipulatorTests.DecodedPart, so both classes must keep matching MIME layouts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SysGappWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The collection name ties this class to the one shared GoogleServerFixture, and xUnit runs
    /// tests in a collection one at a time. Labels and messages therefore build up across tests.
    /// </summary>
    [Collection("Google server")]
    public class GmailEngineMailTests
    {
        private readonly GoogleServerFixture m_objServer;

        public GmailEngineMailTests(GoogleServerFixture p_objServer)
        {
            m_objServer = p_objServer;
        }

        /// <summary>
        /// Builds a Mail whose body is derived from its subject, so a test can find the message by
        /// subject and check its decoded body. The folder path mirrors
        /// GoogleServerFixture.MailFolder.
        /// </summary>
        private static Mail NewMail(string p_strSubject, string p_strFolder)
        {
            return new Mail { From = "ann@example.com", To = GoogleServerFixture.ALICE, Subject = p_strSubject, Body = "Body of " + p_strSubject, m_strFolderPath = "\\Mail\\" + p_strFolder };
        }

        [Fact]
        public void PersonalAccount_SignsInFromItsStoredToken_AndAddsANestedFolder()
        {
            GmailEngine objEngine = m_objServer.SignedIn(GoogleServerFixture.ALICE);
            // A nested folder has backslash separators; the assertions expect slashes, and a label
            // for the parent as well as one for the leaf.
            Assert.True(objEngine.AddFolder(GoogleServerFixture.MailFolder("Inbox\\Personal\\2024")));
            Assert.Contains("Inbox/Personal", m_objServer.LabelNames(GoogleServerFixture.ALICE));
            Assert.Contains("Inbox/Personal/2024", m_objServer.LabelNames(GoogleServerFixture.ALICE));
        }

        [Fact]
        public void AddFolder_CreatesNoLabel_WhenItIsThere_OrTheFolderIsExcluded()
        {
            GmailEngine objEngine = m_objServer.SignedIn(GoogleServerFixture.ALICE);
            Assert.True(objEngine.AddFolder(GoogleServerFixture.MailFolder("Archive")));
            // The label count is taken only after the first add, so the three refused adds below
            // are measured against a state that already has Archive.
            int iLabels = m_objServer.LabelNames(GoogleServerFixture.ALICE).Length;

            // A second add of an existing label returns false. So do a mail folder under Notes and
            // a folder typed CALENDER_FOLDER, and none of them may add a label.
            Assert.False(objEngine.AddFolder(GoogleServerFixture.MailFolder("Archive")));
            Assert.False(objEngine.AddFolder(GoogleServerFixture.MailFolder("Notes\\Calendar")));
            Assert.False(objEngine.AddFolder(new Folder { m_folderPath = "\\Mail\\Meetings", m_strFolderName = "Meetings", m_FolderType = FolderType.CALENDER_FOLDER }));
            Assert.Equal(iLabels, m_objServer.LabelNames(GoogleServerFixture.ALICE).Length);
        }

        [Fact]
        public void Mail_WrittenFromItsItem_ArrivesUnderItsFolderLabel_AndReportsSuccess()
        {
            List<string> lstExported = new List<string>();
            ExportSuccessHandler objHandler = info => lstExported.Add(info.Subject);
            // The handler is subscribed through a new instance and not through the engine. The
            // assertion below holds only if reports raised during addItem reach this subscription.
            new SysGappsWriter().OnExportSuccess += objHandler;
            try
            {
                GmailEngine objEngine = m_objServer.SignedIn(GoogleServerFixture.ALICE);
                Assert.True(objEngine.addItem(GoogleServerFixture.MailFolder("Reports"), new CreateParams { objGenericMsgItem = NewMail("Quarterly report", "Reports") }));
            }
            finally
            {
                // Removed in finally so that later tests' exports never append to this test's
                // list, even when addItem throws.
                new SysGappsWriter().OnExportSuccess -= objHandler;
            }
            Assert.Equal(new[] { "Quarterly report" }, lstExported);
            // Assert.Single fails on zero or several stored messages and returns the only one.
            string strEml = Assert.Single(m_objServer.Messages(GoogleServerFixture.ALICE, "Reports"));
            Assert.Contains("Subject: Quarterly report\r\n", strEml);
            Assert.Equal("Body of Quarterly report", MailManipulatorTests.DecodedPart(strEml, "text/plain"));
        }

        [Fact]
        public void Mail_FromAReadyEml_ArrivesAsGiven()
        {
            string strEml = "From: bob@example.com\r\nSubject: Ready made\r\n\r\nAs exported.\r\n";
            string strPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eml");
            File.WriteAllText(strPath, strEml);
            Mail objMail = NewMail("Ready made", "Ready");
            // Setting the EML path makes addItem send that file, so the stored message must equal
            // the file's text exactly rather than a rebuilt message.
            objMail.m_strEMLFilePath = strPath;
            Assert.True(m_objServer.SignedIn(GoogleServerFixture.ALICE).addItem(GoogleServerFixture.MailFolder("Ready"), new CreateParams { objGenericMsgItem = objMail }));
            Assert.Equal(new[] { strEml }, m_objServer.Messages(GoogleServerFixture.ALICE, "Ready"));
        }

        [Fact]
        public void MailsThroughItemInfo_AreWrittenToItsEmlPath_AndArriveUnderTheirParentLabel()
        {
            GmailEngine objEngine = m_objServer.SignedIn(GoogleServerFixture.ALICE);
            foreach (string strSubject in new[] { "First via info", "Second via info" })
            {
                Mail objMail = NewMail(strSubject, "Info");
                objMail.Parent = "Info";
                // This overload takes an ItemInfo by ref; each mail gets its own temp EmlPath, and
                // the file written there must carry the mail's subject.
                ItemInfo objInfo = new ItemInfo { EmlPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eml") };
                Assert.True(objEngine.addItem(GoogleServerFixture.MailFolder("Info"), new CreateParams { objGenericMsgItem = objMail }, ref objInfo));
                Assert.Contains("Subject: " + strSubject, File.ReadAllText(objInfo.EmlPath));
            }
            // Both loop mails land in one label, and the label name Info is used by no other test,
            // so exactly two are expected.
            Assert.Equal(2, m_objServer.Messages(GoogleServerFixture.ALICE, "Info").Length);
        }

        [Fact]
        public void DomainUser_SignsInThroughTheAdmin_AndMailArrivesInTheirMailbox()
        {
            // Only ALICE and ADMIN receive token files in the fixture, so BOB's sign-in has to go
            // through the admin's tokens.
            GmailEngine objEngine = m_objServer.SignedIn(GoogleServerFixture.BOB, GoogleServerFixture.ADMIN);
            Assert.True(objEngine.addItem(GoogleServerFixture.MailFolder("Domain"), new CreateParams { objGenericMsgItem = NewMail("For Bob", "Domain") }));
            Assert.Contains("Subject: For Bob", Assert.Single(m_objServer.Messages(GoogleServerFixture.BOB, "Domain")));
        }

        [Fact]
        public void UnknownDomainUser_IsRefused()
        {
            // The user is not among those the fixture's server knows, so validateUser must return
            // false despite a valid admin and token path.
            Assert.False(new GmailEngine().validateUser(new CreateMailboxWriterParams { UserId = "carol@example.com", AdminId = GoogleServerFixture.ADMIN, tokenPath = m_objServer.Tokens }));
        }
    }
}
