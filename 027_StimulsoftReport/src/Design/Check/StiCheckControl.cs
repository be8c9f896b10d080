using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Check
{
    /// <summary>
    /// One finding of the report checker in its list: the picture of its status, its number and
    /// short message, the long message and a button for each action that mends it.
    /// </summary>
    [ToolboxItem(false)]
    public class StiCheckControl : UserControl
    {
        #region Fields
        private readonly StiReport report;
        private readonly StiCheck check;
        private readonly StiCheckStatusControl statusControl;
        internal PictureBox pictureStatus;
        internal Label labelShortMessage;
        internal Label labelLongMessage;
        internal FlowLayoutPanel panelActions;
        #endregion

        #region Properties
        /// <summary>
        /// The finding this row shows.
        /// </summary>
        [Browsable(false)]
        public StiCheck Check => this.check;
        #endregion

        #region Methods
        private Image GetStatusImage()
        {
            switch (check.Status)
            {
                case StiCheckStatus.Error:
                    return StiReportDesignImages.Actions.Error(StiImageSize.Small, true);

                case StiCheckStatus.Warning:
                    return StiReportDesignImages.Actions.Warning(StiImageSize.Small, true);

                case StiCheckStatus.Information:
                    return StiReportDesignImages.Actions.Information(StiImageSize.Small, true);

                default:
                    return StiReportDesignImages.Actions.RenderingMessage(StiImageSize.Small, true);
            }
        }
        #endregion

        #region Handlers
        private void ButtonAction_Click(object sender, EventArgs e)
        {
            var action = (Stimulsoft.Report.Check.StiAction)((Button)sender).Tag;

            // A compilation error's go-to-code action moves to the code and keeps the finding.
            if (action is StiGoToCodeAction && check is StiCompilationErrorCheck)
            {
                StiReportChecker.InvokeGoToCode();
                return;
            }

            // Any other action mends the report; the finding is then taken as resolved.
            action.Invoke(report, check.Element, check.ElementName);
            statusControl.IsReportChanged = true;
            statusControl.RemoveCheckControl(this, check);
        }
        #endregion

        public StiCheckControl(StiReport report, StiCheck check, int number, StiCheckStatusControl statusControl, int width)
        {
            this.report = report;
            this.check = check;
            this.statusControl = statusControl;

            this.pictureStatus = new PictureBox();
            this.labelShortMessage = new Label();
            this.labelLongMessage = new Label();
            this.panelActions = new FlowLayoutPanel();
            this.SuspendLayout();

            this.Width = width;

            this.pictureStatus.Location = new Point(4, 4);
            this.pictureStatus.Size = new Size(16, 16);
            this.pictureStatus.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureStatus.Image = GetStatusImage();

            this.labelShortMessage.Location = new Point(24, 4);
            this.labelShortMessage.Size = new Size(Math.Max(width - 28, 10), 18);
            this.labelShortMessage.Font = new Font(this.Font, FontStyle.Bold);
            this.labelShortMessage.Text = $"{number}. {check.ShortMessage}";

            this.labelLongMessage.Location = new Point(24, 24);
            this.labelLongMessage.MaximumSize = new Size(Math.Max(width - 28, 10), 0);
            this.labelLongMessage.AutoSize = true;
            this.labelLongMessage.Text = check.LongMessage;

            this.Controls.Add(this.pictureStatus);
            this.Controls.Add(this.labelShortMessage);
            this.Controls.Add(this.labelLongMessage);

            var top = 24 + this.labelLongMessage.PreferredHeight + 4;
            if (check.Actions != null && check.Actions.Count > 0)
            {
                this.panelActions.Location = new Point(24, top);
                this.panelActions.AutoSize = true;
                this.panelActions.WrapContents = true;
                this.panelActions.MaximumSize = new Size(Math.Max(width - 28, 10), 0);
                foreach (Stimulsoft.Report.Check.StiAction action in check.Actions)
                {
                    var button = new Button
                    {
                        Text = action.Name,
                        Tag = action,
                        AutoSize = true
                    };
                    new ToolTip().SetToolTip(button, action.Description);
                    button.Click += ButtonAction_Click;
                    this.panelActions.Controls.Add(button);
                }
                this.Controls.Add(this.panelActions);
                top += this.panelActions.PreferredSize.Height + 4;
            }

            this.Height = top;
            this.ResumeLayout(false);
        }
    }
}
