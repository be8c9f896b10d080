/*
 * Draws a plain rectangle as an Avalonia Rectangle filling the whole visual. It takes the fill,
 * stroke and thickness from the shape, applies the shape's style through Init, and adds it to the
 * visual.
 */
using System.Diagnostics.CodeAnalysis;
using Stimulsoft.Report.Components;
using Avalonia;
using Avalonia.Controls.Shapes;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Avalonia.Media;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiRectangleShapeTypeDrawing : StiShapeTypeDrawing
    {
        #region Methods
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var rectangle = new Rectangle
            {
                Width = visual.Width,
                Height = visual.Height,
                Fill = shape.Brush.ToBrush(),
                Stroke = shape.BorderColor.ToBrush(),
                StrokeThickness = shape.Size
            };

            rectangle.Init(shape.Style);

            visual.Children.Add(rectangle);
        }
        #endregion
    }
}
