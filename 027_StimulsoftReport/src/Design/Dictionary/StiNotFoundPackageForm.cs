using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// Tells that the data provider package a connection needs is not found (the not-found provider opens it with the
    /// name of the package): the connection opens once the package is beside the program.
    /// </summary>
    public class StiNotFoundPackageForm : StiForm
    {
        #region Controls
        private StiLabel labelMessage;
        private StiButtonPanel panelButtons;
        private StiButton buttonOk;
        #endregion

        public StiNotFoundPackageForm(string namePackage)
        {
            this.labelMessage = new StiLabel
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(StiScaleUI.I12),
                Text = $"The package \"{namePackage}\" is not found. Put its assembly beside the program and open the connection again.",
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

            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.panelButtons);
            this.AcceptButton = this.buttonOk;
            this.ClientSize = new Size(StiScaleUI.I(420), StiScaleUI.I(140));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = namePackage;
        }
    }
}
