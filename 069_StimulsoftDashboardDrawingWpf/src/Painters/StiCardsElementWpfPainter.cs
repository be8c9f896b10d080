/*
 * Cards elements use the shared atom painting path, but PaintEmptyData is overridden with an empty
 * body, so the empty-data case draws nothing.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiCardsElementWpfPainter : StiAtomElementWpfPainter
    {
        #region Methods.override
        public override void PaintEmptyData(DrawingContext dc, RectangleD rect, IStiElement element, double? zoom = null)
        {
        }
        #endregion
    }
}
