using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Check
{
    /// <summary>
    /// The window of the report checker: the findings of the check of a report (compiled first),
    /// as the check status control lists them.
    /// </summary>
    [ToolboxItem(false)]
    public class StiChecksViewerForm : Form
    {
        #region Fields
        private readonly StiReport report;
        private readonly bool checkKeyEscape;
        internal StiCheckStatusControl checkStatusControl;
        #endregion

        #region Methods
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (this.report != null)
                this.checkStatusControl.BuildChecks(this.report, true);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Esc closes the window only when the caller asks for it.
            if (this.checkKeyEscape && e.KeyCode == Keys.Escape)
            {
                this.Close();
                return;
            }
            base.OnKeyDown(e);
        }
        #endregion

        public StiChecksViewerForm(StiReport report, bool checkKeyEscape)
        {
            this.report = report;
            this.checkKeyEscape = checkKeyEscape;

            this.checkStatusControl = new StiCheckStatusControl(true);
            this.checkStatusControl.Dock = DockStyle.Fill;

            this.SuspendLayout();
            this.Controls.Add(this.checkStatusControl);
            this.ClientSize = new System.Drawing.Size(700, 500);
            this.KeyPreview = true;
            this.ShowInTaskbar = report == null;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = StiLocalization.Get("Report", "ReportChecker");
            this.ResumeLayout(false);
        }
    }
}
