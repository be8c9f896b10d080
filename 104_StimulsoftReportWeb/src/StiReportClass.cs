/*
 * Converts reports between XML strings exchanged with a web client and StiReport objects, and
 * carries out the server-side work for each request. GetReportObject builds a report from a root
 * element holding a template, a rendered snapshot or a file path. GetReportSnapshot and
 * PrepareReportTemplate then compile the report when needed, apply client sorting, variable values
 * and drill-down requests, and render it. GetReportSnapshot packs the rendered document and an
 * Interactions description into a Container XML. The Interactions section records page and
 * component positions, data band sort strings and XML-encoded names, and the client sends those
 * same values back, so both directions must stay in step. Several steps change the report in place
 * (enabled pages, data band Sort, variable values, IsRendered), and methods that may switch to a
 * compiled copy return the object callers must use afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.CodeDom.Compiler;

using Stimulsoft.Base;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Holds only static helpers; the single static field is the shared culture used to parse
    /// dates.
    /// </summary>
    internal class StiReportClass
    {
        /// <summary>
        /// Every DateTime parse in SetVariableValue uses this culture, so dates from the client are
        /// always read in month-first US order, whatever the server's culture. Numbers are parsed
        /// with the current culture instead.
        /// </summary>
        private static System.Globalization.CultureInfo en_us_culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");

        /// <summary>
        /// Builds a new StiReport from a request XML whose root children name what to load; the
        /// same report object receives every recognised child in document order.
        /// </summary>
        public static StiReport GetReportObject(string stringData)
        {
            StiReport report = new StiReport();

            XmlDocument doc = new XmlDocument();
            // With no resolver, XmlDocument does not fetch external DTDs or entities referenced by
            // the incoming text while parsing it.
            doc.XmlResolver = null;
            doc.LoadXml(stringData);

            // Only the children of the root element are inspected. Names other than the three
            // below are ignored, so a root with none of them returns an empty report.
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                switch (node.Name)
                {
                    case "ReportTemplate":
                        {
                            // InnerXml of the wrapper carries no XML declaration, so one is
                            // prepended. The declared utf-8 encoding matches the bytes produced on
                            // the next line.
                            stringData = @"<?xml version=""1.0"" encoding=""utf-8"" standalone=""yes""?>" + node.InnerXml;
                            // These bytes are read by report.Load as a report template, the same
                            // shape that GetReportTemplate puts inside its ReportTemplate element.
                            byte[] template = Encoding.UTF8.GetBytes(stringData);
                            report.Load(template);
                        }
                        break;

                    case "ReportSnapshot":
                        {
                            stringData = @"<?xml version=""1.0"" encoding=""utf-8"" standalone=""yes""?>" + node.InnerXml;
                            byte[] snapshot = Encoding.UTF8.GetBytes(stringData);
                            // LoadDocument reads an already rendered document, the same content
                            // that GetReportSnapshot puts inside its ReportSnapshot element.
                            report.LoadDocument(snapshot);
                        }
                        break;

                    case "ReportFile":
                        {
                            // Only the path is stored on the report; nothing is read from that
                            // file here.
                            report.ReportFile = node.InnerText;
                        }
                        break;
                }
            }

            return report;
        }

        /// <summary>
        /// Serialises the report template through an in-memory stream and parses the result as XML,
        /// so callers can embed its root element in another document.
        /// </summary>
        private static XmlDocument SaveReportTemplate(StiReport report)
        {
            XmlDocument doc = new XmlDocument();
            Stream stream = new MemoryStream();

            report.Save(stream);
            // report.Save leaves the stream positioned at its end; rewinding lets doc.Load read
            // from the first byte.
            stream.Position = 0;

            doc.Load(stream);
            stream.Flush();
            stream.Close();

            return doc;
        }

        /// <summary>
        /// Produces the rendered document as XML in two passes. First, charts, rich texts, rotated
        /// texts and (when the option is on) barcodes on each rendered page are replaced by picture
        /// components. Then the document is saved, and the original components are put back, so the
        /// report object is unchanged afterwards.
        /// </summary>
        private static XmlDocument SaveReportSnapshot(StiReport report)
        {
            #region Render charts, barcodes, richtexts, texts with angle!=0 as images - ответ:00177 !!! ПЕРВЫЙ ЭТАП ЗАМЕНЫ КОМПОНЕНТОВ НА IMAGE
            // Maps each inserted StiImage to the component it replaced; the restore pass below
            // looks up images by reference in this table.
            Hashtable htbl = new Hashtable();

            foreach (StiPage page in report.RenderedPages)
            {
                // GetPage is called for each page before its Components collection is read, here
                // and again in the restore pass.
                report.RenderedPages.GetPage(page);
                for (int i = 0; i < page.Components.Count; i++)
                {
                    StiComponent comp = page.Components[i];
                    // A StiText qualifies only when its Angle is non-zero, and a barcode only when
                    // StiOptions.Engine.RenderBarCodeAsBitmap is set; every chart and rich text
                    // qualifies.
                    if (comp is StiChart ||
                        comp is StiRichText ||
                        (comp is StiBarCode && StiOptions.Engine.RenderBarCodeAsBitmap) ||
                        (comp is StiText && ((StiText)comp).Angle != 0))
                    {
                        // The image takes the source's client rectangle, and below it takes the
                        // same Name and Guid, so the picture occupies the same place and keeps the
                        // same identity in the saved document.
                        StiImage img = new StiImage(comp.ClientRectangle);

                        img.Name = comp.Name;
                        img.Guid = comp.Guid;
                        img.Stretch = true;
                        img.Smoothing = true;
                        // Starts at 0 and stays 0 if ImageQuality matches none of the three cases;
                        // otherwise Low gives 0.5, Normal 1 and High 2. It is declared per
                        // component because it is passed by ref to GetImage.
                        float zoomImage = 0;
                        //Если коэффициент = 1 - будут разрывы в компонентах с фрактальным размером элоля. Если коэффициент > 1 - компоненты будут разорваны на страницах.
                        switch (DorlaRelDesignerOptions.Viewer.Print.ImageQuality)
                        {
                            case DorlaRelDesignerOptions.StiImageQuality.Low:
                                zoomImage = 0.5f;
                                break;

                            case DorlaRelDesignerOptions.StiImageQuality.Normal:
                                zoomImage = 1;
                                break;

                            case DorlaRelDesignerOptions.StiImageQuality.High:
                                zoomImage = 2;
                                break;
                        }

                        // The type checks below run one after another; each branch that matches
                        // sets Image as a PNG rendered at zoomImage and copies the border.
                        if (comp is StiChart)
                        {
                            img.Image = (comp as StiChart).GetImage(ref zoomImage, StiExportFormat.ImagePng);
                            // The border is cloned so the image owns its own StiBorder object,
                            // separate from the chart that is restored to the page after saving.
                            img.Border = (comp as StiChart).Border.Clone() as Stimulsoft.Base.Drawing.StiBorder;
                        }

                        if (comp is StiBarCode)
                        {
                            img.Image = (comp as StiBarCode).GetImage(ref zoomImage, StiExportFormat.ImagePng);
                            img.Border = (comp as StiBarCode).Border.Clone() as Stimulsoft.Base.Drawing.StiBorder;
                        }

                        if (comp is StiRichText)
                        {
                            img.Image = (comp as StiRichText).GetImage(ref zoomImage, StiExportFormat.ImagePng);
                            img.Border = (comp as StiRichText).Border.Clone() as Stimulsoft.Base.Drawing.StiBorder;
                        }

                        if (comp is StiText && ((StiText)comp).Angle != 0)
                        {
                            img.Image = (comp as StiText).GetImage(ref zoomImage, StiExportFormat.ImagePng);
                            img.Border = (comp as StiText).Border.Clone() as Stimulsoft.Base.Drawing.StiBorder;
                        }

                        // The slot is overwritten by index, so the component order of the page is
                        // kept and the restore pass can put the original back in the same
                        // position.
                        page.Components[i] = img;

                        //запись относительно нового объекта
                        htbl[img] = comp;
                    }
                }
            }
            

            #endregion

            // SaveDocument runs while the images are in place, so the XML holds pictures instead
            // of the replaced components.
            XmlDocument doc = new XmlDocument();
            Stream stream = new MemoryStream();
            report.SaveDocument(stream);
            // Rewinds to the start so XmlDocument.Load reads the whole saved document.
            stream.Position = 0;
            doc.Load(stream);
            stream.Flush();
            stream.Close();


            #region Add attribute "IsDocument"
            // The attribute is added only for reports that are not documents, with the literal
            // text "False".
            if (report.IsDocument == false)
            {
                XmlAttribute attribute = doc.CreateAttribute("isDocument");
                attribute.InnerText = "False";
                // LastChild is the root element here, because any XML declaration in the loaded
                // document comes before it.
                doc.LastChild.Attributes.Append(attribute);
            }
            #endregion

            #region Второй этап замены компонентов на неактулевые (text-angle, barcodes, rtf, etc)

            // Restore pass: each image that was inserted above is found by reference and swapped
            // back for its original component.
            foreach (StiPage page in report.RenderedPages)
            {
                report.RenderedPages.GetPage(page);
                for (int i = 0; i < page.Components.Count; i++)
                {
                    StiComponent comp = page.Components[i];
                    // comp here is the current occupant of the slot, so only images created in the
                    // first pass match a key.
                    if (htbl.ContainsKey(comp))
                        page.Components[i] = htbl[comp] as StiComponent;
                }
            }

            htbl = null;

            #endregion

            return doc;
        }

        /// <summary>
        /// Builds an Interactions XML describing the sorting and drill-down settings of each
        /// rendered component, or returns null when no component has either. The page and component
        /// indexes it writes are the positions that ApplyDrillDown later uses to find the clicked
        /// component.
        /// </summary>
        private static XmlDocument GetInteractions(StiReport report)
        {
            XmlDocument doc = new XmlDocument();

            XmlElement elementInteractions = doc.CreateElement("Interactions");
            doc.AppendChild(elementInteractions);
            XmlElement elementPage = null;
            XmlElement elementComponent = null;

            bool haveInteractions = false;
            // Counts rendered pages from 0, matching the index later used with
            // report.RenderedPages in ApplyDrillDown.
            int index = 0;
            // Maps each data band name to its Sort array joined with ';'; each band is stored
            // once, however many components sort it.
            Hashtable htbl = new Hashtable();

            foreach (StiPage page in report.RenderedPages)
            {
                elementPage = doc.CreateElement("Page");
                elementPage.SetAttribute("index", index.ToString());
                elementInteractions.AppendChild(elementPage);

                // Counts every component returned by GetComponents, not only interactive ones, so
                // the index matches the position in stiPage.GetComponents() used by
                // ApplyDrillDown.
                int indexComp = 0;
                foreach (StiComponent comp in page.GetComponents())
                {
                    IStiInteraction interComp = comp as IStiInteraction;
                    // A Component element is created only for components that implement
                    // IStiInteraction and have a non-null Interaction.
                    if (interComp != null && interComp.Interaction != null)
                    {
                        StiInteraction interaction = interComp.Interaction;
                        elementComponent = doc.CreateElement("Component");
                        elementComponent.SetAttribute("index", indexComp.ToString());

                        #region Сортировка
                        // Sorting is written only when it is enabled and a sort column is set;
                        // either one alone is skipped.
                        if (interaction.SortingEnabled && !string.IsNullOrEmpty(interaction.SortingColumn))
                        {
                            haveInteractions = true;

                            string databandName = interaction.GetSortDataBandName();
                            // The band's Sort is read only the first time its name appears. The
                            // name must resolve to a StiDataBand, because the loop below reads its
                            // Sort.
                            if (!htbl.ContainsKey(databandName))
                            {
                                htbl[databandName] = string.Empty;
                                StiDataBand databand = report.GetComponentByName(databandName) as StiDataBand;
                                // Joins the Sort entries with ';'; for example entries "a" and "b"
                                // give "a;b", and an empty Sort leaves an empty string.
                                // ApplyInteractionSorting splits this string on ';'.
                                foreach (string sortColumn in databand.Sort)
                                {
                                    if ((string)htbl[databandName] == string.Empty)
                                        htbl[databandName] = sortColumn;
                                    else
                                        htbl[databandName] = htbl[databandName] + ";" + sortColumn;
                                }
                            }

                            string sortDirection = string.Empty;
                            // Maps the three directions to their names; any other value leaves the
                            // attribute empty.
                            switch (interaction.SortingDirection)
                            {
                                case StiInteractionSortDirection.Ascending:
                                    sortDirection = "Ascending";
                                    break;

                                case StiInteractionSortDirection.Descending:
                                    sortDirection = "Descending";
                                    break;

                                case StiInteractionSortDirection.None:
                                    sortDirection = "None";
                                    break;
                            }

                            elementComponent.SetAttribute("sortingEnabled", interaction.SortingEnabled.ToString());
                            // The column is XML-name-encoded so that it is a valid token for the
                            // client to send back.
                            elementComponent.SetAttribute("column", XmlConvert.EncodeName(interaction.SortingColumn));
                            elementComponent.SetAttribute("sortingIndex", interaction.SortingIndex.ToString());
                            elementComponent.SetAttribute("direction", sortDirection);
                        }
                        #endregion

                        #region DrillDown
                        if (interaction.DrillDownEnabled)
                        {
                            // Drill-down is written only when there is a target, either a page
                            // object or a non-empty report file name.
                            if (interaction.DrillDownPage != null || !string.IsNullOrEmpty(interaction.DrillDownReport))
                            {
                                haveInteractions = true;

                                string pageGuid = string.Empty;
                                // pageGuid stays empty when the target is a report file, and
                                // ApplyDrillDown then uses the file branch.
                                if (interaction.DrillDownPage != null)
                                    pageGuid = interaction.DrillDownPage.Guid;

                                elementComponent.SetAttribute("drillDownEnabled", interaction.DrillDownEnabled.ToString());
                                elementComponent.SetAttribute("pageGuid", pageGuid);
                                // The file name is encoded here; GetDrillDownReportFile accepts
                                // either the raw or this encoded form when the name comes back.
                                elementComponent.SetAttribute("reportFile", XmlConvert.EncodeName(interaction.DrillDownReport));
                            }
                        }
                        #endregion

                        // The element is added even if neither block set any attribute, as long as
                        // the component has an interaction.
                        elementPage.AppendChild(elementComponent);
                    }

                    indexComp++;
                }

                index++;
            }

            #region Sorting - save databand sorting
            // DataBand elements come after all Page elements, one per band collected above, with
            // the encoded name and the joined sort string.
            foreach (string key in htbl.Keys)
            {
                elementPage = doc.CreateElement("DataBand");
                elementPage.SetAttribute("name", XmlConvert.EncodeName(key));
                elementPage.SetAttribute("sort", (string)htbl[key]);
                elementInteractions.AppendChild(elementPage);
            }
            #endregion

            // DataBand entries exist only when sorting was found, so returning null here also
            // means no DataBand data is lost.
            if (haveInteractions)
                return doc;
            else
                return null;
        }

        /// <summary>
        /// Fills the item lists of user-requested variables when at least one of them takes its
        /// items from columns. The dictionary is connected only in that case, around
        /// StiVariableHelper.FillItemsOfVariables.
        /// </summary>
        private static void FillDialogInfoItems(StiReport report)
        {
            bool haveInitByExpression = false;

            foreach (StiVariable variable in report.Dictionary.Variables)
            {
                // The loop stops at the first matching variable, because one match is enough to
                // require a data connection.
                if (variable.RequestFromUser && variable.DialogInfo.ItemsInitializationType == StiItemsInitializationType.Columns)
                {
                    haveInitByExpression = true;
                    break;
                }
            }

            if (haveInitByExpression)
            {
                // Connect comes before FillItemsOfVariables and Disconnect after it, because the
                // items are read from the connected data.
                report.Dictionary.Connect();
                StiVariableHelper.FillItemsOfVariables(report);
                report.Dictionary.Disconnect();
            }
        }

        /// <summary>
        /// For each user-requested variable initialised by expression, stores its current value on
        /// the variable and switches it to value initialisation. After this the variable keeps the
        /// value the report holds at that moment.
        /// </summary>
        private static void CheckForInitByExpression(StiReport report)
        {
            foreach (StiVariable variable in report.Dictionary.Variables)
            {
                if (variable.RequestFromUser && variable.InitBy == StiVariableInitBy.Expression)
                {
                    // The report indexer returns the variable's current value by name, which is
                    // already set after rendering in GetReportSnapshot.
                    variable.ValueObject = report[variable.Name];
                    variable.InitBy = StiVariableInitBy.Value;
                }
            }
        }

        /// <summary>
        /// Applies client-supplied values to report variables. Each child node's XML-encoded name
        /// is a variable name, and its content is the value. Names that match no variable are
        /// skipped, and IsRendered is cleared at the end so the next snapshot renders again.
        /// </summary>
        public static void ApplyReportParameters(StiReport report, XmlNode variablesList)
        {
            foreach (XmlNode node in variablesList)
            {
                // Names arrive encoded with XmlConvert.EncodeName; decoding restores characters
                // that are not valid in XML element names.
                string variableName = XmlConvert.DecodeName(node.Name);
                StiVariable variable = report.Dictionary.Variables[variableName];
                if (variable != null)
                {
                    // For list types the whole node, tags included, is passed on, and
                    // SetVariableValue parses its child elements; other types pass the decoded
                    // inner text.
                    string stringValue = StiTypeFinder.FindInterface(variable.Type, typeof(IStiList)) ? node.OuterXml : XmlConvert.DecodeName(node.InnerText);
                    // An isNull attribute equal to "true", in any letter case, makes the value
                    // null; for string variables null is stored, and for other types the TryParse
                    // branches store their failure default.
                    if (node.Attributes["isNull"] != null && node.Attributes["isNull"].Value.ToLower() == "true")
                        stringValue = null;

                    SetVariableValue(report, variableName, stringValue, variable.Type);
                }
            }

            // force report re-render
            report.IsRendered = false;
        }

        /// <summary>
        /// Converts stringValue to a value of the declared type and stores it in the report by
        /// name. Types are tested in order: string, then scalar types, then ranges, then lists. A
        /// type matched by none of them leaves the variable unchanged.
        /// </summary>
        private static void SetVariableValue(StiReport report, string variableName, string stringValue, Type type)
        {
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
            // Decimal separator of the server's current culture, used to make client numbers parse
            // on this server.
            string numberSeparator = ci.NumberFormat.NumberDecimalSeparator;

            // Strings are stored unchanged, including null.
            if (type == typeof(string))
            {
                report[variableName] = stringValue;
                return;
            }

            #region StiDataType
            if ((type == typeof(float)) || (type == typeof(float?)))
            {
                float floatData = 0;
                // Every '.' becomes ',' and then every ',' becomes the server separator: with '.'
                // as separator, "1.5" becomes "1,5" and then "1.5"; with ',' it becomes "1,5".
                // Failed parses, including a null input, store 0.
                float.TryParse((stringValue ?? string.Empty).Replace(".", ",").Replace(",", numberSeparator), out floatData);
                report[variableName] = floatData;
                return;
            }

            if ((type == typeof(double)) || (type == typeof(double?)))
            {
                double doubleData = 0;
                double.TryParse((stringValue ?? string.Empty).Replace(".", ",").Replace(",", numberSeparator), out doubleData);
                report[variableName] = doubleData;
                return;
            }

            if ((type == typeof(decimal)) || (type == typeof(decimal?)))
            {
                Decimal decimData = new Decimal(0);
                Decimal.TryParse((stringValue ?? string.Empty).Replace(".", ",").Replace(",", numberSeparator), out decimData);
                report[variableName] = decimData;
                return;
            }

            // Integer types parse the raw text; a failed parse or null input stores 0 of that
            // type, even for nullable types.
            if ((type == typeof(int)) || (type == typeof(int?)))
            {
                int intData = 0;
                int.TryParse(stringValue, out intData);
                report[variableName] = intData;
                return;
            }

            if ((type == typeof(uint)) || (type == typeof(uint?)))
            {
                uint uintData = 0;
                uint.TryParse(stringValue, out uintData);
                report[variableName] = uintData;
                return;
            }

            if ((type == typeof(short)) || (type == typeof(short?)))
            {
                short shortData = 0;
                short.TryParse(stringValue, out shortData);
                report[variableName] = shortData;
                return;
            }

            if ((type == typeof(ushort)) || (type == typeof(ushort?)))
            {
                ushort ushortData = 0;
                ushort.TryParse(stringValue, out ushortData);
                report[variableName] = ushortData;
                return;
            }

            if ((type == typeof(long)) || (type == typeof(long?)))
            {
                long longData = 0;
                long.TryParse(stringValue, out longData);
                report[variableName] = longData;
                return;
            }

            if ((type == typeof(ulong)) || (type == typeof(ulong?)))
            {
                ulong ulongData = 0;
                ulong.TryParse(stringValue, out ulongData);
                report[variableName] = ulongData;
                return;
            }

            if ((type == typeof(byte)) || (type == typeof(byte?)))
            {
                byte ubyteData = 0;
                byte.TryParse(stringValue, out ubyteData);
                report[variableName] = ubyteData;
                return;
            }

            if ((type == typeof(sbyte)) || (type == typeof(sbyte?)))
            {
                sbyte bytedata = 0;
                sbyte.TryParse(stringValue, out bytedata);
                report[variableName] = bytedata;
                return;
            }

            // char.TryParse needs exactly one character; any other length stores '\0'.
            if ((type == typeof(char)) || (type == typeof(char?)))
            {
                char charData = ' ';
                char.TryParse(stringValue, out charData);
                report[variableName] = charData;
                return;
            }

            // bool.TryParse accepts "true" or "false" in any letter case; anything else stores
            // false.
            if ((type == typeof(bool)) || (type == typeof(bool?)))
            {
                bool boolData = false;
                bool.TryParse(stringValue, out boolData);
                report[variableName] = boolData;
                return;
            }

            if ((type == typeof(DateTime)) || (type == typeof(DateTime?)))
            {
                DateTime dateTimeData = DateTime.Now;
                // Parsed with the fixed en-US culture; on failure TryParse leaves
                // DateTime.MinValue, and that is what is stored.
                DateTime.TryParse(stringValue, en_us_culture, System.Globalization.DateTimeStyles.None, out dateTimeData);
                report[variableName] = dateTimeData;
                return;
            }

            if ((type == typeof(TimeSpan)) || (type == typeof(TimeSpan?)))
            {
                TimeSpan timeSpanData = TimeSpan.Zero;
                // A failed parse leaves TimeSpan.Zero.
                TimeSpan.TryParse(stringValue, out timeSpanData);
                report[variableName] = timeSpanData;
                return;
            }

            if ((type == typeof(Guid)) || (type == typeof(Guid?)))
            {
                Guid guidData;
                try
                {
                    // The Guid constructor throws on null or badly formed text, and the catch
                    // turns that into Guid.Empty.
                    guidData = new Guid(stringValue);
                }
                catch
                {
                    guidData = Guid.Empty;
                }
                report[variableName] = guidData;
                return;
            }
            #endregion

            #region StiDataRangeType

            #region v1.2
            // Range values are a comma-separated list where element 0 is skipped and elements 1
            // and 2 are the XML-encoded bounds. For example "x,a,b" gives the range "a" to "b".
            // The text must be non-null and have at least three parts.
            if (type == typeof(StringRange))
            {
                string[] stringRangeParts = stringValue.Split(',');
                report[variableName] = new StringRange(XmlConvert.DecodeName(stringRangeParts[1]), XmlConvert.DecodeName(stringRangeParts[2]));
                return;
            }

            if (type == typeof(FloatRange))
            {
                string[] floatRangeParts = stringValue.Split(',');
                float floatFrom = 0;
                float floatTo = 0;
                // Each bound is decoded, then has its separators adjusted as for a single float,
                // so "x,1.5,2.5" gives 1.5 to 2.5 on any server culture; a bound that fails to
                // parse is 0.
                float.TryParse(XmlConvert.DecodeName(floatRangeParts[1]).Replace(".", ",").Replace(",", numberSeparator), out floatFrom);
                float.TryParse(XmlConvert.DecodeName(floatRangeParts[2]).Replace(".", ",").Replace(",", numberSeparator), out floatTo);
                report[variableName] = new FloatRange(floatFrom, floatTo);
                return;
            }

            if (type == typeof(DoubleRange))
            {
                string[] doubleRangeParts = stringValue.Split(',');
                double doubleFrom = 0;
                double doubleTo = 0;
                double.TryParse(XmlConvert.DecodeName(doubleRangeParts[1]).Replace(".", ",").Replace(",", numberSeparator), out doubleFrom);
                double.TryParse(XmlConvert.DecodeName(doubleRangeParts[2]).Replace(".", ",").Replace(",", numberSeparator), out doubleTo);
                report[variableName] = new DoubleRange(doubleFrom, doubleTo);
                return;
            }

            if (type == typeof(DecimalRange))
            {
                string[] doubleRangeParts = stringValue.Split(',');
                decimal decimalFrom = new decimal(0);
                decimal decimalTo = new decimal(0);
                decimal.TryParse(XmlConvert.DecodeName(doubleRangeParts[1]).Replace(".", ",").Replace(",", numberSeparator), out decimalFrom);
                decimal.TryParse(XmlConvert.DecodeName(doubleRangeParts[2]).Replace(".", ",").Replace(",", numberSeparator), out decimalTo);
                report[variableName] = new DecimalRange(decimalFrom, decimalTo);
                return;
            }

            // Integer bounds are parsed after decoding with no separator adjustment; each bound
            // that fails is 0.
            if (type == typeof(IntRange))
            {
                string[] intRangeParts = stringValue.Split(',');
                int intFrom = 0;
                int intTo = 0;
                int.TryParse(XmlConvert.DecodeName(intRangeParts[1]), out intFrom);
                int.TryParse(XmlConvert.DecodeName(intRangeParts[2]), out intTo);
                report[variableName] = new IntRange(intFrom, intTo);
                return;
            }

            if (type == typeof(ShortRange))
            {
                string[] shortRangeParts = stringValue.Split(',');
                short shortFrom = 0;
                short shortTo = 0;
                short.TryParse(XmlConvert.DecodeName(shortRangeParts[1]), out shortFrom);
                short.TryParse(XmlConvert.DecodeName(shortRangeParts[2]), out shortTo);
                report[variableName] = new ShortRange(shortFrom, shortTo);
                return;
            }

            if (type == typeof(LongRange))
            {
                string[] longRangeParts = stringValue.Split(',');
                long longFrom = 0;
                long longTo = 0;
                long.TryParse(XmlConvert.DecodeName(longRangeParts[1]), out longFrom);
                long.TryParse(XmlConvert.DecodeName(longRangeParts[2]), out longTo);
                report[variableName] = new LongRange(longFrom, longTo);
                return;
            }

            if (type == typeof(ByteRange))
            {
                string[] byteRangeParts = stringValue.Split(',');
                byte byteFrom = 0;
                byte byteTo = 0;
                byte.TryParse(XmlConvert.DecodeName(byteRangeParts[1]), out byteFrom);
                byte.TryParse(XmlConvert.DecodeName(byteRangeParts[2]), out byteTo);
                report[variableName] = new ByteRange(byteFrom, byteTo);
                return;
            }

            if (type == typeof(CharRange))
            {
                string[] charRangeParts = stringValue.Split(',');
                char charFrom = ' ';
                char charTo = ' ';
                // Each bound must decode to exactly one character, or it becomes '\0'.
                char.TryParse(XmlConvert.DecodeName(charRangeParts[1]), out charFrom);
                char.TryParse(XmlConvert.DecodeName(charRangeParts[2]), out charTo);
                report[variableName] = new CharRange(charFrom, charTo);
                return;
            }

            if (type == typeof(DateTimeRange))
            {
                string[] dateTimeRangeParts = stringValue.Split(',');
                DateTime dateTimeFrom = DateTime.Now;
                DateTime dateTimeTo = DateTime.Now;

                // Both bounds use the en-US culture like single dates; a bound that fails becomes
                // DateTime.MinValue.
                DateTime.TryParse(XmlConvert.DecodeName(dateTimeRangeParts[1]), en_us_culture, System.Globalization.DateTimeStyles.None, out dateTimeFrom);
                DateTime.TryParse(XmlConvert.DecodeName(dateTimeRangeParts[2]), en_us_culture, System.Globalization.DateTimeStyles.None, out dateTimeTo);
                report[variableName] = new DateTimeRange(dateTimeFrom, dateTimeTo);
                return;
            }

            if (type == typeof(TimeSpanRange))
            {
                string[] timeSpanRangeParts = stringValue.Split(',');
                TimeSpan timeSpanFrom = TimeSpan.Zero;
                TimeSpan timeSpanTo = TimeSpan.Zero;
                TimeSpan.TryParse(XmlConvert.DecodeName(timeSpanRangeParts[1]), out timeSpanFrom);
                TimeSpan.TryParse(XmlConvert.DecodeName(timeSpanRangeParts[2]), out timeSpanTo);
                report[variableName] = new TimeSpanRange(timeSpanFrom, timeSpanTo);
                return;
            }

            if (type == typeof(GuidRange))
            {
                string[] guidRangeParts = stringValue.Split(',');
                Guid guidFrom = Guid.Empty;
                Guid guidTo = Guid.Empty;
                try
                {
                    // Both Guids are built inside one try. If the first parses and the second
                    // throws, the first keeps its value and the second stays Guid.Empty.
                    guidFrom = new Guid(XmlConvert.DecodeName(guidRangeParts[1]));
                    guidTo = new Guid(XmlConvert.DecodeName(guidRangeParts[2]));
                }
                catch
                {
                }
                report[variableName] = new GuidRange(guidFrom, guidTo);
                return;
            }
            #endregion

            #endregion

            #region StiDataListType

            #region v1.2
            // List values arrive as the whole variable element (see ApplyReportParameters). Each
            // child element is one item whose XML-encoded text is decoded and parsed. For example
            // "<v><i>1</i><i>2</i></v>" for an IntList gives 1 and 2.
            if (type == typeof(StringList))
            {
                XmlDocument doc = new XmlDocument();
                // After LoadXml the document's FirstChild is that variable element, so its
                // ChildNodes are the list items.
                doc.LoadXml(stringValue);
                StringList list = new StringList();
                foreach (XmlNode node in doc.FirstChild.ChildNodes)
                {
                    string val = XmlConvert.DecodeName(node.InnerText);
                    // Only string lists honour the per-item isNull attribute; other list types
                    // parse the item text.
                    if (node.Attributes["isNull"] != null && node.Attributes["isNull"].Value.ToLower() == "true")
                        val = null;

                    list.Add(val);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(FloatList))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(stringValue);
                FloatList list = new FloatList();
                foreach (XmlNode node in doc.FirstChild.ChildNodes)
                {
                    float floatValue = 0;
                    string val = XmlConvert.DecodeName(node.InnerText);
                    // Same separator handling as single floats; an item that fails to parse is
                    // added as 0, so the list keeps one entry per child.
                    float.TryParse(val.Replace(".", ",").Replace(",", numberSeparator), out floatValue);
                    list.Add(floatValue);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(DoubleList))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(stringValue);
                DoubleList list = new DoubleList();
                foreach (XmlNode node in doc.FirstChild.ChildNodes)
                {
                    double doubleValue = 0;
                    string val = XmlConvert.DecodeName(node.InnerText);
                    double.TryParse(val.Replace(".", ",").Replace(",", numberSeparator), out doubleValue);
                    list.Add(doubleValue);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(DecimalList))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(stringValue);
                DecimalList list = new DecimalList();
                foreach (XmlNode node in doc.FirstChild.ChildNodes)
                {
                    Decimal decimalValue = new decimal(0);
                    string val = XmlConvert.DecodeName(node.InnerText);
                    decimal.TryParse(val.Replace(".", ",").Replace(",", numberSeparator), out decimalValue);
                    list.Add(decimalValue);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(ByteList))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(stringValue);
                ByteList list = new ByteList();
                foreach (XmlNode node in doc.FirstChild.ChildNodes)
                {
                    byte byteValue = 0;
                    string val = XmlConvert.DecodeName(node.InnerText);
                    // Integer list items that fail to parse are added as 0, keeping the item count
                    // equal to the number of child elements.
                    byte.TryParse(val, out byteValue);
                    list.Add(byteValue);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(ShortList))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(stringValue);
                ShortList list = new ShortList();
                foreach (XmlNode node in doc.FirstChild.ChildNodes)
                {
                    short shortValue = 0;
                    string val = XmlConvert.DecodeName(node.InnerText);
                    short.TryParse(val, out shortValue);
                    list.Add(shortValue);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(IntList))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(stringValue);
                IntList list = new IntList();
                foreach (XmlNode node in doc.FirstChild.ChildNodes)
                {
                    int intValue = 0;
                    string val = XmlConvert.DecodeName(node.InnerText);
                    int.TryParse(val, out intValue);
                    list.Add(intValue);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(LongList))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(stringValue);
                LongList list = new LongList();
                foreach (XmlNode node in doc.FirstChild.ChildNodes)
                {
                    long longValue = 0;
                    string val = XmlConvert.DecodeName(node.InnerText);
                    long.TryParse(val, out longValue);
                    list.Add(longValue);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(CharList))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(stringValue);
                CharList list = new CharList();
                foreach (XmlNode node in doc.FirstChild.ChildNodes)
                {
                    char charValue = ' ';
                    string val = XmlConvert.DecodeName(node.InnerText);
                    char.TryParse(val, out charValue);
                    list.Add(charValue);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(DateTimeList))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(stringValue);
                DateTimeList list = new DateTimeList();
                foreach (XmlNode node in doc.FirstChild.ChildNodes)
                {
                    DateTime dateTimeValue;
                    string val = XmlConvert.DecodeName(node.InnerText);
                    // Items use the en-US culture; an item that fails to parse is added as
                    // DateTime.MinValue.
                    DateTime.TryParse(val, en_us_culture, System.Globalization.DateTimeStyles.None, out dateTimeValue);
                    list.Add(dateTimeValue);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(TimeSpanList))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(stringValue);
                TimeSpanList list = new TimeSpanList();
                foreach (XmlNode node in doc.FirstChild.ChildNodes)
                {
                    TimeSpan timeSpanValue = TimeSpan.Zero;
                    string val = XmlConvert.DecodeName(node.InnerText);
                    TimeSpan.TryParse(val, out timeSpanValue);
                    list.Add(timeSpanValue);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(BoolList))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(stringValue);
                BoolList list = new BoolList();
                foreach (XmlNode node in doc.FirstChild.ChildNodes)
                {
                    bool boolValue;
                    string val = XmlConvert.DecodeName(node.InnerText);
                    // An item other than "true" or "false" (any letter case) is added as false.
                    bool.TryParse(val, out boolValue);
                    list.Add(boolValue);
                }
                report[variableName] = list;
                return;
            }

            if (type == typeof(GuidList))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(stringValue);
                GuidList list = new GuidList();
                foreach (XmlNode node in doc.FirstChild.ChildNodes)
                {
                    Guid guidValue;
                    string val = XmlConvert.DecodeName(node.InnerText);
                    try
                    {
                        // Bad or missing Guid text is caught per item and added as Guid.Empty.
                        guidValue = new Guid(val);
                    }
                    catch
                    {
                        guidValue = Guid.Empty;
                    }
                    list.Add(guidValue);
                }
                // This is the last branch of the method, so a type that matched no branch reaches
                // the end with no assignment.
                report[variableName] = list;
            }
            #endregion

            #endregion          
        }

        /// <summary>
        /// Finds the drill-down report path that some component of this report points to, matching
        /// the client's name either as stored or in its XML-encoded form. Returns the stored path,
        /// or null if no component names it.
        /// </summary>
        private static string GetDrillDownReportFile(StiReport report, string reportFile)
        {
            foreach (StiComponent comp in report.GetComponents())
            {
                // Only components with drill-down enabled and a non-empty DrillDownReport are
                // compared, so the returned value is never empty.
                if (comp.Interaction != null && comp.Interaction.DrillDownEnabled && !string.IsNullOrEmpty(comp.Interaction.DrillDownReport) &&
                    (comp.Interaction.DrillDownReport == reportFile || XmlConvert.EncodeName(comp.Interaction.DrillDownReport) == reportFile))
                    return comp.Interaction.DrillDownReport;
            }
            return null;
        }

        /// <summary>
        /// Handles a drill-down click. It reads which rendered page and component were clicked and
        /// either a target page Guid or a report file, then renders the target with the clicked
        /// component's parameters. It returns the rendered report, which is either the same object
        /// or a newly loaded one.
        /// </summary>
        private static StiReport ApplyDrillDown(StiReport report, XmlNode drillDownParameters)
        {
            // PageIndex and ComponentIndex must both be supplied, because both are used as indexes
            // after the target is chosen.
            int pageIndex = -1; int componentIndex = -1;
            string pageGuid = string.Empty; string reportFile = string.Empty;

            //разворачиваем переданные аргументы
            foreach (XmlNode node in drillDownParameters)
            {
                switch (node.Name)
                {
                    case "PageIndex":
                        {
                            // int.Parse throws if the text is not an integer.
                            pageIndex = int.Parse(node.InnerText);
                        }
                        break;

                    case "ComponentIndex":
                        {
                            componentIndex = int.Parse(node.InnerText);
                        }
                        break;
                                                
                    case "PageGuid":
                        {
                            pageGuid = node.InnerText;
                        }
                        break;

                    case "ReportFile":
                        {
                            // The file name was XML-encoded by GetInteractions and is decoded here
                            // before matching.
                            reportFile = XmlConvert.DecodeName(node.InnerText);
                        }
                        break;
                }
            }

            // Starts as the same report; only the report-file branch replaces it.
            StiReport drillDownReport = report;

            #region pageGuid specified
            // A page Guid takes priority over a report file when both are sent.
            if (pageGuid.Length > 0)
            {
                StiPage drillDownPage = null;

                //находим страницу для рендеринга
                foreach (StiPage page in report.Pages)
                {
                    // Only the matching page stays enabled and is set not to skip; every other
                    // page of this report object is disabled, and that state remains on the
                    // object.
                    if (page.Guid == pageGuid)
                    {
                        drillDownPage = page;
                        page.Enabled = true;
                        page.Skip = false;
                    }
                    else page.Enabled = false;
                }

                #region обнулим старый материланизованный (режим ShowDetails) отчёт, чтоб он совсем не генерился
                // Clears DrillDownPage on interactions that target this page. The Guid lookups
                // here need drillDownPage to have been found above.
                StiComponentsCollection compColl = report.GetComponents();
                foreach (StiComponent comp in compColl)
                {
                    #region StiText interaction
                    if (comp.Interaction != null && comp.Interaction.DrillDownEnabled && comp.Interaction.DrillDownPageGuid == drillDownPage.Guid)
                    {
                        comp.Interaction.DrillDownPage = null;
                    }
                    #endregion

                    #region StiChart interaction
                    // Chart series carry their own interactions, so each series that targets this
                    // page is cleared as well.
                    if (comp is StiChart)
                    {
                        StiChart chart = comp as StiChart;
                        foreach (StiSeries ser in chart.Series)
                        {
                            StiSeriesInteraction interaction = ser.Interaction as StiSeriesInteraction;
                            if (ser.Interaction != null && interaction.DrillDownEnabled && interaction.DrillDownPageGuid == drillDownPage.Guid)
                            {
                                interaction.DrillDownPage = null;
                            }
                        }
                    }
                    #endregion
                }
                #endregion

            }
            else if (reportFile.Length > 0)
            {
                // Only a file named by some component's drill-down setting in this report is
                // loaded; any other name raises an exception.
                string drillDownFile = GetDrillDownReportFile(report, reportFile);
                if (drillDownFile == null)
                    throw new Exception("Drill-down report is not available.");
                drillDownReport = new StiReport();
                // The drill-down report is loaded from the stored path into a new StiReport.
                drillDownReport.Load(drillDownFile);
            }
            #endregion

            //берем страницу, на которой вызван дриллдаун
            StiPage stiPage = report.RenderedPages[pageIndex];
            //берем компонент на странице, на котором вызван дриллдаун
            StiComponent component = stiPage.GetComponents()[componentIndex];
            // The clicked component is taken from the report's rendered pages as they are before
            // the new render, which is why GetReportSnapshot renders before calling this method.
            if (component != null && component.DrillDownParameters != null)
            {
                foreach (KeyValuePair<string, object> parameter in component.DrillDownParameters)
                {
                    // Each parameter is assigned by name through the target report's indexer
                    // before it renders.
                    drillDownReport[parameter.Key] = parameter.Value;
                }
            }

            try
            {
                // IsInteractionRendering is set only for this render, and the finally resets it
                // even if Render throws.
                drillDownReport.IsInteractionRendering = true;
                drillDownReport.Render(false);
            }
            finally
            {
                drillDownReport.IsInteractionRendering = false;
            }

            return drillDownReport;
        }

        /// <summary>
        /// Applies a sort click. It first restores each data band's Sort from the joined strings
        /// the client sent back. It then updates the Sort of the band behind the named component
        /// and clears IsRendered so the report renders again.
        /// </summary>
        private static void ApplyInteractionSorting(StiReport report, XmlNode sortingParameters)
        {
            string name = string.Empty;
            bool isCtrl = false;

            foreach (XmlNode node in sortingParameters)
            {
                switch (node.Name)
                {
                    case "ComponentName":
                        {
                            name = node.InnerText;
                            // isCtrl must be present as "True" or "False" (any letter case);
                            // bool.Parse throws otherwise.
                            isCtrl = bool.Parse(node.Attributes["isCtrl"].Value);
                        }
                        break;

                    case "DataBand":
                        {
                            string dataBandName = XmlConvert.DecodeName(node.Attributes["name"].Value);
                            // The cast throws if the name resolves to a component that is not a
                            // data band; an unknown name gives null and is skipped.
                            StiDataBand dataBand = (StiDataBand)report.GetComponentByName(dataBandName);
                            if (dataBand != null)
                            {
                                // Splitting on ';' reverses the join done in GetInteractions, so
                                // "a;b" becomes entries "a" and "b".
                                dataBand.Sort = node.Attributes["sort"].Value.Split(';');
                            }
                        }
                        break;
                }
            }

            #region Sorting
            // name stays empty if no ComponentName node was sent; comp is then used only when the
            // lookup returns a component.
            StiComponent comp = report.GetComponentByName(name);

            if (comp != null)
            {
                string dataBandName = comp.Interaction.GetSortDataBandName();

                string[] cols = comp.Interaction.GetSortColumns();
                string col = comp.Interaction.GetSortColumnsString();

                StiDataBand dataBand = report.GetComponentByName(dataBandName) as StiDataBand;
                if (dataBand != null)
                {
                    #region Sorting is empty
                    // With no current sort, the clicked column is added ascending whether Ctrl was
                    // held or not.
                    if (dataBand.Sort == null || dataBand.Sort.Length == 0)
                    {
                        dataBand.Sort = StiSortHelper.AddColumnToSorting(dataBand.Sort, col, true);
                    }
                    #endregion

                    else
                    {
                        //проверяем наличие столбца в сортировке
                        int existsIndex = StiSortHelper.GetColumnIndexInSorting(dataBand.Sort, col);

                        #region MultiColumn sorting
                        // With Ctrl, other sort columns are kept: a new column is added ascending,
                        // and an existing one has its direction switched by StiSortHelper.
                        if (isCtrl)
                        {
                            //добавляем столбец в сортировку
                            if (existsIndex == -1)
                            {
                                dataBand.Sort = StiSortHelper.AddColumnToSorting(dataBand.Sort, col, true);
                            }
                            //меняем направление сортировки у столбца
                            else
                            {
                                dataBand.Sort = StiSortHelper.ChangeColumnSortDirection(dataBand.Sort, col);
                            }
                        }
                        #endregion
                        #region Single column sorting
                        else
                        {
                            // Without Ctrl, the whole sort is replaced by the clicked column
                            // alone. A column already in the sort flips direction (Ascending
                            // becomes Descending, any other direction becomes Ascending); a new
                            // column starts ascending.
                            if (existsIndex != -1)//столбец есть в сортировке
                            {
                                StiInteractionSortDirection dir = StiSortHelper.GetColumnSortDirection(dataBand.Sort, col);
                                if (dir == StiInteractionSortDirection.Ascending)
                                    dir = StiInteractionSortDirection.Descending;
                                else
                                    dir = StiInteractionSortDirection.Ascending;

                                // Starts from an empty array so that only this column remains, and
                                // stores the new direction on the interaction so the next click
                                // flips it again.
                                dataBand.Sort = StiSortHelper.AddColumnToSorting(new string[0], col, dir == StiInteractionSortDirection.Ascending);
                                comp.Interaction.SortingDirection = dir;
                            }
                            else
                            {
                                dataBand.Sort = StiSortHelper.AddColumnToSorting(new string[0], col, true);
                                comp.Interaction.SortingDirection = StiInteractionSortDirection.Ascending;
                            }
                        }
                        #endregion
                    }

                    // Cleared only when a data band was found, so a click that changes nothing
                    // does not force a render.
                    report.IsRendered = false;
                }
            }
            #endregion
        }

        /// <summary>
        /// Returns the report's compiler errors as an ErrorList XML string, or an empty string when
        /// there are no compiler results or no errors.
        /// </summary>
        public static string GetErrorList(StiReport report)
        {
            if (report.CompilerResults != null && report.CompilerResults.Errors.Count > 0)
            {
                XmlDocument doc = new XmlDocument();
                XmlDeclaration newNode = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                doc.AppendChild(newNode);

                XmlElement elementResult, elementItemResult, elementError;
                XmlElement elementRoot = doc.CreateElement("ErrorList");
                doc.AppendChild(elementRoot);

                int index = 0;
                foreach (CompilerError error in report.CompilerResults.Errors)
                {
                    index++;
                    // Element names carry a running number starting at 1, giving Error1, Error2
                    // and so on, each holding file name, line, column, error number and text.
                    elementResult = doc.CreateElement("Error" + index.ToString());
                    elementRoot.AppendChild(elementResult);

                    elementError = doc.CreateElement("FileName");
                    elementError.InnerText = error.FileName;
                    elementResult.AppendChild(elementError);

                    elementError = doc.CreateElement("Line");
                    elementError.InnerXml = error.Line.ToString();
                    elementResult.AppendChild(elementError);

                    elementError = doc.CreateElement("Column");
                    elementError.InnerXml = error.Column.ToString();
                    elementResult.AppendChild(elementError);

                    elementError = doc.CreateElement("ErrorNumber");
                    elementError.InnerText = error.ErrorNumber;
                    elementResult.AppendChild(elementError);

                    elementError = doc.CreateElement("ErrorText");
                    elementError.InnerText = error.ErrorText;
                    elementResult.AppendChild(elementError);
                }

                return doc.OuterXml;
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a report from the request XML exactly as GetReportObject does and returns its
        /// generated source code.
        /// </summary>
        public static string GetReportCode(string stringData)
        {
            StiReport report = GetReportObject(stringData);
            return GetReportCode(report);
        }

        public static string GetReportCode(StiReport report)
        {
            // A null report gives an empty string instead of an exception.
            if (report == null)
                return string.Empty;

            return report.SaveReportSourceCode();
        }

        public static string GetReportTemplate(StiReport report)
        {
            return GetReportTemplate(report, null);
        }

        /// <summary>
        /// Wraps the saved template in a Container XML together with the report's IsModified flag
        /// and, when given, an error text. GetReportObject can load the ReportTemplate part back.
        /// </summary>
        public static string GetReportTemplate(StiReport report, string errorString)
        {
            if (report == null)
                return string.Empty;

            // IsModified is read before SaveReportTemplate runs, so the reported flag is the state
            // before the save call.
            bool isModified = report.IsModified;
            XmlDocument reportTemplateXml = SaveReportTemplate(report);

            XmlDocument doc = new XmlDocument();
            XmlDeclaration newNode = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.AppendChild(newNode);

            XmlElement elementRoot;
            XmlElement elementReportTemplate = doc.CreateElement("Container");
            doc.AppendChild(elementReportTemplate);

            // ErrorString is written only for a non-null argument; an empty string still produces
            // an empty element.
            if (errorString != null)
            {
                elementRoot = doc.CreateElement("ErrorString");
                elementRoot.InnerText = errorString;
                elementReportTemplate.AppendChild(elementRoot);
            }
            elementRoot = doc.CreateElement("IsModified");
            elementRoot.InnerText = isModified.ToString();
            elementReportTemplate.AppendChild(elementRoot);

            elementRoot = doc.CreateElement("ReportTemplate");
            // LastChild is the template's root element; its OuterXml becomes the content that
            // GetReportObject later reads through InnerXml.
            elementRoot.InnerXml = reportTemplateXml.LastChild.OuterXml;
            elementReportTemplate.AppendChild(elementRoot);

            return doc.OuterXml;
        }

        /// <summary>
        /// Compiles a template report when needed and applies sorting and variable values from the
        /// request XML without rendering. It returns the report to use from then on, which may be
        /// the compiled copy. GetReportSnapshot with isPrepared true relies on this work already
        /// being done.
        /// </summary>
        public static StiReport PrepareReportTemplate(StiReport report, string stringData)
        {
            //sorting + variables parameters
            if (report == null)
                return null;            

            XmlNode xmlVariable = null;
            XmlNode xmlSorting = null;

            if (!string.IsNullOrEmpty(stringData))
            {
                XmlDocument sortingDoc = new XmlDocument();
                sortingDoc.XmlResolver = null;
                sortingDoc.LoadXml(stringData);
                // Only the root element's children are read; any name other than Sorting and
                // VariablesList is ignored.
                foreach (XmlNode node in sortingDoc.LastChild.ChildNodes)
                {
                    if (node.Name == "Sorting")
                        xmlSorting = node;
                    else if (node.Name == "VariablesList")
                        xmlVariable = node;
                }
            }

            #region Сompiling
            // A loaded document is already rendered, so compiling, sorting and variables are
            // skipped and the report is returned unchanged.
            if (!report.IsDocument)
            {
                #region StiSamples v1.2
                if (report.NeedsCompiling && !report.IsCompiled)
                {
                    // Compilation runs only for reports in compilation mode when
                    // StiOptions.Engine.FullTrust is set. Exceptions are discarded here, and the
                    // report continues uncompiled.
                    if (report.CalculationMode == StiCalculationMode.Compilation && StiOptions.Engine.FullTrust)
                    {
                        try
                        {
                            report.Compile();
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // Otherwise a copy is built by saving the template into memory and loading
                        // it into a new StiReport, which becomes CompiledReport.
                        MemoryStream outReportStream = new MemoryStream();
                        report.Save(outReportStream);
                        outReportStream.Seek(0, System.IO.SeekOrigin.Begin);

                        StiReport reportCompiled = new StiReport();
                        reportCompiled.Load(outReportStream);

                        // The copy starts with no data, so the original's registered data and
                        // business objects are registered on it.
                        reportCompiled.RegData(report.DataStore);
                        reportCompiled.RegBusinessObject(report.BusinessObjectsStore);

                        report.CompiledReport = reportCompiled;
                    }
                }   
                #endregion

                // From here on the compiled report, when present, replaces the original, and the
                // sorting and variables below are applied to it.
                report = report.CompiledReport != null ? report.CompiledReport : report;

                // Sorting is applied before variables; both clear IsRendered, so the next snapshot
                // renders again.
                if (xmlSorting != null)
                    ApplyInteractionSorting(report, xmlSorting);

                if (xmlVariable != null)
                    ApplyReportParameters(report, xmlVariable);
            }
            #endregion

            return report;
        }


        /// <summary>
        /// Method for GetReport.aspx. Make packing report snapshot and interactions item.
        /// </summary>
        /// <returns></returns>
        public static string GetReportSnapshot(StiReport report)
        {
            // Packs a snapshot with no request data, so no drill-down, sorting or variables are
            // applied.
            return GetReportSnapshot(report, null);
        }

        public static string GetReportSnapshot(string stringData)
        {
            // The same request text both supplies the report and is parsed again for
            // DrillDownParameters, Sorting and VariablesList children.
            StiReport report = GetReportObject(stringData);
            return GetReportSnapshot(report, stringData);
        }

        /// <summary>
        /// Method for Report.aspx.
        /// Make packing report snapshot and interactions item.
        /// And open drill-down report, apply sorting settings.
        /// </summary>
        /// <returns></returns>
        public static string GetReportSnapshot(StiReport report, string stringData)
        {
            return GetReportSnapshot(report, stringData, false);
        }

        /// <summary>
        /// Renders the report and packs the rendered document and its interactions into a Container
        /// XML. On the way it compiles when needed and either performs a drill-down or applies
        /// dialog items, sorting and variable values. If compiling left errors, the ErrorList XML
        /// from GetErrorList is returned instead. When isPrepared is true, compiling, sorting and
        /// variables are assumed done by PrepareReportTemplate.
        /// </summary>
        public static string GetReportSnapshot(StiReport report, string stringData, bool isPrepared)
        {
            if (report == null)
                return string.Empty;

            XmlNode xmlDrillDown = null;
            XmlNode xmlVariable = null;
            XmlNode xmlSorting = null;

            if (!string.IsNullOrEmpty(stringData))
            {
                XmlDocument reportSnapshotData = new XmlDocument();
                reportSnapshotData.XmlResolver = null;
                reportSnapshotData.LoadXml(stringData);
                // Reads the root element's children once; each recognised name keeps the last node
                // with that name.
                foreach (XmlNode node in reportSnapshotData.LastChild.ChildNodes)
                {
                    if (node.Name == "DrillDownParameters")
                        xmlDrillDown = node;
                    else if (node.Name == "Sorting")
                        xmlSorting = node;
                    else if (node.Name == "VariablesList")
                        xmlVariable = node;
                }
            }

            #region Сompiling
            if (!report.IsDocument)
            {
                #region StiSamples v1.2
                // Same two compilation routes as PrepareReportTemplate, but both run inside one
                // try, and the collected compiler errors are checked afterwards.
                if ((isPrepared == false) && report.NeedsCompiling && !report.IsCompiled)
                {
                    try
                    {
                        if (report.CalculationMode == StiCalculationMode.Compilation && StiOptions.Engine.FullTrust)
                        {
                            report.Compile();
                        }
                        else
                        {
                            MemoryStream outReportStream = new MemoryStream();
                            report.Save(outReportStream);
                            outReportStream.Seek(0, System.IO.SeekOrigin.Begin);

                            StiReport reportCompiled = new StiReport();
                            reportCompiled.Load(outReportStream);

                            reportCompiled.RegData(report.DataStore);
                            reportCompiled.RegBusinessObject(report.BusinessObjectsStore);

                            report.CompiledReport = reportCompiled;
                        }
                    }
                    catch {}

                    // Any compiler error ends the request here with the error XML instead of a
                    // snapshot.
                    string errorList = GetErrorList(report);
                    if (!string.IsNullOrEmpty(errorList))
                        return errorList;
                }
                #endregion

                report = report.CompiledReport != null ? report.CompiledReport : report;

                if (xmlDrillDown != null)
                {                                        
                    // The report is rendered first when it is not rendered yet or needs no
                    // compiling, so ApplyDrillDown can find the clicked component among the
                    // rendered pages.
                    if (!report.IsRendered || !report.NeedsCompiling)
                        report.Render(false);

                    // The drill-down result replaces the report, so the snapshot and interactions
                    // below describe the drill-down output.
                    report = ApplyDrillDown(report, xmlDrillDown);
                }
                else
                {
                    // Dialog item lists are filled before sorting and variables are applied and
                    // before rendering.
                    FillDialogInfoItems(report);

                    // With isPrepared, sorting and variables were already applied by
                    // PrepareReportTemplate and are not applied twice.
                    if ((isPrepared == false) && xmlSorting != null)
                        ApplyInteractionSorting(report, xmlSorting);

                    if ((isPrepared == false) && xmlVariable != null)
                        ApplyReportParameters(report, xmlVariable);                    

                    // Sorting and variables clear IsRendered, so either of them forces this
                    // render.
                    if (!report.IsRendered)
                    {
                        // IsPreviewDialogs is on only for a render that received variable values,
                        // and it is reset right after Render returns.
                        if (xmlVariable != null)
                            report.IsPreviewDialogs = true;

                        report.Render(false);

                        report.IsPreviewDialogs = false;                        
                    }

                    // Runs after rendering, so expression-initialised variables take the values
                    // the render produced.
                    CheckForInitByExpression(report);
                }
            }
            #endregion

            // Interactions are read before SaveReportSnapshot, which swaps components for images
            // and restores them before it returns.
            XmlDocument interactionsDoc = GetInteractions(report);
            XmlDocument reportSnapshotDoc = SaveReportSnapshot(report);

            //pack
            XmlDocument doc = new XmlDocument();
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.AppendChild(xmldecl);

            XmlElement rootElement = doc.CreateElement("Container");
            doc.AppendChild(rootElement);

            XmlElement elementReportSnapshot = doc.CreateElement("ReportSnapshot");
            // When both are present, the Sorting value overwrites DrillDown because SetAttribute
            // replaces the attribute.
            if (xmlDrillDown != null) elementReportSnapshot.SetAttribute("type", "DrillDown");
            if (xmlSorting != null) elementReportSnapshot.SetAttribute("type", "Sorting");
            // The saved document's root element becomes the content that GetReportObject's
            // ReportSnapshot case reads back through InnerXml.
            elementReportSnapshot.InnerXml = reportSnapshotDoc.LastChild.OuterXml;

            rootElement.AppendChild(elementReportSnapshot);

            if (interactionsDoc != null)
            {
                elementReportSnapshot = doc.CreateElement("Interactions");

                // Only the children of the Interactions root (Page and DataBand elements) are
                // copied, so they sit directly under this new Interactions element.
                elementReportSnapshot.InnerXml = interactionsDoc.LastChild.InnerXml;

                rootElement.AppendChild(elementReportSnapshot);
            }

            return doc.OuterXml;
        }
    }
}
