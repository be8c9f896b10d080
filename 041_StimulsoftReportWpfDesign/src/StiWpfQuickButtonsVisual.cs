using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The layer of the page view over the selection that holds the quick buttons of the selected
    /// component (StiWpfQuickButton); it draws nothing of its own.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWpfQuickButtonsVisual : StiWpfVisual
    {
        public StiWpfPageViewControl PageView;

        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
        }
    }
}
