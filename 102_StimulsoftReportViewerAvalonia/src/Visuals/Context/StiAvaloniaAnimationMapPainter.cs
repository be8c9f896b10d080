/*
 * Paints a report map as Avalonia Path shapes, one per region key in the loaded SVG resource. Each
 * region is colored by the map type (individual, grouped, heatmap or heatmap with group), and the
 * regions are revealed in timed batches. The constructor builds the visual tree (scroll viewer,
 * grid, clipping draw canvas and overlay canvas) and subscribes to data changes. Render then loads
 * data from report columns or manual entries, computes group ranges and colors, rebuilds every
 * path with its tooltip and label, and hands the paths to the animation helper. Update and the
 * Update* methods only recolor existing paths, so Render must run before Update can recolor any
 * region. Each path's Tag holds a PathInfo whose Fill is the resting color that hover handling
 * restores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Threading;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.Context
{
    /// <summary>
    /// One painter per map visual; its fields tie the report map, its style and its data entries to
    /// the Avalonia shapes created for them, and most methods read and write that shared state
    /// rather than passing values around.
    /// </summary>
    internal sealed class StiAvaloniaAnimationMapPainter
    {
        #region Fields
        /// <summary>
        /// Palette source for group fills; FillGroupColors re-initializes it from the map's current
        /// style colors on every call, so style changes are picked up on the next grouping pass.
        /// </summary>
        private StiStyleColorsContainer colorsContainer = new StiStyleColorsContainer();
        /// <summary>
        /// Holds the region paths and their labels; it is clipped to its bounds and, when the map
        /// is stretched, scaled as a whole by a single render transform.
        /// </summary>
        private Canvas drawCanvas;
        /// <summary>
        /// Sits in the same grid cell as drawCanvas and so overlays it; this class only sizes it.
        /// </summary>
        private Canvas drawCanvasBorder;
        private Grid grid;
        private ScrollViewer scrollViewer;
        /// <summary>
        /// The report map component being painted; every map type, flag and style lookup reads from
        /// it.
        /// </summary>
        private StiMap map;
        /// <summary>
        /// Entries keyed by region; PrepareDataColumns or GetMapData replaces the list, and the
        /// render, tooltip and label code look entries up by exact key.
        /// </summary>
        private List<StiMapData> mapData;
        private StiMapStyle mapStyle;
        /// <summary>
        /// Group name to its value range and fill brush; InitData and UpdateGroup rebuild it from
        /// scratch, UpdateGroupedData adds to it, and ResetMapData empties it.
        /// </summary>
        private Dictionary<string, StiMapGroup> hashGroup = new Dictionary<string, StiMapGroup>();
        /// <summary>
        /// Region key to its Path shape; Render clears and refills it, and every Update* method
        /// walks it to recolor the shapes in place.
        /// </summary>
        private Dictionary<string, Path> hashVisual = new Dictionary<string, Path>();
        /// <summary>
        /// Lightness increment per region for individual mode without ColorEach; the constructor
        /// sets it to 0.5 divided by the region count, so 50 regions give 0.01 per region.
        /// </summary>
        private float individualStepValue;
        /// <summary>
        /// Running lightness offset passed to ChangeLightness; each Render* loop adds
        /// individualStepValue after coloring a path, so successive regions get progressively
        /// shifted shades of the individual color.
        /// </summary>
        private float individualStep;
        /// <summary>
        /// Solid brush of the style's default color, built in Render before the Render* methods
        /// run; HeatmapInfo reads it lazily for regions without numeric data.
        /// </summary>
        private IBrush defaultBrush;
        private StiMapVisual mapVisual;
        /// <summary>
        /// Per-group heatmap ranges and colors; rebuilt by UpdateHeatmapWithGroup only when the map
        /// type is HeatmapWithGroup, and read by GetGeomBrush for that type.
        /// </summary>
        private HeatmapWithGroupInfo heatmapWithGroupInfo;
        /// <summary>
        /// Palette cycler for individual ColorEach mode; Render creates a fresh one, so the color
        /// sequence restarts on each render.
        /// </summary>
        private NoneInfo noneInfo;
        /// <summary>
        /// Loaded SVG resource for the map; when it is null the constructor stops early and Render
        /// returns at once, so nothing is drawn.
        /// </summary>
        private StiMapSvgContainer svgContainer;
        /// <summary>
        /// Set by the first Render* pass so the reveal animation is started once for the lifetime
        /// of the painter.
        /// </summary>
        private bool isRendered;
        /// <summary>
        /// Global value range used for heatmap brushes during Render; UpdateHeatmap builds its own
        /// local instance instead of replacing this one.
        /// </summary>
        private HeatmapInfo heatmapInfo;
        /// <summary>
        /// Selection state; UnselectAll clears both lists together with the paths' opacity.
        /// </summary>
        private List<global::Avalonia.Controls.Shapes.Path> selectedPaths = new List<global::Avalonia.Controls.Shapes.Path>();
        internal List<string> selectedKeys = new List<string>();
        #endregion Fields

        #region Properties
        /// <summary>
        /// Builds a new brush from the current mapStyle on each read, unlike the defaultBrush
        /// field, which is fixed at Render time.
        /// </summary>
        private IBrush DefaultBrush
        {
            get
            {
                return StiColorHelper.ToBrush(mapStyle.DefaultColor);
            }
        }

        private IBrush MapBorderBrush
        {
            get
            {
                return StiColorHelper.ToBrush(mapStyle.BorderColor);
            }
        }

        private double MapBorderSize
        {
            get
            {
                return mapStyle.BorderSize;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Fills mapData. With a manual source it takes the map's own entries. Otherwise it starts
        /// from the default entries for the map resource and overlays values from up to five
        /// dictionary columns, matching rows to entries by key. Rows are read only up to the
        /// shortest non-null column, and entries that no row matches keep their default key and
        /// name but have group and value cleared.
        /// </summary>
        internal void PrepareDataColumns()
        {
            if (map.DataFrom == StiMapSource.Manual)
            {
                mapData = map.GetMapData();
            }
            else
            {
                mapData = StiMap.GetDefaultMapData(map.Report, map.MapIdent, map.Language);

                List<object> keys = null;
                List<object> names = null;
                List<object> values = null;
                List<object> groups = null;
                List<object> colors = null;
                try
                {
                    // The dictionary is connected and disconnected only outside the designer. Any
                    // exception while reading columns is swallowed, which leaves every list not
                    // yet read as null, so a failure in one column silently drops it and all later
                    // ones.
                    if (!map.Report.IsDesigning)
                        map.Report.Dictionary.Connect(true, null, true);

                    keys = !string.IsNullOrEmpty(map.KeyDataColumn) ? StiDataColumn.GetDataListFromDataColumn(map.Report.Dictionary, map.KeyDataColumn) : null;
                    names = !string.IsNullOrEmpty(map.NameDataColumn) ? StiDataColumn.GetDataListFromDataColumn(map.Report.Dictionary, map.NameDataColumn) : null;
                    values = !string.IsNullOrEmpty(map.ValueDataColumn) ? StiDataColumn.GetDataListFromDataColumn(map.Report.Dictionary, map.ValueDataColumn) : null;
                    groups = !string.IsNullOrEmpty(map.GroupDataColumn) ? StiDataColumn.GetDataListFromDataColumn(map.Report.Dictionary, map.GroupDataColumn) : null;
                    colors = !string.IsNullOrEmpty(map.ColorDataColumn) ? StiDataColumn.GetDataListFromDataColumn(map.Report.Dictionary, map.ColorDataColumn) : null;
                    
                    if (!map.Report.IsDesigning)
                        map.Report.Dictionary.Disconnect();
                }
                catch
                {
                }

                // Decides whether keys may arrive as GSS values, which are translated further down
                // through the locale table returned by StiGssMapHelper.Get.
                var isGssForMap = StiGssMapHelper.AllowGss(map.MapIdent);
                if (keys != null)
                {
                    // Turns the raw key column values, which may be region names, into map keys
                    // through StiMapKeyHelper; a null result discards the key list.
                    var mapKeys = new StiMapKeyHelper().GetMapKeysFromNames(keys, map.MapIdent, map.Language, map.Report);
                    keys = mapKeys == null ? null : mapKeys.Cast<object>().ToList();
                }

                // Without keys there is nothing to match rows against, so mapData stays as the
                // untouched default entries.
                if (keys == null)
                    return;

                try
                {
                    #region Compare length
                    // Takes the shortest non-null column as the row count; for example keys 5,
                    // names 3, values null and groups 4 end with length 3, and the null column is
                    // ignored rather than counted as zero.
                    int length = 0;
                    if (keys != null)
                    {
                        if (length == 0)
                            length = keys.Count;
                        else if (keys.Count < length)
                            length = keys.Count;
                    }

                    if (names != null)
                    {
                        if (length == 0)
                            length = names.Count;
                        else if (names.Count < length)
                            length = names.Count;
                    }

                    if (values != null)
                    {
                        if (length == 0)
                            length = values.Count;
                        else if (values.Count < length)
                            length = values.Count;
                    }

                    if (groups != null)
                    {
                        if (length == 0)
                            length = groups.Count;
                        else if (groups.Count < length)
                            length = groups.Count;
                    }

                    if (colors != null)
                    {
                        if (length == 0)
                            length = colors.Count;
                        else if (colors.Count < length)
                            length = colors.Count;
                    }
                    #endregion

                    if (keys != null && mapData != null)
                    {
                        // Group and value are cleared on every default entry, and color only when
                        // a color column exists, so entries without a matching row do not show
                        // stale default data.
                        foreach (StiMapData info in mapData)
                        {
                            info.Group = null;
                            info.Value = null;
                            if (colors != null)
                                info.Color = null;
                        }

                        // Looked up once before the row loop; it is only read when isGssForMap is
                        // true.
                        var gssLocales = isGssForMap ? StiGssMapHelper.Get(map.MapIdent) : null;

                        for (int index = 0; index < length; index++)
                        {
                            string key = null;

                            if (keys[index] != null)
                            {
                                key = keys[index].ToString();
                                if (!string.IsNullOrEmpty(key))
                                {
                                    // Keys are compared lowercase on both sides, so a row key "AB"
                                    // and an entry key "ab" match the same entry.
                                    key = key.ToLowerInvariant();
                                    // A GSS key is replaced by the locale code it maps to,
                                    // lowercased; a key missing from the table is replaced by an
                                    // empty string.
                                    if (isGssForMap && StiGssMapHelper.IsGssValue(key))
                                    {
                                        string locInCode;
                                        if (gssLocales.TryGetValue(key, out locInCode))
                                        {
                                            key = locInCode.ToLowerInvariant();
                                        }
                                        else
                                        {
                                            key = string.Empty;
                                        }
                                    }

                                    // The first entry whose key matches ignoring case receives the
                                    // row; if several rows share a key they all write to that
                                    // entry, and the last row's non-null cells win.
                                    StiMapData info = mapData.FirstOrDefault(x => x.Key.ToLowerInvariant() == key);
                                    if (info != null)
                                    {
                                        // A null cell leaves the field alone, so the name keeps
                                        // its default while value and group remain cleared.
                                        if (names != null && names[index] != null)
                                        {
                                            string name = names[index].ToString();
                                            info.Name = name;
                                        }

                                        if (values != null && values[index] != null)
                                        {
                                            string value = values[index].ToString();
                                            info.Value = value;
                                        }

                                        if (groups != null && groups[index] != null)
                                        {
                                            string group = groups[index].ToString();
                                            info.Group = group;
                                        }

                                        if (colors != null && colors[index] != null)
                                        {
                                            string color = colors[index].ToString();
                                            info.Color = color;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Restores full opacity on every region path and empties both selection lists; paths never
        /// rendered are not in hashVisual and are not touched.
        /// </summary>
        public void UnselectAll()
        {
            foreach (Path path in hashVisual.Values)
            {
                path.Opacity = 1;
            }

            selectedPaths.Clear();
            selectedKeys.Clear();
        }

        /// <summary>
        /// Called from the constructor: loads the map's own entries, builds group ranges from
        /// entries that have a group and a numeric value, and subscribes OnValuesChanged so later
        /// edits to any entry trigger Update.
        /// </summary>
        private void InitData()
        {
            mapData = map.GetMapData();

            hashGroup.Clear();
            foreach (StiMapData data in mapData)
            {
                double dValue;
                // Entries without a group or with a value that does not parse as a double are left
                // out of the ranges entirely.
                if (!string.IsNullOrEmpty(data.Group) && data.Value != null && double.TryParse(data.Value, out dValue))
                {
                    StiMapGroup groupInfo;
                    if (!hashGroup.ContainsKey(data.Group))
                    {
                        groupInfo = new StiMapGroup()
                        {
                            MinValue = dValue,
                            MaxValue = dValue
                        };
                        hashGroup.Add(data.Group, groupInfo);
                    }
                    else
                    {
                        groupInfo = hashGroup[data.Group];
                        // The first value sets both bounds, so a later value can move at most one
                        // of them; for group values 5, 2, 9 the range goes {5,5}, {2,5}, {2,9}.
                        if (groupInfo.MinValue > dValue)
                            groupInfo.MinValue = dValue;
                        else if (groupInfo.MaxValue < dValue)
                            groupInfo.MaxValue = dValue;
                    }

                }
            }

            // Subscription happens after the range pass and without unsubscribing first, so
            // calling InitData twice on the same entries would attach the handler twice.
            foreach (StiMapData mapData in mapData)
            {
                mapData.ValuesChanged += OnValuesChanged;
            }
        }

        /// <summary>
        /// Recomputes group ranges with the same rules as InitData but without touching
        /// subscriptions; clearing first drops any fill already assigned, so FillGroupColors must
        /// run again before grouped brushes are read.
        /// </summary>
        public void UpdateGroup()
        {
            hashGroup.Clear();
            foreach (StiMapData data in mapData)
            {
                double dValue;
                if (!string.IsNullOrEmpty(data.Group) && data.Value != null && double.TryParse(data.Value, out dValue))
                {
                    StiMapGroup groupInfo;
                    if (!hashGroup.ContainsKey(data.Group))
                    {
                        groupInfo = new StiMapGroup()
                        {
                            MinValue = dValue,
                            MaxValue = dValue
                        };
                        hashGroup.Add(data.Group, groupInfo);
                    }
                    else
                    {
                        groupInfo = hashGroup[data.Group];
                        if (groupInfo.MinValue > dValue)
                            groupInfo.MinValue = dValue;
                        else if (groupInfo.MaxValue < dValue)
                            groupInfo.MaxValue = dValue;
                    }
                }
            }
        }

        /// <summary>
        /// Gives each group a palette color by its rank in sorted name order, so the color depends
        /// on the current set of group names rather than on data order; groups "b", "a", "c" get
        /// palette indexes 1, 0, 2.
        /// </summary>
        private void FillGroupColors()
        {
            colorsContainer.Init(map);
            int index = 0;
            foreach (string key in hashGroup.Keys.OrderBy(x => x))
            {
                // GetColor rebuilds a palette of hashGroup.Count colors on each call and picks the
                // one at index.
                hashGroup[key].Fill = colorsContainer.GetColor(index, hashGroup.Count);
                index++;
            }
        }


        /// <summary>
        /// Called by Render after PrepareDataColumns; adds every entry with a non-empty group to
        /// hashGroup without clearing existing groups, then assigns fills. Groups are created even
        /// without a numeric value, so such groups still receive a color.
        /// </summary>
        public void UpdateGroupedData()
        {
            if (mapData != null)
            {
                foreach (StiMapData data in mapData)
                {
                    if (!string.IsNullOrEmpty(data.Group))
                    {
                        double? dValue = null;
                        if (data.Value != null)
                        {
                            if (double.TryParse(data.Value, out var val))
                                dValue = null;
                        }

                        StiMapGroup groupInfo;
                        // A newly seen group starts with both bounds equal to the entry's value,
                        // which may be null.
                        if (!hashGroup.ContainsKey(data.Group))
                        {
                            groupInfo = new StiMapGroup()
                            {
                                MinValue = dValue,
                                MaxValue = dValue
                            };
                            hashGroup.Add(data.Group, groupInfo);

                        }
                        else
                        {
                            groupInfo = hashGroup[data.Group];

                            if (dValue.HasValue)
                            {
                                // When a value arrives and the stored range has a missing bound,
                                // both bounds restart at 0 before the comparison.
                                if (!groupInfo.MinValue.HasValue || !groupInfo.MaxValue.HasValue)
                                {
                                    groupInfo.MinValue = 0;
                                    groupInfo.MaxValue = 0;
                                }

                                if (groupInfo.MinValue > dValue)
                                    groupInfo.MinValue = dValue;
                                else if (groupInfo.MaxValue < dValue)
                                    groupInfo.MaxValue = dValue;
                            }
                        }
                    }
                }

                // Runs whenever mapData is present, even when no group was found; the coloring
                // loop then has nothing to do.
                FillGroupColors();
            }
        }

        /// <summary>
        /// Recolors the existing paths for the current map type without rebuilding shapes or
        /// labels; the optional style refresh only resets the background. Individual mode goes
        /// through UpdateNone, which uses hex colors or the default brush rather than the palette
        /// or lightness steps applied at Render. HeatmapWithGroup only rebuilds its info object,
        /// leaving the path fills as they are.
        /// </summary>
        public void Update(bool isUpdateStyle = false)
        {
            if (isUpdateStyle)
            {
                mapVisual.Background = StiBrushHelper.ToBrush(map.GetStyleBackground(), false);
            }

            switch (map.MapType)
            {
                case StiMapType.Individual:
                    UpdateNone();
                    break;

                case StiMapType.Group:
                    UpdateGrouped();
                    break;

                case StiMapType.HeatmapWithGroup:
                    UpdateHeatmapWithGroup();
                    break;

                case StiMapType.Heatmap:
                    UpdateHeatmap();
                    break;
            }
        }

        /// <summary>
        /// Clears name, group, value and color on every entry, then recolors through Update.
        /// </summary>
        public void ResetMapData()
        {
            // Handlers are detached during the reset so that any ValuesChanged raised by these
            // assignments does not reach OnValuesChanged; a single Update runs at the end instead.
            foreach (StiMapData data in mapData)
            {
                data.ValuesChanged -= OnValuesChanged;
            }

            foreach (StiMapData item in mapData)
            {
                item.Group = null;
                item.Name = null;
                item.Color = null;
                item.Value = null;
                // Raises change notifications for the cleared fields, including one named "Label",
                // so views bound to the entries refresh.
                item.InvokePropertyChanged(nameof(item.Group));
                item.InvokePropertyChanged("Label");
                item.InvokePropertyChanged(nameof(item.Value));
                item.InvokePropertyChanged(nameof(item.Color));
            }

            foreach (StiMapData item in mapData)
            {
                item.ValuesChanged += OnValuesChanged;
            }

            // Group ranges are emptied, so grouped coloring has no groups until UpdateGroupedData
            // or UpdateGroup runs again.
            hashGroup.Clear();
            Update();
        }

        /// <summary>
        /// Picks the fill used while rendering. In individual mode with ColorEach, an entry gets
        /// its own hex color or, failing that, the next palette color, and a missing entry gets the
        /// style default. Without ColorEach, every region gets the individual color shifted in
        /// lightness by the running individualStep. The other map types are resolved by the switch
        /// below.
        /// </summary>
        public IBrush GetGeomBrush(StiMapData data)
        {
            if (map.MapType == StiMapType.Individual)
            {
                if (map.ColorEach)
                {
                    if (data == null)
                    {
                        return StiColorHelper.ToBrush(mapStyle.DefaultColor);
                    }

                    var hexBrush = ParseHexColor(data.Color);
                    // noneInfo advances on each call that lacks a hex color, so the palette color
                    // a region receives depends on its position in the hashVisual iteration order.
                    return hexBrush ?? noneInfo.GetBrush();
                }
                else
                {
                    return StiColorHelper.ToBrush(StiColorUtils.ChangeLightness(mapStyle.IndividualColor, individualStep));
                }
            }

            switch (map.MapType)
            {
                case StiMapType.Individual:
                    return defaultBrush;

                // Uses the heatmapInfo built in Render from the global value range; an entry with
                // no value falls back to defaultBrush.
                case StiMapType.Heatmap:
                    if (data != null && data.Value != null)
                    {
                        return heatmapInfo.GetBrush(data);
                    }
                    return defaultBrush;

                // A missing entry, a null group or a group not present in hashGroup gets the style
                // default color instead of a group fill.
                case StiMapType.Group:
                    if (data == null ||
                        data.Group == null ||
                        !hashGroup.ContainsKey(data.Group))
                    {
                        return StiColorHelper.ToBrush(mapStyle.DefaultColor);
                    }
                    return hashGroup[data.Group].Fill;

                // Requires heatmapWithGroupInfo to have been built by UpdateHeatmapWithGroup,
                // which Render calls before drawing.
                case StiMapType.HeatmapWithGroup:
                    if (data != null && data.Group != null)
                    {
                        return heatmapWithGroupInfo.GetBrush(data);
                    }
                    return StiColorHelper.ToBrush(mapStyle.DefaultColor);
            }

            return defaultBrush;
        }

        /// <summary>
        /// Used by UpdateGrouped. An explicit entry color takes priority over the group fill:
        /// strings starting with "#" are parsed as HTML hex colors, and others as named colors. A
        /// parse exception falls through to the group fill, and the default brush is used when
        /// there is no entry or the group is unknown.
        /// </summary>
        private IBrush GetGroupedBrush(StiMapData mapData)
        {
            if (mapData == null)
                return DefaultBrush;

            if (!string.IsNullOrEmpty(mapData.Color))
            {
                try
                {
                    return mapData.Color.StartsWith("#") ? StiColorHelper.ToBrush(System.Drawing.ColorTranslator.FromHtml(mapData.Color)) : StiColorHelper.ToBrush(System.Drawing.Color.FromName(mapData.Color));
                }
                catch
                {
                }
            }
            
            if (mapData.Group == null || !hashGroup.ContainsKey(mapData.Group))
                return DefaultBrush;

            return hashGroup[mapData.Group].Fill;
        }

        /// <summary>
        /// Returns null for empty strings, strings not starting with "#" and strings that fail to
        /// parse, so callers can chain a fallback with ??.
        /// </summary>
        private IBrush ParseHexColor(string color)
        {
            try
            {
                if (!string.IsNullOrEmpty(color) && color.StartsWith("#"))
                {
                    return StiColorHelper.ToBrush(System.Drawing.ColorTranslator.FromHtml(color));
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Used by UpdateNone: returns the entry's hex color or the default brush, with no palette
        /// cycling, unlike GetGeomBrush with ColorEach.
        /// </summary>
        private IBrush GetNoneBrush(StiMapData mapData)
        {
            if (mapData == null)
                return DefaultBrush;


            var hexBrush = ParseHexColor(mapData.Color);
            if (hexBrush != null)
                return hexBrush;

            return DefaultBrush;
        }

        /// <summary>
        /// Full rebuild of the map. It loads data and group colors, sizes the visual tree,
        /// recreates one path per SVG region with hover handlers, and then delegates coloring,
        /// tooltips, labels and the reveal animation to the Render* method for the map type.
        /// </summary>
        public void Render()
        {
            if (svgContainer == null)
                return;

            // Replaces the style chosen in the constructor with the one StiMap.GetMapStyle
            // resolves for the map, and every brush below reads this value.
            mapStyle = StiMap.GetMapStyle(map);

            // Data must be prepared first because group ranges, group colors and heatmap ranges
            // are all computed from mapData.
            PrepareDataColumns();
            UpdateGroupedData();

            // HeatmapInfo takes its range from the data now, but reads defaultBrush only when a
            // brush is requested, which happens after defaultBrush is assigned below.
            heatmapInfo = new HeatmapInfo(this, map, mapData);
            noneInfo = new NoneInfo();
            UpdateHeatmapWithGroup();

            // Previous paths and labels are removed, and the paths are recreated below, so
            // tooltips and handlers attach only to fresh shapes.
            this.drawCanvas.Children.Clear();

            grid.Width = mapVisual.Width;
            grid.Height = mapVisual.Height;

            scrollViewer.Width = mapVisual.Width;
            scrollViewer.Height = mapVisual.Height;

            // The draw canvas takes the SVG's own size so path coordinates are used unscaled, and
            // without stretching the scroll viewer exposes whatever exceeds the visual's size.
            drawCanvas.Width = svgContainer.Width;
            drawCanvas.Height = svgContainer.Height;

            drawCanvasBorder.Width = mapVisual.Width;
            drawCanvasBorder.Height = mapVisual.Height;

            mapVisual.Background = StiBrushHelper.ToBrush(map.GetStyleBackground(), false);

            // Stretch scales uniformly by the smaller ratio so the whole map fits; a 400x300
            // visual with an 800x400 SVG gives factors 0.5 and 0.75, so 0.5 is used, and scroll
            // bars are turned off.
            if (map.Stretch)
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;

                var factorX = mapVisual.Width / svgContainer.Width;
                var factorY = mapVisual.Height / svgContainer.Height;
                var factor = Math.Min(factorX, factorY);
                drawCanvas.RenderTransform = new ScaleTransform(factor, factor);
            }
            else
            {
                scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            }

            // Must be set before the Render* methods, since GetGeomBrush and HeatmapInfo.GetBrush
            // return it for regions without usable data.
            defaultBrush = new SolidColorBrush(StiColorHelper.ToColor(mapStyle.DefaultColor));

            hashVisual.Clear();
            // One path per SVG region, with geometry parsed from the region's path data and a
            // margin of 5; the PathInfo tag carries the key that tooltips and hover handlers use
            // to find the entry and resting fill.
            foreach (string key in svgContainer.HashPaths.Keys)
            {
                StiMapSvg path = svgContainer.HashPaths[key];
                var countryPath = new Path()
                {
                    Tag = new PathInfo()
                    {
                        Key = key
                    },
                    Data = Geometry.Parse(path.Data),
                    Margin = new Thickness(5)
                };
                // Hover darkens the path and restores PathInfo.Fill on exit, so every Render* and
                // Update* method must keep PathInfo.Fill equal to the path's resting fill.
                countryPath.PointerEntered += CountryPath_PointerEntered;
                countryPath.PointerExited += CountryPath_PointerExited;

                hashVisual.Add(key, countryPath);
            }

            // Map types not listed here leave the new paths uncolored and undrawn.
            switch (map.MapType)
            {
                case StiMapType.Individual:
                    RenderIndividual();
                    break;

                case StiMapType.Group:
                    RenderGrouped();
                    break;

                case StiMapType.HeatmapWithGroup:
                    RenderHeatmapWithGroup();
                    break;

                case StiMapType.Heatmap:
                    RenderHeatmap();
                    break;
            }
        }

        /// <summary>
        /// For each region it resolves the brush, sets fill and border, builds the tooltip and
        /// queues the path on the animation stack. When names or values are shown, it also builds a
        /// two-layer label positioned inside the region's rectangle and stores it on PathInfo, so
        /// the animation can add it right after its path.
        /// </summary>
        private void RenderIndividual()
        {
            StiStateAnimation animation = new StiStateAnimation(this.drawCanvas);

            // Settings text scale
            double textScale = 1;
            if (svgContainer.TextScale != null)
                textScale = (double)svgContainer.TextScale;

            FontFamily font = new FontFamily("Calibri");
            SolidColorBrush brushDark = new SolidColorBrush(Color.FromRgb(37, 37, 37));
            SolidColorBrush brushLight = new SolidColorBrush(Color.FromRgb(251, 251, 251));
            int index = 0;

            foreach (var key in hashVisual.Keys)
            {
                Path countryPath = hashVisual[key];
                PathInfo pathInfo = (PathInfo)countryPath.Tag;
                StiMapData data = mapData.FirstOrDefault(x => x.Key == key);
                IBrush brush = GetGeomBrush(data);
                // The step grows after the brush is taken, so the first region uses the starting
                // offset and each later region gets one more increment.
                individualStep += individualStepValue;

                countryPath.Opacity = 1;
                countryPath.Fill = brush;
                pathInfo.Fill = brush;
                countryPath.Stroke = MapBorderBrush;
                countryPath.StrokeThickness = MapBorderSize;

                // The tooltip is built after PathInfo.Fill is set because its color swatch reads
                // that fill.
                InitToolTip(countryPath);

                // Queued paths are inserted on the canvas later by StiStateAnimation.Start, in
                // reverse order of queuing because Paths is a stack.
                if (animation != null)
                {
                    animation.Paths.Push(countryPath);
                }
                else
                {
                    drawCanvas.Children.Insert(index, countryPath);
                    index++;
                }

                // Draw text
                if (map.ShowValue || map.DisplayNameType != StiDisplayNameType.None)
                {
                    StiMapSvg path = svgContainer.HashPaths[key];
                    bool skipText = false;
                    // Short names use the ISO-specific skip flag when the resource sets one and
                    // fall back to the general flag otherwise.
                    if (map.DisplayNameType == StiDisplayNameType.Short)
                        skipText = path.SkipTextIso == null ? path.SkipText : (bool)path.SkipTextIso;
                    else
                        skipText = path.SkipText;

                    if (!skipText)
                    {
                        string pathText = GetPathText(path, key);
                        if (!string.IsNullOrEmpty(pathText))
                        {
                            global::Avalonia.Rect rect = GetPathRect(path);
                            // Two copies of the label: txt1 in brushLight, shifted one unit right
                            // and down and added first, and txt2 in brushDark on top, so the light
                            // copy outlines the dark text. Font size scales with the resource and
                            // the viewer; textScale 1.5 and a factor of 1 give 16.5.
                            TextBlock txt1 = new TextBlock()
                            {
                                IsHitTestVisible = false,
                                Text = pathText,
                                FontFamily = font,
                                FontSize = 11 * textScale * StiAvaloniaScale.Factor,
                                Foreground = brushLight
                            };
                            TextBlock txt2 = new TextBlock()
                            {
                                IsHitTestVisible = false,
                                Text = pathText,
                                FontFamily = font,
                                FontSize = 11 * textScale * StiAvaloniaScale.Factor,
                                Foreground = brushDark
                            };

                            // Wrapping is limited to the region's rectangle width only when the
                            // resource asks for it; otherwise labels may extend past the region.
                            if (path.SetMaxWidth)
                            {
                                txt1.MaxWidth = rect.Width;
                                txt2.MaxWidth = rect.Width;
                                txt1.TextWrapping = TextWrapping.Wrap;
                                txt2.TextWrapping = TextWrapping.Wrap;
                            }

                            // Only txt1 is measured, and txt2 has the same text, font and
                            // wrapping, so its desired size is taken as equal; the constraint is
                            // the region rectangle.
                            txt1.Measure(new global::Avalonia.Size(rect.Width, rect.Height));
                            txt1.InvalidateArrange();
                            global::Avalonia.Size size = new global::Avalonia.Size(txt1.DesiredSize.Width, txt1.DesiredSize.Height);

                            double x = 0;
                            double y = 0;
                            // Horizontal placement inside the rectangle: with X 100, width 60 and
                            // a text 20 wide, Left and Width give 100, Right gives 140 and Center
                            // gives 120.
                            switch (GetPathHorAlignment(path))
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

                            // Vertical placement follows the same pattern with Y, Bottom and
                            // Height; any alignment not listed leaves y at 0.
                            switch (GetPathVertAlignment(path))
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

                            txt1.RenderTransform = new TranslateTransform(x + 1, y + 1);
                            txt2.RenderTransform = new TranslateTransform(x, y);

                            // Labels are not added yet; Start appends them after inserting their
                            // path, so labels always lie above every inserted path.
                            if (animation != null)
                            {
                                pathInfo.LabelLight = txt1;
                                pathInfo.LabelDark = txt2;
                            }
                            else
                            {
                                drawCanvas.Children.Add(txt1);
                                drawCanvas.Children.Add(txt2);
                            }
                        }
                    }
                }
            }

            // The reveal starts only on the first render; later renders create a new animation
            // object but do not start it.
            if (!isRendered)
            {
                isRendered = true;
                animation?.Start();
            }
        }

        /// <summary>
        /// Same per-region pipeline as RenderIndividual, with brushes from GetGeomBrush resolving
        /// through heatmapInfo, so colors follow each region's numeric value within the global
        /// range.
        /// </summary>
        private void RenderHeatmap()
        {
            StiStateAnimation animation = new StiStateAnimation(this.drawCanvas);

            // Settings text scale
            double textScale = 1;
            if (svgContainer.TextScale != null)
                textScale = (double)svgContainer.TextScale;

            FontFamily font = new FontFamily("Calibri");
            SolidColorBrush brushDark = new SolidColorBrush(Color.FromRgb(37, 37, 37));
            SolidColorBrush brushLight = new SolidColorBrush(Color.FromRgb(251, 251, 251));
            int index = 0;

            foreach (var key in hashVisual.Keys)
            {
                Path countryPath = hashVisual[key];
                PathInfo pathInfo = (PathInfo)countryPath.Tag;
                StiMapData data = mapData.FirstOrDefault(x => x.Key == key);
                IBrush brush = GetGeomBrush(data);
                // The lightness step is advanced here as well, so a later individual-mode render
                // continues from the accumulated offset.
                individualStep += individualStepValue;

                countryPath.Opacity = 1;
                countryPath.Fill = brush;
                pathInfo.Fill = brush;
                countryPath.Stroke = MapBorderBrush;
                countryPath.StrokeThickness = MapBorderSize;

                // The tooltip swatch reads PathInfo.Fill, which holds the heatmap brush set just
                // above.
                InitToolTip(countryPath);

                if (animation != null)
                {
                    animation.Paths.Push(countryPath);
                }
                else
                {
                    drawCanvas.Children.Insert(index, countryPath);
                    index++;
                }

                // Draw text
                if (map.ShowValue || map.DisplayNameType != StiDisplayNameType.None)
                {
                    // Label construction and placement match RenderIndividual: the light copy is
                    // offset by one unit under the dark copy, placed by the region's alignments,
                    // and deferred to the animation.
                    StiMapSvg path = svgContainer.HashPaths[key];
                    bool skipText = false;
                    if (map.DisplayNameType == StiDisplayNameType.Short)
                        skipText = path.SkipTextIso == null ? path.SkipText : (bool)path.SkipTextIso;
                    else
                        skipText = path.SkipText;

                    if (!skipText)
                    {
                        string pathText = GetPathText(path, key);
                        if (!string.IsNullOrEmpty(pathText))
                        {
                            global::Avalonia.Rect rect = GetPathRect(path);
                            TextBlock txt1 = new TextBlock()
                            {
                                IsHitTestVisible = false,
                                Text = pathText,
                                FontFamily = font,
                                FontSize = 11 * textScale * StiAvaloniaScale.Factor,
                                Foreground = brushLight
                            };
                            TextBlock txt2 = new TextBlock()
                            {
                                IsHitTestVisible = false,
                                Text = pathText,
                                FontFamily = font,
                                FontSize = 11 * textScale * StiAvaloniaScale.Factor,
                                Foreground = brushDark
                            };

                            if (path.SetMaxWidth)
                            {
                                txt1.MaxWidth = rect.Width;
                                txt2.MaxWidth = rect.Width;
                                txt1.TextWrapping = TextWrapping.Wrap;
                                txt2.TextWrapping = TextWrapping.Wrap;
                            }

                            // The measured size of the light copy is reused to place both copies.
                            txt1.Measure(new global::Avalonia.Size(rect.Width, rect.Height));
                            txt1.InvalidateArrange();
                            global::Avalonia.Size size = new global::Avalonia.Size(txt1.DesiredSize.Width, txt1.DesiredSize.Height);

                            double x = 0;
                            double y = 0;
                            switch (GetPathHorAlignment(path))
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

                            switch (GetPathVertAlignment(path))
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

                            txt1.RenderTransform = new TranslateTransform(x + 1, y + 1);
                            txt2.RenderTransform = new TranslateTransform(x, y);

                            if (animation != null)
                            {
                                pathInfo.LabelLight = txt1;
                                pathInfo.LabelDark = txt2;
                            }
                            else
                            {
                                drawCanvas.Children.Add(txt1);
                                drawCanvas.Children.Add(txt2);
                            }
                        }
                    }
                }
            }

            // Only the first render of the painter starts the queued reveal.
            if (!isRendered)
            {
                isRendered = true;
                animation?.Start();
            }
        }

        /// <summary>
        /// Same per-region pipeline as RenderIndividual, with brushes from GetGeomBrush resolving
        /// to the group fills computed by UpdateGroupedData, or to the style default for regions
        /// outside any known group.
        /// </summary>
        private void RenderGrouped()
        {
            StiStateAnimation animation = new StiStateAnimation(this.drawCanvas);

            // Settings text scale
            double textScale = 1;
            if (svgContainer.TextScale != null)
                textScale = (double)svgContainer.TextScale;

            FontFamily font = new FontFamily("Calibri");
            SolidColorBrush brushDark = new SolidColorBrush(Color.FromRgb(37, 37, 37));
            SolidColorBrush brushLight = new SolidColorBrush(Color.FromRgb(251, 251, 251));
            int index = 0;

            foreach (var key in hashVisual.Keys)
            {
                Path countryPath = hashVisual[key];
                PathInfo pathInfo = (PathInfo)countryPath.Tag;
                StiMapData data = mapData.FirstOrDefault(x => x.Key == key);
                IBrush brush = GetGeomBrush(data);
                individualStep += individualStepValue;

                countryPath.Opacity = 1;
                countryPath.Fill = brush;
                pathInfo.Fill = brush;
                countryPath.Stroke = MapBorderBrush;
                countryPath.StrokeThickness = MapBorderSize;

                // The tooltip for grouped maps also shows the sum of the numeric values in the
                // region's group.
                InitToolTip(countryPath);

                if (animation != null)
                {
                    animation.Paths.Push(countryPath);
                }
                else
                {
                    drawCanvas.Children.Insert(index, countryPath);
                    index++;
                }

                // Draw text
                if (map.ShowValue || map.DisplayNameType != StiDisplayNameType.None)
                {
                    // Label handling is the same as in the other Render* methods, including the
                    // ISO skip-flag fallback for short names.
                    StiMapSvg path = svgContainer.HashPaths[key];
                    bool skipText = false;
                    if (map.DisplayNameType == StiDisplayNameType.Short)
                        skipText = path.SkipTextIso == null ? path.SkipText : (bool)path.SkipTextIso;
                    else
                        skipText = path.SkipText;

                    if (!skipText)
                    {
                        string pathText = GetPathText(path, key);
                        if (!string.IsNullOrEmpty(pathText))
                        {
                            global::Avalonia.Rect rect = GetPathRect(path);
                            TextBlock txt1 = new TextBlock()
                            {
                                IsHitTestVisible = false,
                                Text = pathText,
                                FontFamily = font,
                                FontSize = 11 * textScale * StiAvaloniaScale.Factor,
                                Foreground = brushLight
                            };
                            TextBlock txt2 = new TextBlock()
                            {
                                IsHitTestVisible = false,
                                Text = pathText,
                                FontFamily = font,
                                FontSize = 11 * textScale * StiAvaloniaScale.Factor,
                                Foreground = brushDark
                            };

                            if (path.SetMaxWidth)
                            {
                                txt1.MaxWidth = rect.Width;
                                txt2.MaxWidth = rect.Width;
                                txt1.TextWrapping = TextWrapping.Wrap;
                                txt2.TextWrapping = TextWrapping.Wrap;
                            }

                            // Label size comes from measuring the light copy within the region
                            // rectangle.
                            txt1.Measure(new global::Avalonia.Size(rect.Width, rect.Height));
                            txt1.InvalidateArrange();
                            global::Avalonia.Size size = new global::Avalonia.Size(txt1.DesiredSize.Width, txt1.DesiredSize.Height);

                            double x = 0;
                            double y = 0;
                            switch (GetPathHorAlignment(path))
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

                            switch (GetPathVertAlignment(path))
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

                            txt1.RenderTransform = new TranslateTransform(x + 1, y + 1);
                            txt2.RenderTransform = new TranslateTransform(x, y);

                            if (animation != null)
                            {
                                pathInfo.LabelLight = txt1;
                                pathInfo.LabelDark = txt2;
                            }
                            else
                            {
                                drawCanvas.Children.Add(txt1);
                                drawCanvas.Children.Add(txt2);
                            }
                        }
                    }
                }
            }

            // The animation starts only on the painter's first render.
            if (!isRendered)
            {
                isRendered = true;
                animation?.Start();
            }
        }

        /// <summary>
        /// Same per-region pipeline as the other Render* methods, with brushes from
        /// heatmapWithGroupInfo, which shades each region's group color by the value's position
        /// within that group's range.
        /// </summary>
        private void RenderHeatmapWithGroup()
        {
            var animation = new StiStateAnimation(this.drawCanvas);

            // Settings text scale
            double textScale = 1;
            if (svgContainer.TextScale != null)
                textScale = (double)svgContainer.TextScale;

            FontFamily font = new FontFamily("Calibri");
            SolidColorBrush brushDark = new SolidColorBrush(Color.FromRgb(37, 37, 37));
            SolidColorBrush brushLight = new SolidColorBrush(Color.FromRgb(251, 251, 251));
            int index = 0;

            foreach (var key in hashVisual.Keys)
            {
                Path countryPath = hashVisual[key];
                PathInfo pathInfo = (PathInfo)countryPath.Tag;
                StiMapData data = mapData.FirstOrDefault(x => x.Key == key);
                IBrush brush = GetGeomBrush(data);
                individualStep += individualStepValue;

                countryPath.Fill = brush;
                pathInfo.Fill = brush;

                countryPath.Stroke = MapBorderBrush;
                countryPath.StrokeThickness = MapBorderSize;

                // The tooltip is created after PathInfo.Fill is set, so its swatch matches the
                // group-shaded fill.
                InitToolTip(countryPath);

                if (animation != null)
                {
                    animation.Paths.Push(countryPath);
                }
                else
                {
                    drawCanvas.Children.Insert(index, countryPath);
                    index++;
                }

                // Draw text
                if (map.ShowValue || map.DisplayNameType != StiDisplayNameType.None)
                {
                    // Labels follow the same rules as in RenderIndividual.
                    StiMapSvg path = svgContainer.HashPaths[key];
                    bool skipText = false;
                    if (map.DisplayNameType == StiDisplayNameType.Short)
                        skipText = path.SkipTextIso == null ? path.SkipText : (bool)path.SkipTextIso;
                    else
                        skipText = path.SkipText;

                    if (!skipText)
                    {
                        string pathText = GetPathText(path, key);
                        if (!string.IsNullOrEmpty(pathText))
                        {
                            global::Avalonia.Rect rect = GetPathRect(path);
                            TextBlock txt1 = new TextBlock()
                            {
                                IsHitTestVisible = false,
                                Text = pathText,
                                FontFamily = font,
                                FontSize = 11 * textScale * StiAvaloniaScale.Factor,
                                Foreground = brushLight
                            };
                            TextBlock txt2 = new TextBlock()
                            {
                                IsHitTestVisible = false,
                                Text = pathText,
                                FontFamily = font,
                                FontSize = 11 * textScale * StiAvaloniaScale.Factor,
                                Foreground = brushDark
                            };

                            if (path.SetMaxWidth)
                            {
                                txt1.MaxWidth = rect.Width;
                                txt2.MaxWidth = rect.Width;
                                txt1.TextWrapping = TextWrapping.Wrap;
                                txt2.TextWrapping = TextWrapping.Wrap;
                            }

                            // Placement uses the measured size of the light copy for both copies.
                            txt1.Measure(new global::Avalonia.Size(rect.Width, rect.Height));
                            txt1.InvalidateArrange();
                            global::Avalonia.Size size = new global::Avalonia.Size(txt1.DesiredSize.Width, txt1.DesiredSize.Height);

                            double x = 0;
                            double y = 0;
                            switch (GetPathHorAlignment(path))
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

                            switch (GetPathVertAlignment(path))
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

                            txt1.RenderTransform = new TranslateTransform(x + 1, y + 1);
                            txt2.RenderTransform = new TranslateTransform(x, y);

                            if (animation != null)
                            {
                                pathInfo.LabelLight = txt1;
                                pathInfo.LabelDark = txt2;
                            }
                            else
                            {
                                drawCanvas.Children.Add(txt1);
                                drawCanvas.Children.Add(txt2);
                            }
                        }
                    }
                }
            }

            // The reveal is triggered once per painter, on the first render.
            if (!isRendered)
            {
                isRendered = true;
                animation?.Start();
            }
        }

        /// <summary>
        /// Builds the label text: the entry name (or the region's English name when no entry
        /// exists) for Full, the prepared ISO code for Short, and nothing for other name types.
        /// When values are shown, the value is appended on a new line, or used alone when there is
        /// no name. A zero value with ShowZeros off yields the name part only, which may be null.
        /// </summary>
        private string GetPathText(StiMapSvg path, string key)
        {
            string txt = null;
            StiMapData data = mapData.FirstOrDefault(x => x.Key == key);
            switch (map.DisplayNameType)
            {
                case StiDisplayNameType.Full:
                    txt = data != null ? data.Name : path.EnglishName;
                    break;

                case StiDisplayNameType.Short:
                    txt = StiMapHelper.PrepareIsoCode(path.ISOCode);
                    break;
            }

            if (map.ShowValue && data != null && data.Value != null)
            {
                string value = null;
                // With ShortValue, numeric values go through the abbreviation formatter; a value
                // that does not parse skips this branch and is shown verbatim below.
                if (map.ShortValue && double.TryParse(data.Value, out var val))
                {
                    if (val == 0 && !map.ShowZeros)
                    {
                        return txt;
                    }

                    value = StiAbbreviationNumberFormatHelper.Format(val, null);
                }

                if (value == null)
                {
                    // This zero check covers the case where ShortValue is off, so zeros are hidden
                    // whenever ShowZeros is off.
                    if (double.TryParse(data.Value, out var val2) && (val2 == 0 && !map.ShowZeros))
                    {
                        return txt;
                    }

                    value = data.Value;
                }

                if (txt == null)
                {
                    txt = value;
                }
                else
                {
                    txt += Environment.NewLine;
                    txt += value;
                }
            }

            return txt;
        }

        /// <summary>
        /// Full and other name types use the region's main rectangle; Short names prefer the ISO
        /// rectangle when it is not empty and fall back to the main one otherwise.
        /// </summary>
        private global::Avalonia.Rect GetPathRect(StiMapSvg path)
        {
            if (map.DisplayNameType != StiDisplayNameType.Short)
            {
                return path.Rect.ToRect();
            }

            if (!path.RectIso.IsEmpty)
            {
                return path.RectIso.ToRect();
            }

            return path.Rect.ToRect();          
        }

        /// <summary>
        /// Maps the region's horizontal alignment, ISO-specific for short names when set, to an
        /// Avalonia text alignment, with Width and any other value mapping to Left.
        /// </summary>
        private global::Avalonia.Media.TextAlignment GetTextAlignment(StiMapSvg path)
        {
            var horAlignment = map.DisplayNameType == StiDisplayNameType.Short ?
              path.HorAlignmentIso == null ? path.HorAlignment : (StiTextHorAlignment)path.HorAlignmentIso:
              path.HorAlignment;

            switch (horAlignment)
            {
                case StiTextHorAlignment.Left:
                    return global::Avalonia.Media.TextAlignment.Left;

                case StiTextHorAlignment.Center:
                    return global::Avalonia.Media.TextAlignment.Center;

                case StiTextHorAlignment.Right:
                    return global::Avalonia.Media.TextAlignment.Right;

                default:
                    return global::Avalonia.Media.TextAlignment.Left;
            }
        }

        /// <summary>
        /// For short names the ISO alignment overrides the general one when the resource provides
        /// it; label placement in the Render* methods depends on this.
        /// </summary>
        private StiTextHorAlignment GetPathHorAlignment(StiMapSvg path)
        {
            if (map.DisplayNameType == StiDisplayNameType.Short)
            {
                return path.HorAlignmentIso == null ? path.HorAlignment : (StiTextHorAlignment)path.HorAlignmentIso;
            }

            return path.HorAlignment;
        }

        /// <summary>
        /// Vertical counterpart of GetPathHorAlignment, with the same ISO override for short names.
        /// </summary>
        private StiVertAlignment GetPathVertAlignment(StiMapSvg path)
        {
            if (map.DisplayNameType == StiDisplayNameType.Short)
            {
                return path.VertAlignmentIso == null ? path.VertAlignment : (StiVertAlignment)path.VertAlignmentIso;
            }

            return path.VertAlignment;
        }

        /// <summary>
        /// Recolors individual-mode regions with each entry's hex color or the default brush and
        /// keeps PathInfo.Fill in step so hover restores the new color; opacity is reset to 1,
        /// which also clears any selection dimming.
        /// </summary>
        private void UpdateNone()
        {
            foreach (var key in hashVisual.Keys)
            {
                var countryPath = hashVisual[key];
                var mapData = this.mapData.FirstOrDefault(x => x.Key == key);
                var brush = GetNoneBrush(mapData);
                countryPath.Opacity = 1;
                countryPath.Fill = brush;

                PathInfo pathInfo = (PathInfo)countryPath.Tag;
                pathInfo.Fill = brush;
            }
        }

        /// <summary>
        /// Reassigns group fills from the current style palette first, then recolors each region
        /// with GetGroupedBrush, where an explicit entry color overrides the group fill.
        /// </summary>
        private void UpdateGrouped()
        {
            FillGroupColors();

            foreach (var key in hashVisual.Keys)
            {
                StiMapData data = mapData.FirstOrDefault(x => x.Key == key);
                Path countryPath = hashVisual[key];
                IBrush groupedBrush = GetGroupedBrush(data);

                countryPath.Opacity = 1;
                countryPath.Fill = groupedBrush;
                PathInfo pathInfo = (PathInfo)countryPath.Tag;
                pathInfo.Fill = groupedBrush;
            }
        }

        /// <summary>
        /// Rebuilds the per-group heatmap data from the current entries only when the map type
        /// matches; for other types the previous object, if any, is kept.
        /// </summary>
        public void UpdateHeatmapWithGroup()
        {
            if (map.MapType == StiMapType.HeatmapWithGroup)
                heatmapWithGroupInfo = new HeatmapWithGroupInfo(this, map, mapData);
        }

        /// <summary>
        /// Builds a fresh HeatmapInfo from the current entries so the range reflects edited values;
        /// the heatmapInfo field used at Render is left unchanged.
        /// </summary>
        private void UpdateHeatmap()
        {
            HeatmapInfo info = new HeatmapInfo(this, map, mapData);
            foreach (var key in hashVisual.Keys)
            {
                Path countryPath = hashVisual[key];
                StiMapData data = mapData.FirstOrDefault(x => x.Key == key);
                IBrush brush = info.GetBrush(data);

                countryPath.Opacity = 1;
                countryPath.Fill = brush;
                PathInfo pathInfo = (PathInfo)countryPath.Tag;
                pathInfo.Fill = brush;
            }
        }

        /// <summary>
        /// Builds the hover tooltip for a region from its entry: a swatch filled with PathInfo.Fill
        /// and the name, or the key when the name is empty; then an optional value line; and for
        /// grouped types a group total. Regions without an entry get no tooltip.
        /// </summary>
        private void InitToolTip(Path countryPath)
        {
            PathInfo info = (PathInfo)countryPath.Tag;            
            StiMapData data = mapData.FirstOrDefault(x => x.Key == info.Key);
            if (data == null)
                return;

            string pathText = string.IsNullOrEmpty(data.Name) ? data.Key : data.Name;
            var rect = new global::Avalonia.Controls.Shapes.Ellipse()
            {
                Width = 16,
                Height = 16,
                Margin = new Thickness(4),
                VerticalAlignment = VerticalAlignment.Center,
                Fill = info.Fill,
            };
            TextBlock enKeyText = new TextBlock()
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(4),
                Text = pathText,
            };
            StackPanel keyText = new StackPanel
            {
                Orientation = Orientation.Horizontal
            };
            keyText.Children.Add(rect);
            keyText.Children.Add(enKeyText);

            var panel = new StackPanel()
            {
                IsHitTestVisible = false
            };
            panel.Children.Add(keyText);
            // The value line uses the abbreviation formatter only when ShortValue is on and the
            // value parses, and otherwise shows the raw string; its label comes from localization
            // with colons removed.
            if (map.ShowValue && !string.IsNullOrEmpty(data.Value))
            {
                string value = null;
                if (map.ShortValue && double.TryParse(data.Value, out var val))
                {
                    value = StiAbbreviationNumberFormatHelper.Format(val, null);
                }

                if (value == null)
                {
                    value = data.Value;
                }

                TextBlock dataText = new TextBlock()
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(34, 4, 8, 4),
                    Text = string.Format("{0} = {1}", StiLocalization.Get("FormFormatEditor", "BooleanValue").Replace(":", string.Empty), value),
                };
                panel.Children.Add(dataText);
            }

            // The total sums every parsable value among entries with the same group; group values
            // "10", "abc" and "5" give 15. A null group sums the entries whose group is also null.
            if (map.MapType == StiMapType.Group || map.MapType == StiMapType.HeatmapWithGroup)
            {
                IEnumerable<StiMapData> groupData = mapData.Where(x => x.Group == data.Group && x.Value != null);
                double total = 0;
                foreach (var item in groupData)
                {
                    if (double.TryParse(item.Value, out var dValue))
                        total += dValue;
                }

                TextBlock dataText = new TextBlock()
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(34, 4, 8, 4),
                    Text = string.Format("{0} = {1}", StiLocalization.Get("PropertyMain", "Total"), total)
                };
                panel.Children.Add(dataText);
            }

            // The tooltip captures the fill at build time, so later recoloring through Update*
            // does not change its swatch.
            ToolTip.SetTip(countryPath, panel);
        }

        /// <summary>
        /// Subscribed to every entry's ValuesChanged; each change triggers a recolor for the
        /// current map type, without rebuilding paths.
        /// </summary>
        private void OnValuesChanged(object sender, EventArgs e)
        {
            Update();
        }

        #region Mouse

        /// <summary>
        /// Shows a darkened copy of the resting fill while the pointer is over the region. The cast
        /// requires PathInfo.Fill to be a SolidColorBrush and throws otherwise. The resting fill
        /// stays in PathInfo so the exit handler can restore it.
        /// </summary>
        private void CountryPath_PointerEntered(object sender, global::Avalonia.Input.PointerEventArgs e)
        {
            var shape = (global::Avalonia.Controls.Shapes.Path)sender;
            var info = (PathInfo)shape.Tag;
            var fill = (SolidColorBrush)info.Fill;

            shape.Fill = new SolidColorBrush(StiColorHelper.Dark(fill.Color, 50));
        }

        /// <summary>
        /// Restores the resting fill saved in PathInfo, which the Update* methods keep current.
        /// </summary>
        private void CountryPath_PointerExited(object sender, global::Avalonia.Input.PointerEventArgs e)
        {
            var path = sender as global::Avalonia.Controls.Shapes.Path;
            if (path != null)
            {
                var info = (PathInfo)path.Tag;
                path.Fill = info.Fill;
            }
        }

        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Resolves the map style, loads the SVG resource, builds the visual tree and loads the
        /// initial data; when no resource loads, it returns before creating canvases or data, and
        /// Render later returns immediately.
        /// </summary>
        public StiAvaloniaAnimationMapPainter(StiMapVisual mapVisual, StiMap map, bool allowSelection = false)
        {
            this.mapVisual = mapVisual;
            this.map = map;

            // A style named on the component and found in the report's styles wins; otherwise, or
            // when the named style is not a map style, the built-in style selected by MapStyle is
            // used.
            if (!string.IsNullOrEmpty(this.map.ComponentStyle))
                mapStyle = this.map.Report.Styles[this.map.ComponentStyle] as StiMapStyle;

            if (mapStyle == null)
                mapStyle = StiMap.GetMapStyle(this.map.MapStyle);

            svgContainer = StiMapLoader.LoadResource(map.Report, map.MapIdent, map.Language);
            if (svgContainer == null)
                return;

            // Ordering matters here: individualStep is assigned from individualStepValue before
            // that field receives 0.5 divided by the region count, so it takes the field's prior
            // value.
            individualStep = individualStepValue;
            individualStepValue = 0.5f / svgContainer.HashPaths.Count;
            hashVisual = new Dictionary<string, Path>();

            // The draw canvas starts at the visual's size; Render later resizes it to the SVG size
            // and may scale it.
            drawCanvas = new Canvas
            {
                ClipToBounds = true,
                Width = mapVisual.Width,
                Height = mapVisual.Height
            };

            drawCanvasBorder = new Canvas
            {
                Width = mapVisual.Width,
                Height = mapVisual.Height
            };

            // Both canvases share the grid's single cell, so the border canvas lies over the draw
            // canvas.
            grid = new Grid
            {
                Width = mapVisual.Width,
                Height = mapVisual.Height
            };
            grid.Children.Add(drawCanvas);
            grid.Children.Add(drawCanvasBorder);

            // The scroll viewer is the only child this class adds to the map visual; its scroll
            // bars are configured in Render.
            scrollViewer = new ScrollViewer
            {
                Width = mapVisual.Width,
                Height = mapVisual.Height,
                Content = grid
            };
            mapVisual.Children.Add(scrollViewer);

            // Data loading comes last because InitData needs map data, not the visuals.
            InitData();
        }
        #endregion

        #region Classes
        /// <summary>
        /// Per-path state kept in the shape's Tag: the region key, the resting fill restored after
        /// hover, and the two label copies added by the animation.
        /// </summary>
        private class PathInfo
        {
            public string Key { get; set; }
            public IBrush Fill { get; set; }
            public TextBlock LabelLight { get; set; }
            public TextBlock LabelDark { get; set; }
        }

        /// <summary>
        /// Reveals queued paths in batches of up to ten per timer tick, popping them from a stack,
        /// inserting each path below all labels and appending its label copies on top.
        /// </summary>
        private class StiStateAnimation
        {
            private Canvas canvas;
            /// <summary>
            /// LIFO: paths come out in reverse order of pushing, so the region enumerated last
            /// appears first.
            /// </summary>
            private Stack<Path> paths = new Stack<Path>();
            private DispatcherTimer timer;
            /// <summary>
            /// Next insertion position among the canvas children; it counts inserted paths, so
            /// paths stay ahead of every appended label in z-order.
            /// </summary>
            private int insertIndex;

            #region Properties
            public Stack<Path> Paths
            {
                get
                {
                    return paths;
                }
            }
            #endregion

            #region Constructors
            public StiStateAnimation(Canvas canvas)
            {
                this.canvas = canvas;
            }
            #endregion

            #region Methods
            /// <summary>
            /// Inserts up to ten paths, then reschedules itself if any remain. With 25 queued
            /// paths, the calls insert 10, 10 and 5, and each wait equals 10 ms per path inserted
            /// in that round, so 100 ms after a full batch. Popping from an empty stack throws, so
            /// Start expects at least one queued path.
            /// </summary>
            public void Start()
            {
                int ms = 0;
                for (int index = 0; index < 10; index++)
                {
                    Path path = Paths.Pop();
                    PathInfo info = (PathInfo)path.Tag;

                    canvas.Children.Insert(insertIndex, path);
                    insertIndex++;

                    // Labels are appended after their path, so they end up above all paths, with
                    // the light copy under the dark one.
                    if (info.LabelLight != null)
                    {
                        canvas.Children.Add(info.LabelLight);
                        canvas.Children.Add(info.LabelDark);
                    }

                    ms += 10;
                    if (Paths.Count == 0)
                        break;
                }

                if (Paths.Count > 0)
                {
                    // The timer is created once and reused; its Tick handler calls Start again.
                    if (timer == null)
                    {
                        timer = new DispatcherTimer();
                        timer.Tick += OnTick;
                    }

                    timer.Interval = TimeSpan.FromMilliseconds(ms);
                    timer.Start();
                }
            }
            #endregion

            #region Event handlers
            /// <summary>
            /// Stops the timer before continuing, so each tick handles one batch and Start decides
            /// whether another tick is needed.
            /// </summary>
            private void OnTick(object sender, EventArgs e)
            {
                timer.Stop();
                Start();
            }
            #endregion
        }

        /// <summary>
        /// Range and fill of one group; bounds default to 0 and are nullable because
        /// UpdateGroupedData stores groups whose value did not parse.
        /// </summary>
        private class StiMapGroup
        {
            public IBrush Fill { get; set; }
            public double? MinValue { get; set; } = 0;
            public double? MaxValue { get; set; } = 0;
        }

        /// <summary>
        /// Expands the map's style colors into a palette of any requested length for group fills.
        /// </summary>
        private class StiStyleColorsContainer
        {
            private List<global::Avalonia.Media.Color> stackColors = new List<global::Avalonia.Media.Color>();

            public SolidColorBrush GetColor(int index, int count)
            {
                // Builds the whole palette of count colors and returns the one at index; index
                // must be below count.
                return new SolidColorBrush(GetColors(count)[index]);
            }

            /// <summary>
            /// The first pass through the style colors uses them as they are; after wrapping, every
            /// channel including alpha is raised by 50 and capped at 255. With three style colors
            /// and five groups, groups 0 to 2 get the colors as they are, and groups 3 and 4 get
            /// lightened copies of colors 0 and 1.
            /// </summary>
            private global::Avalonia.Media.Color[] GetColors(int seriesCount)
            {
                global::Avalonia.Media.Color[] colors = new global::Avalonia.Media.Color[seriesCount];
                int index = 0;
                int delta = 0;

                for (int i = 0; i < seriesCount; i++)
                {
                    // With no style colors, every entry gets the fixed fallback color from this
                    // line.
                    if (this.stackColors.Count == 0 || this.stackColors.Count < index)
                    {
                        colors[i] = global::Avalonia.Media.Color.FromArgb(255, 112, 173, 71);
                    }
                    else if (delta != 0)
                    {
                        var argbColor = this.stackColors[index];

                        byte a = (byte)Math.Min(argbColor.A + delta, 255);
                        byte r = (byte)Math.Min(argbColor.R + delta, 255);
                        byte g = (byte)Math.Min(argbColor.G + delta, 255);
                        byte b = (byte)Math.Min(argbColor.B + delta, 255);

                        colors[i] = global::Avalonia.Media.Color.FromArgb(a, r, g, b);
                    }
                    else
                    {
                        colors[i] = this.stackColors[index];
                    }

                    index++;

                    // Wrapping sets delta once, so third and later passes reuse the same +50 shift
                    // rather than adding more.
                    if (index == this.stackColors.Count)
                    {
                        index = 0;
                        delta = 50;
                    }
                }

                return colors;
            }

            /// <summary>
            /// Reloads the style colors from the map on each call, converted to Avalonia colors.
            /// </summary>
            public void Init(StiMap map)
            {
                this.stackColors.Clear();

                foreach (var color in map.GetCurrentStyleColors())
                    this.stackColors.Add(color.ToColor());
            }
        }

        /// <summary>
        /// Heatmap coloring over one global value range: zero values take the zero color, and the
        /// others shift the style color in lightness or darkness by their distance from the
        /// maximum.
        /// </summary>
        private class HeatmapInfo
        {
            private StiAvaloniaAnimationMapPainter painter;
            private double min;
            private double max;
            private System.Drawing.Color color;
            private System.Drawing.Color zeroColor;
            private StiHeatmapFillMode mode;

            public HeatmapInfo(StiAvaloniaAnimationMapPainter painter, StiMap map, List<StiMapData> mapData)
            {
                this.painter = painter;
                bool flag = true;
                // The first numeric value sets both bounds and later values extend one side each;
                // non-numeric values are skipped. With no numeric value at all, min and max stay
                // 0.
                foreach (StiMapData data in mapData)
                {
                    double result;
                    if (data.Value != null && double.TryParse(data.Value, out result))
                    {
                        if (flag)
                        {
                            flag = false;
                            min = result;
                            max = result;
                        }
                        else if (result < min)
                        {
                            min = result;
                        }
                        else if (result > max)
                        {
                            max = result;
                        }
                    }
                }

                StiMapStyle style = StiMap.GetMapStyle(map);
                color = style.Heatmap.Color;
                zeroColor = style.Heatmap.ZeroColor;
                mode = style.Heatmap.Mode;
            }

            /// <summary>
            /// Missing or non-numeric values get the painter's default brush, and zero gets the
            /// zero color or, when that is transparent, the default brush. Equal bounds give the
            /// plain style color. Otherwise the shift is 0.85 times the distance below max over the
            /// range: with min 10, max 110 and value 60, percent is 0.85*50/100 = 0.425, and max
            /// itself gets 0.
            /// </summary>
            public IBrush GetBrush(StiMapData data)
            {
                double value;
                if (data == null || data.Value == null || !double.TryParse(data.Value, out value))
                {
                    return painter.defaultBrush;
                }

                if (value == 0)
                {
                    return zeroColor == System.Drawing.Color.Transparent ? painter.defaultBrush : StiColorHelper.ToBrush(zeroColor);
                }

                if (min == max)
                {
                    return StiColorHelper.ToBrush(color);
                }

                float percent = (float)(0.85 * (max - value) / (max - min));
                return StiColorHelper.ToBrush(mode == StiHeatmapFillMode.Lightness ? StiColorUtils.ChangeLightness(color, percent) : StiColorUtils.ChangeDarkness(color, percent));
            }
        }

        /// <summary>
        /// Per-group heatmap: each group gets a base color from the style's list and its own value
        /// range, and regions are shaded by their position within their group's range.
        /// </summary>
        public class HeatmapWithGroupInfo
        {
            private StiAvaloniaAnimationMapPainter painter;
            private IBrush zeroColor;
            private StiHeatmapFillMode mode;
            private Dictionary<string, double[]> hash = new Dictionary<string, double[]>();
            private Dictionary<string, System.Drawing.Color> hashColors = new Dictionary<string, System.Drawing.Color>();

            public HeatmapWithGroupInfo(StiAvaloniaAnimationMapPainter painter, StiMap map, List<StiMapData> mapData)
            {
                this.painter = painter;

                StiMapStyle style = StiMap.GetMapStyle(map);

                zeroColor = StiColorHelper.ToBrush(style.HeatmapWithGroup.ZeroColor);
                mode = style.HeatmapWithGroup.Mode;

                // Colors are handed out round-robin in the order groups first appear with a
                // numeric value; with three style colors, groups A, B, C and D get colors 0, 1, 2
                // and 0.
                int currentIndex = 0;
                System.Drawing.Color[] colors = style.HeatmapWithGroup.Colors;

                foreach (StiMapData data in mapData)
                {
                    string group = data.Group;

                    double value;
                    if (group != null && data.Value != null && double.TryParse(data.Value, out value))
                    {
                        if (!hash.ContainsKey(group))
                        {
                            double[] bounds = new double[] { value, value };
                            hash.Add(group, bounds);
                        }
                        else
                        {
                            // The bounds array is stored by reference in hash, so updating it here
                            // updates the stored range.
                            double[] bounds = hash[group];
                            if (value < bounds[0])
                                bounds[0] = value;
                            else if (value > bounds[1])
                                bounds[1] = value;
                        }

                        if (!hashColors.ContainsKey(group))
                        {
                            System.Drawing.Color color = colors[currentIndex];
                            currentIndex++;
                            if (currentIndex >= colors.Length)
                                currentIndex = 0;
                            hashColors.Add(group, color);
                        }
                    }
                }
            }

            /// <summary>
            /// A null group returns null, so callers must check the group first, as GetGeomBrush
            /// does. Unknown groups and non-numeric values get the default brush, and zero gets the
            /// zero color. Equal bounds give the plain group color; otherwise, with bounds 0 to 100
            /// and value 25, the shift is 0.85*75/100 = 0.6375.
            /// </summary>
            public IBrush GetBrush(StiMapData data)
            {
                if (data.Group == null)
                    return null;

                if (!hash.ContainsKey(data.Group))
                    return painter.DefaultBrush;

                double value;
                if (data.Value == null || !double.TryParse(data.Value, out value))
                    return painter.DefaultBrush;

                if (value == 0)
                    return zeroColor;

                System.Drawing.Color color = hashColors[data.Group];
                double[] bounds = hash[data.Group];
                if (bounds[0] == bounds[1])
                {
                    return StiColorHelper.ToBrush(color);
                }

                return StiColorHelper.ToBrush(mode == StiHeatmapFillMode.Lightness ? StiColorUtils.ChangeLightness(color, (float)(0.85f * (bounds[1] - value) / (bounds[1] - bounds[0]))) : StiColorUtils.ChangeDarkness(color, (float)(0.85f * (bounds[1] - value) / (bounds[1] - bounds[0]))));
            }
        }

        /// <summary>
        /// Hands out the colors from StiMapHelper.GetColors in order, wrapping to the start after
        /// the last, for individual ColorEach regions that lack their own color.
        /// </summary>
        private class NoneInfo
        {
            private System.Drawing.Color[] colors;
            private int index;

            public NoneInfo()
            {
                this.colors = StiMapHelper.GetColors();
            }

            /// <summary>
            /// The index persists between calls, so the color a region gets depends on how many
            /// regions asked before it since this instance was created.
            /// </summary>
            public IBrush GetBrush()
            {
                var brush = StiColorHelper.ToBrush(colors[index]);

                index++;
                if (index >= colors.Length)
                    index = 0;
                return brush;
            }
        }
        #endregion
    }
}
