/*
 * Renders a dashboard gauge element into SVG through an XmlTextWriter. It does this once for each
 * iteration that StiGaugeElementBuilder produces from the element's data table. WriteGauge first
 * picks a data table and renders the iterations. It then lays them out in location rectangles and
 * may narrow the area for a vertical scrollbar. For each cell it writes an optional series title
 * above a gauge drawn by StiGaugeSvgHelper. The tooltip and hyperlink expressions are resolved
 * against the iteration's Value, Series and Target. When the queryable data is empty, a
 * placeholder gauge is built for the element's type and drawn in place of the real gauge.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Dashboard.Visuals.Gauge;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Visuals;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Gauge;
using System.Windows.Forms;
using Stimulsoft.Report;
using Bitmap = System.Drawing.Bitmap;
using Graphics = System.Drawing.Graphics;
using Font = System.Drawing.Font;
using StiGaugeElement = Stimulsoft.Dashboard.Components.Gauge.StiGaugeElement;

namespace Stimulsoft.Dashboard.Helpers
{
	/// <summary>
	/// Implements IStiGaugeVisualSvgHelper and holds no state of its own; all state lives on the
	/// element and the writer passed in.
	/// </summary>
	public class StiGaugeVisualSvgHelper : IStiGaugeVisualSvgHelper
	{
		#region IStiGaugeVisualSvgHelper

		/// <summary>
		/// The needToVertScroll flag works both ways. On entry it asks for a scroll check; on exit
		/// it says whether a scrollbar is needed. contentHeight is written only when the answer is
		/// yes. Nothing is written when no data table can be found or when the builder yields no
		/// iterations.
		/// </summary>
		public void WriteGauge(XmlTextWriter writer, StiSvgData svgData, bool needAnimation, ref bool needToVertScroll, ref int contentHeight, bool isStyleSample = false)
		{
			// Drawing code further down works in float rectangles, while SvgData carries doubles.
			var rect = new RectangleF((float)svgData.X, (float)svgData.Y, (float)svgData.Width, (float)svgData.Height);
			var element = svgData.Component as StiGaugeElement;

			var dataTable = GetDataTable(element);
            if (dataTable == null) return;

            var size = new SizeD(svgData.Width, svgData.Height);
            // The first render uses the whole element size. It is only needed to learn how many
            // iterations there are, which in turn decides how many location cells are laid out.
            var iterations = new StiGaugeElementBuilder().Render(element, size, dataTable);
            var rectLocationList = StiElementLocationHelper.GetLocationRectangles(RectangleD.CreateFromRectangle(rect), iterations.Count(), element);

            // With several iterations, each gauge gets one cell instead of the full area, so they
            // are rendered again at the size of the first cell.
            if (iterations.Count() > 1)
            {
                iterations = new StiGaugeElementBuilder().Render(element, new SizeD(rectLocationList[0].Width, rectLocationList[0].Height), dataTable);
			}

			if (iterations == null || !iterations.Any()) return;

            if (needToVertScroll)
            {
                // Рассчитываем необходимость вертикального скролла
                RectangleF sumRect = StiElementLocationHelper.GetSumRectangle(rectLocationList).ToRectangleF();
                // A scrollbar is needed when the laid-out cells reach more than 5 units below the
                // element's bottom edge. For example, with Top = 10 and Height = 300 the limit is
                // 315.
                needToVertScroll = sumRect.Height > (rect.Height + rect.Top + 5);

                if (needToVertScroll)
                {
                    // Если скролл нужен, пересчитываем область для элементов, с учетом вертикального скролла
                    rect.Width -= 15;
                    rectLocationList = StiElementLocationHelper.GetLocationRectangles(RectangleD.CreateFromRectangle(rect), iterations.Count(), element);
                    iterations = new StiGaugeElementBuilder().Render(element, new SizeD(rectLocationList[0].Width, rectLocationList[0].Height), dataTable);

                    // пересчитываем высоту контента для размеров скрола
                    sumRect = StiElementLocationHelper.GetSumRectangle(rectLocationList).ToRectangleF();
                    // From here on rect stands for the full scrollable content rather than the
                    // visible element. It is the area used to measure titles below.
                    rect = sumRect;
                    contentHeight = Convert.ToInt32(rect.Height);
                }
            }

            // A 1×1 bitmap exists only to get a Graphics object for measuring text; nothing is
            // drawn on it.
            using (var bitmap = new Bitmap(1, 1))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    // This is null when no iteration has a series name, or when the title would
                    // take more than half the height. In that case no titles are painted and the
                    // gauges keep the full cell height.
                    double? titleHeight = GetTitleHeight(graphics, iterations, RectangleD.CreateFromRectangle(rect), element);
                    double titleMinFontSize = titleHeight ?? 0;
                    var titleFont = StiDashboardStyleHelper.GetElementFontFromStyle(element);
                    var titleRect = rectLocationList[0];
                    // One font size shared by every title: the smallest size at which each series
                    // name fits the first cell. Using it keeps all titles the same size.
                    double globalTitleFont = GetTitleMinFontSize(graphics, iterations, titleFont, titleRect.Width, titleRect.Height);

                    var index = 0;
                    foreach (var iteration in iterations)
                    {
                        // Cells are taken in the same order as the iterations. The list was built
                        // for iterations.Count() items.
                        var itemRect = rectLocationList[index].ToRectangleF();

                        if (titleHeight != null)
                        {
                            // The title strip spans the cell's width at its top, and its height is
                            // the measured title height.
                            var titleRectForItem = new RectangleD(itemRect.X, itemRect.Y, itemRect.Width, titleMinFontSize);
                            PaintTitle(element, graphics, writer, titleRectForItem, iteration.Series, globalTitleFont);
                        }

                        var svgDataItem = new StiSvgData();
                        // The gauge position is the cell position halved, with the title height
                        // added before halving Y, and the title height is taken from the cell
                        // height. For example, a cell at (200, 100) sized 300×250 with a 20-unit
                        // title gives X = 100, Y = 60, Width = 300, Height = 230.
                        svgDataItem.X = itemRect.X / 2;
                        svgDataItem.Y = (itemRect.Y + titleMinFontSize) / 2;
                        svgDataItem.Width = itemRect.Width;
                        svgDataItem.Height = itemRect.Height - titleMinFontSize;
                        svgDataItem.Component = iteration.Gauge;

                        // Style samples always show the real gauge. GetEmptyDataGauge returns null
                        // for unsupported types, and then the iteration's own gauge is kept.
                        if (IsEmptyData(element, dataTable) && !isStyleSample)
                        {
                            var emptyGauge = GetEmptyDataGauge(element);
                            if (emptyGauge != null)
                                svgDataItem.Component = emptyGauge;
                        }

                        var interactionDataGeom = GetInteractionDataGeom(element, iteration);
                        StiSolidBrush interactionHotBrush = new StiSolidBrush(StiDashboardStyleHelper.GetHotBackColor(element));
                        StiGaugeSvgHelper.WriteGauge(writer, svgDataItem, needAnimation, isStyleSample, interactionDataGeom, interactionHotBrush);
                        // The animations of each written gauge are copied back to the element, so
                        // after the loop the element holds those of the last gauge. Component must
                        // be a StiGauge here.
                        element.PreviousAnimations = ((StiGauge)svgDataItem.Component).PreviousAnimations;

                        index++;
                    }
                }
            }
		}

        /// <summary>
        /// Returns null while the element is in the designer, so no tooltip, hyperlink or click
        /// data is emitted there.
        /// </summary>
        private StiInteractionDataGeom GetInteractionDataGeom(StiGaugeElement gaugeElement, StiGaugeIteration iteration)
        {
            if (gaugeElement.IsDesigning)
                return null;
            
            StiGaugeInteractionData interactionData = new StiGaugeInteractionData
            {
                Value = iteration.Value,
                SeriesText = iteration.Series,
                Target = iteration.Target
            };

            var interactionDataGeom = new StiInteractionDataGeom
            {
                InteractionToolTip = GetToolTip(gaugeElement, interactionData),
                InteractionHyperlink = GetHyperlink(gaugeElement, interactionData),
                InteractionData = interactionData
            };

            return interactionDataGeom;
        }

        private string GetToolTip(StiGaugeElement gaugeElement, StiGaugeInteractionData interactionData)
        {
            var expression = gaugeElement.DashboardInteraction?.ToolTip;
            // A null or empty expression is returned unchanged. Otherwise it is resolved with the
            // iteration's values.
            return string.IsNullOrEmpty(expression) ? expression : ParseConstants(gaugeElement, expression, interactionData);
        }
        
        private string GetHyperlink(StiGaugeElement gaugeElement, StiGaugeInteractionData interactionData)
        {
            var expression = gaugeElement.DashboardInteraction?.Hyperlink;
            return string.IsNullOrEmpty(expression) ? expression : ParseConstants(gaugeElement, expression, interactionData);
        }
        
        /// <summary>
        /// Supplies Value, Series and Target as named values to StiReportParser, so the expression
        /// can refer to them in the context of the gauge element.
        /// </summary>
        private string ParseConstants(StiGaugeElement gaugeElement, string expression, StiGaugeInteractionData interactionData)
        {
            if (!string.IsNullOrEmpty(expression))
            {
                var values = new Dictionary<string, object>
                {
                    { "Value", interactionData.Value },
                    { "Series", interactionData.SeriesText },
                    { "Target", interactionData.Target }
                };

                expression = StiReportParser.Parse(expression, gaugeElement, false, values);
            }

            return expression;
        }

        private bool IsEmptyData(IStiElement element, StiDataTable dataTable)
        {
            // Counts as empty only when a table exists, has no data and the element is queryable.
            // A null table therefore never triggers the placeholder gauge.
            return dataTable != null && dataTable.IsEmpty && element.IsQuerable;
        }

        /// <summary>
        /// Data the user typed in takes priority when the element supports it and returns a table.
        /// Otherwise the data is fetched from or added to the element data cache with every request
        /// option.
        /// </summary>
        private static StiDataTable GetDataTable(IStiElement element)
        {
            var manuallyEnteredData = element as IStiManuallyEnteredData;
            if (manuallyEnteredData != null)
            {
                var dataTable = manuallyEnteredData.GetManuallyEnteredDataTable();
                if (dataTable != null) return dataTable;
            }

            return StiElementDataCache.TryToGetOrCreate(element, StiDataRequestOption.All);
        }
        
        /// <summary>
        /// Overload for callers with no scroll support. Passing false skips the scroll check, and
        /// the content height it receives is thrown away.
        /// </summary>
        public void WriteGauge(XmlTextWriter writer, StiSvgData svgData, bool needAnimation, bool isStyleSample = false)
        {
            var dummyScrollData = false;
            var dummyScrollStart = 0;

            this.WriteGauge(writer, svgData, needAnimation, ref dummyScrollData, ref dummyScrollStart, isStyleSample);
        }

        /// <summary>
        /// Writes a series title as SVG text centred around the middle of rect at the given font
        /// size. Null or empty titles produce nothing.
        /// </summary>
        private void PaintTitle(StiGaugeElement element, Graphics g, XmlTextWriter writer, RectangleD rect, string titleText, double size)
        {
            if (string.IsNullOrEmpty(titleText)) return;

			var elementFont = StiDashboardStyleHelper.GetElementFontFromStyle(element);
			// titleFont is the style font resized to the shared size and disposed after use. The
			// measurement below still uses the unresized style font.
			using (var titleFont = StiFontUtils.ChangeFontSize(elementFont, (float) size))
            {
                var titleSize = StiTitleMeasureHelper.MeasureTitle(g, rect, elementFont, titleText);
                var titleRect = new RectangleD(rect.X, rect.Y, rect.Width, titleSize.Height); 
                
                // Titles made only of whitespace still pass the empty check above, but no text is
                // written for them.
                if (!string.IsNullOrWhiteSpace(titleText))
			    {
				    var elementColor = StiAppColorParser.GetForeColor(element, element.ForeColor);
				    // An explicit element fore colour, as resolved by StiAppColorParser, is used
				    // unless it comes out transparent. In that case the style's fore colour is
				    // used instead.
				    var titleBrushColor = elementColor != Color.Transparent ? elementColor : StiDashboardStyleHelper.GetForeColor(element);
                    var measuredSize = g.MeasureString(titleText, titleFont);

                    // Places the text start at the centre minus 0.39 of the measured width, and
                    // half the measured height below the top. For example, X = 0, Width = 200 and
                    // a 100-wide text give x = 61.
                    var textPoint = new PointF((float)(titleRect.X + rect.Width / 2 - 0.39 * measuredSize.Width), (float)(titleRect.Y + measuredSize.Height / 2));

                    StiGaugeSvgHelper.WriteText(writer, titleText, titleFont, new StiSolidBrush(titleBrushColor), textPoint, (float)size);
                }

                rect.Y += titleRect.Height;
                rect.Height -= titleRect.Height;
            }
        }

        /// <summary>
        /// Returns the smallest auto-size font among all series names that fits a width×height box.
        /// For sizes 12, 9 and 14 it returns 9. With no iterations it returns 0.
        /// </summary>
        internal static double GetTitleMinFontSize(Graphics g, IEnumerable<StiGaugeIteration> iterations, Font font, double width, double height)
        {
            float? titleSize = null;
            var locationRect = new RectangleD(0, 0, width, height);

            foreach (var iteration in iterations)
            {
                var curTitleFont = StiAutoSizeTextHelper.MeasureFontSize(g, iteration.Series, locationRect, font);
                // The first value seeds the minimum; after that each new size can only lower it.
                titleSize = titleSize == null ? curTitleFont : Math.Min(titleSize.GetValueOrDefault(), curTitleFont);
            }

            return titleSize.GetValueOrDefault();
        }

        /// <summary>
        /// Measures the title of the first iteration that has a series name, using the style font,
        /// and takes that height as the title height for all cells.
        /// </summary>
        internal static double? GetTitleHeight(Graphics g, IEnumerable<StiGaugeIteration> iterations, RectangleD rect, StiGaugeElement element)
        {
            var firstItem = iterations.FirstOrDefault(c => !string.IsNullOrEmpty(c.Series));
            if (firstItem == null) return null;

			var elementFont = StiDashboardStyleHelper.GetElementFontFromStyle(element);
			var titleHeight = StiTitleMeasureHelper.MeasureTitle(g, rect, elementFont, firstItem.Series).Height;
            // The title is kept only if it fits within half the area. With a 300-high rect a
            // 40-high title is returned, while one 160 high gives null.
            return titleHeight <= rect.Height / 2 ? titleHeight : (double?)null;
        }

        #endregion

        #region Empty Data Gauge

        /// <summary>
        /// Selects a placeholder builder for the five supported gauge types. Any other type gets
        /// null.
        /// </summary>
        public StiGauge GetEmptyDataGauge(StiGaugeElement gaugeElement)
        {
            switch (gaugeElement.Type)
            {
                case StiGaugeType.FullCircular:
                    return GetFullCircularEmptyDataGauge(gaugeElement);

                case StiGaugeType.HalfCircular:
                    return GetHalfCircularEmptyDataGauge(gaugeElement);

                case StiGaugeType.Linear:
                    return GetLinearEmptyDataGauge(gaugeElement);

                case StiGaugeType.HorizontalLinear:
                    return GetHorizontalLinearEmptyDataGauge(gaugeElement);

                case StiGaugeType.Bullet:
                    return GetBulletEmptyDataGauge(gaugeElement);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a horizontal bar across the 0 to 1 range in the empty-data colour, 85% of the
        /// relative height and 0.1 wide. It has no border and style application is turned off. Its
        /// one major interval puts labels only at the two ends.
        /// </summary>
        private StiGauge GetBulletEmptyDataGauge(StiGaugeElement gaugeElement)
        {
            var color = StiDashboardStyleHelper.GetDataEmptyColor(gaugeElement);
            var foreColor = StiDashboardStyleHelper.GetDataEmptyForeColor(gaugeElement);

            var gauge = new StiGauge();

            var scale = new StiLinearScale
            {
                AllowApplyStyle = false,
                RelativeHeight = 0.85f,
                Orientation = System.Windows.Forms.Orientation.Horizontal,
                StartWidth = 0.1f,
                EndWidth = 0.1f,
                Maximum = 1f,
                MajorInterval = 1f,
                BorderBrush = new StiEmptyBrush(),
                Brush = new StiSolidBrush(color)
            };

            var tickMajor = new StiLinearTickLabelMajor
            {
                AllowApplyStyle = false,
                TextBrush = new StiSolidBrush(foreColor)
            };

            scale.Items.Add(tickMajor);

            // With ShowBlanks on, the localized "Blank" text is laid over the middle of the bar.
            // The middle is 0.5, halfway through the 0 to 1 range, and the text uses Arial 14 in
            // the empty-data fore colour.
            if (gaugeElement.ShowBlanks)
            {
                var tickLabelCustom = new StiLinearTickLabelCustom
                {
                    Offset = 0.1f,
                    Font = new Font("Arial", 14),
                    TextBrush = new StiSolidBrush(foreColor),
                    Placement = StiPlacement.Overlay,
                    TextObj = StiLocalization.Get("Dashboard", "Blank")
                };
                tickLabelCustom.Values.Add(new StiLinearTickLabelCustomValue(0.5f, StiLocalization.Get("Dashboard", "Blank")));
                scale.Items.Add(tickLabelCustom);
            }

            gauge.Scales.Add(scale);

            return gauge;
        }

        /// <summary>
        /// Builds the same placeholder as the bullet type, except that the bar uses 92% of the
        /// relative height.
        /// </summary>
        private StiGauge GetHorizontalLinearEmptyDataGauge(StiGaugeElement gaugeElement)
        {
            var color = StiDashboardStyleHelper.GetDataEmptyColor(gaugeElement);
            var foreColor = StiDashboardStyleHelper.GetDataEmptyForeColor(gaugeElement);

            var gauge = new StiGauge();

            var scale = new StiLinearScale
            {
                AllowApplyStyle = false,
                RelativeHeight = 0.92f,
                Orientation = System.Windows.Forms.Orientation.Horizontal,
                StartWidth = 0.1f,
                EndWidth = 0.1f,
                Maximum = 1f,
                MajorInterval = 1f,
                BorderBrush = new StiEmptyBrush(),
                Brush = new StiSolidBrush(color)
            };

            var tickMajor = new StiLinearTickLabelMajor
            {
                AllowApplyStyle = false,
                TextBrush = new StiSolidBrush(foreColor)
            };
            scale.Items.Add(tickMajor);

            if (gaugeElement.ShowBlanks)
            {
                var tickLabelCustom = new StiLinearTickLabelCustom
                {
                    Offset = 0.1f,
                    Font = new Font("Arial", 14),
                    TextBrush = new StiSolidBrush(foreColor),
                    Placement = StiPlacement.Overlay,
                    TextObj = StiLocalization.Get("Dashboard", "Blank")
                };
                tickLabelCustom.Values.Add(new StiLinearTickLabelCustomValue(0.5f, StiLocalization.Get("Dashboard", "Blank")));
                scale.Items.Add(tickLabelCustom);
            }

            gauge.Scales.Add(scale);

            return gauge;
        }

        /// <summary>
        /// Builds a vertical bar over 0 to 1, 84% of the relative height. With ShowBlanks on, the
        /// "Blank" label at 0.5 sits outside the bar, with no offset.
        /// </summary>
        private StiGauge GetLinearEmptyDataGauge(StiGaugeElement gaugeElement)
        {
            var color = StiDashboardStyleHelper.GetDataEmptyColor(gaugeElement);
            var foreColor = StiDashboardStyleHelper.GetDataEmptyForeColor(gaugeElement);

            var gauge = new StiGauge();

            var scale = new StiLinearScale
            {
                AllowApplyStyle = false,
                RelativeHeight = 0.84f,
                Orientation = System.Windows.Forms.Orientation.Vertical,
                StartWidth = 0.1f,
                EndWidth = 0.1f,
                Maximum = 1f,
                MajorInterval = 1f,
                BorderBrush = new StiEmptyBrush(),
                Brush = new StiSolidBrush(color)
            };

            var tickMajor = new StiLinearTickLabelMajor
            {
                AllowApplyStyle = false,
                TextBrush = new StiSolidBrush(foreColor)
            };

            scale.Items.Add(tickMajor);

            if (gaugeElement.ShowBlanks)
            {
                var tickLabelCustom = new StiLinearTickLabelCustom
                {
                    Font = new Font("Arial", 14),
                    TextBrush = new StiSolidBrush(foreColor),
                    Placement = StiPlacement.Outside,
                    TextObj = StiLocalization.Get("Dashboard", "Blank")
                };
                tickLabelCustom.Values.Add(new StiLinearTickLabelCustomValue(0.5f, StiLocalization.Get("Dashboard", "Blank")));
                scale.Items.Add(tickLabelCustom);
            }

            gauge.Scales.Add(scale);

            return gauge;
        }

        /// <summary>
        /// Builds a half-circle arc in the empty-data colour. It starts at 180° and sweeps 180°,
        /// with radius 0.92 and width 0.13. Its centre is set at (0.5, 0.7) in relative units.
        /// </summary>
        private StiGauge GetHalfCircularEmptyDataGauge(StiGaugeElement gaugeElement)
        {
            var color = StiDashboardStyleHelper.GetDataEmptyColor(gaugeElement);
            var foreColor = StiDashboardStyleHelper.GetDataEmptyForeColor(gaugeElement);

            var gauge = new StiGauge();

            var scale = new StiRadialScale
            {
                AllowApplyStyle = false,
                StartAngle = 180,
                SweepAngle = 180,
                StartWidth = 0.13f,
                EndWidth = 0.13f,
                Minimum = 0,
                Maximum = 1,
                Radius = 0.92f,
                MajorInterval = 1,
                Center = new PointF(0.5f, 0.7f),
                BorderBrush = new StiEmptyBrush(),
                Brush = new StiSolidBrush(color)
            };

            var tickMajor = new StiRadialTickLabelMajor
            {
                AllowApplyStyle = false,
                TextBrush = new StiSolidBrush(foreColor)
            };
            scale.Items.Add(tickMajor);

            // With ShowBlanks on, the "Blank" label is placed at 0.5, which is halfway along the
            // arc, and drawn outside it at offset 0.8.
            if (gaugeElement.ShowBlanks)            
            {                
                var tickLabelCustom = new StiRadialTickLabelCustom
                {
                    Offset = 0.8f,
                    Font = new Font("Arial", 14),
                    TextBrush = new StiSolidBrush(foreColor),
                    Placement = StiPlacement.Outside
                };

                tickLabelCustom.Values.Add(new StiRadialTickLabelCustomValue(0.5f, StiLocalization.Get("Dashboard", "Blank")));

                scale.Items.Add(tickLabelCustom);
            }

            gauge.Scales.Add(scale);

            return gauge;
        }

        /// <summary>
        /// Builds a 300° arc starting at 120° and ending at 420° (that is, 60°), which leaves a 60°
        /// gap. Apart from that it uses the same widths, range and labels as the half-circle
        /// placeholder, with the default radius and centre.
        /// </summary>
        private StiGauge GetFullCircularEmptyDataGauge(StiGaugeElement gaugeElement)
        {
            var color = StiDashboardStyleHelper.GetDataEmptyColor(gaugeElement);
            var foreColor = StiDashboardStyleHelper.GetDataEmptyForeColor(gaugeElement);

            var gauge = new StiGauge();

            var scale = new StiRadialScale
            {
                AllowApplyStyle = false,
                StartAngle = 120,
                SweepAngle = 300,
                StartWidth = 0.13f,
                EndWidth = 0.13f,
                Minimum = 0,
                Maximum=1,
                MajorInterval = 1,
                BorderBrush = new StiEmptyBrush(),
                Brush = new StiSolidBrush(color)
            };

            var tickMajor = new StiRadialTickLabelMajor
            {
                AllowApplyStyle = false,
                TextBrush = new StiSolidBrush(foreColor)
            };
            scale.Items.Add(tickMajor);

            // The "Blank" label at 0.5 lands halfway along the 300° sweep, 150° past the start.
            if (gaugeElement.ShowBlanks)
            {
                var tickLabelCustom = new StiRadialTickLabelCustom
                {
                    Offset = 0.8f,
                    Font = new Font("Arial", 14),
                    TextBrush = new StiSolidBrush(foreColor),
                    Placement = StiPlacement.Outside
                };

                tickLabelCustom.Values.Add(new StiRadialTickLabelCustomValue(0.5f, StiLocalization.Get("Dashboard", "Blank")));

                scale.Items.Add(tickLabelCustom);
            }

            gauge.Scales.Add(scale);

            return gauge;
        }

        #endregion
    }
}
