/*
 * Draws an equals sign as two full-width Rectangle controls in the shape visual, one at the top
 * and one at the bottom. Each is filled and stroked with the shape's brush, border colour, size
 * and pen style.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes;

internal sealed class StiEqualShapeTypeDrawing : StiShapeTypeDrawing
{
    #region StiShapeTypeDrawing override

    public override void Draw(StiShapeVisual visual, StiShape shape)
    {
        var rect = new Rect(0, 0, visual.Width, visual.Height);

        // A sixth of the height is the gap between the bars, and each bar takes half of what
        // remains. Height 60 gives a gap of 10, with bars spanning y 0 to 25 and 35 to 60.
        var sizeLine = rect.Height / 6;
        var otsup = (rect.Height - sizeLine) / 2;

        var line = new Rectangle()
        {
            RenderTransform = new TranslateTransform(rect.X, rect.Y),
            Width = rect.Width,
            Height = otsup,
            Fill = shape.Brush.ToBrush(),
            Stroke = shape.BorderColor.ToBrush(),
            StrokeThickness = shape.Size
        };
        StiAvaloniaPenStyleHelper.Init(line, shape.Style);
        visual.Children.Add(line);

        var line2 = new Rectangle()
        {
            RenderTransform = new TranslateTransform(rect.X, rect.Bottom - otsup),
            Width = rect.Width,
            Height = otsup,
            Fill = shape.Brush.ToBrush(),
            Stroke = shape.BorderColor.ToBrush(),
            StrokeThickness = shape.Size
        };
        StiAvaloniaPenStyleHelper.Init(line2, shape.Style);
        visual.Children.Add(line2);
    }

    #endregion
}
