using Stimulsoft.Base.Context;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Report.Export.Services.Helpers;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Dashboard.Visuals.Indicator;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Painters;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using Bitmap = System.Drawing.Bitmap;
using Graphics = System.Drawing.Graphics;

namespace Stimulsoft.Dashboard.Helpers
{
    public class StiIndicatorVisualSvgHelper : Report.Dashboard.Visuals.IStiIndicatorVisualSvgHelper
    {
        public void WriteIndicator(XmlTextWriter writer, Report.Export.StiSvgData svgData, ref bool needToVertScroll, ref int contentHeight, bool isStyleSample = false)
        {
            var clientRectangle = new RectangleF(0, 0, (float)svgData.Width, (float)svgData.Height);

            var indicatorElement = svgData.Component as StiIndicatorElement;

            var dataTable = GetDataTable(indicatorElement);
            // A null table ends the export before the style-sample check, so even a sample draws
            // nothing then.
            if (dataTable == null)
                return;

            var iterations = new StiIndicatorElementBuilder().Render(indicatorElement, dataTable);

            if (isStyleSample)
            {
                // The sample replaces the rendered iterations entirely, giving one fixed value of
                // 100.
                iterations = GetStyleSampleIterations();
            }
            else if (IsEmptyData(indicatorElement, dataTable))
            {
                iterations = GetEmptyDataIterations(indicatorElement);
                // The placeholder look goes on a clone, so changing the glyph colour leaves the
                // caller's element untouched.
                indicatorElement = GetEmptyDataIndicatorElement(indicatorElement);
            }

            if (iterations == null || !iterations.Any())
                return;

            // The bitmap only supplies a Graphics for the painter; output comes from the geometry
            // recorded in the context, not from pixels.
            using (var bmp = new Bitmap(1, 1))
            using (var gr = Graphics.FromImage(bmp))
            {
                var painter = new StiGdiContextPainter(gr);
                var context = new StiContext(painter, true, false, false, 1f);

                var style = StiDashboardStyleHelper.GetIndicatorStyle(indicatorElement);
                var visual = new StiIndicatorVisual(indicatorElement, iterations.ToList());

                if (needToVertScroll)
                {
                    var rect = visual.GetContentRectangle(clientRectangle);
                    // There is a 5-unit tolerance: with a client height of 200, content 204 high
                    // does not scroll, while 206 does.
                    needToVertScroll = rect.Height > clientRectangle.Height + 5f;

                    if (needToVertScroll)
                    {
                        // Reserve 15 units of width, then measure again, because the narrower
                        // width can change the content height.
                        clientRectangle.Width -= 15;
                        rect = visual.GetContentRectangle(clientRectangle);

                        // The drawing area becomes the measured content plus 10 units of height.
                        // For example, 300.4 becomes 310.4, which Convert.ToInt32 rounds to 310.
                        clientRectangle = rect;
                        clientRectangle.Height += 10;
                        contentHeight = Convert.ToInt32(clientRectangle.Height);
                    }
                }

                visual.Draw(context, clientRectangle);

                writer.WriteStartElement("g");

                // When scrolling, the group is not offset by the element's position.
                var x = needToVertScroll ? 0 : svgData.X;
                var y = needToVertScroll ? 0 : svgData.Y;

                writer.WriteAttributeString("transform", $"translate({StiContextSvgHelper.DoubleToString(x)},{StiContextSvgHelper.DoubleToString(y)})");

                StiContextSvgHelper.WriteGeoms(writer, context, false);

                writer.WriteEndElement();
            }
        }

        private bool IsEmptyData(Report.Dashboard.IStiElement element, StiDataTable dataTable)
        {
            // Empty data counts only for querable elements and a non-null table.
            return dataTable != null && dataTable.IsEmpty && element.IsQuerable;
        }

        private List<StiIndicatorIteration> GetStyleSampleIterations()
        {
            return new List<StiIndicatorIteration>()
            {
                new StiIndicatorIteration()
                {
                    Value = 100
                }
            };
        }

        private List<StiIndicatorIteration> GetEmptyDataIterations(StiIndicatorElement indicatorElement)
        {
            var emptyIterations = new List<StiIndicatorIteration>();

            var iteration = new StiIndicatorIteration()
            {
                Value = 0
            };

            if (indicatorElement.ShowBlanks)
            {
                // The placeholder iteration gets a localized blank series label only when
                // ShowBlanks is set.
                iteration.Series = StiLocalization.Get("Dashboard", "Blank");
            }

            emptyIterations.Add(iteration);

            return emptyIterations;
        }

        private StiIndicatorElement GetEmptyDataIndicatorElement(StiIndicatorElement indicatorElement)
        {
            var cloned = indicatorElement.Clone() as StiIndicatorElement;

            cloned.GlyphColor = Color.FromArgb(240, 240, 240);

            return cloned;
        }

        private static StiDataTable GetDataTable(Report.Dashboard.IStiElement element)
        {
            // Manually entered data wins; a null manual table falls back to the shared data cache.
            if (element is Report.Dashboard.IStiManuallyEnteredData manuallyEnteredData)
            {
                var dataTable = manuallyEnteredData.GetManuallyEnteredDataTable();
                if (dataTable != null)
                    return dataTable;
            }

            return StiElementDataCache.TryToGetOrCreate(element, StiDataRequestOption.All);
        }

        public void WriteIndicator(XmlTextWriter writer, Report.Export.StiSvgData svgData, bool isStyleSample = false)
        {
            // Starting with false skips overflow measurement, and the content height is discarded.
            var needToVertScroll = false;
            var contentHeight = 0;
            WriteIndicator(writer, svgData, ref needToVertScroll, ref contentHeight, isStyleSample);
        }
    }
}
