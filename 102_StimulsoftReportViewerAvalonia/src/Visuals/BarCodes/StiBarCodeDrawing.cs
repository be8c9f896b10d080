/*
 * Draws a bar code by turning each painter call into an Avalonia shape, image or text control
 * appended to the Children of a StiBarCodeVisual. The bar code is built from child controls rather
 * than drawn directly. Each control is positioned through its RenderTransform, with the origin at
 * its top-left corner. BaseTransform stores a translate-rotate-translate setting that GetTransform
 * applies to every element added afterwards, until BaseRollbackTransform clears it. The context
 * argument is never used, and measuring text always returns an empty size.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using System.Drawing.Imaging;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.BarCodes;

internal sealed class StiBarCodeDrawing : IStiBarCodePainter
{
    #region Fields
	/// <summary>
	/// Container that receives every element; it is set in the constructor.
	/// </summary>
	private StiBarCodeVisual visual;

    /// <summary>
    /// When true, GetTransform wraps each element's offset in the stored rotation and translations
    /// set by BaseTransform.
    /// </summary>
    private bool allowTransform;
    private float transformX;
    private float transformY;
    private float transformAngle;
    private float transformDx;
    private float transformDy;
    #endregion

    #region Methods
    /// <summary>
    /// Without a stored transform, an element at x=10, y=5 just gets TranslateTransform(10, 5).
    /// With angle 90, X=100 and Y=0, the same element's corner (10, 5) rotates to (-5, 10) and then
    /// lands at (95, 10).
    /// </summary>
    private Transform GetTransform(double x, double y)
    {
        if (this.allowTransform)
        {
            var group = new TransformGroup();
            // The children apply to the element's points first to last (each element takes its
            // top-left corner as the transform origin): the element's own x/y and dx/dy are added
            // first, so element offsets are measured in the rotated frame.
            group.Children.Add(new TranslateTransform(this.transformDx + x, this.transformDy + y));
            // Rotation is about (0,0) before the last translate, so it turns around the stored
            // origin point; moving that translate before the rotation would change the pivot.
            group.Children.Add(new RotateTransform(this.transformAngle, 0, 0));
            group.Children.Add(new TranslateTransform(this.transformX, this.transformY));

            return group;
        }
        else
           return new TranslateTransform(x, y);
    }
    #endregion

    #region IStiBarCodePainter
    public void BaseTransform(object context, float x, float y, float angle, float dx, float dy)
    {
        // The stored values affect only elements added after this call. Elements added before keep
        // the transform objects they already received.
        this.allowTransform = true;
        this.transformX = x;
        this.transformY = y;
        this.transformAngle = angle;
        this.transformDx = dx;
        this.transformDy = dy;
    }

    public void BaseRollbackTransform(object context)
    {
        // Resets every value to zero along with the flag, so a later BaseTransform starts clean.
        this.allowTransform = false;
        this.transformX = 0;
        this.transformY = 0;
        this.transformAngle = 0;
        this.transformDx = 0;
        this.transformDy = 0;
    }

    public void BaseFillRectangle(object context, StiBrush brush, float x, float y, float width, float height)
    {
        var shape = new global::Avalonia.Controls.Shapes.Rectangle
        {
            RenderTransform = GetTransform(x, y),
            RenderTransformOrigin = RelativePoint.TopLeft,
            Width = width,
            Height = height,
            Fill = StiBrushHelper.ToBrush(brush, false),

        };

        this.visual.Children.Add(shape);
    }

    /// <summary>
    /// Builds exactly the same rectangle as BaseFillRectangle.
    /// </summary>
    public void BaseFillRectangle2D(object context, StiBrush brush, float x, float y, float width, float height)
    {
        var shape = new global::Avalonia.Controls.Shapes.Rectangle
        {
            RenderTransform = GetTransform(x, y),
            RenderTransformOrigin = RelativePoint.TopLeft,
            Width = width,
            Height = height,
            Fill = StiBrushHelper.ToBrush(brush, false),

        };

        this.visual.Children.Add(shape);
    }

    public void BaseFillPolygon(object context, StiBrush brush, PointF[] points)
    {
        // Needs at least one point, because the figure starts at element 0.
        var avaloniaPoints = new global::Avalonia.Point[points.Length];
        for (int index = 0; index < points.Length; index++)
        {
            avaloniaPoints[index] = new global::Avalonia.Point(points[index].X, points[index].Y);
        }

        var pathGeometry = new StreamGeometry();
        using (StreamGeometryContext geometryContext = pathGeometry.Open())
        {
            // The figure starts at the first point and the loop draws a line back to that point
            // first, which adds a zero-length segment. The figure is filled but never explicitly
            // closed.
            geometryContext.BeginFigure(avaloniaPoints[0], true);
            foreach (var item in avaloniaPoints)
            {
                geometryContext.LineTo(item);
            }
        }

        var path = new global::Avalonia.Controls.Shapes.Path
        {
            // Polygon points are already absolute, so only the stored base transform is applied,
            // with no offset of their own.
            RenderTransform = GetTransform(0, 0),
            RenderTransformOrigin = RelativePoint.TopLeft,
            Data = pathGeometry,
            Fill = StiBrushHelper.ToBrush(brush, false),
        };

        this.visual.Children.Add(path);
    }

    public void BaseFillPolygons(object context, StiBrush brush, List<List<PointF>> points, RectangleF? rectf = null)
    {
        var avaloniaPoints = new List<List<global::Avalonia.Point>>();

        foreach (var point in points)
        {
            var avaloniaPath = new List<global::Avalonia.Point>();

            for (int index = 0; index < point.Count; index++)
            {
                avaloniaPath.Add(new global::Avalonia.Point(point[index].X, point[index].Y));
            }

            avaloniaPoints.Add(avaloniaPath);
        }

        var path = new StreamGeometry();
        using (StreamGeometryContext geometryContext = path.Open())
        {
            foreach (var point in avaloniaPoints)
            {
                // Each inner list becomes a separate filled figure, and all of them go into one
                // geometry that shares the brush.
                geometryContext.BeginFigure(point[0], true);
                foreach (var item in point)
                {
                    geometryContext.LineTo(item);
                }
            }
        }

        var pathControl = new global::Avalonia.Controls.Shapes.Path
        {
            // Offset (0, 0) because the points carry their own positions.
            RenderTransform = GetTransform(0, 0),
            RenderTransformOrigin = RelativePoint.TopLeft,
            Data = path,
            Fill = StiBrushHelper.ToBrush(brush, false),
        };

        this.visual.Children.Add(pathControl);
    }

    public void BaseFillEllipse(object context, StiBrush brush, float x, float y, float width, float height)
    {
        var shape = new Ellipse
        {
            RenderTransform = GetTransform(x, y),
            RenderTransformOrigin = RelativePoint.TopLeft,
            Width = width,
            Height = height,
            Fill = StiBrushHelper.ToBrush(brush, false),

        };

        this.visual.Children.Add(shape);
    }

    public void BaseDrawRectangle(object context, global::System.Drawing.Color penColor, float penSize, float x, float y, float width, float height)
    {
        // Outline only: the rectangle gets a stroke from the pen color and size and has no fill.
        var shape = new global::Avalonia.Controls.Shapes.Rectangle
        {
            RenderTransform = GetTransform(x, y),
            RenderTransformOrigin = RelativePoint.TopLeft,
            Width = width,
            Height = height,
            StrokeThickness = penSize,
            Stroke = StiColorHelper.ToBrush(penColor),
        };

        this.visual.Children.Add(shape);
    }

    public void BaseDrawImage(object context, System.Drawing.Image image, StiReport report, float x, float y, float width, float height)
    {
        if (image is null)
            return;

        using (var stream = new MemoryStream())
        {
            // The image is encoded as PNG so the Avalonia Bitmap can decode it from the stream.
            image.Save(stream, ImageFormat.Png);
            // Save leaves the stream at its end; rewinding lets the Bitmap read from the first
            // byte.
            stream.Position = 0;

            var img = new global::Avalonia.Controls.Image
            {
                RenderTransform = GetTransform(x, y),
                RenderTransformOrigin = RelativePoint.TopLeft,
                Width = width,
                Height = height,
                Source = new global::Avalonia.Media.Imaging.Bitmap(stream),
                Stretch = Stretch.Fill
            };

            this.visual.Children.Add(img);
        }
    }

    public void BaseDrawString(object context, string st, System.Drawing.Font font, StiBrush brush, RectangleF rect, System.Drawing.StringFormat sf)
    {
        // The font size is treated as points and converted to pixels at 4/3, so 9 pt becomes 12.
        // The rectangle's width and height bound the text block.
        var text = new TextBlock
        {
            RenderTransform = GetTransform(rect.X, rect.Y),
            RenderTransformOrigin = RelativePoint.TopLeft,
            Width = rect.Width,
            Height = rect.Height,
            Text = st,
            FontSize = font.Size * 4d / 3d,
            FontFamily = new global::Avalonia.Media.FontFamily(font.Name),
            Foreground = StiBrushHelper.ToBrush(brush, false),
        };

        if (font.Bold)
            text.FontWeight = FontWeight.Bold;

        if (font.Italic)
            text.FontStyle = global::Avalonia.Media.FontStyle.Italic;

        if (font.Underline)
            text.AddTextDecorations(TextDecorations.Underline);

        // Only horizontal alignment is mapped. The format's line alignment and flags are not used,
        // and any other value keeps the TextBlock default.
        switch (sf.Alignment)
        {
            case System.Drawing.StringAlignment.Near:
                text.TextAlignment = TextAlignment.Left;
                break;

            case System.Drawing.StringAlignment.Center:
                text.TextAlignment = TextAlignment.Center;
                break;

            case System.Drawing.StringAlignment.Far:
                text.TextAlignment = TextAlignment.Right;
                break;
        }

        this.visual.Children.Add(text);
    }

    /// <summary>
    /// Always returns a zero size, whatever the string or font.
    /// </summary>
    public SizeF BaseMeasureString(object context, string st, System.Drawing.Font font)
    {
        return SizeF.Empty;
    }
    #endregion

    #region Injection
    public StiBarCodeDrawing(StiBarCodeVisual visual)
    {
        this.visual = visual;
    }
    #endregion
}
