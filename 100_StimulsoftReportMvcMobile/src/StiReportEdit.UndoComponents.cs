/*
 * Handles designer callbacks that change a report held on the server. They step backward and
 * forward through a cached list of report snapshots, rename pages and components, and store a
 * chart, cross-tab or gauge as serialized text so it can be restored when editing is canceled.
 * They also drop text or image components made from dictionary items onto a page. Each public
 * method reads its inputs from a Hashtable of request parameters and writes what the client needs
 * into callbackResult. The undo list and component snapshots live in the cache reached through
 * StiMvcMobileDesigner under ids the client sends, so SaveComponentClone must run before
 * CanceledEditComponent for the same componentCloneId.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.IO.Compression;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Chart;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Helpers;

using System.Web;
using System.Web.Mvc;
using System.Collections;
using System.Web.Hosting;

namespace Stimulsoft.Report.MvcMobile
{
    internal partial class StiReportEdit
    {

        #region Undo/Redo
        /// <summary>
        /// The cached undo list keeps the current step index in slot 0 and report snapshots from
        /// slot 1 on. Undo moves the index down by one but never below 1, returns that snapshot as
        /// the active report and tells the client whether a further undo is possible.
        /// </summary>
        public static StiReport GetUndoStep(HttpContextBase httpContext, StiReport report, Hashtable parameters, Hashtable callbackResult, StiMvcMobileDesigner.StiCacheHelper cacheHelper)
        {
            var cachedUndoList = StiMvcMobileDesigner.GetObjectFromCache(httpContext, (string)parameters["undoArrayId"], parameters, cacheHelper) as ArrayList;

            if (cachedUndoList != null)
            {
                // When the pointer is on the newest snapshot, that slot is overwritten with a
                // clone of the report being edited, so a later redo returns to the latest edits.
                // Example: [3, r1, r2, r3] replaces r3, moves to step 2 and returns r2, and
                // enabledUndoButton is true because 2 > 1.
                int currentStep = (int)cachedUndoList[0];
                if (currentStep == cachedUndoList.Count - 1) cachedUndoList[currentStep] = CloneReport(report, false);
                if (currentStep > 1) currentStep--;

                StiReport newReport = (StiReport)cachedUndoList[currentStep];
                // The snapshot does not keep the client's current zoom, so it is reapplied before
                // the report is written out for the client.
                newReport.Info.Zoom = StrToDouble((string)parameters["zoom"]);

                callbackResult["reportGuid"] = (string)parameters["reportGuid"];
                callbackResult["reportObject"] = WriteReportInObject(newReport);

                callbackResult["enabledUndoButton"] = currentStep > 1;

                report = newReport;
                // The moved index is stored back in slot 0, so the next undo or redo continues
                // from this step.
                cachedUndoList[0] = currentStep;
            }

            // The list is written back to the cache only when a cache helper is supplied. This
            // keeps the changed pointer for later calls.
            if (cacheHelper != null)
            {
                StiMvcMobileDesigner.SaveObjectToCache(httpContext, (string)parameters["undoArrayId"], cachedUndoList, parameters, cacheHelper);
            }

            // The client's selection name is echoed back unchanged, whether or not an undo list
            // was found.
            callbackResult["selectedObjectName"] = (string)parameters["selectedObjectName"];

            return report;
        }

        /// <summary>
        /// Mirror of GetUndoStep. It moves the step index in slot 0 up by one while another
        /// snapshot exists and makes that snapshot the active report.
        /// </summary>
        public static StiReport GetRedoStep(HttpContextBase httpContext, StiReport report, Hashtable parameters, Hashtable callbackResult, StiMvcMobileDesigner.StiCacheHelper cacheHelper)
        {
            var cachedUndoList = StiMvcMobileDesigner.GetObjectFromCache(httpContext, (string)parameters["undoArrayId"], parameters, cacheHelper) as ArrayList;

            if (cachedUndoList != null)
            {
                int currentStep = (int)cachedUndoList[0];
                // Example: [2, r1, r2, r3] has count 4, so the step becomes 3. enabledRedoButton
                // is then false because 3 + 1 < 4 fails. Calling it again stays on step 3.
                if (currentStep + 1 < cachedUndoList.Count) currentStep++;

                StiReport newReport = (StiReport)cachedUndoList[currentStep];
                newReport.Info.Zoom = StrToDouble((string)parameters["zoom"]);

                callbackResult["reportObject"] = WriteReportInObject(newReport);
                callbackResult["enabledRedoButton"] = currentStep + 1 < cachedUndoList.Count;
                callbackResult["reportGuid"] = (string)parameters["reportGuid"];

                report = newReport;
                cachedUndoList[0] = currentStep;
            }

            if (cacheHelper != null)
            {
                StiMvcMobileDesigner.SaveObjectToCache(httpContext, (string)parameters["undoArrayId"], cachedUndoList, parameters, cacheHelper);
            }

            callbackResult["selectedObjectName"] = (string)parameters["selectedObjectName"];

            return report;
        }
        #endregion

        #region Component
        /// <summary>
        /// Renames a page or a component only if no page or component already has the new name.
        /// Pages are looked up in report.Pages, and every other type is looked up with
        /// GetComponentByName.
        /// </summary>
        public static void RenameComponent(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            string typeComponent = (string)param["typeComponent"];
            string oldName = (string)param["oldName"];
            string newName = (string)param["newName"];

            if (typeComponent == "StiPage")
            {
                StiPage page = report.Pages[oldName];
                if (report.Pages[newName] == null)
                {
                    page.Name = newName;
                    callbackResult["rebuildProps"] = GetPropsRebuildPage(report, page);
                }
                else newName = oldName;
            }
            else
            {
                StiComponent comp = report.GetComponentByName(oldName);
                if (report.GetComponentByName(newName) == null)
                {
                    comp.Name = newName;
                    // The rebuilt properties are taken from the component's own page, since a page
                    // rename reports on the renamed page itself.
                    callbackResult["rebuildProps"] = GetPropsRebuildPage(report, comp.Page);
                }
                else newName = oldName;
            }

            callbackResult["typeComponent"] = typeComponent;
            callbackResult["oldName"] = oldName;
            callbackResult["newName"] = newName;
        }

        /// <summary>
        /// Stores a serialized copy of a component under componentCloneId, so CanceledEditComponent
        /// can later put it back.
        /// </summary>
        public static void SaveComponentClone(HttpContextBase httpContext, StiComponent component, StiReport report, Hashtable param, Hashtable callbackResult, StiMvcMobileDesigner.StiCacheHelper cacheHelper)
        {
            StiComponent componentClone = component.Clone() as StiComponent;
            // The clone's links to report, parent and page are cleared before serializing.
            // CanceledEditComponent sets these links again after reading the text back.
            componentClone.Report = null;
            componentClone.Parent = null;
            componentClone.Page = null;

            // A cross-tab's inner components are cloned along with it, so their links are cleared
            // in the same way.
            if (componentClone is StiCrossTab)
            {
                foreach (StiComponent compClone in (componentClone as StiCrossTab).Components)
                {
                    compClone.Report = null;
                    compClone.Page = null;
                    compClone.Parent = null;
                }
            }

            var sr = new StiSerializing(new StiReportObjectStringConverter());
            var builder = new StringBuilder();
            using (var stringWriter = new StringWriter(builder))
            {
                // The element name "CloneComponent" must match the name CanceledEditComponent
                // passes to Deserialize.
                sr.Serialize(componentClone, stringWriter, "CloneComponent", StiSerializeTypes.SerializeToAll);
                stringWriter.Close();

                StiMvcMobileDesigner.SaveObjectToCache(httpContext, (string)param["componentCloneId"], builder.ToString(), param, cacheHelper);
            }
        }

        /// <summary>
        /// Replaces a component with its stored snapshot. It returns without changes when no
        /// component has the given name or when that component is not a chart, cross-tab or gauge.
        /// </summary>
        public static void CanceledEditComponent(HttpContextBase httpContext, StiReport currentReport, Hashtable param, Hashtable callbackResult, StiMvcMobileDesigner.StiCacheHelper cacheHelper)
        {
            StiComponent componentOld = currentReport.GetComponentByName((string)param["componentName"]);
            if (componentOld == null) return;

            StiComponent componentClone = null;
            // Deserializing needs an empty instance of the right type to fill. This is why only
            // these three types can be restored.
            if (componentOld is StiChart) componentClone = new StiChart();
            else if (componentOld is StiCrossTab) componentClone = new StiCrossTab();
            else if (componentOld is StiGauge) componentClone = new StiGauge();
            if (componentClone == null) return;

            using (var stringReader = new StringReader(StiMvcMobileDesigner.GetObjectFromCache(httpContext, (string)param["componentCloneId"], param, cacheHelper) as string))
            {
                var sr = new StiSerializing(new StiReportObjectStringConverter());
                sr.Deserialize(componentClone, stringReader, "CloneComponent");
                stringReader.Close();

                // These links were cleared before saving, so the restored component is tied back
                // to the current report and to the old component's parent and page.
                componentClone.Report = currentReport;
                componentClone.Parent = componentOld.Parent;
                componentClone.Page = componentOld.Page;

                if (componentClone is StiCrossTab)
                {
                    var crossTab = componentClone as StiCrossTab;
                    // The cross-tab's inner components need their parent set to the new cross-tab,
                    // plus the report and page, before they can be used again.
                    crossTab.Components.SetParent(crossTab);

                    foreach (StiComponent compClone in crossTab.Components)
                    {
                        compClone.Report = currentReport;
                        compClone.Page = componentOld.Page;
                    }
                }

                // The parent is held in a local so the restored component is added to the same
                // container the old one is removed from.
                var parentContainer = componentOld.Parent;
                componentOld.Parent.Components.Remove(componentOld);
                parentContainer.Components.Add(componentClone);
            }
        }
        #endregion

        #region AddItems
        /// <summary>
        /// Creates one or two text components at the drop point. A parameter item, or any item
        /// dropped without createLabel, gives one text showing the decoded fullName. Otherwise a
        /// label with the item name is placed on the left and the fullName text on its right.
        /// </summary>
        public static void CreateTextComponentFromDictionary(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;

            string pageName = (string)param["pageName"];
            double zoom = StrToDouble((string)param["zoom"]);
            Hashtable point = (Hashtable)param["point"];
            Hashtable itemObject = (Hashtable)param["itemObject"];
            ArrayList components = new ArrayList();

            bool isParameter = (string)itemObject["typeItem"] == "Parameter";
            bool createLabel = param["createLabel"] != null && (bool)param["createLabel"];
            
            StiPage page = report.Pages[pageName];

            StiText textTemp = new StiText();
            // Default sizes are stored in hundredths of an inch and are converted into the
            // report's unit.
            double minTextWidth = report.Unit.ConvertFromHInches(textTemp.DefaultClientRectangle.Size.Width);
            double minTextHeight = report.Unit.ConvertFromHInches(textTemp.DefaultClientRectangle.Size.Height);
                        
            double reactLeft = StrToDouble((string)point["x"]);
            // With two components, the label is twice the default width and the value text starts
            // right after it. Only the horizontal position is adjusted to fit the page, and the
            // top is used as given.
            double reactRight = reactLeft + minTextWidth * 2;
            double reactTop = StrToDouble((string)point["y"]);

            int countComponent = isParameter || !createLabel ? 1 : 2;

            if (countComponent == 1)
            {
                // Example: page width 21, left margin 1, default width 2, x = 19. Then 19 + 1 + 4
                // > 21, so x becomes 21 - 1 - 4 = 16.
                if (reactLeft + page.Margins.Left + (minTextWidth * 2) > page.PageWidth)
                    reactLeft = page.PageWidth - page.Margins.Left - (minTextWidth * 2);
            }
            else if (countComponent == 2)
            {
                // With two components the value text's right edge is kept on the page, and the
                // label is shifted to stay directly to its left.
                if (reactRight + page.Margins.Left + minTextWidth > page.PageWidth)
                {
                    reactRight = page.PageWidth - page.Margins.Left - minTextWidth;
                    reactLeft = reactRight - (minTextWidth * 2);
                }
            }

            for (int index = 0; index < countComponent; index++)
            {
                StiText text = new StiText();

                // The text is added to the page before its rectangle is set, since
                // SetComponentRect and the name are then read in the context of that page.
                AddComponentToPage(text, page);

                RectangleD coordRect = new RectangleD(new PointD(index == 0 ? reactLeft : reactRight, reactTop),
                    new SizeD(index == 0 ? minTextWidth * 2 : minTextWidth, minTextHeight));

                SetComponentRect(report, text, coordRect, false);
                // Only the first component of a labeled pair gets the plain item name. Every other
                // case gets the decoded full name.
                text.Text = isParameter || !createLabel || (createLabel && index != 0) ?
                    StiEncodingHelper.DecodeString((string)itemObject["fullName"]) : (string)itemObject["name"];

                // The style last used in the designer is applied to each new text when the client
                // sends it.
                if (param["lastStyleProperties"] != null)
                    SetAllProperties(text, param["lastStyleProperties"] as ArrayList);

                // Each new component is described with its rectangle, parent, indexes, children,
                // SVG rendering at the client's zoom and properties, so the client can draw it
                // without reloading the report.
                Hashtable componentObject = new Hashtable();
                componentObject["name"] = text.Name;
                componentObject["typeComponent"] = "StiText";
                componentObject["componentRect"] = GetComponentRect(text);
                componentObject["parentName"] = GetParentName(text);
                componentObject["parentIndex"] = GetParentIndex(text).ToString();
                componentObject["componentIndex"] = GetComponentIndex(text).ToString();
                componentObject["childs"] = GetAllChildComponents(text);
                componentObject["svgContent"] = GetSvgContent(text, zoom);
                componentObject["pageName"] = page.Name;
                componentObject["properties"] = GetAllProperties(text);
                componentObject["rebuildProps"] = GetPropsRebuildPage(report, page);

                components.Add(componentObject);
            }

            callbackResult["newComponents"] = components;
        }

        /// <summary>
        /// Creates one image component at the drop point, taking its picture from the resource
        /// named by the item.
        /// </summary>
        public static void CreateImageComponentFromDictionary(StiReport report, Hashtable param, Hashtable callbackResult)
        {
            report.IsModified = true;

            string pageName = (string)param["pageName"];
            double zoom = StrToDouble((string)param["zoom"]);
            Hashtable point = (Hashtable)param["point"];
            Hashtable itemObject = (Hashtable)param["itemObject"];
            
            StiPage page = report.Pages[pageName];

            StiImage imageTemp = new StiImage();
            double minWidth = report.Unit.ConvertFromHInches(imageTemp.DefaultClientRectangle.Size.Width);
            double minHeight = report.Unit.ConvertFromHInches(imageTemp.DefaultClientRectangle.Size.Height);

            double reactLeft = StrToDouble((string)point["x"]);
            double reactTop = StrToDouble((string)point["y"]);
            // The left edge is pulled back so that twice the default width plus the left margin
            // stays within the page width. The image itself is given the default size.
            if (reactLeft + page.Margins.Left + (minWidth * 2) > page.PageWidth)
                reactLeft = page.PageWidth - page.Margins.Left - (minWidth * 2);

            StiImage image = new StiImage();

            AddComponentToPage(image, page);

            RectangleD coordRect = new RectangleD(new PointD(reactLeft, reactTop), new SizeD(minWidth, minHeight));

            SetComponentRect(report, image, coordRect, false);
            // The image URL is an expression built from the resource name, so the picture is
            // resolved from the report's resources.
            image.ImageURL = new StiImageURLExpression(StiHyperlinkProcessor.CreateResourceName(itemObject["name"] as string));

            if (param["lastStyleProperties"] != null)
                SetAllProperties(image, param["lastStyleProperties"] as ArrayList);

            Hashtable componentObject = new Hashtable();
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

        #region Methods Help
        /// <summary>
        /// Optionally converts the value from hundredths of an inch into the page unit, then aligns
        /// it with StiAlignValue.AlignToMaxGrid. The alignment uses the page grid size and the
        /// report's AlignToGrid setting.
        /// </summary>
        private static double AlignToMaxGrid(StiPage page, double value, bool converted)
        {
            if (converted)
            {
                value = page.Unit.ConvertFromHInches(value);
            }
            return StiAlignValue.AlignToMaxGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
        }

        /// <summary>
        /// Same as AlignToMaxGrid, but it aligns with StiAlignValue.AlignToGrid.
        /// </summary>
        private static double AlignToGrid(StiPage page, double value, bool converted)
        {
            if (converted)
            {
                value = page.Unit.ConvertFromHInches(value);
            }
            return StiAlignValue.AlignToGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
        }
        #endregion

    }
}
