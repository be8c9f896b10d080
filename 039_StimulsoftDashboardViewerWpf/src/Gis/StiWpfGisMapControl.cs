using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Helpers;
using Geometry = NetTopologySuite.Geometries.Geometry;
using GeometryCollection = NetTopologySuite.Geometries.GeometryCollection;
using Point = System.Windows.Point;

namespace Stimulsoft.Base.Gis
{
    /// <summary>
    /// The GIS map of the online map element in the WPF viewer: the geometries of the element's GIS column (WKT or
    /// GeoJSON text, one a row; points, lines, polygons and their collections) drawn fitted to the control, longitude to
    /// the right and latitude up, areas under lines under points, each in its row's color and line size or else the
    /// settings', a point as a placemark in the icon color. The map's tiles come from a map-tile service, which is not
    /// reached: no tiles lie under them.
    /// </summary>
    internal class StiWpfGisMapControl : FrameworkElement, IStiGisMapControl
    {
        #region Fields
        private readonly StiGisMapData data = new StiGisMapData();
        private List<Geometry> geometries = new List<Geometry>();
        #endregion

        #region Properties
        public double Zoom { get; set; }

        public bool AllowLocalCache { get; set; }
        #endregion

        #region Methods
        public void SetProviderType(StiGeoMapProviderType type, System.Drawing.Color geometryColor, double geometryLineSize, bool showPlacemark,
            StiLanguageType language, StiFontIcons icon, System.Drawing.Color iconColor)
        {
            data.GeometryColor = geometryColor;
            data.GeometryLineSize = geometryLineSize;
            data.ShowPlacemark = showPlacemark;
            data.Language = language;
            data.Icon = icon;
            data.IconColor = iconColor;
            InvalidateVisual();
        }

        public void InitGeoCommands(List<string> commands, List<string> colors, List<object> lineSizes, List<string> descriptions)
        {
            data.Commands = commands ?? new List<string>();
            data.Colors = colors ?? new List<string>();
            data.LineSizes = lineSizes ?? new List<object>();
            data.Descriptions = descriptions ?? new List<string>();
            geometries = data.Commands.Select(Read).ToList();
            InvalidateVisual();
        }

        /// <summary>
        /// The geometry of the text, null where it is empty or neither WKT nor GeoJSON.
        /// </summary>
        private static Geometry Read(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            try
            {
                return text.TrimStart().StartsWith("{") ? new GeoJsonReader().Read<Geometry>(text) : new WKTReader().Read(text);
            }
            catch (Exception e) when (e is ParseException || e is Newtonsoft.Json.JsonException || e is ArgumentException)
            {
                return null;
            }
        }

        private static Color ToWpf(System.Drawing.Color color) => Color.FromArgb(color.A, color.R, color.G, color.B);

        protected override void OnRender(DrawingContext dc)
        {
            double width = ActualWidth, height = ActualHeight;
            dc.DrawRectangle(Brushes.White, null, new Rect(0, 0, width, height));

            var envelope = new Envelope();
            foreach (var geometry in geometries.Where(g => g != null && !g.IsEmpty)) envelope.ExpandToInclude(geometry.EnvelopeInternal);
            if (envelope.IsNull) return;

            // A margin of a tenth of the smaller side; a single point (or a line along an axis) gets a degree around it.
            var margin = Math.Min(width, height) / 10;
            var scale = Math.Min((width - 2 * margin) / Math.Max(envelope.Width, 1e-9), (height - 2 * margin) / Math.Max(envelope.Height, 1e-9));
            if (envelope.Width == 0 && envelope.Height == 0) scale = Math.Min(width, height) / 2d;
            var centerX = (envelope.MinX + envelope.MaxX) / 2;
            var centerY = (envelope.MinY + envelope.MaxY) / 2;
            Func<Coordinate, Point> toPoint = c => new Point(width / 2d + (c.X - centerX) * scale, height / 2d - (c.Y - centerY) * scale);

            // The areas first, then the lines, then the points over them.
            foreach (var index in Enumerable.Range(0, geometries.Count).OrderByDescending(i => (int)(geometries[i]?.Dimension ?? Dimension.False)))
            {
                if (geometries[index] == null || geometries[index].IsEmpty) continue;

                var color = index < data.Colors.Count ? StiColor.Get(data.Colors[index]) : System.Drawing.Color.Transparent;
                if (color.A == 0) color = data.GeometryColor;
                var size = index < data.LineSizes.Count && data.LineSizes[index] != null && data.LineSizes[index] != DBNull.Value
                    && double.TryParse(Convert.ToString(data.LineSizes[index], CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out var lineSize)
                    ? lineSize : data.GeometryLineSize;

                var pen = new Pen(new SolidColorBrush(ToWpf(color)), Math.Max(1, size));
                var fill = new SolidColorBrush(ToWpf(System.Drawing.Color.FromArgb(30, color)));
                Draw(dc, geometries[index], toPoint, pen, fill);
            }
        }

        private void Draw(DrawingContext dc, Geometry geometry, Func<Coordinate, Point> toPoint, Pen pen, Brush fill)
        {
            switch (geometry)
            {
                case NetTopologySuite.Geometries.Point point:
                    var radius = Math.Max(3, pen.Thickness * 2);
                    var brush = data.ShowPlacemark ? new SolidColorBrush(ToWpf(data.IconColor)) : pen.Brush;
                    dc.DrawEllipse(brush, null, toPoint(point.Coordinate), radius, radius);
                    break;

                case LineString line:
                    dc.DrawGeometry(null, pen, Figures(new[] { line }, toPoint, false));
                    break;

                case Polygon polygon:
                    dc.DrawGeometry(fill, pen, Figures(new[] { polygon.ExteriorRing }.Concat(polygon.InteriorRings), toPoint, true));
                    break;

                case GeometryCollection collection:
                    for (var index = 0; index < collection.NumGeometries; index++)
                        Draw(dc, collection.GetGeometryN(index), toPoint, pen, fill);
                    break;
            }
        }

        /// <summary>
        /// One figure a line (or ring); the rings of a polygon filled by the even-odd rule, so its holes stay empty.
        /// </summary>
        private static StreamGeometry Figures(IEnumerable<LineString> lines, Func<Coordinate, Point> toPoint, bool closed)
        {
            var geometry = new StreamGeometry { FillRule = FillRule.EvenOdd };
            using (var context = geometry.Open())
                foreach (var points in lines.Select(l => l.Coordinates.Select(toPoint).ToList()))
                {
                    context.BeginFigure(points[0], closed, closed);
                    context.PolyLineTo(points.Skip(1).ToList(), true, true);
                }
            return geometry;
        }
        #endregion
    }
}
