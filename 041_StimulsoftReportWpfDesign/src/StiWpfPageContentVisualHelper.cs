/*
 * Marks the page view control's content visual as invalid so WPF repaints it on the next render
 * pass.
 */
using System.Windows;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfPageContentVisualHelper
    {
        #region Methods
        public static void Update(StiWpfPageViewControl pageViewControl)
        {
            var contentVisual = pageViewControl.pageContentVisual;
            contentVisual.InvalidateVisual();
        }
        #endregion
    }
}
