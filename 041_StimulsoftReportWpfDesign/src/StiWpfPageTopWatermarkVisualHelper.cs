/*
 * Marks the page view control's watermark visual as invalid so WPF repaints it on the next render
 * pass.
 */
using System.Windows;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfPageTopWatermarkVisualHelper
    {
        #region Methods
        public static void Update(StiWpfPageViewControl pageViewControl)
        {
            var contentVisual = pageViewControl.watermarkVisual;
            contentVisual.InvalidateVisual();
        }
        #endregion
    }
}
