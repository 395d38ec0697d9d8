/*
 * Drives the migration wizard's main window on a separate UI thread and answers its modal dialogs
 * from the test thread. MainWindowFixture builds one demo-licence MainForm on a first run; it
 * captures the prerequisite report shown during construction, then shows the form. Tests click
 * menu and tool-strip items with ClickAndAnswer, which starts the click without waiting, answers
 * the dialog it opens and then waits for the click to finish. Tests that leave the first step
 * restore it, because the tests share one form and another test expects the first step in the
 * panel.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailMigrationWizard;
using MailMigrationWizard.UserControls;
using Microsoft.Win32;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// One window, started as a first run with a demo licence, shared by the tests below: each
    /// start takes the splash's five seconds.
    /// </summary>
    public sealed class MainWindowFixture : IDisposable
    {
        public readonly UiThread Ui = new UiThread();
        public readonly MainForm Form;
        public readonly string FirstRunReport;

        public MainWindowFixture()
        {
            // The log is deleted before the window starts, so the log checks later on see only
            // this run's entries.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LotusNotestoGoogleApps.log"));
            MainForm objForm = null;
            // The constructor blocks on the modal prerequisite dialog of a first run, so it is
            // only started here. Answer dismisses the dialog, and only then can Wait return.
            Task objStart = Ui.Start(() => objForm = new MainForm("DEMO", "100"));
            FirstRunReport = Ui.Answer("Check Pre-requisite", "OK");
            objStart.Wait();
            Form = objForm;
            Ui.Run(() => Form.Show());
        }

        public void Dispose()
        {
            Ui.Dispose();
        }
    }

    /// <summary>
    /// All tests here share the fixture's form and UI thread; those that open a second MainForm or
    /// call Program.Main leave that form in place.
    /// </summary>
    public class MainWindowTests : IClassFixture<MainWindowFixture>
    {
        private const string LICENCE_TITLE = "PrinoVex Lotus Notes to Google Apps Migrator";
        private readonly MainWindowFixture m_objFixture;
        private UiThread Ui { get { return m_objFixture.Ui; } }
        private MainForm Form { get { return m_objFixture.Form; } }

        public MainWindowTests(MainWindowFixture p_objFixture)
        {
            m_objFixture = p_objFixture;
        }

        private static ToolStripItem Item(Form p_objForm, string p_strStrip, string p_strText)
        {
            // Finds a strip by its Text among all nested controls, then looks at its top items and
            // one level of their drop-down items. First throws if either is missing.
            ToolStrip objStrip = AllControls(p_objForm).OfType<ToolStrip>().First(s => s.Text == p_strStrip);
            return objStrip.Items.Cast<ToolStripItem>()
                .SelectMany(i => new[] { i }.Concat((i as ToolStripMenuItem)?.DropDownItems.Cast<ToolStripItem>() ?? Enumerable.Empty<ToolStripItem>()))
                .First(i => i.Text == p_strText);
        }

        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control p_objParent)
        {
            // Recursive, depth-first walk that yields each control before its descendants.
            return p_objParent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        private string ClickAndAnswer(Func<ToolStripItem> p_objItem, string p_strTitle, string p_strButton)
        {
            // PerformClick would block the UI thread until the modal dialog closes, so it is
            // started asynchronously and the dialog is answered from here.
            Task objClick = Ui.Start(() => p_objItem().PerformClick());
            string strText = Ui.Answer(p_strTitle, p_strButton);
            // Waiting after the answer lets the rest of the click handler run, and rethrows any
            // exception it threw, before the caller asserts.
            objClick.Wait();
            return strText;
        }

        [Fact]
        public void DemoLicence_OpensTheWindowOnTheFirstStepInDemoMode()
        {
            // Controls are read inside Run because WinForms controls must be touched on the thread
            // that created them.
            Ui.Run(() =>
            {
                Assert.Equal(MessageClass.strAppTitle + " " + MessageClass.strAppVer + " - Demo Version", Form.Text);
                Assert.Same(Form.m_objFirstStepUsrCntrl, Form.panel_Main.Controls[0]);
                Assert.True(Form.m_objFirstStepUsrCntrl.m_IsDemoVersion);
                Assert.False(Form.HomeToolStripBtn.Enabled);
            });
        }

        [Fact]
        public void FirstRun_ReportsPrerequisites_InstantiatesComClasses_AndIsNotRepeated()
        {
            Assert.Contains("Access to file system: OK", m_objFixture.FirstRunReport);
            string strConfig = File.ReadAllText(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath);
            // After the first run the exe config must store IsFirstRun as false.
            Assert.Contains("key=\"IsFirstRun\" value=\"false\"", strConfig);
            string strLog = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LotusNotestoGoogleApps.log"));
            // The log must show the first and third registerDll entries and no log20 entry.
            Assert.Contains("registerDll() ============= log1", strLog);
            Assert.Contains("registerDll() ============= log3", strLog);
            Assert.DoesNotContain("log20", strLog);
        }

        [Fact]
        public void LicenceGate_WithoutArguments_ShowsTheValidationError_AndEnds()
        {
            // With no arguments Main shows an error dialog and returns; the ten-second wait fails
            // the test if it keeps running.
            Task objMain = Ui.Start(() => Program.Main(new string[0]));
            Assert.Equal("(X)\nError occurs while license validation.", Ui.Answer(LICENCE_TITLE, "OK"));
            Assert.True(objMain.Wait(TimeSpan.FromSeconds(10)));
        }

        [Theory]
        [InlineData("DEMO", "102")]
        [InlineData("FULL", "99")]
        public void LicenceGate_UnknownCode_EndsWithoutAWindow(string p_strType, string p_strCode)
        {
            // The open-form count is read on the UI thread before and after, so any window left by
            // Main would show up as a difference.
            int iFormsBefore = Ui.Run(() => Application.OpenForms.Count);
            Task objMain = Ui.Start(() => Program.Main(new[] { p_strType, p_strCode }));
            Assert.True(objMain.Wait(TimeSpan.FromSeconds(3)));
            Assert.Equal(iFormsBefore, Ui.Run(() => Application.OpenForms.Count));
        }

        [Fact]
        public void FullLicenceActivation_ShowsTheMessage_ThenAFullWindow_WhichYesOnExitCloses()
        {
            MainForm objForm = null;
            // A separate form is used here because answering Yes on exit disposes it, and the
            // shared form must survive for other tests.
            Task objStart = Ui.Start(() => objForm = new MainForm("full", "101"));
            // Activation with a full licence shows a confirmation before the prerequisite dialog.
            Assert.Contains("License activated successfully.", Ui.Answer(LICENCE_TITLE, "OK"));
            // Mono keeps the appSettings it read first, so this process still sees a first run.
            Ui.Answer("Check Pre-requisite", "OK");
            objStart.Wait();
            Ui.Run(() => objForm.Show());
            Assert.EndsWith(" - Full Version", Ui.Run(() => objForm.Text));
            Assert.False(Ui.Run(() => objForm.m_objFirstStepUsrCntrl.m_IsDemoVersion));

            string strTemp = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Temp");
            // A subfolder is created in Temp so that the folder's removal on exit can be seen.
            Directory.CreateDirectory(Path.Combine(strTemp, "left-over"));
            Assert.Contains("Are you sure", ClickAndAnswer(() => Item(objForm, "toolStrip1", "Exit"), MessageClass.strAppName, "Yes"));
            Assert.False(Directory.Exists(strTemp));
            Assert.True(Ui.Run(() => objForm.IsDisposed));
        }

        [Fact]
        public void NextShowsTheSecondStep_HomeBringsBackADemoFirstStep()
        {
            // Next puts the second step in the panel and enables Home.
            Ui.Run(() => Form.m_objFirstStepUsrCntrl.btn_Next.PerformClick());
            Ui.Run(() =>
            {
                Assert.IsType<SecondStepUserControl>(Form.panel_Main.Controls[0]);
                Assert.Same(Form.m_objSecondStepUsrCntrl, Form.panel_Main.Controls[0]);
                Assert.True(Form.HomeToolStripBtn.Enabled);
            });
            // The first-step control is kept so that Home can be shown to build a new one rather
            // than reuse this one.
            FirstStepUsrCntrl objOldFirst = Ui.Run(() => Form.m_objFirstStepUsrCntrl);
            Ui.Run(() => Form.HomeToolStripBtn.PerformClick());
            Ui.Run(() =>
            {
                Assert.Same(Form.m_objFirstStepUsrCntrl, Form.panel_Main.Controls[0]);
                Assert.NotSame(objOldFirst, Form.m_objFirstStepUsrCntrl);
                Assert.True(Form.m_objFirstStepUsrCntrl.m_IsDemoVersion);
                Assert.False(Form.HomeToolStripBtn.Enabled);
            });
        }

        [Fact]
        public void ExitAnsweredNo_KeepsTheWindow_AndPutsTheFirstStepBack()
        {
            // Exit on the menu strip answered No must leave the form open.
            Assert.Contains("Are you sure", ClickAndAnswer(() => Item(Form, "menuStrip1", "Exit"), MessageClass.strAppName, "No"));
            Assert.False(Ui.Run(() => Form.IsDisposed));

            // The form is moved to the second step before Close. Answering No must keep it open
            // and visible, with the first step back in the panel.
            Ui.Run(() => Form.m_objFirstStepUsrCntrl.btn_Next.PerformClick());
            // Close raises the closing confirmation as a modal dialog, so it is started without
            // waiting.
            Task objClose = Ui.Start(() => Form.Close());
            Ui.Answer(MessageClass.strAppName, "No");
            objClose.Wait();
            Ui.Run(() =>
            {
                Assert.False(Form.IsDisposed);
                Assert.True(Form.Visible);
                Assert.Same(Form.m_objFirstStepUsrCntrl, Form.panel_Main.Controls[0]);
            });
        }

        [Fact]
        public void About_ShowsCompanyApplicationVersionAndProductLink()
        {
            string strText = ClickAndAnswer(() => Item(Form, "menuStrip1", "About Us"), "About " + MessageClass.strAppName, "OK");
            // Answer joins the dialog body's non-button texts with \n; the expected text is name
            // and version, then company, then the configured product URL.
            Assert.Equal(MessageClass.strAppName + " " + MessageClass.strAppVersion + "\n" + MessageClass.CompanyName + "\n" + ConfigurationManager.AppSettings["ProductUrl"], strText);
        }

        [Fact]
        public void CheckPrerequisites_ReportsEachCheck_NotesFoundAndNlsxbeMissingThenFound()
        {
            // A temp folder is registered as the Notes install path under HKLM, which needs write
            // access to that hive.
            string strNotes = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(strNotes);
            Registry.SetValue("HKEY_LOCAL_MACHINE\\Software\\Lotus\\Notes\\", "Path", strNotes);
            try
            {
                string strText = ClickAndAnswer(() => Item(Form, "menuStrip1", "Check Pre-requisite"), "Check Pre-requisite", "OK");
                // Without nlsxbe.dll the report lists NLSXBE as Not found and its first line reads
                // (X).
                Assert.Equal("(X)\nAccess to file system: OK\nLotus Notes: OK\nNLSXBE: Not found\nGoogle Apps: OK", strText);

                // An empty file is enough, because the check needs only the DLL's presence to
                // report OK and turn the first line to (i).
                File.WriteAllText(Path.Combine(strNotes, "nlsxbe.dll"), "");
                strText = ClickAndAnswer(() => Item(Form, "menuStrip1", "Check Pre-requisite"), "Check Pre-requisite", "OK");
                Assert.Equal("(i)\nAccess to file system: OK\nLotus Notes: OK\nNLSXBE: OK\nGoogle Apps: OK", strText);
            }
            finally
            {
                // The registry value and the folder are removed even when an assertion fails, so
                // no later test sees this Notes path.
                using (RegistryKey objKey = Registry.LocalMachine.OpenSubKey("Software\\Lotus\\Notes", true))
                    objKey.DeleteValue("Path");
                Directory.Delete(strNotes, true);
            }
        }
    }
}
