/*
 * Turns report templates and rendered reports into XML snapshots for a web viewer, and applies the
 * viewer's requests to them. GetReportSnapshot is the main path: it reads an XML request, compiles
 * the report if needed, applies interactive sorting and variable values or a drill-down, renders,
 * and then wraps the saved document and an interaction map in a Container element. GetReportObject
 * reads that Container shape back into a report. The interaction map records page and component
 * positions. ApplyDrillDown later resolves those same positions against the rendered pages, so
 * both sides must enumerate components in the same order. All members are static and share only
 * the fixed en-US culture used for parsing dates.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.IO;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Viewer;


namespace  Stimulsoft.Report.WebFx
{
    /// <summary>
    /// Static helper with no instance state; every member takes the report it works on as an
    /// argument.
    /// </summary>
    internal class StiReportClass
    {
        /// <summary>
        /// Dates and times from requests are parsed with this fixed culture whatever the server
        /// culture is, while numbers use the current culture's decimal separator (see
        /// SetVariableValue).
        /// </summary>
        static CultureInfo en_us_culture = CultureInfo.CreateSpecificCulture("en-US");


		/// <summary>
		/// Builds a report from a Container document such as the one GetReportSnapshot produces.
		/// Each ReportTemplate child is loaded as a template and each ReportSnapshot child as a
		/// rendered document, in document order, all into the same StiReport. With neither child,
		/// an empty report is returned. Other child names are ignored.
		/// </summary>
		public static StiReport GetReportObject(string stringData)
		{
            StiReport report = new StiReport();
            byte[] data;


            XmlDocument doc = new XmlDocument();
            // Clearing the resolver means DTDs and external entities referenced by the incoming
            // string are not fetched while it is parsed.
            doc.XmlResolver = null;
            doc.LoadXml(stringData);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                switch (node.Name)
                {
                    case "ReportTemplate":
                        // InnerXml is the template's root element without a declaration, so a
                        // UTF-8 declaration is prepended before the text is turned into bytes for
                        // Load.
                        stringData = "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>" + node.InnerXml;
                        data = Encoding.UTF8.GetBytes(stringData);
                        report.Load(data);
                        break;

                    case "ReportSnapshot":
                        // Same wrapping as the template case. Here InnerXml is the saved document
                        // root that GetReportSnapshot placed inside ReportSnapshot, and it goes to
                        // LoadDocument instead of Load.
                        stringData = "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>" + node.InnerXml;
                        data = Encoding.UTF8.GetBytes(stringData);
                        report.LoadDocument(data);
                        break;
                }
            }

            return report;
		}

        /// <summary>
        /// Saves the rendered report as XML after temporarily swapping hard-to-serialize components
        /// for PNG images. The components swapped are charts, rich text, barcodes when
        /// RenderBarCodeAsBitmap is set, and text with a non-zero angle. Work runs in three passes:
        /// swap, save, restore. The restore pass puts every original component back at its index,
        /// so the in-memory rendered pages are unchanged once the method returns.
        /// </summary>
        private static XmlDocument SaveReportSnapshot(StiReport report)
        {
            // Maps each placeholder image to the component it replaced. Keys are the placeholder
            // objects themselves, so the restore pass finds them by reference.
            Hashtable chartsConvertResult = new Hashtable();

            #region Load charts from Report
            foreach (StiPage page in report.RenderedPages)
            {
                // Called on each page before its component list is read, in both the swap and
                // restore passes.
                report.RenderedPages.GetPage(page);
                for (int index = 0; index < page.Components.Count; index++)
                {
                    StiComponent comp = page.Components[index];

                    if ((comp is StiChart) || (comp is StiRichText) ||
                        comp is StiBarCode && StiOptions.Engine.RenderBarCodeAsBitmap || comp is StiText && (comp as StiText).Angle != 0)
                    {
                        #region Replace chart to image
                        // The placeholder copies the component's client rectangle, name and guid,
                        // so the saved page keeps the same geometry and identity. Stretch makes
                        // the bitmap fill that rectangle.
                        StiImage dummy = new StiImage(comp.ClientRectangle);
                        dummy.Name = comp.Name;
                        dummy.Guid = comp.Guid;
                        dummy.Stretch = true;
                        dummy.Smoothing = true;

                        // Zoom is the bitmap scale passed to GetImage. Low, Normal and High give
                        // 0.5, 1 and 2, so a High-quality bitmap has twice the pixel size of the
                        // Normal one.
                        float zoom = 0f;
                        switch (DorlaRelViewerFxOptions.Print.ImageQuality)
                        {
                            case DorlaRelViewerFxOptions.StiImageQuality.Low:
                                zoom = 0.5f;
                                break;

                            case DorlaRelViewerFxOptions.StiImageQuality.Normal:
                                zoom = 1f;
                                break;

                            case DorlaRelViewerFxOptions.StiImageQuality.High:
                                zoom = 2f;
                                break;
                        }
                        
                        // These checks repeat the type tests of the outer condition. Each branch
                        // renders the component to PNG and clones its border, so the placeholder
                        // keeps the frame the original would have drawn.
                        if (comp is StiChart)
                        {
                            dummy.Image = (comp as StiChart).GetImage(ref zoom, StiExportFormat.ImagePng);
                            dummy.Border = (comp as StiChart).Border.Clone() as StiBorder;
                        }
                        if (comp is StiBarCode)
                        {
                            dummy.Image = (comp as StiBarCode).GetImage(ref zoom, StiExportFormat.ImagePng);
                            dummy.Border = (comp as StiBarCode).Border.Clone() as StiBorder;
                        }
                        if (comp is StiRichText)
                        {
                            dummy.Image = (comp as StiRichText).GetImage(ref zoom, StiExportFormat.ImagePng);
                            dummy.Border = (comp as StiRichText).Border.Clone() as StiBorder;
                        }
                        if (comp is StiText && (comp as StiText).Angle != 0)
                        {
                            dummy.Image = (comp as StiText).GetImage(ref zoom, StiExportFormat.ImagePng);
                            dummy.Border = (comp as StiText).Border.Clone() as StiBorder;
                        }

                        // Replacing by index, not by removing and inserting, keeps the component
                        // order intact. GetInteractions and ApplyDrillDown address components by
                        // that order.
                        page.Components[index] = dummy;
                        chartsConvertResult[dummy] = comp;
                        #endregion
                    }
                }
            }
            #endregion

            #region Save Report
            XmlDocument xml = new XmlDocument();
            using (Stream stream = new MemoryStream())
            {
                // SaveDocument writes into the memory stream. The stream is then rewound to the
                // start so XmlDocument.Load reads the whole document.
                report.SaveDocument(stream);
                stream.Position = 0;
                xml.Load(stream);
                stream.Flush();
                stream.Close();

                // For a report that was rendered rather than loaded as a document,
                // isDocument="False" is added to the root element. LastChild is the root because
                // the declaration, if any, comes first.
                if (!report.IsDocument)
                {
                    XmlAttribute isDocumentAttr = xml.CreateAttribute("isDocument");
                    isDocumentAttr.InnerText = "False";
                    xml.LastChild.Attributes.Append(isDocumentAttr);
                }
            }
            #endregion

            #region Remove charts from Report
            foreach (StiPage page in report.RenderedPages)
            {
                report.RenderedPages.GetPage(page);
                for (int index = 0; index < page.Components.Count; index++)
                {
                    StiComponent dummy = page.Components[index];
                    // Only positions holding a placeholder created above match a key. Every other
                    // component is left as it is.
                    if (chartsConvertResult.ContainsKey(dummy))
                    {
                        page.Components[index] = chartsConvertResult[dummy] as StiComponent;
                    }
                }
            }
            chartsConvertResult = null;
            #endregion

            return xml;
        }


        #region Interactions
        /// <summary>
        /// Checks the template pages, not the rendered ones, for any component whose interaction
        /// would make GetInteractions report something. A component counts if it has sorting
        /// enabled with a column, or drill-down enabled with a target page or report file. Returns
        /// at the first match, and false when none is found or the report has no pages.
        /// </summary>
        public static bool IsInteractionsPresent(StiReport report)
        {
            foreach (StiPage page in report.Pages)
            {
                foreach (StiComponent component in page.GetComponents())
                {
                    StiComponent iComponent = component as StiComponent;
                    if (iComponent == null || iComponent.Interaction == null) continue;

                    StiInteraction interaction = iComponent.Interaction as StiInteraction;

                    if (interaction.SortingEnabled && !String.IsNullOrEmpty(interaction.SortingColumn))
                        return true;

                    if (interaction.DrillDownEnabled)
                    {
                        if (interaction.DrillDownPage != null || !String.IsNullOrEmpty(interaction.DrillDownReport))
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the Interactions document describing where sorting and drill-down can happen on
        /// the rendered pages. There is one Page element per rendered page and one Component
        /// element per interactive component, followed by one DataBand element per band that has a
        /// sortable column. Returns null when no component has usable sorting or drill-down, so
        /// GetReportSnapshot then omits the Interactions element.
        /// </summary>
        private static XmlDocument GetInteractions(StiReport report)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement interactions = doc.CreateElement("Interactions");
            doc.AppendChild(interactions);

            #region Page

            XmlElement page = null;
            XmlElement component = null;

            bool isPresent = false;
            int pageIndex = 0;

            // Keyed by data band name, holding the band's current Sort array joined with ';'. Each
            // band is read once even when several headers sort it.
            Hashtable databandSortHashtable = new Hashtable();

            foreach (StiPage p in report.RenderedPages)
            {
                #region Page

                page = doc.CreateElement("Page");
                page.SetAttribute("index", pageIndex.ToString());
                interactions.AppendChild(page);

                #endregion

                #region Components

                // Counts every component returned by GetComponents, not only interactive ones. The
                // index therefore matches the position ApplyDrillDown later looks up with
                // page2.GetComponents()[componentIndex].
                int componentIndex = 0;

                foreach (StiComponent c in p.GetComponents())
                {
                    IStiInteraction iComponent = c as IStiInteraction;

                    if (iComponent == null || iComponent.Interaction == null)
                    {
                        componentIndex++;
                        continue;
                    }

                    StiInteraction interaction = iComponent.Interaction as StiInteraction;

                    #region Component

                    // A Component element is appended for every component that has an interaction
                    // object, even when neither block below adds attributes. In that case it
                    // carries only its index.
                    component = doc.CreateElement("Component");
                    component.SetAttribute("index", componentIndex.ToString());

                    #endregion

                    #region Sorting

                    if (interaction.SortingEnabled && !String.IsNullOrEmpty(interaction.SortingColumn))
                    {
                        isPresent = true;

                        string dataBandName = interaction.GetSortDataBandName();

                        if (!databandSortHashtable.ContainsKey(dataBandName))
                        {
                            // The empty string both marks the band as seen and acts as the
                            // "nothing appended yet" state for the join below. For example, Sort
                            // {"ASC","Name"} becomes "ASC;Name".
                            databandSortHashtable[dataBandName] = string.Empty;

                            StiDataBand databand = report.GetComponentByName(dataBandName) as StiDataBand;

                            foreach (string str in databand.Sort)
                            {
                                if ((string)databandSortHashtable[dataBandName] == string.Empty)
                                    databandSortHashtable[dataBandName] = str;
                                else
                                    databandSortHashtable[dataBandName] += ";" + str;
                            }
                        }

                        string direction = string.Empty;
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

                        component.SetAttribute("sortingEnabled", interaction.SortingEnabled.ToString());
                        // Column and report file names are XML-name encoded.
                        // ApplyInteractionSorting decodes band names, and FindDrillDownReport
                        // accepts the encoded form of a report file.
                        component.SetAttribute("column", System.Xml.XmlConvert.EncodeName(interaction.SortingColumn));
                        component.SetAttribute("sortingIndex", interaction.SortingIndex.ToString());
                        component.SetAttribute("direction", direction);
                    }

                    #endregion

                    #region DrillDown

                    if (interaction.DrillDownEnabled)
                    {
                        if (interaction.DrillDownPage != null || !String.IsNullOrEmpty(interaction.DrillDownReport))
                        {
                            isPresent = true;

                            string pageGuid = string.Empty;
                            // Drill-down may target either a page of the same report, identified
                            // by its guid, or a separate report file. When only a file is set,
                            // pageGuid stays empty.
                            if (interaction.DrillDownPage != null)
                                pageGuid = interaction.DrillDownPage.Guid;

                            component.SetAttribute("drillDownEnabled", interaction.DrillDownEnabled.ToString());
                            component.SetAttribute("pageGuid", pageGuid);
                            component.SetAttribute("reportFile", System.Xml.XmlConvert.EncodeName(interaction.DrillDownReport));
                        }
                    }

                    #endregion

                    page.AppendChild(component);
                    componentIndex++;
                }
                #endregion

                pageIndex++;
            }
            #endregion

            #region Write DataBand info

            // Band sort states are written after all pages. The client can send them back as
            // DataBand nodes, which ApplyInteractionSorting splits on ';' to restore Sort.
            foreach (string key in databandSortHashtable.Keys)
            {
                page = doc.CreateElement("DataBand");
                page.SetAttribute("name", System.Xml.XmlConvert.EncodeName(key));
                page.SetAttribute("sort", (string)databandSortHashtable[key]);
                interactions.AppendChild(page);
            }
            #endregion

            if (isPresent)
            {
                return doc;
            }

            return null;
        }
        #endregion

        #region DrillDown
        /// <summary>
        /// Fills dialog items for user-requested variables whose items come from data columns. The
        /// dictionary is connected only when at least one such variable exists, and it is
        /// disconnected right after the fill, so data sources stay open just for that step.
        /// </summary>
        private static void FillDialogInfoItems(StiReport report)
        {
            bool fillNeed = false;

            foreach (StiVariable var in report.Dictionary.Variables)
            {
                if (var.RequestFromUser && (var.DialogInfo.ItemsInitializationType == StiItemsInitializationType.Columns))
                {
                    fillNeed = true;
                    break;
                }
            }

            if (fillNeed)
            {
                report.Dictionary.Connect();
                StiVariableHelper.FillItemsOfVariables(report);
                report.Dictionary.Disconnect();
            }
        }

        /// <summary>
        /// After a render, freezes each user-requested, expression-initialized variable. The value
        /// the report currently holds is copied into ValueObject and InitBy is switched to Value,
        /// so the saved report carries that value instead of the expression.
        /// </summary>
        private static void CheckForInitByExpression(StiReport report)
        {
            foreach (StiVariable variable in report.Dictionary.Variables)
            {
                if (variable.RequestFromUser && variable.InitBy == StiVariableInitBy.Expression)
                {
                    variable.ValueObject = report[variable.Name];
                    variable.InitBy = StiVariableInitBy.Value;
                }
            }
        }

        /// <summary>
        /// Applies the request's VariablesList to the report's dictionary variables. Child element
        /// names are XML-name encoded variable names, and nodes naming no variable are skipped.
        /// Setting IsRendered to false at the end makes GetReportSnapshot render again with the new
        /// values.
        /// </summary>
        public static void ApplyReportParameters(StiReport report, XmlNode variablesList)
        {
            foreach (XmlNode node in variablesList)
            {
                string name = XmlConvert.DecodeName(node.Name);
                StiVariable variable = report.Dictionary.Variables[name];

                if (variable != null)
                {
                    // List-typed variables receive the node's whole outer XML, whose children are
                    // the items that SetVariableValue parses. All other types receive the decoded
                    // inner text.
                    string value = StiTypeFinder.FindInterface(variable.Type, typeof(IStiList))
                        ? node.OuterXml
                        : XmlConvert.DecodeName(node.InnerText);

                    // isNull="true" (case-insensitive) passes null. A string variable then stores
                    // null, and a value type falls back to the default described in
                    // SetVariableValue.
                    if (node.Attributes["isNull"] != null && node.Attributes["isNull"].Value.ToLower() == "true")
                    {
                        value = null;
                    }
                    
                    SetVariableValue(report, name, value, variable.Type);
                }
            }

            report.IsRendered = false;
        }

        /// <summary>
        /// Converts the request text to the variable's CLR type, either scalar, range or list, and
        /// stores it through the report indexer. Each branch returns after storing. An unmatched
        /// type stores nothing. Parsing uses TryParse, which resets its out argument to the type's
        /// default on failure, so bad or null text yields 0, false, '\0', DateTime.MinValue or
        /// TimeSpan.Zero rather than the initializer written before the call.
        /// </summary>
        private static void SetVariableValue(StiReport report, string variableName, string stringValue, Type type)
        {
            var culture = CultureInfo.CurrentCulture;
            var numberSeparator = culture.NumberFormat.NumberDecimalSeparator;

            if (type == typeof(string))
            {
                report[variableName] = stringValue;
                return;
            }

            #region Value
            if (type == typeof(float) || type == typeof(float?))
            {
                var value = 0f;
                // Both '.' and ',' are first turned into ',' and then into the current culture's
                // separator. With separator ".", the text "1,5" becomes "1.5". With separator ",",
                // the text "1.5" becomes "1,5". Both parse as 1.5. The null check keeps Replace
                // from being called on null.
                float.TryParse((stringValue ?? string.Empty).Replace(".", ",").Replace(",", numberSeparator), out value);
                report[variableName] = value;
                return;
            }

            if (type == typeof(double) || type == typeof(double?))
            {
                var value = 0d;
                double.TryParse((stringValue ?? string.Empty).Replace(".", ",").Replace(",", numberSeparator), out value);
                report[variableName] = value;
                return;
            }

            if (type == typeof(decimal) || type == typeof(decimal?))
            {
                var value = 0m;
                decimal.TryParse((stringValue ?? string.Empty).Replace(".", ",").Replace(",", numberSeparator), out value);
                report[variableName] = value;
                return;
            }

            // Integer types are parsed with the current culture and no separator rewriting, so
            // "1.5" fails and stores 0.
            if (type == typeof(int) || type == typeof(int?))
            {
                var value = 0;
                int.TryParse(stringValue, out value);
                report[variableName] = value;
                return;
            }

            if (type == typeof(uint) || type == typeof(uint?))
            {
                var value = 0u;
                uint.TryParse(stringValue, out value);
                report[variableName] = value;
                return;
            }

            if (type == typeof(short) || type == typeof(short?))
            {
                var value = (short)0;
                short.TryParse(stringValue, out value);
                report[variableName] = value;
                return;
            }

            if (type == typeof(ushort) || type == typeof(ushort?))
            {
                var value = (ushort)0;
                ushort.TryParse(stringValue, out value);
                report[variableName] = value;
                return;
            }

            if (type == typeof(long) || type == typeof(long?))
            {
                var value = 0L;
                long.TryParse(stringValue, out value);
                report[variableName] = value;
                return;
            }

            if (type == typeof(ulong) || type == typeof(ulong?))
            {
                var value = 0ul;
                ulong.TryParse(stringValue, out value);
                report[variableName] = value;
                return;
            }

            if (type == typeof(byte) || type == typeof(byte?))
            {
                var value = (byte)0;
                byte.TryParse(stringValue, out value);
                report[variableName] = value;
                return;
            }

            if (type == typeof(sbyte) || type == typeof(sbyte?))
            {
                var value = (sbyte)0;
                sbyte.TryParse(stringValue, out value);
                report[variableName] = value;
                return;
            }

            // char.TryParse accepts exactly one character. Empty or longer text stores '\0'.
            if (type == typeof(char) || type == typeof(char?))
            {
                var value = ' ';
                char.TryParse(stringValue, out value);
                report[variableName] = value;
                return;
            }

            // bool.TryParse accepts "true" or "false" in any letter case. Anything else, such as
            // "1", stores false.
            if (type == typeof(bool) || type == typeof(bool?))
            {
                var value = false;
                bool.TryParse(stringValue, out value);
                report[variableName] = value;
                return;
            }

            // Dates use the fixed en-US culture, so "03/04/2024" is read month first, as 4 March.
            if (type == typeof(DateTime) || type == typeof(DateTime?))
            {
                var value = DateTime.Now;
                DateTime.TryParse(stringValue, en_us_culture, DateTimeStyles.None, out value);
                report[variableName] = value;
                return;
            }

            if (type == typeof(TimeSpan) || type == typeof(TimeSpan?))
            {
                var value = TimeSpan.Zero;
                TimeSpan.TryParse(stringValue, out value);
                report[variableName] = value;
                return;
            }

            if (type == typeof(Guid) || type == typeof(Guid?))
            {
                // new Guid throws on null or malformed text. The catch turns either case into
                // Guid.Empty.
                Guid value;
                try
                {
                    value = new Guid(stringValue);
                }
                catch
                {
                    value = Guid.Empty;
                }
                report[variableName] = value;
                return;
            }
            #endregion

            #region Range
            if (type == typeof(StringRange))
            {
                // Range text is comma separated. The first field is ignored, and fields 1 and 2
                // are the two bounds, each XML-name decoded after splitting. "x,a,b" gives the
                // range a..b. Splitting happens before decoding, so an encoded comma inside a
                // bound does not split it.
                string[] values = stringValue.Split(',');
                report[variableName] = new StringRange(XmlConvert.DecodeName(values[1]), XmlConvert.DecodeName(values[2]));
                return;
            }

            if (type == typeof(FloatRange))
            {
                string[] values = stringValue.Split(',');

                float value1 = 0;
                float value2 = 0;

                // Each bound gets the same separator rewriting as the scalar float branch.
                float.TryParse(XmlConvert.DecodeName(values[1]).Replace(".", ",").Replace(",", numberSeparator), out value1);
                float.TryParse(XmlConvert.DecodeName(values[2]).Replace(".", ",").Replace(",", numberSeparator), out value2);

                report[variableName] = new FloatRange(value1, value2);
                return;
            }

            if (type == typeof(DoubleRange))
            {
                string[] values = stringValue.Split(',');

                double value1 = 0;
                double value2 = 0;

                double.TryParse(XmlConvert.DecodeName(values[1]).Replace(".", ",").Replace(",", numberSeparator), out value1);
                double.TryParse(XmlConvert.DecodeName(values[2]).Replace(".", ",").Replace(",", numberSeparator), out value2);

                report[variableName] = new DoubleRange(value1, value2);
                return;
            }

            if (type == typeof(DecimalRange))
            {
                string[] values = stringValue.Split(',');

                decimal value1 = 0;
                decimal value2 = 0;

                decimal.TryParse(XmlConvert.DecodeName(values[1]).Replace(".", ",").Replace(",", numberSeparator), out value1);
                decimal.TryParse(XmlConvert.DecodeName(values[2]).Replace(".", ",").Replace(",", numberSeparator), out value2);

                report[variableName] = new DecimalRange(value1, value2);
                return;
            }

            if (type == typeof(IntRange))
            {
                string[] values = stringValue.Split(',');

                int value1 = 0;
                int value2 = 0;

                int.TryParse(XmlConvert.DecodeName(values[1]), out value1);
                int.TryParse(XmlConvert.DecodeName(values[2]), out value2);

                report[variableName] = new IntRange(value1, value2);
                return;
            }

            if (type == typeof(ShortRange))
            {
                string[] values = stringValue.Split(',');

                short value1 = 0;
                short value2 = 0;

                short.TryParse(XmlConvert.DecodeName(values[1]), out value1);
                short.TryParse(XmlConvert.DecodeName(values[2]), out value2);

                report[variableName] = new ShortRange(value1, value2);
                return;
            }

            if (type == typeof(LongRange))
            {
                string[] values = stringValue.Split(',');

                long value1 = 0;
                long value2 = 0;

                long.TryParse(XmlConvert.DecodeName(values[1]), out value1);
                long.TryParse(XmlConvert.DecodeName(values[2]), out value2);

                report[variableName] = new LongRange(value1, value2);
                return;
            }

            if (type == typeof(ByteRange))
            {
                string[] values = stringValue.Split(',');

                byte value1 = 0;
                byte value2 = 0;

                byte.TryParse(XmlConvert.DecodeName(values[1]), out value1);
                byte.TryParse(XmlConvert.DecodeName(values[2]), out value2);

                report[variableName] = new ByteRange(value1, value2);
                return;
            }

            if (type == typeof(CharRange))
            {
                string[] values = stringValue.Split(',');

                char value1 = ' ';
                char value2 = ' ';

                char.TryParse(XmlConvert.DecodeName(values[1]), out value1);
                char.TryParse(XmlConvert.DecodeName(values[2]), out value2);

                report[variableName] = new CharRange(value1, value2);
                return;
            }

            if (type == typeof(DateTimeRange))
            {
                string[] values = stringValue.Split(',');

                DateTime value1 = DateTime.Now;
                DateTime value2 = DateTime.Now;

                DateTime.TryParse(XmlConvert.DecodeName(values[1]), en_us_culture, DateTimeStyles.None, out value1);
                DateTime.TryParse(XmlConvert.DecodeName(values[2]), en_us_culture, DateTimeStyles.None, out value2);

                report[variableName] = new DateTimeRange(value1, value2);
                return;
            }

            if (type == typeof(TimeSpanRange))
            {
                string[] values = stringValue.Split(',');

                TimeSpan value1 = TimeSpan.Zero;
                TimeSpan value2 = TimeSpan.Zero;

                TimeSpan.TryParse(XmlConvert.DecodeName(values[1]), out value1);
                TimeSpan.TryParse(XmlConvert.DecodeName(values[2]), out value2);

                report[variableName] = new TimeSpanRange(value1, value2);
                return;
            }

            if (type == typeof(GuidRange))
            {
                string[] values = stringValue.Split(',');

                Guid value1 = Guid.Empty;
                Guid value2 = Guid.Empty;

                // Both bounds share one try block. If the first parses and the second throws, the
                // first keeps its value and the second stays Guid.Empty.
                try
                {
                    value1 = new Guid(XmlConvert.DecodeName(values[1]));
                    value2 = new Guid(XmlConvert.DecodeName(values[2]));
                }
                catch
                {
                }

                report[variableName] = new GuidRange(value1, value2);
                return;
            }
            #endregion

            #region List
            // List text is the variable's element as sent in the request. FirstChild is that
            // element, and each child is one item whose decoded text becomes an entry. For strings
            // only, an item marked isNull="true" is added as null.
            if (type == typeof(StringList))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringValue);

                var list = new StringList();
                foreach (System.Xml.XmlNode node in xmlDoc.FirstChild.ChildNodes)
                {
                    var elem = XmlConvert.DecodeName(node.InnerText);
                    if (node.Attributes["isNull"] != null && node.Attributes["isNull"].Value.ToLower() == "true")
                        elem = null;

                    list.Add(elem);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(FloatList))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringValue);

                var list = new FloatList();
                foreach (System.Xml.XmlNode node in xmlDoc.FirstChild.ChildNodes)
                {
                    var value = 0f;
                    var text = XmlConvert.DecodeName(node.InnerText);
                    // Each item gets the same separator rewriting as the scalar float branch.
                    // Items that fail to parse are still added, as the default value, so the list
                    // length always matches the number of child nodes.
                    float.TryParse(text.Replace(".", ",").Replace(",", numberSeparator), out value);
                    list.Add(value);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(DoubleList))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringValue);

                var list = new DoubleList();
                foreach (System.Xml.XmlNode node in xmlDoc.FirstChild.ChildNodes)
                {
                    var value = 0d;
                    var text = XmlConvert.DecodeName(node.InnerText);
                    double.TryParse(text.Replace(".", ",").Replace(",", numberSeparator), out value);
                    list.Add(value);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(DecimalList))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringValue);

                var list = new DecimalList();
                foreach (System.Xml.XmlNode node in xmlDoc.FirstChild.ChildNodes)
                {
                    var value = 0m;
                    var text = XmlConvert.DecodeName(node.InnerText);
                    decimal.TryParse(text.Replace(".", ",").Replace(",", numberSeparator), out value);
                    list.Add(value);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(ByteList))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringValue);

                var list = new ByteList();
                foreach (System.Xml.XmlNode node in xmlDoc.FirstChild.ChildNodes)
                {
                    var value = (byte)0;
                    var text = XmlConvert.DecodeName(node.InnerText);
                    byte.TryParse(text, out value);
                    list.Add(value);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(ShortList))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringValue);

                var list = new ShortList();
                foreach (System.Xml.XmlNode node in xmlDoc.FirstChild.ChildNodes)
                {
                    var value = (short)0;
                    var text = XmlConvert.DecodeName(node.InnerText);
                    short.TryParse(text, out value);
                    list.Add(value);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(IntList))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringValue);

                var list = new IntList();
                foreach (System.Xml.XmlNode node in xmlDoc.FirstChild.ChildNodes)
                {
                    var value = 0;
                    var text = XmlConvert.DecodeName(node.InnerText);
                    int.TryParse(text, out value);
                    list.Add(value);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(LongList))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringValue);

                var list = new LongList();
                foreach (System.Xml.XmlNode node in xmlDoc.FirstChild.ChildNodes)
                {
                    var value = 0L;
                    var text = XmlConvert.DecodeName(node.InnerText);
                    long.TryParse(text, out value);
                    list.Add(value);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(CharList))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringValue);

                var list = new CharList();
                foreach (System.Xml.XmlNode node in xmlDoc.FirstChild.ChildNodes)
                {
                    var value = ' ';
                    var text = XmlConvert.DecodeName(node.InnerText);
                    char.TryParse(text, out value);
                    list.Add(value);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(DateTimeList))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringValue);

                var list = new DateTimeList();
                foreach (System.Xml.XmlNode node in xmlDoc.FirstChild.ChildNodes)
                {
                    var text = XmlConvert.DecodeName(node.InnerText);
                    var value = DateTime.Now;
                    // Each list date is parsed with the fixed en-US culture, like the scalar date
                    // branch.
                    DateTime.TryParse(text, en_us_culture, DateTimeStyles.None, out value);
                    list.Add(value);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(TimeSpanList))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringValue);

                var list = new TimeSpanList();
                foreach (System.Xml.XmlNode node in xmlDoc.FirstChild.ChildNodes)
                {
                    var value = TimeSpan.Zero;
                    var text = XmlConvert.DecodeName(node.InnerText);
                    TimeSpan.TryParse(text, out value);
                    list.Add(value);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(BoolList))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringValue);

                var list = new BoolList();
                foreach (System.Xml.XmlNode node in xmlDoc.FirstChild.ChildNodes)
                {
                    var value = false;
                    var text = XmlConvert.DecodeName(node.InnerText);
                    bool.TryParse(text, out value);
                    list.Add(value);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(GuidList))
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(stringValue);

                var list = new GuidList();
                foreach (System.Xml.XmlNode node in xmlDoc.FirstChild.ChildNodes)
                {
                    Guid value;
                    var text = XmlConvert.DecodeName(node.InnerText);
                    // A malformed item becomes Guid.Empty and is still added.
                    try
                    {
                        value = new Guid(text);
                    }
                    catch
                    {
                        value = Guid.Empty;
                    }
                    list.Add(value);
                }
                report[variableName] = list;
                return;
            }
            #endregion
        }

        /// <summary>
        /// Renders the target of a drill-down click and returns that report, which may be a
        /// different object from the one passed in. PageIndex and ComponentIndex locate the clicked
        /// component in the already rendered report, as numbered by GetInteractions. PageGuid
        /// selects a page of the same report, and ReportFile selects a separate report. When both
        /// are given, the page guid wins. The clicked component's DrillDownParameters are copied
        /// into the result as report values before it is rendered.
        /// </summary>
        public static StiReport ApplyDrillDown(StiReport report, XmlNode drillDownParameters)
        {
            #region Get parameters

            int pageIndex = -1;
            int componentIndex = -1;
            string pageGuid = String.Empty;
            string reportFile = String.Empty;

            foreach (XmlNode node in drillDownParameters)
            {
                switch (node.Name)
                {
                    case "PageIndex":
                        // int.Parse throws on missing or non-numeric text. The -1 defaults apply
                        // only when the node is absent.
                        pageIndex = int.Parse(node.InnerText);
                        break;

                    case "ComponentIndex":
                        componentIndex = int.Parse(node.InnerText);
                        break;

                    case "PageGuid":
                        pageGuid = node.InnerText;
                        break;

                    case "ReportFile":
                        reportFile = node.InnerText;
                        break;
                }
            }
            #endregion

            #region DrillDown

            StiReport copyReport = report;
            StiPage drillDownPage = null;

            if (pageGuid.Length > 0)
            {
                #region Get drillDownPage
                foreach (StiPage page in report.Pages)
                {
                    if (page.Guid == pageGuid)
                    {
                        drillDownPage = page;
                        break;
                    }
                }
                #endregion

                // A report that does not need compiling is duplicated so the original stays
                // untouched. Without full trust, or in interpretation mode, the copy is made by
                // saving to a stream and loading it back. Otherwise a new instance of the report's
                // own runtime type is created. Either way, the original's data and business
                // objects are registered on the copy. A report that needs compiling is used as it
                // is, so the page switches below change the passed report itself.
                if (!report.NeedsCompiling)
                {
                    if (!StiOptions.Engine.FullTrust ||
                        report.CalculationMode == StiCalculationMode.Interpretation)
                    {
                        copyReport = new StiReport();
                        Stream stream = new MemoryStream();
                        report.Save(stream);
                        // The stream must be rewound after Save, or Load would start reading at
                        // its end.
                        stream.Seek(0, SeekOrigin.Begin);
                        copyReport.Load(stream);
                        stream.Close();
                    }
                    else
                    {
                        copyReport = StiActivator.CreateObject(report.GetType()) as StiReport;
                    }
                    copyReport.RegData(report.DataStore);
                    copyReport.RegBusinessObject(report.BusinessObjectsStore);
                }

                #region Set report pages Enabled = false
                //мы не будем рендерить остальные страницы
                foreach (StiPage page in copyReport.Pages)
                {
                    // Pages are matched by name within the copy, because a copy made by save and
                    // load holds different page objects than the guid lookup above. Only the
                    // target page stays enabled and unskipped.
                    if (page.Name == drillDownPage.Name)
                    {
                        page.Enabled = true;
                        page.Skip = false;
                    }
                    else
                        page.Enabled = false;
                }
                #endregion

                #region Clear internal DrilldownReport, DrilldownPage

                StiComponentsCollection comps = copyReport.GetComponents();
                foreach (StiComponent comp in comps)
                {
                    // Components and chart series that drill down to this same page have their
                    // DrillDownPage reference cleared before the copy is rendered.
                    if ((comp.Interaction != null) &&
                        (comp.Interaction.DrillDownEnabled) &&
                        (comp.Interaction.DrillDownPageGuid == drillDownPage.Guid))
                    {
                        comp.Interaction.DrillDownPage = null;
                    }

                    if (comp is StiChart)
                    {
                        var chart =  comp as StiChart;
                        foreach (StiSeries ser in chart.Series)
                        {
                            StiSeriesInteraction seria = ser.Interaction as StiSeriesInteraction;
                            if ((ser.Interaction != null) &&
                                (seria.DrillDownEnabled) &&
                                (seria.DrillDownPageGuid == drillDownPage.Guid))
                            {
                                seria.DrillDownPage = null;
                            }
                        }
                    }

                }
                #endregion
            }
            else if (reportFile.Length > 0)
            {
                // Only a file name that some component in the report declares is loaded. If none
                // matches, the current report is rendered instead.
                string drillDownReport = FindDrillDownReport(report, reportFile);
                if (drillDownReport != null)
                {
                    copyReport = new StiReport();
                    copyReport.Load(drillDownReport);
                }
            }
            #endregion

            #region Apply parameters
            // The clicked component is read from the original rendered pages, so the caller must
            // have rendered the report first, as GetReportSnapshot does. An index outside the
            // rendered pages or components throws.
            StiPage page2 = report.RenderedPages[pageIndex];
            StiComponent comp2 = page2.GetComponents()[componentIndex];

            if ((comp2 != null) && (comp2.DrillDownParameters != null))
            {
                foreach (KeyValuePair<string, object> entry in comp2.DrillDownParameters)
                {
                    copyReport[entry.Key] = entry.Value;
                }
            }
            #endregion

            // IsInteractionRendering is set only for this render. The finally block resets it even
            // if Render throws.
            try
            {
                copyReport.IsInteractionRendering = true;
                copyReport.Render(false);
            }
            finally
            {
                copyReport.IsInteractionRendering = false;
            }

            return copyReport;
        }

        /// <summary>
        /// Returns the drill-down report path exactly as a component declares it. The requested
        /// name may be that path or its XML-name encoded form, which is what GetInteractions sends
        /// to the client. Returns null when no drill-down-enabled component declares a match.
        /// </summary>
        private static string FindDrillDownReport(StiReport report, string reportFile)
        {
            foreach (StiComponent comp in report.GetComponents())
            {
                if (comp.Interaction == null || !comp.Interaction.DrillDownEnabled) continue;

                string declared = comp.Interaction.DrillDownReport;
                if (String.IsNullOrEmpty(declared)) continue;

                if (declared == reportFile || XmlConvert.EncodeName(declared) == reportFile)
                    return declared;
            }
            return null;
        }

        #endregion




        #region Sorting
        /// <summary>
        /// Applies a header click to the sort of the data band behind the clicked component.
        /// DataBand nodes first restore each band's Sort from the ';'-joined state the client
        /// received. The click is then applied to the clicked component's band. A Ctrl click adds
        /// the column or toggles its direction within a multi-column sort. A plain click replaces
        /// the sort with this column alone, flipping the direction if the column was already sorted
        /// and otherwise using ascending. Setting IsRendered to false forces the next snapshot to
        /// render again.
        /// </summary>
        private static void ApplyInteractionSorting(StiReport report, XmlNode sortingParameters)
        {
            string componentName = String.Empty;
            bool isCtrl = false;

            foreach (XmlNode node in sortingParameters)
            {
                switch (node.Name)
                {
                    case "ComponentName":
                        componentName = node.InnerText;
                        // isCtrl is read from the ComponentName node's attribute. Boolean.Parse
                        // accepts "True" or "False" in any letter case.
                        isCtrl = Boolean.Parse(node.Attributes["isCtrl"].Value);
                        break;

                    case "DataBand":
                        StiDataBand band = report.GetComponentByName(XmlConvert.DecodeName(node.Attributes["name"].Value)) as StiDataBand;

                        if (band != null)
                        {
                            band.Sort = node.Attributes["sort"].Value.Split(';');
                        }
                        break;
                }
            }

            StiComponent component = report.GetComponentByName(componentName);
            if (component != null)
            {
                string dataBand = component.Interaction.GetSortDataBandName();
                string[] column = component.Interaction.GetSortColumns();
                string columnString = component.Interaction.GetSortColumnsString();

                StiDataBand parent = report.GetComponentByName(dataBand) as StiDataBand;
                if (parent != null)
                {
                    // An empty band sort always starts with this column ascending, whatever the
                    // Ctrl state.
                    if (parent.Sort == null || parent.Sort.Length == 0)
                    {
                        parent.Sort = StiSortHelper.AddColumnToSorting(parent.Sort, columnString, true);
                    }
                    else
                    {
                        int columnIndex = StiSortHelper.GetColumnIndexInSorting(parent.Sort, columnString);

                        if (isCtrl)
                        {
                            if (columnIndex == -1)
                            {
                                parent.Sort = StiSortHelper.AddColumnToSorting(parent.Sort, columnString, true);
                            }
                            else
                            {
                                parent.Sort = StiSortHelper.ChangeColumnSortDirection(parent.Sort, columnString);
                            }
                        }
                        else
                        {
                            if (columnIndex != -1)
                            {
                                // A plain click on an already sorted column flips its direction.
                                // Ascending becomes descending, and descending or none becomes
                                // ascending. The interaction's SortingDirection is updated too, so
                                // the header shows the new direction.
                                StiInteractionSortDirection direction = StiSortHelper.GetColumnSortDirection(parent.Sort, columnString);
                                if (direction == StiInteractionSortDirection.Ascending)
                                {
                                    direction = StiInteractionSortDirection.Descending;
                                }
                                else
                                {
                                    direction = StiInteractionSortDirection.Ascending;
                                }

                                parent.Sort = StiSortHelper.AddColumnToSorting(new string[] { }, columnString, direction == StiInteractionSortDirection.Ascending);
                                component.Interaction.SortingDirection = direction;
                            }
                            else
                            {
                                parent.Sort = StiSortHelper.AddColumnToSorting(new string[] { }, columnString, true);
                                component.Interaction.SortingDirection = StiInteractionSortDirection.Ascending;
                            }
                        }
                    }

                    report.IsRendered = false;
                }
            }
        }
		#endregion

        /// <summary>
        /// Prepares a template before rendering. It compiles the report when that is needed and
        /// allowed, switches to the compiled report, then applies sorting and variables from the
        /// request. It does not render. A caller should use the returned object, which may be the
        /// compiled report, and pass isPrepared=true to GetReportSnapshot so these steps are not
        /// repeated. Documents are returned unchanged, and a null report gives null.
        /// </summary>
        public static StiReport PrepareReportTemplate(StiReport report, string stringData)
        {
            if (report == null) return null;

            #region Get Parameters
            XmlNode variablesList = null;
            XmlNode sortingParameters = null;

            if (!String.IsNullOrEmpty(stringData))
            {
                XmlDocument req = new XmlDocument();
                req.XmlResolver = null;
                req.LoadXml(stringData);

                // LastChild is the request's root element, because a leading declaration would be
                // the first child. Unknown child names are ignored, and with duplicates the last
                // one wins.
                foreach (XmlNode node in req.LastChild.ChildNodes)
                {
                    if (node.Name == "Sorting")
                        sortingParameters = node;
                    else if (node.Name == "VariablesList")
                        variablesList = node;
                }
            }
            #endregion

            if (!report.IsDocument)
            {
                // Compilation needs full trust. Without it the report is used as it is.
                if (report.NeedsCompiling && !report.IsCompiled && StiOptions.Engine.FullTrust)
                    report.Compile();

                report = report.CompiledReport != null ? report.CompiledReport : report;

                if (sortingParameters != null)
                {
                    ApplyInteractionSorting(report, sortingParameters);
                }

                if (variablesList != null)
                {
                    ApplyReportParameters(report, variablesList);
                }
            }

            return report;
        }

        /// <summary>
        /// Snapshot without a request: no sorting, variables or drill-down.
        /// </summary>
        public static string GetReportSnapshot(StiReport report)
        {
            return GetReportSnapshot(report, null);
        }

        /// <summary>
        /// Snapshot for a request that has not been through PrepareReportTemplate.
        /// </summary>
        public static string GetReportSnapshot(StiReport report, string stringData)
        {
            return GetReportSnapshot(report, stringData, false);
        }

        /// <summary>
        /// Produces the Container XML that the viewer consumes and GetReportObject reads back. A
        /// null report gives an empty string. A drill-down request renders the source report if
        /// needed and snapshots the drill-down result instead. Otherwise sorting and variables are
        /// applied unless isPrepared is set, the report is rendered if it is not already, and
        /// expression-initialized variables are frozen. A report loaded as a document skips all of
        /// that and is snapshotted as it is.
        /// </summary>
        public static string GetReportSnapshot(StiReport report, string stringData, bool isPrepared)
        {
            #region Check for report
            if (report == null)
            {
                return string.Empty;
            }
            #endregion

            #region Get Parameters
            XmlNode variablesList = null;
            XmlNode drillDownParameters = null;
            XmlNode sortingParameters = null;

            if (!string.IsNullOrEmpty(stringData))
            {
                XmlDocument req = new XmlDocument();
                req.XmlResolver = null;
                req.LoadXml(stringData);

                foreach (XmlNode node in req.LastChild.ChildNodes)
                {
                    if (node.Name == "DrillDownParameters")
                    {
                        drillDownParameters = node;
                    }
                    else if (node.Name == "Sorting")
                    {
                        sortingParameters = node;
                    }
                    else if (node.Name == "VariablesList")
                    {
                        variablesList = node;
                    }
                }
            }
            #endregion

            if (!report.IsDocument)
            {
                if (!isPrepared && report.NeedsCompiling &&
                    !report.IsCompiled && StiOptions.Engine.FullTrust)
                {
                    report.Compile();
                }

                report = report.CompiledReport != null ? report.CompiledReport : report;

                #region DrillDownSituation
                if (drillDownParameters != null)
                {
                    // The source report is rendered again when it is not rendered yet or does not
                    // need compiling. ApplyDrillDown reads the clicked component from its rendered
                    // pages.
                    if (!report.IsRendered || !report.NeedsCompiling)
                        report.Render(false);

                    report = ApplyDrillDown(report, drillDownParameters);
                }
                else
                {
                    if (!isPrepared && sortingParameters != null)
                    {
                        ApplyInteractionSorting(report, sortingParameters);
                    }

                    if (!isPrepared && variablesList != null)
                    {
                        ApplyReportParameters(report, variablesList);
                    }

                    if (!report.IsRendered)
                    {
                        if (variablesList != null)
                        {
                            // Preview dialogs are enabled for this render only when the request
                            // supplied variables, and are switched off again right after.
                            report.IsPreviewDialogs = true;
                        }

                        report.Render(false);
                        report.IsPreviewDialogs = false;
                    }

                    //Заново получить значения переменным, получаемым по выражению
                    CheckForInitByExpression(report);
                }
                #endregion
            }

            // Interactions are collected before SaveReportSnapshot swaps components for images, so
            // component indices and interactions refer to the original components.
            XmlDocument doc2 = GetInteractions(report);

            XmlDocument doc = SaveReportSnapshot(report);

            XmlDocument doc3 = new XmlDocument();
            XmlDeclaration decl = doc3.CreateXmlDeclaration("1.0", "utf-8", null);
            doc3.AppendChild(decl);

            XmlElement el = doc3.CreateElement("Container");
            doc3.AppendChild(el);

            XmlElement node2 = doc3.CreateElement("ReportSnapshot");
            if (drillDownParameters != null)
            {
                node2.SetAttribute("type", "DrillDown");
            }
            // When a request carries both drill-down and sorting nodes, drill-down is applied, but
            // this later assignment leaves the type attribute as "Sorting".
            if (sortingParameters != null)
            {
                node2.SetAttribute("type", "Sorting");
            }
            // The saved document's root element is placed inside ReportSnapshot. GetReportObject
            // reloads it from there by prefixing an XML declaration.
            node2.InnerXml = doc.LastChild.OuterXml;
            el.AppendChild(node2);

            if (doc2 != null)
            {
                node2 = doc3.CreateElement("Interactions");
                // Only the inner content of the generated Interactions root is copied, so the
                // container holds a single Interactions element rather than two nested ones.
                node2.InnerXml = doc2.LastChild.InnerXml;
                el.AppendChild(node2);
            }

            return doc3.OuterXml;
        }
    }
}
