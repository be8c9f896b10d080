/*
 * Handles edit commands from the mobile report designer. Each public static method reads its
 * inputs from a Hashtable of string-keyed parameters, changes the StiReport in place, and fills a
 * callbackResult Hashtable with what the client needs to redraw. That reply is usually names,
 * rectangles, SVG content from GetSvgContent at the requested zoom, property tables and page
 * rebuild data. Pages are found by name through report.Pages and components through
 * GetComponentByName. Copy and paste pass a serialized group through designer.Clipboard, undo and
 * redo move a position kept in slot 0 of designer.UndoArray, and CanceledEditComponent restores
 * from the ComponentClone string that SaveComponentClone writes, so the save has to come first.
 */
#region Usings
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using System;
using System.Collections.Generic;
using System.Collections;

#endregion Usings

namespace Stimulsoft.Report.MobileDesign
{
    #region StiReportEdit

    internal partial class StiReportEdit
    {
        #region methods

        #region Edit components

        /// <summary>
        /// Applies the rectangles sent by the client to each listed component and reports back per
        /// component, plus page-level data taken from the page named in pageName.
        /// </summary>
        public static void ChangeRectComponent(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            // The page is looked up by name, but each component is looked up report-wide by its
            // own name, so the components are not checked against this page.
            report.IsModified = true;
            var page = report.Pages[(string)param["pageName"]];
            var zoom = StrToDouble((string)param["zoom"]);
            var components = (ArrayList)param["components"];

            var arrayComponentsResult = new ArrayList();
            var dockableComponents = new ArrayList();

            //from grid to component(in report)
            for (int index = 0; index < components.Count; index++)
            {
                Hashtable componentObject = (Hashtable)components[index];
                StiComponent component = report.GetComponentByName((string)componentObject["componentName"]);
                // Every processed component is kept so the copy-paste step after the loop can
                // reach the same objects.
                dockableComponents.Add(component);

                #region Components recalculation of sizes and positions

                // componentRect is four numbers joined by '!' in the order left, top, width,
                // height; "10!20!30!5" gives a rectangle at (10,20) sized 30 by 5, and fewer than
                // four parts throws IndexOutOfRangeException.
                var arrayRect = ((string)componentObject["componentRect"]).Split('!');
                var componentRect =
                    new RectangleD(new PointD(StrToDouble(arrayRect[0]), StrToDouble(arrayRect[1])),
                    new SizeD(StrToDouble(arrayRect[2]), StrToDouble(arrayRect[3])));
                
                // Table cells, reports with AlignToGrid off and changes coming from the property
                // panel (runFromProperty present) take the rectangle exactly as sent; every other
                // case hands the command, resize type and raw entry to SetComponentRectWithOffset.
                if (component is StiTableCell || !report.Info.AlignToGrid || param["runFromProperty"] != null)
                    SetComponentRect(component, componentRect, false);

                else SetComponentRectWithOffset(component, componentRect, param["command"] as string, param["resizeType"] as string, componentObject);

                #endregion

                var componentResult = new Hashtable();
                componentResult["componentName"] = component.Name;

                // SVG is regenerated only for ResizeComponent commands or components with a dock
                // style; a plain move of an undocked component returns just its name.
                if ((string)param["command"] == "ResizeComponent" || component.DockStyle != StiDockStyle.None)
                    componentResult["svgContent"] = GetSvgContent(component, zoom);

                arrayComponentsResult.Add(componentResult);

                #region ReCreate table
                // A resized table gets its rows redistributed and its cell layout written to
                // callbackResult["cells"]; with several tables in one call the key is overwritten,
                // so only the last table's cells are returned.
                var table = param["command"] as string == "ResizeComponent" && component is StiTable ? component as StiTable : null;
                if (table != null)
                {                    
                    table.DistributeRows();
                    callbackResult["cells"] = GetTableCells(component as StiTable, zoom);
                }
                #endregion
            }
            
            // When the move follows a copy-paste, every component handled above has Dockable set
            // to true, after all rectangles have been applied.
            if (param["moveAfterCopyPaste"] != null)
            {
                foreach (var dockableComponent in dockableComponents)
                    ((StiComponent)dockableComponent).Dockable = true;
            }
            callbackResult["components"] = arrayComponentsResult;

            //component properties...
            callbackResult["pageName"] = page.Name;
            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
            callbackResult["largeHeightAutoFactor"] = page.LargeHeightAutoFactor.ToString();
            // isMultiResize is true only when a resizeType was sent and it begins with "Multi"; a
            // missing resizeType gives false.
            callbackResult["isMultiResize"] = param["resizeType"] != null && ((string)param["resizeType"]).StartsWith("Multi");
        }
        #endregion

        #region Create and delete page
        /// <summary>
        /// Inserts a new blank page directly after the page at pageIndex and returns its name,
        /// actual index, properties and the refreshed page indexes.
        /// </summary>
        public static void AddPage(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;
            var newPage = new StiPage(report);
            var currentPageIndex = int.Parse((string)param["pageIndex"]);
            // With 3 pages and pageIndex "2", 2 + 1 equals the count, so the page is appended and
            // keeps the name given at construction. With pageIndex "0" it is inserted at position
            // 1 and then given a fresh name from StiNameCreation.
            if (currentPageIndex + 1 == report.Pages.Count)
            {
                report.Pages.Add(newPage);
            }
            else
            {
                report.Pages.Insert(currentPageIndex + 1, newPage);
                newPage.Name = StiNameCreation.CreateName(report, StiNameCreation.GenerateName((StiComponent)newPage));
            }
            callbackResult["name"] = newPage.Name;
            // The index is read back with IndexOf rather than taken from currentPageIndex + 1, so
            // both branches report where the page actually ended up.
            callbackResult["pageIndex"] = report.Pages.IndexOf(newPage).ToString();
            callbackResult["properties"] = Stimulsoft.Report.MobileDesign.StiReportEdit.GetAllProperties(newPage);
            callbackResult["pageIndexes"] = StiReportEdit.GetPageIndexes(report);
        }

        /// <summary>
        /// Removes the page named in pageName and returns that name with the page indexes
        /// recomputed after the removal.
        /// </summary>
        public static void RemovePage(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;
            var page = report.Pages[(string)param["pageName"]];
            report.Pages.Remove(page);
            callbackResult["pageName"] = page.Name;
            callbackResult["pageIndexes"] = StiReportEdit.GetPageIndexes(report);
        }
        #endregion

        #region Seting all control properties
        /// <summary>
        /// Writes client-edited property lists onto pages and components, then returns each one's
        /// refreshed properties. It also returns page-level values for the single page held in the
        /// page variable.
        /// </summary>
        public static void ReadAllPropertiesFromString(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            var updateAllControls = (bool)param["updateAllControls"];
            var zoom = StrToDouble((string)param["zoom"]);
            // page is set by a StiPage entry or, if none came earlier, by the first component's
            // page, and it feeds the final page-level fields.
            StiPage page = null;
            // svgContent starts empty and is only assigned by component entries.
            var svgContent = string.Empty;
            var components = (ArrayList)param["components"];

            var arrayComponentsResult = new ArrayList();
            var props = new Hashtable();
            for (int index = 0; index < components.Count; index++)
            {
                var componentObject = (Hashtable)components[index];

                var typeComponent = (string)componentObject["typeComponent"];
                var componentName = (string)componentObject["componentName"];
                var arrayProperties = (ArrayList)componentObject["properties"];

                if (typeComponent == "StiPage")
                {
                    page = report.Pages[componentName];
                    // An entry carrying cannotChange is not written to, but its current properties
                    // are still read back and returned.
                    if(componentObject["cannotChange"] == null)
                        SetAllProperties(page, arrayProperties);
                    props = GetAllProperties(page);
                    callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
                }
                else
                {
                    var component = report.GetComponentByName(componentName);
                    if (componentObject["cannotChange"] == null)
                        SetAllProperties(component, arrayProperties);
                    
                    // Only the first component fixes page when no page entry came earlier; later
                    // components on other pages do not change it.
                    if (page == null) page = component.Page;

                    // Among component properties, only a dockStyle change produces a page rebuild
                    // result here; the scan stops at the first match.
                    foreach (var property in arrayProperties)
                    {
                        if ((string)((Hashtable)property)["name"] == "dockStyle")
                        {
                            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
                            break;
                        }
                    }

                    props = GetAllProperties(component);
                    svgContent = GetSvgContent(component, zoom);
                }

                var componentResult = new Hashtable();
                arrayComponentsResult.Add(componentResult);

                componentResult["typeComponent"] = typeComponent;
                componentResult["componentName"] = componentName;
                componentResult["svgContent"] = svgContent;
                componentResult["properties"] = props;
            }
            callbackResult["components"] = arrayComponentsResult;
            // page must be set by now; an empty components list leaves it null and this line
            // throws NullReferenceException.
            callbackResult["largeHeightAutoFactor"] = page.LargeHeightAutoFactor.ToString();    
            callbackResult["pageName"] = page.Name;
            callbackResult["updateAllControls"] = updateAllControls;
        }
        #endregion

        #region ChangeUnit
        /// <summary>
        /// Maps the short unit codes cm, hi, in and mm to report units; any other code leaves the
        /// unit unchanged, though the report is still marked modified.
        /// </summary>
        public static void ChangeUnit(StiReport report, string unitName)
        {
            report.IsModified = true;
            if (unitName == "cm") report.ReportUnit = StiReportUnitType.Centimeters;
            if (unitName == "hi") report.ReportUnit = StiReportUnitType.HundredthsOfInch;
            if (unitName == "in") report.ReportUnit = StiReportUnitType.Inches;
            if (unitName == "mm") report.ReportUnit = StiReportUnitType.Millimeters;
        }
        #endregion

        #region Copy Paste
        /// <summary>
        /// Copies the named components to the designer clipboard by selection. Exactly those
        /// components are marked selected, a group is built from the page while that selection
        /// holds, and it is serialized as text under the "StiReport Clipboard" key.
        /// </summary>
        public static void SetToClipboard(StiMobileDesigner designer, StiReport report, Hashtable param, Hashtable callbackResult)
        {
            var components = (ArrayList)param["components"];
            var page = report.Pages[(string)param["pageName"]];

            foreach (StiComponent component in report.GetComponents()) component.IsSelected = components.Contains(component.Name);
            var group = StiGroup.GetGroupFromPage(page);
            designer.Clipboard = group.ToString("StiReport Clipboard");
            // Afterwards IsSelected is cleared on every component in the report, not restored to
            // what it was before.
            foreach (StiComponent component in report.GetComponents()) component.IsSelected = false;
        }

        /// <summary>
        /// Rebuilds the clipboard group, inserts it into the named page and returns full creation
        /// data for each component in the group, with the page rebuild data added once at the end.
        /// </summary>
        public static void GetFromClipboard(StiMobileDesigner designer, StiReport report, Hashtable param, Hashtable callbackResult)
        {
            StiGroup group = StiGroup.CreateFromString(designer.Clipboard, "StiReport Clipboard");

            var page = report.Pages[(string)param["pageName"]];
            var zoom = StrToDouble((string)param["zoom"]);
            StiInsertionComponents.InsertGroups(page, group);

            //send all data of created components
            var arrayComponentsResult = new ArrayList();
            foreach (StiComponent component in group.GetComponents())
            {
                #region #1757278
                // Cross-line primitives get AddPrimitivePoints with the target page, before their
                // data is collected.
                if (component is StiCrossLinePrimitive)
                {
                    AddPrimitivePoints(component, page);
                }
                #endregion

                var componentObject = new Hashtable();
                componentObject["name"] = component.Name;
                componentObject["typeComponent"] = component.GetType().Name;
                componentObject["componentRect"] = GetComponentRect(component);
                componentObject["parentName"] = GetParentName(component);
                // Parent and component indexes are sent as strings, like the other numeric values
                // in these replies.
                componentObject["parentIndex"] = GetParentIndex(component).ToString();
                componentObject["componentIndex"] = GetComponentIndex(component).ToString();
                componentObject["childs"] = GetAllChildComponents(component);
                componentObject["svgContent"] = GetSvgContent(component, zoom);
                componentObject["pageName"] = page.Name;
                componentObject["properties"] = GetAllProperties(component);
                componentObject["largeHeightAutoFactor"] = page.LargeHeightAutoFactor.ToString();

                arrayComponentsResult.Add(componentObject);
            }

            callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
            callbackResult["components"] = arrayComponentsResult;
        }
        #endregion

        #region Undo Redo
        /// <summary>
        /// UndoArray keeps the current position as an int in element 0 and StiReportContainer
        /// snapshots from element 1 on. Stepping back lowers the position, but never below 1, and
        /// loads that snapshot. The restored report is returned, so the caller must use the return
        /// value; the input report is returned unchanged when UndoArray is null.
        /// </summary>
        public static StiReport GetUndoStep(StiMobileDesigner designer, StiReport currentReport, Hashtable param, Hashtable callbackResult)
        {
            var undoArray = designer.UndoArray;
            if (undoArray != null)
            {
                var undoIndex = (int)undoArray[0];
                // When the position is at the last slot, that slot is overwritten with a clone of
                // the current report so a later redo can return to it.
                if ((undoIndex == undoArray.Count - 1))
                {
                    undoArray[undoIndex] = new StiReportContainer(CloneReport(currentReport, true), true, "Undo");
                }

                // With Count 5 and position 4: slot 4 gets the clone, the position becomes 3,
                // snapshot 3 is loaded and enabledUndoButton is true. From position 2 the step
                // lands on 1 and the button is disabled.
                if (undoIndex > 1) undoIndex--;

                var undoObject = (StiReportContainer)undoArray[undoIndex];

                var report = (StiReport)undoObject.report;
                // The snapshot takes the client's current zoom and is forced into designing mode
                // before it is serialized for the client.
                report.Info.Zoom = StrToDouble((string)param["zoom"]);
                report.Info.ForceDesigningMode = true;
                if (param["reportFile"] != null) report.ReportFile = (string)param["reportFile"];

                // Snapshots stored without resources get the resources of the report being
                // replaced, which is why currentReport is reassigned only afterwards.
                if (!undoObject.resourcesIncluded)
                    LoadResourcesToReport(report, currentReport.Dictionary.Resources);

                currentReport = report;

                callbackResult["reportObject"] = WriteReportInObject(report);
                callbackResult["reportGuid"] = designer.ReportGuid;
                callbackResult["enabledUndoButton"] = undoIndex > 1 ? true : false;
                // The new position is written back to slot 0 so the next undo or redo continues
                // from here.
                undoArray[0] = undoIndex;
            }

            callbackResult["selectedObjectName"] = param["selectedObjectName"];
            designer.UndoArray = undoArray;
            return currentReport;
        }

        /// <summary>
        /// Moves the UndoArray position forward by one unless it is already at the last slot, in
        /// which case the same snapshot is reloaded, and returns the loaded report.
        /// </summary>
        public static StiReport GetRedoStep(StiMobileDesigner designer, StiReport currentReport, Hashtable param, Hashtable callbackResult)
        {
            var undoArray = designer.UndoArray;
            if (undoArray != null)
            {
                var undoIndex = (int)undoArray[0];

                // With Count 5 and position 3 the step goes to 4, and enabledRedoButton becomes
                // false because 4 + 1 is not below 5.
                if (undoIndex + 1 < undoArray.Count) undoIndex++;

                var undoObject = (StiReportContainer)undoArray[undoIndex];
                var report = (StiReport)undoObject.report;

                report.Info.Zoom = StrToDouble((string)param["zoom"]);
                report.Info.ForceDesigningMode = true;
                if (param["reportFile"] != null) report.ReportFile = (string)param["reportFile"];

                if (!undoObject.resourcesIncluded)
                    LoadResourcesToReport(report, currentReport.Dictionary.Resources);

                callbackResult["reportObject"] = WriteReportInObject(report);
                callbackResult["enabledRedoButton"] = undoIndex + 1 < undoArray.Count ? true : false;
                currentReport = report;
                callbackResult["reportGuid"] = designer.ReportGuid;
                undoArray[0] = undoIndex;
            }

            callbackResult["selectedObjectName"] = param["selectedObjectName"];

            designer.UndoArray = undoArray;
            return currentReport;
        }
        #endregion

        #region rename component
        /// <summary>
        /// Renames a page or component only when no page, or respectively no component, already has
        /// the new name. Otherwise the reply carries the old name as newName, so the client keeps
        /// the old one.
        /// </summary>
        public static void RenameComponent(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            var typeComponent = (string)param["typeComponent"];
            var oldName = (string)param["oldName"];
            var newName = (string)param["newName"];

            if (typeComponent == "StiPage")
            {
                var page = report.Pages[oldName];
                if (report.Pages[newName] == null)
                {
                    page.Name = newName;
                    callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
                    // newName is read back from the object after assignment, so the reply holds
                    // the name the setter actually stored.
                    newName = page.Name;
                }
                else
                {
                    newName = oldName;
                }
            }
            else
            {
                var compononeent = report.GetComponentByName(oldName);
                if (report.GetComponentByName(newName) == null)
                {
                    compononeent.Name = newName;
                    callbackResult["rebuildProps"] = GetPropsRebuildPage(report, compononeent.Page);
                    newName = compononeent.Name;
                }
                else
                {
                    newName = oldName;
                }
            }

            callbackResult["typeComponent"] = typeComponent;
            callbackResult["oldName"] = oldName;
            callbackResult["newName"] = newName;
        }
        #endregion

        #region save component clone in designer
        /// <summary>
        /// Serializes a detached clone of the component into designer.ComponentClone under the
        /// "CloneComponent" key, where CanceledEditComponent later reads it.
        /// </summary>
        public static void SaveComponentClone(StiMobileDesigner designer, StiComponent component)
        {
            var componentClone = component.Clone() as StiComponent;
            // Report, Parent and Page are cleared on the clone, and for a cross-tab on each of its
            // child components too, before serialization.
            componentClone.Report = null;
            componentClone.Parent = null;
            componentClone.Page = null;

            if (componentClone is Stimulsoft.Report.CrossTab.StiCrossTab)
            {
                foreach (StiComponent comp in ((componentClone as Stimulsoft.Report.CrossTab.StiCrossTab) as StiContainer).Components)
                {
                    comp.Report = null;
                    comp.Page = null;
                    comp.Parent = null;
                }
            }
            
            var serializing = new Stimulsoft.Base.Serializing.StiSerializing(new StiReportObjectStringConverter());
            var result = new System.Text.StringBuilder();
            using (var stringWriter = new System.IO.StringWriter(result))
            {
                serializing.Serialize(componentClone, stringWriter, "CloneComponent", Stimulsoft.Base.Serializing.StiSerializeTypes.SerializeToAll);
                stringWriter.Close();
                designer.ComponentClone = result.ToString();
            }
        }
        #endregion

        #region canceled component edit form
        /// <summary>
        /// Restores a chart, cross-tab or gauge from the string saved by SaveComponentClone,
        /// replacing the edited component within its parent. Any other component type, or a name
        /// that is not found, leaves the report untouched.
        /// </summary>
        public static void CanceledEditComponent(StiMobileDesigner designer, StiReport currentReport, Hashtable param)
        {
            StiComponent component = currentReport.GetComponentByName((string)param["componentName"]);
            if (component == null) return;

            // A fresh instance of the matching type is the target for deserialization, since the
            // saved string holds only the serialized state.
            StiComponent componentClone = null;

            if (component is Stimulsoft.Report.Chart.StiChart)
                componentClone = new Stimulsoft.Report.Chart.StiChart();

            else if (component is Stimulsoft.Report.CrossTab.StiCrossTab)
                componentClone = new Stimulsoft.Report.CrossTab.StiCrossTab();

            else if (component is Stimulsoft.Report.Gauge.StiGauge)
                componentClone = new Stimulsoft.Report.Gauge.StiGauge();

            if (componentClone == null) return;

            using (var stringReader = new System.IO.StringReader(designer.ComponentClone))
            {
                var serializing = new Stimulsoft.Base.Serializing.StiSerializing(new StiReportObjectStringConverter());
                serializing.Deserialize(componentClone, stringReader, "CloneComponent");
                stringReader.Close();

                // The restored object is reattached to the live report, parent and page, which
                // were cleared before saving.
                componentClone.Report = currentReport;
                componentClone.Parent = component.Parent;
                componentClone.Page = component.Page;

                if (componentClone is Stimulsoft.Report.CrossTab.StiCrossTab)
                {
                    var crossTab = componentClone as Stimulsoft.Report.CrossTab.StiCrossTab;
                    // Cross-tab children are given the cross-tab as parent and the live report and
                    // page, mirroring what was cleared on them when saved.
                    crossTab.Components.SetParent(crossTab);
                    foreach (StiComponent comp in ((componentClone as Stimulsoft.Report.CrossTab.StiCrossTab) as StiContainer).Components)
                    {
                        comp.Report = currentReport;
                        comp.Page = component.Page;
                    }
                }

                var parent = component.Parent;
                // The edited component is removed from its parent's collection and the restored
                // clone is added to the same collection.
                component.Parent.Components.Remove(component);
                parent.Components.Add(componentClone);
            }
        }
        #endregion

        #region Create Components from dictionary
        /// <summary>
        /// Creates text components for a dictionary item dropped at a point. A parameter, or any
        /// item when createLabel is false, gives one text holding the decoded fullName. Otherwise
        /// two texts are made: a double-width one with the item name and, to its right, a
        /// default-width one with the decoded fullName.
        /// </summary>
        public static void CreateTextComponentFromDictionary(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;
            var pageName = (string)param["pageName"];
            var zoom = StrToDouble((string)param["zoom"]);

            var point = (Hashtable)param["point"];
            var itemObject = (Hashtable)param["itemObject"];

            var arrayComponentsResult = new ArrayList();
            var isParameter = (string)itemObject["typeItem"] == "Parameter";
            var createLabel = param["createLabel"] != null ? (bool)param["createLabel"] : false;

            var page = report.Pages[pageName];
            var text = new StiText();
            // Default text sizes are in hundredths of an inch and are converted into the report's
            // unit so they match the client coordinates.
            var textWidth = report.Unit.ConvertFromHInches(text.DefaultClientRectangle.Size.Width);
            var textHeight = report.Unit.ConvertFromHInches(text.DefaultClientRectangle.Size.Height);
            var textX = StrToDouble((string)point["x"]);
            var labelTextX = textX + textWidth * 2;
            var textY = StrToDouble((string)point["y"]);
            
            // recalculateWidth is the number of texts to create, 1 or 2, and also picks the
            // clamping rule below.
            var recalculateWidth = isParameter || !createLabel ? 1 : 2;

            if (recalculateWidth == 1)
            {
                // With page width 21, left margin 1, double width 5 and x 18, 18 + 1 + 5 = 24
                // exceeds 21, so x becomes 21 - 1 - 5 = 15.
                if (textX + page.Margins.Left + textWidth * 2 > page.PageWidth)
                {
                    textX = page.PageWidth - page.Margins.Left - textWidth * 2;
                }
            }
            else if (recalculateWidth == 2)
            {
                // With x 14 and default width 2.5 the label lands at 19; 19 + 1 + 2.5 exceeds 21,
                // so it moves to 17.5 and the first text to 12.5.
                if (labelTextX + page.Margins.Left + textWidth > page.PageWidth)
                {
                    labelTextX = page.PageWidth - page.Margins.Left - textWidth;
                    textX = labelTextX - textWidth * 2;
                }
            }

            for (int index = 0; index < recalculateWidth; index++)
            {
                var newText = new StiText();
                AddComponentToPage(newText, page);
                var newTextRect =
                    new RectangleD(
                    new PointD(index == 0 ? textX : labelTextX, textY),
                    new SizeD(index == 0 ? textWidth * 2 : textWidth, textHeight));

                // The text is attached to the page before its rectangle is set, then gets its
                // content and any last-used style properties.
                SetComponentRect(newText, newTextRect, true);

                newText.Text = isParameter || !createLabel || (createLabel && index != 0)
                    ? StiEncodingHelper.DecodeString((string)itemObject["fullName"])
                    : (string)itemObject["name"];
                
                // The same lastStyleProperties list is applied to every created text, after its
                // rectangle and text are set.
                if (param["lastStyleProperties"] != null)
                    SetAllProperties(newText, param["lastStyleProperties"] as ArrayList);

                //send all data of created components
                var componentObject = new Hashtable();
                componentObject["name"] = newText.Name;
                componentObject["typeComponent"] = "StiText";
                componentObject["componentRect"] = GetComponentRect(newText);
                componentObject["parentName"] = GetParentName(newText);
                componentObject["parentIndex"] = GetParentIndex(newText).ToString();
                componentObject["componentIndex"] = GetComponentIndex(newText).ToString();
                componentObject["childs"] = GetAllChildComponents(newText);
                componentObject["svgContent"] = GetSvgContent(newText, zoom);
                componentObject["pageName"] = page.Name;
                componentObject["properties"] = GetAllProperties(newText);
                // Page rebuild data is attached to each component entry rather than once to
                // callbackResult.
                componentObject["rebuildProps"] = GetPropsRebuildPage(report, page);
                arrayComponentsResult.Add(componentObject);
            }

            callbackResult["newComponents"] = arrayComponentsResult;
        }

        /// <summary>
        /// Creates one image component for a dictionary item dropped at a point and returns its
        /// creation data under newComponent.
        /// </summary>
        public static void CreateImageComponentFromDictionary(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;
            var pageName = (string)param["pageName"];
            var zoom = StrToDouble((string)param["zoom"]);

            var point = (Hashtable)param["point"];
            var itemObject = (Hashtable)param["itemObject"];

            var page = report.Pages[pageName];
            var image = new StiImage();
            var imageWidth = report.Unit.ConvertFromHInches(image.DefaultClientRectangle.Size.Width);
            var imageHeight = report.Unit.ConvertFromHInches(image.DefaultClientRectangle.Size.Height);
            var imageX = StrToDouble((string)point["x"]);
            var imageY = StrToDouble((string)point["y"]);

            // x is pulled back when x plus the left margin plus twice the default width exceeds
            // the page width, to page width minus margin minus that doubled width.
            if (imageX + page.Margins.Left + imageWidth * 2 > page.PageWidth)
            {
                imageX = page.PageWidth - page.Margins.Left - imageWidth * 2;
            }

            AddComponentToPage(image, page);
            var imageRect = new RectangleD(new PointD(imageX, imageY), new SizeD(imageWidth, imageHeight));

            SetComponentRect(image, imageRect, true);
            // A variable becomes an image expression "{name}". A column uses its decoded full name
            // with one pair of outer braces removed, so "{Orders.Photo}" becomes "Orders.Photo".
            // Anything else becomes an image URL built by CreateResourceName from the item name.
            if (itemObject["typeItem"] as string == "Variable" && itemObject["name"] != null)
                image.ImageData = new StiImageDataExpression("{" + itemObject["name"] + "}");

            else if (itemObject["typeItem"] as string == "Column" && itemObject["fullName"] != null)
            {
                var columnExpr = StiEncodingHelper.DecodeString((string)itemObject["fullName"]);
                if (columnExpr.StartsWith("{") && columnExpr.EndsWith("}"))
                    columnExpr = columnExpr.Substring(1, columnExpr.Length - 2);
                image.DataColumn = columnExpr;
            }

            else image.ImageURL = new StiImageURLExpression(Stimulsoft.Report.Helpers.StiHyperlinkProcessor.CreateResourceName(itemObject["name"] as string));

            if (param["lastStyleProperties"] != null)
                SetAllProperties(image, param["lastStyleProperties"] as ArrayList);

            //send all data of created components
            var componentObject = new Hashtable();
            componentObject["name"] = image.Name;
            componentObject["typeComponent"] = "StiImage";
            componentObject["componentRect"] = GetComponentRect(image);
            componentObject["parentName"] = GetParentName(image);
            componentObject["parentIndex"] = GetParentIndex(image).ToString();
            componentObject["componentIndex"] = GetComponentIndex(image).ToString();
            componentObject["childs"] = GetAllChildComponents(image);
            componentObject["svgContent"] = GetSvgContent(image, zoom);
            componentObject["pageName"] = page.Name;
            componentObject["properties"] = GetAllProperties(image);
            componentObject["rebuildProps"] = GetPropsRebuildPage(report, page);

            callbackResult["newComponent"] = componentObject;
        }
        #endregion

        #region Secondary methods
        /// <summary>
        /// When converted is true, the value is first converted from hundredths of an inch to the
        /// page unit. It is then snapped with the page's grid size, and the report's AlignToGrid
        /// flag is passed along.
        /// </summary>
        private static double AlignToMaxGrid(StiPage page, double value, bool converted)
        {
            if (converted)
                value = page.Unit.ConvertFromHInches(value);

            return Stimulsoft.Base.StiAlignValue.AlignToMaxGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
        }

        /// <summary>
        /// Same steps as AlignToMaxGrid, but ending in StiAlignValue.AlignToGrid.
        /// </summary>
        private static double AlignToGrid(StiPage page, double value, bool converted)
        {
            if (converted)
                value = page.Unit.ConvertFromHInches(value);

            return Stimulsoft.Base.StiAlignValue.AlignToGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
        }
        #endregion

        #endregion
    }
    #endregion
}
