/*
 * Renders preview thumbnails of report styles for a WPF style gallery and wraps them in WPF Image
 * controls. GetSource picks a drawing branch from the runtime type of the held style.
 * InitImageSample draws that branch with System.Drawing into a bitmap and usually stamps the
 * style's name in a translucent box at the bottom-right. ToBitmapImage then turns the bitmap into
 * a WPF BitmapImage. Sample charts, gauges and cross-tabs live in static fields, are created on
 * first use and are placed on the first page of one shared static report, so every instance reuses
 * and restyles the same objects. Bitmaps are drawn at double size on any UI scale other than x1,
 * and Draw shows them at the item's logical size.
 */
#region Using

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Gauge.Painters;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Helpers;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Painters;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Design.Styles;
using StiPlacement = Stimulsoft.Report.Dashboard.StiPlacement;

#endregion

namespace Stimulsoft.Report.WpfDesign.Styles
{
    /// <summary>
    /// Holds one style, or none, together with a report and a logical size. Both constructors fix
    /// the width at 170 and the height at 50 or 30.
    /// </summary>
    internal sealed class StiStyleItem
    {
        /// <summary>
        /// Shared sample chart for all instances, created by GetChart on first use. The setter is
        /// internal, so a chart assigned here from elsewhere is returned by GetChart as it stands:
        /// it skips the setup below and is not added to the shared report.
        /// </summary>
        internal static StiChart GlobalChart { get; set; }

        /// <summary>
        /// Replaces the chart's series with samples of the area's default series type, each with
        /// shadows off. A funnel series stays alone; any other type gets a second series of the
        /// same type. Only in that two-series case is the chart's current Style pushed onto the
        /// series with ApplyStyle.
        /// </summary>
        private static void AddDefaultSeries(StiChart chart)
        {
            chart.Series.Clear();

            // The series type comes from the chart's area, so the samples match whatever area the
            // chart was created with.
            var sertype = chart.Area.GetDefaultSeriesType();
            var ser = (StiSeries)StiActivator.CreateObject(sertype);
            ser.ShowShadow = false;

            chart.Series.Add(ser);

            if (!(ser is StiFunnelSeries))
            {
                ser = StiActivator.CreateObject(sertype) as StiSeries;
                chart.Series.Add(ser);
                ser.ShowShadow = false;
                chart.Series.ApplyStyle(chart.Style);
            }
        }

        #region Fields

        /// <summary>
        /// Report the map sample is built from; only the Map branch reads it.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Logical width, which is also the bitmap width at x1 scale. Both constructors set it to
        /// 170.
        /// </summary>
        private int width;
        /// <summary>
        /// Logical height: 50 unless the item is built as empty, in which case it is 30.
        /// </summary>
        private int height = 50;
        /// <summary>
        /// Style to preview. Null makes GetSource render the None placeholder.
        /// </summary>
        private StiBaseStyle selectedStyle;

        /// <summary>
        /// One report shared by all instances that hosts the sample components on its first page.
        /// Whichever of the three getters runs first creates it.
        /// </summary>
        private static StiReport globalReport;
        private static StiGauge globalGauge;
        private static CrossTab.StiCrossTab globalCrossTab;
        #endregion

        #region Charts

        /// <summary>
        /// Lazily builds the shared preview chart. Legend, series labels and axes are turned off,
        /// default series are added, constant lines are removed, and both the chart and area
        /// brushes are set empty so neither paints a background of its own over the white bitmap.
        /// The chart is then put on page one of the shared report. Later calls return the same
        /// object, so styling applied by one render stays on it until the next render sets it
        /// again.
        /// </summary>
        private static StiChart GetChart()
        {
            if (globalReport == null)
                globalReport = new StiReport();

            if (GlobalChart == null)
            {
                GlobalChart = new StiChart();
                GlobalChart.Legend.Visible = false;
                GlobalChart.SeriesLabels.Visible = false;

                // Only an axis area has axes to switch off; other area types are left as they are.
                var axisArea = GlobalChart.Area as StiAxisArea;
                if (axisArea != null)
                    axisArea.AxisCore.SwitchOff();

                AddDefaultSeries(GlobalChart);
                GlobalChart.ConstantLines.Clear();

                GlobalChart.Brush = new StiEmptyBrush();
                GlobalChart.Area.Brush = new StiEmptyBrush();

                globalReport.Pages[0].Components.Add(GlobalChart);
            }
            return GlobalChart;
        }
        #endregion

        #region Gauges

        /// <summary>
        /// Lazily builds the shared preview gauge. It has one radial scale centred in the gauge,
        /// with maximum 100 and a 340-degree sweep starting at angle 0. The scale carries major
        /// tick marks, major labels and a needle, all with explicit brushes and fonts. The gauge is
        /// put on page one of the shared report and reused by every later call.
        /// </summary>
        private static StiGauge GetGauge()
        {
            if (globalReport == null)
                globalReport = new StiReport();

            if (globalGauge == null)
            {
                globalGauge = new StiGauge();

                #region Initialize Gauge

                var radialScale = new StiRadialScale
                {
                    Center = new System.Drawing.PointF(0.5f, 0.5f),
                    EndWidth = 0.05f,
                    Maximum = 100f,
                    MinorInterval = 5f,
                    StartAngle = 0f,
                    StartWidth = 0.05f,
                    SweepAngle = 340f,
                    BorderBrush = new StiSolidBrush(System.Drawing.Color.FromArgb(150, 255, 255, 255)),
                    Brush = new StiSolidBrush(System.Drawing.Color.FromArgb(50, 255, 255, 255))
                };

                globalGauge.Scales.Add(radialScale);

                // The needle is tied back to the radial scale through its Scale property and is
                // also added to that scale's items further down.
                var needle = new StiNeedle
                {
                    Scale = radialScale,
                    CapBorderWidth = 2F,
                    CenterPoint = new System.Drawing.PointF(0f, 0f),
                    RelativeHeight = 0.06f,
                    RelativeWidth = 0.45f,
                    StartWidth = 0.1f,
                    BorderBrush = new StiEmptyBrush(),
                    Brush = new StiSolidBrush(System.Drawing.Color.FromArgb(255, 244, 152, 78)),
                    CapBorderBrush = new StiSolidBrush(System.Drawing.Color.FromArgb(255, 244, 152, 78)),
                    CapBrush = new StiSolidBrush(System.Drawing.Color.FromArgb(255, 255, 255, 255)),
                    CustomSkin = null,
                    Font = new System.Drawing.Font("Arial", 7f),
                    TextBrush = new StiSolidBrush(System.Drawing.Color.DimGray)
                };

                var tickMajor = new StiRadialTickMarkMajor
                {
                    BorderWidth = 0f,
                    OffsetAngle = -2,
                    Placement = StiPlacement.Overlay,
                    RelativeHeight = 0.03f,
                    RelativeWidth = 0.06f,
                    Skin = StiTickMarkSkin.Thin,
                    BorderBrush = new StiSolidBrush(System.Drawing.Color.FromArgb(255, 38, 68, 120)),
                    Brush = new StiSolidBrush(System.Drawing.Color.FromArgb(255, 38, 68, 120)),
                    CustomSkin = null,
                    MaximumValue = null,
                    MinimumValue = null,
                    SkipIndicesObj = null,
                    SkipValuesObj = null
                };

                var tickMajorLabel = new StiRadialTickLabelMajor
                {
                    Font = new System.Drawing.Font("Arial", 10f),
                    MaximumValue = null,
                    MinimumValue = null,
                    SkipIndicesObj = null,
                    SkipValuesObj = null,
                    TextBrush = new StiSolidBrush(System.Drawing.Color.FromArgb(255, 51, 71, 91)),
                    TextFormat = null
                };


                // Items are added in this order: ticks, then labels, then the needle.
                radialScale.Items.Add(tickMajor);
                radialScale.Items.Add(tickMajorLabel);
                radialScale.Items.Add(needle);

                globalReport.Pages[0].Components.Add(globalGauge);

                #endregion
            }


            return globalGauge;
        }

        #endregion

        #region CrossTab

        /// <summary>
        /// Lazily creates the shared cross-tab and adds it to page one of the shared report. The
        /// CrossTab branch depends on that placement, because it reads crossTab.Report.Unit to size
        /// the cross-tab.
        /// </summary>
        private static CrossTab.StiCrossTab GetCrossTabStyles()
        {
            if (globalReport == null)
                globalReport = new StiReport();

            if (globalCrossTab == null)
            {
                globalCrossTab = new CrossTab.StiCrossTab();
                globalReport.Pages[0].Components.Add(globalCrossTab);
            }

            return globalCrossTab;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Converts a GDI+ bitmap into a WPF BitmapImage by encoding it as PNG into a memory stream
        /// and decoding that stream. Decode width and height are set to the source size, so a 340
        /// by 100 bitmap decodes as 340 by 100 pixels.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapImage ToBitmapImage(System.Drawing.Bitmap netBitmap)
        {
            var ms = new System.IO.MemoryStream();
            netBitmap.ConvertAndSave(ms, System.Drawing.Imaging.ImageFormat.Png);
            // Saving leaves the stream at its end, so the position is reset to make the decoder
            // read the PNG from its first byte.
            ms.Position = 0;
            var bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.StreamSource = ms;
            bitmapImage.DecodePixelWidth = netBitmap.Width;
            bitmapImage.DecodePixelHeight = netBitmap.Height;
            bitmapImage.EndInit();
            return bitmapImage;
        }

        /// <summary>
        /// Draws the preview for one branch into a new bitmap and returns it as a WPF image, or
        /// null for an item type with no branch. Every branch except None reads selectedStyle
        /// without a null check; GetSource sends a null style only to None. isNullStyle affects
        /// only the None placeholder text.
        /// </summary>
        private ImageSource InitImageSample(StiRibbonStyleItemType itemType, bool isNullStyle)
        {
            var systemId = StiScaleUI.Id;
            var imageWidth = width;
            var imageHeight = height;
            // scale is 1 at x1 and 2 at any other UI scale, whatever that scale's exact factor.
            // The bitmap size doubles with it, so 170 by 50 becomes 340 by 100. Component and None
            // use scale to inset their border, and Component also passes it as the style drawing
            // scale.
            var scale = 1;

            if (systemId != SystemScaleID.x1)
            {
                scale = 2;
                imageWidth *= 2;
                imageHeight *= 2;
            }

            switch (itemType)
            {
                case StiRibbonStyleItemType.Chart:
                    {
                        var chart = GetChart();

                        // The unqualified StiChartStyle here is a different type from
                        // Stimulsoft.Report.Chart.StiChartStyle, as the else-branch cast and the
                        // two checks in GetSource show. For the unqualified type, Style is cleared
                        // and the chart refers to the style by name through ComponentStyle.
                        // Otherwise the style object itself is set and applied through Core.
                        if (selectedStyle is StiChartStyle)
                        {
                            chart.Style = null;
                            chart.ComponentStyle = selectedStyle.Name;
                        }
                        else
                        {
                            // Only the qualified chart style reaches this cast, because GetSource
                            // sends just these two types to the Chart branch.
                            chart.Style = (Stimulsoft.Report.Chart.StiChartStyle)selectedStyle;
                            chart.Core.ApplyStyle(chart.Style);
                        }

                        // A style without a name falls back to its ServiceName for the label.
                        var styleName = string.IsNullOrEmpty(selectedStyle.Name) ? selectedStyle.ServiceName : selectedStyle.Name;
                        var rect = new System.Drawing.RectangleF(0, 0, imageWidth, imageHeight);
                        using (var bmp = new System.Drawing.Bitmap(imageWidth, imageHeight))
                        {
                            using (var g = System.Drawing.Graphics.FromImage(bmp))
                            {
                                g.Clear(System.Drawing.Color.White);
                                // The scale override is set only around the draw call and cleared
                                // right after it, so it covers only this drawing.
                                StiStyleBasedHelper.WindowsScaleInternal = StiScaleUI.System;
                                chart.DrawChart(g, rect, false, false);
                                StiStyleBasedHelper.WindowsScaleInternal = null;

                                // The label is drawn after the chart so it sits on top. Its box is
                                // the measured text size plus 6 units of padding, placed 7 units
                                // in from the right and bottom edges. If XXI returns its argument,
                                // a 40-wide name in a 170-wide image gives x = 170 - 40 - 7 = 123
                                // and width 46, so the box ends at 169, one unit short of the
                                // edge.
                                if (!string.IsNullOrEmpty(styleName))
                                {
                                    using (var font = new System.Drawing.Font("Arial", 8f))
                                    using (var sf = new System.Drawing.StringFormat())
                                    {
                                        var textSize = g.MeasureString(styleName, font);
                                        sf.Alignment = System.Drawing.StringAlignment.Center;
                                        sf.LineAlignment = System.Drawing.StringAlignment.Center;

                                        var textRect = new System.Drawing.RectangleF(
                                            rect.Right - textSize.Width - StiScaleUI.XXI(7),
                                            rect.Bottom - textSize.Height - StiScaleUI.YYI(7),
                                            textSize.Width + StiScaleUI.XXI(6),
                                            textSize.Height + StiScaleUI.YYI(6));

                                        // White at alpha 200 of 255 lets the preview show faintly
                                        // through the box while keeping the black text readable.
                                        using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 255, 255)))
                                            g.FillRectangle(brush, textRect);

                                        g.DrawString(styleName, font, System.Drawing.Brushes.Black, textRect, sf);
                                    }
                                }
                            }
                            // ToBitmapImage encodes bmp into PNG data first, so the returned image
                            // does not depend on bmp, which the using disposes on return.
                            return ToBitmapImage(bmp);
                        }
                    }

                case StiRibbonStyleItemType.Gauge:
                    {
                        var gauge = GetGauge();

                        // An StiGaugeStyleXF becomes the gauge's Style and is applied directly. An
                        // StiGaugeStyle is linked by name through ComponentStyle. GetSource sends
                        // only these two types here.
                        if (selectedStyle is StiGaugeStyleXF)
                        {
                            gauge.Style = (StiGaugeStyleXF)selectedStyle;
                            gauge.ApplyStyle(gauge.Style);
                        }
                        else if (selectedStyle is StiGaugeStyle)
                        {
                            gauge.ComponentStyle = selectedStyle.Name;
                        }

                        var styleName = string.IsNullOrEmpty(selectedStyle.Name) ? selectedStyle.ServiceName : selectedStyle.Name;
                        var rect = new System.Drawing.RectangleF(0, 0, imageWidth, imageHeight);
                        using (var bmp = new System.Drawing.Bitmap(imageWidth, imageHeight))
                        {
                            using (var g = System.Drawing.Graphics.FromImage(bmp))
                            {
                                g.Clear(System.Drawing.Color.White);
                                StiStyleBasedHelper.WindowsScaleInternal = StiScaleUI.System;
                                // The painter is bound to g, the gauge and rect when it is built.
                                // DrawGauge is given the painter, and Render then draws onto g, so
                                // Render must follow DrawGauge.
                                var painter = new StiGdiGaugeContextPainter(g, gauge, rect, 0.5f);
                                gauge.DrawGauge(painter);
                                painter.Render();
                                StiStyleBasedHelper.WindowsScaleInternal = null;

                                if (!string.IsNullOrEmpty(styleName))
                                {
                                    using (var font = new System.Drawing.Font("Arial", 8f))
                                    using (var sf = new System.Drawing.StringFormat())
                                    {
                                        var textSize = g.MeasureString(styleName, font);
                                        sf.Alignment = System.Drawing.StringAlignment.Center;
                                        sf.LineAlignment = System.Drawing.StringAlignment.Center;

                                        var textRect = new System.Drawing.RectangleF(
                                            rect.Right - textSize.Width - StiScaleUI.XXI(7),
                                            rect.Bottom - textSize.Height - StiScaleUI.YYI(7),
                                            textSize.Width + StiScaleUI.XXI(6),
                                            textSize.Height + StiScaleUI.YYI(6));

                                        using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 255, 255)))
                                            g.FillRectangle(brush, textRect);

                                        g.DrawString(styleName, font, System.Drawing.Brushes.Black, textRect, sf);
                                    }
                                }
                            }
                            return ToBitmapImage(bmp);
                        }
                    }
                case StiRibbonStyleItemType.Map:
                    {
                        // The map sample comes from this item's report rather than the shared one.
                        // Its client rectangle is the image size passed through ConvertFromHInches
                        // into that report's unit.
                        var map = StiMapHelper.GetMapSample(report, "USA");

                        map.ClientRectangle = map.Report.Unit.ConvertFromHInches(new RectangleD(0, 0, imageWidth, imageHeight));

                        // An StiMapStyleFX picks a map style by StyleId and clears ComponentStyle.
                        // Any other map style is applied by its name.
                        if (selectedStyle is StiMapStyleFX)
                        {
                            map.MapStyle = ((StiMapStyleFX)selectedStyle).StyleId;
                            map.ComponentStyle = string.Empty;
                        }
                        else
                            map.ComponentStyle = selectedStyle.Name;

                        // An FX style with no name is labelled with its LocalizeName. Any other
                        // map style uses Name only, so an unnamed one gets no label.
                        string styleName;
                        if (selectedStyle is StiMapStyleFX)
                            styleName = string.IsNullOrEmpty(selectedStyle.Name) ? ((StiMapStyleFX)selectedStyle).LocalizeName : selectedStyle.Name;
                        else
                            styleName = selectedStyle.Name;

                        // Here the scale override spans both GetScaleImage and the label drawing,
                        // and it is cleared only after the bitmap has been converted.
                        StiStyleBasedHelper.WindowsScaleInternal = StiScaleUI.System;

                        var mapPainter = new StiMapGdiPainter();
                        // Declared outside the using so the result can be returned after bmp is
                        // disposed and the scale override is cleared.
                        ImageSource imageSource = null;

                        // The bitmap size comes from the painter, not from imageWidth and
                        // imageHeight. The label is therefore placed from bmp.Width and
                        // bmp.Height, 8 units in from the edges, with a 17-point font multiplied
                        // by StiScaleUI.Factor instead of the fixed 8 points used elsewhere.
                        using (var bmp = mapPainter.GetScaleImage(map))
                        {
                            if (!string.IsNullOrEmpty(styleName))
                            {
                                using (var g = System.Drawing.Graphics.FromImage(bmp))
                                using (var font = new System.Drawing.Font("Arial", (float)(17 * StiScaleUI.Factor)))
                                using (var sf = new System.Drawing.StringFormat())
                                {
                                    var textSize = g.MeasureString(styleName, font);
                                    sf.Alignment = System.Drawing.StringAlignment.Center;
                                    sf.LineAlignment = System.Drawing.StringAlignment.Center;

                                    var textRect = new System.Drawing.RectangleF(
                                        bmp.Width - textSize.Width - StiScaleUI.XXI(8),
                                        bmp.Height - textSize.Height - StiScaleUI.YYI(8),
                                        textSize.Width + StiScaleUI.XXI(6),
                                        textSize.Height + StiScaleUI.YYI(6));

                                    using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 255, 255)))
                                        g.FillRectangle(brush, textRect);

                                    g.DrawString(styleName, font, System.Drawing.Brushes.Black, textRect, sf);
                                }
                            }

                            imageSource = ToBitmapImage((System.Drawing.Bitmap)bmp);
                        }

                        StiStyleBasedHelper.WindowsScaleInternal = null;

                        return imageSource;
                    }

                // An indicator element style draws itself; a plain StiIndicatorStyle is first
                // wrapped in StiCustomIndicatorElementStyle. The drawing area is 6 units smaller
                // than the bitmap in each direction. The bitmap is not cleared first, so any pixel
                // the style leaves untouched stays transparent. If the style is neither type,
                // nothing is drawn, styleName stays null and no label is added.
                case StiRibbonStyleItemType.Indicator:
                    {
                        using (var bmp = new System.Drawing.Bitmap(imageWidth, imageHeight))
                        {
                            using (var g = System.Drawing.Graphics.FromImage(bmp))
                            {
                                string styleName = null;

                                if (selectedStyle is StiIndicatorElementStyle)
                                {
                                    var indicatorStyle = (StiIndicatorElementStyle)selectedStyle;
                                    indicatorStyle.DrawStyleForGallery(g, new System.Drawing.Rectangle(0, 0, imageWidth - StiScaleUI.XXI(6), imageHeight - StiScaleUI.YYI(6)), Stimulsoft.Report.Helpers.StiFontIcons.Check, true, true);
                                    styleName = indicatorStyle.LocalizedName;
                                }
                                else if (selectedStyle is StiIndicatorStyle)
                                {
                                    var indicatorStyle = new StiCustomIndicatorElementStyle((StiIndicatorStyle)selectedStyle);
                                    indicatorStyle.DrawStyleForGallery(g, new System.Drawing.Rectangle(0, 0, imageWidth - StiScaleUI.XXI(6), imageHeight - StiScaleUI.YYI(6)), Stimulsoft.Report.Helpers.StiFontIcons.Check, true, true);
                                    styleName = indicatorStyle.LocalizedName;
                                }

                                if (!string.IsNullOrEmpty(styleName))
                                {
                                    using (var font = new System.Drawing.Font("Arial", 8f))
                                    using (var sf = new System.Drawing.StringFormat())
                                    {
                                        var textSize = g.MeasureString(styleName, font);
                                        sf.Alignment = System.Drawing.StringAlignment.Center;
                                        sf.LineAlignment = System.Drawing.StringAlignment.Center;

                                        // The label sits 12 units in from the right and bottom
                                        // edges, further in than the chart's 7.
                                        var textRect = new System.Drawing.RectangleF(
                                            imageWidth - textSize.Width - StiScaleUI.XXI(12),
                                            imageHeight - textSize.Height - StiScaleUI.YYI(12),
                                            textSize.Width + StiScaleUI.XXI(6),
                                            textSize.Height + StiScaleUI.YYI(6));

                                        using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 255, 255)))
                                            g.FillRectangle(brush, textRect);

                                        g.DrawString(styleName, font, System.Drawing.Brushes.Black, textRect, sf);
                                    }
                                }
                            }
                            return ToBitmapImage(bmp);
                        }
                    }
                // Like Indicator, this branch draws on an uncleared, transparent bitmap. Both
                // paths draw in Linear mode over the full bitmap.
                case StiRibbonStyleItemType.Progress:
                    {
                        using (var bmp = new System.Drawing.Bitmap(imageWidth, imageHeight))
                        {
                            using (var g = System.Drawing.Graphics.FromImage(bmp))
                            {
                                string styleName = null;

                                // StiProgressElementStyle draws directly. Anything else is cast to
                                // StiProgressStyle and wrapped; GetSource sends only these two
                                // types here.
                                if (selectedStyle is StiProgressElementStyle)
                                {
                                    var progressStyle = (StiProgressElementStyle)selectedStyle;
                                    progressStyle.DrawStyleForGallery(g, new System.Drawing.Rectangle(0, 0, imageWidth, imageHeight), Dashboard.StiProgressElementMode.Linear);
                                    styleName = progressStyle.LocalizedName;
                                }
                                else
                                {
                                    var progressStyle = new StiCustomProgressElementStyle((StiProgressStyle)selectedStyle);
                                    progressStyle.DrawStyleForGallery(g, new System.Drawing.Rectangle(0, 0, imageWidth, imageHeight), Dashboard.StiProgressElementMode.Linear);
                                    styleName = progressStyle.LocalizedName;
                                }

                                if (!string.IsNullOrEmpty(styleName))
                                {
                                    using (var font = new System.Drawing.Font("Arial", 8f))
                                    using (var sf = new System.Drawing.StringFormat())
                                    {
                                        var textSize = g.MeasureString(styleName, font);
                                        sf.Alignment = System.Drawing.StringAlignment.Center;
                                        sf.LineAlignment = System.Drawing.StringAlignment.Center;

                                        // The label sits 14 units in from the right and bottom
                                        // edges.
                                        var textRect = new System.Drawing.RectangleF(
                                            imageWidth - textSize.Width - StiScaleUI.XXI(14),
                                            imageHeight - textSize.Height - StiScaleUI.YYI(14),
                                            textSize.Width + StiScaleUI.XXI(6),
                                            textSize.Height + StiScaleUI.YYI(6));

                                        using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 255, 255)))
                                            g.FillRectangle(brush, textRect);

                                        g.DrawString(styleName, font, System.Drawing.Brushes.Black, textRect, sf);
                                    }
                                }
                            }
                            return ToBitmapImage(bmp);
                        }
                    }

                // The shared cross-tab is sized to the image and given the style. An unnamed
                // colour style is given as an index into the designer's colour list; any other
                // style is given by name. The preview pixels themselves come from the style's own
                // DrawStyleForGallery.
                case StiRibbonStyleItemType.CrossTab:
                    {
                        var crossTab = GetCrossTabStyles();
                        crossTab.ClientRectangle = crossTab.Report.Unit.ConvertFromHInches(new RectangleD(0, 0, imageWidth, imageHeight));

                        if (string.IsNullOrEmpty(selectedStyle.Name))
                        {
                            // An unnamed style is identified by its colour, whose position in
                            // StiOptions.Designer.CrossTab.StyleColors becomes the style index. A
                            // colour not in the list falls back to index 0. List.IndexOf compares
                            // with Color.Equals, so a colour must match in named state as well as
                            // in ARGB value.
                            var colors = new List<System.Drawing.Color>(StiOptions.Designer.CrossTab.StyleColors);
                            var color = ((StiCrossTabStyle)selectedStyle).Color;
                            var colorIndex = colors.IndexOf(color);
                            if (colorIndex == -1) colorIndex = 0;
                            crossTab.CrossTabStyleIndex = colorIndex;
                        }
                        else
                        {
                            crossTab.CrossTabStyle = selectedStyle.Name;
                        }


                        // An unnamed style is labelled by its colour name. For a colour built from
                        // ARGB values, Color.Name is eight hex digits. An opaque one such as
                        // ff336699 loses its alpha prefix and shows as 336699, while a
                        // semi-transparent one keeps all eight digits.
                        string styleName;
                        if (string.IsNullOrEmpty(selectedStyle.Name))
                        {
                            styleName = ((StiCrossTabStyle)selectedStyle).Color.Name;
                            if (!string.IsNullOrEmpty(styleName) && styleName.Length == 8 && styleName.StartsWith("ff"))
                            {
                                styleName = styleName.Substring(2);
                            }
                        }
                        else
                        {
                            styleName = selectedStyle.Name;
                        }

                        using (var bmp = new System.Drawing.Bitmap(imageWidth, imageHeight))
                        {
                            using (var g = System.Drawing.Graphics.FromImage(bmp))
                            {
                                g.Clear(System.Drawing.Color.White);
                                // GetSource sends only StiCrossTabStyle here, so the cast in the
                                // next call holds. The override is cleared right after that call.
                                StiStyleBasedHelper.WindowsScaleInternal = StiScaleUI.System;
                                ((StiCrossTabStyle)selectedStyle).DrawStyleForGallery(g, new System.Drawing.Rectangle(0, 0, imageWidth, imageHeight));
                                StiStyleBasedHelper.WindowsScaleInternal = null;

                                if (!string.IsNullOrEmpty(styleName))
                                {
                                    using (var font = new System.Drawing.Font("Arial", 8f))
                                    using (var sf = new System.Drawing.StringFormat())
                                    {
                                        var textSize = g.MeasureString(styleName, font);
                                        sf.Alignment = System.Drawing.StringAlignment.Center;
                                        sf.LineAlignment = System.Drawing.StringAlignment.Center;

                                        var rect = new System.Drawing.RectangleF(0, 0, imageWidth, imageHeight);

                                        // This label is offset 11 units from the right and 12 from
                                        // the bottom, the same as in the Table branch.
                                        var textRect = new System.Drawing.RectangleF(
                                            rect.Right - textSize.Width - StiScaleUI.XXI(11),
                                            rect.Bottom - textSize.Height - StiScaleUI.YYI(12),
                                            textSize.Width + StiScaleUI.XXI(6),
                                            textSize.Height + StiScaleUI.YYI(6));

                                        using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 255, 255)))
                                            g.FillRectangle(brush, textRect);

                                        g.DrawString(styleName, font, System.Drawing.Brushes.Black, textRect, sf);
                                    }
                                }
                            }
                            return ToBitmapImage(bmp);
                        }
                    }

                case StiRibbonStyleItemType.Table:
                    {
                        // An StiTableStyleFX is labelled with its StyleId as text, ignoring Name.
                        // Other table styles use Name, or ServiceName when Name is empty.
                        string styleName;
                        if (selectedStyle is StiTableStyleFX)
                            styleName = ((StiTableStyleFX)selectedStyle).StyleId.ToString();
                        else
                            styleName = string.IsNullOrEmpty(selectedStyle.Name) ? selectedStyle.ServiceName : selectedStyle.Name;

                        using (var bmp = new System.Drawing.Bitmap(imageWidth, imageHeight))
                        {
                            using (var g = System.Drawing.Graphics.FromImage(bmp))
                            {
                                g.Clear(System.Drawing.Color.White);
                                StiStyleBasedHelper.WindowsScaleInternal = StiScaleUI.System;
                                ((StiTableStyle)selectedStyle).DrawStyleForGallery(g, new System.Drawing.Rectangle(0, 0, imageWidth, imageHeight));
                                StiStyleBasedHelper.WindowsScaleInternal = null;

                                if (!string.IsNullOrEmpty(styleName))
                                {
                                    using (var font = new System.Drawing.Font("Arial", 8f))
                                    using (var sf = new System.Drawing.StringFormat())
                                    {
                                        var textSize = g.MeasureString(styleName, font);
                                        sf.Alignment = System.Drawing.StringAlignment.Center;
                                        sf.LineAlignment = System.Drawing.StringAlignment.Center;

                                        var rect = new System.Drawing.RectangleF(0, 0, imageWidth, imageHeight);

                                        var textRect = new System.Drawing.RectangleF(
                                            rect.Right - textSize.Width - StiScaleUI.XXI(11),
                                            rect.Bottom - textSize.Height - StiScaleUI.YYI(12),
                                            textSize.Width + StiScaleUI.XXI(6),
                                            textSize.Height + StiScaleUI.YYI(6));

                                        using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 255, 255)))
                                            g.FillRectangle(brush, textRect);

                                        g.DrawString(styleName, font, System.Drawing.Brushes.Black, textRect, sf);
                                    }
                                }
                            }
                            return ToBitmapImage(bmp);
                        }
                    }

                // Any style not matched by an earlier check draws its own sample through DrawStyle
                // over the full bitmap. Here the drawing scale is the local scale, 1 or 2, not
                // StiScaleUI.System as in the other branches.
                case StiRibbonStyleItemType.Component:
                    {
                        using (var bmp = new System.Drawing.Bitmap(imageWidth, imageHeight))
                        {
                            using (var g = System.Drawing.Graphics.FromImage(bmp))
                            {
                                var styleName = string.IsNullOrEmpty(selectedStyle.Name) ? selectedStyle.ServiceName : selectedStyle.Name;
                                g.Clear(System.Drawing.Color.White);
                                StiStyleBasedHelper.WindowsScaleInternal = scale;
                                selectedStyle.DrawStyle(g, new System.Drawing.Rectangle(0, 0, imageWidth, imageHeight), false, true);
                                StiStyleBasedHelper.WindowsScaleInternal = null;
                                // The border is drawn after the style so it frames it. A 1-pixel
                                // pen on a rectangle of width w covers w + 1 columns, so
                                // subtracting scale keeps the edge inside the bitmap. At x1 a
                                // 170-wide bitmap gets a border over columns 0 to 169; at double
                                // size it covers columns 0 to 338 of 340.
                                g.DrawRectangle(System.Drawing.Pens.LightGray, 0, 0, imageWidth - scale, imageHeight - scale);

                                if (!string.IsNullOrEmpty(styleName))
                                {
                                    using (var font = new System.Drawing.Font("Arial", 8f))
                                    using (var sf = new System.Drawing.StringFormat())
                                    {
                                        var textSize = g.MeasureString(styleName, font);
                                        sf.Alignment = System.Drawing.StringAlignment.Center;
                                        sf.LineAlignment = System.Drawing.StringAlignment.Center;

                                        var rect = new System.Drawing.RectangleF(0, 0, imageWidth, imageHeight);

                                        var textRect = new System.Drawing.RectangleF(
                                            rect.Right - textSize.Width - StiScaleUI.XXI(7),
                                            rect.Bottom - textSize.Height - StiScaleUI.YYI(7),
                                            textSize.Width + StiScaleUI.XXI(6),
                                            textSize.Height + StiScaleUI.YYI(6));

                                        using (var brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 255, 255)))
                                            g.FillRectangle(brush, textRect);

                                        g.DrawString(styleName, font, System.Drawing.Brushes.Black, textRect, sf);
                                    }
                                }
                            }
                            return ToBitmapImage(bmp);
                        }
                    }

                // Placeholder for the case with no style: a white fill and a gray border inset by
                // scale, as in Component, with centred text. isNullStyle chooses the
                // FormConditions/SelectStyle text over Report/No.
                case StiRibbonStyleItemType.None:
                    {
                        using (var bmp = new System.Drawing.Bitmap(imageWidth, imageHeight))
                        {
                            using (var g = System.Drawing.Graphics.FromImage(bmp))
                            {
                                g.FillRectangle(System.Drawing.Brushes.White, 0, 0, imageWidth - scale, imageHeight - scale);
                                g.DrawRectangle(System.Drawing.Pens.LightGray, 0, 0, imageWidth - scale, imageHeight - scale);
                                // The font is 8 points at x1 and 10 points on the doubled bitmap.
                                using (var font = new System.Drawing.Font("Arial", systemId == SystemScaleID.x1 ? 8f : 10f))
                                using (var sf = new System.Drawing.StringFormat())
                                {
                                    sf.Alignment = System.Drawing.StringAlignment.Center;
                                    sf.LineAlignment = System.Drawing.StringAlignment.Center;
                                    sf.Trimming = System.Drawing.StringTrimming.None;
                                    var text = isNullStyle ? StiLocalization.Get("FormConditions", "SelectStyle") : StiLocalization.Get("Report", "No");
                                    g.DrawString(text, font, System.Drawing.Brushes.Black, new System.Drawing.RectangleF(0, 0, imageWidth, imageHeight), sf);
                                }
                            }
                            return ToBitmapImage(bmp);
                        }
                    }

                // Reached only for an item type with no branch; the caller then gets a null
                // source.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps the runtime type of selectedStyle to a drawing branch. Checks run in order and the
        /// first match wins. A null style fails every is test and gets the None placeholder. The
        /// non-null catch-all must stay after the specific checks, or every style would be drawn as
        /// a plain component.
        /// </summary>
        public ImageSource GetSource(bool isNullStyle)
        {
            if (selectedStyle is Stimulsoft.Report.Chart.StiChartStyle
                || selectedStyle is StiChartStyle)
                return InitImageSample(StiRibbonStyleItemType.Chart, isNullStyle);

            if (selectedStyle is StiGaugeStyleXF
                || selectedStyle is StiGaugeStyle)
                return InitImageSample(StiRibbonStyleItemType.Gauge, isNullStyle);

            if (selectedStyle is StiMapStyle)
                return InitImageSample(StiRibbonStyleItemType.Map, isNullStyle);

            if (selectedStyle is StiCrossTabStyle)
                return InitImageSample(StiRibbonStyleItemType.CrossTab, isNullStyle);

            if (selectedStyle is StiIndicatorStyle || selectedStyle is StiIndicatorElementStyle)
                return InitImageSample(StiRibbonStyleItemType.Indicator, isNullStyle);

            if (selectedStyle is StiProgressStyle || selectedStyle is StiProgressElementStyle)
                return InitImageSample(StiRibbonStyleItemType.Progress, isNullStyle);

            if (selectedStyle is StiTableStyle)
                return InitImageSample(StiRibbonStyleItemType.Table, isNullStyle);

            if (selectedStyle is not null)
                return InitImageSample(StiRibbonStyleItemType.Component, isNullStyle);

            return InitImageSample(StiRibbonStyleItemType.None, isNullStyle);
        }

        /// <summary>
        /// Wraps the preview in a WPF Image at the logical size. At x1 the bitmap already has that
        /// size, and Stretch.None shows it at its natural size. At other scales the double-size
        /// bitmap, for example 340 by 100, is fitted into 170 by 50 by Stretch.Uniform. Passing
        /// false means a null style shows the Report/No text.
        /// </summary>
        public System.Windows.Controls.Image Draw()
        {
            return new System.Windows.Controls.Image
            {
                Width = width,
                Height = height,
                Stretch = StiScaleUI.Id == SystemScaleID.x1 ? Stretch.None : Stretch.Uniform,
                Source = GetSource(false)
            };
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Builds an item with no style, which renders as the None placeholder. isEmpty lowers its
        /// height from 50 to 30.
        /// </summary>
        public StiStyleItem(StiReport report, bool isEmpty = false)
        {
            this.report = report;
            this.width = 170;
            if (isEmpty)
                this.height = 30;
        }

        /// <summary>
        /// Builds an item that previews the given style. The height stays at the field default of
        /// 50.
        /// </summary>
        public StiStyleItem(StiReport report, StiBaseStyle style)
        {
            this.report = report;
            this.selectedStyle = style;
            this.width = 170;
        }
        #endregion
    }
}
