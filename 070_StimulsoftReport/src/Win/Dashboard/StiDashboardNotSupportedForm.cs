using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Win.Dashboard
{
    /// <summary>
    /// Tells that a report with dashboards cannot be loaded where the dashboards are not available
    /// (the designer start shows it when a "-runwizard=blankdashboard" or a loaded file asks for them).
    /// </summary>
    public class StiDashboardNotSupportedForm : StiForm
    {
        #region Fields
        private StiLabel lbMessage;
        private StiButton btOk;
        #endregion

        #region Methods
        /// <summary>
        /// Shows the form as a dialog of the owner (none when null).
        /// </summary>
        public static void Run(IWin32Window owner)
        {
            using (var form = new StiDashboardNotSupportedForm())
            {
                form.ShowDialog(owner);
            }
        }

        private void Localize()
        {
            Text = StiLocalization.Get("Errors", "Error");
            lbMessage.Text = StiLocalization.Get("Dashboard", "CannotLoadDashboard");
            btOk.Text = StiLocalization.Get("Buttons", "Ok");
        }
        #endregion

        #region Constructors
        public StiDashboardNotSupportedForm()
        {
            lbMessage = new StiLabel
            {
                Location = new Point(24, 24),
                Size = new Size(460, 40),
                TextAlign = ContentAlignment.MiddleLeft
            };

            btOk = new StiButton
            {
                DialogResult = DialogResult.Cancel,
                Location = new Point(396, 80),
                Size = new Size(88, 26)
            };

            ClientSize = new Size(510, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = btOk;
            CancelButton = btOk;
            Controls.Add(lbMessage);
            Controls.Add(btOk);

            Localize();
        }
        #endregion
    }
}
