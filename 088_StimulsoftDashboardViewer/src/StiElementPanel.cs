/*
 * Double-buffered panel that fills its background and, for an empty dashboard shown without a
 * watermark, draws a centered placeholder picture and localized header. UpdateVisualSettings
 * caches the dashboard's icon set and light or dark theme, which GetNotDefinedImage passes to the
 * image lookup, so it should run before painting for the placeholder to match the dashboard. What
 * gets drawn depends on the panel size left after a scaled 10-unit margin.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Dashboard.Viewer.Images;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Viewer
{
    [ToolboxItem(false)]
    public class StiElementPanel : StiShadowPanel
    {
        /// <summary>
        /// Both cached settings stay null until UpdateVisualSettings sees a dashboard and are
        /// passed to the image lookup as they are.
        /// </summary>
        private StiDashboardViewerUIIconSet? iconSet;
        private StiControlTheme? controlTheme;

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsEmptyDashboard
        {
            get;
            set;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsShowWatermark
        {
            get;
            set;
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;

            StiDrawing.FillRectangle(g, BackColor, 0, 0, Width, Height);
            PaintEmptyDashboard(g);
        }

        private void PaintEmptyDashboard(Graphics g)
        {
            // Draws only when the dashboard is empty and no watermark is shown.
            if (!IsEmptyDashboard || IsShowWatermark) return;

            var rect = new Rectangle(0, 0, Width, Height);
            rect.Inflate(-StiScaleUI.I10, -StiScaleUI.I10);

            // Picture needs more than 60 scaled units each way; text also needs more than 200 in
            // width. At scale 1 a 250x100 panel shrinks to 230x80 and shows both; 150x100 shrinks
            // to 130x80 and shows only the picture.
            var showPicture = rect.Width > StiScaleUI.I(60) && rect.Height > StiScaleUI.I(60);
            var showText = rect.Width > StiScaleUI.I(200) && rect.Height > StiScaleUI.I(60);

            using (var image = GetNotDefinedImage())
            using (var font = StiElementConsts.DragDrop.Font.GetGdiFont())
            {
                // The block is the image, one text line and a small gap, centered vertically in
                // the inner rectangle.
                var height = image.Height + font.GetHeight() + StiScaleUI.I4;

                var r = new RectangleD(rect.X, rect.Y + (rect.Height - height) / 2, rect.Width, height).ToRectangleF();

                if (showPicture)
                {
                    if (showText)
                    {
                        // With text, the image sits at the block's top and the header is
                        // bottom-aligned beneath it.
                        g.DrawImage(image, r.X + (r.Width - image.Width) / 2, r.Y, image.Width, image.Height);
                    }
                    else
                    {
                        // Without text, the image is centered in the block.
                        g.DrawImage(image, r.X + (r.Width - image.Width) / 2, r.Y + (r.Height - image.Height) / 2, image.Width, image.Height);
                    }
                }

                if (showText)
                {
                    using (var format = new StringFormat
                    {
                        LineAlignment = StringAlignment.Far,
                        Alignment = StringAlignment.Center
                    })

                        StiTextDrawing.DrawString(g, Loc.Get("Dashboard", "EmptyDashboardHeader"), font, Color.Gray, new RectangleD(r.X, r.Y, r.Width, r.Height), format);
                }
            }
        }

        internal void UpdateVisualSettings(StiDashboard dashboard)
        {
            iconSet = dashboard?.Report?.PreviewToolBarOptions?.DashboardIconSet;
            // Theme follows the dashboard's style; null when there is no dashboard.
            controlTheme = dashboard == null
                ? (StiControlTheme?)null
                : (StiDashboardStyleHelper.IsDarkStyle(dashboard) ? StiControlTheme.Dark : StiControlTheme.Light);
        }

        private Image GetNotDefinedImage()
        {
            // At factor 3 and above the suffix chosen for a factor half as large is loaded and
            // then resized by 2: factor 4 reuses the factor-2 suffix, factor 3 the factor-1.5 one.
            // Below 3 no resize happens.
            var scale = StiScaleUI.Factor >= 3 ? 2 : 1;
            string suffix;
            if (StiScaleUI.Factor >= 4) suffix = "_x2";
            else if (StiScaleUI.Factor >= 3) suffix = "_x1_5";
            else if (StiScaleUI.Factor >= 2) suffix = "_x2";
            else if (StiScaleUI.Factor >= 1.5) suffix = "_x1_5";
            else suffix = "";

            var image = StiDashboardViewerImages.NoResult.Dashboard_ExplicitlyScaled(suffix, iconSet, controlTheme);
            // The caller disposes whatever image is returned here.
            if (scale != 1) image = StiImageResizer.GetImage(image, true, scale);

            return image;
        }

        public StiElementPanel()
        {
            // All painting happens in WM_PAINT into a back buffer, so the full-surface fill in
            // OnPaint does not flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
