/*
 * Check box that, when form hints are enabled, shows an information icon after its text once the
 * mouse has stayed over it for 400 ms, and a tooltip while the pointer is over that icon. The
 * constructor wires the mouse handlers only under StiOptions.Appearance.ShowFormsHints. MouseEnter
 * starts a timer whose tick sets isDrawInfoImage and repaints, OnPaint draws the icon and records
 * its bounds in rectangleImageInfo, and MouseMove hit-tests that rectangle. No tooltip appears
 * until SetToolTip has created superToolTip.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using System.ComponentModel;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Controls;
using Color = System.Drawing.Color;
using Orientation = System.Windows.Forms.Orientation;
using Rep = Stimulsoft.Report;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiCheckBoxInfo : StiCheckBox
    {
		#region Fields
        private bool isDrawInfoImage;
        private bool isShowToolTip;
        private Rectangle rectangleImageInfo;
        private SuperTooltip superToolTip;
        private SuperTooltipInfo info;
        private Timer timer;
        private bool isMouseEnter;
        #endregion

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image ImageInfo
        {
            // Fetched from the image repository on every access, and OnPaint and
            // GetCalculatedWidth read it several times.
            get { return StiReportDesignImages.SystemParts.Information(StiImageSize.Small, true); }
        }
        #endregion

        #region Methods
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            //to have the chance to release the tooltip so we can release the service
            if (disposing)
            {
                superToolTip?.Dispose();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (isDrawInfoImage && ImageInfo != null && Rep.StiOptions.Appearance.ShowFormsHints)
            {
                var textSize = TextRenderer.MeasureText(Text, Font);
                // The icon sits a scaled 16 pixels past the measured text width and is centered
                // vertically on the clip bounds height.
                rectangleImageInfo = new Rectangle((int)(textSize.Width + StiScaleUI.I16),
                     (int)((e.Graphics.ClipBounds.Height - ImageInfo.Height) / 2), ImageInfo.Width, ImageInfo.Height);
                e.Graphics.DrawImage(ImageInfo, rectangleImageInfo);
            }
        }

        private void ThisOnMouseMove(object sender, MouseEventArgs e)
        {
            if (superToolTip == null)
                return;
            // isShowToolTip keeps repeated moves inside the icon from showing the tooltip again;
            // moving outside hides it and lets the next entry show it.
            if (rectangleImageInfo.Contains(e.Location) && !isShowToolTip)
            {
                isShowToolTip = true;
                superToolTip.ShowTooltip(this, info);
            }
            if (!rectangleImageInfo.Contains(e.Location))
            {
                superToolTip.HideTooltip();
                isShowToolTip = false;
            }
        }

        private void ThisOnMouseLeave(object sender, EventArgs e)
        {
            //to avoid strange events wher MouseLeave is not called and the drawing stays
            timer.Dispose();
            // Clearing the flags and repainting removes an icon that is already drawn, and a tick
            // still pending after this no longer shows it.
            isMouseEnter = false;
            isDrawInfoImage = false;
            Invalidate();

            //hide tooltip
            superToolTip?.HideTooltip();
        }

        private void ThisOnMouseEnter(object sender, EventArgs e)
        {
            isMouseEnter = true;
            timer.Interval = 400;
            timer.Tick += timer_Tick;
            timer.Start();
        }
        void timer_Tick(object sender, EventArgs e)
        {
            if (isMouseEnter)
            {
                isDrawInfoImage = true;
                Invalidate();
            }
            // Disposed after the first tick, so the icon is scheduled once per mouse entry.
            timer.Dispose();
        }

        protected override int GetCalculatedWidth()
        {
            // Room for the icon is reserved even while it is hidden, so the width does not change
            // when the icon appears.
            return TextRenderer.MeasureText(Text, Font).Width + StiScaleUI.I4 + StiUX.DefaultCheckBoxSize + ImageInfo.Width;
        }

        public void SetToolTip(string text)
        {
            var graphics = StiReport.GlobalMeasureGraphics;

            var tooltipColor = eTooltipColor.Lime;

            // Each call creates a new tooltip instance and replaces the stored content.
            superToolTip = new SuperTooltip();

            info = new SuperTooltipInfo(string.Empty, string.Empty, text,
                null, null, tooltipColor)
            {
                HeaderVisible = false,
                FooterVisible = true
            };

            // The body text is measured with wrapping at a scaled 180, and the tooltip width is
            // that measure plus a scaled 8.
            var typeSize = superToolTip.MeasureBodyText(graphics, text,  StiScaleUI.XXI(180D));
            info.CustomSize = new Size((int)typeSize.Width + StiScaleUI.XXI(8D), 0);
        }
        #endregion

        #region StiComponentForPainting
        public StiCheckBoxInfo()
        {
            if (Rep.StiOptions.Appearance.ShowFormsHints)
            {
                timer = new Timer();
                MouseEnter += ThisOnMouseEnter;
                MouseLeave += ThisOnMouseLeave;
                MouseMove += ThisOnMouseMove;
            }
        }
        #endregion
    }
}
