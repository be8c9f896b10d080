/*
 * Converts between report objects and the flat strings and Hashtables that the mobile designer
 * exchanges with its client, in both directions. Incoming values are split on '!', ',' or ';' and
 * parsed by position into colors, brushes, borders, fonts and flag enums. StrToColor, StrToDouble
 * and StrToInt sit underneath the other parsers and turn bad input into zero rather than throwing.
 * Outgoing helpers such as GetAllComponentsPositions and GetComponentMainProperties gather page
 * and component data into Hashtables and ArrayLists for the callback result. Numbers always go out
 * through DoubleToStr and come back through StrToDouble, so the client sees '.' as the decimal
 * mark whatever the server culture is.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Xml.Serialization;
using System.Web;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Check;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Chart;
using System.Reflection;
using Stimulsoft.Report.CrossTab;
using System.Data;
using Stimulsoft.Database;
using Newtonsoft.Json;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Server.Helpers;
using Stimulsoft.Server.Connect;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.MobileDesign
{
    internal partial class StiReportEdit
    {
        /// <summary>
        /// Fills callbackResult["pagePositions"] with one entry per page, holding its size, margins
        /// and column layout. Fills callbackResult["compPositions"] with one flat entry per
        /// component across all pages. Each component entry carries its page name, so the client
        /// can group components without nesting; "compPos" is written as "left!top", for example
        /// "1.5!2".
        /// </summary>
        public static void GetAllComponentsPositions(StiReport report, Hashtable callbackResult)
        {
            ArrayList componentPositions = new ArrayList();
            ArrayList pagePositions = new ArrayList();
            foreach (StiPage page in report.Pages)
            {
                var pageValue = new Hashtable();
                pagePositions.Add(pageValue);
                pageValue["name"] = page.Name;
                pageValue["size"] = GetPageSize(page);
                pageValue["margins"] = GetPageMargins(page);
                pageValue["columnWidth"] = DoubleToStr(page.ColumnWidth);
                pageValue["columnGaps"] = DoubleToStr(page.ColumnGaps);
                foreach (StiComponent component in page.GetComponents())
                {
                    var componentValue = new Hashtable();
                    componentPositions.Add(componentValue);
                    componentValue["pageName"] = page.Name;
                    componentValue["name"] = component.Name;
                    componentValue["componentRect"] = GetComponentRect(component);
                    componentValue["compPos"] = DoubleToStr(component.Left) + "!" + DoubleToStr(component.Top);
                    // Panels, data bands and hierarchical bands are read through reflection,
                    // looking up properties by name. If a type has no ColumnWidth or ColumnGaps
                    // property, the value sent stays 0.
                    if (component is StiPanel || component is StiDataBand || component is StiHierarchicalBand)
                    {
                        var columnWidth = 0D;
                        var columnGaps = 0D;
                        var columnWidthInfo = component.GetType().GetProperty("ColumnWidth");
                        if (columnWidthInfo != null) columnWidth = (double)columnWidthInfo.GetValue(component, null);
                        var columnGapsInfo = component.GetType().GetProperty("ColumnGaps");
                        if (columnGapsInfo != null) columnGaps = (double)columnGapsInfo.GetValue(component, null);
                        componentValue["columnWidth"] = DoubleToStr(columnWidth);
                        componentValue["columnGaps"] = DoubleToStr(columnGaps);
                    }
                    // Cross tabs also send their field properties, so the client can show the
                    // inner cells without a separate request.
                    if (component is StiCrossTab)
                    {
                        componentValue["crossTabFields"] = GetCrossTabFieldsProperties((StiCrossTab)component);
                    }
                }
            }
            callbackResult["pagePositions"] = pagePositions;
            callbackResult["compPositions"] = componentPositions;
        }

        /// <summary>
        /// Packs an icon set item into a Hashtable keyed by property name; a null item gives null
        /// rather than an empty table. GetIconSetItemFromObject reads the same keys back.
        /// </summary>
        internal static Hashtable GetIconSetItemObject(StiIconSetItem iconSetItem)
        {
            if (iconSetItem == null) return null;

            return new Hashtable
            {
                ["Icon"] = iconSetItem.Icon,
                ["Operation"] = iconSetItem.Operation,
                ["ValueType"] = iconSetItem.ValueType,
                ["Value"] = iconSetItem.Value
            };
        }

        /// <summary>
        /// Rebuilds an icon set item from the Hashtable sent by the client, where each value is a
        /// string. A missing key falls back to None, MoreThanOrEqual, Percent or 0. Enum.Parse
        /// throws if a name is present but does not match a member.
        /// </summary>
        internal static StiIconSetItem GetIconSetItemFromObject(object iconSetItemObject)
        {
            if (iconSetItemObject == null) return null;

            var ret = iconSetItemObject as Hashtable;
            return new StiIconSetItem(
                ret["Icon"] != null ? (StiIcon)Enum.Parse(typeof(StiIcon), (string)ret["Icon"]) : StiIcon.None,
                ret["Operation"] != null ? (StiIconSetOperation)Enum.Parse(typeof(StiIconSetOperation), (string)ret["Operation"]) : StiIconSetOperation.MoreThanOrEqual,
                ret["ValueType"] != null ? (StiIconSetValueType)Enum.Parse(typeof(StiIconSetValueType), (string)ret["ValueType"]) : StiIconSetValueType.Percent,
                ret["Value"] != null ? (float)StrToDouble((string)ret["Value"]) : 0);
        }

        /// <summary>
        /// Reads "transparent" or a comma list of integers. Three parts give an opaque color, for
        /// example "255,0,0" gives red with alpha 255. Any other count uses the four-argument
        /// Color.FromArgb overload, passing the parts in the order they appear. Each part is capped
        /// at 255, and a part that does not parse becomes 0.
        /// </summary>
        public static Color StrToColor(string colorStr)
        {
            Color ret = Color.Transparent;
            if (colorStr != "transparent")
            {
                string[] color = colorStr.Split(',');
                if (color.Length == 3)
                {
                    var red = StrToInt(color[0]);
                    var green = StrToInt(color[1]);
                    var blue = StrToInt(color[2]);
                    ret = Color.FromArgb(255, red > 255 ? 255 : red, green > 255 ? 255 : green, blue > 255 ? 255 : blue);
                }
                else
                {
                    var red = StrToInt(color[0]);
                    var green = StrToInt(color[1]);
                    var blue = StrToInt(color[2]);
                    var opacity = StrToInt(color[3]);
                    ret = Color.FromArgb(red > 255 ? 255 : red, green > 255 ? 255 : green, blue > 255 ? 255 : blue, opacity > 255 ? 255 : opacity);
                }
            }
            return ret;
        }

        /// <summary>
        /// Accepts either ',' or '.' as the decimal mark: both are turned into the current
        /// culture's separator before parsing. For example, "1,5" becomes "1.5" and then, under a
        /// culture that uses ',', becomes "1,5" and parses as 1.5. Input that does not parse
        /// returns 0 instead of throwing.
        /// </summary>
        public static double StrToDouble(string value)
        {
            var decSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            value = value.Replace(",", ".").Replace(".", decSep);
            double ret = 0;
            double.TryParse(value, out ret);
            return ret;
        }

        /// <summary>
        /// Formats with the current culture, then forces '.' as the decimal mark. For example, 12.5
        /// under a culture that uses ',' prints "12,5" and is returned as "12.5". Any other ',' in
        /// the text, such as a group separator, is also turned into '.'.
        /// </summary>
        public static string DoubleToStr(object value)
        {
            var decSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            return value.ToString().Replace(decSep, ".").Replace(",", ".");
        }

        /// <summary>
        /// Returns 0 for null, empty or non-numeric text, because the result of TryParse is
        /// ignored.
        /// </summary>
        public static int StrToInt(string value)
        {
            var ret = 0;
            int.TryParse(value, out ret);
            return ret;
        }

        /// <summary>
        /// The first '!' part picks the brush kind from 0 to 5, and the positions of the later
        /// parts depend on that kind. For example, "1!255,0,0" is a solid red brush. For a hatch
        /// brush, part 3 is the HatchStyle number; for a glass brush, part 3 is the flag and part 2
        /// is the float value. An unknown kind code gives an empty brush.
        /// </summary>
        public static StiBrush StrToBrush(string value)
        {
            var values = value.Split('!');
            switch (values[0])
            {
                case "0": return new StiEmptyBrush();
                case "1": return new StiSolidBrush(StrToColor(values[1]));
                case "2": return new StiHatchBrush((HatchStyle)StrToInt(values[3]), StrToColor(values[1]), StrToColor(values[2]));
                case "3": return new StiGradientBrush(StrToColor(values[1]), StrToColor(values[2]), StrToDouble(values[3]));
                case "4": return new StiGlareBrush(StrToColor(values[1]), StrToColor(values[2]), StrToDouble(values[3]), (float)StrToDouble(values[4]), (float)StrToDouble(values[5]));
                case "5": return new StiGlassBrush(StrToColor(values[1]), values[3] == "1", (float)StrToDouble(values[2]));
                default: return new StiEmptyBrush();
            }
        }

        /// <summary>
        /// Expects eight '!' parts in this order: side flags, size, color, pen style number,
        /// draw-behind flag, shadow size, encoded brush, and shadow flag. The side flags are a
        /// comma list in the order Left, Top, Right, Bottom, so "1,0,1,0" gives Left | Right. The
        /// brush part is decoded with StiEncodingHelper before StrToBrush parses it, because its
        /// own '!' separators would otherwise split the outer string.
        /// </summary>
        public static StiBorder StrToBorder(string value)
        {
            var values = value.Split('!');
            var sides = values[0].Split(',');
            var borderSides = (sides[0] == "1" ? StiBorderSides.Left : StiBorderSides.None)
                | (sides[1] == "1" ? StiBorderSides.Top : StiBorderSides.None)
                | (sides[2] == "1" ? StiBorderSides.Right : StiBorderSides.None)
                | (sides[3] == "1" ? StiBorderSides.Bottom : StiBorderSides.None);
            var size = StrToDouble(values[1]);
            var color = StrToColor(values[2]);
            var penStyle = (StiPenStyle)StrToInt(values[3]);
            var drawBehind = values[4] == "1";
            var shadowSize = StrToDouble(values[5]);
            var brush = StrToBrush(StiEncodingHelper.DecodeString(values[6]));
            var allowShadow = values[7] == "1";

            return new StiBorder(borderSides, color, size, penStyle, drawBehind, shadowSize, brush, allowShadow);
        }

        /// <summary>
        /// Expects parts in the order family name, size, bold, italic, underline, strikeout, with
        /// each flag given as "1" or something else. The family object is only used to test which
        /// styles exist; the font itself is created from the name through StiFontCollection.
        /// </summary>
        public static Font StrToFont(string value)
        {
            var values = value.Split('!');

            #region Calc font
            FontFamily family = StiFontCollection.IsCustomFont(values[0])
                ? StiFontCollection.GetFontFamily(values[0], false)
                : new FontFamily(values[0]);

            try
            {
                FontStyle bold = values[2] == "1" ? FontStyle.Bold : FontStyle.Regular;
                FontStyle italic = values[3] == "1" ? FontStyle.Italic : FontStyle.Regular;
                FontStyle underline = values[4] == "1" ? FontStyle.Underline : FontStyle.Regular;
                FontStyle strikeout = values[5] == "1" ? FontStyle.Strikeout : FontStyle.Regular;
                FontStyle style = FontStyle.Regular;

                // If the family cannot draw the combined style, a single style is chosen instead,
                // trying Regular, Bold, Italic, Strikeout and Underline in that order. For
                // example, a bold-only family asked for bold italic falls back to Bold. If none of
                // them is available, style stays Regular.
                if (!family.IsStyleAvailable(bold | italic | underline | strikeout))
                {
                    if (family.IsStyleAvailable(FontStyle.Regular)) style = FontStyle.Regular;
                    else if (family.IsStyleAvailable(FontStyle.Bold)) style = FontStyle.Bold;
                    else if (family.IsStyleAvailable(FontStyle.Italic)) style = FontStyle.Italic;
                    else if (family.IsStyleAvailable(FontStyle.Strikeout)) style = FontStyle.Strikeout;
                    else if (family.IsStyleAvailable(FontStyle.Underline)) style = FontStyle.Underline;
                }
                else
                {
                    style = bold | italic | underline | strikeout;
                }

                return StiFontCollection.CreateFont(values[0], (float)StrToDouble(values[1]), style);
            }
            finally
            {
                // Only the FontFamily created here is disposed. A custom family comes from
                // StiFontCollection, and disposing it would break later fonts that use it.
                if (!StiFontCollection.IsCustomFont(values[0]))
                {
                    family.Dispose();
                }
            }
            #endregion
        }

        /// <summary>
        /// Matches names by substring, so "Top, Bottom" gives 1 + 8 = 9, and "All" anywhere sets
        /// all four bits to give 15. Input with no known names gives 0.
        /// </summary>
        public static StiConditionBorderSides StrBordersToConditionBorderSidesObject(string borders)
        {
            int ret = 0;
            if (borders.IndexOf("All") >= 0 || borders.IndexOf("Top") >= 0) ret += 1;
            if (borders.IndexOf("All") >= 0 || borders.IndexOf("Left") >= 0) ret += 2;
            if (borders.IndexOf("All") >= 0 || borders.IndexOf("Right") >= 0) ret += 4;
            if (borders.IndexOf("All") >= 0 || borders.IndexOf("Bottom") >= 0) ret += 8;
            return (StiConditionBorderSides)ret;
        }

        /// <summary>
        /// Works like the border parser, with "All" setting every bit. Font needs an exact token
        /// match, because "FontSize" and the FontStyle names also contain "Font". It counts only
        /// when "Font" is the whole string, the first item, a middle item or the last item. For
        /// example, "FontSize, TextColor" gives 2 + 64 = 66 without setting bit 1.
        /// </summary>
        public static StiConditionPermissions StrPermissionsToConditionPermissionsObject(string strPermissions)
        {
            int ret = 0;
            if (strPermissions.IndexOf("All") >= 0 || strPermissions == "Font" || strPermissions.IndexOf("Font,") == 0 || strPermissions.IndexOf(", Font,") >= 0 || strPermissions.EndsWith("Font")) ret += 1;
            if (strPermissions.IndexOf("All") >= 0 || strPermissions.IndexOf("FontSize") >= 0) ret += 2;
            if (strPermissions.IndexOf("All") >= 0 || strPermissions.IndexOf("FontStyleBold") >= 0) ret += 4;
            if (strPermissions.IndexOf("All") >= 0 || strPermissions.IndexOf("FontStyleItalic") >= 0) ret += 8;
            if (strPermissions.IndexOf("All") >= 0 || strPermissions.IndexOf("FontStyleUnderline") >= 0) ret += 16;
            if (strPermissions.IndexOf("All") >= 0 || strPermissions.IndexOf("FontStyleStrikeout") >= 0) ret += 32;
            if (strPermissions.IndexOf("All") >= 0 || strPermissions.IndexOf("TextColor") >= 0) ret += 64;
            if (strPermissions.IndexOf("All") >= 0 || strPermissions.IndexOf("BackColor") >= 0) ret += 128;
            if (strPermissions.IndexOf("All") >= 0 || strPermissions.IndexOf("Borders") >= 0) ret += 256;
            return (StiConditionPermissions)ret;
        }

        /// <summary>
        /// Takes the last segment of ReportFile after treating both '\' and '/' as separators, so
        /// "C:\Reports\Sales.mrt" gives "Sales.mrt". A null or empty ReportFile gives an empty
        /// string.
        /// </summary>
        public static string GetReportFileName(StiReport report)
        {
            var reportFileName = string.Empty;
            if (report.ReportFile != null && report.ReportFile.Length > 0)
            {
                var parts = report.ReportFile.Replace("\\\\", "/").Replace("\\", "/").Split('/');
                reportFileName = parts[parts.Length - 1];
            }

            // Replaces the characters that cannot appear in a file name; the result always has the
            // same length as the input.
            reportFileName = reportFileName.Replace("<", " ").Replace(">", " ").Replace("\\", "-").Replace("/", "-").Replace(":", "-");
            reportFileName = reportFileName.Replace("?", ".").Replace("\"", "'").Replace("|", " ").Replace("*", " ");
            return reportFileName;
        }

        /// <summary>
        /// The type string is ';' separated: part 1 is the component kind, and for a chart part 2
        /// is a series class name. That name is looked up in the Stimulsoft.Report.Chart namespace
        /// of the report assembly. Kinds other than StiChart and StiGauge return null.
        /// </summary>
        public static StiComponent CreateInfographicComponent(string componentTypeArray)
        {
            var infoArray = componentTypeArray.Split(';');
            var componentType = infoArray[1];
            if (componentType == "StiChart")
            {
                var chart = new StiChart();
                var seriesType = infoArray[2];
                var series = typeof(StiReport).Assembly.CreateInstance("Stimulsoft.Report.Chart." + seriesType) as StiSeries;
                chart.Series.Add(series);
                return chart;
            }
            else if (componentType == "StiGauge")
            {
                return new StiGauge();
            }
            else
                return null;
        }

        /// <summary>
        /// Part 1 of the ';' separated string names the shape type. A name that matches none of the
        /// branches leaves the StiShape with its default shape type instead of failing.
        /// </summary>
        public static StiComponent CreateShapeComponent(string componentTypeArray)
        {
            var shape = new StiShape();
            var componentType = componentTypeArray.Split(';')[1];
            // Every arrow name starts with this prefix and only the suffix sets the direction. An
            // arrow name with any other suffix keeps the arrow type's default direction.
            if (componentType.StartsWith("StiArrowShapeType"))
            {
                var arrowShapeType = new StiArrowShapeType();
                switch (componentType)
                {
                    case "StiArrowShapeTypeUp":
                        arrowShapeType.Direction = StiShapeDirection.Up;
                        break;

                    case "StiArrowShapeTypeDown":
                        arrowShapeType.Direction = StiShapeDirection.Down;
                        break;

                    case "StiArrowShapeTypeRight":
                        arrowShapeType.Direction = StiShapeDirection.Right;
                        break;

                    case "StiArrowShapeTypeLeft":
                        arrowShapeType.Direction = StiShapeDirection.Left;
                        break;
                }
                shape.ShapeType = arrowShapeType;
            }
            else if (componentType == "StiDiagonalDownLineShapeType")
            {
                shape.ShapeType = new StiDiagonalDownLineShapeType();
            }
            else if (componentType == "StiDiagonalUpLineShapeType")
            {
                shape.ShapeType = new StiDiagonalUpLineShapeType();
            }
            else if (componentType == "StiHorizontalLineShapeType")
            {
                shape.ShapeType = new StiHorizontalLineShapeType();
            }
            else if (componentType == "StiLeftAndRightLineShapeType")
            {
                shape.ShapeType = new StiLeftAndRightLineShapeType();
            }
            else if (componentType == "StiOvalShapeType")
            {
                shape.ShapeType = new StiOvalShapeType();
            }
            else if (componentType == "StiRectangleShapeType")
            {
                shape.ShapeType = new StiRectangleShapeType();
            }
            else if (componentType == "StiRoundedRectangleShapeType")
            {
                shape.ShapeType = new StiRoundedRectangleShapeType();
            }
            else if (componentType == "StiTopAndBottomLineShapeType")
            {
                shape.ShapeType = new StiTopAndBottomLineShapeType();
            }
            else if (componentType == "StiTriangleShapeType")
            {
                shape.ShapeType = new StiTriangleShapeType();
            }
            else if (componentType == "StiVerticalLineShapeType")
            {
                shape.ShapeType = new StiVerticalLineShapeType();
            }
            else if (componentType == "StiComplexArrowShapeType")
            {
                shape.ShapeType = new StiComplexArrowShapeType();
            }
            else if (componentType == "StiBentArrowShapeType")
            {
                shape.ShapeType = new StiBentArrowShapeType();
            }
            else if (componentType == "StiChevronShapeType")
            {
                shape.ShapeType = new StiChevronShapeType();
            }
            else if (componentType == "StiDivisionShapeType")
            {
                shape.ShapeType = new StiDivisionShapeType();
            }
            else if (componentType == "StiEqualShapeType")
            {
                shape.ShapeType = new StiEqualShapeType();
            }
            else if (componentType == "StiFlowchartCardShapeType")
            {
                shape.ShapeType = new StiFlowchartCardShapeType();
            }
            else if (componentType == "StiFlowchartCollateShapeType")
            {
                shape.ShapeType = new StiFlowchartCollateShapeType();
            }
            else if (componentType == "StiFlowchartDecisionShapeType")
            {
                shape.ShapeType = new StiFlowchartDecisionShapeType();
            }
            else if (componentType == "StiFlowchartManualInputShapeType")
            {
                shape.ShapeType = new StiFlowchartManualInputShapeType();
            }
            else if (componentType == "StiFlowchartOffPageConnectorShapeType")
            {
                shape.ShapeType = new StiFlowchartOffPageConnectorShapeType();
            }
            else if (componentType == "StiFlowchartPreparationShapeType")
            {
                shape.ShapeType = new StiFlowchartPreparationShapeType();
            }
            else if (componentType == "StiFlowchartSortShapeType")
            {
                shape.ShapeType = new StiFlowchartSortShapeType();
            }
            else if (componentType == "StiFrameShapeType")
            {
                shape.ShapeType = new StiFrameShapeType();
            }
            else if (componentType == "StiMinusShapeType")
            {
                shape.ShapeType = new StiMinusShapeType();
            }
            else if (componentType == "StiMultiplyShapeType")
            {
                shape.ShapeType = new StiMultiplyShapeType();
            }
            else if (componentType == "StiParallelogramShapeType")
            {
                shape.ShapeType = new StiParallelogramShapeType();
            }
            else if (componentType == "StiPlusShapeType")
            {
                shape.ShapeType = new StiPlusShapeType();
            }
            else if (componentType == "StiRegularPentagonShapeType")
            {
                shape.ShapeType = new StiRegularPentagonShapeType();
            }
            else if (componentType == "StiTrapezoidShapeType")
            {
                shape.ShapeType = new StiTrapezoidShapeType();
            }
            else if (componentType == "StiSnipSameSideCornerRectangleShapeType")
            {
                shape.ShapeType = new StiSnipSameSideCornerRectangleShapeType();
            }
            else if (componentType == "StiSnipDiagonalSideCornerRectangleShapeType")
            {
                shape.ShapeType = new StiSnipDiagonalSideCornerRectangleShapeType();
            }

            return shape;
        }

        /// <summary>
        /// Assigns, in collection order, every style that StiStyleConditionHelper allows for the
        /// component. A later allowed style therefore overwrites the name set by an earlier one.
        /// Pages are skipped entirely. Only ComponentStyle is then pushed onto the component by
        /// ApplyStyles; OddStyle and EvenStyle are only stored as names.
        /// </summary>
        internal static void ApplyStyleCollection(StiComponent comp, StiStylesCollection stylesCollection)
        {
            if (comp is StiPage) return;

            foreach (StiBaseStyle style in stylesCollection)
            {
                if (StiStyleConditionHelper.IsAllowStyle(comp, style))
                {
                    if (comp is StiDataBand)
                    {
                        var isOdd = false;
                        var isEven = false;
                        // The first condition that has an Odd or Even placement decides the slot
                        // for a data band. If no condition has either placement, the style goes to
                        // the ordinary ComponentStyle.
                        foreach (StiStyleCondition condition in style.Conditions)
                        {
                            if ((condition.Placement & StiStyleComponentPlacement.OddStyle) > 0)
                            {
                                isOdd = true;
                                break;
                            }
                            if ((condition.Placement & StiStyleComponentPlacement.EvenStyle) > 0)
                            {
                                isEven = true;
                                break;
                            }
                        }

                        if (isOdd)
                            ((StiDataBand)comp).OddStyle = style.Name;
                        else if (isEven)
                            ((StiDataBand)comp).EvenStyle = style.Name;
                        else
                            comp.ComponentStyle = style.Name;
                    }
                    else
                    {
                        comp.ComponentStyle = style.Name;
                    }
                }
            }

            ApplyStyles(comp, stylesCollection);
        }

        /// <summary>
        /// Does nothing when ComponentStyle is empty or names a style that is not in the
        /// collection. Otherwise it copies the style's settings onto the component.
        /// </summary>
        public static void ApplyStyles(StiComponent comp, StiStylesCollection stylesCollection)
        {
            if (!string.IsNullOrEmpty(comp.ComponentStyle))
            {
                var style = stylesCollection[comp.ComponentStyle];
                if (style != null)
                {
                    style.SetStyleToComponent(comp);
                }
            }
        }

        /// <summary>
        /// Builds the full description that the client needs to draw and edit one component. This
        /// includes its place in the parent, its child components, SVG content rendered at the
        /// given zoom, and every property.
        /// </summary>
        public static Hashtable GetComponentMainProperties(StiComponent component, double zoom)
        {
            return new Hashtable
            {
                ["name"] = component.Name,
                ["typeComponent"] = component.GetType().Name,
                ["componentRect"] = GetComponentRect(component),
                ["parentName"] = GetParentName(component),
                ["parentIndex"] = GetParentIndex(component).ToString(),
                ["componentIndex"] = GetComponentIndex(component).ToString(),
                ["childs"] = GetAllChildComponents(component),
                ["svgContent"] = GetSvgContent(component, zoom),
                ["pageName"] = component.Page.Name,
                ["properties"] = GetAllProperties(component)
            };
        }

        /// <summary>
        /// Returns one main-properties entry per direct child of the table, in component order,
        /// with each cell rendered at the same zoom.
        /// </summary>
        public static ArrayList GetTableCells(StiTable table, double zoom)
        {
            var cells = new ArrayList();
            foreach (StiComponent component in table.Components)
            {
                cells.Add(GetComponentMainProperties(component, zoom));
            }
            return cells;
        }

        /// <summary>
        /// Uses only the last two segments of the dotted path. The second-to-last segment is the
        /// data source name or, failing that, a relation name whose ParentSource is used. The last
        /// segment is the column name. For example, "Orders.Customers.Photo" looks up Customers and
        /// then Photo. A single-segment path returns null.
        /// </summary>
        public static StiDataColumn GetColumnFromColumnPath(string columnPath, StiReport report)
        {
            var columnPathParts = columnPath.Split('.');
            if (columnPathParts.Length > 1)
            {
                var dataSource = report.Dictionary.DataSources[columnPathParts[columnPathParts.Length - 2]];
                if (dataSource == null && report.Dictionary.Relations[columnPathParts[columnPathParts.Length - 2]] != null)
                    dataSource = report.Dictionary.Relations[columnPathParts[columnPathParts.Length - 2]].ParentSource;

                if (dataSource != null)
                {
                    var column = dataSource.Columns[columnPathParts[columnPathParts.Length - 1]];
                    if (column != null)
                    {
                        // Only image, byte array and string columns are returned; any other column
                        // type gives null, just like a column that is not found.
                        if (column.Type == typeof(Image) || column.Type == typeof(byte[]) || column.Type == typeof(string)) return column;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Renders metafile bytes to a PNG of the given size and returns it as Base64. A null input
        /// returns null, and so does any conversion error, after its message is written to the
        /// console, so callers must check for null.
        /// </summary>
        public static string GetBase64PngFromMetaFileBytes(byte[] imageBytes, int width, int height)
        {
            if (imageBytes == null) return null;
            try
            {
                return ImageToBase64(StiMetafileConverter.MetafileToPngBytes(imageBytes, width, height));
            }
            catch (System.Exception e)
            {
                System.Console.Write(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Uses a fixed 500 by 500 size when the caller gives none.
        /// </summary>
        public static string GetBase64PngFromMetaFileBytes(byte[] imageBytes)
        {
            return GetBase64PngFromMetaFileBytes(imageBytes, 500, 500);
        }
    }
}
