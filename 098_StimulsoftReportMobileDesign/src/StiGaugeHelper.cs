/*
 * Turns a gauge component into nested Hashtable and ArrayList trees and SVG strings for a mobile
 * designer client, and applies the client's commands that restyle a gauge or add and remove its
 * scales, elements and child items. Description flows GetGaugeProperties → GetGaugeScales →
 * GaugeScaleItem → GetGaugeElements → GaugeElementItem → one child-list builder per element kind.
 * Items are addressed only by position: scaleIndex, elementIndex and childElementIndex are the
 * same numbers the client later sends back in itemIndexes, where GetGaugeScaleBySelectedItem and
 * GetGaugeElementBySelectedItem resolve them. Each command reply carries a freshly rendered SVG
 * from GetGaugeSampleImage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Stimulsoft.Report.Components;
using System.Linq;
using System.Text;
using System.Xml;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Primitives;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// Provides methods for converting gauge information to a hashtable, an SVG string, and so on.
    /// </summary>
    internal class StiGaugeHelper
    {

        #region Methods

        #region GetGaugeProperties
        /// <summary>
        /// Builds the complete description the client works from: the gauge name, the scale tree, a
        /// 400x400 SVG rendered at zoom 1.0 and the current style. ExecuteJSCommand renders its
        /// refreshed image at the same size.
        /// </summary>
        public static Hashtable GetGaugeProperties(StiGauge gauge)
        {
            return new Hashtable
            {
                {"name", gauge.Name},
                {"scales", GetGaugeScales(gauge)},
                {"gaugeImage", GetGaugeSampleImage(gauge, 400, 400, 1.0f)},
                {"style", GetStyle(gauge)},
            };
        }

        /// <summary>
        /// The display text drops the first three characters of the type name, so "StiLinearScale"
        /// becomes "LinearScale". scaleIndex is the scale's position in its gauge's Scales, which
        /// is the value the client returns in itemIndexes to select this scale.
        /// </summary>
        private static Hashtable GaugeScaleItem(StiScaleBase gaugeScale)
        {
            return new Hashtable
            {
                { "typeItem", "ScaleItem" },
                { "type", gaugeScale.GetType().Name },
                { "text", gaugeScale.GetType().Name.Substring(3)},
                { "elements", GetGaugeElements(gaugeScale)},
                { "scaleIndex", gaugeScale.Gauge.Scales.IndexOf(gaugeScale)}
            };
        }
        /// <summary>
        /// Every element gets the same base keys, and the type tests run in order so at most one
        /// child list is added. Elements of any other kind get no child list at all. elementIndex
        /// is the position in the owning scale's Items, matching what GetGaugeElementBySelectedItem
        /// expects back.
        /// </summary>
        private static Hashtable GaugeElementItem(StiGaugeElement gaugeElement)
        {
            Hashtable properties = new Hashtable();

            {
                properties["typeItem"] = "ElementItem";
                properties["type"] = gaugeElement.GetType().Name;
                properties["text"] = gaugeElement.GetType().Name.Substring(3);
                properties["elementIndex"] = gaugeElement.Scale.Items.IndexOf(gaugeElement);

                // All four custom tick types are read through IStiTickCustom, whose Values list
                // GetTickCustomValues walks.
                if (gaugeElement is StiLinearTickMarkCustom || gaugeElement is StiLinearTickLabelCustom || gaugeElement is StiRadialTickMarkCustom || gaugeElement is StiRadialTickLabelCustom)
                {
                    properties["tickCustomValues"] = GetTickCustomValues(gaugeElement as IStiTickCustom);
                }
                else if (gaugeElement is StiLinearRangeList)
                {
                    properties["linearRanges"] = GetLinearRanges(gaugeElement as StiLinearRangeList);
                }
                else if (gaugeElement is StiRadialRangeList)
                {
                    properties["radialRanges"] = GetRadialRanges(gaugeElement as StiRadialRangeList);
                }
                else if (gaugeElement is StiLinearBar || gaugeElement is StiRadialBar)
                {
                    properties["barRanges"] = GetBarRanges(gaugeElement as StiBarBase);
                }
                else if (gaugeElement is StiStateIndicator)
                {
                    properties["indicatorStateFilters"] = GetIndicatorStateFilters(gaugeElement as StiStateIndicator);
                    // Any scale that is not a StiLinearScale yields the radial icon.
                    properties["iconType"] = gaugeElement.Scale is StiLinearScale ? "LinearStateIndicator" : "RadialStateIndicator";
                }

            }
            return properties;
        }

        /// <summary>
        /// Child items, unlike scales and elements, store no index; their position in the returned
        /// array is the childElementIndex that RemoveGaugeItem passes to RemoveAt. Text looks like
        /// "&lt;LocalizedName&gt;: Value=5".
        /// </summary>
        private static Hashtable TickCustomValueItem(StiCustomValueBase tickCustomValue)
        {
            return new Hashtable
            {
                { "typeItem", "ChildElementItem" },
                { "type", tickCustomValue.GetType().Name },
                { "iconType", "TickCustomValue" },
                { "text", $"{tickCustomValue.LocalizedName}: Value={tickCustomValue.Value}" }
            };
        }
        /// <summary>
        /// With StartValue 0 and EndValue 50 the text reads "Range: 0-50".
        /// </summary>
        private static Hashtable LinearRangeItem(StiLinearRange linearRange)
        {
            return new Hashtable
            {
                { "typeItem", "ChildElementItem" },
                { "type", linearRange.GetType().Name },
                { "iconType", "LinearRange" },
                { "text", $"Range: {linearRange.StartValue}-{linearRange.EndValue}" }
            };
        }
        private static Hashtable RadialRangeItem(StiRadialRange radialRange)
        {
            return new Hashtable
            {
                { "typeItem", "ChildElementItem" },
                { "type", radialRange.GetType().Name },
                { "iconType", "RadialRange" },
                { "text", $"Range: {radialRange.StartValue}-{radialRange.EndValue}" }
            };
        }
        /// <summary>
        /// The icon type "BarRangeList" names the parent list, not the concrete range-info type
        /// stored under "type".
        /// </summary>
        private static Hashtable BarRangeItem(StiIndicatorRangeInfo barRange)
        {
            return new Hashtable
            {
                { "typeItem", "ChildElementItem" },
                { "type", barRange.GetType().Name },
                { "iconType", "BarRangeList" },
                { "text", "IndicatorRangeInfo: Value=" + barRange.Value }
            };
        }
        /// <summary>
        /// The display text is whatever the filter's ToString returns.
        /// </summary>
        private static Hashtable IndicatorStateFilterItem(StiStateIndicatorFilter indicatorStateFilter)
        {
            return new Hashtable
            {
                { "typeItem", "ChildElementItem" },
                { "type", indicatorStateFilter.GetType().Name },
                { "iconType", "StateIndicatorFilter" },
                { "text", indicatorStateFilter.ToString() }
            };
        }
        /// <summary>
        /// The array keeps gauge.Scales order, so each entry's array position equals its
        /// scaleIndex.
        /// </summary>
        private static ArrayList GetGaugeScales(StiGauge gauge)
        {
            ArrayList scales = new ArrayList();
            foreach (StiScaleBase scale in gauge.Scales)
            {
                scales.Add(GaugeScaleItem(scale));
            }
            return scales;
        }

        /// <summary>
        /// Keeps scale.Items order, so array position equals elementIndex.
        /// </summary>
        private static ArrayList GetGaugeElements(StiScaleBase gaugeScale)
        {
            ArrayList elements = new ArrayList();

            foreach (StiGaugeElement element in gaugeScale.Items)
            {
                elements.Add(GaugeElementItem(element));
            }
            return elements;
        }
        /// <summary>
        /// Keeps Values order so the client's array position can be used directly as
        /// childElementIndex.
        /// </summary>
        private static ArrayList GetTickCustomValues(IStiTickCustom tickCustom)
        {
            ArrayList tickCustomValues = new ArrayList();
            foreach (StiCustomValueBase tickCustomValue in tickCustom.Values)
            {
                tickCustomValues.Add(TickCustomValueItem(tickCustomValue));
            }
            return tickCustomValues;
        }
        /// <summary>
        /// Same position-preserving walk over the linear range list's Ranges.
        /// </summary>
        private static ArrayList GetLinearRanges(StiLinearRangeList rangeList)
        {
            ArrayList rangeCustomValues = new ArrayList();
            foreach (StiLinearRange linearRange in rangeList.Ranges)
            {
                rangeCustomValues.Add(LinearRangeItem(linearRange));
            }
            return rangeCustomValues;
        }

        private static ArrayList GetRadialRanges(StiRadialRangeList rangeList)
        {
            ArrayList rangeCustomValues = new ArrayList();
            foreach (StiRadialRange radialRange in rangeList.Ranges)
            {
                rangeCustomValues.Add(RadialRangeItem(radialRange));
            }
            return rangeCustomValues;
        }
        /// <summary>
        /// Walks the bar's RangeList in order; used for both linear and radial bars.
        /// </summary>
        private static ArrayList GetBarRanges(StiBarBase bar)
        {
            ArrayList rangeList = new ArrayList();
            foreach (StiIndicatorRangeInfo range in bar.RangeList)
            {
                rangeList.Add(BarRangeItem(range));
            }
            return rangeList;
        }
        /// <summary>
        /// Walks the indicator's Filters in order, one child item per filter.
        /// </summary>
        private static ArrayList GetIndicatorStateFilters(StiStateIndicator indicator)
        {
            ArrayList stateFilters = new ArrayList();
            foreach (StiStateIndicatorFilter filter in indicator.Filters)
            {
                stateFilters.Add(IndicatorStateFilterItem(filter));
            }

            return stateFilters;
        }

        
        /// <summary>
        /// For a custom style that carries a report style name, that name is reported; otherwise
        /// the style is cast to StiGaugeStyleXF and its ServiceName is reported. The &amp;&amp;
        /// short-circuits, so the Core cast to StiCustomGaugeStyleCoreXF only happens for
        /// StiCustomGaugeStyle; a custom style with a null ReportStyleName falls through to
        /// ServiceName.
        /// </summary>
        public static Hashtable GetStyle(StiGauge gauge)
        {
            return new Hashtable
            {
                {"type", gauge.Style.GetType().Name},
                {"name", gauge.Style is StiCustomGaugeStyle && ((StiCustomGaugeStyleCoreXF)gauge.Style.Core).ReportStyleName != null ? ((StiCustomGaugeStyleCoreXF)gauge.Style.Core).ReportStyleName : ((StiGaugeStyleXF)gauge.Style).ServiceName},
            };
        }


        /// <summary>
        /// The report's own StiGaugeStyle entries come first, each wrapped in a new
        /// StiCustomGaugeStyle, followed by the globally registered service styles. This order is
        /// the order of the previews returned by GetStylesContent.
        /// </summary>
        private static List<StiGaugeStyleXF> GetGaugeStyles(StiReport report)
        {
            var gaugeStyles = new List<StiGaugeStyleXF>();

            var styles = report.Styles;
            foreach (StiBaseStyle style in styles)
            {
                if (style is StiGaugeStyle)
                {
                    var gaugeStyle = new StiCustomGaugeStyle((StiGaugeStyle)style);
                    gaugeStyles.Add((StiGaugeStyleXF)gaugeStyle);
                }
            }

            gaugeStyles.AddRange(StiOptions.Services.GaugeStyles);
            return gaugeStyles;
        }
        
        
        /// <summary>
        /// Writes a standalone SVG document into a string: the root svg element with its namespaces
        /// and size, a background rect covering the whole area, then the gauge itself drawn by
        /// StiGaugeSvgHelper.WriteGauge at the given zoom.
        /// </summary>
        public static string GetGaugeSampleImage(StiGauge gauge, int width, int height, float zoom)
        {
            var svg = new StiSvgData
            {
                X = 0,
                Y = 0,
                Width = width,
                Height = height,
                Component = gauge
            };

            var builder = new StringBuilder();

            using (var textWriter = new StringWriter(builder))
            {
                var writer = new XmlTextWriter(textWriter);

                writer.WriteStartElement("svg");
                writer.WriteAttributeString("version", "1.1");
                writer.WriteAttributeString("baseProfile", "full");
                writer.WriteAttributeString("xmlns", "http://www.w3.org/2000/svg");
                writer.WriteAttributeString("xmlns:xlink", "http://www.w3.org/1999/xlink");
                writer.WriteAttributeString("xmlns:ev", "http://www.w3.org/2001/xml-events");
                writer.WriteAttributeString("height", svg.Height.ToString());
                writer.WriteAttributeString("width", svg.Width.ToString());
                writer.WriteStartElement("rect");
                // The comma-to-dot replacement keeps a decimal comma from the current culture out
                // of the rect's numeric attributes.
                writer.WriteAttributeString("height", svg.Height.ToString().Replace(",", "."));
                writer.WriteAttributeString("width", svg.Width.ToString().Replace(",", "."));
                // The string returned by WriteFillBrush becomes the rect's style attribute; the
                // brush is laid out over the full width by height area.
                writer.WriteAttributeString("style", StiGaugeSvgHelper.WriteFillBrush(writer, gauge.Brush, new RectangleF(0, 0, (float)svg.Width, (float)svg.Height)));
                writer.WriteFullEndElement();
                // Drawn after the background rect, so in SVG paint order the gauge appears on top
                // of it.
                StiGaugeSvgHelper.WriteGauge(writer, svg, zoom, false);

                // Closes the root svg element; the flushes and closes that follow push all
                // buffered output into builder before it is read.
                writer.WriteFullEndElement();
                writer.Flush();
                textWriter.Flush();
                writer.Close();
                textWriter.Close();
            }

            return builder.ToString();
        }

        #endregion
        #region SetGaugeStyle
        /// <summary>
        /// Looks up the component named in param and returns without change when no such component
        /// exists. A styleType of "StiCustomGaugeStyle" means styleName names a style stored in the
        /// report; any other styleType is treated as a class name to instantiate.
        /// </summary>
        public static void SetGaugeStyle(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            var gauge = report.GetComponentByName((string)param["componentName"]);
            var styleType = (string)param["styleType"];
            var styleName = (string)param["styleName"];

            if (gauge == null) 
                return;

            var stiGauge = gauge as StiGauge;

            if (styleType == "StiCustomGaugeStyle")
            {
                // Takes the first report style whose name matches; if there is none, or it is not
                // a StiGaugeStyle, the cast yields null and the gauge keeps its current style.
                var gaugeStyle = stiGauge.Report.Styles.ToList().FirstOrDefault(x => x.Name == styleName) as StiGaugeStyle;
                if (gaugeStyle != null)
                {
                    var customGaugeStyle = new StiCustomGaugeStyle(gaugeStyle);
                    // Records the report style's name on the gauge alongside the wrapped style
                    // object.
                    stiGauge.CustomStyleName = ((StiBaseStyle)gaugeStyle).Name;
                    stiGauge.Style = (IStiGaugeStyle)customGaugeStyle;
                }
            }
            else
            {
                // The class is looked up under the Stimulsoft.Report.Gauge namespace in the
                // assembly that holds StiReport, so styleType "X" means
                // "Stimulsoft.Report.Gauge.X". An unknown name or a type that is not
                // StiGaugeStyleXF gives null and the style stays unchanged.
                var gaugeStyle = typeof(StiReport).Assembly.CreateInstance("Stimulsoft.Report.Gauge." + styleType) as StiGaugeStyleXF;
                if (gaugeStyle != null)
                {
                    stiGauge.Style = (IStiGaugeStyle) gaugeStyle;
                }
            }


            // Runs on every path, so even when no new style was found the current style is applied
            // again.
            stiGauge.ApplyStyle(stiGauge.Style);
        }
        #endregion
        #region GetStylesContent
        /// <summary>
        /// Renders one preview per available style on a clone of the named gauge, so cycling
        /// through the styles leaves the report's own gauge untouched. Previews are 132x61 for the
        /// styles control and 80x80 otherwise, drawn at zoom 0.5. If the clone is not a StiGauge,
        /// "stylesContent" is set to an empty list.
        /// </summary>
        public static void GetStylesContent(StiReport report, Hashtable param, Hashtable callbackResult, bool forStylesControl)
        {
            var gauge = report.GetComponentByName((string)param["componentName"]).Clone() as StiGauge;
            var gaugeStyleContents = new ArrayList();

            if (gauge != null)
            {
                foreach (var style in GetGaugeStyles(report))
                {
                    // A clone of each listed style is assigned, so every preview gets its own
                    // style object rather than the instance held in the style list.
                    gauge.Style = (IStiGaugeStyle)((StiGaugeStyleXF)style.Clone());
                    gauge.ApplyStyle(gauge.Style);
                    var imageWidth = forStylesControl ? 132 : 80;
                    var imageHeight = forStylesControl ? 61 : 80;
                    var gaugeStyleContent = new Hashtable();
                    gaugeStyleContent["image"] = GetGaugeSampleImage(gauge, imageWidth, imageHeight, 0.5f);
                    // "type" is the listed style's type name, so every report-defined style
                    // reports StiCustomGaugeStyle and "name" tells them apart.
                    gaugeStyleContent["type"] = style.GetType().Name;
                    gaugeStyleContent["name"] = gauge.Style is StiCustomGaugeStyle ? ((StiCustomGaugeStyleCoreXF)gauge.Style.Core).ReportStyleName : ((StiGaugeStyleXF)gauge.Style).ServiceName;
                    gaugeStyleContent["width"] = imageWidth;
                    gaugeStyleContent["height"] = imageHeight;

                    gaugeStyleContents.Add(gaugeStyleContent);
                }
            }

            callbackResult["stylesContent"] = gaugeStyleContents;
        }
        #endregion
        #region Execute command
        /// <summary>
        /// Executes JS commands in a gauge element.
        /// </summary>
        /// <param name="gauge">Gauge element.</param>
        /// <param name="parameters">This is an object that contains the properties for each command.</param>
        /// <param name="callbackResult">This object must be sent to the client.</param>
        public static void ExecuteJSCommand(StiGauge gauge, Hashtable parameters, Hashtable callbackResult)
        {
            // The reply echoes the command name so the client can tell which update it is
            // receiving.
            var updateResult = new Hashtable { ["command"] = (string)parameters["command"] };

            switch ((string)parameters["command"])
            {
                // itemBaseType picks the level being added: Scale, Element or ChildElement, with
                // itemType choosing the handler for child elements. Each handler writes the new
                // item's indexes into updateResult, and the whole scale tree is returned
                // afterwards so the client can rebuild its tree; unrecognised types add nothing
                // but still return the tree.
                case "AddGaugeItem":
                    #region AddGaugeItem
                    {
                        var itemType = parameters["itemType"] as string;
                        var itemBaseType = parameters["itemBaseType"] as string;
                        var itemIndexes = parameters["itemIndexes"] as Hashtable;

                        if (itemBaseType == "Scale")
                        {
                            AddNewScale(gauge, itemType, updateResult);
                        }
                        else if (itemBaseType == "Element")
                        {
                            AddNewGaugeElement(gauge, itemType, itemIndexes, updateResult);
                        }
                        else if (itemBaseType == "ChildElement")
                        {
                            if (itemType == "StiRadialRange" || itemType == "StiLinearRange")
                            {
                                AddNewRange(gauge, itemType, itemIndexes, updateResult);
                            }
                            else if (itemType == "StiTickCustomValue")
                            {
                                AddNewTickCustomValue(gauge, itemType, itemIndexes, updateResult);
                            }
                            else if (itemType == "StiBarRangeList")
                            {
                                AddNewBarRangeList(gauge, itemType, itemIndexes, updateResult);
                            }
                            else if (itemType == "StiStateIndicatorFilter")
                            {
                                AddNewStateIndicatorFilter(gauge, itemType, itemIndexes, updateResult);
                            }

                        }

                        updateResult["scales"] = GetGaugeScales(gauge);
                    }
                    #endregion
                    break;

                // The removed item's indexes are echoed back so the client can locate it in its
                // own tree; no new scale tree is sent for removals.
                case "RemoveGaugeItem":
                    {
                        var itemIndexes = parameters["itemIndexes"] as Hashtable;

                        RemoveGaugeItem(gauge, itemIndexes);

                        updateResult["itemIndexes"] = itemIndexes;
                    }
                    break;

            }

            // Rendered for every command, including unrecognised ones, at the same 400x400 size as
            // GetGaugeProperties.
            updateResult["gaugeImage"] = GetGaugeSampleImage(gauge, 400, 400, 1.0f);

            callbackResult["updateResult"] = updateResult;
        }

        /// <summary>
        /// Returns the scale at itemIndexes["scaleIndex"], or null when the indexes or that key are
        /// missing or the index is at or past the end; with two scales, scaleIndex 2 gives null.
        /// Convert.ToInt32 accepts whatever numeric or string form the decoded client payload
        /// carries.
        /// </summary>
        private static StiScaleBase GetGaugeScaleBySelectedItem(StiGauge gauge, Hashtable itemIndexes)
        {
            if (itemIndexes != null && itemIndexes["scaleIndex"] != null)
            {
                int scaleIndex = Convert.ToInt32(itemIndexes["scaleIndex"]);
                if (gauge.Scales.Count > 0 && gauge.Scales.Count > scaleIndex)
                {
                    return gauge.Scales[scaleIndex];
                }
            }
            return null;
        }
        /// <summary>
        /// Resolves the scale first, then elementIndex inside that scale's Items; a failure at
        /// either step gives null.
        /// </summary>
        private static StiGaugeElement GetGaugeElementBySelectedItem(StiGauge gauge, Hashtable itemIndexes)
        {
            StiScaleBase scale = GetGaugeScaleBySelectedItem(gauge, itemIndexes);
            if (scale != null && itemIndexes != null && itemIndexes["elementIndex"] != null)
            {

                int elementIndex = Convert.ToInt32(itemIndexes["elementIndex"]);
                if (scale.Items.Count > 0 && scale.Items.Count > elementIndex)
                {
                    return scale.Items[elementIndex];
                }
            }
            return null;
        }

        /// <summary>
        /// Scale classes are looked up under Stimulsoft.Report.Components.Gauge, a different
        /// namespace from the one SetGaugeStyle uses for styles. If the type is missing or not a
        /// StiScaleBase, nothing is added and no scaleIndex is reported.
        /// </summary>
        private static void AddNewScale(StiGauge gauge, string scaleType, Hashtable updateResult)
        {
            var scale = typeof(StiReport).Assembly.CreateInstance("Stimulsoft.Report.Components.Gauge." + scaleType) as StiScaleBase;

            if (scale != null)
            {
                gauge.Scales.Add(scale);
                updateResult["scaleIndex"] = gauge.Scales.IndexOf(scale);
            }

        }
        /// <summary>
        /// Needs a selected scale; the new element is appended, so its reported elementIndex is the
        /// last position in Items.
        /// </summary>
        private static void AddNewGaugeElement(StiGauge gauge, string elementType, Hashtable itemIndexes, Hashtable updateResult)
        {
            var scale = GetGaugeScaleBySelectedItem(gauge, itemIndexes);

            if (scale != null)
            {
                var element = typeof(StiReport).Assembly.CreateInstance("Stimulsoft.Report.Components.Gauge." + elementType) as StiGaugeElement;

                if (element != null)
                {
                    scale.Items.Add(element);
                    updateResult["scaleIndex"] = gauge.Scales.IndexOf(scale);
                    updateResult["elementIndex"] = scale.Items.IndexOf(element);
                }
            }
        }

        /// <summary>
        /// The selected element must be a StiScaleRangeList; the range class named by elementType
        /// is created by reflection and appended to its Ranges, and its three indexes are reported.
        /// </summary>
        private static void AddNewRange(StiGauge gauge, string elementType, Hashtable itemIndexes, Hashtable updateResult)
        {
            var linearRangeList = GetGaugeElementBySelectedItem(gauge, itemIndexes) as StiScaleRangeList;

            if (linearRangeList != null)
            {
                var range = typeof(StiReport).Assembly.CreateInstance("Stimulsoft.Report.Components.Gauge." + elementType) as StiRangeBase;

                if (range != null)
                {
                    linearRangeList.Ranges.Add(range);
                    updateResult["scaleIndex"] = gauge.Scales.IndexOf(linearRangeList.Scale);
                    updateResult["elementIndex"] = linearRangeList.Scale.Items.IndexOf(linearRangeList);
                    updateResult["childElementIndex"] = linearRangeList.Ranges.IndexOf(range);
                }
            }

        }
        /// <summary>
        /// The value class is chosen from the concrete type of the selected element, not from
        /// elementType. scale is non-null whenever tickCustom is, because the element lookup itself
        /// resolves the scale first, so scale.Items can be read when reporting indexes.
        /// </summary>
        private static void AddNewTickCustomValue(StiGauge gauge, string elementType, Hashtable itemIndexes, Hashtable updateResult)
        {
            StiCustomValueBase tickCustomValue = null;
            var scale = GetGaugeScaleBySelectedItem(gauge, itemIndexes);
            var tickCustom = GetGaugeElementBySelectedItem(gauge, itemIndexes) as IStiTickCustom;

            if (tickCustom != null)
            {
                if (tickCustom is StiLinearTickLabelCustom)
                {
                    tickCustomValue = new StiLinearTickLabelCustomValue();
                }
                else if (tickCustom is StiLinearTickMarkCustom)
                {
                    tickCustomValue = new StiLinearTickMarkCustomValue();
                }
                else if (tickCustom is StiRadialTickLabelCustom)
                {
                    tickCustomValue = new StiRadialTickLabelCustomValue();
                }
                else if (tickCustom is StiRadialTickMarkCustom)
                {
                    tickCustomValue = new StiRadialTickMarkCustomValue();
                }


                if (tickCustomValue != null)
                {
                    tickCustom.Values.Add(tickCustomValue);
                    updateResult["scaleIndex"] = gauge.Scales.IndexOf(scale);
                    updateResult["elementIndex"] = scale.Items.IndexOf(tickCustom as StiGaugeElement);
                    updateResult["childElementIndex"] = tickCustom.Values.IndexOf(tickCustomValue);
                }
            }
        }
        /// <summary>
        /// A radial bar gets a radial range info and any other StiBarBase a linear one; elementType
        /// is not consulted.
        /// </summary>
        private static void AddNewBarRangeList(StiGauge gauge, string elementType, Hashtable itemIndexes, Hashtable updateResult)
        {
            StiIndicatorRangeInfo indicatorRange = null;

            var barRangeList = GetGaugeElementBySelectedItem(gauge, itemIndexes) as StiBarBase;

            if (barRangeList != null)
            {
                if (barRangeList is StiRadialBar)
                {
                    indicatorRange = new StiRadialIndicatorRangeInfo();
                }
                else
                {
                    indicatorRange = new StiLinearIndicatorRangeInfo();
                }

                barRangeList.RangeList.Add(indicatorRange);
                updateResult["scaleIndex"] = gauge.Scales.IndexOf(barRangeList.Scale);
                updateResult["elementIndex"] = barRangeList.Scale.Items.IndexOf(barRangeList);
                updateResult["childElementIndex"] = barRangeList.RangeList.IndexOf(indicatorRange);
            }
        }
        /// <summary>
        /// Appends a default-constructed filter to the selected state indicator and reports its
        /// indexes.
        /// </summary>
        private static void AddNewStateIndicatorFilter(StiGauge gauge, string elementType, Hashtable itemIndexes, Hashtable updateResult)
        {
            StiStateIndicator indicator = GetGaugeElementBySelectedItem(gauge, itemIndexes) as StiStateIndicator;

            if (indicator != null)
            {
                StiStateIndicatorFilter filter = new StiStateIndicatorFilter();
                indicator.Filters.Add(filter);
                updateResult["scaleIndex"] = gauge.Scales.IndexOf(indicator.Scale);
                updateResult["elementIndex"] = indicator.Scale.Items.IndexOf(indicator);
                updateResult["childElementIndex"] = indicator.Filters.IndexOf(filter);
            }
        }

        /// <summary>
        /// How deep to remove depends on which keys are present: scaleIndex alone removes the
        /// scale, adding elementIndex removes that element, and adding childElementIndex removes
        /// that child by position. For example scaleIndex 0, elementIndex 2, childElementIndex 1
        /// removes the second child of the third element of the first scale.
        /// </summary>
        private static void RemoveGaugeItem(StiGauge gauge, Hashtable itemIndexes)
        {
            var scale = GetGaugeScaleBySelectedItem(gauge, itemIndexes);

            if (scale != null)
            {
                // itemIndexes is non-null here because a scale could only be found from it.
                if (itemIndexes["elementIndex"] != null)
                {
                    var element = GetGaugeElementBySelectedItem(gauge, itemIndexes);
                    if (itemIndexes["childElementIndex"] != null)
                    {
                        var childIndex = Convert.ToInt32(itemIndexes["childElementIndex"]);

                        // If elementIndex was past the end, element is null, every type test fails
                        // and nothing is removed.
                        if (element is StiScaleRangeList)
                        {
                            ((StiScaleRangeList)element).Ranges.RemoveAt(childIndex);
                        }
                        else if (element is IStiTickCustom)
                        {
                            ((IStiTickCustom)element).Values.RemoveAt(childIndex);
                        }
                        else if (element is StiBarBase)
                        {
                            ((StiBarBase)element).RangeList.RemoveAt(childIndex);
                        }
                        else if (element is StiStateIndicator)
                        {
                            ((StiStateIndicator)element).Filters.RemoveAt(childIndex);
                        }
                    }
                    else
                    {
                        if (scale.Items.Contains(element))
                        {
                            scale.Items.Remove(element);
                        }
                    }
                }
                else
                {
                    // The scale is only removed if the gauge still holds it.
                    if (gauge.Scales.Contains(scale))
                    {
                        gauge.Scales.Remove(scale);
                    }
                }
            }
        }

        #endregion
        #endregion
    }
}
