using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// Tells, when a Sybase Advantage connection is picked, that the connection opens only where the Advantage
    /// data provider is installed.
    /// </summary>
    public class StiSybaseAdsWarningForm : StiForm
    {
        #region Controls
        private StiLabel labelWarning;
        private StiButtonPanel panelButtons;
        private StiButton buttonOk;
        #endregion

        #region Methods
        public static void ShowWarning(IWin32Window owner)
        {
            using (var form = new StiSybaseAdsWarningForm())
            {
                form.ShowDialog(owner);
            }
        }
        #endregion

        public StiSybaseAdsWarningForm()
        {
            this.labelWarning = new StiLabel
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(StiScaleUI.I12),
                Text = "The Sybase Advantage connection needs the Advantage .NET Data Provider installed on this computer.",
                TextAlign = ContentAlignment.MiddleLeft
            };
            this.buttonOk = new StiButton
            {
                DialogResult = DialogResult.OK,
                Dock = DockStyle.Right,
                Size = new Size(StiScaleUI.I(75), StiScaleUI.I(26)),
                Text = StiLocalization.Get("Buttons", "Ok")
            };
            this.panelButtons = new StiButtonPanel
            {
                Dock = DockStyle.Bottom,
                Height = StiScaleUI.I(50)
            };
            this.panelButtons.Controls.Add(this.buttonOk);

            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.panelButtons);
            this.AcceptButton = this.buttonOk;
            this.ClientSize = new Size(StiScaleUI.I(400), StiScaleUI.I(130));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Sybase Advantage";
        }
    }
}
