/*
 * Turns report objects (rich text, sorts, filters, conditions, interactions, cross-tab fields,
 * events and sub-report parameters) into hashtables, lists and encoded strings for the mobile
 * designer client. Most getters find a property by name through reflection, so they accept any
 * object and fall back to a default when the property is absent. The results are nested plain
 * collections, and many are serialized with JSON.Encode and passed through
 * StiEncodingHelper.Encode before leaving. Sort and condition getters return an empty string when
 * there is nothing to send, while the filter getter always returns an encoded array, even an empty
 * one.
 */
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report;
using System;
using System.Collections;
using System.Reflection;

namespace Stimulsoft.Report.MobileDesign
{
    internal partial class StiReportEdit
    {

        #region Public methods
        /// <summary>
        /// Returns the component's text encoded as HTML. Server hyperlinks skip the RTF conversion.
        /// </summary>
        public static string GetRichTextProperty(StiRichText component)
        {
            StiExpression exp = component.Text;
            // A null expression passes null to the hyperlink check rather than reading Value.
            if (StiHyperlinkProcessor.IsServerHyperlink(exp != null ? exp.Value : null))
            {
                // Server hyperlink text is sent as it stands, encoded, so the client receives the
                // link rather than rendered RTF.
                return StiEncodingHelper.Encode(exp.Value);
            }

            RtfToHtmlConverter converter = new RtfToHtmlConverter();
            // Each pair of spaces becomes two non-breaking spaces so HTML keeps the spacing. Pairs
            // are replaced left to right, so three spaces become two &nbsp; and one plain space.
            // Empty spans become line breaks.
            return StiEncodingHelper.Encode(converter.ConvertRtfToHtml(component.RtfText)
                .Replace("  ", "&nbsp;&nbsp;").Replace("<SPAN />", "<BR>"));
        }

        /// <summary>
        /// Parses the flat Sort string array into one hashtable per sort entry. Direction tokens
        /// ("ASC" or "DESC") start a new entry, and the last array element closes the final entry.
        /// For example, ["ASC","Categories","CategoryName","DESC","Name"] yields two groups:
        /// ["ASC","Categories","CategoryName"] and ["DESC","Name"].
        /// </summary>
        public static string GetSortDataProperty(object object_)
        {
            ArrayList sortsArray = new ArrayList();
            string[] sort = null;
            // Reflection lets any object with a Sort property be read. Objects without one produce
            // no sorts.
            PropertyInfo info = object_.GetType().GetProperty("Sort");

            if (info != null)
            {
                sort = (string[])info.GetValue(object_, null);
            }

            if (sort != null)
            {
                ArrayList singleSort = null;

                for (int index = 0; index < sort.Length; index++)
                {
                    // A direction token or the final element ends the group collected so far. The
                    // first direction token finds singleSort still null, so nothing is emitted
                    // yet.
                    if (sort[index] == "ASC" || sort[index] == "DESC" || index == sort.Length - 1)
                    {
                        if (index == sort.Length - 1)
                        {
                            // The last element belongs to the group being closed, so it is added
                            // before that group is converted.
                            singleSort.Add(sort[index]);
                        }

                        if (singleSort != null)
                        {
                            sortsArray.Add(GetSingleSort(object_, singleSort));
                        }

                        // A fresh group starts here, and the current element (the direction token)
                        // becomes its first item below.
                        singleSort = new ArrayList();
                    }

                    singleSort.Add(sort[index]);
                }
            }

            // With no Sort property, a null array or no closed group, the client gets an empty
            // string rather than an encoded empty list.
            if (sortsArray.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                return StiEncodingHelper.Encode(JSON.Encode(sortsArray));
            }
        }

        /// <summary>
        /// Maps a relation's NameInSource to its Name using the dictionary reached from a
        /// component's report or directly from a data source. Returns an empty string when the
        /// object is neither type or no relation matches.
        /// </summary>
        private static string GetRelationNameByNameInSource(object object_, string nameInSource)
        {
            StiDictionary dictionary = null;

            if (object_ is StiComponent)
            {
                dictionary = ((StiComponent)object_).Report.Dictionary;
            }
            else if (object_ is StiDataSource)
            {
                dictionary = ((StiDataSource)object_).Dictionary;
            }

            if (dictionary != null)
            {
                foreach (StiDataRelation relation in dictionary.Relations)
                {
                    // The first relation whose NameInSource matches wins, so duplicate source
                    // names resolve to the earliest relation in the collection.
                    if (relation.NameInSource == nameInSource) return relation.Name;
                }
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Builds {direction, column} from one sort group. The first item is the direction, the
        /// last is the column name, and the items between are relation path steps. For
        /// ["ASC","Categories","CategoryName"] the column becomes the relation name found for
        /// "Categories" plus ".CategoryName".
        /// </summary>
        private static Hashtable GetSingleSort(object object_, ArrayList sortArray_)
        {
            var sortHash = new Hashtable();
            var sortArray = sortArray_.ToArray();
            sortHash["direction"] = (string)sortArray.GetValue(0);
            sortHash["column"] = string.Empty;

            // Only the middle items are translated through relations. A two-item group such as
            // ["DESC","Name"] skips this loop and gives the column "Name".
            for (int index = 1; index < sortArray.Length - 1; index++)
            {
                // An unmatched relation contributes an empty name, so the path segment is just "."
                // before the next part.
                sortHash["column"] = sortHash["column"] + GetRelationNameByNameInSource(object_, (string)sortArray.GetValue(index)) + ".";
            }

            sortHash["column"] = sortHash["column"] + (string)sortArray.GetValue(sortArray.Length - 1);

            return sortHash;
        }

        /// <summary>
        /// Converts each filter into a hashtable with lowercase keys, keeping the collection's
        /// order. Enum-like values are sent as their ToString text.
        /// </summary>
        public static ArrayList GetFiltersObject(StiFiltersCollection filters)
        {
            var filterArray = new ArrayList();

            foreach (StiFilter filter in filters)
            {
                var map = new Hashtable();
                // The map is added before it is filled. Since it is a reference, the later
                // assignments still appear in the list.
                filterArray.Add(map);
                map["fieldIs"] = filter.Item.ToString();
                map["dataType"] = filter.DataType.ToString();
                map["column"] = filter.Column;
                map["condition"] = filter.Condition.ToString();
                map["value1"] = filter.Value1.ToString();
                map["value2"] = filter.Value2.ToString();

                string expValue = ((StiFilter)filter).Expression;
                // Only an expression wrapped in braces on both ends is unwrapped: "{a+b}" becomes
                // "a+b", while "{a+b" is kept as is. "{}" becomes an empty string.
                if (!string.IsNullOrEmpty(expValue) && expValue.StartsWith("{") && expValue.EndsWith("}"))
                {
                    expValue = expValue.Substring(1, expValue.Length - 2);
                }
                map["expression"] = expValue;
            }

            return filterArray;
        }

        /// <summary>
        /// Reads Filters by reflection and always returns an encoded JSON array. Objects without
        /// filters produce an encoded empty list.
        /// </summary>
        public static string GetFilterDataProperty(object component)
        {
            StiFiltersCollection filters = null;
            ArrayList filtersArray = new ArrayList();
            PropertyInfo info = component.GetType().GetProperty("Filters");
            if (info != null)
            {
                filters = (StiFiltersCollection)info.GetValue(component, null);
            }

            if (filters != null)
            {
                filtersArray = GetFiltersObject(filters);
            }

            return StiEncodingHelper.Encode(JSON.Encode(filtersArray));
        }

        /// <summary>
        /// Defaults to true when the object has no FilterOn property, so such objects are reported
        /// as filtering enabled.
        /// </summary>
        public static bool GetFilterOnProperty(object component)
        {
            bool filterOn = true;
            PropertyInfo info = component.GetType().GetProperty("FilterOn");
            if (info != null)
            {
                filterOn = (bool)info.GetValue(component, null);
            }
            return filterOn;
        }

        /// <summary>
        /// Defaults to And when the object has no FilterMode property.
        /// </summary>
        public static string GetFilterModeProperty(object component)
        {
            StiFilterMode filterMode = StiFilterMode.And;
            PropertyInfo info = component.GetType().GetProperty("FilterMode");
            if (info != null)
            {
                filterMode = (StiFilterMode)info.GetValue(component, null);
            }
            return filterMode.ToString();
        }

        /// <summary>
        /// Renders the component to an encoded string through StiSvgHelper. Images and components
        /// with zero width or height return an empty string instead of being rendered.
        /// </summary>
        public static string GetSvgContent(StiComponent component, double zoom)
        {
            if (component is StiImage || component.Width == 0 || component.Height == 0) return string.Empty;

            // The zoom factor is converted to a percentage: a zoom of 1.5 passes 150.
            return StiEncodingHelper.Encode(StiSvgHelper.SaveComponentToString(component, System.Drawing.Imaging.ImageFormat.Png, 0.75f, (float)(zoom * 100)));
        }

        /// <summary>
        /// Serializes the Conditions collection, choosing a converter by the condition's runtime
        /// type. Conditions matching none of the four types are skipped. An empty result returns ""
        /// rather than an encoded empty array.
        /// </summary>
        public static string GetConditionsProperty(object component)
        {
            var conditionsArray = new ArrayList();
            StiConditionsCollection conditions = null;
            PropertyInfo info = component.GetType().GetProperty("Conditions");
            if (info != null)
            {
                conditions = (StiConditionsCollection)info.GetValue(component, null);
            }

            if (conditions != null)
            foreach (StiBaseCondition condition in conditions)
            {
                // The specialized condition types are tested before the general StiCondition, so
                // an object matching more than one is handled by the first branch that matches.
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
        /// The min and max values go through DoubleToStr and the colors through GetStringFromColor.
        /// The type and direction settings are stored as their raw values.
        /// </summary>
        public static Hashtable GetDataBarConditionObject(StiDataBarCondition condition)
        {
            return new Hashtable
            {
                ["ConditionType"] = "StiDataBarCondition",
                ["Column"] = condition.Column,
                ["MaximumType"] = condition.MaximumType,
                ["MaximumValue"] = DoubleToStr(condition.MaximumValue),
                ["MinimumType"] = condition.MinimumType,
                ["MinimumValue"] = DoubleToStr(condition.MinimumValue),
                ["Direction"] = condition.Direction,
                ["BrushType"] = condition.BrushType,
                ["PositiveColor"] = GetStringFromColor(condition.PositiveColor),
                ["NegativeColor"] = GetStringFromColor(condition.NegativeColor),
                ["ShowBorder"] = condition.ShowBorder,
                ["PositiveBorderColor"] = GetStringFromColor(condition.PositiveBorderColor),
                ["NegativeBorderColor"] = GetStringFromColor(condition.NegativeBorderColor)
            };
        }

        /// <summary>
        /// Each of the five icon set items is converted separately by GetIconSetItemObject, in
        /// order from the first to the fifth.
        /// </summary>
        public static Hashtable GetIconSetConditionObject(StiIconSetCondition condition)
        {
            return new Hashtable
            {
                ["ConditionType"] = "StiIconSetCondition",
                ["Column"] = condition.Column,
                ["ContentAlignment"] = condition.ContentAlignment,
                ["IconSet"] = condition.IconSet,
                ["IconSetItem1"] = GetIconSetItemObject(condition.IconSetItem1),
                ["IconSetItem2"] = GetIconSetItemObject(condition.IconSetItem2),
                ["IconSetItem3"] = GetIconSetItemObject(condition.IconSetItem3),
                ["IconSetItem4"] = GetIconSetItemObject(condition.IconSetItem4),
                ["IconSetItem5"] = GetIconSetItemObject(condition.IconSetItem5)
            };
        }

        /// <summary>
        /// Minimum, mid and maximum points each carry a type, a value formatted with DoubleToStr
        /// and a color from GetStringFromColor.
        /// </summary>
        public static Hashtable GetColorScaleConditionObject(StiColorScaleCondition condition)
        {
            return new Hashtable()
            {
                ["ConditionType"] = "StiColorScaleCondition",
                ["Column"] = condition.Column,
                ["ScaleType"] = condition.ScaleType,
                ["MaximumType"] = condition.MaximumType,
                ["MaximumValue"] = DoubleToStr(condition.MaximumValue),
                ["MaximumColor"] = GetStringFromColor(condition.MaximumColor),
                ["MinimumType"] = condition.MinimumType,
                ["MinimumValue"] = DoubleToStr(condition.MinimumValue),
                ["MinimumColor"] = GetStringFromColor(condition.MinimumColor),
                ["MidType"] = condition.MidType,
                ["MidValue"] = DoubleToStr(condition.MidValue),
                ["MidColor"] = GetStringFromColor(condition.MidColor)
            };
        }

        /// <summary>
        /// Serializes a highlight condition. The filter part differs by kind: a multi-condition
        /// sends its own filter collection and mode, while a plain condition builds a one-element
        /// filter list from its own fields in the same shape GetFiltersObject produces.
        /// </summary>
        public static Hashtable GetHighlightConditionObject(StiCondition condition)
        {
            var conditionsObject = new Hashtable();

            conditionsObject["ConditionType"] = "StiHighlightCondition";
            conditionsObject["BorderSides"] = condition.BorderSides.ToString();
            conditionsObject["Permissions"] = condition.Permissions.ToString();
            conditionsObject["Style"] = condition.Style.ToString();
            conditionsObject["Font"] = FontToStr(condition.Font);
            conditionsObject["BackColor"] = GetStringFromColor(condition.BackColor);
            conditionsObject["TextColor"] = GetStringFromColor(condition.TextColor);
            conditionsObject["Enabled"] = condition.Enabled;
            // The assign expression is encoded on its own, separately from the JSON encoding
            // applied later to the whole conditions array.
            conditionsObject["AssignExpression"] = StiEncodingHelper.Encode(condition.AssignExpression);
            conditionsObject["CanAssignExpression"] = condition.CanAssignExpression;
            conditionsObject["BreakIfTrue"] = condition.BreakIfTrue;

            if (condition is StiMultiCondition)
            {
                // A multi-condition is read through the reflection-based getters, which find its
                // Filters and FilterMode properties.
                conditionsObject["Filters"] = GetFilterDataProperty((StiMultiCondition)condition);
                conditionsObject["FilterMode"] = GetFilterModeProperty((StiMultiCondition)condition);
            }
            else
            {
                var filterArr = new ArrayList();
                var filterObject = new Hashtable();
                filterArr.Add(filterObject);
                filterObject["fieldIs"] = condition.Item.ToString();
                filterObject["dataType"] = condition.DataType.ToString();
                filterObject["column"] = condition.Column;
                filterObject["condition"] = condition.Condition.ToString();
                filterObject["value1"] = condition.Value1.ToString();
                filterObject["value2"] = condition.Value2.ToString();

                string expValue = condition.Expression;
                // The same rule as in GetFiltersObject: braces are removed only when both the
                // opening and closing brace are present.
                if (!string.IsNullOrEmpty(expValue) && expValue.StartsWith("{") && expValue.EndsWith("}"))
                {
                    expValue = expValue.Substring(1, expValue.Length - 2);
                }
                filterObject["expression"] = expValue;

                // Filters here is an already encoded JSON string, not a list, matching what
                // GetFilterDataProperty returns in the multi-condition branch.
                conditionsObject["Filters"] = StiEncodingHelper.Encode(JSON.Encode(filterArr));
            }

            return conditionsObject;
        }

        /// <summary>
        /// A null from GetPropertyValue becomes "0". Any other value is cast directly to string.
        /// </summary>
        public static string GetComponentHeaderSize(object component)
        {
            object size = GetPropertyValue("HeaderSize", component);
            if (size == null) return "0";

            return (string)size;
        }

        #region Interaction
        /// <summary>
        /// Builds the interaction settings. The band-only collapse and selection flags are added
        /// only for band interactions, so for other interactions isBandInteraction is absent rather
        /// than false.
        /// </summary>
        public static Hashtable GetInteractionProperty(StiInteraction interaction)
        {
            Hashtable properties = new Hashtable();

            if (interaction is StiBandInteraction)
            {
                var bandInt = interaction as StiBandInteraction;
                properties["isBandInteraction"] = true;
                properties["collapsingEnabled"] = bandInt.CollapsingEnabled;
                properties["collapseGroupFooter"] = bandInt.CollapseGroupFooter;
                properties["collapsedValue"] = StiEncodingHelper.Encode(bandInt.Collapsed.Value);
                properties["selectionEnabled"] = bandInt.SelectionEnabled;
            }

            properties["drillDownEnabled"] = interaction.DrillDownEnabled;
            properties["drillDownReport"] = interaction.DrillDownReport;
            properties["drillDownMode"] = interaction.DrillDownMode.ToString();
            // A missing drill-down page is sent as an empty name.
            properties["drillDownPage"] = interaction.DrillDownPage != null ? interaction.DrillDownPage.Name : "";
            properties["drillDownParameter1Name"] = interaction.DrillDownParameter1.Name;
            properties["drillDownParameter1Expression"] = StiEncodingHelper.Encode(interaction.DrillDownParameter1.Expression.Value);
            properties["drillDownParameter2Name"] = interaction.DrillDownParameter2.Name;
            properties["drillDownParameter2Expression"] = StiEncodingHelper.Encode(interaction.DrillDownParameter2.Expression.Value);
            properties["drillDownParameter3Name"] = interaction.DrillDownParameter3.Name;
            properties["drillDownParameter3Expression"] = StiEncodingHelper.Encode(interaction.DrillDownParameter3.Expression.Value);
            properties["drillDownParameter4Name"] = interaction.DrillDownParameter4.Name;
            properties["drillDownParameter4Expression"] = StiEncodingHelper.Encode(interaction.DrillDownParameter4.Expression.Value);
            properties["drillDownParameter5Name"] = interaction.DrillDownParameter5.Name;
            properties["drillDownParameter5Expression"] = StiEncodingHelper.Encode(interaction.DrillDownParameter5.Expression.Value);

            properties["sortingEnabled"] = interaction.SortingEnabled;
            if (!string.IsNullOrEmpty(interaction.SortingColumn))
            {
                var sortingColumn = interaction.SortingColumn;

                // Each brace is stripped on its own: "{Name}" and "{Name" both become "Name". This
                // differs from the filter rule, which needs both braces.
                if (sortingColumn.StartsWith("{")) sortingColumn = sortingColumn.Remove(0, 1);
                if (sortingColumn.EndsWith("}")) sortingColumn = sortingColumn.Remove(sortingColumn.Length - 1, 1);

                properties["sortingColumn"] = sortingColumn;
            }
            else
            {
                properties["sortingColumn"] = string.Empty;
            }

            properties["bookmark"] = StiEncodingHelper.Encode(interaction.Bookmark.Value);

            string hyperlink = interaction.Hyperlink.Value;
            // The "##" check must come before "#", because "##tag" also starts with "#". For
            // example, "##tag" gives a tag hyperlink "tag", "#mark" gives a bookmark hyperlink
            // "mark", and anything else is treated as an external document.
            if (hyperlink.StartsWith("##"))
            {
                properties["hyperlinkType"] = "HyperlinkUsingInteractionTag";
                properties["hyperlink"] = StiEncodingHelper.Encode(hyperlink.Remove(0, 2));
            }
            else if (hyperlink.StartsWith("#"))
            {
                properties["hyperlinkType"] = "HyperlinkUsingInteractionBookmark";
                properties["hyperlink"] = StiEncodingHelper.Encode(hyperlink.Remove(0, 1));
            }
            else
            {
                properties["hyperlinkType"] = "HyperlinkExternalDocuments";
                properties["hyperlink"] = StiEncodingHelper.Encode(hyperlink);
            }

            properties["tag"] = StiEncodingHelper.Encode(interaction.Tag.Value);
            properties["toolTip"] = StiEncodingHelper.Encode(interaction.ToolTip.Value);
            return properties;
        }

        /// <summary>
        /// Each call creates its own helper. RestorePositions is called after the field properties
        /// are read and before they are returned.
        /// </summary>
        public static Hashtable GetCrossTabFieldsProperties(StiCrossTab crossTab)
        {
            var helper = new StiCrossTabHelper(crossTab);
            Hashtable properties = helper.GetFieldsPropertiesForJS();
            helper.RestorePositions();
            return properties;
        }
        #endregion

        /// <summary>
        /// Collects the event script for each known event name that GetPropertyValue returns a
        /// value for. Names the object does not provide are left out of the result rather than sent
        /// as empty.
        /// </summary>
        public static Hashtable GetEventsProperty(object object_)
        {
            string[] eventNames_ = new string[] {
                "GetExcelValueEvent", 
                "GetCollapsedEvent", 
                "GetTagEvent", 
                "GetToolTipEvent", 
                "GetValueEvent", 
                "ClickEvent", 
                "DoubleClickEvent", 
                "GetDrillDownReportEvent", 
                "MouseEnterEvent", 
                "MouseLeaveEvent", 
                "GetBookmarkEvent", 
                "GetHyperlinkEvent", 
                "AfterPrintEvent", 
                "BeforePrintEvent", 
                "BeginRenderEvent", 
                "ColumnBeginRenderEvent", 
                "ColumnEndRenderEvent", 
                "EndRenderEvent", 
                "RenderingEvent", 
                "ExportedEvent", 
                "ExportingEvent", 
                "PrintedEvent", 
                "PrintingEvent", 
                "ReportCacheProcessingEvent", 
                "GetDataUrlEvent",
                "GetImageDataEvent",
                "GetImageURLEvent",
                "GetBarCodeEvent",
                "GetCheckedEvent",
                "FillParametersEvent",
                "GetZipCodeEvent",
                "GetSummaryExpressionEvent"
            };

            Hashtable eventsProperties = new Hashtable();

            foreach (string eventName in eventNames_)
            {
                object eventValue = GetPropertyValue(eventName, object_);

                if (eventValue != null)
                {
                    // A non-null value that is not a string becomes null through the as cast
                    // before encoding.
                    eventsProperties[eventName] = StiEncodingHelper.Encode(eventValue as string);
                }
            }

            return eventsProperties;
        }

        /// <summary>
        /// Lists sub-report parameters in collection order, each with its name and its expression
        /// cast to string and encoded.
        /// </summary>
        public static ArrayList GetSubReportParametersProperty(StiSubReport subReport)
        {
            ArrayList parameters = new ArrayList();

            foreach (StiParameter parameter in subReport.Parameters)
            {
                var paramObject = new Hashtable();
                paramObject["name"] = parameter.Name;
                paramObject["expression"] = StiEncodingHelper.Encode((string)parameter.Expression);
                parameters.Add(paramObject);
            }

            return parameters;
        }
        #endregion
    }
}
