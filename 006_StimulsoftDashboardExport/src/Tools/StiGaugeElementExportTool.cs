/*
 * Exports a gauge dashboard element by turning the gauge iterations built by
 * StiGaugeElementBuilder into report components on the destination panel. A single iteration
 * becomes one gauge filling the whole rectangle. Several iterations are laid out as separate
 * gauges in HTML export, each with an optional series title above it. Other formats hand several
 * iterations to RenderContent instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Dashboard.Visuals.Gauge;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Data.Engine;
using StiGaugeElement = Stimulsoft.Dashboard.Components.Gauge.StiGaugeElement;

namespace Stimulsoft.Dashboard.Export.Tools
{
    /// <summary>
    /// Gauge export tool.
    /// </summary>
    public class StiGaugeElementExportTool : StiElementExportTool
    {
        #region Methods
        public override void Render(IStiElement element, StiPanel destination, RectangleD rect, StiDashboardExportSettings settings)
        {
            // When RenderEmptyDataMessage returns true, nothing else is added for this element.
            if (RenderEmptyDataMessage(element, destination, rect, settings)) return;

            var gaugeElement = element as StiGaugeElement;
            var dataTable = GetDataTable(gaugeElement);

            // Builds iterations sized to the full rectangle; if there are none, neither branch
            // below runs and nothing is added.
            var iterations = new StiGaugeElementBuilder().Render(gaugeElement, rect.Size, dataTable);
            if (iterations.Count() == 1)
            {
                RenderSingleGaugeFromIteration(gaugeElement, destination, iterations.FirstOrDefault(), rect);
            }
            else if (iterations.Count() > 0)
            {
                if (settings.Format == StiDashboardExportFormat.Html)
                {
                    int k = 0;
                    // One location rectangle is computed per iteration, and the k-th iteration is
                    // drawn in the k-th rectangle.
                    var rectangles = StiElementLocationHelper.GetLocationRectangles(rect, iterations.Count(), gaugeElement);
                    var firstRect = rectangles[0];
                    // The iterations are rebuilt at the first cell's size so each gauge is built
                    // for its cell rather than for the whole rectangle.
                    iterations = new StiGaugeElementBuilder().Render(gaugeElement, firstRect.Size, dataTable);
                    iterations.ToList().ForEach(iteration =>
                    {
                        var iterationRect = rectangles[k];
                        var titleHeightValue = 0d;

                        // A title is drawn only for a non-empty series name. Its height is taken
                        // off the top of the cell, so a 100-high cell with a 20-high title leaves
                        // the gauge at Y+20 with height 80.
                        if (!string.IsNullOrEmpty(iteration.Series))
                        {
                            RenderSingleGaugeTitleFromIteration(gaugeElement, destination, iteration, iterationRect, firstRect, iterations, k, out titleHeightValue);
                            iterationRect.Height -= titleHeightValue;
                            iterationRect.Y += titleHeightValue;
                        }

                        // The index suffixes the component name, so the gauges get distinct names
                        // such as Gauge1_Content0 and Gauge1_Content1.
                        RenderSingleGaugeFromIteration(gaugeElement, destination, iteration, iterationRect, k);
                        k++;
                    });
                }
                else
                    RenderContent(element, destination, rect, settings);
            }
        }

        /// <summary>
        /// Reuses the iteration's gauge component, places it at rect, and copies the element's
        /// style, custom style name and background color onto it before adding it to the panel.
        /// </summary>
        private void RenderSingleGaugeFromIteration(StiGaugeElement gaugeElement, StiPanel destination, StiGaugeIteration iteration, RectangleD rect, int index = 0)
        {
            var gauge = iteration.Gauge;
            gauge.Name = $"{gaugeElement.Name}_Content{index}";
            gauge.ClientRectangle = rect;
            gauge.Style = StiDashboardStyleHelper.GetGaugeStyle(gaugeElement);
            gauge.CustomStyleName = gaugeElement.CustomStyleName;
            gauge.Brush = new StiSolidBrush(StiDashboardStyleHelper.GetBackColor(gaugeElement, null, true));

            destination.Components.Add(gauge);
        }

        private void RenderSingleGaugeTitleFromIteration(StiGaugeElement gaugeElement, StiPanel destination, StiGaugeIteration iteration, RectangleD rect, RectangleD firstRect, IEnumerable<StiGaugeIteration> iterations, int index, out double titleHeightValue)
        {
            // A 1x1 bitmap is created only to obtain a Graphics object for measuring text.
            using (var bmp = new System.Drawing.Bitmap(1, 1))
            using (var graphics = System.Drawing.Graphics.FromImage(bmp))
            {
                var name = iteration.Series;
                // The title height comes back null when no title should be shown; titleHeightValue
                // is then 0 and nothing is added.
                var titleHeight = StiGaugeVisualSvgHelper.GetTitleHeight(graphics, iterations, rect, gaugeElement);
                var font = StiDashboardStyleHelper.GetFont(gaugeElement);
                // The font size is computed once from all iterations and the first cell, so every
                // title can share the same size.
                var titleMinFontSize = StiGaugeVisualSvgHelper.GetTitleMinFontSize(graphics, iterations, font, firstRect.Width, firstRect.Height);
                titleHeightValue = titleHeight ?? 0;

                if (titleHeight != null)
                {
                    var titleRect = new RectangleD(rect.X, rect.Y, rect.Width, titleHeightValue);

                    var newFont = StiFontUtils.ChangeFontSize(font, (float)titleMinFontSize);
                    {
                        var measure = StiTitleMeasureHelper.MeasureTitle(graphics, titleRect, font, name);
                        // The title rectangle is shrunk to the measured text height, so titleRect
                        // can be shorter than titleHeightValue.
                        titleRect.Height = measure.Height;

                        // The element's own fore color is used unless it parses to Transparent, in
                        // which case the style's fore color applies.
                        var foreColorValue = StiAppColorParser.GetForeColor(gaugeElement, gaugeElement.ForeColor);
                        var foreColor = foreColorValue != System.Drawing.Color.Transparent
                            ? foreColorValue
                            : StiDashboardStyleHelper.GetForeColor(gaugeElement);

                        var textComp = new StiText(titleRect)
                        {
                            Name = $"{gaugeElement.Name}_Content{index}",
                            Brush = new StiSolidBrush(System.Drawing.Color.Transparent),
                            Text = name,
                            Font = newFont,
                            TextBrush = new StiSolidBrush(foreColor),
                            HorAlignment = StiTextHorAlignment.Center
                        };

                        destination.Components.Add(textComp);
                    }
                }
            }
        }
        #endregion
    }
}
