/*
 * Applies property values received as strings, Hashtables and ArrayLists to report components, and
 * creates or removes components on a page. Flag properties such as shift mode, restrictions and
 * anchor are rebuilt by searching a single string for member names. Conditions arrive as an
 * encoded JSON array; each entry is routed by its ConditionType to a factory that builds the
 * matching condition object. Many text values pass through StiEncodingHelper.DecodeString before
 * they are assigned. CreateComponent and RemoveComponent mark the report as modified, change the
 * page, and fill callbackResult with the names, geometry, SVG and properties needed to redraw it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Components.ShapeTypes;

namespace Stimulsoft.Report.MobileDesign
{
    internal partial class StiReportEdit
    {

        #region ResetPropertyMethods
        /// <summary>
        /// Rebuilds the ShiftMode flags from member names found anywhere in the string, so order
        /// and separators do not matter. For example, "IncreasingSize, DecreasingSize" gives
        /// IncreasingSize + DecreasingSize, and an empty string gives 0. A value that is not a
        /// string becomes null through the as cast, and the IndexOf call then throws
        /// NullReferenceException.
        /// </summary>
        public static void SetShiftModeProperty(object component, object propValue)
        {
            StiComponent baseComp = (StiComponent)component;

            string strModes = propValue as string;

            int modes = 0;

            // Each name that is present adds its enum value once. These are plain substring tests,
            // so a longer name that contains one of these words would also match.
            if (strModes.IndexOf("IncreasingSize") >= 0) modes += (int)StiShiftMode.IncreasingSize;
            if (strModes.IndexOf("DecreasingSize") >= 0) modes += (int)StiShiftMode.DecreasingSize;
            if (strModes.IndexOf("OnlyInWidthOfComponent") >= 0) modes += (int)StiShiftMode.OnlyInWidthOfComponent;
            // Runs last and assigns rather than adds, so "All" anywhere in the string replaces
            // whatever was summed above.
            if (strModes.IndexOf("All") >= 0) modes = (int)StiShiftMode.All;

            baseComp.ShiftMode = (StiShiftMode)modes;
        }



        /// <summary>
        /// Builds the Restrictions flags the same way as shift mode, by looking for each Allow…
        /// name in the string. An empty string gives 0, which means no restriction flag is set.
        /// </summary>
        public static void SetRestrictionsProperty(object component, object propValue)
        {
            StiComponent baseComp = (StiComponent)component;

            string strModes = propValue as string;

            int modes = 0;

            if (strModes.IndexOf("AllowMove") >= 0) modes += (int)StiRestrictions.AllowMove;
            if (strModes.IndexOf("AllowResize") >= 0) modes += (int)StiRestrictions.AllowResize;
            if (strModes.IndexOf("AllowSelect") >= 0) modes += (int)StiRestrictions.AllowSelect;
            if (strModes.IndexOf("AllowChange") >= 0) modes += (int)StiRestrictions.AllowChange;
            if (strModes.IndexOf("AllowDelete") >= 0) modes += (int)StiRestrictions.AllowDelete;

            // Uses an equality test instead of IndexOf because every Allow… name contains "All". A
            // substring test would turn any single permission into All, for example "AllowMove"
            // alone.
            if (strModes == "All") modes = (int)StiRestrictions.All;


            baseComp.Restrictions = (StiRestrictions)modes;
        }



        /// <summary>
        /// Always replaces the component's Conditions with a new collection, so an empty string
        /// clears every existing condition. Otherwise the value is decoded, then parsed as JSON
        /// into an ArrayList of Hashtables, and each entry is built by the factory that matches its
        /// ConditionType. Entries with an unrecognized type are skipped without error.
        /// </summary>
        public static void SetConditionsProperty(object component, object propertyValue)
        {
            var collection = new StiConditionsCollection();

            if ((propertyValue as string) != "")
            {
                ArrayList conditions = JSON.Decode(StiEncodingHelper.DecodeString(propertyValue as string)) as ArrayList;

                foreach (Hashtable conditionObject in conditions)
                {
                    string conditionType = (string)conditionObject["ConditionType"];

                    if (conditionType == "StiDataBarCondition")
                        collection.Add(CreateDataBarCondition(conditionObject));

                    else if (conditionType == "StiIconSetCondition")
                        collection.Add(CreateIconSetCondition(conditionObject));

                    else if (conditionType == "StiColorScaleCondition")
                        collection.Add(CreateColorScaleCondition(conditionObject));

                    else if (conditionType == "StiHighlightCondition")
                    {
                        // A highlight condition with an empty filter list comes back as null and
                        // is left out of the collection.
                        var baseCondition = CreateHighlightCondition(conditionObject);
                        if (baseCondition != null) collection.Add(baseCondition);
                    }
                }
            }

            // The collection is assigned through reflection, so any component type with a public
            // Conditions property is supported. If the type has no such property, the decoded
            // collection is discarded.
            PropertyInfo propertyInfo = component.GetType().GetProperty("Conditions");
            if(propertyInfo != null)
                propertyInfo.SetValue(component, collection, null);
        }



        /// <summary>
        /// The number of filters picks the result type. More than one filter gives a
        /// StiMultiCondition that keeps the whole filter list, exactly one gives a StiCondition
        /// that takes that filter's fields, and zero gives null. The Filters entry is itself an
        /// encoded JSON string, so it is decoded the same way as the outer conditions value.
        /// </summary>
        public static StiBaseCondition CreateHighlightCondition(Hashtable conditionObject)
        {
            var filters = JSON.Decode(StiEncodingHelper.DecodeString((string)conditionObject["Filters"])) as ArrayList;
            if (filters.Count > 1)
            {
                var condition = new StiMultiCondition();
                SetFilterDataProperty(condition, filters);
                // FilterMode is optional, and when it is absent the condition keeps its default
                // mode.
                if (conditionObject["FilterMode"] != null) SetFilterModeProperty(condition, (string)conditionObject["FilterMode"]);

                // These appearance and behaviour fields are identical in both branches. The keys
                // must be present with the right types, because the direct casts of Enabled and
                // the other bool keys throw on null or on a value of another type.
                condition.TextColor = StrToColor((string)conditionObject["TextColor"]);
                condition.BackColor = StrToColor((string)conditionObject["BackColor"]);
                condition.Font = StrToFont((string)conditionObject["Font"]);
                condition.Enabled = (bool)conditionObject["Enabled"];
                condition.CanAssignExpression = (bool)conditionObject["CanAssignExpression"];
                condition.AssignExpression = StiEncodingHelper.DecodeString((string)conditionObject["AssignExpression"]);
                condition.BorderSides = StrBordersToConditionBorderSidesObject((string)conditionObject["BorderSides"]);
                condition.Permissions = StrPermissionsToConditionPermissionsObject((string)conditionObject["Permissions"]);
                condition.Style = (string)conditionObject["Style"];
                condition.BreakIfTrue = (bool)conditionObject["BreakIfTrue"];

                return condition;
            }
            else if (filters.Count == 1)
            {
                var condition = new StiCondition();
                // The single filter is converted once, and its fields are copied one by one
                // because StiCondition holds them directly rather than as a filter list.
                var filter = FilterFromObject((Hashtable)filters[0]);

                condition.Item = filter.Item;
                condition.DataType = filter.DataType;
                condition.Column = filter.Column;
                condition.Condition = filter.Condition;
                condition.Value1 = filter.Value1;
                condition.Value2 = filter.Value2;
                condition.Expression = filter.Expression;
                condition.BreakIfTrue = (bool)conditionObject["BreakIfTrue"];

                condition.TextColor = StrToColor((string)conditionObject["TextColor"]);
                condition.BackColor = StrToColor((string)conditionObject["BackColor"]);
                condition.Font = StrToFont((string)conditionObject["Font"]);
                condition.Enabled = (bool)conditionObject["Enabled"];
                condition.CanAssignExpression = (bool)conditionObject["CanAssignExpression"];
                condition.AssignExpression = StiEncodingHelper.DecodeString((string)conditionObject["AssignExpression"]);
                condition.BorderSides = StrBordersToConditionBorderSidesObject((string)conditionObject["BorderSides"]);
                condition.Permissions = StrPermissionsToConditionPermissionsObject((string)conditionObject["Permissions"]);
                condition.Style = (string)conditionObject["Style"];
                return condition;
            }

            // Returning null here is what lets SetConditionsProperty drop highlight entries that
            // have no filters.
            return null;
        }



        /// <summary>
        /// Arguments follow the constructor's parameter order. Enum fields are parsed by member
        /// name, so an unknown name makes Enum.Parse throw ArgumentException. Numeric limits are
        /// parsed with StrToDouble and then narrowed to float.
        /// </summary>
        public static StiBaseCondition CreateDataBarCondition(Hashtable conditionObject)
        {
            var condition = new StiDataBarCondition(
                (string)conditionObject["Column"],
                (Components.StiBrushType)Enum.Parse(typeof(Components.StiBrushType), (string)conditionObject["BrushType"]),
                StrToColor((string)conditionObject["PositiveColor"]),
                StrToColor((string)conditionObject["NegativeColor"]),
                (bool)conditionObject["ShowBorder"],
                StrToColor((string)conditionObject["PositiveBorderColor"]),
                StrToColor((string)conditionObject["NegativeBorderColor"]),
                (StiDataBarDirection)Enum.Parse(typeof(StiDataBarDirection), (string)conditionObject["Direction"]),
                (StiMinimumType)Enum.Parse(typeof(StiMinimumType), (string)conditionObject["MinimumType"]),
                (float)StrToDouble((string)conditionObject["MinimumValue"]),
                (StiMaximumType)Enum.Parse(typeof(StiMaximumType), (string)conditionObject["MaximumType"]),
                (float)StrToDouble((string)conditionObject["MaximumValue"]));

            return condition;
        }



        /// <summary>
        /// Works the same way as the data-bar factory, but passes three colors and minimum, mid and
        /// maximum type/value pairs in the constructor's order.
        /// </summary>
        public static StiBaseCondition CreateColorScaleCondition(Hashtable conditionObject)
        {
            var condition = new StiColorScaleCondition(
                (string)conditionObject["Column"],
                (StiColorScaleType)Enum.Parse(typeof(StiColorScaleType), (string)conditionObject["ScaleType"]),
                StrToColor((string)conditionObject["MinimumColor"]),
                StrToColor((string)conditionObject["MidColor"]),
                StrToColor((string)conditionObject["MaximumColor"]),
                (StiMinimumType)Enum.Parse(typeof(StiMinimumType), (string)conditionObject["MinimumType"]),
                (float)StrToDouble((string)conditionObject["MinimumValue"]),
                (StiMidType)Enum.Parse(typeof(StiMidType), (string)conditionObject["MidType"]),
                (float)StrToDouble((string)conditionObject["MidValue"]),
                (StiMaximumType)Enum.Parse(typeof(StiMaximumType), (string)conditionObject["MaximumType"]),
                (float)StrToDouble((string)conditionObject["MaximumValue"]));

            return condition;
        }



        /// <summary>
        /// All five icon slots are always passed, and each raw entry is converted by
        /// GetIconSetItemFromObject.
        /// </summary>
        public static StiBaseCondition CreateIconSetCondition(Hashtable conditionObject)
        {
            var condition = new StiIconSetCondition(
                (string)conditionObject["Column"],
                (StiIconSet)Enum.Parse(typeof(StiIconSet), (string)conditionObject["IconSet"]),
                (ContentAlignment)Enum.Parse(typeof(ContentAlignment), (string)conditionObject["ContentAlignment"]),
                GetIconSetItemFromObject(conditionObject["IconSetItem1"]),
                GetIconSetItemFromObject(conditionObject["IconSetItem2"]),
                GetIconSetItemFromObject(conditionObject["IconSetItem3"]),
                GetIconSetItemFromObject(conditionObject["IconSetItem4"]),
                GetIconSetItemFromObject(conditionObject["IconSetItem5"]));
            return condition;
        }


        /// <summary>
        /// Changes the component's existing Interaction object in place rather than replacing it.
        /// Band-only fields are set first, and only when the interaction is a StiBandInteraction.
        /// The common drill-down, sorting, bookmark, tag, tooltip and hyperlink fields follow for
        /// every interaction. Keys are lowerCamelCase, and the text expressions among them are
        /// encoded.
        /// </summary>
        public static void SetInteractionProperty(object component, object propertyValue)
        {
            Hashtable jsObject = (Hashtable)propertyValue;
            StiInteraction interaction = ((StiComponent)component).Interaction;

            if (interaction is StiBandInteraction)
            {
                ((StiBandInteraction)interaction).CollapsingEnabled = (bool)jsObject["collapsingEnabled"];
                ((StiBandInteraction)interaction).CollapseGroupFooter = (bool)jsObject["collapseGroupFooter"];
                ((StiBandInteraction)interaction).Collapsed.Value = StiEncodingHelper.DecodeString((string)jsObject["collapsedValue"]);
                ((StiBandInteraction)interaction).SelectionEnabled = (bool)jsObject["selectionEnabled"];
            }

            interaction.DrillDownEnabled = (bool)jsObject["drillDownEnabled"];
            interaction.DrillDownReport = (string)jsObject["drillDownReport"];
            interaction.DrillDownMode = (StiDrillDownMode)Enum.Parse(typeof(StiDrillDownMode), (string)jsObject["drillDownMode"]);
            // The drill-down page is looked up by name in the owning report's Pages collection.
            interaction.DrillDownPage = ((StiComponent)component).Report.Pages[(string)jsObject["drillDownPage"]];
            interaction.DrillDownParameter1.Name = (string)jsObject["drillDownParameter1Name"];
            interaction.DrillDownParameter1.Expression.Value = StiEncodingHelper.DecodeString((string)jsObject["drillDownParameter1Expression"]);
            interaction.DrillDownParameter2.Name = (string)jsObject["drillDownParameter2Name"];
            interaction.DrillDownParameter2.Expression.Value = StiEncodingHelper.DecodeString((string)jsObject["drillDownParameter2Expression"]);
            interaction.DrillDownParameter3.Name = (string)jsObject["drillDownParameter3Name"];
            interaction.DrillDownParameter3.Expression.Value = StiEncodingHelper.DecodeString((string)jsObject["drillDownParameter3Expression"]);
            interaction.DrillDownParameter4.Name = (string)jsObject["drillDownParameter4Name"];
            interaction.DrillDownParameter4.Expression.Value = StiEncodingHelper.DecodeString((string)jsObject["drillDownParameter4Expression"]);
            interaction.DrillDownParameter5.Name = (string)jsObject["drillDownParameter5Name"];
            interaction.DrillDownParameter5.Expression.Value = StiEncodingHelper.DecodeString((string)jsObject["drillDownParameter5Expression"]);
            interaction.SortingEnabled = (bool)jsObject["sortingEnabled"];
            // A missing, null or empty sortingColumn is stored as string.Empty rather than null.
            interaction.SortingColumn = string.IsNullOrEmpty(jsObject["sortingColumn"] as string) ? string.Empty : (string)jsObject["sortingColumn"];
            interaction.Bookmark.Value = StiEncodingHelper.DecodeString((string)jsObject["bookmark"]);
            interaction.Tag.Value = StiEncodingHelper.DecodeString((string)jsObject["tag"]);
            interaction.ToolTip.Value = StiEncodingHelper.DecodeString((string)jsObject["toolTip"]);

            // The hyperlink kind is stored as a prefix on the value: "#" for a bookmark, "##" for
            // a tag, and none for an external document. For example, bookmark "Total" becomes
            // "#Total". Any other hyperlinkType leaves Hyperlink unchanged.
            string typeLink = (string)jsObject["hyperlinkType"];

            if (typeLink == "HyperlinkUsingInteractionBookmark")
                interaction.Hyperlink.Value = "#" + StiEncodingHelper.DecodeString((string)jsObject["hyperlink"]);

            else if (typeLink == "HyperlinkUsingInteractionTag")
                interaction.Hyperlink.Value = "##" + StiEncodingHelper.DecodeString((string)jsObject["hyperlink"]);

            else if (typeLink == "HyperlinkExternalDocuments")
                interaction.Hyperlink.Value = StiEncodingHelper.DecodeString((string)jsObject["hyperlink"]);
        }
        #endregion



        #region SetStyleMethods
        /// <summary>
        /// Packs the component name and the chosen style type and name into the parameter keys read
        /// by StiChartHelper.SetChartStyle. The empty Hashtable is passed as that helper's result
        /// argument and is not read here. The gauge and map setters below follow the same pattern.
        /// </summary>
        public static void SetChartStyleProperty(object component, object propertyValue)
        {
            var paramObj = new Hashtable();
            paramObj["componentName"] = ((StiComponent)component).Name;
            paramObj["styleType"] = ((Hashtable)propertyValue)["type"];
            paramObj["styleName"] = ((Hashtable)propertyValue)["name"];
            StiChartHelper.SetChartStyle(((StiComponent)component).Report, paramObj, new Hashtable());
        }

        public static void SetGaugeStyleProperty(object component, object propertyValue)
        {
            var paramObj = new Hashtable();
            paramObj["componentName"] = ((StiComponent)component).Name;
            paramObj["styleType"] = ((Hashtable)propertyValue)["type"];
            paramObj["styleName"] = ((Hashtable)propertyValue)["name"];
            StiGaugeHelper.SetGaugeStyle(((StiComponent)component).Report, paramObj, new Hashtable());
        }

        public static void SetMapStyleProperty(object component, object propertyValue)
        {
            var paramObj = new Hashtable();
            paramObj["componentName"] = ((StiComponent)component).Name;
            paramObj["styleType"] = ((Hashtable)propertyValue)["type"];
            paramObj["styleName"] = ((Hashtable)propertyValue)["name"];
            StiMapHelper.SetMapStyle(((StiComponent)component).Report, paramObj, new Hashtable());
        }

        /// <summary>
        /// A crossTabStyleIndex entry selects a style by index and clears the style name. Without
        /// that entry, the index is reset to -1 and the named style is assigned. Each branch sets
        /// both properties so that only one of them carries a value.
        /// </summary>
        public static void SetCrossTabStyleProperty(object component, object propertyValue)
        {
            Hashtable propsValue = (Hashtable)propertyValue;
            StiCrossTab crossTab = (StiCrossTab)component;

            if (propsValue["crossTabStyleIndex"] != null)
            {
                crossTab.CrossTabStyle = string.Empty;
                crossTab.CrossTabStyleIndex = Convert.ToInt32(propsValue["crossTabStyleIndex"]);
            }
            else
            {
                crossTab.CrossTabStyleIndex = -1;
                crossTab.CrossTabStyle = (string)propsValue["crossTabStyle"];
                crossTab.UpdateStyles();
            }
            // Runs after either branch, so the cross-tab's styles are refreshed whichever way the
            // style was chosen.
            crossTab.UpdateStyles();
        }
        #endregion



        /// <summary>
        /// Clears the existing parameters first, so an empty list leaves the subreport with none.
        /// Each Hashtable supplies a name and an encoded expression. A component that is not a
        /// StiSubReport becomes null through the as cast and throws at Parameters.
        /// </summary>
        public static void SetSubReportParametersProperty(object component, object propertyValue)
        {
            var component2 = component as StiSubReport;
            var parameters = propertyValue as ArrayList;

            component2.Parameters.Clear();

            foreach (Hashtable obj in parameters)
            {
                component2.Parameters.Add(new StiParameter()
                {
                    Name = obj["name"] as string,
                    Expression = StiEncodingHelper.DecodeString(obj["expression"] as string)
                });
            }
        }

        /// <summary>
        /// Rebuilds the Anchor flags by substring search, in the same way as shift mode but with no
        /// All shortcut. For example, "Top, Left" gives Top + Left, and an empty string gives 0.
        /// </summary>
        public static void SetAnchorProperty(object component, object propValue)
        {
            StiComponent baseComp = (StiComponent)component;

            string strModes = propValue as string;

            int modes = 0;

            if (strModes.IndexOf("Top") >= 0) modes += (int)StiAnchorMode.Top;
            if (strModes.IndexOf("Bottom") >= 0) modes += (int)StiAnchorMode.Bottom;
            if (strModes.IndexOf("Left") >= 0) modes += (int)StiAnchorMode.Left;
            if (strModes.IndexOf("Right") >= 0) modes += (int)StiAnchorMode.Right;

            baseComp.Anchor = (StiAnchorMode)modes;
        }

        /// <summary>
        /// Expects a data URL and decodes only the text after "base64,", which is why 7 (the
        /// marker's length) is added to its index. A null or empty value resets the image instead.
        /// If the marker is missing, IndexOf returns -1 and decoding starts at index 6.
        /// </summary>
        public static void SetImageProperty(StiComponent component, string propValue)
        {
            if (string.IsNullOrEmpty(propValue))
            {
                ((StiImage)component).ResetImage();
                return;
            }

            ((StiImage)component).PutImage(Convert.FromBase64String(propValue.Substring(propValue.IndexOf("base64,") + 7)));
        }

        /// <summary>
        /// Uses the same data-URL handling as SetImageProperty, but applies it to the page
        /// watermark's image.
        /// </summary>
        public static void SetWatermarkImageProperty(StiPage page, string propValue)
        {
            if (string.IsNullOrEmpty(propValue))
            {
                page.Watermark.ResetImage();
                return;
            }

            page.Watermark.PutImage(Convert.FromBase64String(propValue.Substring(propValue.IndexOf("base64,") + 7)));
        }

        /// <summary>
        /// Serializes the design-time form of the report to a JSON string. Zoom is reset to 1 only
        /// after the string has been produced, so the reset does not change the returned content.
        /// </summary>
        public static string WriteReportInObject(StiReport report)
        {
            var reportHelper = new StiDesignReportHelper(report);

            var paramObj = reportHelper.GetReportToObject();

            string reportContent = JSON.Encode(paramObj);

            report.Info.Zoom = 1;

            return reportContent;
        }

        /// <summary>
        /// Same as the overload above, except that attachedItems is inserted under the "dictionary"
        /// section. This happens only when both the items and that section exist.
        /// </summary>
        public static string WriteReportInObject(StiReport report, Hashtable attachedItems)
        {
            var reportHelper = new StiDesignReportHelper(report);

            var paramObj = reportHelper.GetReportToObject();

            if (attachedItems != null && paramObj["dictionary"] != null)
            {
                ((Hashtable)paramObj["dictionary"])["attachedItems"] = attachedItems;
            }

            string reportContent = JSON.Encode(paramObj);

            report.Info.Zoom = 1;

            return reportContent;
        }

        /// <summary>
        /// Builds a component from its type name, places it on the named page, sizes it, and writes
        /// everything needed to draw it into callbackResult. componentRect is "x!y!width!height" in
        /// report units. zoom is used only for the SVG output and the table cells.
        /// </summary>
        public static void CreateComponent(
            StiReport report,
            Hashtable param,
            Hashtable callbackResult)
        {
            // Set before the type is checked, so even an unrecognized type leaves the report
            // flagged as modified.
            report.IsModified = true;

            string pageName = (string)param["pageName"];
            string typeComp = (string)param["typeComponent"];
            string[] componentRect = ((string)param["componentRect"]).Split('!');

            double zoom = StrToDouble((string)param["zoom"]);

            StiComponent component = null;
            switch (typeComp)
            {
                case "StiText":
                    component = new StiText();
                    break;

                case "StiTextInCells":
                    component = new StiTextInCells();
                    break;

                case "StiRichText":
                    component = new StiRichText();
                    break;

                case "StiImage":
                    component = new StiImage();
                    break;

                case "StiBarCode":
                    component = new StiBarCode();
                    break;

                case "StiShape":
                    component = new StiShape();
                    break;

                case "StiPanel":
                    component = new StiPanel();
                    break;

                case "StiClone":
                    component = new StiClone();
                    break;

                case "StiCheckBox":
                    component = new StiCheckBox();
                    break;

                case "StiSubReport":
                    component = new StiSubReport();
                    break;

                case "StiZipCode":
                    component = new StiZipCode();
                    break;

                case "StiChart":
                    component = new StiChart();
                    break;

                case "StiTableCell":
                    component = new StiTableCell();
                    break;

                case "StiTableCellImage":
                    component = new StiTableCellImage();
                    break;

                case "StiTableCellCheckBox":
                    component = new StiTableCellCheckBox();
                    break;

                case "StiTableCellRichText":
                    component = new StiTableCellRichText();
                    break;

                case "StiRectanglePrimitive":
                    component = new StiRectanglePrimitive();
                    break;

                case "StiRoundedRectanglePrimitive":
                    component = new StiRoundedRectanglePrimitive();
                    break;

                case "StiHorizontalLinePrimitive":
                    component = new StiHorizontalLinePrimitive();
                    break;

                case "StiVerticalLinePrimitive":
                    component = new StiVerticalLinePrimitive();
                    break;

                case "StiReportTitleBand":
                    component = new StiReportTitleBand();
                    break;

                case "StiReportSummaryBand":
                    component = new StiReportSummaryBand();
                    break;

                case "StiPageHeaderBand":
                    component = new StiPageHeaderBand();
                    break;

                case "StiPageFooterBand":
                    component = new StiPageFooterBand();
                    break;

                case "StiGroupHeaderBand":
                    component = new StiGroupHeaderBand();
                    break;

                case "StiGroupFooterBand":
                    component = new StiGroupFooterBand();
                    break;

                case "StiHeaderBand":
                    component = new StiHeaderBand();
                    break;

                case "StiFooterBand":
                    component = new StiFooterBand();
                    break;

                case "StiColumnHeaderBand":
                    component = new StiColumnHeaderBand();
                    break;

                case "StiColumnFooterBand":
                    component = new StiColumnFooterBand();
                    break;

                case "StiDataBand":
                    component = new StiDataBand();
                    break;

                case "StiTable":
                    component = new StiTable();
                    // Optional row and column counts size the new table. Without them the table
                    // keeps its default grid.
                    if (param["additionalParams"] != null)
                    {
                        var addParams = (Hashtable)param["additionalParams"];
                        ((component as StiTable)).RowCount = Convert.ToInt32(addParams["rowCount"]);
                        ((component as StiTable)).ColumnCount = Convert.ToInt32(addParams["columnCount"]);
                    }

                    break;

                case "StiHierarchicalBand":
                    component = new StiHierarchicalBand();
                    break;

                case "StiChildBand":
                    component = new StiChildBand();
                    break;

                case "StiEmptyBand":
                    component = new StiEmptyBand();
                    break;

                case "StiOverlayBand":
                    component = new StiOverlayBand();
                    break;

                case "StiCrossTab":
                    component = new StiCrossTab();
                    break;

                case "StiCrossGroupHeaderBand":
                    component = new StiCrossGroupHeaderBand();
                    break;

                case "StiCrossGroupFooterBand":
                    component = new StiCrossGroupFooterBand();
                    break;

                case "StiCrossHeaderBand":
                    component = new StiCrossHeaderBand();
                    break;

                case "StiCrossFooterBand":
                    component = new StiCrossFooterBand();
                    break;

                case "StiCrossDataBand":
                    component = new StiCrossDataBand();
                    break;
            }

            // Prefixed type strings match no case in the switch and are built here instead.
            // typeComp is then replaced with the concrete class name so the result reports the
            // real type.
            if (typeComp.StartsWith("Infographic;"))
            {
                component = CreateInfographicComponent(typeComp);
                if (component != null)
                {
                    typeComp = component.GetType().Name;
                }
            }

            else if (typeComp.StartsWith("StiShape;"))
            {
                component = CreateShapeComponent(typeComp);
                if (component != null)
                {
                    typeComp = component.GetType().Name;
                }
            }

            // Unknown types stop here, and callbackResult is left unfilled.
            if (component == null) return;

            var page = report.Pages[pageName];

            AddComponentToPage(component, page);

            double width = StrToDouble(componentRect[2]);
            double height = StrToDouble(componentRect[3]);

            // If both sizes are under 10 hundredths of an inch, for example a click with no drag
            // that gives 0 and 0, the component's default size is used instead. It is converted
            // back into report units. A thin but long request, such as width 0.05 in and height 2
            // in, keeps its size.
            if (report.Unit.ConvertToHInches(width) < 10 &&
                report.Unit.ConvertToHInches(height) < 10)
            {
                width = report.Unit.ConvertFromHInches(component.DefaultClientRectangle.Size.Width);
                height = report.Unit.ConvertFromHInches(component.DefaultClientRectangle.Size.Height);
            }

            // The position always comes from the request. Only the size can fall back to the
            // default.
            var clientRect = new RectangleD(
                new PointD(StrToDouble(componentRect[0]), StrToDouble(componentRect[1])),
                new SizeD(width, height));

            SetComponentRect(component, clientRect, true);

            // Cross-line primitives also need their point objects on the page. A subreport gets
            // its own page, and that step is given callbackResult.
            if (component is StiCrossLinePrimitive) AddPrimitivePoints(component, page);
            if (component is StiSubReport) AddSubReportPage(component as StiSubReport, callbackResult);

            // Re-applies the property set carried as lastStyleProperties, once the component has
            // been placed and sized.
            if (param["lastStyleProperties"] != null)
                SetAllProperties(component, param["lastStyleProperties"] as ArrayList);

            // These values are read from the component after it has been added and sized, so they
            // reflect its final name, rectangle, parent and index.
            callbackResult["name"] = component.Name;
            callbackResult["typeComponent"] = typeComp;
            callbackResult["componentRect"] = GetComponentRect(component);
            callbackResult["parentName"] = GetParentName(component);
            callbackResult["parentIndex"] = GetParentIndex(component).ToString();
            callbackResult["componentIndex"] = GetComponentIndex(component).ToString();
            callbackResult["childs"] = GetAllChildComponents(component);
            callbackResult["svgContent"] = GetSvgContent(component, zoom);
            callbackResult["pageName"] = page.Name;
            callbackResult["properties"] = GetAllProperties(component);
            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
            callbackResult["largeHeightAutoFactor"] = page.LargeHeightAutoFactor.ToString();

            // Only tables also return their cells, rendered at the same zoom.
            if (component is StiTable)
            {
                callbackResult["tableCells"] = GetTableCells(component as StiTable, zoom);
            }
        }

        /// <summary>
        /// Removes each named component from its parent's collection, and names that do not resolve
        /// to a component are skipped. Cross-line primitives drop their points first, and every
        /// removal re-checks the primitive points on that component's page. page ends up holding
        /// the page of the last component removed. If nothing was removed, the method returns
        /// without filling callbackResult.
        /// </summary>
        public static void RemoveComponent(
            StiReport report,
            Hashtable param,
            Hashtable callbackResult)
        {
            var componentsNames = (ArrayList)param["components"];
            report.IsModified = true;

            StiPage page = null;
            for (int index = 0; index < componentsNames.Count; index++)
            {
                StiComponent component = report.GetComponentByName((string)componentsNames[index]);
                if (component != null)
                {
                    if (component is StiCrossLinePrimitive)
                        RemovePrimitivePoints(component);

                    component.Parent.Components.Remove(component);
                    page = component.Page;

                    // Runs after every removal rather than once at the end.
                    CheckAllPrimitivePoints(page);
                }
            }

            if (page == null) return;

            // The rebuild data, page name and LargeHeightAutoFactor are reported for the page
            // tracked in page.
            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
            callbackResult["pageName"] = page.Name;
            callbackResult["largeHeightAutoFactor"] = page.LargeHeightAutoFactor.ToString();
        }
    }
}
