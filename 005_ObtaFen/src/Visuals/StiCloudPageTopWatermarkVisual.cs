/*
 * Paints a page's watermark through the library's page painter, passing false as the last
 * argument, on a layer separate from the page visual. The page is found through PageVisual's
 * Designer and PageIndex. Nothing is drawn when the index is out of range or the page is a dialog
 * form.
 */
using ObtaFen.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using System.Windows;
using System.Windows.Media;

namespace ObtaFen.Visuals
{
    internal class StiCloudPageTopWatermarkVisual : StiVisual
    {
        internal StiCloudPageVisual PageVisual;

        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (this.PageVisual.Designer != null &&
                this.PageVisual.Designer.Report != null &&
                this.PageVisual.PageIndex >= 0 &&
                this.PageVisual.PageIndex < this.PageVisual.Designer.Report.Pages.Count)
            {
                StiPage page = this.PageVisual.Designer.Report.Pages[this.PageVisual.PageIndex];

                if (!(page is Stimulsoft.Report.Dialogs.StiForm))
                {
                    StiPageWpfPainter painter = new StiPageWpfPainter();
                    painter.PaintWatermark(page, dc, false);
                }
            }
        }
    }
}
