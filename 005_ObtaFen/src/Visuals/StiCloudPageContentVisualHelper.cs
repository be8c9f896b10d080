/*
 * Update repaints a page view's watermark layer by invalidating its watermarkVisual and does
 * nothing else to the view.
 */
using ObtaFen.Controls;
using ObtaFen.Helpers;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using System.Windows;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Units;

namespace ObtaFen.Visuals
{
    public class StiCloudPageContentVisualHelper
    {
        public static void Update(StiCloudPageViewControl pageViewControl)
        {
            var topWatermarkVisual = pageViewControl.watermarkVisual;
            topWatermarkVisual.InvalidateVisual();
        }
    }
}
