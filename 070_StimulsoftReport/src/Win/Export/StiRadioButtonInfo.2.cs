/*
 * Adds to a radio button an information icon that appears after a short hover and a tooltip shown
 * while the pointer is over that icon. Mouse handlers and the timer exist only when the global
 * form-hints option is on, and the per-control ShowToolTip flag further gates every handler and
 * the drawing. Entering starts a 400 ms timer whose tick flags the icon and repaints, and OnPaint
 * stores the icon rectangle that the mouse-move handler tests to show or hide the tooltip. Leaving
 * clears the flag and hides the tooltip, and SetToolTip must run before any tooltip can show.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.Metro;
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
        /// <summary>
        /// Set by the timer tick and cleared on leave; the icon is drawn only while this and
        /// ShowToolTip are both true.
        /// </summary>
        private bool isDrawInfoImage;
        private bool isShowToolTip;
        /// <summary>
        /// Icon bounds saved by OnPaint and read by the mouse-move handler; empty until the icon is
        /// first drawn.
        /// </summary>
        private Rectangle rectangleImageInfo;
        private SuperTooltip superToolTip;
        private SuperTooltipInfo info;
        private System.Windows.Forms.Timer timer;
        private bool isMouseEnter;
        #endregion

        #region Properties
        /// <summary>
        /// When false, the mouse and timer handlers return early and OnPaint skips the icon, even
        /// when form hints are on.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowToolTip { get; set; } = true;
        #endregion

        public StiRadioButtonInfo()
        {
            // Without form hints no timer is created and no handlers are attached, whatever
            // ShowToolTip says.
            if (StiOptions.Appearance.ShowFormsHints)
            {
                timer = new System.Windows.Forms.Timer();
                this.MouseEnter += this.ThisOnMouseEnter;
                this.MouseLeave += this.ThisOnMouseLeave;
                this.MouseMove += this.ThisOnMouseMove;
            }
        }

        public Image ImageInfo => StiReportViewerImages.SystemParts.Information();

        /// <summary>
        /// After the text and the glyph, this adds a scaled I20 plus the horizontal padding instead
        /// of the icon's width.
        /// </summary>
        protected override int GetCalculatedWidth()
        {
            return
                TextRenderer.MeasureText(this.Text, this.Font).Width +
                StiUX.DefaultCheckBoxSize +
                StiScaleUI.I20 +
                this.Padding.Left + this.Padding.Right;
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

                if (this.ShowToolTip)
                {
                    // The cast applies to the height difference before the division, so the result
                    // is truncated; for example, clip 21 and icon 16 give y 2, with x at the text
                    // width plus StiScaleUI.I18.
                    this.rectangleImageInfo = 
                        new Rectangle(textSize.Width + StiScaleUI.I18, 
                        (int) (e.Graphics.ClipBounds.Height - this.ImageInfo.Height) / 2,
                        this.ImageInfo.Width, this.ImageInfo.Height);

                    e.Graphics.DrawImage(this.ImageInfo, this.rectangleImageInfo);
                }
            }
        }

        private void ThisOnMouseMove(object sender, MouseEventArgs e)
        {
            if (this.superToolTip == null || !this.ShowToolTip)
                return;

            // The tooltip is shown only on entering the icon, and the flag stops it from being
            // re-shown on later moves.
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
            // With ShowToolTip off the timer is left untouched here.
            if (!this.ShowToolTip)
                return;

            this.timer.Dispose();
            this.isMouseEnter = false;
            this.isDrawInfoImage = false;
            this.Invalidate();
            this.superToolTip?.HideTooltip();
        }

        private void ThisOnMouseEnter(object sender, EventArgs e)
        {
            if (!this.ShowToolTip)
                return;

            this.isMouseEnter = true;
            // 400 ms hover delay before the icon appears.
            this.timer.Interval = 400;
            this.timer.Tick += this.timer_Tick;
            this.timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (!this.ShowToolTip)
                return;

            // A leave before the tick clears this, so the icon is not drawn.
            if(this.isMouseEnter)
            {
                this.isDrawInfoImage = true;
                this.Invalidate();
            }

            // The timer acts as one-shot and is disposed after its first tick.
            this.timer.Dispose();
        }

        public void SetToolTip(string text)
        {
	        Graphics graphics = StiReport.GlobalMeasureGraphics;

            eTooltipColor color = eTooltipColor.Gray;

            this.superToolTip = new SuperTooltip();

            this.info = new SuperTooltipInfo(string.Empty, string.Empty, text, null, null, color); 
            
            this.info.HeaderVisible = false;
            this.info.FooterVisible = true;

            // The body wraps at 300 px scaled on X; both dimensions of the custom size are set,
            // with the width padded by a scaled 40 and the height by a scaled 8.
            var size = this.superToolTip.MeasureBodyText(graphics, text, (int)(300 * StiScaleUI.X));
            this.info.CustomSize = new Size((int)size.Width + (int)(40 * StiScaleUI.X), (int)size.Height + (int)(8 * StiScaleUI.Y));
        }
    }
}
