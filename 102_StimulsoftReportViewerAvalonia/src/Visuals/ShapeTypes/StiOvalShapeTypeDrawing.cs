/*
 * Draws the oval as an Avalonia Ellipse sized to the visual, so it touches all four sides of the
 * box. Fill, stroke and stroke thickness come from the shape's brush, border color and size. Init
 * applies the shape's style before the ellipse is added to the visual's children.
 */
using System.Diagnostics.CodeAnalysis;
using Stimulsoft.Report.Components;
using Avalonia;
using Avalonia.Controls.Shapes;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiOvalShapeTypeDrawing : StiShapeTypeDrawing
    {
        #region Methods
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var rect = new Rect(0, 0, visual.Width, visual.Height);

            var ellipse = new Ellipse
            {
                Width = rect.Width,
                Height = rect.Height,
                Fill = shape.Brush.ToBrush(),
                Stroke = shape.BorderColor.ToBrush(),
                StrokeThickness = shape.Size
            };

            ellipse.Init(shape.Style);

            visual.Children.Add(ellipse);
        }
        #endregion
    }
}
