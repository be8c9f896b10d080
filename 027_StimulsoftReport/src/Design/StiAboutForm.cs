using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The about box of the designer: the designer's title and the version of the program.
    /// </summary>
    public class StiAboutForm : StiForm
    {
        #region Fields
        private Label labelTitle;
        private Label labelVersion;
        private Button buttonOk;
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            this.labelTitle = new Label { AutoSize = true, Location = new Point(16, 16), Font = new Font("Arial", 12f, FontStyle.Bold) };
            this.labelVersion = new Label { AutoSize = true, Location = new Point(16, 48) };
            this.buttonOk = new Button { DialogResult = DialogResult.OK, Location = new Point(220, 80), Size = new Size(75, 26) };

            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.buttonOk);

            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonOk;
            this.ClientSize = new Size(310, 118);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("MainMenu", "miAbout");
            this.labelTitle.Text = StiOptions.Designer.GetDesignerTitle();
            this.labelVersion.Text = $"{StiLocalization.Get("PropertyMain", "Version")} {StiVersion.Version}";
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
        }
        #endregion

        public StiAboutForm()
        {
            this.InitializeComponent();
            this.Localize();
        }
    }
}
