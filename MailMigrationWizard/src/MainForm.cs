/*
 * Acts as the main window: the constructor checks a license type and activation code, then either
 * shows a splash and builds the window or closes. LaunchApplication creates the designer controls
 * and puts a first-step user control into panel_Main. On the first run, marked by an app setting,
 * it also registers COM components, runs a prerequisite check and writes the setting back as
 * false. Menu and toolbar handlers open configured links, show an About box, rebuild the first
 * step or close the form. Closing asks for confirmation, and on Yes deletes a Temp folder and ends
 * the process by name.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Configuration;
using System.Threading;
using Microsoft.Win32;
using SysFramework.Tools;
using SysFramework.Constants;
using PrinoVex.Gadgets;
using log4net;

namespace MailMigrationWizard
{
    public partial class MainForm : Form
    {
        #region Declaration
        /// <summary>
        /// Prefix for every log message written by this class, so log entries can be traced to the
        /// method that wrote them.
        /// </summary>
        string CLASS_NAME = "MainForm";

        /// <summary>
        /// Static, so every instance shares one logger. It only writes to configured appenders
        /// after the constructor has called XmlConfigurator.Configure.
        /// </summary>
        public static ILog m_objLogFile = log4net.LogManager.GetLogger("MainForm");

        /// <summary>
        /// Set in the constructor before any controls exist. MainForm_Load reads it for the title
        /// suffix, and it is passed to each new first-step control.
        /// </summary>
        public bool m_IsDemoVersion = false;

        /// <summary>
        /// Kept in a field so that FormClosing can test whether it is the control on panel_Main and
        /// put it back, and so that Home can dispose and replace it.
        /// </summary>
        public UserControls.FirstStepUsrCntrl m_objFirstStepUsrCntrl = null;
        public UserControls.SecondStepUserControl m_objSecondStepUsrCntrl = null;
        public bool m_IsCompleted = false;
        public bool m_bIsCancel = false;
        #endregion

        #region Constructor
        /// <summary>
        /// The license type is compared case-insensitively through ToUpper, so a null type throws
        /// before any check. Traced cases: DEMO with code 100 or 101 launches as a demo. FULL with
        /// 101 shows an activation alert and then launches. FULL with 100 launches with no alert.
        /// Any other code, or any other type, calls Close instead.
        /// </summary>
        public MainForm(string p_LicType, string p_actCode)
        {
            // Loads the log4net settings from the application config file. It runs first so that
            // the splash and launch paths log through the configured appenders.
            log4net.Config.XmlConfigurator.Configure();
            if (p_LicType.ToUpper() == "DEMO")
            {
                m_IsDemoVersion = true;

                // On the Close branches, LaunchApplication never runs, so InitializeComponent is
                // never called and the designer fields stay null.
                if (p_actCode == "100" || p_actCode == "101")
                {
                    DisplaySplashScreen();
                    LaunchApplication();
                }
                else
                {
                    Close();
                }
            }
            else if (p_LicType.ToUpper() == "FULL")
            {
                m_IsDemoVersion = false;

                if (p_actCode == "101")
                {
                    SysUtil.ShowAlert("PrinoVex Lotus Notes to Google Apps Migrator", "License activated successfully.");
                    DisplaySplashScreen();
                    LaunchApplication();
                }
                else if (p_actCode == "100")
                {
                    DisplaySplashScreen();
                    LaunchApplication();
                }
                else
                {
                    Close();
                }
            }
            else
            {
                SysUtil.ShowAlert("PrinoVex Lotus Notes to Google Apps Migrator", "Error occurs while license validation.",Choice.OK,IconType.Error);
                Close();
            }
        }
        #endregion

        #region MainForm Methods
        /// <summary>
        /// InitializeComponent is called here and not in the constructor, so panel_Main and every
        /// designer control exist only after this method. An exception is logged and swallowed. If
        /// it is thrown after the first step was added, for example by a missing IsFirstRun
        /// setting, the form shows but first-run setup is skipped.
        /// </summary>
        public void LaunchApplication()
        {
            try
            {
                InitializeComponent();

                this.DoubleBuffered = true;

                m_objFirstStepUsrCntrl = new UserControls.FirstStepUsrCntrl(this,m_IsDemoVersion);

                m_objFirstStepUsrCntrl.Dock = DockStyle.Fill;
                // panel_Main is the 85% column to the right of panel_Step, so the step control
                // fills the main content area.
                panel_Main.Controls.Add(m_objFirstStepUsrCntrl);

                #region Check First Run
                // A missing IsFirstRun key yields null, and ToUpper then throws into the outer
                // catch. Any casing of "true" passes the check.
                string IsFirstRun = ConfigurationManager.AppSettings["IsFirstRun"].ToUpper();
                if (IsFirstRun == "TRUE")
                {
                    //Configuration operation
                    registerDll();
                    // The prerequisite check runs after the registration attempt. Both callers in
                    // this class pass false.
                    checkPrerequisite(false);

                    //modify App.config as IsFirstRun = false
                    Configuration objConfigure = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    // OpenExeConfiguration(None) opens the executable's own .config file. Saving
                    // with Modified writes back only the changed setting.
                    objConfigure.AppSettings.Settings["IsFirstRun"].Value = "false";
                    objConfigure.Save(ConfigurationSaveMode.Modified);
                    // Without the refresh, ConfigurationManager would keep serving the cached
                    // "true" for the rest of this process. If Save throws, for example because the
                    // file is not writable, the flag stays true and setup repeats on the next
                    // start.
                    ConfigurationManager.RefreshSection("appSettings");
                }
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->LaunchApplication()", ex);
            }
        }

        /// <summary>
        /// Called from the constructor ahead of LaunchApplication, so the splash appears before the
        /// main form has any controls. Errors are logged as two entries, message then stack trace,
        /// and startup continues.
        /// </summary>
        private void DisplaySplashScreen()
        {
            try
            {
                Splash_Screen objForm = new Splash_Screen();
                // The main form is not shown yet, so this gives the splash its own taskbar entry
                // during the wait.
                objForm.ShowInTaskbar = true;
                objForm.Show();
                // Keeps the splash up for 5000 ms, pumping its messages so it paints, and builds the
                // main form only after that.
                Stopwatch objWatch = Stopwatch.StartNew();
                while (objWatch.ElapsedMilliseconds < 5000)
                {
                    Application.DoEvents();
                    // The 50 ms sleep limits the wait to about 5000 / 50 = 100 passes instead of a
                    // busy spin, while still pumping messages between sleeps.
                    Thread.Sleep(50);
                }
                objForm.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("MainForm->DisplaySplashScreen(): " + ex.Message);
                m_objLogFile.Error("MainForm->DisplaySplashScreen(): " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Each COM class is handled on its own. Creating an instance is the test, and only when
        /// creation throws does the matching registration run. The object is not created again
        /// after registering.
        /// </summary>
        private void registerDll()
        {
            PrinoVexInternalLib.LotusNotesReader objLNReader;
            CHILKATMAILLib2.ChilkatEmail2 objChilkatEmail;
            try
            {
                #region
                // Starting from null means a null after each inner try can only come from a
                // constructor that threw.
                objLNReader = null;
                objChilkatEmail = null;
                // create an instance of the LN.COM component
                try
                {
                    objLNReader = new PrinoVexInternalLib.LotusNotesReaderClass();
                    m_objLogFile.Error(CLASS_NAME + "->registerDll() ============= log1 ");
                }
                catch (Exception)
                {
                }
                //If object is null, register it
                if (objLNReader == null)
                {
                    // Registry.GetValue returns null both when the key is absent and when the Path
                    // value is absent, because the default passed is null. In either case
                    // registration is skipped.
                    object objLotusPath = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Lotus\\Notes\\", "Path", null);
                    if (objLotusPath != null)
                    {
                        RegisterLNCOM(objLotusPath.ToString());
                        m_objLogFile.Error(CLASS_NAME + "->registerDll() ============= log2 ");
                    }
                }
                
                // create an instance of the Chilkat ChilkatEmail2 component
                try
                {
                    objChilkatEmail = new CHILKATMAILLib2.ChilkatEmail2();
                    m_objLogFile.Error(CLASS_NAME + "->registerDll() ============= log3 ");
                }
                catch (Exception)
                {
                }
                //If object is null, register it
                if (objChilkatEmail == null)
                {
                    m_objLogFile.Error(CLASS_NAME + "->registerDll() ============= log20 ");
                    // GetDirectoryName returns null for a root path, which this check guards
                    // against before registering from the application folder.
                    string strAppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    if (strAppPath != null)
                    {
                        m_objLogFile.Error(CLASS_NAME + "->registerDll() ============= log21 ");
                        RegisterChilkat(strAppPath);
                        m_objLogFile.Error(CLASS_NAME + "->registerDll() ============= log22 ");
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->registerDll()", ex);
            }
        }

        /// <summary>
        /// Runs regsvr32 /s on ChilkatMail.dll in the given folder. The quotes keep a path with
        /// spaces as one argument, and /s stops regsvr32's dialogs. The result is true once the
        /// process starts and exits, whatever its exit code, and false only if starting it throws.
        /// </summary>
        private bool RegisterChilkat(string p_chilkatPath)
        {
            #region
            bool blnRegister = false;
            try
            {
                //register "ChilkatMail.dll"
                string strChilkatMail = Path.Combine(p_chilkatPath, "ChilkatMail.dll");
                string strArg = "/s " + "\"" + strChilkatMail + "\"";
                Process regProc = new Process();
                m_objLogFile.Error(CLASS_NAME + "->RegisterChilkat() ============= log5 ");
                regProc.StartInfo.FileName = "regsvr32.exe";
                regProc.StartInfo.Arguments = strArg;
                // Output redirection in Process requires UseShellExecute to be false.
                // CreateNoWindow keeps a console window from flashing up.
                regProc.StartInfo.UseShellExecute = false;
                regProc.StartInfo.CreateNoWindow = true;
                regProc.StartInfo.RedirectStandardOutput = true;
                regProc.Start();
                m_objLogFile.Error(CLASS_NAME + "->RegisterChilkat() ============= log6 ");
                // Blocks the calling thread, which is the UI thread during startup, until regsvr32
                // ends.
                regProc.WaitForExit();
                m_objLogFile.Error(CLASS_NAME + "->RegisterChilkat() ============= log7 ");
                regProc.Close();
                blnRegister = true;
                m_objLogFile.Error(CLASS_NAME + "->RegisterChilkat(): \"ChilkatMail.dll\" registered successfully.");
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->RegisterChilkat()", ex);
            }
            return blnRegister;
            #endregion
        }

        /// <summary>
        /// Copies support files from the application folder into the Notes folder, overwriting
        /// older copies and skipping any that are absent. It then registers PrinoVexInternal.dll
        /// from the Notes folder. The copy must come first, since regsvr32 is pointed at the
        /// Notes-folder path. Returns true once regsvr32 exits. Errors from the registration step
        /// are swallowed and leave the result false.
        /// </summary>
        private bool RegisterLNCOM(string p_strLotusNotesPath)
        {
            #region
            bool blnFinalStatus = false;
            string exePath = "";
            try
            {
                exePath = Application.StartupPath;

                // Overwrite is true, so an older copy already in the target folder is replaced. A
                // file missing from the application folder is skipped without error.
                if (File.Exists(Path.Combine(exePath,"ChilkatRelDll.lib")))
                    File.Copy(Path.Combine(exePath,"ChilkatRelDll.lib"), Path.Combine(p_strLotusNotesPath,"ChilkatRelDll.lib"), true);
                m_objLogFile.Error(CLASS_NAME + "->RegisterLNCOM() ============= log8 ");

                if (File.Exists(Path.Combine(exePath, "CkBaseRelDll.lib")))
                    File.Copy(Path.Combine(exePath, "CkBaseRelDll.lib"), Path.Combine(p_strLotusNotesPath, "CkBaseRelDll.lib"), true);
                m_objLogFile.Error(CLASS_NAME + "->RegisterLNCOM() ============= log9 ");

                if (File.Exists(Path.Combine(exePath, "lcppn.dll")))
                    File.Copy(Path.Combine(exePath, "lcppn.dll"), Path.Combine(p_strLotusNotesPath, "lcppn.dll"), true);
                m_objLogFile.Error(CLASS_NAME + "->RegisterLNCOM() ============= log10 ");

                if (File.Exists(Path.Combine(exePath, "PrinoVexInternal.dll")))
                    File.Copy(Path.Combine(exePath, "PrinoVexInternal.dll"), Path.Combine(p_strLotusNotesPath, "PrinoVexInternal.dll"), true);
                m_objLogFile.Error(CLASS_NAME + "->RegisterLNCOM() ============= log11 ");

                #region
                try
                {
                    //register "PrinoVexInternal.dll"
                    string strInternal = Path.Combine(p_strLotusNotesPath, "PrinoVexInternal.dll");
                    // Quoted for the same reason as in RegisterChilkat, since the install folder
                    // may contain spaces.
                    string strArg = "/s " + "\"" + strInternal + "\"";
                    Process regProc = new Process();
                    m_objLogFile.Error(CLASS_NAME + "->RegisterLNCOM() ============= log12 ");
                    regProc.StartInfo.FileName = "regsvr32.exe";
                    regProc.StartInfo.Arguments = strArg;
                    regProc.StartInfo.UseShellExecute = false;
                    regProc.StartInfo.CreateNoWindow = true;
                    regProc.StartInfo.RedirectStandardOutput = true;
                    regProc.Start();
                    m_objLogFile.Error(CLASS_NAME + "->RegisterLNCOM() ============= log13 ");
                    regProc.WaitForExit();
                    m_objLogFile.Error(CLASS_NAME + "->RegisterLNCOM() ============= log14 "); 
                    regProc.Close();
                    blnFinalStatus = true;
                    m_objLogFile.Error(CLASS_NAME + "->RegisterLNCOM(): \"PrinoVexInternal.dll\" registered successfully.");
                }
                catch (Exception ex)
                {
                }
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->RegisterLNCOM()", ex);
            }
            return blnFinalStatus;
            #endregion
        }

        #region MainForm_Load()
        /// <summary>
        /// Exceptions here are swallowed without logging. The title, border and bounds are set in
        /// this order, so the window ends in the Normal state sized to the primary screen's working
        /// area, which excludes the taskbar, with the maximize box turned back on.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                WindowState = FormWindowState.Maximized;

                if (m_IsDemoVersion)
                {
                    // The suffix comes from m_IsDemoVersion, which the constructor fixed before
                    // LaunchApplication ran.
                    this.Text = MessageClass.strAppTitle + " " + MessageClass.strAppVer + " - Demo Version";
                }
                else
                {
                    this.Text = MessageClass.strAppTitle + " " + MessageClass.strAppVer + " - Full Version";
                }

                FormBorderStyle = FormBorderStyle.Fixed3D;

                WindowState = FormWindowState.Normal;

                this.Bounds = Screen.PrimaryScreen.WorkingArea;

                MaximizeBox = true;

                // Home is disabled while the first step is showing. The Home handler disables it
                // again after rebuilding that step.
                HomeToolStripBtn.Enabled = false;
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        protected override CreateParams CreateParams
        {
            get
            {
                // Windows Forms reads this property when the window handle is created, so the
                // extra styles apply from creation. The base styles are kept, and these flags are
                // only OR-ed in.
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x2000000;  // WS_EX_COMPOSITED
                cp.ExStyle |= 0x80000;    // WS_EX_LAYERED
                return cp;
            }
        }
        #endregion

        #region Control Actions
        /// <summary>
        /// Answering No cancels the close; on any other step than the first it also puts the first
        /// step back. Answering Yes deletes the Temp folder
        /// beside the executable, recursively, then ends this process by name.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Only DialogResult.No cancels the close. Any other result from the alert takes
                // the cleanup branch.
                if (SysUtil.ShowAlert(MessageClass.strAppName, "Are you sure you want to close the application?", Choice.YesNo, IconType.QUESTION) == DialogResult.No)
                {
                    // If the first step is already shown, nothing is reset and the close is simply
                    // cancelled.
                    if (!panel_Main.Controls.Contains(m_objFirstStepUsrCntrl))
                    {
                        // The later steps are disposed, not only removed, so their handles are freed.
                        for (int i = panel_Main.Controls.Count - 1; i >= 0; i--)
                            panel_Main.Controls[i].Dispose();
                        panel_Main.Controls.Clear();
                        // The stored first-step instance was removed earlier but not disposed, so
                        // this puts back that same object with whatever state it held.
                        panel_Main.Controls.Add(m_objFirstStepUsrCntrl);
                    }
                    e.Cancel = true;
                    return;
                }
                else
                {
                    string strTempFolderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Temp";
                    // A recursive delete throws if any file inside is locked. The catch then logs
                    // it, and the process-kill steps after it are skipped.
                    if (Directory.Exists(strTempFolderPath))
                        Directory.Delete(strTempFolderPath, true);

                    // The executing assembly's name is handed to Util.FindAndKillProcess after the
                    // form is disposed.
                    string strName = Assembly.GetExecutingAssembly().GetName().Name;
                    base.Dispose();
                    Util.FindAndKillProcess(strName);
                }

                // This is reached only on the Yes branch, because the No branch returns. The name
                // inside the loop is the same fixed name already used to filter the list.
                Process[] arrProcess = Process.GetProcessesByName("LotusNotestoGoogleApps");
                foreach (Process objProcess in arrProcess)
                {
                    if (objProcess.ProcessName == "LotusNotestoGoogleApps")
                    {
                        objProcess.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->MainForm_FormClosing(): ", ex);
            }
        }
        #endregion

        #region Menu Control Events

        #region My Code
        private void CheckPreReqToolStripMenuItem_Click(object sender, EventArgs e)
        {
            checkPrerequisite(false);
        }

        /// <summary>
        /// Builds a Requisite with its four checks switched on and hands it to
        /// SysUtil.CheckPrerequisite, forwarding CheckOnce unchanged. DoEvents then processes
        /// messages left pending by that call.
        /// </summary>
        private void checkPrerequisite(bool CheckOnce)
        {
            try
            {
                Requisite objReq = new Requisite();
                objReq.AccessToFileSystem = true;
                objReq.LotusNotes = true;
                objReq.NLSXBE = true;
                objReq.GoogleApps = true;

                SysUtil.CheckPrerequisite(objReq, CheckOnce);

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + " -> checkPrerequisite() " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        private void BuyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The URL comes from the BuyLink app setting, which the Buy toolbar button shares.
                // If the setting is missing, Process.Start throws, and the error is logged.
                System.Diagnostics.Process.Start(ConfigurationManager.AppSettings["BuyLink"]);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->BuyToolStripMenuItem_Click(): ", ex);
            }
        }

        private void AboutUSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures here are swallowed without logging, unlike the link handlers.
                SysUtil.ShowAboutUs(MessageClass.CompanyName, MessageClass.strAppName, MessageClass.strAppVersion, ConfigurationManager.AppSettings["ProductUrl"]);
            }
            catch (Exception ex)
            {
            }
        }

        private void HelpContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {
                // Uses the same HelpLink setting as the Help toolbar button.
                System.Diagnostics.Process.Start(ConfigurationManager.AppSettings["HelpLink"]);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->HelpContentsToolStripMenuItem_Click(): ", ex);
            }
        }

        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so the confirmation prompt and cleanup apply to this path
            // as well.
            this.Close();
        }

        private void HomeToolStripBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Like LaunchApplication, this passes m_IsDemoVersion in. Each click builds a
                // fresh first step, disposing the old one and the steps on the panel.
                m_objFirstStepUsrCntrl.Dispose();
                for (int i = panel_Main.Controls.Count - 1; i >= 0; i--)
                    panel_Main.Controls[i].Dispose();
                m_objFirstStepUsrCntrl = new UserControls.FirstStepUsrCntrl(this, m_IsDemoVersion);

                m_objFirstStepUsrCntrl.Dock = DockStyle.Fill;
                panel_Main.Controls.Clear();
                panel_Main.Controls.Add(m_objFirstStepUsrCntrl);

                HomeToolStripBtn.Enabled = false;

                // Resets the left-hand step image to the first one, matching the rebuilt first
                // step.
                this.panel_Step.BackgroundImage = LotusNotesToGApps.Properties.Resources.FirstStep;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->HomeToolStripBtn_Click(): ", ex);
            }
        }

        private void ExportToolStripBtn_Click(object sender, EventArgs e)
        {
        }

        private void SupportToolStripBtn_Click(object sender, EventArgs e)
        {
        }

        private void BuyToolStripBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // Same action as the Buy menu item, reading the BuyLink setting.
                System.Diagnostics.Process.Start(ConfigurationManager.AppSettings["BuyLink"]);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->BuyToolStripBtn_Click(): ", ex);
            }
        }

        private void HelpToolStripBtn_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(ConfigurationManager.AppSettings["HelpLink"]);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->HelpToolStripBtn_Click(): ", ex);
            }
        }
        private void ExitToolStripBtn_Click(object sender, EventArgs e)
        {
            // Goes through Close, and so through the FormClosing confirmation, like the menu's
            // Exit item.
            this.Close();
        }


        #endregion

        private void pictureBox2_Click(object sender, EventArgs e)
        {

        }

        private void btn_Support_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://messenger.providesupport.com/messenger/support-desk.html");
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->btn_Support_Click(): ", ex);
            }
        }

        private void supportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Wired to the Support menu item. It opens the same fixed address as the toolbar's
                // Support button.
                System.Diagnostics.Process.Start("http://messenger.providesupport.com/messenger/support-desk.html");
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->supportToolStripMenuItem_Click(): ", ex);
            }
        }

        private void btn_Support_Click_1(object sender, EventArgs e)
        {
            try
            {
                // The designer wires this handler to the Support toolbar button.
                System.Diagnostics.Process.Start("http://messenger.providesupport.com/messenger/support-desk.html");
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "->btn_Support_Click_1(): ", ex);
            }
        }
        #endregion


    }
}
