/*
 * Builds WPF preview images for report styles: the kind of style picks a sample component (chart,
 * gauge, map, cross tab, indicator, progress, table or generic component), which is drawn into a
 * GDI+ bitmap, labelled with the style name and turned into a PNG-backed BitmapImage. Control runs
 * Draw → GetSource → InitImageSample, which calls the GetChart, GetGauge or GetCrossTabStyles
 * helpers and then GetTextRectangle and ToBitmapImage. A hidden report and its sample chart,
 * gauges and cross tab are static, created on first use and shared by every instance, so each
 * preview reconfigures them before drawing. StiStyleBasedHelper.WindowsScaleInternal is set just
 * before style drawing and reset to null afterwards.
 */
extern alias StiReportDesign;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Gauge.Painters;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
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
using Image = System.Windows.Controls.Image;
using ImageSource = System.Windows.Media.ImageSource;
using Stretch = System.Windows.Media.Stretch;
using StiTableStyle = Stimulsoft.Report.StiTableStyle;
using StiStyleBasedHelper = StiReportDesign::Stimulsoft.Report.Design.Styles.StiStyleBasedHelper;

namespace ObtaFen.Styles
{
    /// <summary>
    /// Holds one style plus the report it came from, and renders that style as a preview image at
    /// 170 logical units wide and 50 (or 30) high, scaled by the UI scale factor into bitmap
    /// pixels.
    /// </summary>
    internal sealed class StiStyleItem
    {
        #region Methods
        /// <summary>
        /// The style to preview; when null, GetSource falls through to the None branch, which draws
        /// a text-only placeholder.
        /// </summary>
        public StiBaseStyle SelectedStyle { get; }

        /// <summary>
        /// Sample chart shared by all instances; GetChart creates it once and resets its look on
        /// every call, so its state left over from the last preview does not carry into the next.
        /// </summary>
        internal static StiChart GlobalChart { get; set; }

        /// <summary>
        /// Hidden report created on first need by GetChart, GetGauge or GetCrossTabStyles; the
        /// chart, the default gauge and the cross tab are placed on its first page.
        /// </summary>
        private static StiReport globalReport;

        /// <summary>
        /// Read only when a typed gauge is first created in GetGauge; once that gauge is cached,
        /// changing this flag has no effect on it.
        /// </summary>
        public bool AddGaugeRange { get; set; }

        /// <summary>
        /// Fallback radial gauge, built by hand in GetGauge when GaugeType is null.
        /// </summary>
        private static StiGauge globalDefaultGauge;

        /// <summary>
        /// Sample cross tab shared by all instances and hosted on the hidden report.
        /// </summary>
        private static StiCrossTab globalCrossTab;

        /// <summary>
        /// Cached gauges for each StiGaugeType handled in GetGauge, each one initialized on first
        /// request and then reused.
        /// </summary>
        private static StiGauge globalFullCircularGauge;

        private static StiGauge globalHalfCircularGauge;

        private static StiGauge globalLinearGauge;

        private static StiGauge globalHorizontalLinearGauge;

        private static StiGauge globalBulletGauge;

        /// <summary>
        /// Source report whose styles are copied into the hidden report before a gauge is drawn,
        /// and which is passed to the map sample helper.
        /// </summary>
        private StiReport report;

        /// <summary>
        /// Logical size of the preview; width starts at 0 and both constructors set it to 170,
        /// while height keeps its initializer value of 50 unless the empty-item constructor sets
        /// 30.
        /// </summary>
        private int width, height = 50;

        /// <summary>
        /// When true, GetTextRectangle pushes the name label further left and lower, which leaves
        /// room at the right edge.
        /// </summary>
        private bool alignNameForDropDownButton;

        /// <summary>
        /// Chooses which cached gauge GetGauge returns; null selects the hand-built default radial
        /// gauge.
        /// </summary>
        public StiGaugeType? GaugeType { get; set; }

        /// <summary>
        /// Fills an empty chart with sample series of the area's default type so that the style has
        /// something to colour.
        /// </summary>
        private static void AddDefaultSeries(StiChart chart)
        {
            // Runs only on an empty series list, so repeated calls on the shared chart never pile
            // up extra series.
            if (chart.Series.Count == 0)
            {
                var seriesType = chart.Area.GetDefaultSeriesType();
                var series = (StiSeries)StiActivator.CreateObject(seriesType);
                series.ShowShadow = false;
                chart.Series.Add(series);

                // A funnel area keeps a single series; every other series type gets a second one,
                // giving the preview two coloured series.
                if (!(series is StiFunnelSeries))
                {
                    series = StiActivator.CreateObject(seriesType) as StiSeries;
                    chart.Series.Add(series);
                    series.ShowShadow = false;

                    // Re-applies the chart style so the freshly created series take their colours
                    // from it.
                    chart.Series.ApplyStyle(chart.Style);
                }
            }
        }

        /// <summary>
        /// Returns the shared chart stripped to its plot: legend, labels, title, table, axes and
        /// background fills are all turned off, while grid lines and interlacing stay open to the
        /// style.
        /// </summary>
        private static StiChart GetChart()
        {
            // The hidden report is created lazily here and in the other helpers, so whichever of
            // them runs first creates it.
            if (globalReport == null) globalReport = StiReport.CreateNewReport();

            // The chart is created and placed on the hidden report's first page only once; later
            // calls reuse the same instance.
            if (GlobalChart == null)
            {
                GlobalChart = new StiChart();
                globalReport.Pages[0].Components.Add(GlobalChart);
            }
            // These flags are set again after the style is applied below, so the chart ends up
            // with legend and series labels hidden no matter what the style sets.
            GlobalChart.Legend.Visible = false;
            GlobalChart.SeriesLabels.Visible = false;

            // Only axis areas have axes and grid lines to adjust; other area types, for example
            // pie or funnel, skip this block.
            if (GlobalChart.Area is StiAxisArea axisArea)
            {
                // Axes are switched off and minor grid lines hidden, but AllowApplyStyle is turned
                // on for grid lines and interlacing so the previewed style still colours them.
                axisArea.AxisCore.SwitchOff();
                axisArea.XAxis.StartFromZero = true;
                axisArea.GridLinesHorRight.Visible = false;
                axisArea.GridLinesHor.MinorVisible = false;
                axisArea.GridLinesVert.MinorVisible = false;
                axisArea.GridLinesHorRight.MinorVisible = false;
                axisArea.GridLinesHor.AllowApplyStyle = true;
                axisArea.GridLinesVert.AllowApplyStyle = true;
                axisArea.GridLinesHorRight.AllowApplyStyle = true;
                axisArea.InterlacingHor.AllowApplyStyle = true;
                axisArea.InterlacingVert.AllowApplyStyle = true;
            }

            // Added after the area setup, so the series type follows whatever area the chart
            // currently has.
            AddDefaultSeries(GlobalChart);

            // Clear all appearance components
            GlobalChart.ConstantLines.Clear();
            // Constant lines and strips are cleared so the sample shows only series and grid.
            GlobalChart.Strips.Clear();

            // Apply selected style
            GlobalChart.Core.ApplyStyle(GlobalChart.Style);

            // Switch off appearance when is applied style by IStiStyle interface
            GlobalChart.Brush = new StiEmptyBrush();
            // Empty brushes for the chart and its area let the white background that
            // InitImageSample clears the bitmap to show through.
            GlobalChart.Area.Brush = new StiEmptyBrush();
            GlobalChart.Legend.Visible = false;
            GlobalChart.SeriesLabels.Visible = false;
            GlobalChart.Title.Visible = false;
            GlobalChart.Table.Visible = false;

            GlobalChart.AllowApplyStyle = true;
            GlobalChart.Area.AllowApplyStyle = true;

            // The caller then assigns the selected style and applies it again before drawing.
            return GlobalChart;
        }

        /// <summary>
        /// Returns a gauge for the current GaugeType after loading the current report's styles into
        /// the hidden report.
        /// </summary>
        private StiGauge GetGauge()
        {
            if (globalReport == null) globalReport = StiReport.CreateNewReport();

            // Cleared and refilled on every call, so the hidden report holds only the current
            // report's styles; with no report, or a report without styles, it ends up empty.
            globalReport.Styles.Clear();

            if (report != null && report.Styles.Count > 0)
                globalReport.Styles.AddRange(report.Styles);

            // Each gauge type has its own cache slot; the gauge is built by
            // StiGaugeV2InitHelper.Init on first use with the AddGaugeRange value at that moment
            // and then returned unchanged.
            if (GaugeType != null)
            {
                switch (GaugeType)
                {
                    case StiGaugeType.FullCircular:
                        if (globalFullCircularGauge == null)
                        {
                            globalFullCircularGauge = new StiGauge();
                            StiGaugeV2InitHelper.Init(globalFullCircularGauge, StiGaugeType.FullCircular, AddGaugeRange, true);
                        }
                        return globalFullCircularGauge;

                    case StiGaugeType.HalfCircular:
                        if (globalHalfCircularGauge == null)
                        {
                            globalHalfCircularGauge = new StiGauge();
                            StiGaugeV2InitHelper.Init(globalHalfCircularGauge, StiGaugeType.HalfCircular, AddGaugeRange, true);
                        }
                        return globalHalfCircularGauge;

                    case StiGaugeType.Linear:
                        if (globalLinearGauge == null)
                        {
                            globalLinearGauge = new StiGauge();
                            StiGaugeV2InitHelper.Init(globalLinearGauge, StiGaugeType.Linear, AddGaugeRange, true);
                        }
                        return globalLinearGauge;

                    // HorizontalLinear and Bullet each have their own cached gauge.
                    case StiGaugeType.HorizontalLinear:
                        if (globalHorizontalLinearGauge == null)
                        {
                            globalHorizontalLinearGauge = new StiGauge();
                            StiGaugeV2InitHelper.Init(globalHorizontalLinearGauge, StiGaugeType.HorizontalLinear, AddGaugeRange, true);
                        }
                        return globalHorizontalLinearGauge;

                    case StiGaugeType.Bullet:
                        if (globalBulletGauge == null)
                        {
                            globalBulletGauge = new StiGauge();
                            StiGaugeV2InitHelper.Init(globalBulletGauge, StiGaugeType.Bullet, AddGaugeRange, true);
                        }
                        return globalBulletGauge;
                }
            }

            // Reached when GaugeType is null or holds a value the switch above does not handle;
            // both cases return this default gauge.
            if (globalDefaultGauge == null)
            {
                globalDefaultGauge = new StiGauge();
                // A radial scale from 0 to 100, centred in the gauge, with minor steps of 5 and a
                // sweep of 340 degrees starting at angle 0; its brushes are semi-transparent
                // white.
                var scaleRadial = new StiRadialScale()
                {
                    Center = new PointF(0.5f, 0.5f),
                    EndWidth = 0.05f,
                    Maximum = 100,
                    MinorInterval = 5,
                    StartAngle = 0,
                    StartWidth = 0.05f,
                    SweepAngle = 340,
                    BorderBrush = new StiSolidBrush(Color.FromArgb(150, 255, 255, 255)),
                    Brush = new StiSolidBrush(Color.FromArgb(50, 255, 255, 255))
                };
                globalDefaultGauge.Scales.Add(scaleRadial);

                // The needle is tied to the radial scale both by its Scale property and by being
                // added to the scale's items below.
                var needleIndicator1 = new StiNeedle
                {
                    Scale = scaleRadial,
                    CapBorderWidth = 2f,
                    CenterPoint = new PointF(0f, 0f),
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

                // Create radial tickmark major
                var tickMarkRadial = new StiRadialTickMarkMajor
                {
                    BorderWidth = 0,
                    OffsetAngle = -2,
                    Placement = StiPlacement.Overlay,
                        RelativeHeight = 0.03f,
                        RelativeWidth = 0.06f,
                        Skin = StiTickMarkSkin.Inclined,
                        BorderBrush = new StiSolidBrush(Color.FromArgb(255, 38, 68, 120)),
                        Brush = new StiSolidBrush(Color.FromArgb(255, 38, 68, 120)),
                        CustomSkin = null,
                        MaximumValue = null,
                        MinimumValue = null,
                        SkipIndicesObj = null,
                        SkipValuesObj = null
                };

                // Create radial ticklabel major
                var tickLabelRadial = new StiRadialTickLabelMajor
                {
                    Font = new Font("Arial", 10),
                    MaximumValue = null,
                    MinimumValue = null,
                    SkipIndicesObj = null,
                    SkipValuesObj = null,
                    TextBrush = new StiSolidBrush(Color.FromArgb(255, 51, 71, 91)),
                    TextFormat = null
                };

                // Tick marks, tick labels and the needle are added as items of the single scale.
                scaleRadial.Items.Add(tickMarkRadial);
                scaleRadial.Items.Add(tickLabelRadial);
                scaleRadial.Items.Add(needleIndicator1);

                // Of all the gauges, only this default one is placed on the hidden report's page;
                // the typed gauges above are returned without being added.
                globalReport.Pages[0].Components.Add(globalDefaultGauge);
            }

            return globalDefaultGauge;
        }

        /// <summary>
        /// Returns the shared cross tab, creating it on the hidden report's first page on the first
        /// call.
        /// </summary>
        private static StiCrossTab GetCrossTabStyles()
        {
            if (globalReport == null) globalReport = StiReport.CreateNewReport();

            if (globalCrossTab == null)
            {
                globalCrossTab = new StiCrossTab();
                globalReport.Pages[0].Components.Add(globalCrossTab);
            }

            return globalCrossTab;
        }

        /// <summary>
        /// Converts a GDI+ bitmap into a WPF BitmapImage by encoding it as PNG into memory and
        /// decoding that stream.
        /// </summary>
        private static BitmapImage ToBitmapImage(Bitmap netBitmap)
        {
            var stream = new MemoryStream();
            netBitmap.ConvertAndSave(stream, ImageFormat.Png);
            // Writing leaves the stream positioned at its end, so it is rewound; without this the
            // decoder would start reading at the end of the data.
            stream.Position = 0;

            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.StreamSource = stream;
            // The decode size is set to the source pixel size, so WPF decodes the image at the
            // size it was drawn.
            bitmap.DecodePixelWidth = netBitmap.Width;
            bitmap.DecodePixelHeight = netBitmap.Height;
            bitmap.EndInit();

            return bitmap;
        }

        /// <summary>
        /// Places the style-name box at the bottom-right of rect, inset by the given offsets, with
        /// 6 extra units of padding around the measured text.
        /// </summary>
        private RectangleF GetTextRectangle(RectangleF rect, SizeF textSize, int rightOffset, int bottomOffset)
        {
            // For drop-down alignment, the right inset is raised to at least 24 and the bottom
            // inset lowered to at most 6; for example, the chart's 7,7 becomes 24,6 and the cross
            // tab's 11,12 also becomes 24,6.
            if (this.alignNameForDropDownButton)
            {
                rightOffset = Math.Max(rightOffset, 24);
                bottomOffset = Math.Min(bottomOffset, 6);
            }

            // The left edge is rect.Right minus the text width minus XXI(rightOffset), and the
            // width adds XXI(6), so the box's right edge falls at rect.Right − XXI(rightOffset) +
            // XXI(6); the vertical edges follow the same pattern with YYI.
            return new RectangleF(
                rect.Right - textSize.Width - StiScaleUI.XXI(rightOffset),
                rect.Bottom - textSize.Height - StiScaleUI.YYI(bottomOffset),
                textSize.Width + StiScaleUI.XXI(6),
                textSize.Height + StiScaleUI.YYI(6));
        }

        /// <summary>
        /// Draws the preview for one item kind into a bitmap of the scaled size, overlays the style
        /// name in a translucent white box and returns the result as a BitmapImage; unhandled kinds
        /// return null.
        /// </summary>
        private ImageSource InitImageSample(StiItemType itemType, bool isNullStyle)
        {
            var currentSystemScaleId = StiScaleUI.Id;
            // The logical size is multiplied by the UI scale factor and truncated; for example,
            // 170×50 at factor 1.5 gives a 255×75 bitmap.
            var widthScaled = (int)(this.width * StiScaleUI.Factor);
            var heightScaled = (int)(this.height * StiScaleUI.Factor);
            var factor = StiScaleUI.Factor;

            switch (itemType)
            {
                case StiItemType.Chart:
                    {
                        var chart = GetChart();
                        // Report-level chart styles are wrapped in a StiCustomStyle whose chart
                        // style and CustomStyleName point back to them; the else branch casts
                        // directly, which only holds because GetSource sends only the two chart
                        // style types here.
                        if (SelectedStyle is Stimulsoft.Report.StiChartStyle)
                        {
                            var style = new StiCustomStyle(SelectedStyle.Name);
                            style.CustomCore.ReportChartStyle = SelectedStyle as Stimulsoft.Report.StiChartStyle;
                            chart.Style = style;
                            chart.CustomStyleName = style.CustomCore.ReportChartStyle.Name;
                            chart.Core.ApplyStyle(chart.Style);
                        }
                        else
                        {
                            chart.Style = (Stimulsoft.Report.Chart.StiChartStyle)SelectedStyle;
                            chart.Core.ApplyStyle(chart.Style);
                        }

                        // An unnamed style is labelled with its service name instead; if both are
                        // empty, no label is drawn.
                        var sampleName = string.IsNullOrEmpty(SelectedStyle.Name)
                            ? SelectedStyle.ServiceName
                            : SelectedStyle.Name;

                        var rect = new RectangleF(0, 0, widthScaled, heightScaled);
                        using (var netBitmap = new Bitmap(widthScaled, heightScaled))
                        using (var graphics = Graphics.FromImage(netBitmap))
                        {
                            graphics.Clear(Color.White);
                            // The scale hook is set only for the DrawChart call and cleared right
                            // after it, so later drawing is not affected by it.
                            StiStyleBasedHelper.WindowsScaleInternal = StiScaleUI.System;
                            chart.DrawChart(graphics, rect, false, false);
                            StiStyleBasedHelper.WindowsScaleInternal = null;

                            if (!string.IsNullOrEmpty(sampleName))
                            {
                                using (var font = new Font("Arial", 8))
                                using (var format = new StringFormat())
                                {
                                    var textSize = graphics.MeasureString(sampleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;

                                    // Chart, gauge, progress and component previews use a 7,7
                                    // inset for the label; map uses 8,8, indicator 12,12, and
                                    // cross tab and table 11,12.
                                    var textRect = GetTextRectangle(rect, textSize, 7, 7);
                                    // Alpha 200 of 255 gives a mostly opaque white backdrop, so
                                    // the name stays readable over the sample drawing.
                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        graphics.FillRectangle(brush, textRect);
                                    }

                                    graphics.DrawString(sampleName, font, Brushes.Black, textRect, format);
                                }
                            }

                            return ToBitmapImage(netBitmap);
                        }
                    }

                case StiItemType.Gauge:
                    {
                        var gauge = GetGauge();

                        // XF gauge styles are applied as built-in styles with CustomStyleName
                        // cleared; plain StiGaugeStyle values are wrapped in StiCustomGaugeStyle
                        // and referenced by that wrapper's name.
                        if (SelectedStyle is StiGaugeStyleXF gaugeStyleXF)
                        {
                            gauge.CustomStyleName = null;
                            gauge.Style = gaugeStyleXF;
                            gauge.ApplyStyle(gauge.Style);
                        }
                        else if (SelectedStyle is StiGaugeStyle gaugeStyle)
                        {
                            var style = new StiCustomGaugeStyle(gaugeStyle);
                            gauge.CustomStyleName = style.Name;
                            gauge.Style = style;
                            gauge.ApplyStyle(style);
                        }

                        var sampleName = string.IsNullOrEmpty(SelectedStyle.Name)
                            ? SelectedStyle.ServiceName
                            : SelectedStyle.Name;

                        var rect = new RectangleF(0, 0, widthScaled, heightScaled);
                        using (var netBitmap = new Bitmap(widthScaled, heightScaled))
                        using (var graphics = Graphics.FromImage(netBitmap))
                        {
                            graphics.Clear(Color.White);
                            StiStyleBasedHelper.WindowsScaleInternal = StiScaleUI.System;

                            // The painter is filled by DrawGauge and only draws into the bitmap
                            // when Render is called, so the two calls must stay in this order.
                            var painter = new StiGdiGaugeContextPainter(graphics, gauge, rect, 0.5f);
                            gauge.DrawGauge(painter);
                            painter.Render();
                            StiStyleBasedHelper.WindowsScaleInternal = null;

                            if (!string.IsNullOrEmpty(sampleName))
                            {
                                using (var font = new Font("Arial", 8))
                                using (var format = new StringFormat())
                                {
                                    var textSize = graphics.MeasureString(sampleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;

                                    var textRect = GetTextRectangle(rect, textSize, 7, 7);
                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        graphics.FillRectangle(brush, textRect);
                                    }

                                    graphics.DrawString(sampleName, font, Brushes.Black, textRect, format);
                                }
                            }

                            return ToBitmapImage(netBitmap);
                        }
                    }
                case StiItemType.Map:
                    {
                        // Builds a fresh map sample for each preview; its client rectangle is
                        // converted from hundredths of an inch using the pixel size, in the
                        // report's units.
                        var map = StiMapHelper.GetMapSample(report, "USA");
                        map.ClientRectangle = map.Report.Unit.ConvertFromHInches(new RectangleD(0, 0, widthScaled, heightScaled));

                        // FX map styles select the map's built-in style by id and clear the
                        // component style name; any other map style is referenced by name.
                        if (SelectedStyle is StiMapStyleFX mapStyleFX)
                        {
                            map.MapStyle = mapStyleFX.StyleId;
                            map.ComponentStyle = string.Empty;
                        }
                        else
                        {
                            map.ComponentStyle = SelectedStyle.Name;
                        }

                        // FX styles without a name fall back to their localized name; other map
                        // styles use their name as is, so an empty name means no label.
                        var sampleName = SelectedStyle is StiMapStyleFX mapStyleFX2
                            ? (string.IsNullOrEmpty(SelectedStyle.Name) ? mapStyleFX2.LocalizeName : SelectedStyle.Name)
                            : SelectedStyle.Name;

                        StiStyleBasedHelper.WindowsScaleInternal = StiScaleUI.System;

                        using (var netBitmap = new Bitmap(widthScaled, heightScaled))
                        using (var graphics = Graphics.FromImage(netBitmap))
                        {
                            graphics.PageUnit = GraphicsUnit.Pixel;
                            // The background comes from the map's resolved style rather than plain
                            // white, so the bitmap matches the style's backdrop.
                            graphics.Clear(StiBrush.ToColor(map.GetStyleBackground()));

                            // Map data is loaded after the style is chosen and before the painter
                            // renders.
                            map.GetMapData();

                            var painter = new StiGdiMapContextPainter(map);
                            // The graphics state is saved and restored around rendering, so any
                            // transform or clip the painter leaves behind does not shift the label
                            // drawn afterwards.
                            var state = graphics.Save();
                            painter.Render(graphics, true, new RectangleD(0, 0, widthScaled, heightScaled), true);
                            graphics.Restore(state);

                            if (!string.IsNullOrEmpty(sampleName))
                            {
                                using (var font = new Font("Arial", 8))
                                using (var format = new StringFormat())
                                {
                                    var textSize = graphics.MeasureString(sampleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;

                                    var textRect = GetTextRectangle(new RectangleF(0, 0, netBitmap.Width, netBitmap.Height), textSize, 8, 8);
                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        graphics.FillRectangle(brush, textRect);
                                    }

                                    graphics.DrawString(sampleName, font, Brushes.Black, textRect, format);
                                }
                            }

                            // In this branch the scale hook stays set through the label drawing
                            // and is cleared just before the conversion.
                            StiStyleBasedHelper.WindowsScaleInternal = null;

                            return ToBitmapImage(netBitmap);
                        }
                    }
                case StiItemType.Indicator:
                    {
                        using (var netBitmap = new Bitmap(widthScaled, heightScaled))
                        using (var graphics = Graphics.FromImage(netBitmap))
                        {
                            string sampleName = null;
                            // Element styles draw themselves directly; plain indicator styles are
                            // wrapped in StiCustomIndicatorElementStyle first. The drawing area is
                            // reduced by XXI(6) and YYI(6) at the right and bottom.
                            if (SelectedStyle is StiIndicatorElementStyle itemStyle)
                            {
                                itemStyle.DrawStyleForGallery(graphics,
                                    new Rectangle(0, 0, widthScaled - StiScaleUI.XXI(6), heightScaled - StiScaleUI.YYI(6)),
                                    StiFontIcons.Indicator, true, false);

                                sampleName = itemStyle.LocalizedName;
                            }
                            else if (SelectedStyle is StiIndicatorStyle indicatorStyle)
                            {
                                var style = new StiCustomIndicatorElementStyle(indicatorStyle);
                                style.DrawStyleForGallery(graphics,
                                    new Rectangle(0, 0, widthScaled - StiScaleUI.XXI(6), heightScaled - StiScaleUI.YYI(6)),
                                    StiFontIcons.Indicator, true, false);

                                sampleName = style.LocalizedName;
                            }

                            // If the style matches neither type, nothing is drawn and the name
                            // stays null, so the returned image has no content and no label.
                            if (!string.IsNullOrEmpty(sampleName))
                            {
                                using (var font = new Font("Arial", 8))
                                using (var format = new StringFormat())
                                {
                                    var textSize = graphics.MeasureString(sampleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;

                                    var textRect = GetTextRectangle(new RectangleF(0, 0, widthScaled, heightScaled), textSize, 12, 12);
                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        graphics.FillRectangle(brush, textRect);
                                    }

                                    graphics.DrawString(sampleName, font, Brushes.Black, textRect, format);
                                }
                            }

                            return ToBitmapImage(netBitmap);
                        }
                    }
                case StiItemType.Progress:
                    {
                        using (var netBitmap = new Bitmap(widthScaled, heightScaled))
                        using (var graphics = Graphics.FromImage(netBitmap))
                        {
                            string sampleName = null;
                            // Any style that is not a progress element style is cast to
                            // StiProgressStyle, which relies on GetSource sending only these two
                            // types here; the sample is always drawn in Pie mode.
                            if (SelectedStyle is StiProgressElementStyle itemStyle)
                            {
                                itemStyle.DrawStyleForGallery(graphics,
                                    new Rectangle(0, 0, widthScaled, heightScaled),
                                    StiProgressElementMode.Pie);

                                sampleName = itemStyle.LocalizedName;
                            }
                            else
                            {
                                var style = new StiCustomProgressElementStyle((StiProgressStyle)SelectedStyle);
                                style.DrawStyleForGallery(graphics,
                                    new Rectangle(0, 0, widthScaled, heightScaled),
                                    StiProgressElementMode.Pie);

                                sampleName = style.LocalizedName;
                            }

                            if (!string.IsNullOrEmpty(sampleName))
                            {
                                using (var font = new Font("Arial", 8))
                                using (var format = new StringFormat())
                                {
                                    var textSize = graphics.MeasureString(sampleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;

                                    var textRect = GetTextRectangle(new RectangleF(0, 0, widthScaled, heightScaled), textSize, 7, 7);
                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        graphics.FillRectangle(brush, textRect);
                                    }

                                    graphics.DrawString(sampleName, font, Brushes.Black, textRect, format);
                                }
                            }

                            return ToBitmapImage(netBitmap);
                        }
                    }
                case StiItemType.CrossTab:
                    {
                        var crossTab = GetCrossTabStyles();
                        // The shared cross tab is resized to the preview in the same way as the
                        // map.
                        crossTab.ClientRectangle = crossTab.Report.Unit.ConvertFromHInches(new RectangleD(0, 0, widthScaled, heightScaled));

                        // Unnamed cross-tab styles are identified by their colour's position in
                        // the designer palette; a colour not found there (IndexOf returns −1)
                        // falls back to index 0, the first palette entry.
                        if (string.IsNullOrEmpty(SelectedStyle.Name))
                        {
                            var listColors = new List<Color>(StiOptions.Designer.CrossTab.StyleColors);
                            var color = ((StiCrossTabStyle)SelectedStyle).Color;
                            var index = listColors.IndexOf(color);
                            if (index == -1)
                            {
                                index = 0;
                            }
                            crossTab.CrossTabStyleIndex = index;
                        }
                        else
                        {
                            crossTab.CrossTabStyle = SelectedStyle.Name;
                        }

                        string sampleName;
                        if (string.IsNullOrEmpty(SelectedStyle.Name))
                        {
                            // For a colour built from ARGB values, Color.Name is eight hex digits
                            // such as "ff123456"; when the alpha is fully opaque the "ff" is
                            // stripped, leaving "123456". Named colours such as "Red" fail the
                            // length check and keep their name.
                            sampleName = ((StiCrossTabStyle)SelectedStyle).Color.Name;

                            if (!string.IsNullOrEmpty(sampleName) && sampleName.Length == 8 && sampleName.StartsWith("ff"))
                                sampleName = sampleName.Substring(2);
                        }
                        else sampleName = SelectedStyle.Name;

                        using (var netBitmap = new Bitmap(widthScaled, heightScaled))
                        using (var graphics = Graphics.FromImage(netBitmap))
                        {
                            graphics.Clear(Color.White);
                            StiStyleBasedHelper.WindowsScaleInternal = StiScaleUI.System;
                            ((StiCrossTabStyle)SelectedStyle).DrawStyleForGallery(graphics, new Rectangle(0, 0, widthScaled, heightScaled));
                            StiStyleBasedHelper.WindowsScaleInternal = null;

                            if (!string.IsNullOrEmpty(sampleName))
                            {
                                using (var font = new Font("Arial", 8))
                                using (var format = new StringFormat())
                                {
                                    var textSize = graphics.MeasureString(sampleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;

                                    var rectImage = new RectangleF(0, 0, widthScaled, heightScaled);
                                    var textRect = GetTextRectangle(rectImage, textSize, 11, 12);
                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        graphics.FillRectangle(brush, textRect);
                                    }

                                    graphics.DrawString(sampleName, font, Brushes.Black, textRect, format);
                                }
                            }

                            return ToBitmapImage(netBitmap);
                        }
                    }
                case StiItemType.Table:
                    {
                        // FX table styles are labelled with their style id; other table styles use
                        // their name, or the service name when the name is empty.
                        var sampleName = SelectedStyle is StiTableStyleFX tableStyleFX
                            ? tableStyleFX.StyleId.ToString()
                            : (string.IsNullOrEmpty(SelectedStyle.Name) ? SelectedStyle.ServiceName : SelectedStyle.Name);

                        using (var netBitmap = new Bitmap(widthScaled, heightScaled))
                        using (var graphics = Graphics.FromImage(netBitmap))
                        {
                            graphics.Clear(Color.White);
                            StiStyleBasedHelper.WindowsScaleInternal = StiScaleUI.System;
                            ((StiTableStyle)SelectedStyle).DrawStyleForGallery(graphics, new Rectangle(0, 0, widthScaled, heightScaled));
                            StiStyleBasedHelper.WindowsScaleInternal = null;

                            if (!string.IsNullOrEmpty(sampleName))
                            {
                                using (var font = new Font("Arial", 8))
                                using (var format = new StringFormat())
                                {
                                    var textSize = graphics.MeasureString(sampleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;

                                    var rectImage = new RectangleF(0, 0, widthScaled, heightScaled);
                                    var textRect = GetTextRectangle(rectImage, textSize, 11, 12);
                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        graphics.FillRectangle(brush, textRect);
                                    }

                                    graphics.DrawString(sampleName, font, Brushes.Black, textRect, format);
                                }
                            }

                            return ToBitmapImage(netBitmap);
                        }
                    }
                // Fallback for any non-null style not matched by GetSource's earlier checks; the
                // style draws itself over a white background.
                case StiItemType.Component:
                    {
                        using (var netBitmap = new Bitmap(widthScaled, heightScaled))
                        using (var graphics = Graphics.FromImage(netBitmap))
                        {
                            var sampleName = string.IsNullOrEmpty(SelectedStyle.Name)
                                ? SelectedStyle.ServiceName
                                : SelectedStyle.Name;

                            graphics.Clear(Color.White);
                            // Unlike the other branches, this one passes the numeric scale factor
                            // to the hook rather than StiScaleUI.System.
                            StiStyleBasedHelper.WindowsScaleInternal = factor;
                            SelectedStyle.DrawStyle(graphics, new Rectangle(0, 0, widthScaled, heightScaled), false, true);
                            StiStyleBasedHelper.WindowsScaleInternal = null;
                            // The border is drawn after the style so it stays visible; the −1
                            // keeps the one-pixel pen inside the bitmap.
                            graphics.DrawRectangle(Pens.LightGray, 0, 0, widthScaled - 1, heightScaled - 1);

                            if (!string.IsNullOrEmpty(sampleName))
                            {
                                using (var font = new Font("Arial", 8))
                                using (var format = new StringFormat())
                                {
                                    var textSize = graphics.MeasureString(sampleName, font);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;

                                    var rectImage = new RectangleF(0, 0, widthScaled, heightScaled);
                                    var textRect = GetTextRectangle(rectImage, textSize, 7, 7);
                                    using (var brush = new SolidBrush(Color.FromArgb(200, 255, 255, 255)))
                                    {
                                        graphics.FillRectangle(brush, textRect);
                                    }

                                    graphics.DrawString(sampleName, font, Brushes.Black, textRect, format);
                                }
                            }

                            return ToBitmapImage(netBitmap);
                        }
                    }
                // Placeholder used when there is no style: a bordered white box with centred
                // localized text, either the "select style" prompt when isNullStyle is true or the
                // word for "no" otherwise.
                case StiItemType.None:
                    {
                        using (var netBitmap = new Bitmap(widthScaled, heightScaled))
                        using (var graphics = Graphics.FromImage(netBitmap))
                        {
                            graphics.FillRectangle(Brushes.White, 0, 0, widthScaled - 1, heightScaled - 1);
                            graphics.DrawRectangle(Pens.LightGray, 0, 0, widthScaled - 1, heightScaled - 1);

                            using (var font = new Font("Arial", 8))
                            using (var format = new StringFormat())
                            {
                                format.Alignment = StringAlignment.Center;
                                format.LineAlignment = StringAlignment.Center;
                                format.Trimming = StringTrimming.None;

                                var noName = isNullStyle
                                    ? StiLocalization.Get("FormConditions", "SelectStyle")
                                    : StiLocalization.Get("Report", "No");

                                graphics.DrawString(noName, font, Brushes.Black, new RectangleF(0, 0, widthScaled, heightScaled), format);
                            }

                            return ToBitmapImage(netBitmap);
                        }
                    }
                // Returns null for any item kind not handled above; GetSource never passes such a
                // value.
                default:
                    return null;
            }
        }  

        /// <summary>
        /// Maps the style's runtime type to an item kind, checking in order chart, gauge, map,
        /// cross tab, indicator, progress and table. The first match wins, any other non-null style
        /// becomes Component, and null becomes None.
        /// </summary>
        public ImageSource GetSource(bool isNullStyle)
        {
            if (SelectedStyle is Stimulsoft.Report.Chart.StiChartStyle ||
                SelectedStyle is Stimulsoft.Report.StiChartStyle)
            {
                return InitImageSample(StiItemType.Chart, isNullStyle);
            }

            if (SelectedStyle is StiGaugeStyleXF || SelectedStyle is StiGaugeStyle)
                return InitImageSample(StiItemType.Gauge, isNullStyle);

            if (SelectedStyle is StiMapStyle)
                return InitImageSample(StiItemType.Map, isNullStyle);

            if (SelectedStyle is StiCrossTabStyle)
                return InitImageSample(StiItemType.CrossTab, isNullStyle);

            if (SelectedStyle is StiIndicatorStyle || SelectedStyle is StiIndicatorElementStyle)
                return InitImageSample(StiItemType.Indicator, isNullStyle);

            if (SelectedStyle is StiProgressStyle || SelectedStyle is StiProgressElementStyle)
                return InitImageSample(StiItemType.Progress, isNullStyle);

            if (SelectedStyle is StiTableStyle)
                return InitImageSample(StiItemType.Table, isNullStyle);

            if (SelectedStyle != null)
            {
                return InitImageSample(StiItemType.Component, isNullStyle);
            }

            return InitImageSample(StiItemType.None, isNullStyle);
        }

        #endregion

        #region Draw

        /// <summary>
        /// Wraps a freshly rendered preview in a WPF Image of the logical size. At scale x1 the
        /// bitmap already matches that size and is shown as is; at other scales Uniform fits the
        /// larger bitmap, e.g. 255×75 at factor 1.5, into 170×50. Passing false means a style-less
        /// item shows the "no" text rather than the prompt.
        /// </summary>
        public Image Draw()
        {
            return new Image
            {
                Width = width,
                Height = height,
                Stretch = StiScaleUI.Id == SystemScaleID.x1 ? Stretch.None : Stretch.Uniform,
                Source = GetSource(false)
            };
        }
        #endregion

        #region ctor
        /// <summary>
        /// Creates an item with no style, which renders the None placeholder; isEmpty shrinks its
        /// height from 50 to 30.
        /// </summary>
        public StiStyleItem(StiReport report, bool isEmpty = false)
        {
            this.report = report;
            this.width = 170;
            if (isEmpty) this.height = 30;
        }
        /// <summary>
        /// Creates an item for a given style; the height keeps its field default of 50.
        /// </summary>
        public StiStyleItem(StiReport report, StiBaseStyle style, bool alignNameForDropDownButton = false)
        {
            this.report = report;
            this.SelectedStyle = style;
            this.alignNameForDropDownButton = alignNameForDropDownButton;
            this.width = 170;
        }
        #endregion
    }
}
