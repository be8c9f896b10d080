/*
 * Draws a frame shape into the visual as a filled border band with an empty centre. An outer
 * rectangle matches the visual and an inner one is inset by a seventh on every side. Four filled
 * rectangles paint the band between them: full-width top and bottom strips, with left and right
 * strips fitted between those. Unless the pen style is None, both the outer and inner rectangles
 * are then stroked with the border color and size.
 */
using Avalonia;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal sealed class StiFrameShapeTypeDrawing : StiShapeTypeDrawing
    {
        #region Methods.Draw
        public override void Draw(StiShapeVisual visual, StiShape shape)
        {
            var r = new global::Avalonia.Rect(0, 0, visual.Width, visual.Height);

            // The inset leaves the inner rectangle at five sevenths of each dimension; a 70x140
            // visual gives dx = 10, dy = 20 and an inner rectangle at (10, 20) sized 50x100.
            double dx = r.Width / 7;
            double dy = r.Height / 7;

            var r1 = new global::Avalonia.Rect(r.X, r.Y, r.Width, r.Height);
            var r2 = new global::Avalonia.Rect(r.X + dx, r.Y + dy, r.Width - dx * 2.0, r.Height - dy * 2.0);

            // Top and bottom band thickness, which works out to dy: (140 - 100) / 2 = 20 in the
            // example.
            double ht = (r1.Height - r2.Height) / 2.0;

            #region Top
            var topRect = new global::Avalonia.Controls.Shapes.Rectangle
            {
                RenderTransform = new TranslateTransform(r1.X, r1.Y), 
                Width = r1.Width, 
                Height = ht, 
                Fill = StiBrushHelper.ToBrush(shape.Brush, false)
            };
            visual.Children.Add(topRect);
            #endregion

            #region Bottom
            var bottomRect = new global::Avalonia.Controls.Shapes.Rectangle
            { 
                RenderTransform = new TranslateTransform(r1.X, r1.Bottom - ht), 
                Width = r1.Width, 
                Height = ht,
                Fill = StiBrushHelper.ToBrush(shape.Brush, false)
            };
            visual.Children.Add(bottomRect);
            #endregion

            #region ie. Left and RightRect
            // Side strips span only the height left between the top and bottom strips (140 - 40 =
            // 100 in the example), so the corners are not painted twice; wt is the side band
            // width, 10 there.
            double hWidth = r1.Height - ht * 2.0;

            double wt = (r1.Width - r2.Width) / 2.0;

            #region Left
            var leftRect = new global::Avalonia.Controls.Shapes.Rectangle
            { 
                RenderTransform = new TranslateTransform(r1.X, r1.Y + ht), 
                Width = wt, 
                Height = hWidth,
                Fill = StiBrushHelper.ToBrush(shape.Brush, false)
            };
            visual.Children.Add(leftRect);
            #endregion

            #region Right
            var rightRect = new global::Avalonia.Controls.Shapes.Rectangle
            { 
                RenderTransform = new TranslateTransform(r1.Right - wt, r1.Y + ht), 
                Width = wt, 
                Height = hWidth,
                Fill = StiBrushHelper.ToBrush(shape.Brush, false)
            };
            visual.Children.Add(rightRect);
            #endregion
            #endregion

            // The outlines are added after the four fill strips, so they draw on top; with pen
            // style None only the filled band is shown.
            if (shape.Style != StiPenStyle.None)
            {
                var rc1 = new global::Avalonia.Controls.Shapes.Rectangle
                { 
                    RenderTransform = new TranslateTransform(r1.X, r1.Y), 
                    Width = r1.Width, 
                    Height = r1.Height, 
                    Stroke = StiColorHelper.ToBrush(shape.BorderColor), 
                    StrokeThickness = shape.Size,
                };
                StiAvaloniaPenStyleHelper.Init(rc1, shape.Style);
                visual.Children.Add(rc1);

                var rc2 = new global::Avalonia.Controls.Shapes.Rectangle
                { 
                    RenderTransform = new TranslateTransform(r2.X, r2.Y), 
                    Width = r2.Width, 
                    Height = r2.Height, 
                    Stroke = StiColorHelper.ToBrush(shape.BorderColor), 
                    StrokeThickness = shape.Size,
                };
                StiAvaloniaPenStyleHelper.Init(rc2, shape.Style);
                visual.Children.Add(rc2);
            }
        }
        #endregion
    }
}
