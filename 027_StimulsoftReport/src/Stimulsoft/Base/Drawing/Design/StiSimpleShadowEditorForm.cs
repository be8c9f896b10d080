/*
 * A modal dialog for editing a StiSimpleShadow. The constructor stores the incoming shadow,
 * localizes captions, loads preset images and copies the shadow into the color box, three track
 * bars and the Visible check box. Each track bar echoes its value into the label beside it, and
 * the nine preset buttons set size and offset in one click. Ok builds a new shadow from the
 * controls, stores it in Shadow and closes with DialogResult.OK.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Images;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Base.Drawing.Design
{
    [ToolboxItem(false)]
    public partial class StiSimpleShadowEditorForm : StiForm
    {
        #region Properties
        /// <summary>
        /// Holds the constructor's shadow until Ok replaces it with the fresh instance from
        /// GetShadow, so callers should read it after the dialog closes with DialogResult.OK.
        /// </summary>
        public StiSimpleShadow Shadow { get; private set; }
        #endregion
        
        #region Methods
        /// <summary>
        /// Replaces the designer's literal captions with localized strings; the window title and
        /// the Shadow panel use the same key.
        /// </summary>
        private void Localize()
        {
            btOk.Text = StiLocalization.Get("Buttons", "Ok");
            btCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            this.Text = StiLocalization.Get("PropertyMain", "Shadow");

            groupSamples.Text = StiLocalization.Get("MainMenu", "menuHelpSamples");
            gbShadow.Text = StiLocalization.Get("PropertyMain", "Shadow");

            labelSize.Text = StiLocalization.Get("PropertyMain", "Size");
            labelColor.Text = StiLocalization.Get("PropertyMain", "Color");
            checkBoxVisible.Text = StiLocalization.Get("PropertyMain", "Visible");
        }

        /// <summary>
        /// Gives each of the nine preset buttons its large shadow icon, one per direction plus the
        /// centered All button.
        /// </summary>
        private void DoScaling()
        {
            buttonTopLeft.Image = StiReportDesignImages.Shadow.TopLeft(StiImageSize.Large, true);
            buttonTop.Image = StiReportDesignImages.Shadow.Top(StiImageSize.Large, true);
            buttonTopRight.Image = StiReportDesignImages.Shadow.TopRight(StiImageSize.Large, true);
            buttonLeft.Image = StiReportDesignImages.Shadow.Left(StiImageSize.Large, true);
            buttonAll.Image = StiReportDesignImages.Shadow.All(StiImageSize.Large, true);
            buttonRight.Image = StiReportDesignImages.Shadow.Right(StiImageSize.Large, true);
            buttonBottomLeft.Image = StiReportDesignImages.Shadow.BottomLeft(StiImageSize.Large, true);
            buttonBottom.Image = StiReportDesignImages.Shadow.Bottom(StiImageSize.Large, true);
            buttonBottomRight.Image = StiReportDesignImages.Shadow.BottomRight(StiImageSize.Large, true);
        }

        /// <summary>
        /// With no shadow the designer defaults stay. The ValueChanged handlers are already wired
        /// at this point, so each track bar assignment also refreshes its value label.
        /// </summary>
        public void SetShadow()
        {
            if (Shadow == null)
                return;

            trackBarSize.Value = Shadow.Size;
            trackBarX.Value = Shadow.Location.X;
            trackBarY.Value = Shadow.Location.Y;
            colorPickerColor.SelectedColor = Shadow.Color;
            checkBoxVisible.Checked = Shadow.Visible;
        }

        /// <summary>
        /// Builds a new object rather than editing Shadow, so the caller's instance is untouched.
        /// For example, X at -3 and Y at 3 give Location (-3, 3).
        /// </summary>
        private StiSimpleShadow GetShadow()
        {
            var shadow = new StiSimpleShadow();

            shadow.Color = colorPickerColor.SelectedColor;
            shadow.Location = new Point(trackBarX.Value, trackBarY.Value);            
            shadow.Size = trackBarSize.Value;
            shadow.Visible = checkBoxVisible.Checked;

            return shadow;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Shadow is assigned before closing, so it holds the edited values by the time the dialog
        /// returns.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            Shadow = GetShadow();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.SimpleBorders);
        }

        /// <summary>
        /// Fires for user drags and also for SetShadow and the preset buttons, so the readout
        /// always matches the bar.
        /// </summary>
        private void TrackBarSize_ValueChanged(object sender, EventArgs e)
        {
            labelValueSize.Text = trackBarSize.Value.ToString();
        }

        private void TrackBarX_ValueChanged(object sender, EventArgs e)
        {
            labelValueX.Text = trackBarX.Value.ToString();
        }

        private void TrackBarY_ValueChanged(object sender, EventArgs e)
        {
            labelValueY.Text = trackBarY.Value.ToString();
        }

        /// <summary>
        /// Presets set only size and offset; color and Visible keep their current values. Negative
        /// X and Y put the shadow left and up, so this one gives size 5 at (-3, -3).
        /// </summary>
        private void ButtonTopLeft_Click(object sender, EventArgs e)
        {
            trackBarSize.Value = 5;
            trackBarX.Value = -3;
            trackBarY.Value = -3;
        }

        private void ButtonTop_Click(object sender, EventArgs e)
        {
            trackBarSize.Value = 4;
            trackBarX.Value = 0;
            trackBarY.Value = -4;
        }

        private void ButtonTopRight_Click(object sender, EventArgs e)
        {
            trackBarSize.Value = 5;
            trackBarX.Value = 3;
            trackBarY.Value = -3;
        }

        private void ButtonLeft_Click(object sender, EventArgs e)
        {
            trackBarSize.Value = 4;
            trackBarX.Value = -4;
            trackBarY.Value = 0;
        }

        /// <summary>
        /// The centered preset uses no offset and the largest preset size, 10.
        /// </summary>
        private void ButtonAll_Click(object sender, EventArgs e)
        {
            trackBarSize.Value = 10;
            trackBarX.Value = 0;
            trackBarY.Value = 0;
        }

        private void ButtonRight_Click(object sender, EventArgs e)
        {
            trackBarSize.Value = 4;
            trackBarX.Value = 4;
            trackBarY.Value = 0;
        }

        private void ButtonBottomLeft_Click(object sender, EventArgs e)
        {
            trackBarSize.Value = 5;
            trackBarX.Value = -3;
            trackBarY.Value = 3;
        }

        private void ButtonBottom_Click(object sender, EventArgs e)
        {
            trackBarSize.Value = 4;
            trackBarX.Value = 0;
            trackBarY.Value = 4;
        }

        private void ButtonBottomRight_Click(object sender, EventArgs e)
        {
            trackBarSize.Value = 5;
            trackBarX.Value = 3;
            trackBarY.Value = 3;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent must run before SetShadow, because it creates the controls and wires
        /// the label handlers.
        /// </summary>
        public StiSimpleShadowEditorForm(StiSimpleShadow shadow)
        {
            this.DoubleBuffered = true;

            InitializeComponent();

            // In the designer host only the layout is built; no shadow, strings or images are
            // loaded.
            if (this.DesignMode) return;

            Shadow = shadow;

            Localize();
            DoScaling();
            SetShadow();
        }
        #endregion

        #region IDisposable override
        /// <summary>
        /// Releases the designer container, if any, before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }
        #endregion
    }
}
