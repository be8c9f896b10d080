/*
 * Turns a report into XML strings for a client viewer. The outputs are the report definition, its
 * generated source code, or a rendered snapshot. GetReportSnapshot is the main path: it reads an
 * optional request document holding drill-down, sorting or variable values, then compiles or
 * prepares the report. It applies those requests, renders, and serializes the rendered pages
 * together with an Interactions section that lists the sortable and drill-down components. That
 * section feeds later requests: its page and component indexes and its ';'-joined band sort
 * strings are what ApplyDrillDown and ApplyInteractionSorting read back.
 */
namespace Stimulsoft.Report.MvcMobile
{
    using System;
    using System.Collections;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Xml;
    using System.IO;
    using System.Security;
    using System.Data.OleDb;
    using System.Runtime.InteropServices;

    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report.Events;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Components.Design;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Engine;
    using Stimulsoft.Report.BarCodes;
    using Stimulsoft.Report.Chart;

	/// <summary>
	/// Holds only static helpers with no fields, so every call works purely on the StiReport passed
	/// in and mutates that report's state (variables, sorting, page flags, render status) directly.
	/// </summary>
	internal class StiReportClass
	{
        /// <summary>
        /// Serializes the report definition through a MemoryStream into an XmlDocument. The
        /// position reset is needed because Save leaves the stream at its end, and Load would
        /// otherwise start reading there.
        /// </summary>
        private static XmlDocument SaveReportTemplate(StiReport report)
        {
            XmlDocument xmlTemplate = new XmlDocument();
            Stream stream = new MemoryStream();
            report.Save(stream);

            stream.Position = 0;
            xmlTemplate.Load(stream);

            stream.Flush();
            stream.Close();

            return xmlTemplate;
        }

        /// <summary>
        /// Serializes the rendered pages, but first swaps charts, rich text, bitmap-rendered
        /// barcodes and rotated text for StiImage copies holding a PNG of each. After SaveDocument
        /// the originals are put back, so the live report is left as it was. A client reading the
        /// result gets plain images for those component kinds.
        /// </summary>
        private static XmlDocument SaveReportSnapshot(StiReport report)
        {
            // Maps each substitute StiImage to the component it replaced, so the restore pass
            // after saving can find the original for every image it inserted.
            Hashtable serializedComponents = new Hashtable();
            foreach (StiPage page in report.RenderedPages)
            {
                report.RenderedPages.GetPage(page);
                for (int index = 0; index < page.Components.Count; index++)
                {
                    StiComponent component = page.Components[index];

                    // Barcodes are converted only when StiOptions.Engine.RenderBarCodeAsBitmap is
                    // set, and text only when its Angle is non-zero; unrotated text and vector
                    // barcodes are saved as they are.
                    if ((component is StiChart) ||
                        (component is StiRichText) ||
                        ((component is StiBarCode) && (StiOptions.Engine.RenderBarCodeAsBitmap)) ||
                        ((component is StiText) && ((component as StiText).Angle != 0)))
                    {
                        // The image takes the component's ClientRectangle, Name and Guid, so it
                        // sits in the same place and carries the same identity in the saved
                        // document. Stretch makes the bitmap fill that rectangle.
                        StiImage image = new StiImage(component.ClientRectangle);
                        image.Name = component.Name;
                        image.Guid = component.Guid;
                        image.Stretch = true;
                        image.Smoothing = true;

                        // Starts at 1 and is passed by reference to whichever GetImage call below
                        // matches the component's type.
                        float scale = 1f;
                        if (component is StiChart)
                        {
                            image.Image = (component as StiChart).GetImage(ref scale, StiExportFormat.ImagePng);
                            image.Border = (component as StiChart).Border.Clone() as StiBorder;
                        }

                        if (component is StiBarCode)
                        {
                            image.Image = (component as StiBarCode).GetImage(ref scale, StiExportFormat.ImagePng);
                            image.Border = (component as StiBarCode).Border.Clone() as StiBorder;
                        }

                        if (component is StiRichText)
                        {
                            image.Image = (component as StiRichText).GetImage(ref scale, StiExportFormat.ImagePng);
                            image.Border = (component as StiRichText).Border.Clone() as StiBorder;
                        }

                        if ((component is StiText) && ((component as StiText).Angle != 0))
                        {
                            image.Image = (component as StiText).GetImage(ref scale, StiExportFormat.ImagePng);
                            image.Border = (component as StiText).Border.Clone() as StiBorder;
                        }

                        // Writing back at the same index keeps the substitute at the original's
                        // position in the page's component collection.
                        page.Components[index] = image;
                        serializedComponents[image] = component;
                    }
                }
            }

            XmlDocument xmlReport = new XmlDocument();
            Stream stream = new MemoryStream();
            // SaveDocument runs while the substitutes are in place, so the saved XML holds images
            // rather than the original components.
            report.SaveDocument(stream);

            stream.Position = 0;
            xmlReport.Load(stream);

            stream.Flush();
            stream.Close();

            // When the report is not a document, an isDocument="False" attribute is added to the
            // saved XML's last top-level node, which is its root element.
            if (!report.IsDocument)
            {
                XmlAttribute xmlAtr = xmlReport.CreateAttribute("isDocument");
                xmlAtr.InnerText = "False";
                xmlReport.LastChild.Attributes.Append(xmlAtr);
            }

            // Restore pass: it runs after the save so later calls (renders, GetInteractions,
            // drill-down index lookups) see the original components again. Only the images
            // recorded in the table are replaced.
            foreach (StiPage page in report.RenderedPages)
            {
                report.RenderedPages.GetPage(page);
                for (int index = 0; index < page.Components.Count; index++)
                {
                    StiComponent component = page.Components[index];

                    if (serializedComponents.ContainsKey(component))
                    {
                        page.Components[index] = (StiComponent)serializedComponents[component];
                    }
                }
            }
            serializedComponents = null;

            return xmlReport;
        }

        /// <summary>
        /// Builds an Interactions document with one Page element per rendered page, one Component
        /// element per component that has an interaction, and one DataBand element per band
        /// targeted by sorting. It returns null when no component enabled sorting with a column or
        /// drill-down with a target.
        /// </summary>
        private static XmlDocument GetInteractions(StiReport report)
        {
            XmlDocument xmlReport = new XmlDocument();
            XmlElement root = xmlReport.CreateElement("Interactions");
            xmlReport.AppendChild(root);

            XmlElement xmlElement = null, xmlSubElement = null;

            // Set only when sorting or drill-down attributes are written. A Component element that
            // carries only its index does not count.
            bool isNotEmpty = false;
            int index1 = 0;
            // Band name to that band's current Sort array joined with ';'. It is filled once per
            // band the first time a sortable component points at it.
            Hashtable dataBandSorting = new Hashtable();
            foreach (StiPage page in report.RenderedPages)
            {
                // Page index counts rendered pages in order from 0; ApplyDrillDown uses the same
                // number with RenderedPages[pageIndex].
                xmlElement = xmlReport.CreateElement("Page");
                xmlElement.SetAttribute("index", index1.ToString());
                root.AppendChild(xmlElement);

                // index2 counts every component on the page, including those without an
                // interaction, so it matches the GetComponents index that ApplyDrillDown looks up.
                int index2 = 0;
                foreach (StiComponent component in page.GetComponents())
                {
                    IStiInteraction stiInteraction = component as IStiInteraction;

                    // Components not implementing IStiInteraction, or with a null Interaction, get
                    // no element, but index2 still advances past them.
                    if ((stiInteraction != null) && (stiInteraction.Interaction != null))
                    {
                        StiInteraction interaction = stiInteraction.Interaction;

                        xmlSubElement = xmlReport.CreateElement("Component");
                        xmlSubElement.SetAttribute("index", index2.ToString());
                            
                        // Sorting data is written only when sorting is enabled and a column is
                        // set; enabling sorting with an empty column writes nothing for sorting.
                        if (interaction.SortingEnabled && !string.IsNullOrEmpty(interaction.SortingColumn))
                        {
                            isNotEmpty = true;

                            #region dataBandSorting
                            string sortDataBandName = interaction.GetSortDataBandName();
                            // The band's Sort array is read only the first time the band name is
                            // seen, so several sortable headers pointing at the same band share
                            // one DataBand element.
                            if (!dataBandSorting.ContainsKey(sortDataBandName))
                            {
                                dataBandSorting[sortDataBandName] = string.Empty;
                                StiDataBand dataBand = report.GetComponentByName(sortDataBandName) as StiDataBand;
                                // Joins the band's Sort entries with ';', e.g. entries "a", "b",
                                // "c" give "a;b;c". ApplyInteractionSorting splits this string on
                                // ';' to restore the array.
                                foreach (string sortColumn in dataBand.Sort)
                                {
                                    if ((string)dataBandSorting[sortDataBandName] == string.Empty)
                                        dataBandSorting[sortDataBandName] = sortColumn;
                                    else
                                        dataBandSorting[sortDataBandName] = (string)dataBandSorting[sortDataBandName] + ";" + sortColumn;
                                }
                            }
                            #endregion

                            string text = string.Empty;
                            // Maps the enum to its name; any other enum value would leave the
                            // direction attribute empty.
                            switch (interaction.SortingDirection)
                            {
                                case StiInteractionSortDirection.Ascending:
                                    text = "Ascending";
                                    break;

                                case StiInteractionSortDirection.Descending:
                                    text = "Descending";
                                    break;

                                case StiInteractionSortDirection.None:
                                    text = "None";
                                    break;
                            }
                            xmlSubElement.SetAttribute("sortingEnabled", interaction.SortingEnabled.ToString());
                            // XmlConvert.EncodeName escapes characters not valid in an XML name,
                            // e.g. "Order Date" becomes "Order_x0020_Date".
                            xmlSubElement.SetAttribute("column", XmlConvert.EncodeName(interaction.SortingColumn));
                            xmlSubElement.SetAttribute("sortingIndex", interaction.SortingIndex.ToString());
                            xmlSubElement.SetAttribute("direction", text);                                
                        }

                        if (interaction.DrillDownEnabled)
                        {
                            // Drill-down data is written only when there is a target page or
                            // report file. pageGuid stays empty when only a report file is set.
                            if ((interaction.DrillDownPage != null) || !string.IsNullOrEmpty(interaction.DrillDownReport))
                            {
                                isNotEmpty = true;

                                string pageGuid = string.Empty;
                                if (interaction.DrillDownPage != null)
                                    pageGuid = interaction.DrillDownPage.Guid;

                                xmlSubElement.SetAttribute("drillDownEnabled", interaction.DrillDownEnabled.ToString());                                    
                                xmlSubElement.SetAttribute("pageGuid", pageGuid);
                                // The report file is name-encoded here, and ApplyDrillDown decodes
                                // its ReportFile value with XmlConvert.DecodeName.
                                xmlSubElement.SetAttribute("reportFile", XmlConvert.EncodeName(interaction.DrillDownReport));
                            }
                        }

                        // Appended for every component with an interaction, even when neither
                        // block above added attributes, so the element can hold just its index.
                        xmlElement.AppendChild(xmlSubElement);
                    }

                    index2++;
                }
                index1++;
            }

            #region dataBandSorting
            // DataBand elements are written after all pages, directly under the root, one per
            // distinct band name collected above.
            foreach (string sortDataBandName in dataBandSorting.Keys)
            {
                xmlElement = xmlReport.CreateElement("DataBand");
                xmlElement.SetAttribute("name", XmlConvert.EncodeName(sortDataBandName));
                xmlElement.SetAttribute("sort", (string)dataBandSorting[sortDataBandName]);
                root.AppendChild(xmlElement);
            }
            #endregion

            // A null result tells GetReportSnapshot to leave out the Interactions section
            // entirely.
            return isNotEmpty ? xmlReport : null;            
        }

        /// <summary>
        /// After rendering, each variable requested from the user that is initialized by expression
        /// has its current value read back and stored as a plain value, and its InitBy is switched
        /// to Value.
        /// </summary>
        private static void CheckForInitByExpression(StiReport report)
        {
            foreach (StiVariable variable in report.Dictionary.Variables)
            {
                if (variable.RequestFromUser && (variable.InitBy == StiVariableInitBy.Expression))
                {
                    variable.ValueObject = report[variable.Name];
                    variable.InitBy = StiVariableInitBy.Value;                    
                }
            }
        }

        /// <summary>
        /// Applies client-sent variable values: each child element's name, XML-name-decoded,
        /// selects a dictionary variable. Children with no matching variable are ignored.
        /// </summary>
        public static void ApplyReportParameters(StiReport report, XmlNode variablesList)
        {
            foreach (XmlNode xmlValue in variablesList)
            {
                string variableName = XmlConvert.DecodeName(xmlValue.Name);
                StiVariable variable = report.Dictionary.Variables[variableName];
                
                if (variable != null)
                {
                    // List-typed variables (those implementing IStiList) get the whole element's
                    // OuterXml so SetVariableValue can parse its child items. Every other type
                    // gets the decoded inner text.
                    string stringValue = StiTypeFinder.FindInterface(variable.Type, typeof(IStiList)) ? xmlValue.OuterXml : XmlConvert.DecodeName(xmlValue.InnerText);

                    // An isNull attribute equal to "true", compared after lower-casing, so "True"
                    // also matches, passes null instead of the text.
                    if ((xmlValue.Attributes["isNull"] != null) && xmlValue.Attributes["isNull"].Value.ToLower() == "true")                    
                        stringValue = null;
                    
                    SetVariableValue(report, variableName, stringValue, variable.Type);
                }
            }

            // Clearing IsRendered makes GetReportSnapshot's "if (!report.IsRendered)" check render
            // again with the new values.
            report.IsRendered = false;
        }

        /// <summary>
        /// Converts the string to the variable's declared type and assigns it through the report
        /// indexer. Scalar types, nullable or not, store a non-null value. Unparsable input falls
        /// back to the type's TryParse failure value or to a guarded default. A type not listed
        /// here matches no branch, and nothing is assigned.
        /// </summary>
        private static void SetVariableValue(StiReport report, string variableName, string stringValue, Type type)
        {
            // Target separator for floating and decimal parsing. Every '.' and ',' in the input is
            // turned into this before parsing.
            string currentDecimal = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            if (type == typeof(string))
            {
                // Strings are stored as given, including null from an isNull element.
                report[variableName] = stringValue;
                return;
            }
            else if ((type == typeof(float)) || (type == typeof(float?)))
            {
                float val = 0;
                // With a current separator of ",", "1.5" becomes "1,5", which parses as 1.5. With
                // ".", "1,5" becomes "1,5" and then "1.5". A null or unparsable value leaves 0.
                float.TryParse((stringValue ?? string.Empty).Replace(".", ",").Replace(",", currentDecimal), out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(double)) || (type == typeof(double?)))
            {
                double val = 0;
                double.TryParse((stringValue ?? string.Empty).Replace(".", ",").Replace(",", currentDecimal), out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(decimal)) || (type == typeof(decimal?)))
            {
                decimal val = 0;
                decimal.TryParse((stringValue ?? string.Empty).Replace(".", ",").Replace(",", currentDecimal), out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(int)) || (type == typeof(int?)))
            {
                // Integer types parse with the current culture. Null or unparsable text, or a
                // value outside the type's range, leaves 0.
                int val = 0;
                int.TryParse(stringValue, out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(uint)) || (type == typeof(uint?)))
            {
                uint val = 0;
                uint.TryParse(stringValue, out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(short)) || (type == typeof(short?)))
            {
                short val = 0;
                short.TryParse(stringValue, out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(ushort)) || (type == typeof(ushort?)))
            {
                ushort val = 0;
                ushort.TryParse(stringValue, out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(long)) || (type == typeof(long?)))
            {
                long val = 0;
                long.TryParse(stringValue, out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(ulong)) || (type == typeof(ulong?)))
            {
                ulong val = 0;
                ulong.TryParse(stringValue, out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(byte)) || (type == typeof(byte?)))
            {
                byte val = 0;
                byte.TryParse(stringValue, out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(sbyte)) || (type == typeof(sbyte?)))
            {
                sbyte val = 0;
                sbyte.TryParse(stringValue, out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(char)) || (type == typeof(char?)))
            {
                // Only a one-character string parses; anything else makes char.TryParse set the
                // value to '\0'.
                char val = ' ';
                char.TryParse(stringValue, out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(bool)) || (type == typeof(bool?)))
            {
                // Accepts "true" or "false" in any letter case; null or anything else yields
                // false.
                bool val = false;
                bool.TryParse(stringValue, out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(DateTime)) || (type == typeof(DateTime?)))
            {
                // Parsed with the current culture. On failure TryParse sets the value to
                // DateTime.MinValue.
                DateTime val = DateTime.Now;
                DateTime.TryParse(stringValue, out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(TimeSpan)) || (type == typeof(TimeSpan?)))
            {
                // On failure TryParse sets the value to TimeSpan.Zero.
                TimeSpan val = TimeSpan.Zero;
                TimeSpan.TryParse(stringValue, out val);
                report[variableName] = val;
                return;
            }
            else if ((type == typeof(Guid)) || (type == typeof(Guid?)))
            {
                Guid val = Guid.Empty;
                // The Guid constructor throws on null or malformed text; the catch turns either
                // case into Guid.Empty.
                try { val = new Guid(stringValue); }
                catch { val = Guid.Empty; }

                report[variableName] = val;
                return;
            }
            else if (type == typeof(StringRange))
            {
                // Range values are comma-separated with at least three parts. Only parts 1 and 2
                // are used, as the range's two ends, each XML-name-decoded. Part 0 is ignored.
                string[] split = stringValue.Split(',');
                report[variableName] = new StringRange(
                    XmlConvert.DecodeName(split[1]),
                    XmlConvert.DecodeName(split[2]));
                return;
            }
            else if (type == typeof(FloatRange))
            {
                string[] split = stringValue.Split(',');
                float min = 0;
                float max = 0;
                // Each end gets the same separator normalisation as single floats, e.g.
                // "x,0.5,2.5" gives min 0.5 and max 2.5. An unparsable end becomes 0.
                float.TryParse(XmlConvert.DecodeName(split[1]).Replace(".", ",").Replace(",", currentDecimal), out min);
                float.TryParse(XmlConvert.DecodeName(split[2]).Replace(".", ",").Replace(",", currentDecimal), out max);

                report[variableName] = new FloatRange(min, max);
                return;
            }
            else if (type == typeof(DoubleRange))
            {
                string[] split = stringValue.Split(',');
                double min = 0;
                double max = 0;
                double.TryParse(XmlConvert.DecodeName(split[1]).Replace(".", ",").Replace(",", currentDecimal), out min);
                double.TryParse(XmlConvert.DecodeName(split[2]).Replace(".", ",").Replace(",", currentDecimal), out max);

                report[variableName] = new DoubleRange(min, max);
                return;
            }
            else if (type == typeof(DecimalRange))
            {
                string[] split = stringValue.Split(',');
                decimal min = 0;
                decimal max = 0;
                decimal.TryParse(XmlConvert.DecodeName(split[1]).Replace(".", ",").Replace(",", currentDecimal), out min);
                decimal.TryParse(XmlConvert.DecodeName(split[2]).Replace(".", ",").Replace(",", currentDecimal), out max);

                report[variableName] = new DecimalRange(min, max);
                return;
            }
            else if (type == typeof(IntRange))
            {
                string[] split = stringValue.Split(',');
                int min = 0;
                int max = 0;
                // Integer range ends parse independently, so "x,5,abc" gives min 5 and max 0.
                int.TryParse(XmlConvert.DecodeName(split[1]), out min);
                int.TryParse(XmlConvert.DecodeName(split[2]), out max);

                report[variableName] = new IntRange(min, max);
                return;
            }
            else if (type == typeof(ShortRange))
            {
                string[] split = stringValue.Split(',');
                short min = 0;
                short max = 0;
                short.TryParse(XmlConvert.DecodeName(split[1]), out min);
                short.TryParse(XmlConvert.DecodeName(split[2]), out max);

                report[variableName] = new ShortRange(min, max);
                return;
            }
            else if (type == typeof(LongRange))
            {
                string[] split = stringValue.Split(',');
                long min = 0;
                long max = 0;
                long.TryParse(XmlConvert.DecodeName(split[1]), out min);
                long.TryParse(XmlConvert.DecodeName(split[2]), out max);

                report[variableName] = new LongRange(min, max);
                return;
            }
            else if (type == typeof(ByteRange))
            {
                string[] split = stringValue.Split(',');
                byte min = 0;
                byte max = 0;
                byte.TryParse(XmlConvert.DecodeName(split[1]), out min);
                byte.TryParse(XmlConvert.DecodeName(split[2]), out max);

                report[variableName] = new ByteRange(min, max);
                return;
            }
            else if (type == typeof(CharRange))
            {
                string[] split = stringValue.Split(',');
                char min = ' ';
                char max = ' ';
                // Each end must decode to a single character; otherwise that end becomes '\0'.
                char.TryParse(XmlConvert.DecodeName(split[1]), out min);
                char.TryParse(XmlConvert.DecodeName(split[2]), out max);

                report[variableName] = new CharRange(min, max);
                return;
            }
            else if (type == typeof(DateTimeRange))
            {
                string[] split = stringValue.Split(',');
                DateTime min = DateTime.Now;
                DateTime max = DateTime.Now;
                // A failed parse of an end sets it to DateTime.MinValue.
                DateTime.TryParse(XmlConvert.DecodeName(split[1]), out min);
                DateTime.TryParse(XmlConvert.DecodeName(split[2]), out max);

                report[variableName] = new DateTimeRange(min, max);
                return;
            }
            else if (type == typeof(TimeSpanRange))
            {
                string[] split = stringValue.Split(',');
                TimeSpan min = TimeSpan.Zero;
                TimeSpan max = TimeSpan.Zero;
                TimeSpan.TryParse(XmlConvert.DecodeName(split[1]), out min);
                TimeSpan.TryParse(XmlConvert.DecodeName(split[2]), out max);

                report[variableName] = new TimeSpanRange(min, max);
                return;
            }
            else if (type == typeof(GuidRange))
            {
                string[] split = stringValue.Split(',');
                Guid min = Guid.Empty;
                Guid max = Guid.Empty;
                // Both ends are parsed in one try. If the first throws, neither is assigned and
                // both stay Guid.Empty; if only the second throws, the first keeps its parsed
                // value.
                try
                {
                    min = new Guid(XmlConvert.DecodeName(split[1]));
                    max = new Guid(XmlConvert.DecodeName(split[2]));
                }
                catch { }

                report[variableName] = new GuidRange(min, max);
                return;
            }
            else if (type == typeof(StringList))
            {
                // stringValue is the variable element's OuterXml, so FirstChild is that element
                // and each of its child nodes is one list item.
                XmlDocument docList = new XmlDocument();
                docList.LoadXml(stringValue);
                StringList stringList = new StringList();

                foreach (XmlNode xmlStringValue in docList.FirstChild.ChildNodes)
                {
                    string stringVal = XmlConvert.DecodeName(xmlStringValue.InnerText);
                    // A null item is marked by isNull="true", compared case-insensitively.
                    // Otherwise the item is the decoded inner text, which may be empty.
                    if ((xmlStringValue.Attributes["isNull"] != null) && (xmlStringValue.Attributes["isNull"].Value.ToLower() == "true"))
                        stringVal = null;

                    stringList.Add(stringVal);
                }
                report[variableName] = stringList;
                return;
            }
            else if (type == typeof(FloatList))
            {
                XmlDocument docList = new XmlDocument();
                docList.LoadXml(stringValue);
                FloatList floatList = new FloatList();

                foreach (XmlNode xmlStringValue in docList.FirstChild.ChildNodes)
                {
                    float obj = 0;
                    // Each item gets the same separator normalisation as single floats; an
                    // unparsable item becomes 0 rather than being skipped, so the list keeps one
                    // entry per child node.
                    float.TryParse(XmlConvert.DecodeName(xmlStringValue.InnerText).Replace(".", ",").Replace(",", currentDecimal), out obj);
                    floatList.Add(obj);
                }
                report[variableName] = floatList;
                return;
            }
            else if (type == typeof(DoubleList))
            {
                XmlDocument docList = new XmlDocument();
                docList.LoadXml(stringValue);
                DoubleList doubleList = new DoubleList();

                foreach (XmlNode xmlStringValue in docList.FirstChild.ChildNodes)
                {
                    double obj = 0;
                    double.TryParse(XmlConvert.DecodeName(xmlStringValue.InnerText).Replace(".", ",").Replace(",", currentDecimal), out obj);
                    doubleList.Add(obj);
                }
                report[variableName] = doubleList;
                return;
            }
            else if (type == typeof(DecimalList))
            {
                XmlDocument docList = new XmlDocument();
                docList.LoadXml(stringValue);
                DecimalList decimalList = new DecimalList();

                foreach (XmlNode xmlStringValue in docList.FirstChild.ChildNodes)
                {
                    decimal obj = 0;
                    decimal.TryParse(XmlConvert.DecodeName(xmlStringValue.InnerText).Replace(".", ",").Replace(",", currentDecimal), out obj);
                    decimalList.Add(obj);
                }
                report[variableName] = decimalList;
                return;
            }
            else if (type == typeof(ByteList))
            {
                XmlDocument docList = new XmlDocument();
                docList.LoadXml(stringValue);
                ByteList byteList = new ByteList();

                foreach (XmlNode xmlStringValue in docList.FirstChild.ChildNodes)
                {
                    byte obj = 0;
                    // An unparsable or out-of-range item becomes 0 and is still added.
                    byte.TryParse(XmlConvert.DecodeName(xmlStringValue.InnerText), out obj);
                    byteList.Add(obj);
                }
                report[variableName] = byteList;
                return;
            }
            else if (type == typeof(ShortList))
            {
                XmlDocument docList = new XmlDocument();
                docList.LoadXml(stringValue);
                ShortList shortList = new ShortList();

                foreach (XmlNode xmlStringValue in docList.FirstChild.ChildNodes)
                {
                    short obj = 0;
                    short.TryParse(XmlConvert.DecodeName(xmlStringValue.InnerText), out obj);
                    shortList.Add(obj);
                }
                report[variableName] = shortList;
                return;
            }
            else if (type == typeof(IntList))
            {
                XmlDocument docList = new XmlDocument();
                docList.LoadXml(stringValue);
                IntList intList = new IntList();

                foreach (XmlNode xmlStringValue in docList.FirstChild.ChildNodes)
                {
                    int obj = 0;
                    int.TryParse(XmlConvert.DecodeName(xmlStringValue.InnerText), out obj);
                    intList.Add(obj);
                }
                report[variableName] = intList;
                return;
            }
            else if (type == typeof(LongList))
            {
                XmlDocument docList = new XmlDocument();
                docList.LoadXml(stringValue);
                LongList longList = new LongList();

                foreach (XmlNode xmlStringValue in docList.FirstChild.ChildNodes)
                {
                    long obj = 0;
                    long.TryParse(XmlConvert.DecodeName(xmlStringValue.InnerText), out obj);
                    longList.Add(obj);
                }
                report[variableName] = longList;
                return;
            }
            else if (type == typeof(CharList))
            {
                XmlDocument docList = new XmlDocument();
                docList.LoadXml(stringValue);
                CharList charList = new CharList();

                foreach (XmlNode xmlStringValue in docList.FirstChild.ChildNodes)
                {
                    char obj = ' ';
                    // An item that is not exactly one character becomes '\0'.
                    char.TryParse(XmlConvert.DecodeName(xmlStringValue.InnerText), out obj);
                    charList.Add(obj);
                }
                report[variableName] = charList;
                return;
            }
            else if (type == typeof(DateTimeList))
            {
                XmlDocument docList = new XmlDocument();
                docList.LoadXml(stringValue);
                DateTimeList dateTimeList = new DateTimeList();

                foreach (XmlNode xmlStringValue in docList.FirstChild.ChildNodes)
                {
                    DateTime obj;
                    // An unparsable item becomes DateTime.MinValue and is still added.
                    DateTime.TryParse(XmlConvert.DecodeName(xmlStringValue.InnerText), out obj);
                    dateTimeList.Add(obj);
                }
                report[variableName] = dateTimeList;
                return;
            }
            else if (type == typeof(TimeSpanList))
            {
                XmlDocument docList = new XmlDocument();
                docList.LoadXml(stringValue);
                TimeSpanList timeSpanList = new TimeSpanList();

                foreach (XmlNode xmlStringValue in docList.FirstChild.ChildNodes)
                {
                    TimeSpan obj = TimeSpan.Zero;
                    TimeSpan.TryParse(XmlConvert.DecodeName(xmlStringValue.InnerText), out obj);
                    timeSpanList.Add(obj);
                }
                report[variableName] = timeSpanList;
                return;
            }
            else if (type == typeof(BoolList))
            {
                XmlDocument docList = new XmlDocument();
                docList.LoadXml(stringValue);
                BoolList boolList = new BoolList();

                foreach (XmlNode xmlStringValue in docList.FirstChild.ChildNodes)
                {
                    bool obj;
                    // Anything other than "true"/"false" in any case becomes false.
                    bool.TryParse(XmlConvert.DecodeName(xmlStringValue.InnerText), out obj);
                    boolList.Add(obj);
                }
                report[variableName] = boolList;
                return;
            }
            else if (type == typeof(GuidList))
            {
                XmlDocument docList = new XmlDocument();
                docList.LoadXml(stringValue);
                GuidList guidList = new GuidList();

                foreach (XmlNode xmlStringValue in docList.FirstChild.ChildNodes)
                {
                    Guid obj;
                    string objString = XmlConvert.DecodeName(xmlStringValue.InnerText);
                    // Malformed or empty items become Guid.Empty instead of stopping the loop.
                    try { obj = new Guid(objString); }
                    catch { obj = Guid.Empty; }

                    guidList.Add(obj);
                }
                report[variableName] = guidList;
                return;
            }
        }

        /// <summary>
        /// Handles a drill-down click by rendering either a page of the same report or a separate
        /// report file. The parameters of the clicked rendered component are copied into the report
        /// being rendered, and that report is returned. The caller must have rendered the report
        /// first, because the clicked component is looked up in RenderedPages.
        /// </summary>
        private static StiReport ApplyDrillDown(StiReport report, XmlNode drillDownParameters)
        {
            int pageIndex = -1;
            int componentIndex = -1;
            string pageGuid = string.Empty;
            string reportFile = string.Empty;

            // Reads PageIndex, ComponentIndex, PageGuid and ReportFile. int.Parse throws on
            // non-numeric indexes, and a repeated element overwrites an earlier one.
            foreach (XmlNode xmlValue in drillDownParameters)
            {
                switch (xmlValue.Name)
                {
                    case "PageIndex":
                        pageIndex = int.Parse(xmlValue.InnerText);
                        break;

                    case "ComponentIndex":
                        componentIndex = int.Parse(xmlValue.InnerText);
                        break;

                    case "PageGuid":
                        pageGuid = xmlValue.InnerText;
                        break;

                    case "ReportFile":
                        reportFile = XmlConvert.DecodeName(xmlValue.InnerText);
                        break;
                }
            }

            StiPage pageDrillDown = null;
            StiReport reportDrillDown = report;
            // A page target takes precedence: when PageGuid is present, ReportFile is ignored.
            if (pageGuid.Length > 0)
            {
                // Enables only the matching page and disables all others, so the render below
                // produces just the drill-down page. These flags stay changed on the report
                // object.
                foreach (StiPage page in report.Pages)
                {
                    if (page.Guid == pageGuid)
                    {
                        pageDrillDown = page;
                        page.Enabled = true;

                        // Clears Skip so the enabled target page is actually rendered.
                        page.Skip = false;
                    }
                    else page.Enabled = false;
                }

                // Clears DrillDownPage on every component and chart series whose drill-down target
                // is this page.
                foreach (StiComponent component in report.GetComponents())
                {
                    if ((component.Interaction != null) && (component.Interaction.DrillDownEnabled) &&
                        (component.Interaction.DrillDownPageGuid == pageDrillDown.Guid))
                        component.Interaction.DrillDownPage = null;

                    if (component is StiChart)
                    {
                        foreach (StiSeries serie in (component as StiChart).Series)
                        {
                            StiSeriesInteraction interaction = serie.Interaction as StiSeriesInteraction;
                            if ((serie.Interaction != null) && (interaction.DrillDownEnabled) &&
                                (interaction.DrillDownPageGuid == pageDrillDown.Guid))
                                interaction.DrillDownPage = null;
                        }
                    }
                }
            }
            else if (reportFile.Length > 0)
            {
                // A report file is loaded only if some component in this report names exactly that
                // file as its drill-down report. Otherwise a SecurityException stops the request
                // before anything is loaded.
                if (!IsDrillDownReportOf(report, reportFile))
                    throw new SecurityException("The drill-down report is not defined in the report.");

                reportDrillDown = new StiReport();
                reportDrillDown.Load(reportFile);
            }

            // PageIndex and ComponentIndex index into RenderedPages and page.GetComponents() in
            // the same order GetInteractions numbered them, so they identify the clicked
            // component.
            StiComponent comp = report.RenderedPages[pageIndex].GetComponents()[componentIndex];
            if (comp != null && comp.DrillDownParameters != null)
            {

                // Each drill-down parameter of the clicked component is assigned to the variable
                // of the same name in the report about to render.
                foreach (KeyValuePair<string, Object> item in comp.DrillDownParameters)
                {
                    reportDrillDown[item.Key] = item.Value;
                }
            }

            // IsInteractionRendering is on only for this render; the finally block turns it off
            // even when Render throws.
            try
            {
                reportDrillDown.IsInteractionRendering = true;
                reportDrillDown.Render(false);
            }
            finally
            {
                reportDrillDown.IsInteractionRendering = false;
            }

            return reportDrillDown;
        }

        /// <summary>
        /// Accepts a report file only when it equals, by exact string comparison, the
        /// DrillDownReport of a drill-down-enabled component. It searches the rendered pages first,
        /// then the template components.
        /// </summary>
        private static bool IsDrillDownReportOf(StiReport report, string reportFile)
        {
            foreach (StiPage page in report.RenderedPages)
            {
                foreach (StiComponent component in page.GetComponents())
                {
                    IStiInteraction stiInteraction = component as IStiInteraction;
                    if ((stiInteraction != null) && (stiInteraction.Interaction != null) &&
                        stiInteraction.Interaction.DrillDownEnabled &&
                        (stiInteraction.Interaction.DrillDownReport == reportFile))
                        return true;
                }
            }

            // Covers template components, e.g. when the rendered pages contain no matching
            // component.
            foreach (StiComponent component in report.GetComponents())
            {
                if ((component.Interaction != null) && component.Interaction.DrillDownEnabled &&
                    (component.Interaction.DrillDownReport == reportFile))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Applies a header click to sorting. First it restores each band's Sort from the DataBand
        /// elements the client echoes back from GetInteractions. Then it updates the sort of the
        /// band that the clicked component targets. isCtrl selects between extending the current
        /// sort (multi-column) and replacing it.
        /// </summary>
        private static void ApplyInteractionSorting(StiReport report, XmlNode sortingParameters)
        {
            string compName = string.Empty;
            bool isCtrl = false;

            foreach (XmlNode xmlValue in sortingParameters)
            {
                string nodeName = xmlValue.Name;
                switch (nodeName)
                {
                    case "ComponentName":
                        compName = xmlValue.InnerText;
                        // The isCtrl attribute is required on ComponentName; bool.Parse throws if
                        // it is missing or not "true"/"false".
                        isCtrl = bool.Parse(xmlValue.Attributes["isCtrl"].Value);
                        break;

                    case "DataBand":
                        // Band names arrive XML-name-encoded and sort strings ';'-joined, matching
                        // what GetInteractions wrote.
                        StiDataBand dataBand = (StiDataBand)report.GetComponentByName(XmlConvert.DecodeName(xmlValue.Attributes["name"].Value));
                        if (dataBand != null)
                            dataBand.Sort = xmlValue.Attributes["sort"].Value.Split(';');
                        break;
                }
            }

            // Only a component found by name is processed; with no ComponentName element compName
            // stays empty.
            StiComponent component = report.GetComponentByName(compName);
            if (component != null)
            {
                string sortDataBandName = component.Interaction.GetSortDataBandName();
                string[] sortColumns = component.Interaction.GetSortColumns();
                string sortColumn = component.Interaction.GetSortColumnsString();

                StiDataBand dataBand = report.GetComponentByName(sortDataBandName) as StiDataBand;
                if (dataBand != null)
                {
                    // With no current sort, the clicked column is added ascending whether or not
                    // Ctrl was held.
                    if ((dataBand.Sort == null) || (dataBand.Sort.Length == 0))
                    {
                        dataBand.Sort = StiSortHelper.AddColumnToSorting(dataBand.Sort, sortColumn, true);
                    }
                    else
                    {
                        // -1 means the clicked column is not yet part of the band's sort.
                        int sortIndex = StiSortHelper.GetColumnIndexInSorting(dataBand.Sort, sortColumn);
                        // Ctrl-click keeps other columns: an absent column is appended ascending,
                        // a present one has its direction toggled. E.g. sort on X ascending,
                        // Ctrl-click Y gives X ascending then Y ascending.
                        if (isCtrl)
                        {
                            if (sortIndex == -1)
                                dataBand.Sort = StiSortHelper.AddColumnToSorting(dataBand.Sort, sortColumn, true);
                            else
                                dataBand.Sort = StiSortHelper.ChangeColumnSortDirection(dataBand.Sort, sortColumn);
                        }
                        else
                        {
                            // A plain click replaces the whole sort with the clicked column alone.
                            // If it was already sorted, its direction flips, e.g. X ascending
                            // becomes X descending only. Otherwise it starts ascending. The
                            // component's SortingDirection is updated to match.
                            if (sortIndex != -1)
                            {
                                StiInteractionSortDirection sortDirection = StiSortHelper.GetColumnSortDirection(dataBand.Sort, sortColumn);
                                if (sortDirection == StiInteractionSortDirection.Ascending)
                                    sortDirection = StiInteractionSortDirection.Descending;
                                else
                                    sortDirection = StiInteractionSortDirection.Ascending;

                                dataBand.Sort = StiSortHelper.AddColumnToSorting(new string[] { }, sortColumn, sortDirection == StiInteractionSortDirection.Ascending);
                                component.Interaction.SortingDirection = sortDirection;
                            }
                            else
                            {
                                dataBand.Sort = StiSortHelper.AddColumnToSorting(new string[] { }, sortColumn, true);
                                component.Interaction.SortingDirection = StiInteractionSortDirection.Ascending;
                            }
                        }
                    }
                    // Forces a re-render in GetReportSnapshot only when a band was found and its
                    // sort changed.
                    report.IsRendered = false;
                }
            }
        }

        /// <summary>
        /// Returns an ErrorList XML document with one element per compiler error, named Error1,
        /// Error2 and so on. It returns an empty string when there are no CompilerResults or no
        /// errors.
        /// </summary>
        private static string GetErrorList(StiReport report)
        {
            if (report.CompilerResults != null && report.CompilerResults.Errors.Count > 0)
            {
                XmlDocument xmlTemplate = new XmlDocument();
                XmlDeclaration declaration = xmlTemplate.CreateXmlDeclaration("1.0", "utf-8", null);
                xmlTemplate.AppendChild(declaration);

                XmlElement root = xmlTemplate.CreateElement("ErrorList");
                xmlTemplate.AppendChild(root);

                int errorIndex = 0;
                foreach (CompilerError error in report.CompilerResults.Errors)
                {
                    // Incremented before use, so element names start at Error1.
                    errorIndex++;
                    XmlElement xmlNode = xmlTemplate.CreateElement("Error" + (errorIndex).ToString());
                    root.AppendChild(xmlNode);

                    XmlElement xmlElement = xmlTemplate.CreateElement("FileName");
                    xmlElement.InnerText = error.FileName;
                    xmlNode.AppendChild(xmlElement);

                    xmlElement = xmlTemplate.CreateElement("Line");
                    // Line and Column are integer strings, so assigning them as InnerXml produces
                    // plain text content.
                    xmlElement.InnerXml = error.Line.ToString();
                    xmlNode.AppendChild(xmlElement);

                    xmlElement = xmlTemplate.CreateElement("Column");
                    xmlElement.InnerXml = error.Column.ToString();
                    xmlNode.AppendChild(xmlElement);

                    xmlElement = xmlTemplate.CreateElement("ErrorNumber");
                    xmlElement.InnerText = error.ErrorNumber;
                    xmlNode.AppendChild(xmlElement);

                    xmlElement = xmlTemplate.CreateElement("ErrorText");
                    xmlElement.InnerText = error.ErrorText;
                    xmlNode.AppendChild(xmlElement);
                }

                return xmlTemplate.OuterXml;
            }

            return string.Empty;
        }

        #region Get methods
        /// <summary>
        /// Returns the report's generated source code, or an empty string for a null report.
        /// </summary>
        public static string GetReportCode(StiReport report)
        {
            if (report == null) return string.Empty;
            
            return report.SaveReportSourceCode();
        }

        /// <summary>
        /// Wraps the saved report definition in Container/ReportTemplate with a UTF-8 declaration;
        /// a null report gives an empty string.
        /// </summary>
        public static string GetReportTemplate(StiReport report)
        {            
            if (report == null) return string.Empty;
            
            XmlDocument xmlReport = SaveReportTemplate(report);

            XmlDocument xmlTemplate = new XmlDocument();
            XmlDeclaration declaration = xmlTemplate.CreateXmlDeclaration("1.0", "utf-8", null);
            xmlTemplate.AppendChild(declaration);

            XmlElement root = xmlTemplate.CreateElement("Container");
            xmlTemplate.AppendChild(root);

            XmlElement xmlNode = xmlTemplate.CreateElement("ReportTemplate");
            xmlNode.InnerXml = xmlReport.LastChild.OuterXml; // root
            root.AppendChild(xmlNode);
            
            return xmlTemplate.OuterXml;
        }

        /// <summary>
        /// Snapshot with no request data: no drill-down, sorting or variable values are applied.
        /// </summary>
        public static string GetReportSnapshot(StiReport report)
        {
            return GetReportSnapshot(report, null);
        }

        /// <summary>
        /// Returns either a Container with ReportSnapshot (plus Interactions when present) or, when
        /// compilation produced errors, the ErrorList XML from GetErrorList. Callers tell them
        /// apart by the root element. A report that is already a document skips compiling, request
        /// handling and rendering and is serialized as is.
        /// </summary>
        public static string GetReportSnapshot(StiReport report, string stringData)
        {
            if (report == null) return string.Empty;

            XmlNode xmlVariablesList = null;
            XmlNode xmlDrillDownParameters = null;
            XmlNode xmlSortingParameters = null;
            
            if (!string.IsNullOrEmpty(stringData))
            {
                XmlDocument xmlData = new XmlDocument();
                // With XmlResolver set to null, the request XML cannot pull in external DTDs or
                // entities while it is loaded.
                xmlData.XmlResolver = null;
                xmlData.LoadXml(stringData);

                // Only the children of the request's last top-level node are read. If a name
                // repeats, the later node wins.
                foreach (XmlNode xmlValue in xmlData.LastChild.ChildNodes)
                {
                    if (xmlValue.Name == "DrillDownParameters")
                        xmlDrillDownParameters = xmlValue;                    

                    else if (xmlValue.Name == "Sorting")
                        xmlSortingParameters = xmlValue;
                    
                    else if (xmlValue.Name == "VariablesList")
                    {
                        xmlVariablesList = xmlValue;                        
                    }
                }
            }            
            
            if (!report.IsDocument)
            {
                // Preparation runs once: only when the report needs compiling and is not compiled
                // yet.
                if (report.NeedsCompiling && !report.IsCompiled)
                {
                    try { 
                        // In compilation mode the report is compiled. Otherwise a copy is made by
                        // saving and reloading through a stream, the original's data and business
                        // objects are registered on the copy, and that copy is set as
                        // CompiledReport.
                        if (report.CalculationMode == StiCalculationMode.Compilation)
                        {
                            report.Compile();
                        }
                        else
                        {
                            MemoryStream stream = new MemoryStream();
                            report.Save(stream);
                            stream.Seek(0, SeekOrigin.Begin);

                            StiReport repo = new StiReport();
                            repo.Load(stream);
                            repo.RegData(report.DataStore);
                            repo.RegBusinessObject(report.BusinessObjectsStore);

                            report.CompiledReport = repo;
                        }
                    }
                    catch { }

                    // A non-empty error list is returned in place of a snapshot.
                    string errorList = GetErrorList(report);
                    if (!string.IsNullOrEmpty(errorList))
                    {
                        return errorList;
                    }
                }

                // All later steps work on CompiledReport when there is one, so variables, sorting
                // and rendering apply to that object.
                report = report.CompiledReport == null ? report : report.CompiledReport;

                // Drill-down takes precedence: when present, sorting and variable values in the
                // same request are not applied.
                if (xmlDrillDownParameters != null)
                {
                    // Rendering is done first because ApplyDrillDown looks up the clicked
                    // component in RenderedPages. An unrendered report is rendered, and a report
                    // that does not need compiling is rendered again each time.
                    if (!report.IsRendered || !report.NeedsCompiling)
                        report.Render(false);

                    report = ApplyDrillDown(report, xmlDrillDownParameters);
                }
                else
                {
                    // Sorting and variable values are applied before the render check. Each of
                    // them clears IsRendered when it changes something, so the following check
                    // renders with them in effect.
                    Stimulsoft.Report.Web.StiVariablesHelper.FillDialogInfoItems(report);
                    if (xmlSortingParameters != null)
                    {
                        ApplyInteractionSorting(report, xmlSortingParameters);
                    }
                    if (xmlVariablesList != null)
                    {
                        ApplyReportParameters(report, xmlVariablesList);
                    }

                    if (!report.IsRendered)
                        report.Render(false);

                    // Runs after rendering so expression-initialized user variables can be read
                    // back and stored as values.
                    CheckForInitByExpression(report);
                }
            }

            // Interactions are taken from the same report object that is serialized, which after a
            // drill-down is the drill-down report.
            XmlDocument xmlInteractions = GetInteractions(report);
            XmlDocument xmlReport = SaveReportSnapshot(report);

            XmlDocument xmlSnapshot = new XmlDocument();
            XmlDeclaration declaration = xmlSnapshot.CreateXmlDeclaration("1.0", "utf-8", null);
            xmlSnapshot.AppendChild(declaration);

            XmlElement root = xmlSnapshot.CreateElement("Container");
            xmlSnapshot.AppendChild(root);

            XmlElement xmlNode = xmlSnapshot.CreateElement("ReportSnapshot");
            // If both drill-down and sorting elements were sent, the later assignment leaves
            // type="Sorting".
            if (xmlDrillDownParameters != null)
                xmlNode.SetAttribute("type", "DrillDown");

            if (xmlSortingParameters != null)
                xmlNode.SetAttribute("type", "Sorting");

            // Embeds the saved document's root element from SaveReportSnapshot under
            // ReportSnapshot.
            xmlNode.InnerXml = xmlReport.LastChild.OuterXml;
            root.AppendChild(xmlNode);

            // The Interactions section is added only when GetInteractions found sorting or
            // drill-down data. Its root's children (Page and DataBand elements) go under a new
            // Interactions element here.
            if (xmlInteractions != null)
            {
                xmlNode = xmlSnapshot.CreateElement("Interactions");
                xmlNode.InnerXml = xmlInteractions.LastChild.InnerXml;
                root.AppendChild(xmlNode);
            }

            return xmlSnapshot.OuterXml;
        }
        #endregion
	}
}
