/*
 * Warns that a document relying on compilation will open in safe mode, and returns OK from the
 * safe-mode button or Cancel from the cancel button or Escape. The constructor builds the designer
 * controls, then Localize swaps in translated text and resizes the message boxes, then DoTheming
 * applies colors.
 */
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Win.Images;

namespace Stimulsoft.Report.Viewer
{
    public partial class StiSafeWarningForm : StiForm
    {
        public StiSafeWarningForm()
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            // Localize must follow InitializeComponent, because it overwrites the designer text
            // and measures against the control widths.
            InitializeComponent();
            Localize();
            this.buttonCancel.IsDefaultState = true;
            this.DoTheming();
        }

        private void Localize()
        {
            this.Text = Loc.GetEnum("StiCalculationModeCompilation");

            this.textBoxMessage1.Text = Loc.Get("HelpViewer", "UnsafeCompilation1");
            this.textBoxMessage2.Text = Loc.Get("HelpViewer", "UnsafeCompilation2");

            // Text is measured at the box's fixed width with up to 1000 pixels of height, then
            // scaled padding is added.
            this.textBoxMessage1.Height = TextRenderer.MeasureText(this.textBoxMessage1.Text, this.textBoxMessage1.Font, new Size(this.textBoxMessage1.Width, 1000)).Height + StiScaleUI.I(30);
            this.textBoxMessage2.Top = this.textBoxMessage1.Bottom + StiScaleUI.I8;
            this.textBoxMessage2.Height = TextRenderer.MeasureText(this.textBoxMessage2.Text, this.textBoxMessage2.Font, new Size(this.textBoxMessage2.Width, 1000)).Height + StiScaleUI.I20;

            // Grows the form by any overlap with the bottom-docked button panel. For example, a
            // bottom of 160 against a panel top of 148 adds 12.
            if (this.textBoxMessage2.Bottom > this.glButtons.Top)
            {
                this.Height += this.textBoxMessage2.Bottom - this.glButtons.Top;
            }

            this.buttonOpenInSafeMode.Text = Loc.Get("Buttons", "OpenInSafeMode");
            this.buttonCancel.Text = Loc.Get("Buttons", "Cancel");
        }

        private void DoTheming()
        {
            this.pictureBox1.Image = StiReportViewerImages.System.Warning(StiImageSize.Small, true);

            this.textBoxMessage1.ForeColor =
            this.textBoxMessage2.ForeColor = StiUX.IsDark ? Color.White : Color.Black;
            this.textBoxMessage1.BackColor =
            this.textBoxMessage2.BackColor = StiUX.Background;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // The form receives the key first because KeyPreview is set. Setting DialogResult
            // closes a modal dialog.
            if (e.KeyCode == Keys.Escape)
                this.DialogResult = DialogResult.Cancel;
        }
    }
}
