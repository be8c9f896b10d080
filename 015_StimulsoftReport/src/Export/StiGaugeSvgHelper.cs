using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Xml;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Writes gauges into SVG (the dashboards' web view and HTML export): the gauge drawn by its GDI painter at the
    /// size of its place, kept in the SVG as a PNG image, and the titles as SVG text.
    /// </summary>
    public static class StiGaugeSvgHelper
    {
        #region Methods
        /// <summary>
        /// Writes the gauge of the data at its place. The callers give X and Y at half their value (the place of the
        /// group that holds the gauge), Width and Height whole.
        /// </summary>
        public static void WriteGauge(XmlWriter writer, StiSvgData svgData, bool needAnimation, bool isStyleSample,
            StiInteractionDataGeom interactionDataGeom, StiBrush hotBrush)
        {
            WriteGauge(writer, svgData, 1f, needAnimation);
        }

        /// <summary>
        /// Writes the gauge of the data at its place, drawn at the zoom (the mobile designer's gauge samples).
        /// </summary>
        public static void WriteGauge(XmlWriter writer, StiSvgData svgData, float zoom, bool needAnimation)
        {
            var gauge = svgData.Component as StiGauge;
            var width = (int)Math.Ceiling(svgData.Width);
            var height = (int)Math.Ceiling(svgData.Height);
            if (gauge == null || width < 1 || height < 1) return;

            byte[] bytes;
            using (var bitmap = new Bitmap(width, height))
            using (var g = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                new StiGaugeGdiPainter().DrawGauge(g, gauge, new RectangleF(0, 0, width, height), zoom);
                bitmap.Save(stream, ImageFormat.Png);
                bytes = stream.ToArray();
            }

            writer.WriteStartElement("image");
            writer.WriteAttributeString("x", ToString(svgData.X * 2));
            writer.WriteAttributeString("y", ToString(svgData.Y * 2));
            writer.WriteAttributeString("width", ToString(width));
            writer.WriteAttributeString("height", ToString(height));
            writer.WriteAttributeString("href", "data:image/png;base64," + Convert.ToBase64String(bytes));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Gives the SVG fill style of the brush (its color; the rectangle it fills is the brush's place).
        /// </summary>
        public static string WriteFillBrush(XmlWriter writer, StiBrush brush, RectangleF rect)
        {
            var color = StiBrush.ToColor(brush);
            return $"fill:#{color.R:X2}{color.G:X2}{color.B:X2};fill-opacity:{ToString(color.A / 255d)}";
        }

        /// <summary>
        /// Writes the text at the point (its baseline) in the font at the size, filled with the brush's color.
        /// </summary>
        public static void WriteText(XmlWriter writer, string text, Font font, StiBrush brush, PointF point, float size)
        {
            var color = StiBrush.ToColor(brush);

            writer.WriteStartElement("text");
            writer.WriteAttributeString("x", ToString(point.X));
            writer.WriteAttributeString("y", ToString(point.Y));
            writer.WriteAttributeString("font-family", font.FontFamily.Name);
            writer.WriteAttributeString("font-size", ToString(size) + "pt");
            if (font.Bold) writer.WriteAttributeString("font-weight", "bold");
            if (font.Italic) writer.WriteAttributeString("font-style", "italic");
            writer.WriteAttributeString("fill", $"#{color.R:X2}{color.G:X2}{color.B:X2}");
            if (color.A < 255)
                writer.WriteAttributeString("fill-opacity", ToString(color.A / 255d));
            writer.WriteString(text ?? string.Empty);
            writer.WriteEndElement();
        }

        private static string ToString(double value)
        {
            return Math.Round(value, 3).ToString(CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
