#region Using directives

using System.Windows;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;

#endregion

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Base type for shape painters that draw onto a WPF DrawingContext.
    /// </summary>
    public abstract class StiWpfShapeTypePainter : StiShapeTypePainter
    {
        #region Methods
        /// <summary>
        /// Returns the WPF rectangle of the shape's paint rectangle.
        /// </summary>
        protected static Rect GetRect(StiShape shape, System.Drawing.RectangleF rect)
        {
            return new Rect(rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Fills the closed outline given by the figure with the brush.
        /// </summary>
        protected static void FillGeometry(System.Windows.Media.DrawingContext dc, System.Windows.Media.PathFigure figure, System.Windows.Media.Brush brush)
        {
            figure.IsClosed = true;
            var geometry = new System.Windows.Media.PathGeometry();
            geometry.Figures.Add(figure);
            dc.DrawGeometry(brush, null, geometry);
        }
        #endregion
    }
}
