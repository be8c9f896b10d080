using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Maps;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the map: the regions of its map scaled into the component (keeping their proportions unless
    /// it stretches), those its data names colored as its type says, the others in the color of regions without
    /// data; the names and values of the regions with data over them.
    /// </summary>
    public class StiMapGdiPainter : StiComponentGdiPainter
    {
        #region Fields
        private static readonly Color EmptyColor = Color.FromArgb(221, 221, 221);
        #endregion

        #region Methods
        public void PaintMap(StiMap map, Graphics g, RectangleF rect)
        {
            StiDrawing.FillRectangle(g, map.Brush, rect);

            // An online map shows the tiles of a map service, which is not reached here: only its back is drawn.
            if (map.MapMode == StiMapMode.Online) return;

            var container = StiMapLoader.LoadResource(map.Report, map.MapIdent, map.Language);
            if (container == null || container.Width <= 0 || container.Height <= 0 || rect.Width <= 0 || rect.Height <= 0) return;

            var scaleX = rect.Width / container.Width;
            var scaleY = rect.Height / container.Height;
            if (!map.Stretch) scaleX = scaleY = Math.Min(scaleX, scaleY);
            var offsetX = rect.X + (rect.Width - container.Width * scaleX) / 2;
            var offsetY = rect.Y + (rect.Height - container.Height * scaleY) / 2;

            var data = map.GetMapData().Where(d => d.Key != null).GroupBy(d => d.Key).ToDictionary(d => d.Key, d => d.First(), StringComparer.InvariantCultureIgnoreCase);
            // The map is drawn in the colors of its style (none where it names a style that is no map style).
            var style = map.GetCurrentStyle();
            var colors = GetColors(map, style, data.Values.ToList());
            var emptyColor = style?.DefaultColor ?? EmptyColor;

            var state = g.Save();
            try
            {
                g.SetClip(rect, CombineMode.Intersect);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                using (var matrix = new Matrix(scaleX, 0, 0, scaleY, offsetX, offsetY))
                using (var border = new Pen(style?.BorderColor ?? Color.White, 1))
                {
                    foreach (var region in container.Paths)
                    {
                        using (var path = StiMapSvgPathParser.Parse(region.Data))
                        {
                            path.Transform(matrix);
                            StiMapData regionData;
                            var color = data.TryGetValue(region.Key, out regionData) && colors.ContainsKey(regionData) ? colors[regionData] : emptyColor;
                            using (var brush = new SolidBrush(color))
                                g.FillPath(brush, path);
                            g.DrawPath(border, path);
                        }
                    }
                }

                PaintTexts(map, g, container, data, style?.LabelForeground ?? Color.Black, scaleX, scaleY, offsetX, offsetY);
            }
            finally
            {
                g.Restore(state);
            }
        }

        private static void PaintTexts(StiMap map, Graphics g, StiMapSvgContainer container, Dictionary<string, StiMapData> data,
            Color textColor, float scaleX, float scaleY, float offsetX, float offsetY)
        {
            using (var font = new Font(map.Font.FontFamily, (float)(map.Font.Size * map.Page.Zoom), map.Font.Style))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (var textBrush = new SolidBrush(textColor))
            {
                foreach (var item in data.Values)
                {
                    StiMapSvg region;
                    if (!container.HashPaths.TryGetValue(item.Key, out region)) continue;

                    var name = map.DisplayNameType == StiDisplayNameType.None ? null
                        : map.DisplayNameType == StiDisplayNameType.Full ? item.Name ?? region.EnglishName
                        : StiMapHelper.PrepareIsoCode(region.ISOCode) ?? region.Key;
                    var value = map.ShowValue && (map.ShowZeros || GetValue(item) != 0) ? item.Value : null;
                    var text = string.Join("\n", new[] { name, value }.Where(t => !string.IsNullOrEmpty(t)));
                    if (text.Length == 0) continue;

                    var bounds = region.Rect;
                    var center = new PointF(offsetX + (bounds.X + bounds.Width / 2) * scaleX, offsetY + (bounds.Y + bounds.Height / 2) * scaleY);
                    var size = g.MeasureString(text, font);
                    g.DrawString(text, font, textBrush, new RectangleF(center.X - size.Width / 2, center.Y - size.Height / 2, size.Width, size.Height), sf);
                }
            }
        }

        /// <summary>
        /// The color of each region with data: its own color when its data gives one, else as the type of the map
        /// says, in the colors of its style.
        /// </summary>
        private static Dictionary<StiMapData, Color> GetColors(StiMap map, StiMapStyle style, List<StiMapData> data)
        {
            var palette = style?.Colors != null && style.Colors.Length > 0 ? style.Colors : StiMapHelper.GetColors();
            var colors = new Dictionary<StiMapData, Color>();
            if (map.MapType == StiMapType.None) return colors;

            var groups = data.Select(d => d.Group ?? string.Empty).Distinct().ToList();
            for (var index = 0; index < data.Count; index++)
            {
                var item = data[index];
                var groupIndex = groups.IndexOf(item.Group ?? string.Empty);
                Color color;
                switch (map.MapType)
                {
                    case StiMapType.Group:
                        color = palette[groupIndex % palette.Length];
                        break;

                    case StiMapType.Heatmap:
                        color = Shade(palette[0], GetShare(item, data));
                        break;

                    case StiMapType.HeatmapWithGroup:
                        color = Shade(palette[groupIndex % palette.Length], GetShare(item, data.Where(d => (d.Group ?? string.Empty) == (item.Group ?? string.Empty)).ToList()));
                        break;

                    default:
                        color = map.ColorEach ? palette[index % palette.Length] : style?.IndividualColor ?? palette[0];
                        break;
                }

                if (!string.IsNullOrEmpty(item.Color))
                {
                    try
                    {
                        color = ColorTranslator.FromHtml(item.Color);
                    }
                    catch (Exception)
                    {
                    }
                }
                colors[item] = color;
            }
            return colors;
        }

        private static double GetValue(StiMapData item)
        {
            double value;
            return double.TryParse(item.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// The share of the value between the least and the greatest value of the data.
        /// </summary>
        private static double GetShare(StiMapData item, List<StiMapData> data)
        {
            var min = data.Min(GetValue);
            var max = data.Max(GetValue);
            return max > min ? (GetValue(item) - min) / (max - min) : 1;
        }

        /// <summary>
        /// The color from light (at share 0) to full (at share 1).
        /// </summary>
        private static Color Shade(Color color, double share)
        {
            var light = 0.2 + 0.8 * share;
            return Color.FromArgb((int)(255 - (255 - color.R) * light), (int)(255 - (255 - color.G) * light), (int)(255 - (255 - color.B) * light));
        }

        /// <summary>
        /// The picture of the map at its size on the screen (its size in hundredths of inch, scaled as the interface is):
        /// the style galleries' samples.
        /// </summary>
        public Image GetScaleImage(StiMap map)
        {
            var rect = map.Report.Unit.ConvertToHInches(map.ClientRectangle);
            var width = Math.Max(1, (int)Math.Round(rect.Width * StiScaleUI.Factor));
            var height = Math.Max(1, (int)Math.Round(rect.Height * StiScaleUI.Factor));

            var bmp = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bmp))
                PaintMap(map, g, new RectangleF(0, 0, width, height));

            return bmp;
        }

        public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var map = (StiMap)component;
            var rect = map.GetPaintRectangle(true, false);
            var width = Math.Max(1, (int)Math.Round(rect.Width * zoom));
            var height = Math.Max(1, (int)Math.Round(rect.Height * zoom));

            var bmp = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bmp))
            {
                if (format != StiExportFormat.ImagePng && format != StiExportFormat.None)
                    g.Clear(Color.White);
                PaintMap(map, g, new RectangleF(0, 0, width, height));
            }
            return bmp;
        }

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            var map = (StiMap)component;
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !map.Border.Topmost)
                return;

            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            map.InvokePainting(map, e);

            if (!e.Cancel && (map.Enabled || map.IsDesigning))
            {
                var g = e.Graphics;
                var rect = map.GetPaintRectangle();

                if (rect.Width > 0 && rect.Height > 0 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
                {
                    PaintMap(map, g, rect.ToRectangleF());
                    if (map.HighlightState == StiHighlightState.Hide)
                        PaintBorder(map, g, rect.ToRectangleF(), (float)map.Page.Zoom, true, true);
                }
                PaintEvents(map, g, rect);
            }

            e.Cancel = false;
            map.InvokePainted(map, e);
        }
        #endregion
    }
}
