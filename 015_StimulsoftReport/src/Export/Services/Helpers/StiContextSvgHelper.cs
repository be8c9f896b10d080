using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Export.Services.Helpers
{
    /// <summary>
    /// Writes the geoms that a drawing context collected as SVG (the dashboards' visuals in the web view and the HTML
    /// export), as the GDI context painter draws them: borders as rectangles, paths (lines and Bezier curves), ellipses
    /// and texts, each filled and stroked with its brush and pen; a pushed clip is a group clipped to its rectangle until
    /// it is popped.
    /// </summary>
    public static class StiContextSvgHelper
    {
        #region Methods
        /// <summary>
        /// Writes the geoms of the context. The geoms carry no animation, so needAnimation adds nothing.
        /// </summary>
        public static void WriteGeoms(XmlWriter writer, StiContext context, bool needAnimation = true)
        {
            var openClips = 0;
            foreach (var geom in context.Geoms)
            {
                switch (geom.Type)
                {
                    case StiGeomType.Border:
                        var border = (StiBorderGeom)geom;
                        WriteShape(writer, "rect", GetRect(border.Rect), border.Background, border.BorderPen);
                        break;

                    case StiGeomType.Ellipse:
                        var ellipse = (StiEllipseGeom)geom;
                        WriteShape(writer, "ellipse", GetRect(ellipse.Rect), ellipse.Background, ellipse.BorderPen);
                        break;

                    case StiGeomType.Path:
                        WritePath(writer, (StiPathGeom)geom);
                        break;

                    case StiGeomType.Text:
                        WriteText(writer, (StiTextGeom)geom);
                        break;

                    case StiGeomType.PushClip:
                        var clip = ((StiPushClipGeom)geom).ClipRectangle;
                        var id = "clip" + Guid.NewGuid().ToString("N");
                        writer.WriteStartElement("clipPath");
                        writer.WriteAttributeString("id", id);
                        WriteShape(writer, "rect", clip, Color.Black, null);
                        writer.WriteEndElement();
                        writer.WriteStartElement("g");
                        writer.WriteAttributeString("clip-path", $"url(#{id})");
                        openClips++;
                        break;

                    case StiGeomType.PopClip:
                        if (openClips > 0)
                        {
                            writer.WriteEndElement();
                            openClips--;
                        }
                        break;
                }
            }

            for (; openClips > 0; openClips--)
                writer.WriteEndElement();
        }

        /// <summary>
        /// The number as SVG writes it (invariant, at most three decimals).
        /// </summary>
        public static string DoubleToString(double value)
        {
            return Math.Round(value, 3).ToString(CultureInfo.InvariantCulture);
        }

        private static void WriteShape(XmlWriter writer, string name, RectangleF rect, object brush, StiPenGeom pen)
        {
            if (rect.Width <= 0 || rect.Height <= 0) return;

            writer.WriteStartElement(name);
            if (name == "ellipse")
            {
                writer.WriteAttributeString("cx", DoubleToString(rect.X + rect.Width / 2));
                writer.WriteAttributeString("cy", DoubleToString(rect.Y + rect.Height / 2));
                writer.WriteAttributeString("rx", DoubleToString(rect.Width / 2));
                writer.WriteAttributeString("ry", DoubleToString(rect.Height / 2));
            }
            else
            {
                writer.WriteAttributeString("x", DoubleToString(rect.X));
                writer.WriteAttributeString("y", DoubleToString(rect.Y));
                writer.WriteAttributeString("width", DoubleToString(rect.Width));
                writer.WriteAttributeString("height", DoubleToString(rect.Height));
            }
            WriteFillAndStroke(writer, brush, pen);
            writer.WriteEndElement();
        }

        private static void WritePath(XmlWriter writer, StiPathGeom geom)
        {
            if (geom.Geoms == null || geom.Geoms.Count == 0) return;

            var data = new StringBuilder();
            PointF? last = null;
            foreach (var segment in geom.Geoms)
            {
                if (segment is StiLineSegmentGeom line)
                {
                    AppendStart(data, new PointF(line.X1, line.Y1), last);
                    data.Append($"L{DoubleToString(line.X2)},{DoubleToString(line.Y2)} ");
                    last = new PointF(line.X2, line.Y2);
                }
                else if (segment is StiBezierSegmentGeom bezier)
                {
                    AppendStart(data, bezier.Pt1, last);
                    data.Append($"C{DoubleToString(bezier.Pt2.X)},{DoubleToString(bezier.Pt2.Y)} " +
                        $"{DoubleToString(bezier.Pt3.X)},{DoubleToString(bezier.Pt3.Y)} {DoubleToString(bezier.Pt4.X)},{DoubleToString(bezier.Pt4.Y)} ");
                    last = bezier.Pt4;
                }
            }
            if (data.Length == 0) return;

            writer.WriteStartElement("path");
            writer.WriteAttributeString("d", data.ToString().Trim());
            WriteFillAndStroke(writer, geom.Background, geom.Pen);
            writer.WriteEndElement();
        }

        private static void AppendStart(StringBuilder data, PointF start, PointF? last)
        {
            if (last == null || last.Value != start)
                data.Append($"M{DoubleToString(start.X)},{DoubleToString(start.Y)} ");
        }

        private static void WriteText(XmlWriter writer, StiTextGeom geom)
        {
            if (string.IsNullOrEmpty(geom.Text)) return;

            var color = GetColor(geom.Brush);
            if (color == null) return;

            PointF point;
            var anchor = "start";
            var baseline = "hanging";
            if (geom.Location is PointF location)
                point = location;
            else
            {
                var rect = GetRect(geom.Location);
                var sf = geom.StringFormat;
                var horizontal = sf?.Alignment ?? StringAlignment.Near;
                var vertical = sf?.LineAlignment ?? StringAlignment.Near;
                point = new PointF(
                    horizontal == StringAlignment.Center ? rect.X + rect.Width / 2 : horizontal == StringAlignment.Far ? rect.Right : rect.X,
                    vertical == StringAlignment.Center ? rect.Y + rect.Height / 2 : vertical == StringAlignment.Far ? rect.Bottom : rect.Y);
                anchor = horizontal == StringAlignment.Center ? "middle" : horizontal == StringAlignment.Far ? "end" : "start";
                baseline = vertical == StringAlignment.Center ? "middle" : vertical == StringAlignment.Far ? "text-after-edge" : "hanging";
            }

            writer.WriteStartElement("text");
            writer.WriteAttributeString("x", DoubleToString(point.X));
            writer.WriteAttributeString("y", DoubleToString(point.Y));
            writer.WriteAttributeString("text-anchor", anchor);
            writer.WriteAttributeString("dominant-baseline", baseline);
            if (geom.Font != null)
            {
                writer.WriteAttributeString("font-family", geom.Font.FontName);
                writer.WriteAttributeString("font-size", DoubleToString(geom.Font.FontSize) + "pt");
                if ((geom.Font.FontStyle & FontStyle.Bold) > 0) writer.WriteAttributeString("font-weight", "bold");
                if ((geom.Font.FontStyle & FontStyle.Italic) > 0) writer.WriteAttributeString("font-style", "italic");
            }
            if (geom.Angle != 0)
                writer.WriteAttributeString("transform", $"rotate({DoubleToString(-geom.Angle)},{DoubleToString(point.X)},{DoubleToString(point.Y)})");
            WriteColor(writer, "fill", color.Value);
            writer.WriteString(geom.Text);
            writer.WriteEndElement();
        }

        private static void WriteFillAndStroke(XmlWriter writer, object brush, StiPenGeom pen)
        {
            var fill = GetColor(brush);
            if (fill != null)
                WriteColor(writer, "fill", fill.Value);
            else
                writer.WriteAttributeString("fill", "none");

            var stroke = pen == null ? null : GetColor(pen.Brush);
            if (stroke != null)
            {
                WriteColor(writer, "stroke", stroke.Value);
                writer.WriteAttributeString("stroke-width", DoubleToString(pen.Thickness));
            }
        }

        private static void WriteColor(XmlWriter writer, string name, Color color)
        {
            writer.WriteAttributeString(name, $"#{color.R:X2}{color.G:X2}{color.B:X2}");
            if (color.A < 255)
                writer.WriteAttributeString(name + "-opacity", DoubleToString(color.A / 255d));
        }

        /// <summary>
        /// The color of a geom's brush (a color or a report brush), null where it draws nothing.
        /// </summary>
        private static Color? GetColor(object brush)
        {
            Color color;
            if (brush is Color)
                color = (Color)brush;
            else if (brush is StiBrush stiBrush && !StiBrush.IsTransparent(stiBrush))
                color = StiBrush.ToColor(stiBrush);
            else if (brush is SolidBrush solidBrush)
                color = solidBrush.Color;
            else
                return null;

            return color.A == 0 ? null : color;
        }

        private static RectangleF GetRect(object rect)
        {
            if (rect is RectangleF) return (RectangleF)rect;
            if (rect is Rectangle) return (Rectangle)rect;
            if (rect is RectangleD) return ((RectangleD)rect).ToRectangleF();
            return RectangleF.Empty;
        }
        #endregion
    }
}
