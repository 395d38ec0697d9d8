using System;
using System.Windows.Forms;

namespace MailMigrationWizard.UserControls
{
    /// <summary>
    /// The wizard's first step. Next swaps the second step into the main form's panel_Main.
    /// </summary>
    public class FirstStepUsrCntrl : UserControl
    {
        private MainForm m_objMainForm = null;
        public bool m_IsDemoVersion = false;
        internal Button btn_Next;

        /// <summary>
        /// Defaults to the full version.
        /// </summary>
        public FirstStepUsrCntrl(MainForm p_objMainForm) : this(p_objMainForm, false)
        {
        }

        public FirstStepUsrCntrl(MainForm p_objMainForm, bool p_IsDemoVersion)
        {
            m_objMainForm = p_objMainForm;
            m_IsDemoVersion = p_IsDemoVersion;
            Label lbl_Title = new Label
            {
                Text = "Step 1: Welcome" + (m_IsDemoVersion ? " (Demo Version)" : ""),
                Dock = DockStyle.Top,
                AutoSize = true,
                Padding = new Padding(12)
            };
            btn_Next = new Button { Text = "Next", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            // Placed from the control's default size at construction. The bottom-right anchor
            // keeps the button in the corner when the control is resized later.
            btn_Next.Location = new System.Drawing.Point(Width - btn_Next.Width - 12, Height - btn_Next.Height - 12);
            btn_Next.Click += new EventHandler(btn_Next_Click);
            Controls.Add(lbl_Title);
            Controls.Add(btn_Next);
        }

        private void btn_Next_Click(object sender, EventArgs e)
        {
            // A new second step is built on every click, so nothing from an earlier visit carries
            // over.
            m_objMainForm.m_objSecondStepUsrCntrl = new SecondStepUserControl(m_objMainForm);
            m_objMainForm.m_objSecondStepUsrCntrl.Dock = DockStyle.Fill;
            // Clearing panel_Main removes this step, so only the second step is shown. Home is
            // switched on here, once the wizard has left the first step.
            m_objMainForm.panel_Main.Controls.Clear();
            m_objMainForm.panel_Main.Controls.Add(m_objMainForm.m_objSecondStepUsrCntrl);
            m_objMainForm.HomeToolStripBtn.Enabled = true;
        }
    }
}
