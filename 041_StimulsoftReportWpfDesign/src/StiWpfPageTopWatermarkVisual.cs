/*
 * Paints the watermark of one report page on a layer tied to a page visual, finding that page by
 * the visual's index into the designer's report pages.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Painters;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public class StiWpfPageTopWatermarkVisual : StiWpfVisual
    {
        #region Properties
        public StiWpfPageVisual PageVisual;
        #endregion
        
        #region Methods.override
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {            
            // Nothing is drawn when there is no designer or report, or when the index falls
            // outside the report's page list; PageVisual itself must be assigned before rendering.
            if (PageVisual.Designer != null && PageVisual.Designer.Report != null && PageVisual.PageIndex >= 0 && PageVisual.PageIndex < PageVisual.Designer.Report.Pages.Count)
            {
                var page = PageVisual.Designer.Report.Pages[PageVisual.PageIndex];
                // Pages that are StiForm instances get no watermark.
                if (!(page is StiForm))
                {
                    var painter = new StiPageWpfPainter();
                    painter.PaintWatermark(page, dc, false);
                }
            }
        }
        #endregion
    }
}
