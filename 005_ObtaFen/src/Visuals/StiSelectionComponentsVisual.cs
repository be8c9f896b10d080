/*
 * Draws the selection markers of a WPF report designer page. When components are not being moved,
 * DrawBackground outlines each selected component, or in table mode draws one rectangle around the
 * selected table area. Bands get corner handles and a resize arrow image instead of an outline.
 * Order numbers and quick info are then overlaid through the page painter. Nothing is drawn until
 * PageView is assigned, and the arrow images are loaded once in the constructor and reused on
 * every draw.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf.Images;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ObtaFen.Visuals
{	
	[DesignTimeVisible(false)]
	internal sealed class StiSelectionComponentsVisual : StiSelectionObjectVisual
	{
		#region Fields
		/// <summary>
		/// Must be set from outside; while it is null DrawBackground returns at once, and the
		/// Painters methods read pageContentVisual from it without a null check.
		/// </summary>
		public ObtaFen.Controls.StiPageViewControl PageView;

		/// <summary>
		/// The scale images supply the sizes used to centre the arrows; the bitmaps made from them
		/// are what gets drawn.
		/// </summary>
		private StiScaleImage resizeHorScaleImage;
        private StiScaleImage resizeVertScaleImage;
        private BitmapImage resizeHor;
        private BitmapImage resizeVert;
		#endregion

		#region Methods
		protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (PageView == null) return;

            var page = PageView.Page;
            if (page == null) return;

            // While components are being moved, outlines and handles are skipped, but the order
            // and quick info overlay below is still drawn.
            if (!page.Report.Info.IsComponentsMoving)
            {
                if (!StiTableHelper.IsTableMode(PageView.Designer))
                {
                    var selection = page.GetSelectedComponents();
                    foreach (StiComponent component in selection)
                    {
                        // Bands get handles and a resize arrow; every other component gets a plain
                        // rectangle.
                        if (component is StiBand)
                            PaintSelectionBand(component, dc);

                        else
                            PaintSelection(component, dc);
                    }
                }
                else
                {
                    var localRect = StiTableHelper.GetSelectedRectangle(PageView.Designer, true, false);
                    var selectedRectangle = new Rect(localRect.X, localRect.Y, localRect.Width, localRect.Height);
                    // The table rectangle from the helper is shifted by the page content visual's
                    // TT offset, so it lines up with the rectangles that GetRect returns for
                    // components.
                    selectedRectangle.X += PageView.pageContentVisual.TT.X;
                    selectedRectangle.Y += PageView.pageContentVisual.TT.Y;
                    StiSelectionHelper.DrawSelectedRectangle(dc, Brushes.DimGray, selectedRectangle);
                }
            }

            var info = page.Report.Info;
            // The overlay is drawn when ShowOrder is on, or when QuickInfoOverlay is on with a
            // type other than None.
            if (info.ShowOrder || (info.QuickInfoOverlay && info.QuickInfoType != StiQuickInfoType.None))
            {
                var painter = StiPainter.GetPainter(typeof (StiPage), StiGuiMode.Wpf) as StiPageWpfPainter;
                painter.PaintOrderAndQuickInfo(page, dc, String.Empty);
            }
        }

        #region Painters
        public void PaintSelection(StiComponent component, DrawingContext dc)
        {
            var rect = PageView.pageContentVisual.GetRect(component);
            PaintSelection(component, dc, rect);
        }

        public void PaintSelection(StiComponent component, DrawingContext dc, Rect rect)
        {
            // Locked components are outlined in red, except table cells, which stay gray even when
            // locked.
            if (component.Locked && !(component is IStiTableCell))
                StiSelectionHelper.DrawSelectedRectangle(dc, Brushes.Red, rect);
            else
                StiSelectionHelper.DrawSelectedRectangle(dc, Brushes.DimGray, rect);
        }

        public void PaintSelectionBand(StiComponent component, DrawingContext dc)
        {
            if (component.Report == null) return;
            // DrawBackground already skips moving, but this check still matters when the method is
            // called directly.
            if (!component.IsSelected || component.Report.Info.IsComponentsMoving) return;

            var rect = PageView.pageContentVisual.GetRect(component);

            // Handle size is 4, or 6 for a linked band, so offset is 2 or 3. Each handle is a
            // square of that side centred on a corner; for a linked band it runs from Left-3 to
            // Left+3.
            var size = 4;
            if (component.Linked)
                size = 6;

            var offset = size / 2;
            var pen = new Pen(StiDesignerControl.GlobalSelectionStokeBrush, 1);
            var brush = Brushes.White;

            double offsetDd = size / 2;
            dc.DrawRectangle(brush, pen, new Rect(rect.Left - offset, rect.Top - offset, offsetDd + offsetDd, offsetDd + offsetDd));
            dc.DrawRectangle(brush, pen, new Rect(rect.Right - offset, rect.Top - offset, offsetDd + offsetDd, offsetDd + offsetDd));
            dc.DrawRectangle(brush, pen, new Rect(rect.Left - offset, rect.Bottom - offset, offsetDd + offsetDd, offsetDd + offsetDd));
            dc.DrawRectangle(brush, pen, new Rect(rect.Right - offset, rect.Bottom - offset, offsetDd + offsetDd, offsetDd + offsetDd));

            // A cross band gets a horizontal arrow centred on its right edge at mid height. Other
            // bands get a vertical arrow at the middle of the bottom edge, or of the top edge for
            // a page footer.
            if (component.IsCross)
            {
                var rect2 = new Rect(rect.Right - resizeHorScaleImage.Width / 2, rect.Top + rect.Height / 2 - resizeHorScaleImage.Height / 2,
                    resizeHorScaleImage.Width, resizeHorScaleImage.Height);
                dc.DrawImage(resizeHor, rect2);
            }
            else
            {
                Rect rect2;

                if (component is StiPageFooterBand)
                {
                    rect2 = new Rect(rect.X + rect.Width / 2 - resizeVertScaleImage.Width / 2, rect.Top - resizeVertScaleImage.Height / 2,
                        resizeVertScaleImage.Width, resizeVertScaleImage.Height);
                }
                else
                {
                    rect2 = new Rect(rect.X + rect.Width / 2 - resizeVertScaleImage.Width / 2, rect.Bottom - resizeVertScaleImage.Height / 2,
                        resizeVertScaleImage.Width, resizeVertScaleImage.Height);
                }

                dc.DrawImage(resizeVert, rect2);
            }
        }
        #endregion
        #endregion

        public StiSelectionComponentsVisual()
        {
            this.resizeHorScaleImage = Stimulsoft.Report.Wpf.Images.StiReportWpfImages.ComponentsPainters.ResizeHor();
            this.resizeVertScaleImage = Stimulsoft.Report.Wpf.Images.StiReportWpfImages.ComponentsPainters.ResizeVert();
            this.resizeHor = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToBitmapImage(this.resizeHorScaleImage);
            this.resizeVert = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToBitmapImage(this.resizeVertScaleImage);
        }
    }
}
