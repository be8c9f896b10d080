using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf.Images;

using ObtaFen.Controls;

namespace ObtaFen.Visuals
{
#if NETCORE
    internal sealed class StiCloudSelectionComponentsVisual : StiCloudSelectionObjectVisual
#else
    internal sealed class StiCloudSelectionComponentsVisual : StiCloudSelectionObjectVisual
#endif
    {
        public StiCloudPageViewControl PageView;

        private StiScaleImage resizeHorScaleImage;
        private StiScaleImage resizeVertScaleImage;
        private BitmapImage resizeHor;
        private BitmapImage resizeVert;

        #region Методы.Draw
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (this.PageView == null) return;
            StiPage page = this.PageView.Page;
            if (page == null) return;

            if (!page.Report.Info.IsComponentsMoving)
            {
                if (!StiTableHelper.IsTableMode(this.PageView.Designer))
                {
                    StiComponentsCollection comps = page.GetSelectedComponents();
                    foreach (StiComponent comp in comps)
                    {
                        if (comp is StiBand)
                            PaintSelectionBand(comp, dc);
                        else
                            PaintSelection(comp, dc);
                    }
                }
                else
                {
                    RectangleD rectangle = StiTableHelper.GetSelectedRectangle(this.PageView.Designer, true, false);
                    Rect rectangle2 = new Rect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                    rectangle2.X += this.PageView.pageContentVisual.TT.X;
                    rectangle2.Y += this.PageView.pageContentVisual.TT.Y;
                    StiCloudSelectionHelper.DrawSelectedRectangle(dc, Brushes.DimGray, rectangle2);
                }
            }

            //paint order numbers
            StiDesignerInfo info = page.Report.Info;
            if (info.ShowOrder || (info.QuickInfoOverlay && info.QuickInfoType != StiQuickInfoType.None))
            {
                StiPageWpfPainter pagePainter = (StiPageWpfPainter)StiPainter.GetPainter(typeof(StiPage), StiGuiMode.Wpf);
                pagePainter.PaintOrderAndQuickInfo(page, dc, string.Empty);
            }
        }

        public void PaintSelection(StiComponent component, DrawingContext dc)
        {
            Rect rect = this.PageView.pageContentVisual.GetRect(component);

            PaintSelection(component, dc, rect);
        }

        public void PaintSelection(StiComponent component, DrawingContext dc, Rect rect)
        {
            if (component.Locked && !(component is IStiTableCell))
                StiCloudSelectionHelper.DrawSelectedRectangle(dc, Brushes.Red, rect);
            else
                StiCloudSelectionHelper.DrawSelectedRectangle(dc, Brushes.DimGray, rect);
        }

        public void PaintSelectionBand(StiComponent component, DrawingContext dc)
        {
            if (component.Report == null) return;
            if (!component.IsSelected || component.Report.Info.IsComponentsMoving) return;

            Rect rect = this.PageView.pageContentVisual.GetRect(component);

            int editSize = 4;
            if (component.Linked)
                editSize = 6;

            int sizeDiv2 = editSize / 2;
            Pen pen = new Pen(StiDesignerControl.GlobalSelectionStokeBrush, 1);

            SolidColorBrush brush = Brushes.White;
            double editSizeDiv2 = editSize / 2;

            dc.DrawRectangle(
                brush,
                pen,
                new Rect(rect.Left - sizeDiv2, rect.Top - sizeDiv2, editSizeDiv2 + editSizeDiv2, editSizeDiv2 + editSizeDiv2));

            dc.DrawRectangle(
                brush,
                pen,
                new Rect(rect.Right - sizeDiv2, rect.Top - sizeDiv2, editSizeDiv2 + editSizeDiv2, editSizeDiv2 + editSizeDiv2));

            dc.DrawRectangle(
                brush,
                pen,
                new Rect(rect.Left - sizeDiv2, rect.Bottom - sizeDiv2, editSizeDiv2 + editSizeDiv2, editSizeDiv2 + editSizeDiv2));

            dc.DrawRectangle(
                brush,
                pen,
                new Rect(rect.Right - sizeDiv2, rect.Bottom - sizeDiv2, editSizeDiv2 + editSizeDiv2, editSizeDiv2 + editSizeDiv2));

            if (component.IsCross)
            {
                Rect rect2 = new Rect(
                    rect.Right - resizeHorScaleImage.Width / 2,
                    rect.Top + (rect.Height / 2) - resizeHorScaleImage.Height / 2,
                    resizeHorScaleImage.Width,
                    resizeHorScaleImage.Height);

                dc.DrawImage(resizeHor, rect2);
            }
            else
            {
                Rect rect2 = component is StiPageFooterBand
                    ? new Rect(
                    rect.X + (rect.Width / 2) - resizeVertScaleImage.Width / 2,
                    rect.Top - resizeVertScaleImage.Height / 2,
                    resizeVertScaleImage.Width,
                    resizeVertScaleImage.Height)
                    : new Rect(
                    rect.X + (rect.Width / 2) - resizeVertScaleImage.Width / 2,
                    rect.Bottom - resizeVertScaleImage.Height / 2,
                    resizeVertScaleImage.Width,
                    resizeVertScaleImage.Height);

                dc.DrawImage(resizeVert, rect2);
            }
        }
        #endregion

        public StiCloudSelectionComponentsVisual()
        {
            this.resizeHorScaleImage = StiReportWpfImages.ComponentsPainters.ResizeHor();
            this.resizeVertScaleImage = StiReportWpfImages.ComponentsPainters.ResizeVert();

            this.resizeHor = StiReportWpfImages.ToReportWpfBitmapImage(this.resizeHorScaleImage);
            this.resizeVert = StiReportWpfImages.ToReportWpfBitmapImage(this.resizeVertScaleImage);
        }
    }
}
