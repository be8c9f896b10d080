/*
 * Extends a checkbox with an information icon drawn after its text and a tooltip shown while the
 * pointer is over that icon. With form hints enabled, entering the control starts a 400 ms timer
 * whose tick flags the icon for drawing and repaints, and leaving clears the flag and hides the
 * tooltip. OnPaint records the icon rectangle, and the mouse-move handler tests it to show the
 * tooltip once and to hide it when the pointer moves off. No tooltip appears until SetToolTip is
 * called.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.Design;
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
        /// <summary>
        /// Set by the timer tick and cleared on leave; OnPaint draws the icon only while this is
        /// true.
        /// </summary>
        private bool isDrawInfoImage;
        /// <summary>
        /// Prevents ShowTooltip from being called again on every move inside the icon.
        /// </summary>
        private bool isShowToolTip;
        /// <summary>
        /// Icon bounds in client coordinates, recalculated on each paint that draws the icon; it
        /// stays empty until the first such paint, so no hover test succeeds before then.
        /// </summary>
        private Rectangle rectangleImageInfo;
        private SuperTooltip superToolTip;
        private SuperTooltipInfo info;
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// Checked on tick, so a leave before the delay expires does not draw the icon.
        /// </summary>
        private bool isMouseEnter;
        #endregion

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image ImageInfo => StiReportViewerImages.SystemParts.Information();
        #endregion

        public StiCheckBoxInfo()
        {
            // Without form hints no timer is created and no mouse handlers are attached, so the
            // icon is never drawn.
            if (StiOptions.Appearance.ShowFormsHints)
            {
                timer = new System.Windows.Forms.Timer();
                this.MouseEnter += this.ThisOnMouseEnter;
                this.MouseLeave += this.ThisOnMouseLeave;
                this.MouseMove += this.ThisOnMouseMove;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                this.superToolTip?.Dispose();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this.isDrawInfoImage)
            {
                Size textSize = TextRenderer.MeasureText(this.Text, this.Font);

                if (StiOptions.Appearance.ShowFormsHints)
                {
                    var imageInfo = this.ImageInfo;

                    // x is the text width plus StiScaleUI.I16; y centres the icon vertically in
                    // the clip, so a clip height of 20 and an icon height of 16 give y 2.
                    this.rectangleImageInfo =
                        new Rectangle(textSize.Width + StiScaleUI.I16,
                            (int)((e.Graphics.ClipBounds.Height - imageInfo.Height) / 2),
                            imageInfo.Width, imageInfo.Height);

                    e.Graphics.DrawImage(imageInfo, this.rectangleImageInfo);
                }
            }
        }

        private void ThisOnMouseMove(object sender, MouseEventArgs e)
        {
            // Nothing to show until SetToolTip has created the tooltip.
            if (this.superToolTip == null)
                return;

            if (this.rectangleImageInfo.Contains(e.Location) && !this.isShowToolTip)
            {
                this.isShowToolTip = true;
                this.superToolTip.ShowTooltip(this, this.info);
            }

            if (!this.rectangleImageInfo.Contains(e.Location))
            {
                this.superToolTip.HideTooltip();
                this.isShowToolTip = false;
            }
        }

        private void ThisOnMouseLeave(object sender, EventArgs e)
        {
            this.timer.Dispose();
            this.isMouseEnter = false;
            this.isDrawInfoImage = false;
            this.Invalidate();
            this.superToolTip?.HideTooltip();
        }

        private void ThisOnMouseEnter(object sender, EventArgs e)
        {
            this.isMouseEnter = true;
            this.timer.Interval = 400;
            this.timer.Tick += this.timer_Tick;
            this.timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if(this.isMouseEnter)
            {
                this.isDrawInfoImage = true;
                this.Invalidate();
            }

            // The timer acts as one-shot: it is disposed after its first tick.
            this.timer.Dispose();
        }

        protected override int GetCalculatedWidth()
        {
            // Reserves room for the text, a gap, the check glyph and the icon, so the width
            // already fits the icon before it appears.
            return TextRenderer.MeasureText(this.Text, this.Font).Width + StiScaleUI.I4 
                + StiUX.DefaultCheckBoxSize + this.ImageInfo.Width;
        }

        public void SetToolTip(string text)
        {
            Graphics graphics = StiReport.GlobalMeasureGraphics;

            eTooltipColor color = eTooltipColor.Gray;

            this.superToolTip = new SuperTooltip();

            this.info = new SuperTooltipInfo(string.Empty, string.Empty, text, null, null, color);
            this.info.HeaderVisible = false;
            this.info.FooterVisible = true;

            // The body wraps at a scaled 300 px; the tooltip width is the measured width plus a
            // scaled 20, and the height is left 0.
            SizeF size = this.superToolTip.MeasureBodyText(graphics, text, StiScaleUI.XXI(300));
            this.info.CustomSize = new Size((int)size.Width + StiScaleUI.XXI(20), 0);
        }
    }
}
