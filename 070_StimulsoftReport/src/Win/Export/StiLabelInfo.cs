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
    /// <summary>
    /// Label of the export setup forms with the same delayed info icon after its text and tooltip
    /// over that icon as StiCheckBoxInfo.
    /// </summary>
    [ToolboxItem(false)]
    public class StiLabelInfo : StiLabel
    {
        #region Fields
        private bool isDrawInfoImage;
        private bool isShowToolTip;
        private bool isMouseEnter;
        private Rectangle rectangleImageInfo;
        private SuperTooltip superToolTip;
        private SuperTooltipInfo info;
        private Timer timer;
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Image ImageInfo => StiReportViewerImages.SystemParts.Information(StiImageSize.Size16, true);
        #endregion

        #region Handlers
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
                superToolTip?.Dispose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (isDrawInfoImage && StiOptions.Appearance.ShowFormsHints && superToolTip != null)
            {
                var measSize = TextRenderer.MeasureText(Text, Font);
                var image = ImageInfo;

                rectangleImageInfo = new Rectangle(
                    measSize.Width + StiScaleUI.I4,
                    (int)((e.Graphics.ClipBounds.Height - image.Height) / 2f),
                    image.Width,
                    image.Height);

                e.Graphics.DrawImage(image, rectangleImageInfo);
            }
        }

        private void ThisOnMouseMove(object sender, MouseEventArgs e)
        {
            if (superToolTip == null)
                return;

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
            timer.Dispose();

            isMouseEnter = false;
            isDrawInfoImage = false;

            Invalidate();

            superToolTip?.HideTooltip();
        }

        private void ThisOnMouseEnter(object sender, EventArgs e)
        {
            isMouseEnter = true;
            timer = new Timer { Interval = 400 };
            timer.Tick += Timer_Tick;
            timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (isMouseEnter)
            {
                isDrawInfoImage = true;
                Invalidate();
            }

            timer.Dispose();
        }
        #endregion

        #region Methods
        public void SetToolTip(string text)
        {
            var graph = StiReport.GlobalMeasureGraphics;

            superToolTip = new SuperTooltip();

            info = new SuperTooltipInfo(string.Empty, string.Empty, text, null, null, eTooltipColor.System)
            {
                HeaderVisible = false,
                FooterVisible = true
            };

            var sizeF = superToolTip.MeasureBodyText(graph, text, StiScaleUI.XXI(300d));
            info.CustomSize = new Size((int)sizeF.Width + StiScaleUI.XXI(20d), 0);
        }
        #endregion

        public StiLabelInfo()
        {
            if (StiOptions.Appearance.ShowFormsHints)
            {
                timer = new Timer();

                MouseEnter += ThisOnMouseEnter;
                MouseLeave += ThisOnMouseLeave;
                MouseMove += ThisOnMouseMove;
            }
        }
    }
}
