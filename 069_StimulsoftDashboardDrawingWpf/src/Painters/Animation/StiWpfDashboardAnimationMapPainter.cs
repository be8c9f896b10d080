/*
 * Draws a region-map dashboard element onto WPF canvases. The constructor loads the map's SVG
 * region outlines once and turns them into reusable Path objects, and Render builds the data rows,
 * picks a fill for each region by map type, and lays the paths, optional 3D shadows, labels and
 * bubbles onto two stacked canvases under one zoom-and-pan transform. Nested helpers derive
 * colours and bubble sizes from the minimum and maximum of the region values. Update refreshes
 * path fills in place and runs whenever a data entry raises ValuesChanged. Mouse handlers darken
 * hovered regions, fill tooltips on first opening, and on click open a hyperlink or add a
 * drill-down filter. When the SVG resource fails to load, Resize and Render do nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Dashboard.Drawing.Wpf.Controls;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Helpers;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.Animation
{
    public class StiWpfDashboardAnimationMapPainter
    {
        #region StiMapDataColors
        /// <summary>
        /// Pairs a region's data row, which may be null when no row matches the region key, with
        /// the brush Render computed for it. ShadowFill is set only when the 3D layer applies to
        /// that region, and it stays null otherwise.
        /// </summary>
        private class StiMapDataColors
        {
            public StiMapDataColors(StiMapData data, System.Windows.Media.Brush fill)
            {
                this.Data = data;
                this.Fill = fill;
            }

            public StiMapData Data { get; }
            public System.Windows.Media.Brush Fill { get; }
            public System.Windows.Media.Brush ShadowFill { get; set; }
        }
        #endregion

        #region PathsContainer
        private class PathsContainer
        {
            public PathsContainer(Path pathData, Path pathData3D)
            {
                this.PathData = pathData;
                this.PathData3D = pathData3D;
            }
            public Path PathData { get; set; }
            public Path PathData3D { get; set; }
        }

        #endregion

        #region PathInfo
        /// <summary>
        /// Stored in the Tag of every cached Path so that event handlers can recover the region key
        /// and the plain base fill, without hatching, to restore after hover and to show in the
        /// tooltip swatch.
        /// </summary>
        private class PathInfo
        {
            public string Key;
            public System.Windows.Media.Brush Fill;
        }
        #endregion

        #region StiMapGroup
        /// <summary>
        /// Value range and assigned colour for one group name. Both bounds are nullable and start
        /// at 0 until the first value overwrites them.
        /// </summary>
        private class StiMapGroup
        {
            public System.Drawing.Color Color;
            public double? MinValue = 0;
            public double? MaxValue = 0;
        }
        #endregion

        #region StiStyleColorsContainer
        private class StiStyleColorsContainer
        {
            #region Methods
            /// <summary>
            /// Builds the whole palette of count colours on every call and returns the entry at
            /// index, so index must be below count; FillGroupColors calls it once per group with
            /// the total group count.
            /// </summary>
            public System.Drawing.Color GetColor(int index, int count)
            {
                return GetColors(count)[index].ToGdiColor();
            }

            /// <summary>
            /// Returns a color array depending on the number of series.
            /// </summary>
            private System.Windows.Media.Color[] GetColors(int seriesCount)
            {
                // Walks the style colours in order. After the first full pass every later slot
                // reuses a colour with all four channels, alpha included, raised by 50 and capped
                // at 255; the raise does not grow on later passes. Example: 3 style colours and 5
                // slots give colours 0, 1, 2 unchanged, then colours 0 and 1 lightened by 50.
                var colors = new System.Windows.Media.Color[seriesCount];
                int mainIndex = 0;
                int lightness = 0;

                for (int index = 0; index < seriesCount; index++)
                {
                    // An empty palette gives the fixed fallback colour for every slot.
                    if (this.stackColors.Count == 0 || this.stackColors.Count < mainIndex)
                    {
                        colors[index] = System.Windows.Media.Color.FromArgb(255, 112, 173, 71);
                    }
                    else if (lightness != 0)
                    {
                        System.Windows.Media.Color color = this.stackColors[mainIndex];
                        byte a = (byte)Math.Min(color.A + lightness, 255);
                        byte r = (byte)Math.Min(color.R + lightness, 255);
                        byte g = (byte)Math.Min(color.G + lightness, 255);
                        byte b = (byte)Math.Min(color.B + lightness, 255);
                        colors[index] = System.Windows.Media.Color.FromArgb(a, r, g, b);
                    }
                    else
                    {
                        colors[index] = this.stackColors[mainIndex];
                    }

                    mainIndex++;

                    // Wrapping back to the first colour switches on the lightened variant for all
                    // remaining slots.
                    if (mainIndex == this.stackColors.Count)
                    {
                        mainIndex = 0;
                        lightness = 50;
                    }
                }

                return colors;
            }

            /// <summary>
            /// Replaces any previous palette with the map's current style colours, converted to WPF
            /// colours; it must run before GetColor, as FillGroupColors does.
            /// </summary>
            public void Init(StiMap map)
            {
                this.stackColors.Clear();

                System.Drawing.Color[] styleColors = map.GetCurrentStyleColors();

                foreach (System.Drawing.Color color in styleColors)
                {
                    this.stackColors.Add(color.ToWpfColor());
                }
            }
            #endregion

            #region Fields
            private List<System.Windows.Media.Color> stackColors = new List<System.Windows.Media.Color>();

            #endregion
        }

        #endregion

        #region HeatmapInfo
        /// <summary>
        /// Shades the style's heatmap colour by where a region's value falls inside the range of
        /// all numeric values, found once in the constructor.
        /// </summary>
        private class HeatmapInfo
        {
            #region Methods
            public System.Drawing.Color GetColor(StiMapData data)
            {
                // Null rows, null values and values that do not parse as numbers take the
                // painter's defaultColor, which Render sets from the style before any colour is
                // requested.
                if (data == null || data.Value == null || !double.TryParse(data.Value, out var value))
                {
                    return this.painter.defaultColor;
                }

                // Zero is handled on its own: the style's zero colour is used unless it is
                // Transparent, in which case the default colour is used instead.
                if (value == 0)
                {
                    return this.zeroColor == System.Drawing.Color.Transparent ? this.painter.defaultColor : this.zeroColor;
                }

                // When every value is equal there is no range to spread over, so the base colour
                // comes back unchanged and the division below never sees a zero span.
                if (this.min == this.max)
                {
                    return this.color;
                }

                // percent runs from 0 at the maximum to 0.85 at the minimum. Example: min 10, max
                // 110, value 60 gives 0.85 * 50 / 100 = 0.425, so the largest value keeps the base
                // colour and smaller ones move further by lightness or darkness, depending on the
                // mode.
                float percent = (float)(.85 * (this.max - value) / (this.max - this.min));

                return this.mode == StiHeatmapFillMode.Lightness ? this.color.ChangeLightness(percent) : this.color.ChangeDarkness(percent);
            }
            #endregion

            #region Fields
            private StiWpfDashboardAnimationMapPainter painter;

            private double min;
            private double max;
            private System.Drawing.Color color;
            private System.Drawing.Color zeroColor;
            private StiHeatmapFillMode mode;
            #endregion

            #region Constructors
            /// <summary>
            /// The first numeric value sets both bounds and later ones widen them. When no row has
            /// a usable value, min and max both stay 0, and every non-zero value then meets the min
            /// == max case in GetColor.
            /// </summary>
            public HeatmapInfo(StiWpfDashboardAnimationMapPainter painter, StiMap map, List<StiMapData> mapData)
            {
                this.painter = painter;

                var first = true;
                foreach (StiMapData data in mapData)
                {
                    if (data.Value != null)
                    {
                        var value = data.GetValue();

                        if (value != null)
                        {
                            if (first)
                            {
                                first = false;
                                min = value.Value;
                                max = value.Value;
                            }
                            else
                            {
                                if (value < min)
                                    min = value.Value;

                                else if (value > max)
                                    max = value.Value;
                            }
                        }
                    }
                }

                // Colour, zero colour and mode come from the painter's resolved MapStyle, not from
                // the map argument.
                color = this.painter.MapStyle.Heatmap.Color;
                zeroColor = this.painter.MapStyle.Heatmap.ZeroColor;
                mode = this.painter.MapStyle.Heatmap.Mode;
            }
            #endregion
        }
        #endregion

        #region HeatmapWithGroupInfo
        /// <summary>
        /// Same shading rule as HeatmapInfo, except that each group gets its own value range and
        /// its own base colour, taken in turn from the style's HeatmapWithGroup colours.
        /// </summary>
        public class HeatmapWithGroupInfo
        {
            #region Methods
            public System.Drawing.Color GetColor(StiMapData data)
            {
                // Regions that belong to no group are drawn fully transparent.
                if (data.Group == null)
                {
                    return System.Drawing.Color.Transparent;
                }

                if (data.Value == null || !double.TryParse(data.Value, out double value))
                {
                    return this.painter.defaultColor;
                }

                // Zero returns the configured zero colour directly, even when it is Transparent,
                // unlike HeatmapInfo, which falls back to the default colour.
                if (value == 0)
                    return this.zeroColor;

                // vals[0] holds the group minimum and vals[1] the group maximum, both filled by
                // the constructor; equal bounds mean a single-valued group, which keeps its base
                // colour.
                double[] vals = this.hashGroupValues[data.Group];
                System.Drawing.Color color = this.cacheColors[data.Group];
                if (vals[0] == vals[1])
                    return color;

                // Example: a group ranging from 20 to 60 with value 30 gives 0.85 * 30 / 40 =
                // 0.6375 as the shift, while the group's largest value keeps the base colour.
                return this.mode == StiHeatmapFillMode.Lightness ?
                    color.ChangeLightness((float)(0.85f * (vals[1] - value) / (vals[1] - vals[0]))) :
                    color.ChangeDarkness((float)(0.85f * (vals[1] - value) / (vals[1] - vals[0])));
            }
            #endregion

            #region Variables
            private StiWpfDashboardAnimationMapPainter painter;

            private System.Collections.Generic.Dictionary<string, double[]> hashGroupValues = new Dictionary<string, double[]>();
            private System.Collections.Generic.Dictionary<string, System.Drawing.Color> cacheColors = new Dictionary<string, System.Drawing.Color>();

            private System.Drawing.Color zeroColor;
            private StiHeatmapFillMode mode;
            #endregion

            #region Constructors
            /// <summary>
            /// Builds per-group ranges and colours in one pass over the rows; only rows with a
            /// group and a value that parses as a number take part.
            /// </summary>
            public HeatmapWithGroupInfo(StiWpfDashboardAnimationMapPainter painter, StiMap map, List<StiMapData> mapData)
            {
                this.painter = painter;

                StiMapStyle style = this.painter.MapStyle;
                zeroColor = style.HeatmapWithGroup.ZeroColor;
                mode = style.HeatmapWithGroup.Mode;

                var indexColor = 0;
                var colors = style.HeatmapWithGroup.Colors;

                foreach (StiMapData data in mapData)
                {
                    var group = data.Group;

                    if (group != null && data.Value != null && double.TryParse(data.Value, out var value))
                    {
                        if (!hashGroupValues.ContainsKey(group))
                        {
                            // A new group starts with minimum and maximum equal to its first
                            // value; later rows update this same array in place.
                            var vals = new double[2] { value, value };
                            hashGroupValues.Add(group, vals);
                        }
                        else
                        {
                            var vals = hashGroupValues[group];
                            if (value < vals[0])
                            {
                                vals[0] = value;
                            }
                            else if (value > vals[1])
                            {
                                vals[1] = value;
                            }
                        }

                        // Colours are handed out in the order groups first appear in mapData,
                        // cycling through the style list. Example: 3 colours and 4 groups give the
                        // fourth group the first colour again.
                        if (!cacheColors.ContainsKey(group))
                        {
                            var color = colors[indexColor];

                            indexColor++;
                            if (indexColor >= colors.Length)
                                indexColor = 0;

                            cacheColors.Add(group, color);
                        }
                    }
                }
            }
            #endregion
        }
        #endregion

        #region NoneInfo
        /// <summary>
        /// Hands out StiMapHelper colours round-robin. Each call advances the index, so the colour
        /// a region gets depends on how many calls came before it on this instance; Render and
        /// UpdateHeatmapWithGroup create a fresh instance so each pass starts from the first
        /// colour.
        /// </summary>
        private class NoneInfo
        {
            #region Methods
            public System.Drawing.Color GetColor()
            {
                var color = this.Colors[this.index];
                this.index++;
                if (this.index >= this.Colors.Length)
                    this.index = 0;

                return color;
            }
            #endregion

            #region Variables

            private System.Drawing.Color[] Colors;
            private int index;
            #endregion

            #region Constructors
            public NoneInfo()
            {
                this.Colors = StiMapHelper.GetColors();
            }
            #endregion
        }
        #endregion

        #region BubbleInfo
        /// <summary>
        /// Maps region values linearly onto bubble diameters between 14 and 130 units, using the
        /// range of all numeric values found in the constructor.
        /// </summary>
        private class BubbleInfo
        {
            #region Methods
            public float GetBubbleSize(string key)
            {
                // The row is found by exact, case-sensitive key, and the first match wins.
                var data = this.painter.mapData.FirstOrDefault(x => x.Key == key);
                if (data != null && data.Value != null)
                {
                    double? val = data.GetValue();
                    if (val != null)
                    {
                        // A zero value, like a missing or unreadable one, yields size 0, and the
                        // render methods draw no bubble for it.
                        if (val == 0)
                            return 0;

                        // Example: min 10, max 50, value 30 gives percent 0.5 and diameter 14 +
                        // 116 * 0.5 = 72. When all values are equal, restValue is 0 and every
                        // bubble gets the full 130.
                        var percent = restValue == 0 ? 1 : (val.Value - minValue) / restValue;

                        return (float)(diameterMin + bubbleSize * percent);
                    }
                }

                return 0f;
            }
            #endregion

            #region Fields
            private StiWpfDashboardAnimationMapPainter painter;
            private double minValue;
            private double maxValue;
            private double restValue;

            private const float diameterMin = 14f;
            private const float diameterMax = 130f;
            /// <summary>
            /// bubbleSize is the span added on top of the minimum diameter, and it equals
            /// diameterMax minus diameterMin.
            /// </summary>
            private const float bubbleSize = 116f;
            #endregion

            #region Constructors
            /// <summary>
            /// Uses the same first-value and widen pattern as HeatmapInfo; with no numeric rows
            /// both bounds stay 0.
            /// </summary>
            public BubbleInfo(StiWpfDashboardAnimationMapPainter painter, List<StiMapData> mapData)
            {
                this.painter = painter;

                var first = true;
                foreach (StiMapData data in mapData)
                {
                    if (data.Value != null)
                    {
                        var value = data.GetValue();

                        if (value != null)
                        {
                            if (first)
                            {
                                first = false;
                                minValue = value.Value;
                                maxValue = value.Value;
                            }
                            else
                            {
                                if (value < minValue)
                                    minValue = value.Value;

                                else if (value > maxValue)
                                    maxValue = value.Value;
                            }
                        }
                    }
                }

                // Stored once so that GetBubbleSize can test for a zero span and divide by it
                // without recomputing.
                restValue = maxValue - minValue;
            }
            #endregion
        }
        #endregion

        #region Fields
        private StiWpfRegionMapAtom atom;
        /// <summary>
        /// Style resolved in the constructor and used for default, border, bubble and heatmap
        /// colours; tooltip appearance is resolved separately through
        /// GetMapStyle(StiRegionMapElement).
        /// </summary>
        private StiMapStyle MapStyle { get; set; }
        /// <summary>
        /// Zoom factor and pan offset kept for this element, read in Render; its Zoom also decides
        /// whether labels marked to be hidden appear.
        /// </summary>
        private StiWpfRegionMapZoomHelper.StiMapState cache;
        private Stimulsoft.Report.Dashboard.IStiDashboardInteraction interaction;
        private IStiWpfInfographicsMapControl viewerControl;

        /// <summary>
        /// Resolves the style for tooltips: a named custom style from the report, or the built-in
        /// style for the element's ident. It falls back to StiMap21StyleFX when neither lookup
        /// finds a map style, so it never returns null.
        /// </summary>
        private StiMapStyle GetMapStyle(StiRegionMapElement map)
        {
            StiMapStyle mapStyle = null;

            if (map.Style == StiElementStyleIdent.Custom)
            {
                if (!string.IsNullOrEmpty(map.CustomStyleName))
                {
                    mapStyle = map.Report.Styles[map.CustomStyleName] as StiMapStyle;
                }
            }
            else
            {
                mapStyle = StiMap.GetMapStyle(map.GetMapStyleIdent());
            }

            if (mapStyle == null)
            {
                mapStyle = new StiMap21StyleFX();
            }

            return mapStyle;
        }

        private System.Windows.Controls.Canvas canvas;

        private StiMap map;
        private StiRegionMapElement regionMapElement;
        private List<StiMapData> mapData;
        /// <summary>
        /// Parallel column lists set from outside; entry i of each list describes one row.
        /// PrepareDataColumns reads them only when the map does not use its default data.
        /// </summary>
        public List<object> KeyValues { get; set; }
        public List<object> NameValues { get; set; }
        public List<object> ValueValues { get; set; }
        public List<object> GroupValues { get; set; }
        public List<object> ColorValues { get; set; }
        /// <summary>
        /// Region keys drawn with a hatch overlay; Render turns null into an empty list, because
        /// GetHatchBrush calls Contains on it.
        /// </summary>
        public List<string> CheckedMapKeys { get; set; }

        /// <summary>
        /// Group name to range and colour, rebuilt by InitData and UpdateGroup, extended by
        /// UpdateGroupedData and coloured by FillGroupColors.
        /// </summary>
        private Dictionary<string, StiMapGroup> hashGroup = new Dictionary<string, StiMapGroup>();
        private StiStyleColorsContainer colorsContainer = new StiStyleColorsContainer();
        /// <summary>
        /// individualStepValue is the lightness added per region, 0.5 divided by the region count.
        /// individualStep is the running total that GetGeomBrush reads in None mode without
        /// ColorEach.
        /// </summary>
        private float individualStepValue;
        private float individualStep;
        /// <summary>
        /// One Path per region key, created once and reused on every render, so hover handlers,
        /// tooltips and selection keep working across repaints.
        /// </summary>
        private Dictionary<string, Path> cachePaths = new Dictionary<string, Path>();

        public RectangleD? CurrentRectD;

        private HeatmapInfo heatmapInfo;
        /// <summary>
        /// Copied from the style at the start of Render and read by both heatmap helpers when a
        /// value is missing.
        /// </summary>
        private System.Drawing.Color defaultColor;

        private HeatmapWithGroupInfo heatmapWithGroupInfo;
        private NoneInfo noneInfo;
        private BubbleInfo bubbleInfo;

        /// <summary>
        /// Each access creates a new brush from the style's default colour.
        /// </summary>
        private System.Windows.Media.Brush DefaultBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(this.MapStyle.DefaultColor.ToWpfColor());
            }
        }

        private System.Windows.Media.Brush MapBorderBrush
        {
            get
            {
                return new System.Windows.Media.SolidColorBrush(this.MapStyle.BorderColor.ToWpfColor());
            }
        }

        private double MapBorderSize
        {
            get
            {
                return this.MapStyle.BorderSize;
            }
        }

        /// <summary>
        /// True only when PrepareDataColumns applied column data; the render methods attach hover
        /// and click handlers only then.
        /// </summary>
        private bool allowSelection;
        /// <summary>
        /// Scale that Render applies to both canvases; label font sizes are divided by it so text
        /// keeps its size on screen.
        /// </summary>
        private double zoom;
        private StiMapSvgContainer svgContainer;

        /// <summary>
        /// draw3DCanvas is added to the host first, so its shadows sit beneath drawCanvas, which
        /// holds the region paths, labels and bubbles.
        /// </summary>
        private System.Windows.Controls.Canvas draw3DCanvas;
        private System.Windows.Controls.Canvas drawCanvas;
        #endregion

        #region Methods
        /// <summary>
        /// With DefaultData the map's own rows are used and selection stays off. Otherwise the
        /// method starts from fresh default rows for the map ident and language and overlays the
        /// column values on them, matching rows by key without regard to case.
        /// </summary>
        internal void PrepareDataColumns()
        {
            this.allowSelection = false;

            if (this.map.DataFrom == StiMapSource.DefaultData)
            {
                this.mapData = this.map.GetMapData();
                return;
            }

            // Without key values nothing can be matched, so the default rows stay as they are and
            // selection stays off.
            this.mapData = StiMap.GetDefaultMapData(this.map.Report, this.map.MapIdent, this.map.Language);

            if (this.KeyValues == null)
                return;

            this.allowSelection = true;

            // Any exception inside this block is swallowed by the catch below, leaving the rows
            // already processed in place.
            try
            {
                // count ends as the length of the shortest non-null list, so rows past the
                // shortest column are ignored. Example: 5 keys, 3 names and 4 values give 3. An
                // empty list leaves count at 0, and the next non-null list then sets it.
                int count = 0;
                if (this.KeyValues != null)
                {
                    if (count == 0)
                        count = this.KeyValues.Count;

                    else if (this.KeyValues.Count < count)
                        count = this.KeyValues.Count;
                }

                if (this.NameValues != null)
                {
                    if (count == 0)
                        count = this.NameValues.Count;

                    else if (this.NameValues.Count < count)
                        count = this.NameValues.Count;
                }

                if (this.ValueValues != null)
                {
                    if (count == 0)
                        count = this.ValueValues.Count;

                    else if (this.ValueValues.Count < count)
                        count = this.ValueValues.Count;
                }

                if (this.GroupValues != null)
                {
                    if (count == 0)
                        count = this.GroupValues.Count;

                    else if (this.GroupValues.Count < count)
                        count = this.GroupValues.Count;
                }

                if (this.ColorValues != null)
                {
                    if (count == 0)
                        count = this.ColorValues.Count;

                    else if (this.ColorValues.Count < count)
                        count = this.ColorValues.Count;
                }

                // Every row's group and value are cleared first, so regions absent from the
                // columns show as empty. Colours are cleared only when a colour column exists, and
                // names are never cleared.
                if (this.KeyValues != null && this.mapData != null)
                {
                    foreach (StiMapData data in this.mapData)
                    {
                        data.Group = null;
                        data.Value = null;
                        if (this.ColorValues != null)
                            data.Color = null;
                    }

                    for (int index = 0; index < count; index++)
                    {
                        if (this.KeyValues.Count > index && this.KeyValues[index] != null)
                        {
                            var key = this.KeyValues[index].ToString();
                            if (!string.IsNullOrEmpty(key))
                            {
                                key = key.ToLowerInvariant();
                                // Only the first row with a matching key is updated; when a key
                                // repeats in the columns, later entries overwrite earlier ones.
                                var data = this.mapData.FirstOrDefault(x => x.Key.ToLowerInvariant() == key);
                                if (data != null)
                                {
                                    if (this.NameValues != null && this.NameValues[index] != null)
                                    {
                                        var val = this.NameValues[index].ToString();
                                        data.Name = val;
                                    }

                                    if (this.ValueValues != null && this.ValueValues[index] != null)
                                    {
                                        var val = this.ValueValues[index].ToString();
                                        data.Value = val;
                                    }

                                    if (this.GroupValues != null && this.GroupValues[index] != null)
                                    {
                                        var val = this.GroupValues[index].ToString();
                                        data.Group = val;
                                    }

                                    if (this.ColorValues != null && this.ColorValues[index] != null)
                                    {
                                        var val = this.ColorValues[index].ToString();
                                        data.Color = val;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Reloads the rows from the map, computes each group's value range, and subscribes
        /// OnValuesChanged on every row so that later edits repaint the map. The constructor calls
        /// it once.
        /// </summary>
        private void InitData()
        {
            this.mapData = this.map.GetMapData();

            this.hashGroup.Clear();
            foreach (StiMapData data in this.mapData)
            {
                if (!string.IsNullOrEmpty(data.Group) && data.Value != null)
                {
                    if (double.TryParse(data.Value, out var value))
                    {
                        StiMapGroup groupInfo = null;

                        if (!this.hashGroup.ContainsKey(data.Group))
                        {
                            // The zero defaults of StiMapGroup are replaced right away by the
                            // first value seen for the group.
                            groupInfo = new StiMapGroup { MinValue = value, MaxValue = value };
                            this.hashGroup.Add(data.Group, groupInfo);
                        }
                        else
                        {
                            groupInfo = this.hashGroup[data.Group];
                            if (groupInfo.MinValue > value)
                                groupInfo.MinValue = value;

                            else if (groupInfo.MaxValue < value)
                                groupInfo.MaxValue = value;
                        }
                    }
                }
            }

            foreach (StiMapData data in this.mapData)
            {
                data.ValuesChanged += this.OnValuesChanged;
            }
        }

        /// <summary>
        /// Recomputes the group ranges from the current rows, like InitData, but without reloading
        /// the rows or subscribing to them.
        /// </summary>
        public void UpdateGroup()
        {
            this.hashGroup.Clear();
            foreach (StiMapData data in this.mapData)
            {
                if (!string.IsNullOrEmpty(data.Group) && data.Value != null)
                {
                    if (double.TryParse(data.Value, out var value))
                    {
                        StiMapGroup groupInfo;

                        if (!this.hashGroup.ContainsKey(data.Group))
                        {
                            groupInfo = new StiMapGroup { MinValue = value, MaxValue = value };
                            this.hashGroup.Add(data.Group, groupInfo);
                        }
                        else
                        {
                            groupInfo = this.hashGroup[data.Group];
                            if (groupInfo.MinValue > value)
                                groupInfo.MinValue = value;

                            else if (groupInfo.MaxValue < value)
                                groupInfo.MaxValue = value;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Assigns palette colours to the groups in name order, so the result does not depend on
        /// row order. Example: groups B, A, C with 2 style colours give A colour 0, B colour 1 and
        /// C colour 0 lightened.
        /// </summary>
        private void FillGroupColors()
        {
            //init
            this.colorsContainer.Init(this.map);

            var index = 0;
            foreach (var key in this.hashGroup.Keys.OrderBy(x => x))
            {
                var group = this.hashGroup[key];
                group.Color = this.colorsContainer.GetColor(index, this.hashGroup.Count);
                index++;
            }
        }

        /// <summary>
        /// Makes sure that every group named by a row has an entry in hashGroup, then recolours all
        /// groups through FillGroupColors; Render calls it right after the column data is applied.
        /// </summary>
        public void UpdateGroupedData()
        {
            if (this.mapData != null)
            {
                foreach (StiMapData data in this.mapData)
                {
                    if (!string.IsNullOrEmpty(data.Group))
                    {
                        double? value = null;
                        if (data.Value != null)
                        {
                            if (double.TryParse(data.Value, out var val))
                            {
                                value = null;
                            }
                        }

                        StiMapGroup groupInfo;

                        if (!this.hashGroup.ContainsKey(data.Group))
                        {
                            groupInfo = new StiMapGroup { MinValue = value, MaxValue = value };
                            this.hashGroup.Add(data.Group, groupInfo);
                        }
                        else
                        {
                            groupInfo = this.hashGroup[data.Group];
                            if (value != null)
                            {
                                if (groupInfo.MinValue == null || groupInfo.MaxValue == null)
                                {
                                    groupInfo.MinValue = 0;
                                    groupInfo.MaxValue = 0;
                                }
                                if (groupInfo.MinValue > value)
                                    groupInfo.MinValue = value;

                                else if (groupInfo.MaxValue < value)
                                    groupInfo.MaxValue = value;
                            }
                        }
                    }
                }

                FillGroupColors();
            }
        }

        /// <summary>
        /// Resolves the style, then loads the SVG resource for the map ident and language. When
        /// loading fails it returns before creating the canvases, so Resize and Render must check
        /// svgContainer first.
        /// </summary>
        public StiWpfDashboardAnimationMapPainter(StiWpfRegionMapAtom atom, IStiWpfInfographicsMapControl viewerControl, StiMap map, StiRegionMapElement regionMapElement, System.Windows.Controls.Canvas canvas)
        {
            this.atom = atom;
            this.viewerControl = viewerControl;

            this.canvas = canvas;
            this.map = map;
            this.regionMapElement = regionMapElement;
            this.interaction = regionMapElement.DashboardInteraction;
            this.MapStyle = GetMapStyle();

            this.svgContainer = StiMapLoader.LoadResource((this.map.Report), map.MapIdent, map.Language);

            if (this.svgContainer == null)
            {
                return;
            }

            // This copies the previous step before the new per-region step is computed, so
            // individualStep starts at that earlier value. For example, with 50 regions
            // the step is 0.01.
            this.individualStep = this.individualStepValue;
            this.individualStepValue = 0.5f / this.svgContainer.HashPaths.Count;

            this.cachePaths = new Dictionary<string, Path>();
            bool darkStyle = regionMapElement.IsDarkStyle();
            // Builds one Path per region from its SVG path data, with an empty tooltip already
            // styled. Its content is filled the first time the tooltip opens.
            foreach (string key in this.svgContainer.HashPaths.Keys)
            {
                // Tooltip colours, border, dash pattern and corner radius come from the style
                // resolved through the overload with the StiMap21StyleFX fallback, not from
                // MapStyle.
                var style = this.GetMapStyle(this.regionMapElement);
                var toolTipBackColor = style.ToolTipBrush.ToWpfBrush();
                var toolTipTextColor = style.ToolTipTextBrush.ToWpfBrush();
                var toolTipStroke = style.ToolTipBorder.Color.ToWpfSolidColorBrush();
                double toolTipStrokeThickness = style.ToolTipBorder.Size;
                float toolTipCornerRadius = style.ToolTipCornerRadius.TopRight;
                var toolTipBorderStyle = style.ToolTipBorder.Style.GetStrokeDashArray();
                
                var mapCell = this.svgContainer.HashPaths[key];
                var path = new Path
                {
                    Tag = new PathInfo { Key = key },
                    Data = Geometry.Parse(mapCell.Data),
                    ToolTip = new StiToolTip
                    {
                        Background = toolTipBackColor,
                        BorderBrush = toolTipStroke,
                        Foreground = toolTipTextColor,
                        StrokeThickness = toolTipStrokeThickness,
                        BorderStyle = toolTipBorderStyle,
                        CornerRadius = toolTipCornerRadius,
                        Padding = new Thickness(10)
                    }
                };
                path.ToolTipOpening += this.OnToolTipOpening;
                // The hand cursor marks regions as clickable only when a click opens a hyperlink.
                if (this.interaction.OnClick == StiInteractionOnClick.Hyperlink)
                {
                    path.Cursor = Cursors.Hand;
                }

                cachePaths.Add(key, path);
            }

            // The shadow canvas ignores hit testing, so clicks and hovers pass through to the
            // region paths above it.
            this.draw3DCanvas = new System.Windows.Controls.Canvas
            {
                IsHitTestVisible = false,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                VerticalAlignment = System.Windows.VerticalAlignment.Top,
            };

            this.drawCanvas = new System.Windows.Controls.Canvas
            {
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                VerticalAlignment = System.Windows.VerticalAlignment.Top,
            };

            // The order of these two calls sets the stacking: shadows first, regions over them.
            canvas.Children.Add(this.draw3DCanvas);
            canvas.Children.Add(this.drawCanvas);

            this.InitData();
        }

        /// <summary>
        /// Sizes both canvases to the SVG's native size and scales them uniformly to fit the map's
        /// paint rectangle. Example: an SVG of 1000x500 inside 400x400 gives min(0.4, 0.8) = 0.4,
        /// and the whole map fits within the width.
        /// </summary>
        public void Resize()
        {
            if (this.svgContainer == null)
                return;

            RectangleD r = this.map.GetPaintRectangle(true, true);

            this.draw3DCanvas.Width = this.svgContainer.Width;
            this.draw3DCanvas.Height = this.svgContainer.Height;
            this.drawCanvas.Width = this.svgContainer.Width;
            this.drawCanvas.Height = this.svgContainer.Height;

            var group = new TransformGroup();
            var minScale = Math.Min(r.Width / this.svgContainer.Width, r.Height / this.svgContainer.Height);

            group.Children.Add(new ScaleTransform(minScale, minScale));

            // The offset to the paint rectangle is applied only outside the designer.
            if (!this.map.IsDesigning)
            {
                group.Children.Add(new TranslateTransform(r.X, r.Y));
            }

            // Both canvases share one transform, so shadows stay aligned with their regions.
            // Render later replaces this transform with its own zoom and pan.
            this.drawCanvas.RenderTransform = group;
            this.draw3DCanvas.RenderTransform = group;
        }

        /// <summary>
        /// Clears name, group, value and colour on every row and raises a property notification for
        /// each. Handlers are detached during this and reattached afterwards, then hashGroup is
        /// emptied and Update repaints once.
        /// </summary>
        public void ResetMapData()
        {
            foreach (StiMapData data in this.mapData)
            {
                data.ValuesChanged -= this.OnValuesChanged;
            }

            foreach (StiMapData data in this.mapData)
            {
                data.Group = null;
                data.Name = null;
                data.Color = null;
                data.Value = null;

                data.InvokePropertyChanged("Group");
                data.InvokePropertyChanged("Label");
                data.InvokePropertyChanged("Value");
                data.InvokePropertyChanged("Color");
            }

            foreach (StiMapData data in this.mapData)
            {
                data.ValuesChanged += this.OnValuesChanged;
            }

            this.hashGroup.Clear();

            this.Update();
        }

        /// <summary>
        /// Refreshes the cached path fills for the current map type. HeatmapWithGroup only rebuilds
        /// the helper objects and does not touch the fills, and other types do nothing.
        /// </summary>
        public void Update(bool isUpdateStyle = false)
        {
            switch (this.map.MapType)
            {
                case StiMapType.None:
                    this.UpdateNone();
                    break;

                case StiMapType.Grouped:
                    this.UpdateGrouped();
                    break;

                case StiMapType.HeatmapWithGroup:
                    this.UpdateHeatmapWithGroup();
                    break;

                case StiMapType.Heatmap:
                    this.UpdateHeatmap();
                    break;
            }
        }

        /// <summary>
        /// Chooses a region's colour by map type; with is3D it darkens the colour by 100 for the
        /// shadow layer. Heatmap and HeatmapWithGroup use the helpers built in Render, so calling
        /// this before Render has built them would find them missing.
        /// </summary>
        public System.Windows.Media.Brush GetGeomBrush(StiMapData data, bool is3D = false)
        {
            System.Drawing.Color color;

            switch (this.map.MapType)
            {
                case StiMapType.None:
                    if (this.map.ColorEach)
                    {
                        if (data == null)
                            color = this.MapStyle.DefaultColor;
                        else
                        {
                            // An explicit row colour wins. When parsing reports Transparent,
                            // meaning no usable colour, the next round-robin colour is taken
                            // instead.
                            color = ParseHexColor(data.Color);
                            if (color == System.Drawing.Color.Transparent)
                            {
                                color = this.noneInfo.GetColor();
                            }
                        }
                    }
                    else
                    {
                        // Without ColorEach every region shares one colour, lightened by the
                        // running step. Example: with 50 regions the first gets 0 and the last
                        // 0.49, which gives a gradual shading in path order.
                        color = Stimulsoft.Base.Drawing.StiColorUtils.ChangeLightness(this.MapStyle.IndividualColor, this.individualStep);
                    }

                    break;

                case StiMapType.Heatmap:
                    color = data == null || data.Value == null ? this.defaultColor : this.heatmapInfo.GetColor(data);
                    break;

                case StiMapType.Grouped:
                    // Regions whose group has no entry in hashGroup get the style's default
                    // colour.
                    color = data != null && data.Group != null && this.hashGroup.ContainsKey(data.Group) ? this.hashGroup[data.Group].Color : this.MapStyle.DefaultColor;
                    break;

                case StiMapType.HeatmapWithGroup:
                    color = data == null || data.Group == null ? this.MapStyle.DefaultColor : this.heatmapWithGroupInfo.GetColor(data);
                    break;

                default:
                    color = this.defaultColor;
                    break;
            }

            return is3D ? Stimulsoft.Base.Drawing.StiColorUtils.Dark(color, 100).ToWpfBrush() : color.ToWpfBrush();
        }

        /// <summary>
        /// For checked keys, builds a tiled brush whose square tile shows the fill with one
        /// semi-transparent white diagonal line; every other key gets the fill unchanged. Example:
        /// scale factor 2 gives 10x10 tiles with a line from (0,10) to (10,0).
        /// </summary>
        private System.Windows.Media.Brush GetHatchBrush(System.Windows.Media.Brush fillBrush, string key)
        {
            var useHatch = this.CheckedMapKeys.Contains(key);

            if (useHatch)
            {
                var hatchSize = 5 * StiScale.Factor;
                var path = new Path()
                {
                    Data = System.Windows.Media.Geometry.Parse(string.Format(StiCultureInfo.GetEN(true), "M0,{0} L{0},0", hatchSize)),
                    Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(100, 255, 255, 255)),
                };
                var border = new Border()
                {
                    Child = path,
                    Background = fillBrush,
                    IsHitTestVisible = false,
                };
                var hatchBrush = new System.Windows.Media.VisualBrush()
                {
                    TileMode = System.Windows.Media.TileMode.Tile,
                    ViewportUnits = System.Windows.Media.BrushMappingMode.Absolute,
                    ViewboxUnits = System.Windows.Media.BrushMappingMode.Absolute,
                    Viewport = new Rect(0, 0, hatchSize, hatchSize),
                    Viewbox = new Rect(0, 0, hatchSize, hatchSize),
                    Visual = border,
                };

                return hatchBrush;
            }
            else
            {
                return fillBrush;
            }
        }

        /// <summary>
        /// Resolves MapStyle: a named custom style when one is configured, otherwise the built-in
        /// style for the element's ident; unlike the overload there is no further fallback.
        /// </summary>
        private StiMapStyle GetMapStyle()
        {
            StiMapStyle mapStyle = null;

            if (this.regionMapElement.Style == StiElementStyleIdent.Custom && !string.IsNullOrEmpty(this.regionMapElement.CustomStyleName))
            {
                mapStyle = this.regionMapElement.Report.Styles[this.regionMapElement.CustomStyleName] as StiMapStyle;
            }

            if (mapStyle == null)
            {
                mapStyle = StiMap.GetMapStyle(this.regionMapElement.GetMapStyleIdent());
            }

            return mapStyle;
        }

        /// <summary>
        /// Evaluates the interaction's tooltip expression with Ident (the name, or the key when the
        /// name is empty) and Value available as variables.
        /// </summary>
        private string GetToolTip(StiMapData data)
        {
            var dashboardInteraction = this.regionMapElement.DashboardInteraction;
            var values = new Dictionary<string, object>
            {
                { "Ident", GetToolTipIdent(data) },
                { "Value", data.Value }
            };

            return StiReportParser.Parse(dashboardInteraction.ToolTip, this.regionMapElement, false, values, true, false);
        }

        private static string GetToolTipIdent(StiMapData data)
        {
            return !string.IsNullOrEmpty(data.Name) ? data.Name : data.Key;
        }

        /// <summary>
        /// Returns null when no hyperlink expression is set; otherwise evaluates it with the same
        /// Ident and Value variables as the tooltip.
        /// </summary>
        private string GetHyperlink(StiMapData data)
        {
            var dashboardInteraction = this.regionMapElement.DashboardInteraction;
            if (string.IsNullOrWhiteSpace(dashboardInteraction.Hyperlink))
                return null;

            var values = new Dictionary<string, object>
            {
                { "Ident", GetToolTipIdent(data) },
                { "Value", data.Value }
            };

            return StiReportParser.Parse(dashboardInteraction.Hyperlink, this.regionMapElement, false, values, true, false);
        }

        /// <summary>
        /// The order of steps matters. Column data is applied, group colours and helpers are built,
        /// the transform is set, and then a brush is computed for every region in SVG path order
        /// before the draw method for the map type lays out the shapes. BeginInit and EndInit
        /// bracket the changes to both canvases.
        /// </summary>
        public void Render()
        {
            var show3D = StiMapHelper.Allow3D(this.map.MapIdent) && this.map.Show3D;

            if (this.svgContainer == null)
                return;

            this.PrepareDataColumns();
            this.UpdateGroupedData();

            this.heatmapInfo = new HeatmapInfo(this, this.map, this.mapData);
            this.noneInfo = new NoneInfo();
            // Besides the grouped-heatmap helper, this builds BubbleInfo when bubbles are shown;
            // all four draw methods need it.
            this.UpdateHeatmapWithGroup();

            var drawCutRect = new RectangleD(0, 0, this.canvas.ActualWidth, this.canvas.ActualHeight);

            this.draw3DCanvas.BeginInit();
            this.draw3DCanvas.Children.Clear();
            this.draw3DCanvas.Width = this.svgContainer.Width;
            this.draw3DCanvas.Height = this.svgContainer.Height;

            this.drawCanvas.BeginInit();
            this.drawCanvas.Children.Clear();
            this.drawCanvas.Width = this.svgContainer.Width;
            this.drawCanvas.Height = this.svgContainer.Height;

            this.cache = StiWpfRegionMapZoomHelper.Get(this.regionMapElement);

            // Example: canvas 800x400, SVG 1000x500 and cache zoom 1 give zoom 0.8 and offsets 0.
            // With cache zoom 2 the map is drawn at 1600x800 and centred with offsets -400 and
            // -200, and the stored pan offset is added after that.
            var percentX = drawCutRect.Width / this.svgContainer.Width;
            var percentY = drawCutRect.Height / this.svgContainer.Height;

            this.zoom = Math.Min(percentX, percentY) * this.cache.Zoom;
            
            var group = new TransformGroup();
            group.Children.Add(new ScaleTransform(this.zoom, this.zoom));

            var offsetY = (drawCutRect.Height - this.drawCanvas.Height * this.zoom) / 2;
            var offsetX = (drawCutRect.Width - this.drawCanvas.Width * this.zoom) / 2;

            offsetX += this.cache.MoveOffset.X;
            offsetY += this.cache.MoveOffset.Y;

            group.Children.Add(new TranslateTransform(offsetX, offsetY));

            this.draw3DCanvas.RenderTransform = group;
            this.drawCanvas.RenderTransform = group;

            // Set here so the heatmap helpers, which read it at call time, see the current style
            // before any brush is requested.
            this.defaultColor = this.MapStyle.DefaultColor;

            if (this.CheckedMapKeys == null)
                this.CheckedMapKeys = new List<string>();

            Dictionary<StiMapSvg, StiMapDataColors> dataCache = new Dictionary<StiMapSvg, StiMapDataColors>();

            // Restarting the step lets the first region in path order get no lightening and each
            // later region one step more.
            this.individualStep = 0;

            foreach (StiMapSvg geoms in this.svgContainer.Paths)
            {
                // Regions with no matching row get data null, and GetGeomBrush then returns the
                // default colour for them.
                var data = this.mapData.FirstOrDefault(x => x.Key == geoms.Key);

                var fill = this.GetGeomBrush(data);

                var mapColor = new StiMapDataColors(data, fill);

                dataCache.Add(geoms, mapColor);

                // A shadow brush is made only when 3D is allowed for this map and the region has
                // 3D path data.
                if (show3D && geoms.Data3D != null && !string.IsNullOrEmpty(geoms.Data3D))
                {
                    mapColor.ShadowFill = this.GetGeomBrush(data, true);
                }

                this.individualStep += this.individualStepValue;
            }

            switch (this.map.MapType)
            {
                case StiMapType.None:
                    this.RenderIndividual(dataCache, show3D);
                    break;

                case StiMapType.Grouped:
                    this.RenderGrouped(dataCache, show3D);
                    break;

                case StiMapType.HeatmapWithGroup:
                    this.RenderHeatmapWithGroup(dataCache, show3D);
                    break;

                case StiMapType.Heatmap:
                    this.RenderHeatmap(dataCache, show3D);
                    break;

            }

            this.draw3DCanvas.EndInit();
            this.drawCanvas.EndInit();

        }

        /// <summary>
        /// For each region in SVG order it adds an optional 3D shadow, reuses the cached path with
        /// a fresh fill, border and handlers, then adds a label. Bubbles are drawn after all
        /// regions, so they sit over every region and label.
        /// </summary>
        private void RenderIndividual(Dictionary<StiMapSvg, StiMapDataColors> dataCache, bool show3D)
        {
            var calibriFont = new System.Windows.Media.FontFamily("Calibri");
            var blackBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(37, 37, 37));
            var whiteBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(251, 251, 251)); 

            var map = this.map;
            var index = 0;
            foreach (StiMapSvg geoms in this.svgContainer.Paths)
            {
                var mapData = dataCache[geoms];
                var data = mapData.Data;
                System.Windows.Media.Brush fill = mapData.Fill;
                
                //geometry

                if (show3D && !string.IsNullOrEmpty(geoms.Data3D))
                {
                    // The parsed 3D geometry is stored per key in the SVG container, so each shape
                    // is parsed only once across renders.
                    System.Windows.Media.Geometry geometry3DWpf = this.svgContainer.GetGeometry3DWpf(geoms.Key) as System.Windows.Media.Geometry;
                    if (geometry3DWpf == null)
                    {
                        geometry3DWpf = System.Windows.Media.Geometry.Parse(geoms.Data3D);
                        this.svgContainer.SetGeometry3DWpf(geoms.Key, geometry3DWpf);
                    }
                    var shadow = new Path
                    {
                        Fill = mapData.ShadowFill,
                        Data = geometry3DWpf,
                    };
                    this.draw3DCanvas.Children.Add(shadow);
                }

                Path path;

                //path
                path = cachePaths[geoms.Key];

                // Handlers are removed before being added again, so each render leaves at most one
                // subscription per event, and none when selection is off.
                path.MouseEnter -= this.OnMouseEnter;
                path.MouseLeave -= this.OnMouseLeave;
                path.MouseLeftButtonUp -= this.OnLeftButtonUp;
                if (this.allowSelection)
                {
                    path.MouseEnter += this.OnMouseEnter;
                    path.MouseLeave += this.OnMouseLeave;
                    path.MouseLeftButtonUp += this.OnLeftButtonUp;
                }
                var info = (PathInfo)path.Tag;

                path.Opacity = 1;

                path.Fill = this.GetHatchBrush(fill, geoms.Key);

                // The plain fill is kept in PathInfo so that mouse leave can restore it and the
                // tooltip can show it as a swatch.
                info.Fill = fill;

                path.Stroke = this.MapBorderBrush;
                path.StrokeThickness = this.MapBorderSize;

                // Regions are inserted at a running index while labels are appended, so every
                // region path ends up before, and below, every label and bubble.
                this.drawCanvas.Children.Insert(index, path);
                index++;

                #region text

                if (map.ShowValue || map.DisplayNameType != StiDisplayNameType.None)
                {
                    StiMapSvg p = this.svgContainer.HashPaths[geoms.Key];
                    // For ISO codes, a per-path ISO setting overrides SkipText when present.
                    // Otherwise a label marked to be skipped appears only when a zoom threshold
                    // exists and the current zoom reaches it. Example: threshold 2 hides it at
                    // zoom 1.5 and shows it at zoom 2.
                    var skip = map.DisplayNameType == StiDisplayNameType.ISO_Code ? p.SkipTextIso ?? p.SkipText :
                        p.SkipText && (p.ShowHiddenTextIfZoom == null || this.cache.Zoom < p.ShowHiddenTextIfZoom) ? p.SkipText : false;
                    if (!skip)
                    {
                        string text = this.GetPathText(p, geoms.Key);

                        if (!string.IsNullOrEmpty(text))
                        {
                            //geom path in wpf
                            var rect = this.GetPathRect(p);

                            // The font size is divided by zoom because the canvas is scaled by
                            // zoom. Example: size 10 at zoom 0.5 becomes 20 canvas units, which
                            // appear as 10 on screen.
                            var textGeometry = new FormattedText(text, Stimulsoft.Report.StiOptions.Print.FixNet46WpfCulture ? CultureInfo.CurrentCulture :
                                CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(calibriFont, System.Windows.FontStyles.Normal,
                                System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal), map.Font.Size / this.zoom, blackBrush, StiScale.Factor);

                            // Limiting the width makes the label wrap inside the region's box.
                            if (p.SetMaxWidth)
                                textGeometry.MaxTextWidth = rect.Width;

                            var geometry = textGeometry.BuildGeometry(new System.Windows.Point(0, 0));

                            var size = new System.Windows.Size(textGeometry.Width, textGeometry.Height);
                            double x = 0;
                            double y = 0;
                            // Width alignment is placed like Left; an alignment with no case here
                            // leaves the label at x 0.
                            switch (this.GetPathHorAlignment(p))
                            {
                                case StiTextHorAlignment.Left:
                                case StiTextHorAlignment.Width:
                                    x = rect.X;
                                    break;

                                case StiTextHorAlignment.Right:
                                    x = rect.Right - size.Width;
                                    break;

                                case StiTextHorAlignment.Center:
                                    x = rect.X + (rect.Width - size.Width) / 2;
                                    break;
                            }

                            switch (this.GetPathVertAlignment(p))
                            {
                                case StiVertAlignment.Top:
                                    y = rect.Y;
                                    break;

                                case StiVertAlignment.Bottom:
                                    y = rect.Bottom - size.Height;
                                    break;

                                case StiVertAlignment.Center:
                                    y = rect.Y + (rect.Height - size.Height) / 2;
                                    break;
                            }

                            // The white outline is added before the black fill, which gives the
                            // label a light halo.
                            if (map.Labels.ShowShadow)
                            {
                                var infoPathShadow = new Path
                                {
                                    IsHitTestVisible = false,
                                    Data = geometry,
                                    Stroke = whiteBrush,
                                    StrokeThickness = 1,
                                    StrokeDashCap = System.Windows.Media.PenLineCap.Round,
                                    RenderTransform = new TranslateTransform(x, y),
                                };
                                this.drawCanvas.Children.Add(infoPathShadow);
                            }

                            var infoPath = new Path
                            {
                                IsHitTestVisible = false,
                                Fill = blackBrush,
                                Data = geometry,
                                RenderTransform = new TranslateTransform(x, y),
                            };
                            this.drawCanvas.Children.Add(infoPath);
                        }
                    }
                }
                #endregion
            }

            #region bubble
            // Bubbles are drawn in cachePaths key order at the centre of each region's ISO
            // rectangle. They get partial alpha, so the region shows through.
            if (this.regionMapElement.ShowBubble)
            {
                var bubbleBackBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(150, this.MapStyle.BubbleBackColor.R, this.MapStyle.BubbleBackColor.G, this.MapStyle.BubbleBackColor.B));
                var bubbleBorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(170, this.MapStyle.BubbleBorderColor.R, this.MapStyle.BubbleBorderColor.G, this.MapStyle.BubbleBorderColor.B));

                foreach (var key in this.cachePaths.Keys)
                {
                    var size = this.bubbleInfo.GetBubbleSize(key);

                    if (size > 0)
                    {
                        var path = this.svgContainer.HashPaths[key];
                        var center = new System.Windows.Point(path.RectIso.X + path.RectIso.Width / 2, path.RectIso.Y + path.RectIso.Height / 2);

                        // The ellipse is 2 units wider than the diameter and shifted by 1 extra so
                        // that it stays centred. Example: size 72 at centre (100,50) gives a
                        // 74-unit ellipse placed at (63,13).
                        var ellipse = new System.Windows.Shapes.Ellipse
                        {
                            IsHitTestVisible = false,
                            Width = size + 2,
                            Height = size + 2,
                            RenderTransform = new TranslateTransform(center.X - size / 2 - 1, center.Y - size / 2 - 1),
                            StrokeThickness = 2,
                            Stroke = bubbleBorderBrush,
                            Fill = bubbleBackBrush,
                        };

                        this.drawCanvas.Children.Add(ellipse);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Draws the layout for heatmap maps in the same steps as RenderIndividual. The fills it
        /// uses were already shaded by HeatmapInfo in Render.
        /// </summary>
        private void RenderHeatmap(Dictionary<StiMapSvg, StiMapDataColors> dataCache, bool show3D)
        {
            var calibriFont = new System.Windows.Media.FontFamily("Calibri");
            var blackBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(37, 37, 37));
            var whiteBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(251, 251, 251));

            var map = this.map;

            var index = 0;
            foreach (StiMapSvg geoms in this.svgContainer.Paths)
            {
                var mapData = dataCache[geoms];
                var cellData = mapData.Data;
                System.Windows.Media.Brush fill = mapData.Fill;
                Path shadow = null;

                //geometry
                if (show3D && !string.IsNullOrEmpty(geoms.Data3D))
                {
                    System.Windows.Media.Geometry geometry3DWpf = this.svgContainer.GetGeometry3DWpf(geoms.Key) as System.Windows.Media.Geometry;
                    if (geometry3DWpf == null)
                    {
                        geometry3DWpf = System.Windows.Media.Geometry.Parse(geoms.Data3D);
                        this.svgContainer.SetGeometry3DWpf(geoms.Key, geometry3DWpf);
                    }
                    shadow = new Path
                    {
                        Fill = mapData.ShadowFill,
                        Data = geometry3DWpf,
                    };
                    this.draw3DCanvas.Children.Add(shadow);
                }
                Path path;

                //path
                path = cachePaths[geoms.Key];

                path.MouseEnter -= this.OnMouseEnter;
                path.MouseLeave -= this.OnMouseLeave;
                path.MouseLeftButtonUp -= this.OnLeftButtonUp;
                if (this.allowSelection)
                {
                    path.MouseEnter += this.OnMouseEnter;
                    path.MouseLeave += this.OnMouseLeave;
                    path.MouseLeftButtonUp += this.OnLeftButtonUp;
                }
                var info = (PathInfo)path.Tag;
                // The running step advances here as in Render, but the brushes were already
                // computed, so this does not change any fill in this pass.
                this.individualStep += this.individualStepValue;

                path.Opacity = 1;

                // Checked regions get the hatch overlay on top of their heatmap shade.
                path.Fill = this.GetHatchBrush(fill, geoms.Key);
                info.Fill = fill;

                path.Stroke = this.MapBorderBrush;
                path.StrokeThickness = this.MapBorderSize;

                this.drawCanvas.Children.Insert(index, path);
                index++;

                #region text

                if (map.ShowValue || map.DisplayNameType != StiDisplayNameType.None)
                {
                    var p = this.svgContainer.HashPaths[geoms.Key];
                    // The label visibility rule is the same as in RenderIndividual: an
                    // ISO-specific setting first, then the zoom threshold for labels marked to be
                    // hidden.
                    var skip = map.DisplayNameType == StiDisplayNameType.ISO_Code ? p.SkipTextIso ?? p.SkipText : p.SkipText &&
                        (p.ShowHiddenTextIfZoom == null || this.cache.Zoom < p.ShowHiddenTextIfZoom) ? p.SkipText : false;

                    if (!skip)
                    {
                        string text = this.GetPathText(p, geoms.Key);

                        if (!string.IsNullOrEmpty(text))
                        {
                            //geom path in wpf
                            var rect = this.GetPathRect(p);

                            // The label font is scaled inversely to zoom so that text keeps the
                            // map's font size on screen.
                            var textGeometry = new FormattedText(text, Stimulsoft.Report.StiOptions.Print.FixNet46WpfCulture ? CultureInfo.CurrentCulture :
                                CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(calibriFont, System.Windows.FontStyles.Normal,
                                System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal), map.Font.Size / this.zoom, blackBrush, StiScale.Factor);

                            if (p.SetMaxWidth)
                                textGeometry.MaxTextWidth = rect.Width;

                            var geometry = textGeometry.BuildGeometry(new System.Windows.Point(0, 0));

                            var size = new System.Windows.Size(textGeometry.Width, textGeometry.Height);
                            double x = 0;
                            double y = 0;
                            switch (this.GetPathHorAlignment(p))
                            {
                                case StiTextHorAlignment.Left:
                                case StiTextHorAlignment.Width:
                                    x = rect.X;
                                    break;

                                case StiTextHorAlignment.Right:
                                    x = rect.Right - size.Width;
                                    break;

                                case StiTextHorAlignment.Center:
                                    x = rect.X + (rect.Width - size.Width) / 2;
                                    break;
                            }

                            switch (this.GetPathVertAlignment(p))
                            {
                                case StiVertAlignment.Top:
                                    y = rect.Y;
                                    break;

                                case StiVertAlignment.Bottom:
                                    y = rect.Bottom - size.Height;
                                    break;

                                case StiVertAlignment.Center:
                                    y = rect.Y + (rect.Height - size.Height) / 2;
                                    break;
                            }

                            if (map.Labels.ShowShadow)
                            {
                                var infoPathShadow = new Path
                                {
                                    IsHitTestVisible = false,
                                    Data = geometry,
                                    Stroke = whiteBrush,
                                    StrokeThickness = 1,
                                    StrokeDashCap = System.Windows.Media.PenLineCap.Round,
                                    RenderTransform = new TranslateTransform(x, y),
                                };
                                this.drawCanvas.Children.Add(infoPathShadow);
                            }

                            var infoPath = new Path
                            {
                                IsHitTestVisible = false,
                                Fill = blackBrush,
                                Data = geometry,
                                RenderTransform = new TranslateTransform(x, y),
                            };
                            this.drawCanvas.Children.Add(infoPath);
                        }
                    }
                }
                #endregion
            }

            #region bubble
            // The bubble pass matches RenderIndividual; sizes come from BubbleInfo, which
            // UpdateHeatmapWithGroup built during Render.
            if (this.regionMapElement.ShowBubble)
            {
                var bubbleBackBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(150, this.MapStyle.BubbleBackColor.R, this.MapStyle.BubbleBackColor.G, this.MapStyle.BubbleBackColor.B));
                var bubbleBorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(170, this.MapStyle.BubbleBorderColor.R, this.MapStyle.BubbleBorderColor.G, this.MapStyle.BubbleBorderColor.B));

                foreach (var key in this.cachePaths.Keys)
                {
                    var size = this.bubbleInfo.GetBubbleSize(key);

                    if (size > 0)
                    {
                        var path = this.svgContainer.HashPaths[key];
                        var center = new System.Windows.Point(path.RectIso.X + path.RectIso.Width / 2, path.RectIso.Y + path.RectIso.Height / 2);

                        var ellipse = new System.Windows.Shapes.Ellipse
                        {
                            IsHitTestVisible = false,
                            Width = size + 2,
                            Height = size + 2,
                            RenderTransform = new TranslateTransform(center.X - size / 2 - 1, center.Y - size / 2 - 1),
                            StrokeThickness = 2,
                            Stroke = bubbleBorderBrush,
                            Fill = bubbleBackBrush,
                        };

                        this.drawCanvas.Children.Add(ellipse);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Draws the layout for grouped maps in the same steps as RenderIndividual. The fills come
        /// from the group colours that UpdateGroupedData assigned before the brushes were computed.
        /// </summary>
        private void RenderGrouped(Dictionary<StiMapSvg, StiMapDataColors> dataCache, bool show3D)
        {
            var calibriFont = new System.Windows.Media.FontFamily("Calibri");
            var blackBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(37, 37, 37));
            var whiteBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(251, 251, 251));

            var map = this.map;
            var index = 0;
            foreach (StiMapSvg geoms in this.svgContainer.Paths)
            {
                var mapData = dataCache[geoms];
                var cellData = mapData.Data;
                System.Windows.Media.Brush fill = mapData.Fill;
                Path shadow = null;

                //geometry
                if (show3D && !string.IsNullOrEmpty(geoms.Data3D))
                {
                    System.Windows.Media.Geometry geometry3DWpf = this.svgContainer.GetGeometry3DWpf(geoms.Key) as System.Windows.Media.Geometry;
                    if (geometry3DWpf == null)
                    {
                        geometry3DWpf = System.Windows.Media.Geometry.Parse(geoms.Data3D);

                        this.svgContainer.SetGeometry3DWpf(geoms.Key, geometry3DWpf);
                    }
                    shadow = new Path
                    {
                        Fill = mapData.ShadowFill,
                        Data = geometry3DWpf,
                    };
                    this.draw3DCanvas.Children.Add(shadow);
                }
                Path path;

                //path
                path = cachePaths[geoms.Key];

                path.MouseEnter -= this.OnMouseEnter;
                path.MouseLeave -= this.OnMouseLeave;
                path.MouseLeftButtonUp -= this.OnLeftButtonUp;
                if (this.allowSelection)
                {
                    path.MouseEnter += this.OnMouseEnter;
                    path.MouseLeave += this.OnMouseLeave;
                    path.MouseLeftButtonUp += this.OnLeftButtonUp;
                }
                var info = (PathInfo)path.Tag;
                this.individualStep += this.individualStepValue;

                path.Opacity = 1;

                // The group colour keeps showing under the hatch for checked regions.
                path.Fill = this.GetHatchBrush(fill, geoms.Key);
                info.Fill = fill;

                path.Stroke = this.MapBorderBrush;
                path.StrokeThickness = this.MapBorderSize;

                this.drawCanvas.Children.Insert(index, path);
                index++;

                #region text

                if (map.ShowValue || map.DisplayNameType != StiDisplayNameType.None)
                {
                    var p = this.svgContainer.HashPaths[geoms.Key];
                    // Label skipping works the same way as in the other draw methods.
                    var skip = map.DisplayNameType == StiDisplayNameType.ISO_Code ? p.SkipTextIso ?? p.SkipText :
                        p.SkipText && (p.ShowHiddenTextIfZoom == null || this.cache.Zoom < p.ShowHiddenTextIfZoom) ? p.SkipText : false;

                    if (!skip)
                    {
                        string text = this.GetPathText(p, geoms.Key);

                        if (!string.IsNullOrEmpty(text))
                        {
                            //geom path in wpf
                            var rect = this.GetPathRect(p);

                            // Font size divided by zoom, as in the other draw methods.
                            var textGeometry = new FormattedText(text, Stimulsoft.Report.StiOptions.Print.FixNet46WpfCulture ? CultureInfo.CurrentCulture :
                                CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(calibriFont, System.Windows.FontStyles.Normal,
                                System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal), map.Font.Size / this.zoom, blackBrush, StiScale.Factor);

                            if (p.SetMaxWidth)
                                textGeometry.MaxTextWidth = rect.Width;

                            var geometry = textGeometry.BuildGeometry(new System.Windows.Point(0, 0));

                            var size = new System.Windows.Size(textGeometry.Width, textGeometry.Height);
                            double x = 0;
                            double y = 0;
                            switch (this.GetPathHorAlignment(p))
                            {
                                case StiTextHorAlignment.Left:
                                case StiTextHorAlignment.Width:
                                    x = rect.X;
                                    break;

                                case StiTextHorAlignment.Right:
                                    x = rect.Right - size.Width;
                                    break;

                                case StiTextHorAlignment.Center:
                                    x = rect.X + (rect.Width - size.Width) / 2;
                                    break;
                            }

                            switch (this.GetPathVertAlignment(p))
                            {
                                case StiVertAlignment.Top:
                                    y = rect.Y;
                                    break;

                                case StiVertAlignment.Bottom:
                                    y = rect.Bottom - size.Height;
                                    break;

                                case StiVertAlignment.Center:
                                    y = rect.Y + (rect.Height - size.Height) / 2;
                                    break;
                            }

                            if (map.Labels.ShowShadow)
                            {
                                var infoPathShadow = new Path
                                {
                                    IsHitTestVisible = false,
                                    Data = geometry,
                                    Stroke = whiteBrush,
                                    StrokeThickness = 1,
                                    StrokeDashCap = System.Windows.Media.PenLineCap.Round,
                                    RenderTransform = new TranslateTransform(x, y),
                                };
                                this.drawCanvas.Children.Add(infoPathShadow);
                            }

                            var infoPath = new Path
                            {
                                IsHitTestVisible = false,
                                Fill = blackBrush,
                                Data = geometry,
                                RenderTransform = new TranslateTransform(x, y),
                            };
                            this.drawCanvas.Children.Add(infoPath);
                        }
                    }
                }
                #endregion
            }

            #region bubble
            // Bubbles are added last so they cover the grouped regions and their labels.
            if (this.regionMapElement.ShowBubble)
            {
                var bubbleBackBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(150, this.MapStyle.BubbleBackColor.R, this.MapStyle.BubbleBackColor.G, this.MapStyle.BubbleBackColor.B));
                var bubbleBorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(170, this.MapStyle.BubbleBorderColor.R, this.MapStyle.BubbleBorderColor.G, this.MapStyle.BubbleBorderColor.B));

                foreach (var key in this.cachePaths.Keys)
                {
                    var size = this.bubbleInfo.GetBubbleSize(key);

                    if (size > 0)
                    {
                        var path = this.svgContainer.HashPaths[key];
                        var center = new System.Windows.Point(path.RectIso.X + path.RectIso.Width / 2, path.RectIso.Y + path.RectIso.Height / 2);

                        var ellipse = new System.Windows.Shapes.Ellipse
                        {
                            IsHitTestVisible = false,
                            Width = size + 2,
                            Height = size + 2,
                            RenderTransform = new TranslateTransform(center.X - size / 2 - 1, center.Y - size / 2 - 1),
                            StrokeThickness = 2,
                            Stroke = bubbleBorderBrush,
                            Fill = bubbleBackBrush,
                        };

                        this.drawCanvas.Children.Add(ellipse);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Draws the layout for grouped-heatmap maps. It follows RenderIndividual, but the fills
        /// come from HeatmapWithGroupInfo, which leaves regions without a group transparent.
        /// </summary>
        private void RenderHeatmapWithGroup(Dictionary<StiMapSvg, StiMapDataColors> dataCache, bool show3D)
        {
            var calibriFont = new System.Windows.Media.FontFamily("Calibri");
            var blackBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(37, 37, 37));
            var whiteBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(251, 251, 251));

            var index = 0;
            foreach (StiMapSvg geoms in this.svgContainer.Paths)
            {
                var mapData = dataCache[geoms];
                var cellData = mapData.Data;
                System.Windows.Media.Brush fill = mapData.Fill;

                Path shadow = null;

                //geometry
                if (show3D && !string.IsNullOrEmpty(geoms.Data3D))
                {
                    System.Windows.Media.Geometry geometry3DWpf = this.svgContainer.GetGeometry3DWpf(geoms.Key) as System.Windows.Media.Geometry;
                    if (geometry3DWpf == null)
                    {
                        geometry3DWpf = System.Windows.Media.Geometry.Parse(geoms.Data3D);

                        this.svgContainer.SetGeometry3DWpf(geoms.Key, geometry3DWpf);
                    }
                    shadow = new Path
                    {
                        Fill = mapData.ShadowFill,
                        Data = geometry3DWpf,
                    };
                    this.draw3DCanvas.Children.Add(shadow);
                }
                Path path;

                //path
                path = cachePaths[geoms.Key];

                path.MouseEnter -= this.OnMouseEnter;
                path.MouseLeave -= this.OnMouseLeave;
                path.MouseLeftButtonUp -= this.OnLeftButtonUp;
                if (this.allowSelection)
                {
                    path.MouseEnter += this.OnMouseEnter;
                    path.MouseLeave += this.OnMouseLeave;
                    path.MouseLeftButtonUp += this.OnLeftButtonUp;
                }
                // The step advances per region, although brushes for this pass were computed
                // earlier in Render.
                this.individualStep += this.individualStepValue;

                var info = (PathInfo)path.Tag;

                path.Fill = this.GetHatchBrush(fill, geoms.Key);
                info.Fill = fill;

                path.Stroke = this.MapBorderBrush;
                path.StrokeThickness = this.MapBorderSize;

                this.drawCanvas.Children.Insert(index, path);
                index++;

                #region text
                if (this.map.ShowValue || this.map.DisplayNameType != StiDisplayNameType.None)
                {
                    var p = this.svgContainer.HashPaths[geoms.Key];
                    // Same label visibility rule as the other draw methods.
                    var skip = this.map.DisplayNameType == StiDisplayNameType.ISO_Code ? p.SkipTextIso ?? p.SkipText :
                        p.SkipText && (p.ShowHiddenTextIfZoom == null || this.cache.Zoom < p.ShowHiddenTextIfZoom) ? p.SkipText : false;

                    if (!skip)
                    {
                        string text = this.GetPathText(p, geoms.Key);

                        if (!string.IsNullOrEmpty(text))
                        {
                            //geom path in wpf
                            var rect = this.GetPathRect(p);

                            // Label size is compensated for zoom in the same way as elsewhere.
                            var textGeometry = new FormattedText(text, Stimulsoft.Report.StiOptions.Print.FixNet46WpfCulture ? CultureInfo.CurrentCulture :
                                CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(calibriFont, System.Windows.FontStyles.Normal,
                                System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal), this.map.Font.Size / this.zoom, blackBrush, StiScale.Factor);

                            if (p.SetMaxWidth)
                                textGeometry.MaxTextWidth = rect.Width;

                            var geometry = textGeometry.BuildGeometry(new System.Windows.Point(0, 0));

                            var size = new System.Windows.Size(textGeometry.Width, textGeometry.Height);
                            double x = 0;
                            double y = 0;
                            switch (this.GetPathHorAlignment(p))
                            {
                                case StiTextHorAlignment.Left:
                                case StiTextHorAlignment.Width:
                                    x = rect.X;
                                    break;

                                case StiTextHorAlignment.Right:
                                    x = rect.Right - size.Width;
                                    break;

                                case StiTextHorAlignment.Center:
                                    x = rect.X + (rect.Width - size.Width) / 2;
                                    break;
                            }

                            switch (this.GetPathVertAlignment(p))
                            {
                                case StiVertAlignment.Top:
                                    y = rect.Y;
                                    break;

                                case StiVertAlignment.Bottom:
                                    y = rect.Bottom - size.Height;
                                    break;

                                case StiVertAlignment.Center:
                                    y = rect.Y + (rect.Height - size.Height) / 2;
                                    break;
                            }

                            if (map.Labels.ShowShadow)
                            {
                                var infoPathShadow = new Path
                                {
                                    IsHitTestVisible = false,
                                    Data = geometry,
                                    Stroke = whiteBrush,
                                    StrokeThickness = 1,
                                    StrokeDashCap = System.Windows.Media.PenLineCap.Round,
                                    RenderTransform = new TranslateTransform(x, y),
                                };
                                this.drawCanvas.Children.Add(infoPathShadow);
                            }

                            var infoPath = new Path
                            {
                                IsHitTestVisible = false,
                                Fill = blackBrush,
                                Data = geometry,
                                RenderTransform = new TranslateTransform(x, y),
                            };
                            this.drawCanvas.Children.Add(infoPath);
                        }
                    }
                }
                #endregion
            }

            #region bubble
            // The bubble pass is the same as in the other draw methods and needs the BubbleInfo
            // built during Render.
            if (this.regionMapElement.ShowBubble)
            {
                var bubbleBackBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(150, this.MapStyle.BubbleBackColor.R, this.MapStyle.BubbleBackColor.G, this.MapStyle.BubbleBackColor.B));
                var bubbleBorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(170, this.MapStyle.BubbleBorderColor.R, this.MapStyle.BubbleBorderColor.G, this.MapStyle.BubbleBorderColor.B));

                foreach (var key in this.cachePaths.Keys)
                {
                    var size = this.bubbleInfo.GetBubbleSize(key);

                    if (size > 0)
                    {
                        var path = this.svgContainer.HashPaths[key];
                        var center = new System.Windows.Point(path.RectIso.X + path.RectIso.Width / 2, path.RectIso.Y + path.RectIso.Height / 2);

                        var ellipse = new System.Windows.Shapes.Ellipse
                        {
                            IsHitTestVisible = false,
                            Width = size + 2,
                            Height = size + 2,
                            RenderTransform = new TranslateTransform(center.X - size / 2 - 1, center.Y - size / 2 - 1),
                            StrokeThickness = 2,
                            Stroke = bubbleBorderBrush,
                            Fill = bubbleBackBrush,
                        };

                        this.drawCanvas.Children.Add(ellipse);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Builds a label from the display name, which is the row's name or the SVG's English name,
        /// or from the formatted ISO code, plus the value on a new line when values are shown.
        /// Example: name Texas and value 1500 give Texas, a line break, then 1500 passed through
        /// the map's value format.
        /// </summary>
        private string GetPathText(StiMapSvg path, string key)
        {
            string text = null;
            var data = this.mapData.FirstOrDefault(x => x.Key == key);

            switch (this.map.DisplayNameType)
            {
                case StiDisplayNameType.English:
                    // When a row exists its name is used even if it is null; the SVG's English
                    // name is used only for regions without a row.
                    text = data != null ? data.Name : path.EnglishName;
                    break;

                case StiDisplayNameType.ISO_Code:
                    text = StiMapHelper.PrepareIsoCode(path.ISOCode);
                    break;
            }

            if (this.map.ShowValue && data != null && data.Value != null)
            {
                string value = null;

                if (double.TryParse(data.Value, out var dblval))
                {
                    // A zero value is hidden unless ShowZeros is on, and then only the name is
                    // returned.
                    if (dblval == 0 && !this.map.ShowZeros)
                    {
                        return text;
                    }
                    else if (!string.IsNullOrWhiteSpace(this.map.Report.Culture))
                    {
                        // The thread culture is switched to the report culture only while the
                        // value is formatted, and the finally block restores it. Any exception
                        // while formatting is swallowed and leaves value null.
                        var currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                        try
                        {
                            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(this.map.Report.Culture);
                            value = this.map.ValueFormat.Format(dblval);
                        }
                        catch
                        { }
                        finally
                        {
                            System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
                        }
                    }
                    else
                    {
                        value = this.map.ValueFormat.Format(dblval);
                    }
                }
                else
                {
                    // Values that do not parse as numbers are shown as raw text.
                    value = data.Value;
                }

                // With no name part, as with the None display type, the label is the value alone.
                if (text == null)
                    text = value;
                else
                {
                    text += Environment.NewLine;
                    text += value;
                }
            }

            return text;
        }

        /// <summary>
        /// ISO labels use the ISO rectangle when it is not empty; all other display types use the
        /// main text rectangle.
        /// </summary>
        private System.Windows.Rect GetPathRect(StiMapSvg path)
        {
            System.Windows.Rect rect;
            if (this.map.DisplayNameType == StiDisplayNameType.ISO_Code)
            {
                rect = path.RectIso.IsEmpty ? path.Rect.ToRect() : path.RectIso.ToRect();
            }
            else
            {
                rect = path.Rect.ToRect();
            }

            return rect;
        }

        /// <summary>
        /// ISO labels use their own horizontal alignment when the SVG sets one, and fall back to
        /// the general alignment.
        /// </summary>
        private StiTextHorAlignment GetPathHorAlignment(StiMapSvg path)
        {
            if (this.map.DisplayNameType == StiDisplayNameType.ISO_Code)
            {
                return path.HorAlignmentIso ?? path.HorAlignment;
            }

            return path.HorAlignment;
        }

        /// <summary>
        /// The vertical alignment follows the same ISO override rule.
        /// </summary>
        private StiVertAlignment GetPathVertAlignment(StiMapSvg path)
        {
            if (this.map.DisplayNameType == StiDisplayNameType.ISO_Code)
            {
                return path.VertAlignmentIso ?? path.VertAlignment;
            }

            return path.VertAlignment;
        }

        /// <summary>
        /// Values starting with # are read as HTML colours and all others as colour names. Any
        /// exception is caught and reported as Transparent, which GetGeomBrush treats as no colour
        /// given.
        /// </summary>
        private System.Drawing.Color ParseHexColor(string color)
        {
            try
            {
                if (color.StartsWithInvariant("#"))
                {
                    return System.Drawing.ColorTranslator.FromHtml(color);
                }
                else
                {
                    return System.Drawing.Color.FromName(color);
                }
            }
            catch
            {
            }

            return System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// A region without a row gets the default brush; otherwise the row's parsed colour is used
        /// as it is, with no round-robin fallback.
        /// </summary>
        private System.Windows.Media.Brush GetNoneBrush(StiMapData data)
        {
            if (data == null)
            {
                return this.DefaultBrush;
            }

            var color = this.ParseHexColor(data.Color);
            return color.ToWpfBrush();
        }

        /// <summary>
        /// Refreshes None-mode fills in place from the rows' colours. No hatch is applied here, and
        /// PathInfo is updated so that hover starts from the new fill.
        /// </summary>
        private void UpdateNone()
        {
            foreach (var key in this.cachePaths.Keys)
            {
                var path = this.cachePaths[key];
                var data = this.mapData.FirstOrDefault(x => x.Key == key);
                var brush = this.GetNoneBrush(data);
                path.Opacity = 1;
                path.Fill = brush;

                var info = (PathInfo)path.Tag;
                info.Fill = brush;
            }
        }

        /// <summary>
        /// Priority order: an explicit row colour, then the group's assigned colour, then the
        /// default brush. A colour string that throws while parsing falls through to the group
        /// colour.
        /// </summary>
        private System.Windows.Media.Brush GetGroupedBrush(StiMapData mapData)
        {
            if (mapData == null)
            {
                return this.DefaultBrush;
            }

            if (!string.IsNullOrEmpty(mapData.Color))
            {
                try
                {
                    if (mapData.Color.StartsWith("#"))
                    {
                        return new System.Windows.Media.SolidColorBrush(System.Drawing.ColorTranslator.FromHtml(mapData.Color).ToWpfColor());
                    }
                    else
                    {
                        return new System.Windows.Media.SolidColorBrush(System.Drawing.Color.FromName(mapData.Color).ToWpfColor());
                    }
                }
                catch
                {
                }
            }

            if (mapData.Group == null || !this.hashGroup.ContainsKey(mapData.Group))
                return this.DefaultBrush;

            return this.hashGroup[mapData.Group].Color.ToWpfBrush();
        }

        /// <summary>
        /// Group colours are reassigned before the fills, so each brush reflects the current
        /// groups.
        /// </summary>
        private void UpdateGrouped()
        {
            this.FillGroupColors();

            foreach (var key in this.cachePaths.Keys)
            {
                var path = this.cachePaths[key];
                var data = this.mapData.FirstOrDefault(x => x.Key == key);
                var brush = this.GetGroupedBrush(data);
                path.Opacity = 1;
                path.Fill = brush;

                var info = (PathInfo)path.Tag;
                info.Fill = brush;
            }
        }

        /// <summary>
        /// Rebuilds the colour and size helpers from the current rows: BubbleInfo only when bubbles
        /// are shown, HeatmapInfo and a fresh NoneInfo always, and HeatmapWithGroupInfo only for
        /// that map type.
        /// </summary>
        public void UpdateHeatmapWithGroup()
        {
            if (this.regionMapElement.ShowBubble)
            {
                bubbleInfo = new BubbleInfo(this, this.mapData);
            }

            this.heatmapInfo = new HeatmapInfo(this, this.map, this.mapData);
            this.noneInfo = new NoneInfo();
            if (this.map.MapType == StiMapType.HeatmapWithGroup)
            {
                this.heatmapWithGroupInfo = new HeatmapWithGroupInfo(this, this.map, this.mapData);
            }
        }

        /// <summary>
        /// Builds a local HeatmapInfo from the current rows and repaints every cached path. Regions
        /// without a row get the default colour through HeatmapInfo's null check.
        /// </summary>
        private void UpdateHeatmap()
        {
            HeatmapInfo heatmapInfo = new HeatmapInfo(this, this.map, this.mapData);

            foreach (var key in this.cachePaths.Keys)
            {
                var path = this.cachePaths[key];
                var data = this.mapData.FirstOrDefault(x => x.Key == key);

                var color = heatmapInfo.GetColor(data);

                path.Opacity = 1;
                path.Fill = color.ToWpfBrush();

                var info = (PathInfo)path.Tag;
                info.Fill = color.ToWpfBrush();
            }
        }

        /// <summary>
        /// Fills the tooltip the first time it opens and then unsubscribes, so later openings show
        /// the same content. A region without a row loses its tooltip entirely.
        /// </summary>
        private void OnToolTipOpening(object sender, ToolTipEventArgs e)
        {
            var style = this.GetMapStyle(this.regionMapElement);
            var path = (Path)sender;
            path.ToolTipOpening -= this.OnToolTipOpening;
            var toolTip = (StiToolTip)path.ToolTip;
            var info = (PathInfo)path.Tag;

            var data = this.mapData.FirstOrDefault(x => x.Key == info.Key);

            if (data == null)
            {
                path.ToolTip = null;
                return;
            }

            // A tooltip expression takes priority; it is rendered as HTML with the style's tooltip
            // text colour.
            if (this.interaction.OnHover == StiInteractionOnHover.Tooltip && !string.IsNullOrWhiteSpace(this.interaction.ToolTip) && style != null)
            {
                StiHtmlToolTipControl tooltip = new StiHtmlToolTipControl(this.GetToolTip(data))
                {
                    TextColor = StiBrush.ToColor(style.ToolTipTextBrush),
                };
                toolTip.Content = tooltip;
                return;
            }

            else if (this.interaction.OnHover == StiInteractionOnHover.Hyperlink)
            {
                // In hyperlink hover mode the evaluated link is shown as text; an empty result
                // falls through to the default panel below.
                var hyperlink = this.GetHyperlink(data);
                {
                    if (!string.IsNullOrWhiteSpace(hyperlink))
                    {
                        toolTip.Content = new TextBlock
                        {
                            Margin = new Thickness(4, 0, 4, 0),
                            Text = hyperlink,
                        };
                        return;
                    }
                }
            }

            var key = string.IsNullOrEmpty(data.Name) ? data.Key : data.Name;

            #region create tooltip
            // The default panel shows a 16-unit swatch of the region's plain fill, drawn at the
            // path's opacity, next to its name or key.
            var color = new System.Windows.Shapes.Ellipse
            {
                Opacity = path.Opacity,
                Fill = info.Fill,
                Width = 16,
                Height = 16,
                Margin = new Thickness(8, 4, 0, 4),
                VerticalAlignment = VerticalAlignment.Center,
            };
            var textKey = new TextBlock()
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(10, 4, 8, 4),
                Text = key,
            };
            var value1 = new StackPanel()
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal,
                IsHitTestVisible = false,
            };
            value1.Children.Add(color);
            value1.Children.Add(textKey);

            var value = new StackPanel {IsHitTestVisible = false };
            value.Children.Add(value1);

            // Formatting follows GetPathText, including the report culture switch. Non-numeric
            // values, and formatting that yields null, fall back to the raw text.
            if (this.map.ShowValue && !string.IsNullOrEmpty(data.Value))
            {
                string val = null;

                if (double.TryParse(data.Value, out var dblval))
                {
                    if (dblval == 0 && !this.map.ShowZeros)
                    {
                        val = null;
                    }
                    else if (!string.IsNullOrWhiteSpace(this.map.Report.Culture))
                    {
                        var currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                        try
                        {
                            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(this.map.Report.Culture);
                            val = this.map.ValueFormat.Format(dblval);
                        }
                        catch
                        { }
                        finally
                        {
                            System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
                        }
                    }
                    else
                    {
                        val = this.map.ValueFormat.Format(dblval);
                    }
                }

                if (val == null)
                    val = data.Value;

                var textValue = new TextBlock()
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(34, 4, 8, 4),
                    Text = string.Format("{0} = {1}", StiLocalization.Get("FormFormatEditor", "BooleanValue").Replace(":", string.Empty), val),
                };

                value.Children.Add(textValue);
            }

            // For grouped types the tooltip adds a total: the sum of every numeric value in the
            // region's group. Example: group values 10, 20 and n/a give 30.
            if (this.map.MapType == StiMapType.Grouped || this.map.MapType == StiMapType.HeatmapWithGroup)
            {
                // total
                var filterMapData = this.mapData.Where(x => x.Group == data.Group && x.Value != null);

                double valuePerGroup = 0;
                foreach (var d in filterMapData)
                {
                    if (double.TryParse(d.Value, out var val))
                    {
                        valuePerGroup += val;
                    }
                }

                var textTotalValue = new TextBlock()
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(34, 4, 8, 4),
                    Text = string.Format("{0} = {1}", StiLocalization.Get("PropertyMain", "Total"), valuePerGroup),
                };

                value.Children.Add(textTotalValue);
            }

            toolTip.Content = value;
            #endregion
        }

        /// <summary>
        /// Any change to a row repaints through Update for the current map type.
        /// </summary>
        private void OnValuesChanged(object sender, EventArgs e)
        {
            this.Update();
        }

        /// <summary>
        /// Restores the stored plain fill, with the hatch applied again for checked regions.
        /// </summary>
        private void OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var path = (Path)sender;
            var info = (PathInfo)path.Tag;
            path.Fill = GetHatchBrush(info.Fill, info.Key);
        }

        /// <summary>
        /// Darkens the plain fill by 50 while hovered and keeps the hatch for checked regions; the
        /// cast requires the stored fill to be a SolidColorBrush.
        /// </summary>
        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var path = (Path)sender;
            var info = (PathInfo)path.Tag;

            var color = (SolidColorBrush)info.Fill;
            path.Fill = GetHatchBrush(new System.Windows.Media.SolidColorBrush(Stimulsoft.Base.Drawing.StiColorUtils.Dark(color.Color.ToGdiColor(), 50).ToWpfColor()), info.Key);
        }

        /// <summary>
        /// Marks the click as handled. When the atom counted more than 4 moves, the press counts as
        /// a drag: the counter is reset and the click ignored.
        /// </summary>
        private void OnLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (this.atom.MoveCount > 4)
            {
                this.atom.MoveCount = 0;
                return;
            }

            var path = (Path)sender;
            var info = (PathInfo)path.Tag;

            switch (this.interaction.OnClick)
            {
                case StiInteractionOnClick.Hyperlink:
                    // The hyperlink is evaluated for the clicked region's row and started as a
                    // process; any exception is shown through the exception provider.
                    var md = this.mapData?.FirstOrDefault(x => x.Key == info.Key);
                    if (md != null)
                    {
                        try
                        {
                            var hyperlink = this.GetHyperlink(md);
                            if (!string.IsNullOrWhiteSpace(hyperlink))
                            {
                                StiProcess.Start(hyperlink);
                            }
                        }
                        catch (Exception ex)
                        {
                            StiExceptionProvider.Show(ex);
                        }
                    }
                    break;

                case StiInteractionOnClick.DrillDown:
                    // Drill-down passes the region key to the viewer control as a new filter.
                    this.viewerControl.AddFilter(info.Key);
                    break;
            }
        }
        #endregion
    }
}
