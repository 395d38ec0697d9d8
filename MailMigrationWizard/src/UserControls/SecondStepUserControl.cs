using System.Windows.Forms;

namespace MailMigrationWizard.UserControls
{
    /// <summary>
    /// The wizard's second step.
    /// </summary>
    public class SecondStepUserControl : UserControl
    {
        private MainForm m_objMainForm = null;

        /// <summary>
        /// Shows just the step heading, docked at the top with 12 pixels of padding.
        /// </summary>
        public SecondStepUserControl(MainForm p_objMainForm)
        {
            m_objMainForm = p_objMainForm;
            Controls.Add(new Label { Text = "Step 2", Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(12) });
        }
    }
}
