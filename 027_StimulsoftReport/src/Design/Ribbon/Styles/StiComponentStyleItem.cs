/*
 * Builds the preview pictures for the ribbon's style gallery. Each item holds one style in
 * SelectedStyle, and InitImage renders a sample of that style into Bitmap, which the buttons made
 * by CreateButton then show. InitImage picks a sample kind from the runtime type of the style and
 * the page flags, and InitImageSample draws it. Charts and gauges are drawn by styling a real
 * component; the other kinds use the style's own DrawStyleForGallery. Most samples then get a name
 * label in the lower right corner. The chart, default gauge and cross-tab samples live in static
 * fields shared by every item and sit on one shared StiReport page, so items rendered one after
 * another reuse and restyle the same objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Helpers;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Design.Styles;

namespace Stimulsoft.Report.Design.Ribbon.Styles
{
    /// <summary>
    /// One gallery entry holds the style to preview, the layout flags and the rendered Bitmap.
    /// Instances share the static sample components below, so rendering one item restyles the
    /// chart, gauge or cross-tab another item used before. Each item keeps its own result only in
    /// its Bitmap.
    /// </summary>
    internal sealed class StiComponentStyleItem : IDisposable
    {
        /// <summary>
        /// Host report for every shared sample component. Whichever of GetChart, GetGauge or
        /// GetCrossTabStyles runs first creates it, and its first page receives those components.
        /// The chart and gauge lookups replace its style collection with the current item's Report
        /// styles on each call.
        /// </summary>
        private static StiReport globalReport;
        /// <summary>
        /// Chart reused for every chart preview. It is public and static, so setting it to null
        /// makes GetChart build a fresh chart and add it on its next call.
        /// </summary>
        public static StiChart GlobalChart;
        /// <summary>
        /// Radial gauge that GetGauge builds once and returns whenever GaugeType is null.
        /// </summary>
        private static StiGauge globalDefaultGauge;
        /// <summary>
        /// Cross-tab that GetCrossTabStyles adds to the shared report once and returns on every
        /// later call.
        /// </summary>
        private static StiCrossTab globalCrossTab;

        /// <summary>
        /// Layout mode passed to DrawStyleForGallery when a dashboard progress sample is drawn.
        /// </summary>
        public StiProgressElementMode ProgressMode { get; set; } = StiProgressElementMode.Circle;

        /// <summary>
        /// Map identifier handed to StiMapHelper.GetMapSample together with Report when a map style
        /// is previewed.
        /// </summary>
        public string MapIdent { get; set; } = "USA";

        /// <summary>
        /// Icon set passed to the indicator gallery drawing, for both element styles and wrapped
        /// report indicator styles.
        /// </summary>
        public StiFontIcons IndicatorFontIcons { get; set; } = StiFontIcons.Rating4;

        /// <summary>
        /// Only records the page flags; IsDashboardPage and IsScreenPage describe how they change
        /// the sample kind and the labels.
        /// </summary>
        public StiComponentStyleItem(bool isDashboardPage = false, bool isScreenPage = false)
        {
            this.IsDashboardPage = isDashboardPage;
            this.IsScreenPage = isScreenPage;
        }

        /// <summary>
        /// Disposes the rendered bitmap, drops it and forgets the report. The shared static sample
        /// components are left in place for other items. A second call finds Bitmap null and only
        /// clears Report again.
        /// </summary>
        public void Dispose()
        {
            if (Bitmap != null)
            {
                Bitmap.Dispose();
                Bitmap = null;
            }
            Report = null;
        }

        public StiBaseStyle Style { get; set; }

        public bool IsNoItem { get; set; }

        /// <summary>
        /// Forwarded to StiGaugeV2InitHelper.Init when a specific GaugeType is requested. The
        /// shared default gauge is built without it.
        /// </summary>
        public bool AddGaugeRange { get; set; }

        /// <summary>
        /// Copied, together with Height, onto each button made by CreateButton.
        /// </summary>
        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// Each InitImageSample branch assigns a new image here. Dispose is what releases the
        /// current one.
        /// </summary>
        public Image Bitmap { get; set; }

        /// <summary>
        /// Together with IsScreenPage, makes labels come from DashboardName and hides the labels on
        /// report table and cross-tab samples. On its own it also routes report progress, table,
        /// cards and cross-tab styles to the dashboard sample kinds in InitImage.
        /// </summary>
        public bool IsDashboardPage { get; set; }

        public bool IsScreenPage { get; set; }

        public bool IsMouseOver { get; set; }

        public bool IsSelected { get; set; }

        public StiReport Report { get; set; }

        /// <summary>
        /// When set, GetGauge builds a new gauge of that type on each call instead of returning the
        /// shared default gauge.
        /// </summary>
        public StiGaugeType? GaugeType { get; set; } = null;

        /// <summary>
        /// Marks the entry that stands for automatic styling. Its popup button calls the auto-style
        /// handler, and every sample kind that draws a label shows the localized text found under
        /// StiGaugeCalculationModeAuto instead of the style name.
        /// </summary>
        public bool IsDashboardAutoStyle { get; set; }

        /// <summary>
        /// Style actually rendered by InitImage. Its runtime type picks the sample kind, and a null
        /// value leaves Bitmap untouched.
        /// </summary>
        public StiBaseStyle SelectedStyle { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Gallery button for the styles popup, with selection enabled. A click goes to
        /// OnDashboardAutoStyleClick for the auto-style entry and to OnStyleClick for every other
        /// entry.
        /// </summary>
        public StiComponentStyleButton CreateButton(StiRibbonStylesPopup popup)
        {
            var button = new StiComponentStyleButton(this, true)
            {
                Width = Width,
                Height = Height
            };

            if (IsDashboardAutoStyle)
            {
                button.ButtonClick += popup.OnDashboardAutoStyleClick;
            }
            else
            {
                button.ButtonClick += popup.OnStyleClick;
            }

            return button;
        }

        /// <summary>
        /// Same as the popup overload, but the caller supplies the click handler and may turn
        /// selection off.
        /// </summary>
        public StiComponentStyleButton CreateButton(EventHandler method, bool allowSelection = true)
        {
            var button = new StiComponentStyleButton(this, allowSelection)
            {
                Width = Width,
                Height = Height
            };
            button.ButtonClick += method;

            return button;
        }

        /// <summary>
        /// Replaces the chart's series with samples of the area's default series type; the type is
        /// only known at runtime, so the instances come from StiActivator. A funnel gets one
        /// series. Any other type gets a second series, and the series collection is then styled
        /// from chart.Style. Shadows are turned off on every created series.
        /// </summary>
        private static void AddDefaultSeries(StiChart chart)
        {
            chart.Series.Clear();
            var type = chart.Area.GetDefaultSeriesType();

            var series = (StiSeries)StiActivator.CreateObject(type);
            series.ShowShadow = false;
            chart.Series.Add(series);

            // For a funnel only the single series is kept and ApplyStyle is not run here.
            if (!(series is StiFunnelSeries))
            {
                series = StiActivator.CreateObject(type) as StiSeries;
                chart.Series.Add(series);
                series.ShowShadow = false;

                chart.Series.ApplyStyle(chart.Style);
            }
        }

        /// <summary>
        /// Returns the shared sample chart. It first makes the shared report's styles a copy of
        /// this item's Report styles, which stays empty when Report is null or has no styles. The
        /// chart itself is built only on the first call.
        /// </summary>
        private StiChart GetChart()
        {
            globalReport ??= new StiReport();

            // Cleared on every call so styles from an item rendered earlier do not stay in the
            // shared report.
            globalReport.Styles.Clear();

            if (Report != null && Report.Styles.Count > 0)
            {
                globalReport.Styles.AddRange(Report.Styles);
            }

            if (GlobalChart == null)
            {
                GlobalChart = new StiChart();
                // Legend and labels are hidden, axes switched off, constant lines removed and both
                // backgrounds set to empty brushes, leaving only the series to draw.
                GlobalChart.Legend.Visible = false;
                GlobalChart.SeriesLabels.Visible = false;

                // Only an axis area has an axis core to switch off; other area kinds are left as
                // they are.
                if (GlobalChart.Area is StiAxisArea axisArea)
                {
                    axisArea.AxisCore.SwitchOff();
                }

                AddDefaultSeries(GlobalChart);

                GlobalChart.ConstantLines.Clear();
                GlobalChart.Brush = new StiEmptyBrush();
                GlobalChart.Area.Brush = new StiEmptyBrush();

                // Hangs the chart on the shared report's first page. The drawing code in
                // InitImageSample later reads and resets the zoom through chart.Report.
                globalReport.Pages[0].Components.Add(GlobalChart);
            }

            return GlobalChart;
        }

        /// <summary>
        /// Returns the gauge to draw. With GaugeType set, each call creates a fresh StiGauge that
        /// StiGaugeV2InitHelper initialises for that layout with AddGaugeRange; that gauge is not
        /// added to the shared report. Otherwise it returns the shared radial default gauge,
        /// building it on the first call. In both cases the shared report's styles are first
        /// replaced with the item's Report styles.
        /// </summary>
        private StiGauge GetGauge()
        {
            globalReport ??= new StiReport();

            globalReport.Styles.Clear();

            if (Report != null && Report.Styles.Count > 0)
            {
                globalReport.Styles.AddRange(Report.Styles);
            }

            // A GaugeType outside the five listed values falls through to the shared default
            // gauge.
            if (GaugeType != null)
            {
                switch ((StiGaugeType)GaugeType)
                {
                    case StiGaugeType.Linear:
                        var gaugeLinear1 = new StiGauge();
                        StiGaugeV2InitHelper.Init(gaugeLinear1, StiGaugeType.Linear, AddGaugeRange, true);
                        return gaugeLinear1;

                    case StiGaugeType.LinearWithRange:
                        var gaugeLinear2 = new StiGauge();
                        StiGaugeV2InitHelper.Init(gaugeLinear2, StiGaugeType.LinearWithRange, AddGaugeRange, true);
                        return gaugeLinear2;

                    case StiGaugeType.Radial:
                        var gaugeRadial1 = new StiGauge();
                        StiGaugeV2InitHelper.Init(gaugeRadial1, StiGaugeType.Radial, AddGaugeRange, true);
                        return gaugeRadial1;

                    case StiGaugeType.RadialWithRing:
                        var gaugeRadial2 = new StiGauge();
                        StiGaugeV2InitHelper.Init(gaugeRadial2, StiGaugeType.RadialWithRing, AddGaugeRange, true);
                        return gaugeRadial2;

                    case StiGaugeType.RadialWithRange:
                        var gaugeRadial3 = new StiGauge();
                        StiGaugeV2InitHelper.Init(gaugeRadial3, StiGaugeType.RadialWithRange, AddGaugeRange, true);
                        return gaugeRadial3;
                }
            }

            // Default sample: one radial scale from 0 to 100 that sweeps 340 degrees from angle 0.
            // It carries major tick marks, major tick labels and a needle, all with fixed colors
            // and with sizes relative to the gauge.
            if (globalDefaultGauge == null)
            {
                globalDefaultGauge = new StiGauge();
                var scale = new Stimulsoft.Report.Gauge.StiRadialScale
                {
                    Center = new PointF(0.5f, 0.5f),
                    Radius = 0.55f,
                    EndWidth = 0.05f,
                    Maximum = 100,
                    MinorInterval = 5,
                    StartAngle = 0,
                    StartWidth = 0.05f,
                    SweepAngle = 340f,
                    BorderBrush = new StiSolidBrush(Color.FromArgb(150, 255, 255, 255)),
                    Brush = new StiSolidBrush(Color.FromArgb(50, 255, 255, 255))
                };
                // The scale joins the gauge before its items exist; the needle and the tick items
                // are put on the scale further down.
                globalDefaultGauge.Scales.Add(scale);

                var needle = new Stimulsoft.Report.Gauge.StiNeedle
                {
                    Scale = scale,
                    CapBorderWidth = 2,
                    CenterPoint = new PointF(0, 0),
                    RelativeHeight = 0.06f,
                    RelativeWidth = 0.45f,
                    StartWidth = 0.1f,
                    BorderBrush = new StiEmptyBrush(),
                    Brush = new StiSolidBrush(Color.FromArgb(255, 244, 152, 78)),
                    CapBorderBrush = new StiSolidBrush(Color.FromArgb(255, 244, 152, 78)),
                    CapBrush = new StiSolidBrush(Color.FromArgb(255, 255, 255, 255)),
                    CustomSkin = null,
                    Font = new Font("Arial", 7f),
                    TextBrush = new StiSolidBrush(Color.DimGray)
                };

                var tickMarkMajor = new Stimulsoft.Report.Gauge.StiRadialTickMarkMajor
                {
                    BorderWidth = 0,
                    OffsetAngle = -2,
                    Placement = StiPlacement.Outside,
                    RelativeHeight = 0.03f,
                    RelativeWidth = 0.06f,
                    Skin = StiTickMarkSkin.DownArrow,
                    BorderBrush = new StiSolidBrush(Color.FromArgb(255, 38, 68, 120)),
                    Brush = new StiSolidBrush(Color.FromArgb(255, 38, 68, 120)),
                    CustomSkin = null,
                    MaximumValue = null,
                    MinimumValue = null,
                    SkipIndicesObj = null,
                    SkipValuesObj = null
                };

                var tickLabelMajor = new Stimulsoft.Report.Gauge.StiRadialTickLabelMajor
                {
                    Font = new Font("Arial", 8f),
                    MaximumValue = null,
                    MinimumValue = null,
                    SkipIndicesObj = null,
                    SkipValuesObj = null,
                    TextBrush = new StiSolidBrush(Color.FromArgb(255, 51, 71, 91)),
                    TextFormat = null
                };

                scale.Items.Add(tickMarkMajor);
                scale.Items.Add(tickLabelMajor);
                scale.Items.Add(needle);

                // Only the default gauge is attached to the shared report; gauges built for a
                // GaugeType stay detached.
                globalReport.Pages[0].Components.Add(globalDefaultGauge);
            }

            return globalDefaultGauge;
        }

        /// <summary>
        /// Returns the shared cross-tab, creating it and placing it on the shared report's first
        /// page on the first call. Unlike GetChart and GetGauge, it does not copy the item's report
        /// styles.
        /// </summary>
        private static StiCrossTab GetCrossTabStyles()
        {
            globalReport ??= new StiReport();

            if (globalCrossTab == null)
            {
                globalCrossTab = new StiCrossTab();
                globalReport.Pages[0].Components.Add(globalCrossTab);
            }
            return globalCrossTab;
        }

        #region Image Sample
        /// <summary>
        /// Renders the sample for one sample kind into a new Bitmap sized from rect. Most kinds
        /// draw into rect shrunk by the margin from XXI(6) and YYI(6). Report table, cross-tab and
        /// dashboard table samples use the full rect, and maps take whatever size the map painter
        /// returns. A label, if any, then goes into a semi-transparent white box at the lower
        /// right. Several branches cast SelectedStyle directly, so its type must match itemType.
        /// </summary>
        private void InitImageSample(Rectangle rect, StiStyleItemType itemType)
        {
            switch (itemType)
            {
                #region StiStyleItemType.Chart
                case StiStyleItemType.Chart:
                    // Shared chart, already attached to the shared report and carrying this item's
                    // report styles.
                    var chart = GetChart();
                    // The unqualified StiChartStyle is wrapped in a StiCustomStyle that points at
                    // it, and the chart is bound to it by name. Any other selection is cast to the
                    // chart library's StiChartStyle and assigned directly, after the component
                    // style is cleared.
                    if (SelectedStyle is StiChartStyle chartStyle)
                    {
                        var customStyle = new StiCustomStyle(chartStyle.Name);
                        customStyle.CustomCore.ReportChartStyle = chartStyle;
                        chart.Style = customStyle;

                        chart.CustomStyleName = customStyle.CustomCore.ReportChartStyle.Name;
                        chart.Core.ApplyStyle(chart.Style);
                    }
                    else
                    {
                        ((StiComponent)chart).ComponentStyle = null;
                        chart.Style = (Stimulsoft.Report.Chart.StiChartStyle)SelectedStyle;
                        chart.Core.ApplyStyle(chart.Style);
                    }

                    // Label choice: DashboardName on dashboard or screen pages. When that is null,
                    // or off those pages, the label is the style's Name, or ServiceName when Name
                    // is empty. The auto-style entry shows the localized auto text.
                    string text = null;
                    if (IsDashboardPage || IsScreenPage)
                    {
                        text = SelectedStyle.DashboardName;
                    }

                    text ??= string.IsNullOrEmpty(SelectedStyle.Name) ? SelectedStyle.ServiceName : SelectedStyle.Name;

                    if (IsDashboardAutoStyle)
                    {
                        text = Loc.GetEnum("StiGaugeCalculationModeAuto");
                    }

                    // The drawing area is rect minus the XXI(6)/YYI(6) margin, anchored at the
                    // origin of a bitmap of the same size.
                    var rectF = new RectangleF(0, 0, rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6));
                    Bitmap = new Bitmap(rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6));

                    using (var g = Graphics.FromImage(Bitmap))
                    {
                        // Zoom is forced to 1 while the chart draws into the bitmap and is put
                        // back to the report's value right after.
                        var zoom = chart.Report.Info.Zoom;
                        chart.Report.Info.Zoom = 1;
                        chart.DrawChart(g, rectF, false, false);
                        chart.Report.Info.Zoom = zoom;

                        if (!string.IsNullOrEmpty(text))
                        {
                            using (var font = new Font("Arial", 8))
                            {
                                using (var stringFormat = new StringFormat())
                                {
                                    // The label box is the measured text plus XXI(6)/YYI(6)
                                    // padding, placed XXI(7)/YYI(7) in from the lower right
                                    // corner. If those calls return 7 and 6, a 100-wide area with
                                    // 40-wide text gives a box from x=53 to x=99, one unit inside
                                    // the edge. The text is centred in the box.
                                    var size = g.MeasureString(text, font);

                                    stringFormat.Alignment = StringAlignment.Center;
                                    stringFormat.LineAlignment = StringAlignment.Center;

                                    var textRect = new RectangleF(rectF.Right - size.Width - Base.StiScaleUI.XXI(7), rectF.Bottom - size.Height - Base.StiScaleUI.YYI(7),
                                        size.Width + Base.StiScaleUI.XXI(6), size.Height + Base.StiScaleUI.YYI(6));

                                    // White at alpha 200 lets the sample show faintly behind the
                                    // name.
                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                        g.FillRectangle(brush, textRect);

                                    // Only the chart label sets a text rendering hint; the other
                                    // labels draw with the Graphics default.
                                    g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                                    g.DrawString(text, font, Brushes.Black, textRect, stringFormat);
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region StiStyleItemType.Gauge
                case StiStyleItemType.Gauge:
                    // Either a fresh gauge of the requested type or the shared default one;
                    // GetGauge makes that choice.
                    var gauge = GetGauge();
                    // StiGaugeStyleXF is applied as is, with no custom name. StiGaugeStyle is
                    // wrapped in StiCustomGaugeStyle, and the gauge refers to it by the wrapper's
                    // name. Any other style leaves the gauge's current style in place, which for
                    // the shared default gauge is the style the previous item set.
                    if (SelectedStyle is StiGaugeStyleXF styleXF)
                    {
                        gauge.CustomStyleName = null;
                        gauge.Style = styleXF;
                        gauge.ApplyStyle(gauge.Style);
                    }
                    else if (SelectedStyle is StiGaugeStyle gaugeStyle)
                    {
                        var customGaugeStyle = new StiCustomGaugeStyle(gaugeStyle);
                        gauge.CustomStyleName = customGaugeStyle.Name;
                        gauge.Style = customGaugeStyle;
                        gauge.ApplyStyle(customGaugeStyle);
                    }

                    // Same margins and bitmap size as the chart sample.
                    var rect2 = new RectangleF(0, 0, rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6));
                    Bitmap = new Bitmap(rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6));

                    // Same label choice as the chart sample, including the auto-style override.
                    string text2 = null;
                    if (IsDashboardPage || IsScreenPage)
                    {
                        text2 = SelectedStyle.DashboardName;
                    }

                    text2 ??= string.IsNullOrEmpty(SelectedStyle.Name) ? SelectedStyle.ServiceName : SelectedStyle.Name;

                    if (IsDashboardAutoStyle)
                    {
                        text2 = Loc.GetEnum("StiGaugeCalculationModeAuto");
                    }

                    using (var gg = Graphics.FromImage(Bitmap))
                    {
                        // A new GDI gauge painter is created for each sample and draws into the
                        // reduced rectangle.
                        var painter = new StiGaugeGdiPainter();
                        painter.DrawGauge(gg, gauge, rect2, 0.5f);

                        if (!string.IsNullOrEmpty(text2))
                        {
                            using (var font = new Font("Arial", 8))
                            {
                                using (var stringFormat = new StringFormat())
                                {
                                    var size = gg.MeasureString(text2, font);

                                    stringFormat.Alignment = StringAlignment.Center;
                                    stringFormat.LineAlignment = StringAlignment.Center;

                                    // The label box uses the same offsets as the chart sample, but
                                    // the text is drawn without the antialiasing hint.
                                    var textRect = new RectangleF(rect2.Right - size.Width - Base.StiScaleUI.XXI(7), rect2.Bottom - size.Height - Base.StiScaleUI.YYI(7),
                                        size.Width + Base.StiScaleUI.XXI(6), size.Height + Base.StiScaleUI.YYI(6));

                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                        gg.FillRectangle(brush, textRect);

                                    gg.DrawString(text2, font, Brushes.Black, textRect, stringFormat);
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region StiStyleItemType.Map
                case StiStyleItemType.Map:
                    // The map sample comes from StiMapHelper for MapIdent and the item's Report.
                    // Its client rectangle is set from the reduced pixel size through
                    // ConvertFromHInches of the map's report unit.
                    var map = StiMapHelper.GetMapSample(Report, MapIdent);
                    map.ClientRectangle = map.Report.Unit.ConvertFromHInches(new RectangleD(0, 0, rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6)));

                    string text3 = null;
                    if (IsDashboardPage || IsScreenPage)
                    {
                        text3 = SelectedStyle.DashboardName;
                    }

                    // Off dashboard pages, or when DashboardName is null, a StiMapStyleFX without
                    // a Name shows its LocalizeName and any other style shows its Name. That Name
                    // may be null or empty, and then no label is drawn.
                    if (text3 == null)
                    {
                        if (SelectedStyle is StiMapStyleFX mapStyleFX)
                        {
                            text3 = string.IsNullOrEmpty(SelectedStyle.Name) ? mapStyleFX.LocalizeName : SelectedStyle.Name;
                        }
                        else
                        {
                            text3 = SelectedStyle.Name;
                        }
                    }

                    if (IsDashboardAutoStyle)
                    {
                        text3 = Loc.GetEnum("StiGaugeCalculationModeAuto");
                    }

                    // Both style references are cleared first so only one mechanism ends up set.
                    // StiMapStyleFX selects a style by StyleId through MapStyle; any other style
                    // is referenced by Name through ComponentStyle.
                    map.ComponentStyle = null;
                    map.CustomStyleName = null;

                    if (SelectedStyle is StiMapStyleFX mapStyle)
                    {
                        map.MapStyle = mapStyle.StyleId;
                    }
                    else
                    {
                        map.ComponentStyle = SelectedStyle.Name;
                    }

                    var painter2 = new StiMapGdiPainter();
                    // The bitmap comes straight from the painter, so its size is the painter's.
                    // The label is therefore positioned from Bitmap.Width and Bitmap.Height rather
                    // than from rect.
                    Bitmap = painter2.GetScaleImage(map);

                    using (var gg = Graphics.FromImage(Bitmap))
                    {
                        if (!string.IsNullOrEmpty(text3))
                        {
                            // The font size is 17 times StiScaleUI.Factor, unlike the fixed
                            // 8-point labels of the other kinds. The box sits XXI(8)/YYI(8) in
                            // from the corner.
                            using (var font = new Font("Arial", (float)(17 * Base.StiScaleUI.Factor)))
                            {
                                using (var stringFormat = new StringFormat())
                                {
                                    var size = gg.MeasureString(text3, font);

                                    stringFormat.Alignment = StringAlignment.Center;
                                    stringFormat.LineAlignment = StringAlignment.Center;

                                    var textRect = new RectangleF(Bitmap.Width - size.Width - Base.StiScaleUI.XXI(8), Bitmap.Height - size.Height - Base.StiScaleUI.YYI(8),
                                        size.Width + Base.StiScaleUI.XXI(6), size.Height + Base.StiScaleUI.YYI(6));

                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                        gg.FillRectangle(brush, textRect);

                                    gg.DrawString(text3, font, Brushes.Black, textRect, stringFormat);
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region StiStyleItemType.CrossTab
                case StiStyleItemType.CrossTab:
                    // Shared cross-tab, sized to the full rect through its report's unit
                    // conversion.
                    var crossTab = GetCrossTabStyles();
                    crossTab.ClientRectangle = crossTab.Report.Unit.ConvertFromHInches(new RectangleD(0, 0, rect.Width, rect.Height));

                    string crossTabText;
                    // A style with no Name is matched by its Color against the designer's
                    // StyleColors list and selected by index, falling back to 0 when the color is
                    // not in the list; its label comes from StiStyleBasedHelper. A named style is
                    // selected by name and labelled with it.
                    if (string.IsNullOrEmpty(SelectedStyle.Name))
                    {
                        //for old styles
                        var colors = new List<Color>(StiOptions.Designer.CrossTab.StyleColors);
                        var color = ((StiCrossTabStyle)SelectedStyle).Color;
                        var index = colors.IndexOf(color);
                        if (index == -1)
                        {
                            index = 0;
                        }

                        crossTabText = StiStyleBasedHelper.GetCrossTabStyleName((StiCrossTabStyle)SelectedStyle);
                        crossTab.CrossTabStyleIndex = index;
                    }
                    else
                    {
                        crossTabText = SelectedStyle.Name;
                        crossTab.CrossTabStyle = SelectedStyle.Name;
                    }

                    if (IsDashboardAutoStyle)
                    {
                        crossTabText = Loc.GetEnum("StiGaugeCalculationModeAuto");
                    }

                    // The cross-tab sample uses the full rect without a margin.
                    var rect3 = new RectangleF(0, 0, rect.Width, rect.Height);
                    Bitmap = new Bitmap(rect.Width, rect.Height);

                    using (var gg = Graphics.FromImage(Bitmap))
                    {
                        // The picture comes from the style's own gallery drawing onto the full
                        // bitmap.
                        var style = (StiCrossTabStyle)SelectedStyle;
                        style.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width, rect.Height));

                        // Report cross-tab samples get a label only off dashboard and screen
                        // pages. The box sits XXI(16)/YYI(12) in from the corner.
                        if (!IsDashboardPage && !IsScreenPage && !string.IsNullOrEmpty(crossTabText))
                        {
                            using (var font = new Font("Arial", 8))
                            {
                                using (var stringFormat = new StringFormat())
                                {
                                    var size = gg.MeasureString(crossTabText, font);

                                    stringFormat.Alignment = StringAlignment.Center;
                                    stringFormat.LineAlignment = StringAlignment.Center;

                                    var textRect = new RectangleF(rect3.Right - size.Width - Base.StiScaleUI.XXI(16), rect3.Bottom - size.Height - Base.StiScaleUI.YYI(12), size.Width + Base.StiScaleUI.XXI(6), size.Height + Base.StiScaleUI.YYI(6));

                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                        gg.FillRectangle(brush, textRect);

                                    gg.DrawString(crossTabText, font, Brushes.Black, textRect, stringFormat);
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region StiStyleItemType.Table
                // Report table sample: full rect, no margin.
                case StiStyleItemType.Table:
                    var rect4 = new RectangleF(0, 0, rect.Width, rect.Height);
                    Bitmap = new Bitmap(rect.Width, rect.Height);
                    string tableText;

                    // StiTableStyleFX is labelled with its StyleId value as text; other styles
                    // with Name, or ServiceName when Name is empty. Every style reaching this
                    // branch is then cast to StiTableStyle for drawing.
                    if (SelectedStyle is StiTableStyleFX tableFXStyle)
                    {
                        tableText = tableFXStyle.StyleId.ToString();
                    }
                    else
                    {
                        tableText = string.IsNullOrEmpty(SelectedStyle.Name) ? SelectedStyle.ServiceName : SelectedStyle.Name;
                    }

                    if (IsDashboardAutoStyle)
                    {
                        tableText = Loc.GetEnum("StiGaugeCalculationModeAuto");
                    }

                    using (var gg = Graphics.FromImage(Bitmap))
                    {
                        var style = (StiTableStyle)SelectedStyle;
                        style.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width, rect.Height));

                        // As with cross-tabs, the label is drawn only off dashboard and screen
                        // pages.
                        if (!IsDashboardPage && !IsScreenPage && !string.IsNullOrEmpty(tableText))
                        {
                            using (var font = new Font("Arial", 8))
                            {
                                using (var stringFormat = new StringFormat())
                                {
                                    var size = gg.MeasureString(tableText, font);

                                    stringFormat.Alignment = StringAlignment.Center;
                                    stringFormat.LineAlignment = StringAlignment.Center;

                                    var textRect = new RectangleF(rect4.Right - size.Width - Base.StiScaleUI.I16, rect4.Bottom - size.Height - Base.StiScaleUI.I12, size.Width + Base.StiScaleUI.I6, size.Height + Base.StiScaleUI.I6);

                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                        gg.FillRectangle(brush, textRect);

                                    gg.DrawString(tableText, font, Brushes.Black, textRect, stringFormat);
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region StiStyleItemType.DashboardControl
                case StiStyleItemType.DashboardControl:
                    // Control samples draw in the reduced area and carry no label.
                    // StiControlElementStyle draws itself; a report StiDialogStyle is first
                    // wrapped in StiCustomControlElementStyle.
                    Bitmap = new Bitmap(rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6));
                    using (var gg = Graphics.FromImage(Bitmap))
                    {
                        if (SelectedStyle is StiControlElementStyle controlStyle)
                        {
                            controlStyle.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6)));
                        }
                        else if (SelectedStyle is StiDialogStyle dialogStyle)
                        {
                            new StiCustomControlElementStyle(dialogStyle).DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6)));
                        }
                    }
                    break;
                #endregion

                #region StiStyleItemType.DashboardIndicator
                case StiStyleItemType.DashboardIndicator:
                    // An indicator element style draws with the flags true and false and shows its
                    // LocalizedName. A report StiIndicatorStyle is wrapped in
                    // StiCustomIndicatorElementStyle and drawn with this item's page flags. Both
                    // use IndicatorFontIcons.
                    Bitmap = new Bitmap(rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6));
                    using (var gg = Graphics.FromImage(Bitmap))
                    {
                        string styleName = null;
                        if (SelectedStyle is StiIndicatorElementStyle indicatorElementStyle)
                        {
                            indicatorElementStyle.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6)), IndicatorFontIcons, true, false);
                            styleName = indicatorElementStyle.LocalizedName;
                        }
                        else if (SelectedStyle is StiIndicatorStyle indicatorStyle)
                        {
                            var indStyle = new StiCustomIndicatorElementStyle(indicatorStyle);
                            indStyle.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6)), IndicatorFontIcons, IsDashboardPage, IsScreenPage);
                            styleName = indStyle.LocalizedName;
                        }

                        if (IsDashboardAutoStyle)
                        {
                            styleName = Loc.GetEnum("StiGaugeCalculationModeAuto");
                        }

                        if (!string.IsNullOrEmpty(styleName))
                        {
                            using (var font = new Font("Arial", 8))
                            {
                                using (var stringFormat = new StringFormat())
                                {
                                    var size = gg.MeasureString(styleName, font);

                                    stringFormat.Alignment = StringAlignment.Center;
                                    stringFormat.LineAlignment = StringAlignment.Center;

                                    // The offsets are measured from rect's size rather than from
                                    // the smaller bitmap, so the box sits closer to the bitmap's
                                    // edge than XXI(12)/YYI(12) alone suggests.
                                    var textRect = new RectangleF(rect.Width - size.Width - Base.StiScaleUI.XXI(12), rect.Height - size.Height - Base.StiScaleUI.YYI(12),
                                        size.Width + Base.StiScaleUI.XXI(6), size.Height + Base.StiScaleUI.YYI(6));

                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                        gg.FillRectangle(brush, textRect);

                                    gg.DrawString(styleName, font, Brushes.Black, textRect, stringFormat);
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region StiStyleItemType.DashboardProgress
                case StiStyleItemType.DashboardProgress:
                    // Progress samples draw with ProgressMode. Anything that is not a
                    // StiProgressElementStyle is cast to StiProgressStyle and wrapped in
                    // StiCustomProgressElementStyle; InitImage sends only those two kinds here.
                    Bitmap = new Bitmap(rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6));
                    using (var gg = Graphics.FromImage(Bitmap))
                    {
                        string styleName = null;

                        if (SelectedStyle is StiProgressElementStyle progressStyle)
                        {
                            progressStyle.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6)), ProgressMode);
                            styleName = progressStyle.LocalizedName;
                        }
                        else
                        {
                            var prgStyle = new StiCustomProgressElementStyle((StiProgressStyle)SelectedStyle);
                            prgStyle.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6)), ProgressMode);
                            styleName = prgStyle.LocalizedName;
                        }

                        if (IsDashboardAutoStyle)
                        {
                            styleName = Loc.GetEnum("StiGaugeCalculationModeAuto");
                        }

                        if (!string.IsNullOrEmpty(styleName))
                        {
                            using (var font = new Font("Arial", 8))
                            {
                                using (var stringFormat = new StringFormat())
                                {
                                    var size = gg.MeasureString(styleName, font);

                                    stringFormat.Alignment = StringAlignment.Center;
                                    stringFormat.LineAlignment = StringAlignment.Center;

                                    var textRect = new RectangleF(rect.Width - size.Width - Base.StiScaleUI.XXI(14), rect.Height - size.Height - Base.StiScaleUI.YYI(14),
                                        size.Width + Base.StiScaleUI.XXI(6), size.Height + Base.StiScaleUI.YYI(6));

                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                        gg.FillRectangle(brush, textRect);

                                    gg.DrawString(styleName, font, Brushes.Black, textRect, stringFormat);
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region StiStyleItemType.DashboardTable
                case StiStyleItemType.DashboardTable:
                    // Dashboard table samples use the full rect. StiCustomTableElementStyle is
                    // tested first and labelled by Name, and a built-in StiTableElementStyle uses
                    // LocalizedName. A report StiTableStyle is wrapped in
                    // StiCustomTableElementStyle and labelled with the wrapper's LocalizedName.
                    Bitmap = new Bitmap(rect.Width, rect.Height);
                    using (var gg = Graphics.FromImage(Bitmap))
                    {
                        string styleName = null;

                        if (SelectedStyle is StiCustomTableElementStyle customTableStyle)
                        {
                            customTableStyle.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width, rect.Height));
                            styleName = customTableStyle.Name;
                        }
                        else if (SelectedStyle is StiTableElementStyle tableStyle)
                        {
                            tableStyle.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width, rect.Height));
                            styleName = tableStyle.LocalizedName;
                        }
                        else if (SelectedStyle is StiTableStyle reportTableStyle)
                        {
                            var tblStyle = new StiCustomTableElementStyle(reportTableStyle);
                            tblStyle.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width, rect.Height));
                            styleName = tblStyle.LocalizedName;
                        }

                        if (IsDashboardAutoStyle)
                        {
                            styleName = Loc.GetEnum("StiGaugeCalculationModeAuto");
                        }

                        if (!string.IsNullOrEmpty(styleName))
                        {
                            using (var font = new Font("Arial", 8))
                            {
                                using (var stringFormat = new StringFormat())
                                {
                                    var size = gg.MeasureString(styleName, font);

                                    stringFormat.Alignment = StringAlignment.Center;
                                    stringFormat.LineAlignment = StringAlignment.Center;

                                    var textRect = new RectangleF(rect.Width - size.Width - Base.StiScaleUI.XXI(14), rect.Height - size.Height - Base.StiScaleUI.YYI(10),
                                        size.Width + Base.StiScaleUI.XXI(6), size.Height + Base.StiScaleUI.YYI(6));

                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                        gg.FillRectangle(brush, textRect);

                                    gg.DrawString(styleName, font, Brushes.Black, textRect, stringFormat);
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region StiStyleItemType.DashboardCards
                case StiStyleItemType.DashboardCards:
                    // Cards element styles draw themselves, and a report StiCardsStyle is wrapped
                    // in StiCustomCardsElementStyle. If SelectedStyle is neither, the result is
                    // the blank bitmap, plus the auto label when IsDashboardAutoStyle is set.
                    Bitmap = new Bitmap(rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6));
                    using (var gg = Graphics.FromImage(Bitmap))
                    {
                        string styleName = null;

                        var cardsStyle = SelectedStyle as StiCardsElementStyle;
                        if (cardsStyle != null)
                        {
                            cardsStyle.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6)));
                            styleName = cardsStyle.LocalizedName;
                        }
                        else
                        {
                            var reportCardsStyle = SelectedStyle as StiCardsStyle;
                            if (reportCardsStyle != null)
                            {
                                var elStyle = new StiCustomCardsElementStyle(reportCardsStyle);
                                elStyle.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6)));
                                styleName = elStyle.LocalizedName;
                            }
                        }

                        if (IsDashboardAutoStyle)
                        {
                            styleName = Loc.GetEnum("StiGaugeCalculationModeAuto");
                        }

                        if (!string.IsNullOrEmpty(styleName))
                        {
                            using (var font = new Font("Arial", 8))
                            {
                                using (var stringFormat = new StringFormat())
                                {
                                    var size = gg.MeasureString(styleName, font);

                                    stringFormat.Alignment = StringAlignment.Center;
                                    stringFormat.LineAlignment = StringAlignment.Center;

                                    var textRect = new RectangleF(rect.Width - size.Width - Base.StiScaleUI.XXI(16), rect.Height - size.Height - Base.StiScaleUI.YYI(16),
                                        size.Width + Base.StiScaleUI.XXI(6), size.Height + Base.StiScaleUI.YYI(6));

                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                        gg.FillRectangle(brush, textRect);

                                    gg.DrawString(styleName, font, Brushes.Black, textRect, stringFormat);
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region StiStyleItemType.DashboardPivot
                case StiStyleItemType.DashboardPivot:
                    // A StiPivotElementStyle draws itself, and a report StiCrossTabStyle is
                    // wrapped in StiCustomPivotElementStyle.
                    Bitmap = new Bitmap(rect.Width - Base.StiScaleUI.I6, rect.Height - Base.StiScaleUI.I6);
                    using (var gg = Graphics.FromImage(Bitmap))
                    {
                        string styleName = null;

                        if (SelectedStyle is StiPivotElementStyle pivotStyle)
                        {
                            pivotStyle.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width - Base.StiScaleUI.I6, rect.Height - Base.StiScaleUI.I6));
                            styleName = pivotStyle.LocalizedName;
                        }
                        else if (SelectedStyle is StiCrossTabStyle crossStyle)
                        {
                            var pStyle = new StiCustomPivotElementStyle(crossStyle);
                            pStyle.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width - Base.StiScaleUI.I6, rect.Height - Base.StiScaleUI.I6));
                            styleName = pStyle.LocalizedName;
                        }

                        if (IsDashboardAutoStyle)
                        {
                            styleName = Loc.GetEnum("StiGaugeCalculationModeAuto");
                        }

                        if (!string.IsNullOrEmpty(styleName))
                        {
                            using (var font = new Font("Arial", 8))
                            {
                                using (var stringFormat = new StringFormat())
                                {
                                    var size = gg.MeasureString(styleName, font);

                                    stringFormat.Alignment = StringAlignment.Center;
                                    stringFormat.LineAlignment = StringAlignment.Center;

                                    var textRect = new RectangleF(rect.Width - size.Width - Base.StiScaleUI.I(27), rect.Height - size.Height - Base.StiScaleUI.I19,
                                        size.Width + Base.StiScaleUI.I6, size.Height + Base.StiScaleUI.I6);

                                    // The background box is filled through
                                    // StiDrawing.FillRectangle, with the same alpha-200 white as
                                    // the other labels.
                                    StiDrawing.FillRectangle(gg, Color.FromArgb(200, 255, 255, 255), textRect);
                                    gg.DrawString(styleName, font, Brushes.Black, textRect, stringFormat);
                                }
                            }
                        }
                    }
                    break;
                #endregion

                #region StiStyleItemType.DashboardPage
                case StiStyleItemType.DashboardPage:
                    // Dashboard page styles draw into the reduced bitmap and get no label.
                    // SelectedStyle must be a StiDashboardStyle here because of the direct cast.
                    Bitmap = new Bitmap(rect.Width - Base.StiScaleUI.XXI(6), rect.Height - Base.StiScaleUI.YYI(6));
                    using (var gg = Graphics.FromImage(Bitmap))
                    {
                        var style = (StiDashboardStyle)SelectedStyle;
                        style.DrawStyleForGallery(gg, new Rectangle(0, 0, rect.Width - Base.StiScaleUI.I6, rect.Height - Base.StiScaleUI.I6));
                    }
                    break;
                    #endregion
            }
        }

        /// <summary>
        /// Entry point that picks the sample kind from SelectedStyle and renders it into Bitmap.
        /// With no SelectedStyle, or a type that matches none of the tests, Bitmap keeps whatever
        /// it held. Tests run in order and the first match wins, so element styles and
        /// dashboard-page cases come before the report table and cross-tab cases. For example, a
        /// StiTableStyle gives a dashboard table sample on a dashboard page and a report table
        /// sample elsewhere.
        /// </summary>
        public void InitImage(Rectangle rect)
        {
            if (SelectedStyle != null)
            {
                // rect is a struct copy, so growing its height by one changes only the size used
                // for this rendering, not the caller's rectangle.
                rect.Height++;
                if (SelectedStyle is Stimulsoft.Report.Chart.StiChartStyle || SelectedStyle is StiChartStyle)
                {
                    InitImageSample(rect, StiStyleItemType.Chart);
                    return;
                }

                if (SelectedStyle is StiGaugeStyleXF || SelectedStyle is StiGaugeStyle)
                {
                    InitImageSample(rect, StiStyleItemType.Gauge);
                    return;
                }

                if (SelectedStyle is StiMapStyle)
                {
                    InitImageSample(rect, StiStyleItemType.Map);
                    return;
                }

                if (SelectedStyle is StiControlElementStyle || SelectedStyle is StiDialogStyle)
                {
                    InitImageSample(rect, StiStyleItemType.DashboardControl);
                    return;
                }

                if (SelectedStyle is StiIndicatorElementStyle || SelectedStyle is StiIndicatorStyle)
                {
                    InitImageSample(rect, StiStyleItemType.DashboardIndicator);
                    return;
                }

                // Report progress styles are routed here only on dashboard pages. No later test
                // names StiProgressStyle.
                if (SelectedStyle is StiProgressElementStyle || (IsDashboardPage && SelectedStyle is StiProgressStyle))
                {
                    InitImageSample(rect, StiStyleItemType.DashboardProgress);
                    return;
                }

                if (SelectedStyle is StiTableElementStyle || (IsDashboardPage && SelectedStyle is StiTableStyle))
                {
                    InitImageSample(rect, StiStyleItemType.DashboardTable);
                    return;
                }

                if (SelectedStyle is StiCardsElementStyle || (IsDashboardPage && SelectedStyle is StiCardsStyle))
                {
                    InitImageSample(rect, StiStyleItemType.DashboardCards);
                    return;
                }

                // On a dashboard page a report cross-tab style becomes a pivot sample. This test
                // has to stay ahead of the plain StiCrossTabStyle test below, which would
                // otherwise catch the style first.
                if (SelectedStyle is StiPivotElementStyle || (IsDashboardPage && SelectedStyle is StiCrossTabStyle))
                {
                    InitImageSample(rect, StiStyleItemType.DashboardPivot);
                    return;
                }

                if (SelectedStyle is StiTableStyle)
                {
                    InitImageSample(rect, StiStyleItemType.Table);
                    return;
                }

                if (SelectedStyle is StiCrossTabStyle)
                {
                    InitImageSample(rect, StiStyleItemType.CrossTab);
                    return;
                }

                if (SelectedStyle is StiDashboardStyle)
                {
                    InitImageSample(rect, StiStyleItemType.DashboardPage);
                    return;
                }
            }
        }
        #endregion
    }
}
