using System;
using System.Windows.Forms;

namespace MailMigrationWizard
{
    internal static class Program
    {
        /// <summary>
        /// The licence launcher starts the program with the licence type and the activation
        /// code; both go to MainForm as they are.
        /// </summary>
        [STAThread]
        internal static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm objMainForm = new MainForm(args.Length > 0 ? args[0] : "", args.Length > 1 ? args[1] : "");
            if (!objMainForm.IsDisposed)
                Application.Run(objMainForm);
        }
    }
}
