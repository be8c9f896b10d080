using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Base.Gis
{
    /// <summary>
    /// The GIS map of the online map element in the WinForms viewer: the geometries of the element's GIS column (WKT or
    /// GeoJSON text, one a row; points, lines, polygons and their collections) drawn fitted to the control, longitude to
    /// the right and latitude up, areas under lines under points, each in its row's color and line size or else the
    /// settings', a point as a placemark in the icon color. The map's tiles come from a map-tile service, which is not
    /// reached: no tiles lie under them.
    /// </summary>
    internal class StiGisMapControl : Control, IStiGisMapControl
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
        public void SetProviderType(StiGeoMapProviderType type, Color geometryColor, double geometryLineSize, bool showPlacemark,
            StiLanguageType language, StiFontIcons icon, Color iconColor)
        {
            data.GeometryColor = geometryColor;
            data.GeometryLineSize = geometryLineSize;
            data.ShowPlacemark = showPlacemark;
            data.Language = language;
            data.Icon = icon;
            data.IconColor = iconColor;
            Invalidate();
        }

        public void InitGeoCommands(List<string> commands, List<string> colors, List<object> lineSizes, List<string> descriptions)
        {
            data.Commands = commands ?? new List<string>();
            data.Colors = colors ?? new List<string>();
            data.LineSizes = lineSizes ?? new List<object>();
            data.Descriptions = descriptions ?? new List<string>();
            geometries = data.Commands.Select(Read).ToList();
            Invalidate();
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

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var envelope = new Envelope();
            foreach (var geometry in geometries.Where(g => g != null && !g.IsEmpty)) envelope.ExpandToInclude(geometry.EnvelopeInternal);
            if (envelope.IsNull) return;

            // A margin of a tenth of the smaller side; a single point (or a line along an axis) gets a degree around it.
            var margin = Math.Min(Width, Height) / 10f;
            var scale = Math.Min((Width - 2 * margin) / Math.Max(envelope.Width, 1e-9), (Height - 2 * margin) / Math.Max(envelope.Height, 1e-9));
            if (envelope.Width == 0 && envelope.Height == 0) scale = Math.Min(Width, Height) / 2d;
            var centerX = (envelope.MinX + envelope.MaxX) / 2;
            var centerY = (envelope.MinY + envelope.MaxY) / 2;
            Func<Coordinate, PointF> toPoint = c => new PointF((float)(Width / 2d + (c.X - centerX) * scale), (float)(Height / 2d - (c.Y - centerY) * scale));

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The areas first, then the lines, then the points over them.
            foreach (var index in Enumerable.Range(0, geometries.Count).OrderByDescending(i => (int)(geometries[i]?.Dimension ?? Dimension.False)))
            {
                if (geometries[index] == null || geometries[index].IsEmpty) continue;

                var color = index < data.Colors.Count ? StiColor.Get(data.Colors[index]) : Color.Transparent;
                if (color.A == 0) color = data.GeometryColor;
                var size = index < data.LineSizes.Count && data.LineSizes[index] != null && data.LineSizes[index] != DBNull.Value
                    && double.TryParse(Convert.ToString(data.LineSizes[index], CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out var lineSize)
                    ? lineSize : data.GeometryLineSize;

                using (var pen = new Pen(color, (float)Math.Max(1, size)))
                using (var fill = new SolidBrush(Color.FromArgb(30, color)))
                    Draw(e.Graphics, geometries[index], toPoint, pen, fill);
            }
        }

        private void Draw(Graphics g, Geometry geometry, Func<Coordinate, PointF> toPoint, Pen pen, Brush fill)
        {
            switch (geometry)
            {
                case NetTopologySuite.Geometries.Point point:
                    var center = toPoint(point.Coordinate);
                    var radius = (float)Math.Max(3, pen.Width * 2);
                    using (var brush = new SolidBrush(data.ShowPlacemark ? data.IconColor : pen.Color))
                        g.FillEllipse(brush, center.X - radius, center.Y - radius, radius * 2, radius * 2);
                    break;

                case LineString line:
                    g.DrawLines(pen, line.Coordinates.Select(toPoint).ToArray());
                    break;

                case Polygon polygon:
                    using (var path = new GraphicsPath(FillMode.Alternate))
                    {
                        foreach (var ring in new[] { polygon.ExteriorRing }.Concat(polygon.InteriorRings))
                            path.AddPolygon(ring.Coordinates.Select(toPoint).ToArray());
                        g.FillPath(fill, path);
                        g.DrawPath(pen, path);
                    }
                    break;

                case GeometryCollection collection:
                    for (var index = 0; index < collection.NumGeometries; index++)
                        Draw(g, collection.GetGeometryN(index), toPoint, pen, fill);
                    break;
            }
        }
        #endregion

        public StiGisMapControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            Dock = DockStyle.Fill;
        }
    }
}
