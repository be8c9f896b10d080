/*
 * Adds a delayed information icon and tooltip to a check box when form hints are enabled. If hints
 * are off, the constructor neither creates the timer nor hooks the mouse handlers, so the icon
 * never appears. On mouse enter a 400 ms timer starts; its tick sets the draw flag and repaints.
 * `OnPaint` then draws the icon after the text and records its rectangle. `MouseMove` shows the
 * tooltip while the pointer is inside that rectangle and hides it outside. The tooltip exists only
 * after `SetToolTip` is called; until then `MouseMove` does nothing.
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
    public class StiCheckBoxInfo : StiCheckBox
    {
        #region Fields
        public StiCheckBoxInfo()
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
        public Image ImageInfo => StiReportViewerImages.SystemParts.Information(StiImageSize.Size16, true);

        private bool isDrawInfoImage;

        private bool isShowToolTip;

        /// <summary>
        /// Set only in `OnPaint`. While it is still empty, `Contains` is false, so no tooltip shows
        /// before the icon has been drawn.
        /// </summary>
        private Rectangle rectangleImageInfo;

        private SuperTooltip superToolTip;

        private SuperTooltipInfo info;

        private Timer timer;

        #endregion

        #region Handlers

        private bool isMouseEnter;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The tooltip exists only if `SetToolTip` created it.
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

                if (StiOptions.Appearance.ShowFormsHints)
                {
                    var image = this.ImageInfo;

                    // If the text measures 80 and `StiScaleUI.I16` is 16, the icon's x is 96. With
                    // a clip height of 24 and a 16-pixel image, y is (24 - 16) / 2 = 4.
                    rectangleImageInfo = new Rectangle(
                        measSize.Width + StiScaleUI.I16,
                        (int)((e.Graphics.ClipBounds.Height - image.Height) / 2f),
                        image.Width,
                        image.Height);

                    e.Graphics.DrawImage(image, rectangleImageInfo);
                }
            }
        }

        private void ThisOnMouseMove(object sender, MouseEventArgs e)
        {
            if (this.superToolTip == null)
                return;

            // `isShowToolTip` makes the tooltip show once per entry into the icon area rather than
            // on every mouse move.
            if (rectangleImageInfo.Contains(e.Location) && !isShowToolTip)
            {
                isShowToolTip = true;
                this.superToolTip.ShowTooltip(this, this.info);
            }

            if (!rectangleImageInfo.Contains(e.Location))
            {
                superToolTip.HideTooltip();
                this.isShowToolTip = false;
            }
        }

        private void ThisOnMouseLeave(object sender, EventArgs e)
        {
            // Disposing the timer cancels a pending tick, so the icon cannot appear after the
            // pointer has left. The repaint below removes an icon that is already drawn.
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
            isMouseEnter = true;
            this.timer.Interval = 400;
            // The tick handler is added again on each enter.
            this.timer.Tick += this.timer_Tick;
            this.timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Draws only if the pointer is still over the control when the delay ends.
            if (isMouseEnter)
            {
                this.isDrawInfoImage = true;
                this.Invalidate();
            }

            this.timer.Dispose();
        }
        #endregion

        #region Methods
        protected override int GetCalculatedWidth()
        {
            var measSize = TextRenderer.MeasureText(Text, Font);
            // The width reserves room for the text, a gap, the check glyph and the icon, so the
            // icon drawn in `OnPaint` fits inside the control.
            return measSize.Width + StiScaleUI.I4 + StiUX.DefaultCheckBoxSize + ImageInfo.Width;
        }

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

            // The body text is wrapped to at most 300 scaled pixels. The tooltip width is that
            // measured width plus 20 scaled pixels, and the height is left at 0.
            var sizeF = this.superToolTip.MeasureBodyText(graph, text, StiScaleUI.XXI(300d));
            this.info.CustomSize = new Size((int)sizeF.Width + StiScaleUI.XXI(20d), 0);
        }
        #endregion
    }
}
