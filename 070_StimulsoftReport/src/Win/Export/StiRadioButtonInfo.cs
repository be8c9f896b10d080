/*
 * Adds a delayed information icon and tooltip to a radio button, driven by form hints and the
 * `ShowToolTip` flag. The timer and mouse handlers exist only when form hints are on. Mouse enter
 * starts a 400 ms timer, and its tick sets the draw flag and repaints. `OnPaint` draws the icon
 * past the text and stores its rectangle, and `MouseMove` shows or hides the tooltip by testing
 * the pointer against it. Each handler and the drawing return early when `ShowToolTip` is false.
 * `SetToolTip` must run before any tooltip can appear.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Win.Images;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Export
{
    [ToolboxItem(false)]
    public class StiRadioButtonInfo : StiRadioButton
    {
        #region Fields
        public StiRadioButtonInfo()
        {
            if (StiOptions.Appearance.ShowFormsHints)
            {
                this.timer = new Timer();

                MouseEnter += ThisOnMouseEnter;
                MouseLeave += ThisOnMouseLeave;
                MouseMove += ThisOnMouseMove;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowToolTip { get; set; } = true;

        public Image ImageInfo => StiReportViewerImages.SystemParts.Information(StiImageSize.Size16, true);

        private bool isDrawInfoImage;

        private bool isShowToolTip;

        private Rectangle rectangleImageInfo;

        private SuperTooltip superToolTip;

        private SuperTooltipInfo info;

        private Timer timer;

        #endregion

        #region Methods
        protected override int GetCalculatedWidth()
        {
            // The width covers the text, the radio glyph, a 20-unit scaled gap and the horizontal
            // padding.
            return TextRenderer.MeasureText(Text, Font).Width + StiUX.DefaultCheckBoxSize + StiScaleUI.I20 + Padding.Left + Padding.Right;
        }

        #endregion

        #region Handlers

        private bool isMouseEnter;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing && superToolTip != null)
            {
                superToolTip.Dispose();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (isDrawInfoImage)
            {
                var measSize = TextRenderer.MeasureText(Text, Font);
                if (ShowToolTip)
                {
                    // The int cast applies before the division, so the halving truncates. For
                    // example, a clip height of 25 and a 16-pixel image give (25 - 16) / 2 = 4.
                    rectangleImageInfo = new Rectangle(
                        measSize.Width + StiScaleUI.I18,
                        (int)(e.Graphics.ClipBounds.Height - ImageInfo.Height) / 2,
                        ImageInfo.Width,
                        ImageInfo.Height);
                    e.Graphics.DrawImage(ImageInfo, rectangleImageInfo);
                }
            }
        }

        private void ThisOnMouseMove(object sender, MouseEventArgs e)
        {
            if ((this.superToolTip == null) || (!ShowToolTip))
                return;

            // `isShowToolTip` limits showing to once per entry into the icon rectangle.
            if (rectangleImageInfo.Contains(e.Location) && !isShowToolTip)
            {
                isShowToolTip = true;
                this.superToolTip.ShowTooltip(this, this.info);
            }

            if (!rectangleImageInfo.Contains(e.Location))
            {
                this.superToolTip.HideTooltip();
                this.isShowToolTip = false;
            }
        }

        private void ThisOnMouseLeave(object sender, EventArgs e)
        {
            if (!ShowToolTip) return;

            // Cancels a pending tick so the icon does not appear after the pointer leaves; the
            // repaint below clears a drawn icon.
            this.timer.Dispose();

            this.isMouseEnter = false;
            this.isDrawInfoImage = false;

            Invalidate();

            if (this.superToolTip != null)
            {
                this.superToolTip.HideTooltip();
            }
        }

        private void ThisOnMouseEnter(object sender, EventArgs e)
        {
            if (!ShowToolTip) return;

            isMouseEnter = true;
            this.timer.Interval = 400;
            // Another tick subscription is added on every enter.
            this.timer.Tick += this.timer_Tick;
            this.timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (!ShowToolTip) return;

            // The icon is drawn only if the pointer is still inside when the 400 ms elapse.
            if (isMouseEnter)
            {
                this.isDrawInfoImage = true;
                this.Invalidate();
            }

            this.timer.Dispose();
        }
        #endregion

        public void SetToolTip(string text)
        {
            Graphics graph = StiReport.GlobalMeasureGraphics;
            const eTooltipColor color = eTooltipColor.System;

            this.superToolTip = new SuperTooltip();

            this.info = new SuperTooltipInfo(string.Empty, string.Empty, text, null, null, color)
            {
                HeaderVisible = false,
                FooterVisible = true
            };

            // With `StiScaleUI.X` and `Y` at 1, a body measured at 200 by 30 within the 300-pixel
            // wrap width gives a tooltip of 240 by 38.
            var sizeF = this.superToolTip.MeasureBodyText(graph, text, (int)(300d * StiScaleUI.X));
            this.info.CustomSize = new Size((int)sizeF.Width + (int)(40d * StiScaleUI.X), (int)sizeF.Height + (int)(8d * StiScaleUI.Y));
        }
    }
}
