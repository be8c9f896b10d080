/*
 * Helpers that read settings from report components, data sources, conditions and interactions and
 * reshape them into strings, Hashtables or ArrayLists for the mobile editor client. Several read a
 * property by name through reflection, so one method serves any object that has a Sort, Filters,
 * FilterOn, FilterMode or Conditions property, and falls back to a default when the property is
 * absent. Nested values are built as Hashtable/ArrayList trees, serialized with JSON.Encode and
 * passed through StiEncodingHelper.Encode. Methods that return a raw Hashtable or ArrayList leave
 * encoding to the caller, so the result can be nested inside a larger object.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.CrossTab.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.MvcMobile
{
    internal partial class StiReportEdit
    {

        /// <summary>
        /// Returns the encoded text for a rich text component. A server hyperlink is sent as its
        /// plain expression, and any other content is sent as HTML converted from the RTF.
        /// </summary>
        public static string GetRichTextProperty(StiRichText component)
        {
            var textValue = component.Text;
            // A null Text passes null to the hyperlink check instead of dereferencing it.
            if (StiHyperlinkProcessor.IsServerHyperlink(textValue != null ? textValue.Value : null))
            {
                return StiEncodingHelper.Encode(textValue.Value);
            }

            RtfToHtmlConverter converter = new RtfToHtmlConverter();
            // Runs of two spaces become non-breaking spaces so the browser does not collapse them.
            // Four spaces become four &nbsp;, while three leave one ordinary space at the end.
            // Empty span elements become line breaks.
            return StiEncodingHelper.Encode(converter.ConvertRtfToHtml(component.RtfText).Replace("  ", "&nbsp;&nbsp;").Replace("<SPAN />", "<BR>"));
        }

        /// <summary>
        /// Turns the flat Sort array into a list of {direction, column} objects. Each "ASC" or
        /// "DESC" entry opens a new group, and the entries after it up to the next marker belong to
        /// that group. For example, ["ASC","R1","Col","DESC","Col2"] yields two groups,
        /// ["ASC","R1","Col"] and ["DESC","Col2"].
        /// </summary>
        public static string GetSortDataProperty(object object_)
        {
            ArrayList sortList = new ArrayList();
            string[] sort = null;
            // Reflection lets this accept any component or data source that exposes a Sort
            // property; objects without one produce no sort.
            System.Reflection.PropertyInfo pi = object_.GetType().GetProperty("Sort");
            if (pi != null)
            {
                sort = (string[])pi.GetValue(object_, null);
            }
            if (sort != null)
            {
                ArrayList sortArray = null;
                for (int i = 0; i < sort.Length; i++)
                {
                    // Each group is flushed either when the next marker arrives or at the final
                    // element, so the last group is never left unsent.
                    if (sort[i] == "ASC" || sort[i] == "DESC" || i == sort.Length - 1)
                    {
                        if (i == sort.Length - 1)
                        {
                            // On the final element the value is appended before flushing, since
                            // the flush happens ahead of the usual Add below. The fresh list
                            // created afterwards is never used.
                            sortArray.Add(sort[i]);
                        }
                        // At the first marker there is no open group yet, so nothing is flushed.
                        if (sortArray != null)
                        {
                            sortList.Add(GetSingleSort(object_, sortArray));
                        }
                        sortArray = new ArrayList();
                    }
                    sortArray.Add(sort[i]);
                }
            }
            // An empty result is sent as an empty string rather than as an encoded empty JSON
            // array.
            if (sortList.Count == 0)
            {
                return string.Empty;
            }
            return StiEncodingHelper.Encode(JSON.Encode(sortList));
        }

        /// <summary>
        /// Maps a relation's NameInSource to its Name by searching the dictionary that the object
        /// belongs to: the owning report's dictionary for a component, or the data source's own
        /// dictionary. The first match wins. When nothing matches, or the object is neither type,
        /// it returns an empty string.
        /// </summary>
        private static string GetRelationNameByNameInSource(object object_, string nameInSource)
        {
            StiDictionary dict = null;
            if (object_ is StiComponent)
            {
                dict = (object_ as StiComponent).Report.Dictionary;
            }
            else
            {
                if (object_ is StiDataSource)
                {
                    dict = (object_ as StiDataSource).Dictionary;
                }
            }
            if (dict != null)
            {
                foreach (StiDataRelation relation in dict.Relations)
                {
                    if (relation.NameInSource == nameInSource)
                    {
                        return relation.Name;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds one sort entry from a group. Element 0 is the direction, the last element is the
        /// column, and any elements in between are relation NameInSource values. Those are
        /// converted to relation names and joined with dots. For example, ["ASC","R1","Col"] gives
        /// column "&lt;name of R1&gt;.Col", while ["DESC","Col2"] skips the loop and gives "Col2".
        /// An unmatched relation still contributes its dot, which produces ".Col".
        /// </summary>
        private static Hashtable GetSingleSort(object object_, ArrayList sortArray_)
        {
            Hashtable sortObject = new Hashtable();
            Array sortArray = sortArray_.ToArray();

            sortObject["direction"] = (string)sortArray.GetValue(0);
            sortObject["column"] = string.Empty;
            for (int index = 1; index < sortArray.Length - 1; index++)
            {
                sortObject["column"] += GetRelationNameByNameInSource(object_, (string)sortArray.GetValue(index)) + ".";
            }
            sortObject["column"] += (string)sortArray.GetValue(sortArray.Length - 1);
            return sortObject;
        }

        /// <summary>
        /// Serializes each filter as a Hashtable with lowercase keys. Enum-valued fields are
        /// converted with ToString, so the client receives their names, not their numbers. The
        /// entries keep the same order as the collection.
        /// </summary>
        public static ArrayList GetFiltersObject(StiFiltersCollection filters)
        {
            ArrayList filtersArray = new ArrayList();
            foreach (StiFilter filter in filters)
            {
                Hashtable filterObject = new Hashtable();
                filtersArray.Add(filterObject);
                filterObject["fieldIs"] = filter.Item.ToString();
                filterObject["dataType"] = filter.DataType.ToString();
                filterObject["column"] = filter.Column;
                filterObject["condition"] = filter.Condition.ToString();
                filterObject["value1"] = filter.Value1.ToString();
                filterObject["value2"] = filter.Value2.ToString();
                filterObject["expression"] = filter.Expression;
            }
            return filtersArray;
        }

        /// <summary>
        /// Unlike the sort and conditions getters, this always returns encoded JSON. An object
        /// without filters yields an encoded empty array, not an empty string.
        /// </summary>
        public static string GetFilterDataProperty(object component)
        {
            StiFiltersCollection filters = null;
            ArrayList filtersArray = new ArrayList();
            System.Reflection.PropertyInfo pi = component.GetType().GetProperty("Filters");
            if (pi != null)
            {
                filters = (StiFiltersCollection)pi.GetValue(component, null);
            }
            if (filters != null)
            {
                filtersArray = GetFiltersObject(filters);
            }
            return StiEncodingHelper.Encode((JSON.Encode(filtersArray)));
        }

        /// <summary>
        /// Filtering counts as on when the object has no FilterOn property.
        /// </summary>
        public static bool GetFilterOnProperty(object component)
        {
            bool filterOn = true;
            System.Reflection.PropertyInfo pi = component.GetType().GetProperty("FilterOn");
            if (pi != null)
            {
                filterOn = (bool)pi.GetValue(component, null);
            }
            return filterOn;
        }

        /// <summary>
        /// Without a FilterMode property, the result is the name of the enum's default (zero)
        /// value.
        /// </summary>
        public static string GetFilterModeProperty(object component)
        {
            StiFilterMode filterMode = new StiFilterMode();
            System.Reflection.PropertyInfo pi = component.GetType().GetProperty("FilterMode");
            if (pi != null)
            {
                filterMode = (StiFilterMode)pi.GetValue(component, null);
            }
            return filterMode.ToString();
        }

        /// <summary>
        /// Images and components with zero width or height return an empty string. The zoom is
        /// converted to a percentage before rendering, so 1.5 becomes 150.
        /// </summary>
        public static string GetSvgContent(StiComponent component, double zoom)
        {
            if (component is StiImage || component.Width == 0 || component.Height == 0) return string.Empty;
            return StiEncodingHelper.Encode(StiSvgHelper.SaveComponentToString(component, ImageFormat.Png, 0.75f, (float)(zoom * 100)));
        }

        /// <summary>
        /// Converts each condition to its client object by testing its type in a fixed order. A
        /// condition goes to the first branch it matches, and a StiBaseCondition matching none of
        /// these types is left out. If no conditions were converted, the result is an empty string.
        /// </summary>
        public static string GetConditionsProperty(object component)
        {
            ArrayList conditionsArray = new ArrayList();
            StiConditionsCollection conditions = null;
            System.Reflection.PropertyInfo pi = component.GetType().GetProperty("Conditions");
            if (pi != null)
            {
                conditions = (StiConditionsCollection)pi.GetValue(component, null);
            }
            // This null check guards the whole foreach that follows.
            if (conditions != null)
            foreach (StiBaseCondition condition in conditions)
            {
                if (condition is StiDataBarCondition)
                {
                    conditionsArray.Add(GetDataBarConditionObject(condition as StiDataBarCondition));
                }
                else if (condition is StiIconSetCondition)
                {
                    conditionsArray.Add(GetIconSetConditionObject(condition as StiIconSetCondition));
                }
                else if (condition is StiColorScaleCondition)
                {
                    conditionsArray.Add(GetColorScaleConditionObject(condition as StiColorScaleCondition));
                }
                else if (condition is StiCondition)
                {
                    conditionsArray.Add(GetHighlightConditionObject(condition as StiCondition));
                }
            }
            if (conditionsArray.Count > 0)
            {
                return StiEncodingHelper.Encode(JSON.Encode(conditionsArray));
            }
            return "";
        }

        /// <summary>
        /// Numeric bounds pass through DoubleToStr and colors through GetStringFromColor. The type
        /// and direction fields are stored as their raw values, not as strings, so the client
        /// receives whatever form JSON.Encode gives them.
        /// </summary>
        public static Hashtable GetDataBarConditionObject(StiDataBarCondition condition)
        {
            return new Hashtable
                {
                    { "ConditionType", "StiDataBarCondition" },
                    { "Column", condition.Column },
                    { "MaximumType", condition.MaximumType },
                    { "MaximumValue", DoubleToStr(condition.MaximumValue) },
                    { "MinimumType", condition.MinimumType },
                    { "MinimumValue", DoubleToStr(condition.MinimumValue) },
                    { "Direction", condition.Direction },
                    { "BrushType", condition.BrushType },
                    { "PositiveColor", GetStringFromColor(condition.PositiveColor) },
                    { "NegativeColor", GetStringFromColor(condition.NegativeColor) },
                    { "ShowBorder", condition.ShowBorder },
                    { "PositiveBorderColor", GetStringFromColor(condition.PositiveBorderColor) },
                    { "NegativeBorderColor", GetStringFromColor(condition.NegativeBorderColor) }
                };
        }

        /// <summary>
        /// Each of the five icon set items is converted separately by GetIconSetItemObject, keeping
        /// its slot number in the key.
        /// </summary>
        public static Hashtable GetIconSetConditionObject(StiIconSetCondition condition)
        {
            return new Hashtable
                {
                    { "ConditionType", "StiIconSetCondition" },
                    { "Column", condition.Column },
                    { "ContentAlignment", condition.ContentAlignment },
                    { "IconSet", condition.IconSet },
                    { "IconSetItem1", GetIconSetItemObject(condition.IconSetItem1) },
                    { "IconSetItem2", GetIconSetItemObject(condition.IconSetItem2) },
                    { "IconSetItem3", GetIconSetItemObject(condition.IconSetItem3) },
                    { "IconSetItem4", GetIconSetItemObject(condition.IconSetItem4) },
                    { "IconSetItem5", GetIconSetItemObject(condition.IconSetItem5) }
                };
        }

        /// <summary>
        /// Minimum, mid and maximum each get a type, a formatted value and a color. The client can
        /// work out from ScaleType which of these apply.
        /// </summary>
        public static Hashtable GetColorScaleConditionObject(StiColorScaleCondition condition)
        {
            return new Hashtable
                {
                    { "ConditionType", "StiColorScaleCondition" },
                    { "Column", condition.Column },
                    { "ScaleType", condition.ScaleType },
                    { "MaximumType", condition.MaximumType },
                    { "MaximumValue", DoubleToStr(condition.MaximumValue) },
                    { "MaximumColor", GetStringFromColor(condition.MaximumColor) },
                    { "MinimumType", condition.MinimumType },
                    { "MinimumValue", DoubleToStr(condition.MinimumValue) },
                    { "MinimumColor", GetStringFromColor(condition.MinimumColor) },
                    { "MidType", condition.MidType },
                    { "MidValue", DoubleToStr(condition.MidValue) },
                    { "MidColor", GetStringFromColor(condition.MidColor) }
                };
        }

        /// <summary>
        /// Converts a highlight condition, including a multi-condition, into a Hashtable. In both
        /// branches "Filters" holds an already encoded JSON string, so the client has to decode it
        /// separately from the outer object.
        /// </summary>
        public static Hashtable GetHighlightConditionObject(StiCondition condition)
        {
            Hashtable conditionObject = new Hashtable();
            conditionObject["ConditionType"] = "StiHighlightCondition";
            conditionObject["BorderSides"] = condition.BorderSides.ToString();
            conditionObject["Permissions"] = condition.Permissions.ToString();
            conditionObject["Style"] = condition.Style.ToString();
            conditionObject["Font"] = FontToStr(condition.Font);
            conditionObject["BackColor"] = GetStringFromColor(condition.BackColor);
            conditionObject["TextColor"] = GetStringFromColor(condition.TextColor);
            conditionObject["Enabled"] = condition.Enabled;
            conditionObject["AssignExpression"] = StiEncodingHelper.Encode(condition.AssignExpression);
            conditionObject["CanAssignExpression"] = condition.CanAssignExpression;
            conditionObject["BreakIfTrue"] = condition.BreakIfTrue;

            // A multi-condition carries a Filters collection and a FilterMode, which are read
            // through the reflection-based getters above.
            if (condition is StiMultiCondition)
            {
                conditionObject["Filters"] = GetFilterDataProperty(condition as StiMultiCondition);
                conditionObject["FilterMode"] = GetFilterModeProperty(condition as StiMultiCondition);
            }
            else
            {
                // A single condition holds its filter fields directly. They are packed into a
                // one-item array with the same keys GetFiltersObject uses, so the client can parse
                // both cases the same way.
                ArrayList filtersArray = new ArrayList();
                Hashtable filterObject = new Hashtable();
                filtersArray.Add(filterObject);
                filterObject["fieldIs"] = condition.Item.ToString();
                filterObject["dataType"] = condition.DataType.ToString();
                filterObject["column"] = condition.Column;
                filterObject["condition"] = condition.Condition.ToString();
                filterObject["value1"] = condition.Value1.ToString();
                filterObject["value2"] = condition.Value2.ToString();
                filterObject["expression"] = condition.Expression;

                conditionObject["Filters"] = StiEncodingHelper.Encode(JSON.Encode(filtersArray));
            }

            return conditionObject;
        }

        /// <summary>
        /// A missing HeaderSize property, or a null value, gives "0". Any other value is cast to
        /// string, so the property is expected to yield a string.
        /// </summary>
        public static string GetComponentHeaderSize(object component)
        {
            object headerSizeObject = GetPropertyValue("HeaderSize", component);
            if (headerSizeObject == null) return "0";
            return (string)headerSizeObject;
        }

        /// <summary>
        /// Builds the interaction settings as a Hashtable for the client. The band-only keys appear
        /// only for StiBandInteraction, so the client can use "isBandInteraction" being present to
        /// tell the two apart. Expressions and free text are encoded, while flags and names are
        /// stored as they are.
        /// </summary>
        public static Hashtable GetInteractionProperty(StiInteraction interaction)
        {
            Hashtable interactionProperties = new Hashtable();

            if (interaction is StiBandInteraction)
            {
                StiBandInteraction interactionBand = interaction as StiBandInteraction;
                interactionProperties["isBandInteraction"] = true;
                interactionProperties["collapsingEnabled"] = interactionBand.CollapsingEnabled;
                interactionProperties["collapseGroupFooter"] = interactionBand.CollapseGroupFooter;
                interactionProperties["collapsedValue"] = StiEncodingHelper.Encode(interactionBand.Collapsed.Value);
                interactionProperties["selectionEnabled"] = interactionBand.SelectionEnabled;
            }

            interactionProperties["drillDownEnabled"] = interaction.DrillDownEnabled;
            interactionProperties["drillDownReport"] = interaction.DrillDownReport;
            interactionProperties["drillDownMode"] = interaction.DrillDownMode.ToString();

            // The drill-down page is optional and is sent as an empty name when unset.
            interactionProperties["drillDownPage"] = interaction.DrillDownPage != null ? interaction.DrillDownPage.Name : "";
            interactionProperties["drillDownParameter1Name"] = interaction.DrillDownParameter1.Name;
            interactionProperties["drillDownParameter1Expression"] = StiEncodingHelper.Encode(interaction.DrillDownParameter1.Expression.Value);
            interactionProperties["drillDownParameter2Name"] = interaction.DrillDownParameter2.Name;
            interactionProperties["drillDownParameter2Expression"] = StiEncodingHelper.Encode(interaction.DrillDownParameter2.Expression.Value);
            interactionProperties["drillDownParameter3Name"] = interaction.DrillDownParameter3.Name;
            interactionProperties["drillDownParameter3Expression"] = StiEncodingHelper.Encode(interaction.DrillDownParameter3.Expression.Value);
            interactionProperties["drillDownParameter4Name"] = interaction.DrillDownParameter4.Name;
            interactionProperties["drillDownParameter4Expression"] = StiEncodingHelper.Encode(interaction.DrillDownParameter4.Expression.Value);
            interactionProperties["drillDownParameter5Name"] = interaction.DrillDownParameter5.Name;
            interactionProperties["drillDownParameter5Expression"] = StiEncodingHelper.Encode(interaction.DrillDownParameter5.Expression.Value);

            interactionProperties["sortingEnabled"] = interaction.SortingEnabled;

            // Sorting column braces are stripped, so "{Products.Name}" is sent as "Products.Name".
            // Each brace is removed only if present, so an unbraced value passes through
            // unchanged.
            if (!string.IsNullOrEmpty(interaction.SortingColumn))
            {
                string sortColumn = interaction.SortingColumn;
                if (sortColumn.StartsWith("{")) sortColumn = sortColumn.Remove(0, 1);
                if (sortColumn.EndsWith("}")) sortColumn = sortColumn.Remove(sortColumn.Length - 1, 1);

                interactionProperties["sortingColumn"] = sortColumn;
            }
            else
            {
                interactionProperties["sortingColumn"] = string.Empty;
            }

            interactionProperties["bookmark"] = StiEncodingHelper.Encode(interaction.Bookmark.Value);

            // The hyperlink prefix selects the type. "##" must be tested before "#", because "##x"
            // also starts with "#". For example, "##tag1" gives the tag type with "tag1", "#mark"
            // gives the bookmark type with "mark", and anything else is treated as an external
            // link and sent whole.
            string hyperlinkText = interaction.Hyperlink.Value;
            if (hyperlinkText.StartsWith("##"))
            {
                interactionProperties["hyperlinkType"] = "HyperlinkUsingInteractionTag";
                interactionProperties["hyperlink"] = StiEncodingHelper.Encode(hyperlinkText.Remove(0, 2));
            }
            else if (hyperlinkText.StartsWith("#"))
            {
                interactionProperties["hyperlinkType"] = "HyperlinkUsingInteractionBookmark";
                interactionProperties["hyperlink"] = StiEncodingHelper.Encode(hyperlinkText.Remove(0, 1));
            }
            else
            {
                interactionProperties["hyperlinkType"] = "HyperlinkExternalDocuments";
                interactionProperties["hyperlink"] = StiEncodingHelper.Encode(hyperlinkText);
            }

            interactionProperties["tag"] = StiEncodingHelper.Encode(interaction.Tag.Value);
            interactionProperties["toolTip"] = StiEncodingHelper.Encode(interaction.ToolTip.Value);

            return interactionProperties;
        }

        /// <summary>
        /// Collects the field properties through the cross-tab helper. The helper's
        /// RestorePositions runs only after the properties have been gathered. The Hashtable is
        /// returned unencoded for the caller to nest.
        /// </summary>
        public static Hashtable GetCrossTabFieldsProperties(StiCrossTab crossTab)
        {
            StiCrossTabHelper crossTabHelper = new StiCrossTabHelper(crossTab);
            Hashtable fieldsProperties = crossTabHelper.GetFieldsPropertiesForJS();
            crossTabHelper.RestorePositions();

            return fieldsProperties;
        }

        /// <summary>
        /// Checks a fixed list of event property names on the object. A key is added only when the
        /// property exists and its value is not null. The value is converted with "as string", so a
        /// non-string value is passed to the encoder as null.
        /// </summary>
        public static Hashtable GetEventsProperty(object object_)
        {
            Hashtable eventsProperty = new Hashtable();

            string[] events = new string[]{"GetExcelValueEvent", "GetCollapsedEvent", "GetTagEvent", "GetToolTipEvent", "GetValueEvent", "ClickEvent", "DoubleClickEvent",
                "GetDrillDownReportEvent", "MouseEnterEvent", "MouseLeaveEvent", "GetBookmarkEvent", "GetHyperlinkEvent", "AfterPrintEvent", "BeforePrintEvent",
                "BeginRenderEvent", "ColumnBeginRenderEvent", "ColumnEndRenderEvent", "EndRenderEvent", "RenderingEvent", "ExportedEvent", "ExportingEvent",
                "PrintedEvent", "PrintingEvent", "ReportCacheProcessingEvent", "GetDataUrlEvent", "GetImageDataEvent", "GetImageURLEvent", "GetBarCodeEvent",
                "GetCheckedEvent", "FillParametersEvent", "GetZipCodeEvent", "GetSummaryExpressionEvent"};

            foreach (string eventName in events)
            {
                object valueOfProperty = GetPropertyValue(eventName, object_);

                if (valueOfProperty != null)
                {
                    eventsProperty[eventName] = StiEncodingHelper.Encode(valueOfProperty as string);
                }
            }

            return eventsProperty;
        }

        /// <summary>
        /// Lists the subreport's parameters in order. Each name is kept plain, and each expression
        /// is converted to string and encoded.
        /// </summary>
        public static ArrayList GetSubReportParametersProperty(StiSubReport subReport)
        {
            ArrayList parametersList = new ArrayList();

            foreach (StiParameter parameter in subReport.Parameters)
            {
                Hashtable parametersItem = new Hashtable();
                parametersItem["name"] = parameter.Name;
                parametersItem["expression"] = StiEncodingHelper.Encode((string)parameter.Expression);

                parametersList.Add(parametersItem);
            }

            return parametersList;
        }
    }
}
