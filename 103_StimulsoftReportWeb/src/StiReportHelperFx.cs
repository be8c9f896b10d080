/*
 * Turns a report into the XML payloads the client receives: the saved template, the rendered
 * snapshot with its interaction map, compiler errors, source code, or a PNG of a single chart or
 * rich text. GetInteractionResult prepares a template by compiling it, applying variables, sorting
 * and drill-down from the request, rendering it and saving it to the server cache, then hands it
 * to GetReportSnapshotResult. That method wraps the snapshot and interaction data in one Container
 * document; the snapshot step temporarily swaps charts, rich text and bitmap barcodes for images
 * and restores them afterwards. Compiler errors found while preparing a template are returned as
 * an ErrorList document instead.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Drawing;
using System.Xml;
using System.Collections;
using System.Drawing.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Report.Web
{
    internal class StiReportHelperFx
    {
        #region Fields
        /// <summary>
        /// Shared by all requests; chooses the zoom used to rasterize components in
        /// SaveReportSnapshot: Low 0.5, Normal 1, High 2.
        /// </summary>
        public static StiImagesQuality ImagesQuality = StiImagesQuality.Normal;
        #endregion

        #region Methods
        /// <summary>
        /// Saves the rendered report as document XML in which charts, rich text and, when
        /// StiOptions.Engine.RenderBarCodeAsBitmap is set, barcodes appear as PNG images. Each
        /// substitute is mapped to its original in a Hashtable, so the second loop can put every
        /// original back at its index after saving and leave the rendered pages as they were.
        /// </summary>
        private static XmlDocument SaveReportSnapshot(StiReport report)
        {
            Hashtable charts = new Hashtable();

            foreach (StiPage page in report.RenderedPages)
            {
                // Each page goes through RenderedPages.GetPage before its components are read or
                // replaced, in both loops.
                report.RenderedPages.GetPage(page);
                for (int index = 0; index < page.Components.Count; index++)
                {
                    StiComponent comp = page.Components[index];
                    if (comp is StiChart || comp is StiRichText || (comp is StiBarCode && StiOptions.Engine.RenderBarCodeAsBitmap))
                    {
                        // The image copies the component's rectangle, name, Guid and a clone of
                        // its border, so it occupies the same place and carries the same identity
                        // in the saved XML.
                        StiImage img = new StiImage(comp.ClientRectangle);
                        img.Name = comp.Name;
                        img.Guid = comp.Guid;
                        img.Stretch = true;
                        img.Smoothing = true;

                        // Declared inside the loop because GetImage takes zoom by ref, so each
                        // component starts again from the configured quality.
                        float zoom = 0;
                        switch (ImagesQuality)
                        {
                            case StiImagesQuality.Low:
                                zoom = 0.5f;
                                break;

                            case StiImagesQuality.Normal:
                                zoom = 1;
                                break;

                            case StiImagesQuality.High:
                                zoom = 2;
                                break;
                        }
                        
                        if (comp is StiChart)
                        {
                            img.PutImage((comp as StiChart).GetImage(ref zoom, StiExportFormat.ImagePng));
                            img.Border = (comp as StiChart).Border.Clone() as StiBorder;
                        }

                        if (comp is StiRichText)
                        {
                            img.PutImage((comp as StiRichText).GetImage(ref zoom, StiExportFormat.ImagePng));
                            img.Border = (comp as StiRichText).Border.Clone() as StiBorder;
                        }

                        if (comp is StiBarCode)
                        {
                            img.PutImage((comp as StiBarCode).GetImage(ref zoom, StiExportFormat.ImagePng));
                            img.Border = (comp as StiBarCode).Border.Clone() as StiBorder;
                        }

                        page.Components[index] = img;
                        charts[img] = comp;
                    }
                }
            }

            //saving in memory
            var xmldoc = new XmlDocument();
            var stream = new MemoryStream();
            report.SaveDocument(stream);
            stream.Position = 0;
            xmldoc.Load(stream);
            stream.Flush();
            stream.Close();

            // A template that has not become a document is marked with isDocument="False" on the
            // root element, which is the loaded document's last child.
            if (!report.IsDocument)
            {
                XmlAttribute attr = xmldoc.CreateAttribute("isDocument");
                attr.InnerText = "False";
                xmldoc.LastChild.Attributes.Append(attr);
            }

            //clear image
            foreach (StiPage page in report.RenderedPages)
            {
                report.RenderedPages.GetPage(page);
                for (int index = 0; index < page.Components.Count; index++)
                {
                    StiComponent comp = page.Components[index];
                    // Only substitutes placed by the first loop are keys, so every other component
                    // is left untouched.
                    if (charts.ContainsKey(comp))
                        page.Components[index] = charts[comp] as StiComponent;
                }
            }

            charts = null;

            return xmldoc;
        }

        /// <summary>
        /// Serializes the template with the XML save service into memory and reloads it as an
        /// XmlDocument for embedding.
        /// </summary>
        private static XmlDocument SaveReportTemplate(StiReport report)
        {
            var xmldoc = new XmlDocument();
            var stream = new MemoryStream();
            report.Save(new StiXmlReportSLService(), stream);
            stream.Position = 0;
            xmldoc.Load(stream);
            stream.Flush();
            stream.Close();

            return xmldoc;
        }

        /// <summary>
        /// Builds an Interactions document with one Page element per rendered page and one
        /// Component element per component that has an Interaction object. Each sorted data band
        /// that is referenced gets one DataBand element listing its current sort entries. Returns
        /// null unless at least one component has sorting with a column or drill-down with a target
        /// page or report.
        /// </summary>
        public static XmlDocument GetInteractions(StiReport report)
        {
            var xmldoc = new XmlDocument();

            XmlElement root = xmldoc.CreateElement("Interactions");
            xmldoc.AppendChild(root);

            XmlElement xmlPage = null;
            XmlElement xmlComp = null;
            var hasInteraction = false;
            var index = 0;
            var dataBands = new Hashtable();

            //page loop
            foreach (StiPage page in report.RenderedPages)
            {
                xmlPage = xmldoc.CreateElement("Page");
                xmlPage.SetAttribute("index", index.ToString());
                root.AppendChild(xmlPage);

                var compIndex = 0;

                //components loop
                foreach (StiComponent comp in ((StiContainer)page).GetComponents())
                {
                    var iinteraction = comp as IStiInteraction;

                    if (iinteraction != null && iinteraction.Interaction != null)
                    {
                        StiInteraction interaction = iinteraction.Interaction;

                        xmlComp = xmldoc.CreateElement("Component");
                        xmlComp.SetAttribute("index", compIndex.ToString());

                        //Sorting
                        if (interaction.SortingEnabled && !string.IsNullOrEmpty(interaction.SortingColumn))
                        {
                            hasInteraction = true;

                            var sortDataBandName = interaction.GetSortDataBandName();
                            // Each band's sort list is collected once, and its entries are joined
                            // with ";", so a Sort of {"ASC", "Name"} becomes "ASC;Name".
                            if (!dataBands.ContainsKey(sortDataBandName))
                            {
                                dataBands[sortDataBandName] = string.Empty;
                                var dataBand = report.GetComponentByName(sortDataBandName) as StiDataBand;
                                foreach (var item in dataBand.Sort)
                                {
                                    if ((string)dataBands[sortDataBandName] == string.Empty)
                                        dataBands[sortDataBandName] = item;
                                    else
                                        dataBands[sortDataBandName] += ";" + item;
                                }
                            }

                            // Direction is sent as its enum name; a value outside these three
                            // leaves it empty.
                            var direction = string.Empty;
                            switch (interaction.SortingDirection)
                            {
                                case StiInteractionSortDirection.Ascending:
                                    direction = "Ascending";
                                    break;

                                case StiInteractionSortDirection.Descending:
                                    direction = "Descending";
                                    break;

                                case StiInteractionSortDirection.None:
                                    direction = "None";
                                    break;
                            }

                            xmlComp.SetAttribute("sortingEnabled", interaction.SortingEnabled.ToString());
                            // Column and drill-down report names are escaped with
                            // XmlConvert.EncodeName, so the client sees the encoded form; for
                            // example, a space becomes _x0020_.
                            xmlComp.SetAttribute("column", XmlConvert.EncodeName(interaction.SortingColumn));
                            xmlComp.SetAttribute("sortingIndex", interaction.SortingIndex.ToString());
                            xmlComp.SetAttribute("direction", direction);
                        }

                        //DrillDown
                        if (interaction.DrillDownEnabled)
                        {
                            if (interaction.DrillDownPage != null || !string.IsNullOrEmpty(interaction.DrillDownReport))
                            {
                                hasInteraction = true;

                                var pageGuid = string.Empty;
                                // A drill-down to another report file has no page, so pageGuid is
                                // sent empty.
                                if (interaction.DrillDownPage != null) pageGuid = interaction.DrillDownPage.Guid;

                                xmlComp.SetAttribute("drillDownEnabled", interaction.DrillDownEnabled.ToString());
                                xmlComp.SetAttribute("pageGuid", pageGuid);
                                xmlComp.SetAttribute("reportFile", XmlConvert.EncodeName(interaction.DrillDownReport));
                            }
                        }

                        // Appended even when neither sorting nor drill-down added attributes, so
                        // every component with an Interaction object gets an element.
                        xmlPage.AppendChild(xmlComp);
                    }

                    // Counted for every component, not only interactive ones, so index matches the
                    // component's position in GetComponents() and indexes skip components without
                    // interactions.
                    compIndex++;
                }

                index++;
            }

            foreach (var dataBandName in dataBands.Keys)
            {
                xmlComp = xmldoc.CreateElement("DataBand");
                xmlComp.SetAttribute("name", XmlConvert.EncodeName(dataBandName as string));
                xmlComp.SetAttribute("sort", (string)dataBands[dataBandName]);
                root.AppendChild(xmlComp);
            }

            if (hasInteraction) return xmldoc;
            return null;
        }

        /// <summary>
        /// For variables requested from the user and initialized by an expression, stores the value
        /// the report currently holds under that name and switches InitBy to Value. The report
        /// later saved to the cache therefore carries the fixed value.
        /// </summary>
        private static void CheckForInitByExpression(StiReport report)
        {
            foreach (StiVariable var in report.Dictionary.Variables)
            {
                if (var.RequestFromUser && var.InitBy == StiVariableInitBy.Expression)
                {
                    var.ValueObject = report[var.Name];
                    var.InitBy = StiVariableInitBy.Value;
                }
            }
        }

        /// <summary>
        /// Returns an ErrorList document with elements Error1, Error2 and so on, each holding the
        /// file name, line, column, number and text of one compiler error. It returns an empty
        /// string when there are no compiler results or no errors; callers send any non-empty
        /// result to the client in place of the report.
        /// </summary>
        private static string GetErrorList(StiReport report)
        {
            if (report.CompilerResults != null && report.CompilerResults.Errors.Count > 0)
            {
                var xmldoc = new XmlDocument();
                XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmldoc.AppendChild(xmldecl);

                XmlElement element1;

                XmlElement root = xmldoc.CreateElement("ErrorList");
                xmldoc.AppendChild(root);

                var index = 0;
                foreach (CompilerError error in report.CompilerResults.Errors)
                {
                    index++;
                    element1 = xmldoc.CreateElement("Error" + index.ToString());
                    root.AppendChild(element1);

                    var element2 = xmldoc.CreateElement("FileName");
                    element2.InnerText = error.FileName;
                    element1.AppendChild(element2);

                    element2 = xmldoc.CreateElement("Line");
                    element2.InnerXml = error.Line.ToString();
                    element1.AppendChild(element2);

                    element2 = xmldoc.CreateElement("Column");
                    element2.InnerXml = error.Column.ToString();
                    element1.AppendChild(element2);

                    element2 = xmldoc.CreateElement("ErrorNumber");
                    element2.InnerText = error.ErrorNumber;
                    element1.AppendChild(element2);

                    element2 = xmldoc.CreateElement("ErrorText");
                    element2.InnerText = error.ErrorText;
                    element1.AppendChild(element2);
                }

                return xmldoc.OuterXml;
            }

            return string.Empty;
        }

        /// <summary>
        /// Renders the first component of the first page at zoom 0.5 as PNG when it is a chart or
        /// rich text; any other component, or a missing report, yields an empty result.
        /// </summary>
        public static DorlaRelActionResult GetComponentImageResult(StiRequestParams requestParams)
        {
            if (requestParams.Report != null)
            {
                requestParams.Report.IsPageDesigner = true;
                var chart = (requestParams.Report.Pages[0] as StiPage).Components[0] as StiChart;
                var rtf = (requestParams.Report.Pages[0] as StiPage).Components[0] as StiRichText;

                var zoom = 0.5f;
                Image image = null;
                if (chart != null)
                    image = chart.GetImage(ref zoom, StiExportFormat.ImagePng);

                if (rtf != null)
                    image = rtf.GetImage(ref zoom, StiExportFormat.ImagePng);

                if (image != null)
                {
                    var stream = new MemoryStream();
                    image.Save(stream, ImageFormat.Png);
                    return new DorlaRelActionResult(stream, "image/png");
                }
            }

            return new DorlaRelActionResult();
        }

        /// <summary>
        /// Returns the report's generated source code as a string result, or the empty-report
        /// result when the request carries no report.
        /// </summary>
        public static DorlaRelActionResult GetReportCodeResult(StiRequestParams requestParams)
        {
            if (requestParams.Report == null)
                return DorlaRelActionResult.EmptyReportResult();

            var result = requestParams.Report.SaveReportSourceCode();
            return DorlaRelActionResult.StringResult(requestParams, result);
        }

        /// <summary>
        /// Wraps the saved template in a Container with an optional ErrorString, the IsModified
        /// flag and the template. LastChild is the saved document's root element, so any XML
        /// declaration is left out.
        /// </summary>
        public static DorlaRelActionResult GetReportTemplateResult(StiRequestParams requestParams, StiReport report, string errorString)
        {
            if (report == null)
                return DorlaRelActionResult.EmptyReportResult();

            XmlElement element;
            XmlDocument xml = SaveReportTemplate(report);

            var xmldoc = new XmlDocument();
            XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xmldoc.AppendChild(xmldecl);

            XmlElement root = xmldoc.CreateElement("Container");
            xmldoc.AppendChild(root);

            if (!string.IsNullOrEmpty(errorString))
            {
                element = xmldoc.CreateElement("ErrorString");
                element.InnerText = errorString;
                root.AppendChild(element);
            }

            element = xmldoc.CreateElement("IsModified");
            element.InnerText = report.IsModified.ToString();
            root.AppendChild(element);

            element = xmldoc.CreateElement("ReportTemplate");
            element.InnerXml = xml.LastChild.OuterXml;
            root.AppendChild(element);

            return DorlaRelActionResult.StringResult(requestParams, xmldoc.OuterXml);
        }

        /// <summary>
        /// The Container holds the snapshot, marked with type DrillDown or Sorting for those
        /// actions. When GetInteractions found any, it also holds the Page and DataBand elements
        /// under Interactions.
        /// </summary>
        public static DorlaRelActionResult GetReportSnapshotResult(StiRequestParams requestParams, StiReport report)
        {
            if (report == null)
                return DorlaRelActionResult.EmptyReportResult();

            // Only a first GetReport on a template compiles and renders it here; other actions arrive
            // with a report already prepared by GetInteractionResult.
            if (!report.IsDocument && requestParams.Action == StiAction.GetReport)
            {
                // These are the same compile, error-check and dialog-info steps as in
                // GetInteractionResult, without parameters, sorting, drill-down or caching.
                report = StiReportHelper.GetCompiledReport(report);
                string errorString = GetErrorList(report);
                if (!string.IsNullOrEmpty(errorString)) return DorlaRelActionResult.StringResult(requestParams, errorString);

                StiVariablesHelper.FillDialogInfoItems(report);
                if (!report.IsRendered) report.Render(false);
            }

            // Interactions are read before SaveReportSnapshot, which temporarily swaps some
            // components for images.
            XmlDocument inter = GetInteractions(report);
            XmlDocument xml = SaveReportSnapshot(report);

            var xmldoc = new XmlDocument();
            XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xmldoc.AppendChild(xmldecl);

            XmlElement root = xmldoc.CreateElement("Container");
            xmldoc.AppendChild(root);

            XmlElement element = xmldoc.CreateElement("ReportSnapshot");
            if (requestParams.Action == StiAction.DrillDown)
                element.SetAttribute("type", "DrillDown");

            if (requestParams.Action == StiAction.Sorting)
                element.SetAttribute("type", "Sorting");

            element.InnerXml = xml.LastChild.OuterXml;
            root.AppendChild(element);

            if (inter != null)
            {
                element = xmldoc.CreateElement("Interactions");
                // InnerXml takes the children of the Interactions root, not the root itself, so
                // they are not nested twice.
                element.InnerXml = inter.LastChild.InnerXml;
                root.AppendChild(element);
            }

            return DorlaRelActionResult.StringResult(requestParams, xmldoc.OuterXml);
        }

        /// <summary>
        /// Returns string value with interaction info and XML with rendered report
        /// </summary>
        /// <param name="requestParams"></param>
        /// <param name="report"></param>
        public static DorlaRelActionResult GetInteractionResult(StiRequestParams requestParams, StiReport report)
        {
            // Reports that are already rendered documents skip preparation and go straight to the
            // snapshot; templates are compiled, parameterized, rendered, drilled down and cached
            // first.
            if (!report.IsDocument)
            {
                report = StiReportHelper.GetCompiledReport(report);

                if (requestParams.Cache.Mode == StiServerCacheMode.ObjectCache ||
                    requestParams.Cache.Mode == StiServerCacheMode.ObjectSession)
                {
                    if (requestParams.Interaction.DrillDown.Count > 0)
                    {
                        // Create shadow copy of report for modify it.
                        report = StiReportCopier.CloneReport(report, true);
                    }
                }

                // Compiler errors end the request here, before variables or rendering, and are
                // returned as the ErrorList XML.
                string errorString = GetErrorList(report);
                if (!string.IsNullOrEmpty(errorString)) 
                    return DorlaRelActionResult.StringResult(requestParams, errorString);

                StiVariablesHelper.FillDialogInfoItems(report);
                // Request variables are applied for both Variables and Sorting actions, so a sort
                // request keeps the user's parameter values; sorting itself is applied only for
                // Sorting.
                if (requestParams.Action == StiAction.Variables || requestParams.Action == StiAction.Sorting)
                    StiVariablesHelper.ApplyReportParameters(report, requestParams.Interaction.Variables);

                if (requestParams.Action == StiAction.Sorting)
                    StiReportHelper.ApplySorting(report, requestParams.Interaction.Sorting);

                if (!report.IsRendered)
                {
                    try
                    {
                        // IsPreviewDialogs is on only for this Render call. A render failure
                        // returns its message as an error result, and nothing is cached.
                        report.IsPreviewDialogs = true;
                        report.Render(false);
                        report.IsPreviewDialogs = false;
                    }
                    catch (Exception e)
                    {
                        return DorlaRelActionResult.ErrorResult(requestParams, e.Message);
                    }
                }

                if (requestParams.Interaction.DrillDown.Count > 0)
                {
                    StiReport reportDrillDown = report;
                    // Each row drills from the previous result, starting at the main report, which
                    // is also passed on every call. With two rows the chain is report, first
                    // level, second level, and the last level becomes the report that is cached
                    // and returned.
                    foreach (Hashtable row in requestParams.Interaction.DrillDown)
                    {
                        reportDrillDown = StiReportHelper.ApplyDrillDown(report, reportDrillDown, row);
                    }

                    report = reportDrillDown;
                }

                // Runs after rendering and drill-down and before caching, so the cached report
                // stores the variable values computed for this request.
                CheckForInitByExpression(report);

                // Save in cache.
                requestParams.Cache.Helper.SaveReportInternal(requestParams, report);
            }

            return GetReportSnapshotResult(requestParams, report);
        }
        #endregion
    }
}
