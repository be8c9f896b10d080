/*
 * Editing commands for a web report designer, each applied to a live StiReport from a Hashtable of
 * request values. Each command fills a callbackResult Hashtable that goes back to the client. The
 * property setters turn JSON-shaped hashtables into interaction, chart, gauge, map, cross-tab and
 * sub-report settings. The component and page commands set report.IsModified, change the report
 * tree, then return names, rectangles, SVG markup and page rebuild data. The clipboard and undo
 * commands keep serialized groups or cloned reports in a cache through StiMvcMobileDesigner, keyed
 * by ids taken from the parameters. CloneReport feeds both preview rendering and undo snapshots,
 * so neither works on the report being edited.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Web;
using System.Drawing.Text;
using System.Drawing.Printing;

using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.MvcMobile;

namespace Stimulsoft.Report.MvcMobile
{
    internal partial class StiReportEdit
    {
        #region Methods
        /// <summary>
        /// Enum names come in as strings, so Enum.Parse throws on any name not defined in
        /// StiIconSet or ContentAlignment. The five item slots are each passed through
        /// GetIconSetItemFromObject, in order one to five.
        /// </summary>
        public static StiBaseCondition CreateIconSetCondition(Hashtable conditionObject)
        {
            return new StiIconSetCondition(
                (string)conditionObject["Column"],
                (StiIconSet)Enum.Parse(typeof(StiIconSet), (string)conditionObject["IconSet"]),
                (ContentAlignment)Enum.Parse(typeof(ContentAlignment), (string)conditionObject["ContentAlignment"]),
                GetIconSetItemFromObject(conditionObject["IconSetItem1"]),
                GetIconSetItemFromObject(conditionObject["IconSetItem2"]),
                GetIconSetItemFromObject(conditionObject["IconSetItem3"]),
                GetIconSetItemFromObject(conditionObject["IconSetItem4"]),
                GetIconSetItemFromObject(conditionObject["IconSetItem5"])
            );
        }

        /// <summary>
        /// The value must be a Hashtable holding every key read below. Each (bool) cast unboxes
        /// directly, so a missing key throws instead of defaulting to false. Band-only settings are
        /// written first and only when the interaction is a StiBandInteraction; the drill-down,
        /// sorting and text settings then apply to every interaction type.
        /// </summary>
        public static void SetInteractionProperty(object component, object propertyValue)
        {
            Hashtable json = (Hashtable)propertyValue;
            StiInteraction interaction = ((StiComponent)component).Interaction;

            if (interaction is StiBandInteraction)
            {
                ((StiBandInteraction)interaction).CollapsingEnabled = (bool)json["collapsingEnabled"];
                ((StiBandInteraction)interaction).CollapseGroupFooter = (bool)json["collapseGroupFooter"];
                ((StiBandInteraction)interaction).Collapsed.Value = StiEncodingHelper.DecodeString((string)json["collapsedValue"]);
                ((StiBandInteraction)interaction).SelectionEnabled = (bool)json["selectionEnabled"];
            }

            interaction.DrillDownEnabled = (bool)json["drillDownEnabled"];
            interaction.DrillDownReport = (string)json["drillDownReport"];
            interaction.DrillDownMode = (StiDrillDownMode)Enum.Parse(typeof(StiDrillDownMode), (string)json["drillDownMode"]);
            // The drill-down page is looked up by name in the pages of the component's own report.
            interaction.DrillDownPage = ((StiComponent)component).Report.Pages[(string)json["drillDownPage"]];
            interaction.DrillDownParameter1.Name = (string)json["drillDownParameter1Name"];
            // Expression and text values arrive encoded and are decoded with StiEncodingHelper
            // before being stored.
            interaction.DrillDownParameter1.Expression.Value = StiEncodingHelper.DecodeString((string)json["drillDownParameter1Expression"]);
            interaction.DrillDownParameter2.Name = (string)json["drillDownParameter2Name"];
            interaction.DrillDownParameter2.Expression.Value = StiEncodingHelper.DecodeString((string)json["drillDownParameter2Expression"]);
            interaction.DrillDownParameter3.Name = (string)json["drillDownParameter3Name"];
            interaction.DrillDownParameter3.Expression.Value = StiEncodingHelper.DecodeString((string)json["drillDownParameter3Expression"]);
            interaction.DrillDownParameter4.Name = (string)json["drillDownParameter4Name"];
            interaction.DrillDownParameter4.Expression.Value = StiEncodingHelper.DecodeString((string)json["drillDownParameter4Expression"]);
            interaction.DrillDownParameter5.Name = (string)json["drillDownParameter5Name"];
            interaction.DrillDownParameter5.Expression.Value = StiEncodingHelper.DecodeString((string)json["drillDownParameter5Expression"]);

            interaction.SortingEnabled = (bool)json["sortingEnabled"];
            // A missing, empty or non-string value becomes string.Empty, because "as string"
            // yields null for non-strings. Only a non-empty string is cast and kept.
            interaction.SortingColumn = string.IsNullOrEmpty(json["sortingColumn"] as string) ? string.Empty : (string)json["sortingColumn"];

            interaction.Bookmark.Value = StiEncodingHelper.DecodeString((string)json["bookmark"]);
            interaction.Tag.Value = StiEncodingHelper.DecodeString((string)json["tag"]);
            interaction.ToolTip.Value = StiEncodingHelper.DecodeString((string)json["toolTip"]);

            // The hyperlink kind is stored as a prefix on the decoded text. Bookmark "Sales"
            // becomes "#Sales", tag "Sales" becomes "##Sales", and an external link is kept as
            // decoded. Any other hyperlinkType leaves Hyperlink unchanged.
            switch ((string)json["hyperlinkType"])
            {
                case "HyperlinkUsingInteractionBookmark":
                    {
                        interaction.Hyperlink.Value = "#" + StiEncodingHelper.DecodeString((string)json["hyperlink"]);
                    }
                    break;

                case "HyperlinkUsingInteractionTag":
                    {
                        interaction.Hyperlink.Value = "##" + StiEncodingHelper.DecodeString((string)json["hyperlink"]);
                    }
                    break;

                case "HyperlinkExternalDocuments":
                    {
                        interaction.Hyperlink.Value = StiEncodingHelper.DecodeString((string)json["hyperlink"]);
                    }
                    break;
            }
        }

        /// <summary>
        /// The client's {type, name} pair is repackaged into the componentName, styleType and
        /// styleName keys that StiChartHelper.SetChartStyle reads. The helper finds the chart by
        /// name in the report. The empty Hashtable passed as its result is not read afterwards.
        /// </summary>
        public static void SetChartStyleProperty(object component, object propertyValue)
        {
            var data = new Hashtable();
            data["componentName"] = ((StiBase)component).Name;
            data["styleType"] = ((Hashtable)propertyValue)["type"];
            data["styleName"] = ((Hashtable)propertyValue)["name"];

            StiChartHelper.SetChartStyle(((StiComponent)component).Report, data, new Hashtable());
        }

        /// <summary>
        /// Same repackaging as the chart style setter, passed to StiGaugeHelper with the gauge's
        /// name.
        /// </summary>
        public static void SetGaugeStyleProperty(object component, object propertyValue)
        {
            var data = new Hashtable();
            data["componentName"] = ((StiBase)component).Name;
            data["styleType"] = ((Hashtable)propertyValue)["type"];
            data["styleName"] = ((Hashtable)propertyValue)["name"];

            StiGaugeHelper.SetGaugeStyle(((StiComponent)component).Report, data, new Hashtable());
        }

        /// <summary>
        /// Same repackaging as the chart style setter, passed to StiMapHelper with the map's name.
        /// </summary>
        public static void SetMapStyleProperty(object component, object propertyValue)
        {
            var data = new Hashtable();
            data["componentName"] = ((StiBase)component).Name;
            data["styleType"] = ((Hashtable)propertyValue)["type"];
            data["styleName"] = ((Hashtable)propertyValue)["name"];

            StiMapHelper.SetMapStyle(((StiComponent)component).Report, data, new Hashtable());
        }

        /// <summary>
        /// A cross-tab uses either a built-in style by index or a named style, never both. Each
        /// branch clears the other setting: an empty name for the index case, -1 for the named
        /// case. UpdateStyles runs after either branch.
        /// </summary>
        public static void SetCrossTabStyleProperty(object component, object propertyValue)
        {
            Hashtable json = (Hashtable)propertyValue;
            var crossTab = (StiCrossTab)component;
            // The presence of crossTabStyleIndex, not its value, picks the branch. Convert.ToInt32
            // accepts the index as a number or as a numeric string.
            if (json["crossTabStyleIndex"] != null)
            {
                crossTab.CrossTabStyle = string.Empty;
                crossTab.CrossTabStyleIndex = Convert.ToInt32(json["crossTabStyleIndex"]);
            }
            else
            {
                crossTab.CrossTabStyleIndex = -1;
                crossTab.CrossTabStyle = (string)json["crossTabStyle"];
                crossTab.UpdateStyles();
            }

            crossTab.UpdateStyles();
        }

        /// <summary>
        /// The existing parameters are cleared and rebuilt in list order, so an empty list leaves
        /// the sub-report with none. Each expression is decoded with StiEncodingHelper, the same
        /// way as the interaction texts.
        /// </summary>
        public static void SetSubReportParametersProperty(object component, object propertyValue)
        {
            var subReport = component as StiSubReport;
            var jsonParameters = propertyValue as ArrayList;
            subReport.Parameters.Clear();

            foreach (Hashtable parameter in jsonParameters)
            {
                subReport.Parameters.Add(new StiParameter()
                {
                    Name = parameter["name"] as string,
                    Expression = StiEncodingHelper.DecodeString(parameter["expression"] as string)
                });
            }
        }

        /// <summary>
        /// Serializes the whole report, as built by StiDesignReportHelper, into one JSON string for
        /// the client.
        /// </summary>
        public static string WriteReportInObject(StiReport report)
        {
            var helper = new StiDesignReportHelper(report);
            return JSON.Encode(helper.GetReportToObject());
        }

        /// <summary>
        /// Same output as the single-argument overload, except that attachedItems is placed under
        /// the dictionary section. This happens only when both attachedItems and that section
        /// exist.
        /// </summary>
        public static string WriteReportInObject(StiReport report, Hashtable attachedItems)
        {
            var helper = new StiDesignReportHelper(report);

            var jsonObject = helper.GetReportToObject();
            if (attachedItems != null && jsonObject["dictionary"] != null)
            {
                ((Hashtable)jsonObject["dictionary"])["attachedItems"] = attachedItems;
            }

            return JSON.Encode(jsonObject);
        }

        /// <summary>
        /// Builds one component from the request and places it on the named page. componentRect is
        /// "x!y!width!height" in report units, for example "10!20!0!0". An unrecognized type name
        /// leaves callbackResult empty, although IsModified has already been set.
        /// </summary>
        public static void CreateComponent(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;

            string pageName = (string)param["pageName"];
            string typeComponent = (string)param["typeComponent"];
            // Splitting on '!' yields four strings: indexes 0 and 1 are the position, 2 and 3 the
            // size.
            string[] componentRect = ((string)param["componentRect"]).Split(new char[] { '!' });
            var zoom = StrToDouble((string)param["zoom"]);

            StiComponent component = null;
            switch (typeComponent)
            {
                case "StiText": component = new StiText(); break;
                case "StiTextInCells": component = new StiTextInCells(); break;
                case "StiRichText": component = new StiRichText(); break;
                case "StiImage": component = new StiImage(); break;
                case "StiBarCode": component = new StiBarCode(); break;
                case "StiShape": component = new StiShape(); break;
                case "StiPanel": component = new StiPanel(); break;
                case "StiClone": component = new StiClone(); break;
                case "StiCheckBox": component = new StiCheckBox(); break;
                case "StiSubReport": component = new StiSubReport(); break;
                case "StiZipCode": component = new StiZipCode(); break;
                case "StiChart": component = new StiChart(); break;
                case "StiHorizontalLinePrimitive": component = new StiHorizontalLinePrimitive(); break;
                case "StiVerticalLinePrimitive": component = new StiVerticalLinePrimitive(); break;

                case "StiTableCell": component = new StiTableCell(); break;
                case "StiTableCellImage": component = new StiTableCellImage(); break;
                case "StiTableCellCheckBox": component = new StiTableCellCheckBox(); break;
                case "StiTableCellRichText": component = new StiTableCellRichText(); break;

                case "StiReportTitleBand": component = new StiReportTitleBand(); break;
                case "StiReportSummaryBand": component = new StiReportSummaryBand(); break;
                case "StiPageHeaderBand": component = new StiPageHeaderBand(); break;
                case "StiPageFooterBand": component = new StiPageFooterBand(); break;
                case "StiGroupHeaderBand": component = new StiGroupHeaderBand(); break;
                case "StiGroupFooterBand": component = new StiGroupFooterBand(); break;
                case "StiHeaderBand": component = new StiHeaderBand(); break;
                case "StiFooterBand": component = new StiFooterBand(); break;
                case "StiColumnHeaderBand": component = new StiColumnHeaderBand(); break;
                case "StiColumnFooterBand": component = new StiColumnFooterBand(); break;
                case "StiDataBand": component = new StiDataBand(); break;
                // A table takes its row and column counts from additionalParams only when that
                // object is sent; otherwise StiTable's own defaults remain.
                case "StiTable": {
                    component = new StiTable();

                    if (param["additionalParams"] != null)
                    {
                        var additionalParams = (Hashtable)param["additionalParams"];
                        (component as StiTable).RowCount = Convert.ToInt32(additionalParams["rowCount"]);
                        (component as StiTable).ColumnCount = Convert.ToInt32(additionalParams["columnCount"]);
                    };

                    break;
                }

                case "StiHierarchicalBand": component = new StiHierarchicalBand(); break;
                case "StiChildBand": component = new StiChildBand(); break;
                case "StiEmptyBand": component = new StiEmptyBand(); break;
                case "StiOverlayBand": component = new StiOverlayBand(); break;
                case "StiCrossTab": component = new StiCrossTab(); break;
                case "StiCrossGroupHeaderBand": component = new StiCrossGroupHeaderBand(); break;
                case "StiCrossGroupFooterBand": component = new StiCrossGroupFooterBand(); break;
                case "StiCrossHeaderBand": component = new StiCrossHeaderBand(); break;
                case "StiCrossFooterBand": component = new StiCrossFooterBand(); break;
                case "StiCrossDataBand": component = new StiCrossDataBand(); break;
            }

            // Any name starting with "Infographic" is built by CreateInfographicComponent.
            // typeComponent is then replaced with the real class name, so the client receives the
            // concrete type rather than the request's name.
            if (typeComponent.StartsWith("Infographic"))
            {
                component = CreateInfographicComponent(typeComponent);
                if (component != null)
                    typeComponent = component.GetType().Name;
            }

            if (component == null)
                return;

            StiPage page = report.Pages[pageName];
            // The result fields below read the component's parent and indexes, so it is placed on
            // the page before anything is measured or returned.
            AddComponentToPage(component, page);

            var dw = StrToDouble(componentRect[2]);
            var dh = StrToDouble(componentRect[3]);
            // Width and height are compared in hundredths of an inch. If both are under 10, the
            // default client size is used. In centimeters, a 0.2 x 0.2 drag is about 7.9 x 7.9
            // hundredths, so defaults apply. A drag where only one side is small keeps the drawn
            // size.
            if (report.Unit.ConvertToHInches(dw) < 10 && report.Unit.ConvertToHInches(dh) < 10)
            {
                dw = report.Unit.ConvertFromHInches(component.DefaultClientRectangle.Size.Width);
                dh = report.Unit.ConvertFromHInches(component.DefaultClientRectangle.Size.Height);
            }

            RectangleD rect = new RectangleD(
                new PointD(StrToDouble(componentRect[0]), StrToDouble(componentRect[1])),
                new SizeD(dw, dh));

            // The last argument is false here, matching ChangeRectComponent when runFromProperty
            // is absent.
            SetComponentRect(report, component, rect, false);

            // Properties from lastStyleProperties are applied after positioning, through the same
            // SetAllProperties used for property-grid edits.
            if (param["lastStyleProperties"] != null)
                SetAllProperties(component, param["lastStyleProperties"] as ArrayList);

            callbackResult["name"] = component.Name;
            callbackResult["typeComponent"] = typeComponent;
            callbackResult["componentRect"] = GetComponentRect(component);
            callbackResult["parentName"] = GetParentName(component);
            // Indexes are sent as strings, like the other numeric fields in these results.
            callbackResult["parentIndex"] = GetParentIndex(component).ToString();
            callbackResult["componentIndex"] = GetComponentIndex(component).ToString();
            callbackResult["childs"] = GetAllChildComponents(component);
            callbackResult["svgContent"] = GetSvgContent(component, zoom);
            callbackResult["pageName"] = page.Name;
            callbackResult["properties"] = GetAllProperties(component);
            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
            callbackResult["largeHeightAutoFactor"] = page.LargeHeightAutoFactor.ToString();

            // Only tables also return their cell list, built at the same zoom as the SVG.
            if (component is StiTable)
            {
                callbackResult["tableCells"] = GetTableCells(component as StiTable, zoom);
            }
        }

        /// <summary>
        /// Each named component is removed from its own parent. Names not found are skipped. page
        /// ends up as the page of the last component actually removed.
        /// </summary>
        public static void RemoveComponent(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            var jsonComponents = (ArrayList)param["components"];

            report.IsModified = true;
            StiPage page = null;

            for (int index = 0; index < jsonComponents.Count; index++)
            {
                string compName = (string)jsonComponents[index];
                StiComponent component = report.GetComponentByName(compName);
                if (component != null)
                {
                    component.Parent.Components.Remove(component);
                    page = component.Page;
                }
            }

            // When no named component was found there is nothing to rebuild, and callbackResult is
            // left empty.
            if (page == null) return;

            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
            callbackResult["pageName"] = page.Name;
            callbackResult["largeHeightAutoFactor"] = page.LargeHeightAutoFactor.ToString();
        }

        /// <summary>
        /// Applies new rectangles, in report units, to a batch of named components on one page,
        /// then returns per-component results and rebuild data for that page.
        /// </summary>
        public static void ChangeRectComponent(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;

            StiPage page = report.Pages[(string)param["pageName"]];
            var zoom = StrToDouble((string)param["zoom"]);

            var jsonComponents = (ArrayList)param["components"];
            var jsonComponentsResult = new ArrayList();
            var list = new ArrayList();

            for (int index = 0; index < jsonComponents.Count; index++)
            {
                var jsonComponent = (Hashtable)jsonComponents[index];
                StiComponent component = report.GetComponentByName((string)jsonComponent["componentName"]);
                list.Add(component);

                string[] componentRect = ((string)jsonComponent["componentRect"]).Split(new char[] { '!' });
                RectangleD rect = new RectangleD(
                    new PointD(StrToDouble(componentRect[0]), StrToDouble(componentRect[1])),
                    new SizeD(StrToDouble(componentRect[2]), StrToDouble(componentRect[3])));

                // Only the presence of runFromProperty matters; any value, including false, makes
                // the flag true.
                bool runInProperty = param["runFromProperty"] != null;
                SetComponentRect(report, component, rect, runInProperty);

                var jsonComponentResult = new Hashtable();
                jsonComponentResult["componentName"] = component.Name;
                // SVG is rendered again only for a resize, or for docked components whose shape
                // can change with the move. A plain move of an undocked component returns just the
                // name.
                if ((string)param["command"] == "ResizeComponent"
                    || component.DockStyle != StiDockStyle.None)
                    jsonComponentResult["svgContent"] = GetSvgContent(component, zoom);

                jsonComponentsResult.Add(jsonComponentResult);

                // A resized table redistributes its rows and returns its cells.
                // callbackResult["cells"] is written once per table, so with several tables the
                // last one's cells are returned.
                if ((string)param["command"] == "ResizeComponent" && component is StiTable)
                {
                    (component as StiTable).DistributeRows();
                    callbackResult["cells"] = GetTableCells(component as StiTable, zoom);
                }
            }

            #region Fix: after Copy (old name compoennts) -> Paste (new name components) -> Move, components leave the band.
            // Runs after all rectangles are set and applies to every component in the request, in
            // the same order.
            if (param["moveAfterCopyPaste"] != null)
            {
                foreach (var component in list)
                {
                    ((StiComponent)component).Dockable = true;
                }
            }
            #endregion

            callbackResult["components"] = jsonComponentsResult;
            callbackResult["pageName"] = page.Name;
            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
            callbackResult["largeHeightAutoFactor"] = page.LargeHeightAutoFactor.ToString();
        }

        /// <summary>
        /// Inserts a new page right after the page at pageIndex. With 3 pages, pageIndex "2"
        /// appends and "0" inserts at index 1. int.Parse throws on a non-numeric index. Only the
        /// inserted case generates a fresh name through StiNameCreation.
        /// </summary>
        public static void AddPage(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;

            StiPage newPage = new StiPage(report);
            var indexPageForInsert = int.Parse((string)param["pageIndex"]);
            if ((indexPageForInsert + 1) == report.Pages.Count)
            {
                report.Pages.Add(newPage);
            }
            else
            {
                report.Pages.Insert(indexPageForInsert + 1, newPage);
                newPage.Name = StiNameCreation.CreateName(report, StiNameCreation.GenerateName(newPage));
            }

            callbackResult["name"] = newPage.Name;
            // The index is read back from the collection rather than computed, so it reflects
            // where the page actually landed.
            callbackResult["pageIndex"] = report.Pages.IndexOf(newPage).ToString();
            callbackResult["properties"] = GetAllProperties(newPage);
            callbackResult["pageIndexes"] = GetPageIndexes(report);
        }

        /// <summary>
        /// The page is found by name and removed. Its name is still read from the removed object
        /// for the result, and pageIndexes reflects the report after removal.
        /// </summary>
        public static void RemovePage(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;

            StiPage page = report.Pages[(string)param["pageName"]];
            report.Pages.Remove(page);

            callbackResult["pageName"] = page.Name;
            callbackResult["pageIndexes"] = GetPageIndexes(report);
        }

        /// <summary>
        /// Applies property lists to a batch of pages or components and returns each one's
        /// refreshed properties. An entry carrying cannotChange is only read back, not modified.
        /// page is the first StiPage entry, or else the page of the first component, and it
        /// supplies the page-level result fields.
        /// </summary>
        public static void ReadAllPropertiesFromString(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            bool updateAllControls = (bool)param["updateAllControls"];
            var zoom = StrToDouble((string)param["zoom"]);
            StiPage page = null;
            string svgContent = string.Empty;

            var jsonComponents = (ArrayList)param["components"];
            var jsonComponentsResult = new ArrayList();

            var jsonResultProperties = new Hashtable();

            for (int index = 0; index < jsonComponents.Count; index++)
            {
                var jsonComponent = (Hashtable)jsonComponents[index];

                string typeComponent = (string)jsonComponent["typeComponent"];
                string componentName = (string)jsonComponent["componentName"];
                var properties = (ArrayList)jsonComponent["properties"];

                if (typeComponent == "StiPage")
                {
                    page = report.Pages[componentName];

                    // The presence of cannotChange, whatever its value, skips writing.
                    if (jsonComponent["cannotChange"] == null)
                        SetAllProperties(page, properties);

                    jsonResultProperties = GetAllProperties(page);
                    callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
                }
                else
                {
                    StiComponent component = report.GetComponentByName(componentName);

                    if (jsonComponent["cannotChange"] == null)
                        SetAllProperties(component, properties);

                    if (page == null)
                        page = component.Page;

                    // Page rebuild data is added only when one of the changed properties is
                    // dockStyle. The loop stops at the first match.
                    foreach (Hashtable prop in properties)
                    {
                        if ((string)prop["name"] == "dockStyle")
                        {
                            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
                            break;
                        }
                    }

                    jsonResultProperties = GetAllProperties(component);
                    svgContent = GetSvgContent(component, zoom);
                }

                // Results are appended in request order, one per entry, whether the entry was a
                // page or a component.
                var jsonComponentResult = new Hashtable();

                jsonComponentsResult.Add(jsonComponentResult);
                jsonComponentResult["typeComponent"] = typeComponent;
                jsonComponentResult["componentName"] = componentName;
                jsonComponentResult["svgContent"] = svgContent;
                jsonComponentResult["properties"] = jsonResultProperties;
            }

            callbackResult["components"] = jsonComponentsResult;
            callbackResult["largeHeightAutoFactor"] = page.LargeHeightAutoFactor.ToString();
            callbackResult["pageName"] = page.Name;
            callbackResult["updateAllControls"] = updateAllControls;
        }

        /// <summary>
        /// Only "cm", "hi", "in" and "mm" change the unit. Any other string leaves ReportUnit as it
        /// was, though the report is still marked modified.
        /// </summary>
        public static void ChangeUnit(StiReport report, string unitName)
        {
            report.IsModified = true;

            if (unitName == "cm") report.ReportUnit = StiReportUnitType.Centimeters;
            if (unitName == "hi") report.ReportUnit = StiReportUnitType.HundredthsOfInch;
            if (unitName == "in") report.ReportUnit = StiReportUnitType.Inches;
            if (unitName == "mm") report.ReportUnit = StiReportUnitType.Millimeters;
        }

        /// <summary>
        /// Renders a clone, so the report being edited is neither compiled nor rendered here. The
        /// clone is compiled first only in compilation mode.
        /// </summary>
        public static void GetPreviewPages(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            var report2 = CloneReport(report, false);

            if (report2.CalculationMode == StiCalculationMode.Compilation)
                report2.Compile();

            report2.Render(false);

            int totalPages = report2.RenderedPages.Count;
            var zoom = StrToDouble((string)param["zoom"]);

            int pageNum = StrToInt((string)param["pageNumber"]);
            // Requests past the end are clamped to the last page: with 3 rendered pages, a request
            // for 5 returns page 2. Values at or below the last index are passed on unchanged.
            if (pageNum > (totalPages - 1)) pageNum = (totalPages - 1);

            callbackResult["pageNumber"] = pageNum.ToString();
            callbackResult["countPages"] = totalPages.ToString();
            callbackResult["pagesArray"] = StiPreviewHelper.GetPages(report2, pageNum, zoom);
        }

        /// <summary>
        /// Returns a separate StiReport built from the given one; a null report returns null. With
        /// onlyCompiledReport, the compiled report, when there is one, is the copy source.
        /// </summary>
        public static StiReport CloneReport(StiReport report, bool onlyCompiledReport)
        {
            if (report == null) return null;

            if (onlyCompiledReport)
            {
                report = GetCompiledReport(report);
            }

            StiReport newReport;
            // Without full trust, in interpretation mode, or with compilation still pending, the
            // report is round-tripped through Save and Load. Otherwise a new instance of the
            // report's runtime type is created and variables are copied across.
            if (!StiOptions.Engine.FullTrust ||
                report.CalculationMode == StiCalculationMode.Interpretation ||
                report.NeedsCompiling)
            {
                newReport = new StiReport();
                MemoryStream stream = new MemoryStream();
                report.Save(stream);
                // The stream is rewound after Save so that Load reads from the start instead of
                // from the end.
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                newReport.Load(stream);

                stream.Close();
            }
            else
            {
                newReport = StiActivator.CreateObject(report.GetType()) as StiReport;
                
                #region Copy DialogInfo for Vatiables
                foreach (StiVariable variable in report.Dictionary.Variables)
                {
                    // Array.Clone gives the new variable its own Keys and Values arrays, so later
                    // edits to one report's arrays do not show in the other.
                    newReport.Dictionary.Variables[variable.Name].DialogInfo.Keys = variable.DialogInfo.Keys.Clone() as string[];
                    newReport.Dictionary.Variables[variable.Name].DialogInfo.Values = variable.DialogInfo.Values.Clone() as string[];

                    // A public field on the report type named like the variable holds its value.
                    // When such a field exists, that value is copied to the clone through the
                    // report indexer.
                    FieldInfo fInfo = report.GetType().GetField(variable.Name);
                    if (fInfo != null)
                        newReport[variable.Name] = fInfo.GetValue(report);

                }
                #endregion
            }

            #region Var hashtables
            // Runtime variable values in report.Variables are copied to the clone key by key on
            // both paths.
            if (report.Variables != null && report.Variables.Count > 0)
            {
                foreach (string key in report.Variables.Keys)
                {
                    newReport[key] = report[key];
                }
            }
            #endregion

            // The source report's data and business-object stores are registered on the clone, so
            // rendering it sees the same data.
            newReport.RegData(report.DataStore);
            newReport.RegBusinessObject(report.BusinessObjectsStore);

            return newReport;
        }

        /// <summary>
        /// Compiles only when compilation is pending and the report is in compilation mode. Any
        /// compile error is swallowed, so callers still get a report back. When no compiled report
        /// exists, the original report is returned.
        /// </summary>
        public static StiReport GetCompiledReport(StiReport report)
        {
            if (report.NeedsCompiling &&
                report.CalculationMode == StiCalculationMode.Compilation)
            {
                try
                {
                    report.Compile();
                }
                catch
                {
                }
            }

            if (report.CompiledReport == null)
                return report;

            return report.CompiledReport;
        }

        /// <summary>
        /// Copies the named components to the cache under clipboardId as a serialized group.
        /// callbackResult is not written.
        /// </summary>
        public static void SetToClipboard(HttpContextBase httpContext, StiReport report, Hashtable param, Hashtable callbackResult, StiMvcMobileDesigner.StiCacheHelper cacheHelper)
        {
            var jsonComponents = (ArrayList)param["components"];
            StiPage page = report.Pages[(string)param["pageName"]];

            //select components
            foreach (StiComponent comp in report.GetComponents())
                comp.IsSelected = jsonComponents.Contains(comp.Name);

            //create copy
            var group = StiGroup.GetGroupFromPage(page);

            // Components are marked selected first, then StiGroup.GetGroupFromPage builds the
            // group from the page. The group's string form, tagged "StiReport Clipboard", is
            // stored, and that tag must match the one GetFromClipboard reads with.
            StiMvcMobileDesigner.SaveObjectToCache(httpContext, (string)param["clipboardId"], group.ToString("StiReport Clipboard"), param, cacheHelper);

            //remove all selections
            foreach (StiComponent comp in report.GetComponents())
                comp.IsSelected = false;
        }

        /// <summary>
        /// Reverses SetToClipboard. The cached string is parsed back into a group with the same
        /// tag, inserted into the named page, and each inserted component is described with the
        /// same fields CreateComponent returns.
        /// </summary>
        public static void GetFromClipboard(HttpContextBase httpContext, StiReport report, Hashtable param, Hashtable callbackResult, StiMvcMobileDesigner.StiCacheHelper cacheHelper)
        {
            #region Get from clipboard
            var group = StiGroup.CreateFromString(StiMvcMobileDesigner.GetObjectFromCache(httpContext, (string)param["clipboardId"], param, cacheHelper) as string, "StiReport Clipboard");
            StiPage page = report.Pages[(string)param["pageName"]];
            var zoom = StrToDouble((string)param["zoom"]);

            // Components are read from the group only after insertion, so names, rectangles and
            // parents reflect their state on the page.
            StiInsertionComponents.InsertGroups(page, group);

            var jsonComponents = new ArrayList();
            foreach (StiComponent comp in group.GetComponents())
            {
                var componentObject = new Hashtable();
                componentObject["name"] = comp.Name;
                componentObject["typeComponent"] = comp.GetType().Name;
                componentObject["componentRect"] = GetComponentRect(comp);
                componentObject["parentName"] = GetParentName(comp);
                componentObject["parentIndex"] = GetParentIndex(comp).ToString();
                componentObject["componentIndex"] = GetComponentIndex(comp).ToString();
                componentObject["childs"] = GetAllChildComponents(comp);
                componentObject["svgContent"] = GetSvgContent(comp, zoom);
                componentObject["pageName"] = page.Name;
                componentObject["properties"] = GetAllProperties(comp);
                componentObject["largeHeightAutoFactor"] = page.LargeHeightAutoFactor.ToString();

                jsonComponents.Add(componentObject);
            }

            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
            callbackResult["components"] = jsonComponents;
            #endregion
        }

        /// <summary>
        /// The cached list has a fixed layout: slot 0 is an int cursor, followed by report
        /// snapshots, followed by one trailing null. An empty or missing list starts as [1, null].
        /// The first call makes it [2, R1, null].
        /// </summary>
        public static void AddReportToUndoArray(HttpContextBase httpContext, StiReport report, Hashtable parameters, StiMvcMobileDesigner.StiCacheHelper cacheHelper)
        {
            var list = StiMvcMobileDesigner.GetObjectFromCache(httpContext, (string)parameters["undoArrayId"], parameters, cacheHelper) as ArrayList;

            if ((list == null) || (list.Count == 0))
            {
                list = new ArrayList();
                list.Add(1);
                list.Add(null);
            }

            var newReport = CloneReport(report, false);

            int indexInsert = (int)list[0];
            // The new snapshot goes at the cursor, and the cursor moves past it. Everything from
            // the cursor to the end is then cut and replaced by a single null, which drops any
            // later snapshots.
            list.Insert(indexInsert, newReport);
            indexInsert++;
            list[0] = indexInsert;


            // With cursor 2 in [2, R1, R2, R3, null], inserting Rn gives cursor 3 and 6 items.
            // Items from index 3 onward are removed and a null is added, giving [3, R1, Rn, null].
            if (list.Count > (indexInsert + 1))
            {
                list.RemoveRange(indexInsert, list.Count - indexInsert);
                list.Add(null);
            }

            // A list of 7 items drops the oldest snapshot at index 1 and moves the cursor back by
            // one. [5, R1..R4, null] plus R5 becomes [5, R2, R3, R4, R5, null], so at most four
            // snapshots are kept.
            if (list.Count > 6)
            {
                list.RemoveAt(1);
                if (indexInsert != 1)
                    list[0] = indexInsert - 1;
            }

            // The updated list is written back under the same undoArrayId it was read from.
            StiMvcMobileDesigner.SaveObjectToCache(httpContext, (string)parameters["undoArrayId"], list, parameters, cacheHelper);
        }
        #endregion
    }
}
