using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report.WpfDesign.Viewer
{
    /// <summary>
    /// Shows a map as a picture that its painter draws; drawn when it is loaded and whenever its size changes.
    /// </summary>
    public class StiMapVisual : Border
    {
        #region Fields
        public readonly StiWpfMapContextPainter painter;
        #endregion

        #region Methods
        public void Render()
        {
            this.painter.Render();
        }
        #endregion

        public StiMapVisual(StiPageVisual pageVisual, StiMap map)
        {
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.VerticalAlignment = VerticalAlignment.Stretch;
            this.painter = new StiWpfMapContextPainter(this, map);
            this.Loaded += (s, e) => this.Render();
            this.SizeChanged += (s, e) => this.Render();
        }
    }
}
