using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using SysFramework.Constants;

namespace SysFramework.Tools
{
    /// <summary>
    /// The dialogs the wizard shows: alerts, the prerequisite report and About.
    /// </summary>
    public static class SysUtil
    {
        public static DialogResult ShowAlert(string p_strTitle, string p_strText)
        {
            return ShowAlert(p_strTitle, p_strText, Choice.OK, IconType.Information);
        }

        /// <summary>
        /// Shows p_strText in a modal dialog titled p_strTitle and returns the button pressed.
        /// </summary>
        public static DialogResult ShowAlert(string p_strTitle, string p_strText, Choice p_Choice, IconType p_Icon)
        {
            // The dialog is disposed when this block ends, after ShowDialog has returned the
            // pressed button.
            using (Form objForm = NewDialog(p_strTitle))
            {
                // Only Error and QUESTION get their own marker; every other IconType shows the
                // information marker.
                AddLabel(objForm, "lbl_Icon", p_Icon == IconType.Error ? "(X)" : p_Icon == IconType.QUESTION ? "(?)" : "(i)");
                AddLabel(objForm, "lbl_Text", p_strText);
                // Any choice other than YesNo gets a single OK button.
                if (p_Choice == Choice.YesNo)
                {
                    AddButton(objForm, "Yes", DialogResult.Yes);
                    AddButton(objForm, "No", DialogResult.No);
                }
                else
                {
                    AddButton(objForm, "OK", DialogResult.OK);
                }
                return objForm.ShowDialog();
            }
        }

        /// <summary>
        /// Runs the checks that p_objReq selects and shows one line per check with its result.
        /// Returns true when every selected check passed. p_bCheckOnce is kept for the callers,
        /// which all pass false.
        /// </summary>
        public static bool CheckPrerequisite(Requisite p_objReq, bool p_bCheckOnce)
        {
            StringBuilder objReport = new StringBuilder();
            bool bAllPassed = true;
            // The install path is read once from the machine-wide registry and shared by two
            // checks. A missing key or a non-string value gives null.
            string strNotesPath = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Lotus\\Notes\\", "Path", null) as string;
            // Counts as installed only when the path is set and the folder exists.
            bool bNotes = strNotesPath != null && Directory.Exists(strNotesPath);
            if (p_objReq.AccessToFileSystem)
                bAllPassed &= Report(objReport, "Access to file system", CanWriteBesideApp());
            if (p_objReq.LotusNotes)
                bAllPassed &= Report(objReport, "Lotus Notes", bNotes);
            // Testing bNotes first keeps Path.Combine from being called with a null path.
            if (p_objReq.NLSXBE)
                bAllPassed &= Report(objReport, "NLSXBE", bNotes && File.Exists(Path.Combine(strNotesPath, "nlsxbe.dll")));
            // Only tests that some network interface is up; Google is not contacted.
            if (p_objReq.GoogleApps)
                bAllPassed &= Report(objReport, "Google Apps", NetworkInterface.GetIsNetworkAvailable());
            // One failed check switches the report to the error icon. With no check selected, the
            // report is empty and the result is true.
            ShowAlert("Check Pre-requisite", objReport.ToString().TrimEnd(), Choice.OK, bAllPassed ? IconType.Information : IconType.Error);
            return bAllPassed;
        }

        public static void ShowAboutUs(string p_strCompany, string p_strApp, string p_strVersion, string p_strUrl)
        {
            using (Form objForm = NewDialog("About " + p_strApp))
            {
                AddLabel(objForm, "lbl_App", p_strApp + " " + p_strVersion);
                AddLabel(objForm, "lbl_Company", p_strCompany);
                LinkLabel lnk_Url = new LinkLabel { Name = "lnk_Url", Text = p_strUrl, AutoSize = true, Margin = new Padding(0, 0, 0, 8) };
                // The link opens the URL through the shell's default handler.
                lnk_Url.LinkClicked += (s, e) => Process.Start(p_strUrl);
                // Controls go into the pnl_Body panel that NewDialog made, not onto the form
                // itself.
                objForm.Controls["pnl_Body"].Controls.Add(lnk_Url);
                AddButton(objForm, "OK", DialogResult.OK);
                objForm.ShowDialog();
            }
        }

        /// <summary>
        /// Appends one "check: OK" or "check: Not found" line and passes the result through, so
        /// callers can fold it into a running AND.
        /// </summary>
        private static bool Report(StringBuilder p_objReport, string p_strCheck, bool p_bPassed)
        {
            p_objReport.AppendLine(p_strCheck + ": " + (p_bPassed ? "OK" : "Not found"));
            return p_bPassed;
        }

        /// <summary>
        /// Proves write access by creating and deleting an empty file with a unique name in the
        /// application's base folder. Any failure, including one at delete, counts as no access.
        /// </summary>
        private static bool CanWriteBesideApp()
        {
            try
            {
                string strProbe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Guid.NewGuid().ToString() + ".tmp");
                File.WriteAllText(strProbe, "");
                File.Delete(strProbe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static Form NewDialog(string p_strTitle)
        {
            Form objForm = new Form
            {
                Text = p_strTitle,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterScreen,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink
            };
            // Every helper finds this panel by the name pnl_Body, so the name must match in
            // AddLabel, AddButton and ShowAboutUs. The minimum width keeps short messages from
            // shrinking the dialog.
            objForm.Controls.Add(new FlowLayoutPanel { Name = "pnl_Body", FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12), MinimumSize = new Size(320, 0) });
            return objForm;
        }

        private static void AddLabel(Form p_objForm, string p_strName, string p_strText)
        {
            p_objForm.Controls["pnl_Body"].Controls.Add(new Label { Name = p_strName, Text = p_strText, AutoSize = true, Margin = new Padding(0, 0, 0, 8) });
        }

        private static void AddButton(Form p_objForm, string p_strText, DialogResult p_Result)
        {
            Button objButton = new Button { Text = p_strText, DialogResult = p_Result };
            p_objForm.Controls["pnl_Body"].Controls.Add(objButton);
            // The first button added becomes the Enter-key default, which is Yes in a Yes/No
            // dialog.
            if (p_objForm.AcceptButton == null)
                p_objForm.AcceptButton = objButton;
        }
    }

    public static class Util
    {
        /// <summary>
        /// Kills every running process named p_strName, this one included.
        /// </summary>
        public static void FindAndKillProcess(string p_strName)
        {
            // Kill returns without waiting for the process to exit.
            foreach (Process objProcess in Process.GetProcessesByName(p_strName))
                objProcess.Kill();
        }
    }
}
