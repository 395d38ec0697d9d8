using System.Drawing;
using System.Windows.Forms;
using MailMigrationWizard;

namespace PrinoVex.Gadgets
{
    /// <summary>
    /// The start-up splash.
    /// </summary>
    public class Splash_Screen : Form
    {
        /// <summary>
        /// Borderless and centred, it shows only the title, the version and a loading line. Nothing
        /// in this class closes it, so whoever shows it must close it.
        /// </summary>
        public Splash_Screen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(480, 240);
            BackColor = Color.FromArgb(191, 219, 255);
            Label lbl_Title = new Label
            {
                Text = MessageClass.strAppTitle + "\n" + MessageClass.strAppVer + "\n\nLoading...",
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Segoe UI", 14F, FontStyle.Bold)
            };
            Controls.Add(lbl_Title);
        }
    }
}
