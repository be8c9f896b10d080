/*
 * Renders one designer ribbon gallery tile that previews a single component style. The constructor
 * binds a StiComponentStyleItem, which holds the style, its report, flags and the cached preview
 * Bitmap. InitImage picks a preview kind from the style's type and calls InitImageSample. That
 * method either restyles a shared sample component (chart, gauge, map, crosstab) or has the style
 * draw itself, then writes a name label into item.Bitmap. OnPaint draws that bitmap with hover and
 * selection decoration, and the mouse handlers update hover state and raise ButtonClick. The
 * sample report, chart, gauges and crosstab are static, so every tile reuses and restyles the same
 * objects.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using Stimulsoft.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using System.Collections.Generic;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Report.Design.Ribbon.Styles
{
	/// <summary>
	/// Kept out of the Windows Forms toolbox; tiles are built only in code, each with a bound item.
	/// </summary>
	[ToolboxItem(false)]
	sealed internal class StiComponentStyleButton : Control
	{
		#region Class Fields
		/// <summary>
		/// Host report shared by every tile, created on first use by any of the three getters. The
		/// sample chart, the default gauge and the crosstab are added to its first page. Before
		/// each chart or gauge preview its style list is replaced with the styles of the current
		/// item's report.
		/// </summary>
		private static StiReport globalReport = null;
		/// <summary>
		/// Hand-built radial gauge used when the item has no GaugeType, or one that GetGauge's
		/// switch does not handle.
		/// </summary>
		private static StiGauge globalDefaultGauge = null;
		/// <summary>
		/// One cached gauge per handled StiGaugeType, built on first request and reused afterwards.
		/// The AddGaugeRange value of the tile that first asks for a type is the one built into
		/// that gauge.
		/// </summary>
		private static StiGauge globalFullCircularGauge = null;
		private static StiGauge globalHalfCircularGauge = null;
		private static StiGauge globalLinearGauge = null;
		private static StiGauge globalHorizontalLinearGauge = null;
		private static StiGauge globalBulletGauge = null;
		/// <summary>
		/// Shared crosstab sample created by GetCrossTabStyles; each crosstab preview resizes it to
		/// the tile.
		/// </summary>
		private static StiCrossTab globalCrossTab = null;
		#endregion
		
		#region Properties
        /// <summary>
        /// Shared sample chart that GetChart builds only while this is null, then restyles for
        /// every chart preview. Because the property is settable, a chart assigned from outside is
        /// reused as is, and setting it back to null makes the next GetChart build a fresh one.
        /// </summary>
        internal static StiChart GlobalChart { get; set; }

        /// <summary>
        /// Model of the tile: selected style, hover and selection flags, the owning report, gauge
        /// and map details, and the rendered Bitmap. It is set by the constructor and cleared by
        /// Collect. Every member except SelectedStyle dereferences it directly.
        /// </summary>
        private StiComponentStyleItem item;
		
        /// <summary>
        /// Read only when a typed gauge is first built in GetGauge; changing it later has no effect
        /// on gauges already cached.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal bool AddGaugeRange { get; set; }

        /// <summary>
        /// Chooses between the two hover colour pairs and decides whether IsSelected draws a
        /// selection border. The constructor defaults it to true.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool AllowSelection { get; set; }
		
		public StiBaseStyle SelectedStyle
		{
			get
			{
				// The null-conditional makes this return null once Collect has cleared the item,
				// instead of throwing.
				return this.item?.SelectedStyle;
			}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Releases the tile's hold on its item, and with it the style and preview bitmap. After
		/// this call only SelectedStyle is usable, because InitImage, painting and the mouse
		/// handlers all read item without a null check.
		/// </summary>
		public void Collect()
		{
            this.item = null;
		}

        /// <summary>
        /// Replaces the chart's series with shadowless samples of the area's default type. A funnel
        /// series stays alone. Any other type gets a second series, and the chart style is applied
        /// to both. So a bar area previews with two series, while a funnel area previews with one.
        /// </summary>
        private static void AddDefaultSeries(StiChart chart)
        {
            chart.Series.Clear();
            // The series type follows the chart's current area, so the sample series always fits
            // that area.
            Type type = chart.Area.GetDefaultSeriesType();
            var series = (StiSeries)StiActivator.CreateObject(type);
            series.ShowShadow = false;
            chart.Series.Add(series);
            // The funnel check uses the first series created. The second series is built from the
            // same Type, so both series share one kind.
            if (!(series is StiFunnelSeries))
            {
                series = StiActivator.CreateObject(type) as StiSeries;
                chart.Series.Add(series);
                series.ShowShadow = false;
                // Only the two-series path applies the chart style here. A single funnel series
                // keeps the settings it was created with until the caller applies a style.
                chart.Series.ApplyStyle(chart.Style);
            }
        }

        /// <summary>
        /// Returns the shared sample chart, building it on the first call. Each call first
        /// refreshes globalReport's styles from the item's report, so the report the chart belongs
        /// to carries the styles of the report being edited.
        /// </summary>
        private StiChart GetChart()
        {
            if (globalReport == null)
                globalReport = new StiReport();

            // The list is cleared before copying so styles from another report's tile do not
            // linger. If the item has no report or an empty style list, the shared report ends up
            // with no styles.
            globalReport.Styles.Clear();
            if (this.item.Report != null && this.item.Report.Styles.Count > 0)
            {
                globalReport.Styles.AddRange(this.item.Report.Styles);
            }

            // The chart is built once. Legend, series labels, axes and constant lines are removed
            // and both backgrounds are set to empty brushes, so only the series show in the small
            // preview.
            if (GlobalChart == null)
			{
                GlobalChart = new StiChart();
                GlobalChart.Legend.Visible = false;
                GlobalChart.SeriesLabels.Visible = false;
                (GlobalChart.Area as StiAxisArea)?.AxisCore?.SwitchOff();
                // The series are added once, at build time. Later previews only restyle them, so
                // the series kind is fixed by whatever area the chart had when it was first built.
                AddDefaultSeries(GlobalChart);
                GlobalChart.ConstantLines.Clear();
                GlobalChart.Brush = new StiEmptyBrush();
                GlobalChart.Area.Brush = new StiEmptyBrush();
                // Attaching the chart to the first page gives it the Report whose Info.Zoom
                // InitImageSample saves and resets while drawing. This relies on a new StiReport
                // already having a first page.
                globalReport.Pages[0].Components.Add(GlobalChart);
			}

            return GlobalChart;
        }

        /// <summary>
        /// Returns the gauge for the item's GaugeType, built through StiGaugeV2InitHelper and
        /// cached per type, or the hand-built default radial gauge. Styles are refreshed exactly as
        /// in GetChart. Only the default gauge is placed on globalReport's page.
        /// </summary>
        private StiGauge GetGauge()
        {
            if (globalReport == null)
                globalReport = new StiReport();

            globalReport.Styles.Clear();
            if (this.item.Report != null && this.item.Report.Styles.Count > 0)
            {
                globalReport.Styles.AddRange(this.item.Report.Styles);
            }

            // GaugeType is nullable. A null value, or a value that no case below matches, falls
            // through to the default gauge.
            if (this.item.GaugeType != null)
            {
                switch (this.item.GaugeType.Value)
                {
                    case StiGaugeType.FullCircular:
                        if (globalFullCircularGauge == null)
                        {
                            globalFullCircularGauge = new StiGauge();
                            // AddGaugeRange is read only at this moment. A later tile with a
                            // different flag still gets this gauge as it was first built. The
                            // other four cases follow the same pattern.
                            StiGaugeV2InitHelper.Init(globalFullCircularGauge, StiGaugeType.FullCircular, this.AddGaugeRange, true);
                        }
                        return globalFullCircularGauge;

                    case StiGaugeType.HalfCircular:
                        if (globalHalfCircularGauge == null)
                        {
                            globalHalfCircularGauge = new StiGauge();
                            StiGaugeV2InitHelper.Init(globalHalfCircularGauge, StiGaugeType.HalfCircular, this.AddGaugeRange, true);
                        }
                        return globalHalfCircularGauge;

                    case StiGaugeType.Linear:
                        if (globalLinearGauge == null)
                        {
                            globalLinearGauge = new StiGauge();
                            StiGaugeV2InitHelper.Init(globalLinearGauge, StiGaugeType.Linear, this.AddGaugeRange, true);
                        }
                        return globalLinearGauge;

                    case StiGaugeType.HorizontalLinear:
                        if (globalHorizontalLinearGauge == null)
                        {
                            globalHorizontalLinearGauge = new StiGauge();
                            StiGaugeV2InitHelper.Init(globalHorizontalLinearGauge, StiGaugeType.HorizontalLinear, this.AddGaugeRange, true);
                        }
                        return globalHorizontalLinearGauge;

                    case StiGaugeType.Bullet:
                        if (globalBulletGauge == null)
                        {
                            globalBulletGauge = new StiGauge();
                            StiGaugeV2InitHelper.Init(globalBulletGauge, StiGaugeType.Bullet, this.AddGaugeRange, true);
                        }
                        return globalBulletGauge;
                }
            }

            // Default gauge: one radial scale centred at (0.5, 0.5), running from 0 to 100 with
            // minor interval 5, swept 340 degrees from angle 0, with translucent white fill and
            // border. It carries major tick marks, major labels and one needle.
            if (globalDefaultGauge == null)
			{
                globalDefaultGauge = new StiGauge();
                var radialScale = new StiRadialScale
                                      {
                                          Center = new PointF(0.5f, 0.5f),
                                          Radius = 0.55f,
                                          EndWidth = 0.05f,
                                          Maximum = 100,
                                          MinorInterval = 5,
                                          StartAngle = 0,
                                          StartWidth = 0.05f,
                                          SweepAngle = 340,
                                          BorderBrush = new StiSolidBrush(Color.FromArgb(150, 255, 255, 255)),
                                          Brush = new StiSolidBrush(Color.FromArgb(50, 255, 255, 255))
                                      };
                globalDefaultGauge.Scales.Add(radialScale);

                // The needle is tied to radialScale through its Scale property, and is also added
                // to the scale's Items below.
                var needle = new StiNeedle
                                 {
                                     Scale = radialScale,
                                     CapBorderWidth = 2f,
                                     CenterPoint = new PointF(),
                                     RelativeHeight = 0.06f,
                                     RelativeWidth = 0.45f,
                                     StartWidth = 0.1f,
                                     BorderBrush = new StiEmptyBrush(),
                                     Brush = new StiSolidBrush(Color.FromArgb(255, 244, 152, 78)),
                                     CapBorderBrush = new StiSolidBrush(Color.FromArgb(255, 244, 152, 78)),
                                     CapBrush = new StiSolidBrush(Color.FromArgb(255, 255, 255, 255)),
                                     CustomSkin = null,
                                     Font = new Font("Arial", 7),
                                     TextBrush = new StiSolidBrush(Color.DimGray)
                                 };

                // Major tick marks use the circle skin, placed outside the scale and offset by -2
                // degrees. Null minimum, maximum and skip values leave every tick shown by the
                // scale's own settings.
                var radialMajorTickMark = new StiRadialTickMarkMajor()
                {
                    BorderWidth = 0,
                    OffsetAngle = -2,
                    Placement = StiPlacement.Outside,
                    RelativeHeight = 0.03f,
                    RelativeWidth = 0.06f,
                    Skin = StiTickMarkSkin.Circle,
                    BorderBrush = new StiSolidBrush(Color.FromArgb(255, 38, 68, 120)),
                    Brush = new StiSolidBrush(Color.FromArgb(255, 38, 68, 120)),
                    CustomSkin = null,
                    MaximumValue = null,
                    MinimumValue = null,
                    SkipIndicesObj = null,
                    SkipValuesObj = null
                };

                var radialMajorTickMarkText = new StiRadialTickLabelMajor
                {
                    Font = new Font("Arial", 8),
                    MaximumValue = null,
                    MinimumValue = null,
                    SkipIndicesObj = null,
                    SkipValuesObj = null,
                    TextBrush = new StiSolidBrush(Color.FromArgb(255, 51, 71, 91)),
                    TextFormat = null
                };

                // Items go in this order: tick marks, then tick labels, then the needle.
                radialScale.Items.Add(radialMajorTickMark);
                radialScale.Items.Add(radialMajorTickMarkText);
                radialScale.Items.Add(needle);


                // Only this default gauge is attached to globalReport's page; the typed gauges
                // above are not.
                globalReport.Pages[0].Components.Add(globalDefaultGauge);
			}

            return globalDefaultGauge;
        }

        /// <summary>
        /// Returns the shared crosstab, creating the report and the crosstab on first use. Unlike
        /// the chart and gauge getters, it leaves globalReport's styles as they are.
        /// </summary>
        private static StiCrossTab GetCrossTabStyles()
        {
            if (globalReport == null)
                globalReport = new StiReport();

            if (globalCrossTab == null)
			{
                globalCrossTab = new StiCrossTab();
                globalReport.Pages[0].Components.Add(globalCrossTab);
			}

            return globalCrossTab;
        }

        /// <summary>
        /// Selects the branch of InitImageSample that renders a preview. None has no branch, so
        /// passing it leaves item.Bitmap unchanged.
        /// </summary>
        public enum StiItemType
        {
            None,
            Chart,
            Gauge,
            Map,
            CrossTab,
            Table,
            DashboardControl,
            DashboardIndicator,
            DashboardProgress,
            DashboardTable,
            DashboardPage,
            DashboardPivot
        }

        /// <summary>
        /// Renders item.Bitmap for one preview kind from the rect InitImage passes. Most branches
        /// make the bitmap XXI(6) by YYI(6) smaller than rect, which matches the inset image rect
        /// OnPaint stretches it into. Table and CrossTab use the full rect, and Map takes the size
        /// of the painter's image. Most branches then draw a name label in a box near the
        /// bottom-right. Example: a 100 by 60 client area gives a rect of 100 by 61, and if the
        /// helpers return 6, the chart bitmap is 94 by 55.
        /// </summary>
        private void InitImageSample(Rectangle rect, StiItemType itemType)
		{
			switch (itemType)
			{
                case StiItemType.Chart:
                    // The shared chart is restyled in place. Its look is captured in this tile's
                    // bitmap below, before any other tile restyles it.
                    var chart = GetChart();

                    // Styles of the unqualified StiChartStyle type are wrapped in a StiCustomStyle
                    // with the same name and linked through CustomStyleName. Any other style
                    // reaching this branch is cast to Stimulsoft.Report.Chart.StiChartStyle and
                    // assigned directly, with ComponentStyle cleared.
                    if (this.item.SelectedStyle is StiChartStyle)
                    {
                        var style = new StiCustomStyle(this.item.SelectedStyle.Name);
                        style.CustomCore.ReportChartStyle = this.item.SelectedStyle as StiChartStyle;
                        chart.Style = style;
                        chart.CustomStyleName = style.CustomCore.ReportChartStyle.Name;
                        chart.Core.ApplyStyle(chart.Style);
                    }
                    else
                    {
                        chart.ComponentStyle = null;
                        chart.Style = (Stimulsoft.Report.Chart.StiChartStyle)this.item.SelectedStyle;
                        chart.Core.ApplyStyle(chart.Style);
                    }

                    // Label text: on a dashboard page the style's DashboardName; otherwise, or
                    // when that is null, the Name, falling back to ServiceName when Name is empty.
                    // The auto-style flag then replaces all of these with the localized enum text
                    // looked up by key.
                    string chartDashboardStyleName = null;
                    if (this.item.IsDashboardPage)
                        chartDashboardStyleName = this.item.SelectedStyle.DashboardName;

                    if (chartDashboardStyleName == null)
                        chartDashboardStyleName = string.IsNullOrEmpty(this.item.SelectedStyle.Name) ? this.item.SelectedStyle.ServiceName : this.item.SelectedStyle.Name;

                    if (this.item.IsDashboardAutoStyle)
                        chartDashboardStyleName = Loc.GetEnum("StiGaugeCalculationModeAuto");


                    // chartRect starts at the origin because it describes the bitmap's own
                    // surface, not the tile's position.
                    RectangleF chartRect = new RectangleF(0f, 0f, rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6));
                    this.item.Bitmap = new Bitmap(rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6));
                    using (Graphics g = Graphics.FromImage(this.item.Bitmap))
                    {
                        // Zoom is forced to 1 while drawing and restored afterwards, so the
                        // preview does not follow the shared report's zoom, and the report keeps
                        // its previous value.
                        double zoom = chart.Report.Info.Zoom;
                        chart.Report.Info.Zoom = 1;
                        chart.DrawChart(g, chartRect, false, false);
                        chart.Report.Info.Zoom = zoom;

                        // An empty or null name skips the label, leaving only the chart in the
                        // bitmap.
                        if (!string.IsNullOrEmpty(chartDashboardStyleName))
                        {
                            using (Font font = new Font("Arial", 8))
                            {
                                using (StringFormat format = new StringFormat())
                                {
                                    SizeF textSize = g.MeasureString(chartDashboardStyleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;
                                    // The box sits at the bottom-right, its right edge I7 minus I6
                                    // in from chartRect's right. With I7 = 7, I6 = 6, a 94 by 55
                                    // rect and text measuring 40 by 12, it spans x 47 to 93 and y
                                    // 36 to 54.
                                    var rect1 = new RectangleF(chartRect.Right - textSize.Width - StiScaleUI.I7, chartRect.Bottom - textSize.Height - StiScaleUI.I7, textSize.Width + StiScaleUI.I6, textSize.Height + StiScaleUI.I6);
                                    // The chart label's background brush is fully transparent, so
                                    // the text is drawn straight over the chart. The other kinds
                                    // fill their boxes with semi-opaque white.
                                    using (SolidBrush brush = new SolidBrush(Color.Transparent))
                                    {
                                        g.FillRectangle(brush, rect1);
                                    }

                                    StiDrawing.DrawString(g, chartDashboardStyleName, font, StiUX.Foreground, rect1, format);
                                }
                            }
                        }
                    }
                    break;

                case StiItemType.Gauge:
                    // Returns the cached gauge for the item's GaugeType, or the default gauge,
                    // which is then restyled in place.
                    var gauge = GetGauge();
                    // An StiGaugeStyleXF is assigned as is, with CustomStyleName cleared. A
                    // StiGaugeStyle is wrapped in a StiCustomGaugeStyle whose Name becomes
                    // CustomStyleName. InitImage routes only these two types here.
                    if (this.item.SelectedStyle is StiGaugeStyleXF)
                    {
                        gauge.CustomStyleName = null;
                        gauge.Style = (IStiGaugeStyle)this.item.SelectedStyle;
                        gauge.ApplyStyle(gauge.Style);
                    }
                    else if (this.item.SelectedStyle is StiGaugeStyle)
                    {
                        var gaugeStyle = new StiCustomGaugeStyle((StiGaugeStyle)this.item.SelectedStyle);
                        gauge.CustomStyleName = gaugeStyle.Name;
                        gauge.Style = gaugeStyle;
                        gauge.ApplyStyle(gaugeStyle);
                    }

                    var rect2 = new RectangleF(0f, 0f, rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6));
                    this.item.Bitmap = new Bitmap(rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6));

                    // Same label-name rule as the chart branch: DashboardName on dashboard pages,
                    // otherwise Name or ServiceName, overridden by the auto-style text.
                    string gaugeDashboardStyleName = null;
                    if (this.item.IsDashboardPage)
                        gaugeDashboardStyleName = this.item.SelectedStyle.DashboardName;

                    if (gaugeDashboardStyleName == null)
                        gaugeDashboardStyleName = string.IsNullOrEmpty(this.item.SelectedStyle.Name) ? this.item.SelectedStyle.ServiceName : this.item.SelectedStyle.Name;

                    if (this.item.IsDashboardAutoStyle)
                        gaugeDashboardStyleName = Loc.GetEnum("StiGaugeCalculationModeAuto");

                    using (Graphics g = Graphics.FromImage(this.item.Bitmap))
                    {
                        // A new GDI painter draws the gauge into rect2, which has the bitmap's
                        // size and starts at the origin.
                        var painter = new StiGaugeGdiPainter();
                        painter.DrawGauge(g, gauge, rect2, 0.5f);

                        if (!string.IsNullOrEmpty(gaugeDashboardStyleName))
                        {
                            using (Font font = new Font("Arial", 8))
                            {
                                using (StringFormat format = new StringFormat())
                                {
                                    SizeF textSize = g.MeasureString(gaugeDashboardStyleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;
                                    // Unlike the chart label, this one takes its offsets from the
                                    // axis-specific XXI and YYI helpers and fills its box with
                                    // white at alpha 200 before drawing black text.
                                    var rect1 = new RectangleF(rect2.Right - textSize.Width - StiScaleUI.XXI(7), rect2.Bottom - textSize.Height - StiScaleUI.YYI(7), textSize.Width + StiScaleUI.XXI(6), textSize.Height + StiScaleUI.YYI(6));
                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        g.FillRectangle(brush, rect1);
                                    }
                                    g.DrawString(gaugeDashboardStyleName, font, Brushes.Black, rect1, format);
                                }
                            }
                        }
                    }
                    break;

                case StiItemType.Map:
                    // The map sample comes from StiMapHelper for the item's report and MapIdent.
                    // Its ClientRectangle is then set from the tile size through the report unit's
                    // ConvertFromHInches.
                    var map = StiMapHelper.GetMapSample(this.item.Report, this.item.MapIdent);

                    map.ClientRectangle = map.Report.Unit.ConvertFromHInches(new Stimulsoft.Base.Drawing.RectangleD(0, 0,
                        rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6)));

                    string mapDashboardStyleName = null;
                    if (this.item.IsDashboardPage)
                        mapDashboardStyleName = this.item.SelectedStyle.DashboardName;

                    // Without a dashboard name, an StiMapStyleFX with an empty Name shows its
                    // LocalizeName. Other map styles show their Name, and when that is empty no
                    // label is drawn.
                    if (mapDashboardStyleName == null)
                    {
                        if (this.item.SelectedStyle is StiMapStyleFX)
                            mapDashboardStyleName = string.IsNullOrEmpty(this.item.SelectedStyle.Name) ? ((StiMapStyleFX)this.item.SelectedStyle).LocalizeName : this.item.SelectedStyle.Name;
                        else
                            mapDashboardStyleName = this.item.SelectedStyle.Name;
                    }

                    if (this.item.IsDashboardAutoStyle)
                        mapDashboardStyleName = Loc.GetEnum("StiGaugeCalculationModeAuto");

                    // An StiMapStyleFX is applied by its StyleId with ComponentStyle cleared. Any
                    // other map style is applied by name through ComponentStyle.
                    if (this.item.SelectedStyle is StiMapStyleFX)
                    {
                        map.ComponentStyle = null;
                        map.MapStyle = ((StiMapStyleFX)this.item.SelectedStyle).StyleId;
                    }
                    else
                    {
                        map.ComponentStyle = this.item.SelectedStyle.Name;
                    }

                    var mapPainter = new StiMapGdiPainter();
                    // The painter returns a new image whose size comes from the map, so the label
                    // below is placed from the bitmap's own width and height rather than from
                    // rect.
                    this.item.Bitmap = mapPainter.GetScaleImage(map);

                    using (Graphics gg = Graphics.FromImage(this.item.Bitmap))
                    {
                        if (!string.IsNullOrEmpty(mapDashboardStyleName))
                        {
                            // This label's font is 17 points times StiScaleUI.Factor, whereas the
                            // other kinds use a fixed 8-point font.
                            using (Font font = new Font("Arial", (float)(17 * StiScaleUI.Factor)))
                            {
                                using (StringFormat format = new StringFormat())
                                {
                                    SizeF textSize = gg.MeasureString(mapDashboardStyleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;
                                    // The box ends XXI(8) minus XXI(6) in from the image's right
                                    // edge, and likewise at the bottom with YYI.
                                    var rectMap = new RectangleF(
                                        this.item.Bitmap.Width - textSize.Width - StiScaleUI.XXI(8),
                                        this.item.Bitmap.Height - textSize.Height - StiScaleUI.YYI(8),
                                        textSize.Width + StiScaleUI.XXI(6),
                                        textSize.Height + StiScaleUI.YYI(6));
                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        gg.FillRectangle(brush, rectMap);
                                    }
                                    gg.DrawString(mapDashboardStyleName, font, Brushes.Black, rectMap, format);
                                }
                            }
                        }
                    }
                    break;

                case StiItemType.CrossTab:
                    // The shared crosstab is resized to the full tile and given a style, but the
                    // bitmap itself is produced by the style's DrawStyleForGallery, not by the
                    // crosstab.
                    var crosstab = GetCrossTabStyles();

                    crosstab.ClientRectangle = crosstab.Report.Unit.ConvertFromHInches(new Stimulsoft.Base.Drawing.RectangleD(0, 0,
                        rect.Width, rect.Height));

                    string name;
                    // A nameless crosstab style is identified by its colour. Its position in
                    // StiOptions.Designer.CrossTab.StyleColors becomes CrossTabStyleIndex, and the
                    // colour's name becomes the label. A colour missing from that list gives
                    // IndexOf -1, which is clamped to index 0, while the label still shows that
                    // colour's name.
                    if (string.IsNullOrEmpty(this.item.SelectedStyle.Name))
                    {
                        var currList = new List<Color>(StiOptions.Designer.CrossTab.StyleColors);
                        var color = ((StiCrossTabStyle)this.item.SelectedStyle).Color;
                        int index = currList.IndexOf(color);
                        if (index == -1) index = 0;
                        name = color.Name;
                        crosstab.CrossTabStyleIndex = index;
                    }
                    else
                    {
                        name = this.item.SelectedStyle.Name;
                        // A named crosstab style is applied by name instead of by index.
                        crosstab.CrossTabStyle = this.item.SelectedStyle.Name;
                    }

                    if (this.item.IsDashboardAutoStyle)
                        name = Loc.GetEnum("StiGaugeCalculationModeAuto");

                    var rectCrosstab = new RectangleF(0, 0, rect.Width, rect.Height);
                    // The crosstab bitmap uses the full rect, and OnPaint draws it into the whole
                    // client rect without an inset.
                    this.item.Bitmap = new Bitmap(rect.Width, rect.Height);
                    using (Graphics g = Graphics.FromImage(this.item.Bitmap))
                    {
                        // The cast relies on InitImage sending only StiCrossTabStyle instances
                        // here.
                        var style = (StiCrossTabStyle)this.item.SelectedStyle;
                        style.DrawStyleForGallery(g, new Rectangle(0, 0, rect.Width, rect.Height));

                        // Crosstab and report-table labels are left off on dashboard pages. The 11
                        // and 12 offsets put the box further in from the corner than the chart
                        // label.
                        if (!this.item.IsDashboardPage && !string.IsNullOrEmpty(name))
                        {
                            using (Font font = new Font("Arial", 8))
                            {
                                using (StringFormat format = new StringFormat())
                                {
                                    SizeF textSize = g.MeasureString(name, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;
                                    var rect1 = new RectangleF(rectCrosstab.Right - textSize.Width - StiScaleUI.XXI(11), rectCrosstab.Bottom - textSize.Height - StiScaleUI.YYI(12), textSize.Width + StiScaleUI.XXI(6), textSize.Height + StiScaleUI.YYI(6));
                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        g.FillRectangle(brush, rect1);
                                    }
                                    g.DrawString(name, font, Brushes.Black, rect1, format);
                                }
                            }
                        }
                    }
                    break;

                case StiItemType.Table:
                    // Report table: a full-size bitmap, drawn by OnPaint into the whole tile
                    // without an inset.
                    var rect5 = new RectangleF(0, 0, rect.Width, rect.Height);
                    this.item.Bitmap = new Bitmap(rect.Width, rect.Height);

                    string tableName;
                    // An StiTableStyleFX is labelled with its StyleId's string form. Other table
                    // styles use Name, or ServiceName when Name is empty.
                    if (this.item.SelectedStyle is StiTableStyleFX)
                        tableName = ((StiTableStyleFX)this.item.SelectedStyle).StyleId.ToString();
                    else
                        tableName = string.IsNullOrEmpty(this.item.SelectedStyle.Name) ? this.item.SelectedStyle.ServiceName : this.item.SelectedStyle.Name;

                    if (this.item.IsDashboardAutoStyle)
                        tableName = Loc.GetEnum("StiGaugeCalculationModeAuto");

                    using (Graphics g = Graphics.FromImage(this.item.Bitmap))
                    {
                        // InitImage routes here only when the style is a StiTableStyle, so an
                        // StiTableStyleFX reaching this branch is also a StiTableStyle and the
                        // cast holds.
                        var style = (StiTableStyle)this.item.SelectedStyle;
                        style.DrawStyleForGallery(g, new Rectangle(0, 0, rect.Width, rect.Height));

                        if (!this.item.IsDashboardPage && !string.IsNullOrEmpty(tableName))
                        {
                            using (Font font = new Font("Arial", 8))
                            {
                                using (StringFormat format = new StringFormat())
                                {
                                    SizeF textSize = g.MeasureString(tableName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;
                                    var rect1 = new RectangleF(rect5.Right - textSize.Width - StiScaleUI.XXI(11), rect5.Bottom - textSize.Height - StiScaleUI.YYI(12), textSize.Width + StiScaleUI.XXI(6), textSize.Height + StiScaleUI.YYI(6));
                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        g.FillRectangle(brush, rect1);
                                    }
                                    g.DrawString(tableName, font, Brushes.Black, rect1, format);
                                }
                            }
                        }
                    }
                    break;

                case StiItemType.DashboardControl:
                    // Dashboard control: a StiControlElementStyle draws itself, and a
                    // StiDialogStyle is wrapped in a StiCustomControlElementStyle to draw. This
                    // branch adds no label.
                    this.item.Bitmap = new Bitmap(rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6));
                    using (Graphics g = Graphics.FromImage(this.item.Bitmap))
                    {
                        if (this.item.SelectedStyle is StiControlElementStyle)
                        {
                            var style = (StiControlElementStyle)item.SelectedStyle;
                            style.DrawStyleForGallery(g, new Rectangle(0, 0, rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6)));
                        }
                        else if (this.item.SelectedStyle is StiDialogStyle)
                        {
                            var style = new StiCustomControlElementStyle((StiDialogStyle)this.item.SelectedStyle);
                            style.DrawStyleForGallery(g, new Rectangle(0, 0, rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6)));
                        }
                    }
                    break;

                case StiItemType.DashboardIndicator:
                    this.item.Bitmap = new Bitmap(rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6));
                    using (Graphics g = Graphics.FromImage(this.item.Bitmap))
                    {
                        string indicatorStyleName = null;
                        // The element style is drawn with a fixed true as its fourth argument,
                        // while the wrapper around a plain StiIndicatorStyle gets IsDashboardPage
                        // there. Both pass the item's IndicatorFontIcons, and both use the style's
                        // LocalizedName as the label.
                        if (this.item.SelectedStyle is StiIndicatorElementStyle)
                        {
                            var style = (StiIndicatorElementStyle)this.item.SelectedStyle;
                            style.DrawStyleForGallery(g, new Rectangle(0, 0, rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6)), this.item.IndicatorFontIcons, true, false);
                            indicatorStyleName = style.LocalizedName;
                        }
                        else if (this.item.SelectedStyle is StiIndicatorStyle)
                        {
                            var style = new StiCustomIndicatorElementStyle((StiIndicatorStyle)this.item.SelectedStyle);
                            style.DrawStyleForGallery(g, new Rectangle(0, 0, rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6)), this.item.IndicatorFontIcons, this.item.IsDashboardPage, false);
                            indicatorStyleName = style.LocalizedName;
                        }

                        // The auto-style text replaces the localized name even when neither style
                        // branch above matched.
                        if (this.item.IsDashboardAutoStyle)
                            indicatorStyleName = Loc.GetEnum("StiGaugeCalculationModeAuto");

                        if (!string.IsNullOrEmpty(indicatorStyleName))
                        {
                            using (Font font = new Font("Arial", 8))
                            {
                                using (StringFormat format = new StringFormat())
                                {
                                    SizeF textSize = g.MeasureString(indicatorStyleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;
                                    // Offsets come from rect, which is XXI(6) wider than the
                                    // bitmap. With identity helpers the box's right edge is
                                    // rect.Width - 12 + 6, which lands exactly on the bitmap's
                                    // right edge, and its bottom likewise.
                                    var rectIndicator = new RectangleF(rect.Width - textSize.Width - StiScaleUI.XXI(12), rect.Height - textSize.Height - StiScaleUI.YYI(12), textSize.Width + StiScaleUI.XXI(6), textSize.Height + StiScaleUI.YYI(6));
                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        g.FillRectangle(brush, rectIndicator);
                                    }

                                    g.DrawString(indicatorStyleName, font, Brushes.Black, rectIndicator, format);
                                }
                            }
                        }
                    }
                    break;

                case StiItemType.DashboardProgress:
                    this.item.Bitmap = new Bitmap(rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6));
                    using (Graphics g = Graphics.FromImage(this.item.Bitmap))
                    {
                        string progressStyleName = null;
                        // Anything that is not a StiProgressElementStyle is cast to
                        // StiProgressStyle. InitImage sends a StiProgressStyle here only on a
                        // dashboard page. The item's ProgressMode is passed to the drawing call in
                        // both branches.
                        if (this.item.SelectedStyle is StiProgressElementStyle)
                        {
                            var style = (StiProgressElementStyle)this.item.SelectedStyle;
                            style.DrawStyleForGallery(g, new Rectangle(0, 0, rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6)), this.item.ProgressMode);
                            progressStyleName = style.LocalizedName;
                        }
                        else
                        {
                            var style = new StiCustomProgressElementStyle((StiProgressStyle)this.item.SelectedStyle);
                            style.DrawStyleForGallery(g, new Rectangle(0, 0, rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6)), this.item.ProgressMode);
                            progressStyleName = style.LocalizedName;
                        }

                        if (this.item.IsDashboardAutoStyle)
                            progressStyleName = Loc.GetEnum("StiGaugeCalculationModeAuto");

                        if (!string.IsNullOrEmpty(progressStyleName))
                        {
                            using (Font font = new Font("Arial", 8))
                            {
                                using (StringFormat format = new StringFormat())
                                {
                                    SizeF textSize = g.MeasureString(progressStyleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;
                                    // With 14-unit offsets and identity helpers, the box ends 2
                                    // units inside the bitmap's right and bottom edges (rect.Width
                                    // - 14 + 6 against a bitmap width of rect.Width - 6).
                                    var rectIndicator = new RectangleF(rect.Width - textSize.Width - StiScaleUI.XXI(14), rect.Height - textSize.Height - StiScaleUI.YYI(14), textSize.Width + StiScaleUI.XXI(6), textSize.Height + StiScaleUI.YYI(6));
                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        g.FillRectangle(brush, rectIndicator);
                                    }

                                    g.DrawString(progressStyleName, font, Brushes.Black, rectIndicator, format);
                                }
                            }
                        }
                    }
                    break;

                case StiItemType.DashboardTable:
                    this.item.Bitmap = new Bitmap(rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6));
                    using (Graphics g = Graphics.FromImage(this.item.Bitmap))
                    {
                        string tableStyleName = null;
                        // A plain StiTableStyle reaches this branch only on a dashboard page,
                        // where it is wrapped in a StiCustomTableElementStyle.
                        if (this.item.SelectedStyle is StiTableElementStyle)
                        {
                            var style = (StiTableElementStyle)this.item.SelectedStyle;
                            style.DrawStyleForGallery(g, new Rectangle(0, 0, rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6)));
                            tableStyleName = style.LocalizedName;
                        }
                        else if (this.item.SelectedStyle is StiTableStyle)
                        {
                            var style = new StiCustomTableElementStyle((StiTableStyle)this.item.SelectedStyle);
                            style.DrawStyleForGallery(g, new Rectangle(0, 0, rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6)));
                            tableStyleName = style.LocalizedName;
                        }

                        if (this.item.IsDashboardAutoStyle)
                            tableStyleName = Loc.GetEnum("StiGaugeCalculationModeAuto");

                        if (!string.IsNullOrEmpty(tableStyleName))
                        {
                            using (Font font = new Font("Arial", 8))
                            {
                                using (StringFormat format = new StringFormat())
                                {
                                    SizeF textSize = g.MeasureString(tableStyleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;
                                    // With offsets 27 and 16 and identity helpers, the box ends 15
                                    // units inside the bitmap's right edge and 4 units above its
                                    // bottom edge.
                                    var rectIndicator = new RectangleF(rect.Width - textSize.Width - StiScaleUI.XXI(27), rect.Height - textSize.Height - StiScaleUI.YYI(16), textSize.Width + StiScaleUI.XXI(6), textSize.Height + StiScaleUI.YYI(6));
                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        g.FillRectangle(brush, rectIndicator);
                                    }

                                    g.DrawString(tableStyleName, font, Brushes.Black, rectIndicator, format);
                                }
                            }
                        }
                    }
                    break;

                case StiItemType.DashboardPivot:
                    this.item.Bitmap = new Bitmap(rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6));
                    using (Graphics g = Graphics.FromImage(this.item.Bitmap))
                    {
                        string pivotStyleName = null;
                        // A StiCrossTabStyle on a dashboard page is previewed as a pivot through
                        // StiCustomPivotElementStyle.
                        if (this.item.SelectedStyle is StiPivotElementStyle)
                        {
                            var style = (StiPivotElementStyle)this.item.SelectedStyle;
                            style.DrawStyleForGallery(g, new Rectangle(0, 0, rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6)));
                            pivotStyleName = style.LocalizedName;
                        }
                        else if (this.item.SelectedStyle is StiCrossTabStyle)
                        {
                            var style = new StiCustomPivotElementStyle((StiCrossTabStyle)this.item.SelectedStyle);
                            style.DrawStyleForGallery(g, new Rectangle(0, 0, rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6)));
                            pivotStyleName = style.LocalizedName;                        
                        }

                        if (this.item.IsDashboardAutoStyle)
                            pivotStyleName = Loc.GetEnum("StiGaugeCalculationModeAuto");

                        if (!string.IsNullOrEmpty(pivotStyleName))
                        {
                            using (Font font = new Font("Arial", 8))
                            {
                                using (StringFormat format = new StringFormat())
                                {
                                    SizeF textSize = g.MeasureString(pivotStyleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;
                                    // Same placement as the dashboard table label: 27 units from
                                    // the right and 16 from the bottom of rect.
                                    var rectIndicator = new RectangleF(rect.Width - textSize.Width - StiScaleUI.XXI(27), rect.Height - textSize.Height - StiScaleUI.YYI(16), textSize.Width + StiScaleUI.XXI(6), textSize.Height + StiScaleUI.YYI(6));
                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        g.FillRectangle(brush, rectIndicator);
                                    }
                                    g.DrawString(pivotStyleName, font, Brushes.Black, rectIndicator, format);
                                }
                            }
                        }
                    }
                    break;

                case StiItemType.DashboardPage:
                    // Dashboard page styles draw themselves with no label. The cast relies on
                    // InitImage sending only StiDashboardStyle here.
                    this.item.Bitmap = new Bitmap(rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6));
                    using (Graphics g = Graphics.FromImage(this.item.Bitmap))
                    {
                        var dashboardStyle = (StiDashboardStyle)this.item.SelectedStyle;
                        dashboardStyle.DrawStyleForGallery(g, new Rectangle(0, 0, rect.Width - StiScaleUI.XXI(6), rect.Height - StiScaleUI.YYI(6)));
                    }
                    break;
            }
		}

        /// <summary>
        /// Must run before the tile is painted with a style, because OnPaint only draws item.Bitmap
        /// for most style kinds. With no selected style it does nothing, and OnPaint shows the text
        /// looked up by Loc.GetReport with key No.
        /// </summary>
        public void InitImage()
        {
            if (this.item.SelectedStyle != null)
			{
                var rect = base.ClientRectangle;
                // One extra pixel of height is added; every bitmap size in InitImageSample is
                // derived from this enlarged rect.
                rect.Height++;
                
                // Order matters. The dashboard-page checks for StiProgressStyle, StiTableStyle and
                // StiCrossTabStyle come before the plain Table and CrossTab checks. So a
                // StiTableStyle previews as a dashboard table element on a dashboard page and as a
                // report table elsewhere. A style matching none of the checks leaves item.Bitmap
                // unchanged.
                if (this.item.SelectedStyle is Stimulsoft.Report.Chart.StiChartStyle || this.item.SelectedStyle is StiChartStyle)
				{
					InitImageSample(rect, StiItemType.Chart);
				}
                else if (this.item.SelectedStyle is StiGaugeStyleXF || this.item.SelectedStyle is StiGaugeStyle)
				{
					InitImageSample(rect, StiItemType.Gauge);
				}
                else if (this.item.SelectedStyle is StiMapStyle)
				{
					InitImageSample(rect, StiItemType.Map);
				}
                else if (this.item.SelectedStyle is StiControlElementStyle || this.item.SelectedStyle is StiDialogStyle)
                {
                    InitImageSample(rect, StiItemType.DashboardControl);
                }
                else if (this.item.SelectedStyle is StiIndicatorElementStyle || this.item.SelectedStyle is StiIndicatorStyle)
                {
                    InitImageSample(rect, StiItemType.DashboardIndicator);
                }
                else if (this.item.SelectedStyle is StiProgressElementStyle || this.item.IsDashboardPage && this.item.SelectedStyle is StiProgressStyle)
                {
                    InitImageSample(rect, StiItemType.DashboardProgress);
                }
                else if (this.item.SelectedStyle is StiTableElementStyle || this.item.IsDashboardPage && this.item.SelectedStyle is StiTableStyle)
                {
                    InitImageSample(rect, StiItemType.DashboardTable);
                }
                else if (this.item.SelectedStyle is StiPivotElementStyle || this.item.IsDashboardPage && this.item.SelectedStyle is StiCrossTabStyle)
                {
                    InitImageSample(rect, StiItemType.DashboardPivot);
                }
                else if (this.item.SelectedStyle is StiTableStyle)
				{
					InitImageSample(rect, StiItemType.Table);
				}
                else if (this.item.SelectedStyle is StiCrossTabStyle)
                {
                    InitImageSample(rect, StiItemType.CrossTab);
                }
                else if (this.item.SelectedStyle is StiDashboardStyle)
                {
                    InitImageSample(rect, StiItemType.DashboardPage);
                }
			}
		}
		#endregion
		
		#region Methods.override
		/// <summary>
		/// Paints the background and any hover or selection decoration, then one of four things:
		/// the auto-style text, the preview bitmap, a style drawn directly, or the No text. The
		/// bitmap checks follow InitImage's type order, and each returns after drawing.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			Rectangle rect = ClientRectangle;

			Color foreColor = StiUX.ItemForeground;
			StiDrawing.FillRectangle(g, StiUX.ItemBackground, rect);
			
			// Hover colours depend on AllowSelection: selectable tiles use the MouseOver pair,
			// other tiles the ActiveMouseOver pair.
			if (this.item.IsMouseOver)
			{
                foreColor = this.AllowSelection ? StiUX.ItemForegroundMouseOver : StiUX.ItemForegroundActiveMouseOver;
                StiButtonHelper.DrawButtonBackground(g, rect, this.AllowSelection ? StiUX.ItemBackgroundMouseOver : StiUX.ItemBackgroundActiveMouseOver);
			}
			
            // A selected item gets a border only when the tile allows selection.
            if (this.item.IsSelected && this.AllowSelection)
			{
                StiButtonHelper.DrawButtonBorder(g, rect, StiUX.ItemBackgroundActiveSelected, true, true);
			}

            // Auto-style tiles show only the localized text, in a rect shrunk by I10 on every
            // side, and skip any preview. The border is drawn around that shrunk rect only when
            // the tile is neither hovered nor drawn as selected.
            if (this.item.IsDashboardAutoStyle)
            {
                rect.Inflate(-StiScaleUI.I10, -StiScaleUI.I10);

                using (Font font = new Font("Arial", 8))
                {
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        format.Trimming = StringTrimming.None;
                        StiDrawing.DrawString(g, Loc.GetEnum("StiGaugeCalculationModeAuto"), font, foreColor,
                            rect, format);
                    }
                }

                if (!this.item.IsMouseOver && (!this.item.IsSelected || !this.AllowSelection))
                    StiButtonHelper.DrawButtonBorder(g, rect, StiUX.ItemBorder);

                return;
            }

            if (this.item.SelectedStyle != null)
			{
                // Bitmap previews are stretched into the client rect inset by I3 on each side. For
                // a 100 by 60 tile with I3 = 3 and I6 = 6 that is (3, 3, 94, 54).
                var imageRect = new Rectangle(rect.X + StiScaleUI.I3, rect.Y + StiScaleUI.I3, rect.Width - StiScaleUI.I6, rect.Height - StiScaleUI.I6);

                if (this.item.SelectedStyle is Stimulsoft.Report.Chart.StiChartStyle || this.item.SelectedStyle is StiChartStyle)
				{
                    g.DrawImage(this.item.Bitmap, imageRect);
                    return;
				}
                
                if (this.item.SelectedStyle is StiGaugeStyleXF || this.item.SelectedStyle is StiGaugeStyle)
				{
                    g.DrawImage(this.item.Bitmap, imageRect);
                    return;
				}
                
                if (this.item.SelectedStyle is StiMapStyle)
				{
                    g.DrawImage(this.item.Bitmap, imageRect);
                    return;
				}
                
                if (this.item.SelectedStyle is StiControlElementStyle || this.item.SelectedStyle is StiDialogStyle)
                {
                    g.DrawImage(this.item.Bitmap, imageRect);
                    return;
                }
                
                if (this.item.SelectedStyle is StiIndicatorElementStyle || this.item.SelectedStyle is StiIndicatorStyle)
                {
                    g.DrawImage(this.item.Bitmap, imageRect);
                    return;
                }
                
                // Dashboard-only progress, table and pivot checks mirror InitImage, so a style
                // previewed there as a dashboard element is drawn here from the same bitmap.
                if (this.item.SelectedStyle is StiProgressElementStyle || this.item.IsDashboardPage && this.item.SelectedStyle is StiProgressStyle)
                {
                    g.DrawImage(this.item.Bitmap, imageRect);
                    return;
                }
                
                if (this.item.SelectedStyle is StiTableElementStyle || this.item.IsDashboardPage && this.item.SelectedStyle is StiTableStyle)
                {
                    g.DrawImage(this.item.Bitmap, imageRect);
                    return;
                }

                if (this.item.SelectedStyle is StiCardsElementStyle || this.item.IsDashboardPage && this.item.SelectedStyle is StiCardsStyle)
                {
                    g.DrawImage(this.item.Bitmap, imageRect);
                    return;
                }

                if (this.item.SelectedStyle is StiPivotElementStyle || this.item.IsDashboardPage && this.item.SelectedStyle is StiCrossTabStyle)
                {
                    g.DrawImage(this.item.Bitmap, imageRect);
                    return;
                }

                // Report table and crosstab bitmaps were rendered at full tile size, so they are
                // drawn into the whole rect without an inset.
                if (this.item.SelectedStyle is StiTableStyle)
				{
					g.DrawImage(this.item.Bitmap, rect);
					return;
				}

                if (this.item.SelectedStyle is StiCrossTabStyle)
                {
                    g.DrawImage(this.item.Bitmap, rect);
                    return;
                }

                if (this.item.SelectedStyle is StiDashboardStyle)
                {
                    g.DrawImage(this.item.Bitmap, imageRect);
                    return;
                }

                // Any other style type draws itself straight onto the tile through
                // StiBaseStyle.DrawStyle, with no bitmap involved.
                StiBaseStyle.DrawStyle(e.Graphics, rect, this.item.SelectedStyle , DrawItemState.None,
                    false,
                    false);
                return;
			}
			else
			{
                // With no selected style the tile shows the localized No text, centred and
                // untrimmed, in the current foreground colour.
                using (Font font = new Font("Arial", 8))
                {
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        format.Trimming = StringTrimming.None;
                        StiDrawing.DrawString(g, Loc.GetReport("No"), font, foreColor,
                            rect,
                            format);
                    }
                }

				// The plain border is drawn only when the tile is neither hovered nor drawn as
				// selected. It is inset by I1 on each side, so it sits inside the tile's edge.
				if (!this.item.IsMouseOver)
				{
					if (!this.item.IsSelected || !this.AllowSelection)
					{
                        Rectangle newRect = new Rectangle(rect.X + StiScaleUI.I1, rect.Y + StiScaleUI.I1, rect.Width - StiScaleUI.I2, rect.Height - StiScaleUI.I2);
                        StiButtonHelper.DrawButtonBorder(g, newRect, StiUX.ItemBorder);
					}
				}
			}
		}

		/// <summary>
		/// The hover flag lives on the item rather than on the control; Invalidate repaints with
		/// the normal colours.
		/// </summary>
		protected override void OnMouseLeave(System.EventArgs e)
		{
			base.OnMouseLeave(e);
            this.item.IsMouseOver = false;
			Invalidate();
		}
		
		/// <summary>
		/// Sets the item's hover flag and repaints, so OnPaint picks up the mouse-over background
		/// and foreground.
		/// </summary>
		protected override void OnMouseEnter(System.EventArgs e)
		{
			base.OnMouseEnter(e);
            this.item.IsMouseOver = true;
			Invalidate();
		}
		
		/// <summary>
		/// The click event fires on mouse press, for any button, rather than on release.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			ButtonClick?.Invoke(this, EventArgs.Empty);
		}
		#endregion

		#region Events
		/// <summary>
		/// Raised from OnMouseDown with EventArgs.Empty; the sender is this tile.
		/// </summary>
		public event EventHandler ButtonClick;
		#endregion

		#region StiComponentStyleButton.ctor()
		/// <summary>
		/// Double buffering together with painting only in WM_PAINT avoids flicker when hover
		/// changes repaint the tile. The item is kept by reference, so InitImage writes its Bitmap
		/// into the caller's item, and hover state set here is visible to the caller too.
		/// </summary>
		public StiComponentStyleButton(StiComponentStyleItem item, bool allowSelection = true)
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            this.item = item;
            this.AllowSelection = allowSelection;
		}
		#endregion
	}
}
