using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Dashboard.Viewer.Trial
{
    /// <summary>
    /// The notice that the viewer shows, without a licence key, once the build is more than 60 days
    /// old: how many days the trial version has been used, with a button that closes it.
    /// </summary>
    public class StiUsingTrialVersionForm : Form
    {
        public StiUsingTrialVersionForm(int days)
        {
            StiFormExt.InitializeNetCoreFont(this);

            Text = Loc.Get("FormViewer", "Trial");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(StiScaleUI.I(400), StiScaleUI.I(130));

            var label = new Label
            {
                Text = $"You are using the trial version for {days} days.",
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill
            };

            var button = new Button
            {
                Text = Loc.Get("Buttons", "Ok"),
                DialogResult = DialogResult.OK,
                Dock = DockStyle.Bottom,
                Height = StiScaleUI.I(30)
            };

            Controls.Add(label);
            Controls.Add(button);
            AcceptButton = button;
        }
    }
}
