/*
 * Builds, for each export format, one string that carries a serialized report document followed by
 * the export options picked in a setup window. Every builder runs the same sequence. It switches
 * the thread culture to en-US and serializes the report with SaveDocumentToString. Through a
 * single StiXmlWriter it then writes a leading integer code, a comma, the document's character
 * count, a comma, the document text, and a settings element with that format's options. For every
 * builder except the XML one, the settings element contains a nested PageRange. Last, it takes the
 * writer's text and puts the previous culture back. The leading code is a fixed integer except in
 * the Excel and image builders, which write the StiSLExportType passed in. The only static state
 * is the read-only code page table that the DBF builder reads.
 */
namespace Stimulsoft.Report.Export.SL.Net
{
    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Controls.SL;
    using Stimulsoft.Report;
    using Stimulsoft.Report.SL.Helpers;
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Each public method creates its own writer and reads only its arguments and the static table,
    /// so the methods do not depend on one another and can be called in any order.
    /// </summary>
    public static class StiExportSettingsHelper
    {
        #region Fields
        /// <summary>
        /// Twenty two-column rows, read only by GetDbfExportSettings. The row is chosen by the DBF
        /// window's EncodingSelectedIndex, and only column 1 is read. Column 0 is not read anywhere
        /// in this class. An index outside 0 to 19 throws IndexOutOfRangeException. Keep the row
        /// order in step with the order of the window's encoding list, because the selected index
        /// is the only link between them.
        /// </summary>
        private static int[,] codePageCodes = new int[,] { { 0, 0 }, { 1, 0x1b5 }, { 0x69, 620 }, { 0x6a, 0x2e1 }, { 2, 850 }, { 100, 0x354 }, { 0x67, 0x35d }, { 0x66, 0x361 }, { 0x65, 0x362 }, { 0x68, 0x37f }, { 0x6b, 0x359 }, 
           { 200, 0x4e2 }, { 0xc9, 0x4e3 }, { 3, 0x4e4 }, { 0xcb, 0x4e5 }, { 0xca, 0x4e6 }, { 4, 0x2710 }, { 0x98, 0x2716 }, { 150, 0x2717 }, { 0x97, 0x272d } };
        #endregion

        #region Methods
        /// <summary>
        /// Sends the CSV options: encoding, page range, separator, whether to skip column headers,
        /// and the data export mode. The leading code is 0.
        /// </summary>
        public static string GetCsvExportSettings(StiDataSetupForm window, StiReport report)
        {
            // The caller's culture is saved here so it can be restored once the result string
            // exists.
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            // Under en-US, any culture-sensitive formatting done while serializing the document
            // and the option values does not depend on the user's regional settings. For example,
            // a fractional value keeps a period as its decimal separator. The switch comes before
            // SaveDocumentToString, so the document is serialized under en-US as well.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            // The whole report document is held in memory as one string, and its Length is written
            // ahead of it.
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            // The leading code that tells the formats apart in the output. For CSV it is 0.
            writer1.WriteInt(0);
            writer1.WriteString(",");
            // The character count lets a reader take exactly that many characters as the document
            // and treat whatever follows as the settings, even if the document itself contains
            // commas. For a 1200-character document, the values written in order are 0, ",", 1200,
            // "," and then those 1200 characters.
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            // The settings element is opened only after the document text, so in the output the
            // options always follow the document.
            writer1.WriteStartElement("settings");
            writer1.WriteStartElementAndContent("Encoding", window.Encoding);
            // PageRange is a child of settings and is closed by the next WriteEndElement. The
            // outer WriteEndElement further down then closes settings. Each start element needs
            // its matching end element in this order.
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            // RangeType is cast to int so the enum goes out as its numeric value rather than its
            // name.
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            // The CSV-only options come after PageRange. The element order written here is the
            // order the output carries.
            writer1.WriteStartElementAndContent("Separator", window.Separator);
            writer1.WriteStartElementAndContent("SkipColumnHeaders", window.SkipColumnHeaders);
            writer1.WriteStartElementAndContent("DataExportMode", window.DataExportMode);
            writer1.WriteEndElement();
            // Encoding is switched on only after every element has been written, immediately
            // before the text is taken from the writer.
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            // The culture is restored only after ToString, so producing the final string also runs
            // under en-US.
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the DBF options: a code page taken from codePageCodes, and the page range. The
        /// leading code is 1.
        /// </summary>
        public static string GetDbfExportSettings(StiDataSetupForm window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            // The selected row's column-1 number is turned into a string and parsed back as
            // StiDbfCodePages. Enum.Parse accepts a numeric string and returns that value even
            // when no named member matches. For example, index 4 selects row {2, 850}, the string
            // "850" is parsed, and the element written below gets 850. Index 0 selects {0, 0} and
            // writes 0.
            StiDbfCodePages codePage = (StiDbfCodePages) Enum.Parse(typeof(StiDbfCodePages), codePageCodes[window.EncodingSelectedIndex, 1].ToString(), false);
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            writer1.WriteInt(1);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            // Casting back to int writes the same number that column 1 held, not an enum name.
            writer1.WriteStartElementAndContent("CodePage", (int) codePage);
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the DIF options: encoding, a data-only flag, page range, and whether to use the
        /// system's default encoding. The leading code is 2.
        /// </summary>
        public static string GetDifExportSettings(StiDataSetupForm window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            // Fixed leading code 2 marks DIF. The same element set is written by the SYLK builder
            // under a different code.
            writer1.WriteInt(2);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            writer1.WriteStartElementAndContent("Encoding", window.Encoding);
            // ExportDataOnly sits between Encoding and PageRange here, whereas in the Excel
            // builder it comes first.
            writer1.WriteStartElementAndContent("ExportDataOnly", window.ExportDataOnly);
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            // UseDefaultSystemEncoding follows PageRange, and both it and Encoding are written.
            // Which one wins is not decided here.
            writer1.WriteStartElementAndContent("UseDefaultSystemEncoding", window.UseDefaultSystemEncoding);
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Shared by the Excel variants. The caller chooses the leading code through the format
        /// argument, so a single StiExcelSetupForm serves more than one format.
        /// </summary>
        public static string GetExcelExportSettings(StiExcelSetupForm window, StiReport report, StiSLExportType format)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            // Unlike most builders, the leading code is the numeric value of the StiSLExportType
            // passed in, not a fixed number.
            writer1.WriteInt((int) format);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            // The Excel options are written before PageRange in this order: data only, one sheet
            // per page, object formatting, page breaks, image quality, image resolution.
            writer1.WriteStartElementAndContent("ExportDataOnly", window.ExportDataOnly);
            writer1.WriteStartElementAndContent("ExportEachPageToSheet", window.ExportEachPageToSheet);
            writer1.WriteStartElementAndContent("ExportObjectFormatting", window.ExportObjectFormatting);
            writer1.WriteStartElementAndContent("ExportPageBreaks", window.ExportPageBreaks);
            writer1.WriteStartElementAndContent("ImageQuality", window.ImageQuality);
            // The element is named ImageResolution, but its value comes from the window's
            // Resolution property.
            writer1.WriteStartElementAndContent("ImageResolution", window.Resolution);
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            // UseOnePageHeaderAndFooter is written after PageRange, as the last child of settings.
            writer1.WriteStartElementAndContent("UseOnePageHeaderAndFooter", window.UseOnePageHeaderAndFooter);
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Writes only the page range for the Excel XML format. The leading code is 5, and no other
        /// option from the window is read.
        /// </summary>
        public static string GetExcelXmlExportSettings(StiExcelSetupForm window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            // Unlike GetExcelExportSettings, the code here is fixed at 5, even though the same
            // window type is taken.
            writer1.WriteInt(5);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the HTML options: page breaks, export mode, image format, page range, zoom,
        /// archive compression, and embedded images. The leading code is 6.
        /// </summary>
        public static string GetHtmlExportSettings(StiHtmlSetupForm window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            writer1.WriteInt(6);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            writer1.WriteStartElementAndContent("AddPageBreaks", window.AddPageBreaks);
            // ExportMode is cast to int so its numeric value is written.
            writer1.WriteStartElementAndContent("ExportMode", (int) window.ExportMode);
            // ExportQuality is always written as 0 and is not read from the window.
            writer1.WriteStartElementAndContent("ExportQuality", 0);
            // The image format is identified by its Guid in string form. The image and PDF
            // builders instead write an integer ImageFormat.
            writer1.WriteStartElementAndContent("ImageFormat", window.ImageFormat.Guid.ToString());
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            // Zoom, CompressToArchive and UseEmbeddedImages follow PageRange and close out the
            // settings.
            writer1.WriteStartElementAndContent("Zoom", window.Zoom);
            writer1.WriteStartElementAndContent("CompressToArchive", window.CompressToArchive);
            writer1.WriteStartElementAndContent("UseEmbeddedImages", window.UseEmbeddedImages);
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the HTML5 options from the same StiHtmlSetupForm as the HTML builder, but a
        /// different subset: image quality, resolution and format, continuous pages, archive
        /// compression, and page range. The leading code is 7.
        /// </summary>
        public static string GetHtml5ExportSettings(StiHtmlSetupForm window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            writer1.WriteInt(7);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            // Unlike the HTML builder, this one writes no ExportMode, Zoom, AddPageBreaks or
            // ExportQuality. It writes ImageQuality and ImageResolution instead.
            writer1.WriteStartElementAndContent("ImageQuality", window.ImageQuality);
            writer1.WriteStartElementAndContent("ImageResolution", window.Resolution);
            writer1.WriteStartElementAndContent("ImageFormat", window.ImageFormat.Guid.ToString());
            // ContinuousPages is read only by this builder.
            writer1.WriteStartElementAndContent("ContinuousPages", window.ContinuousPages);
            writer1.WriteStartElementAndContent("CompressToArchive", window.CompressToArchive);
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the MHT options through the HTML window: page breaks, a fixed encoding, export
        /// mode, image format, archive compression, page range, and zoom. The leading code is 8.
        /// </summary>
        public static string GetMhtExportSettings(StiHtmlSetupForm window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            writer1.WriteInt(8);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            writer1.WriteStartElementAndContent("AddPageBreaks", window.AddPageBreaks);
            // The Encoding element always carries the literal "UTF8". Unlike the CSV, DIF, SYLK
            // and text builders, this one does not read an encoding from the window.
            writer1.WriteStartElementAndContent("Encoding", "UTF8");
            writer1.WriteStartElementAndContent("ExportMode", (int) window.ExportMode);
            // As in the HTML builder, ExportQuality is fixed at 0.
            writer1.WriteStartElementAndContent("ExportQuality", 0);
            writer1.WriteStartElementAndContent("ImageFormat", window.ImageFormat.Guid.ToString());
            // CompressToArchive is written before PageRange here, while the HTML builder writes it
            // after PageRange.
            writer1.WriteStartElementAndContent("CompressToArchive", window.CompressToArchive);
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            writer1.WriteStartElementAndContent("Zoom", window.Zoom);
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the image-export options: edge cutting, dithering, image format, resolution, zoom,
        /// multiple files, page range, and TIFF compression. The caller supplies the leading code,
        /// so one StiImageSetupForm serves several image formats.
        /// </summary>
        public static string GetImageExportSettings(StiImageSetupForm window, StiReport report, StiSLExportType format)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            // The leading code comes from the format argument, the same way as in
            // GetExcelExportSettings.
            writer1.WriteInt((int) format);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            writer1.WriteStartElementAndContent("CutEdges", window.CutEdges);
            // The window's MonochromeDitheringType goes out under the shorter element name
            // DitheringType, as a number.
            writer1.WriteStartElementAndContent("DitheringType", (int) window.MonochromeDitheringType);
            // Here ImageFormat is an integer cast, whereas the HTML-family builders write a Guid
            // string under the same element name.
            writer1.WriteStartElementAndContent("ImageFormat", (int) window.ImageFormat);
            writer1.WriteStartElementAndContent("ImageResolution", window.ImageResolution);
            writer1.WriteStartElementAndContent("ImageZoom", window.ImageZoom);
            writer1.WriteStartElementAndContent("MultipleFiles", window.MultipleFiles);
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            // TiffCompressionScheme is cast to int and written after PageRange, whichever image
            // format was chosen.
            writer1.WriteStartElementAndContent("TiffCompressionScheme", (int) window.TiffCompressionScheme);
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the ODS options: image quality, image resolution, and page range. The leading code
        /// is 0x12 (18).
        /// </summary>
        public static string GetOdsExportSettings(StiOdsExportSetupWindow window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            // 0x12 equals 18, the first of a consecutive run of fixed codes. ODT, PDF, RTF, SYLK,
            // text, Word 2007, XPS, PowerPoint 2007 and XML use 19 through 27.
            writer1.WriteInt(0x12);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            writer1.WriteStartElementAndContent("ImageQuality", window.ImageQuality);
            writer1.WriteStartElementAndContent("ImageResolution", window.Resolution);
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the ODT options: image quality and resolution, page range, page headers and
        /// footers, and removal of empty space at the page bottom. The leading code is 0x13 (19).
        /// </summary>
        public static string GetOdtExportSettings(StiOdtExportSetupWindow window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            writer1.WriteInt(0x13);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            writer1.WriteStartElementAndContent("ImageQuality", window.ImageQuality);
            writer1.WriteStartElementAndContent("ImageResolution", window.Resolution);
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            // These two flags come after PageRange. The Word 2007 builder writes the same pair,
            // but with PageRange first.
            writer1.WriteStartElementAndContent("UsePageHeadersAndFooters", window.UsePageHeadersAndFooters);
            writer1.WriteStartElementAndContent("RemoveEmptySpaceAtBottom", window.RemoveEmptySpaceAtBottom);
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the PDF options: page range, image settings, font handling, compression,
        /// passwords, access privileges, key length, Unicode, digital signature, PDF/A compliance,
        /// and image format with dithering. The leading code is 20.
        /// </summary>
        public static string GetPdfExportSettings(StiPdfExportSetupWindow window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            // 20 is the PDF code. This is the only builder besides Excel XML and Word 2007 that
            // writes PageRange before any other option.
            writer1.WriteInt(20);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            writer1.WriteStartElementAndContent("ImageQuality", window.ImageQuality);
            writer1.WriteStartElementAndContent("ImageCompressionMethod", (int) window.ImageCompressionMethod);
            writer1.WriteStartElementAndContent("ImageResolution", window.Resolution);
            // The & combines the font choice with whether that choice is enabled. For bool
            // operands it yields true only when both are true, so a checked but disabled option is
            // sent as false.
            writer1.WriteStartElementAndContent("EmbeddedFonts", window.EmbeddedFonts & window.EmbeddedFontsEnabled);
            writer1.WriteStartElementAndContent("StandardPdfFonts", window.StandardPdfFonts);
            writer1.WriteStartElementAndContent("Compressed", window.Compressed);
            writer1.WriteStartElementAndContent("ExportRtfTextAsImage", window.ExportRtfTextAsImage);
            // Both password strings are written as element content exactly as the window returns
            // them.
            writer1.WriteStartElementAndContent("PasswordInputUser", window.UserPassword);
            writer1.WriteStartElementAndContent("PasswordInputOwner", window.OwnerPassword);
            // UserAccessPrivileges and EncryptionKeyLength are cast to int, so their numeric
            // values go out under UserAccessPrivileges and KeyLength.
            writer1.WriteStartElementAndContent("UserAccessPrivileges", (int) window.UserAccessPrivileges);
            writer1.WriteStartElementAndContent("KeyLength", (int) window.EncryptionKeyLength);
            writer1.WriteStartElementAndContent("UseUnicode", window.UseUnicode);
            // The three signature-related values, GetCertificateFromCryptoUI, UseDigitalSignature
            // and SubjectNameString, are written without any cast or check that they agree with
            // one another.
            writer1.WriteStartElementAndContent("GetCertificateFromCryptoUI", window.GetCertificateFromCryptoUI);
            writer1.WriteStartElementAndContent("UseDigitalSignature", window.UseDigitalSignature);
            writer1.WriteStartElementAndContent("SubjectNameString", window.SubjectNameString);
            // PdfACompliance is passed to the writer without a cast, unlike the enum values around
            // it.
            writer1.WriteStartElementAndContent("PdfACompliance", window.PdfACompliance);
            // ImageFormat and DitheringType are written as integers, the same way as in the image
            // builder.
            writer1.WriteStartElementAndContent("ImageFormat", (int) window.ImageFormat);
            writer1.WriteStartElementAndContent("DitheringType", (int) window.MonochromeDitheringType);
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the RTF options: export mode, image quality and resolution, page range, and
        /// removal of empty space at the bottom. The leading code is 0x15 (21).
        /// </summary>
        public static string GetRtfExportSettings(StiRtfExportSetupWindow window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            writer1.WriteInt(0x15);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            // ExportMode is cast to int, so its numeric value is written.
            writer1.WriteStartElementAndContent("ExportMode", (int) window.ExportMode);
            writer1.WriteStartElementAndContent("ImageQuality", window.ImageQuality);
            writer1.WriteStartElementAndContent("ImageResolution", window.Resolution);
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            // RemoveEmptySpaceAtBottom is the only option written after PageRange in this builder.
            writer1.WriteStartElementAndContent("RemoveEmptySpaceAtBottom", window.RemoveEmptySpaceAtBottom);
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the SYLK options. It writes the same elements in the same order as
        /// GetDifExportSettings and differs only in its leading code, 0x16 (22).
        /// </summary>
        public static string GetSylkExportSettings(StiDataSetupForm window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            // Only this code tells SYLK apart from DIF in the output, because the settings
            // elements are identical.
            writer1.WriteInt(0x16);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            writer1.WriteStartElementAndContent("Encoding", window.Encoding);
            writer1.WriteStartElementAndContent("ExportDataOnly", window.ExportDataOnly);
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            writer1.WriteStartElementAndContent("UseDefaultSystemEncoding", window.UseDefaultSystemEncoding);
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the plain-text options: border type, long-line cutting, encoding, page range, and
        /// horizontal and vertical zoom. The leading code is 0x17 (23).
        /// </summary>
        public static string GetTextExportSettings(StiTxtExportSetupWindow window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            writer1.WriteInt(0x17);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            // BorderType is an enum sent as its numeric value.
            writer1.WriteStartElementAndContent("BorderType", (int) window.BorderType);
            writer1.WriteStartElementAndContent("CutLongLines", window.CutLongLines);
            writer1.WriteStartElementAndContent("Encoding", window.Encoding);
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            // ZoomX and ZoomY are written as two separate elements, after PageRange.
            writer1.WriteStartElementAndContent("ZoomX", window.ZoomX);
            writer1.WriteStartElementAndContent("ZoomY", window.ZoomY);
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the Word 2007 options: page range, page headers and footers, image quality and
        /// resolution, and removal of empty space at the bottom. The leading code is 0x18 (24).
        /// </summary>
        public static string GetWord2007ExportSettings(StiWord2007ExportSetupWindow window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            writer1.WriteInt(0x18);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            // Every Word 2007 option follows PageRange. The ODT builder writes two of these same
            // flags, but after its image settings.
            writer1.WriteStartElementAndContent("UsePageHeadersAndFooters", window.UsePageHeadersAndFooters);
            writer1.WriteStartElementAndContent("ImageQuality", window.ImageQuality);
            writer1.WriteStartElementAndContent("ImageResolution", window.Resolution);
            writer1.WriteStartElementAndContent("RemoveEmptySpaceAtBottom", window.RemoveEmptySpaceAtBottom);
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the XPS options: RTF text as image, image quality and resolution, and page range.
        /// The leading code is 0x19 (25).
        /// </summary>
        public static string GetXpsExportSettings(StiXpsExportSetupWindow window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            writer1.WriteInt(0x19);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            // ExportRtfTextAsImage is written here and by the PDF builder. The PowerPoint builder
            // does not write it, even though it takes the same window type.
            writer1.WriteStartElementAndContent("ExportRtfTextAsImage", window.ExportRtfTextAsImage);
            writer1.WriteStartElementAndContent("ImageQuality", window.ImageQuality);
            writer1.WriteStartElementAndContent("ImageResolution", window.Resolution);
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends the PowerPoint 2007 options read from a StiXpsExportSetupWindow. The leading code
        /// is 0x1a (26).
        /// </summary>
        public static string GetPpt2007ExportSettings(StiXpsExportSetupWindow window, StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            StiPagesRange pagesRange = window.PagesRange;
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            writer1.WriteInt(0x1a);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            writer1.WriteStartElement("settings");
            // Only image quality, image resolution and the page range are read from the XPS
            // window. Its ExportRtfTextAsImage value is left out.
            writer1.WriteStartElementAndContent("ImageQuality", window.ImageQuality);
            writer1.WriteStartElementAndContent("ImageResolution", window.Resolution);
            writer1.WriteStartElement("PageRange");
            writer1.WriteStartElementAndContent("CurrentPage", pagesRange.CurrentPage);
            writer1.WriteStartElementAndContent("PageRanges", pagesRange.PageRanges);
            writer1.WriteStartElementAndContent("RangeType", (int) pagesRange.RangeType);
            writer1.WriteEndElement();
            writer1.WriteEndElement();
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }

        /// <summary>
        /// Sends a report for XML export with no setup window. The leading code is 0x1b (27), and
        /// the settings element is empty.
        /// </summary>
        public static string GetXmlExportSettings(StiReport report)
        {
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // The document is still serialized under en-US, like every other builder, even though
            // no option values follow it.
            string text1 = report.SaveDocumentToString();
            StiXmlWriter writer1 = new StiXmlWriter();
            writer1.WriteInt(0x1b);
            writer1.WriteString(",");
            writer1.WriteInt(text1.Length);
            writer1.WriteString(",");
            writer1.WriteString(text1);
            // The settings element is written with empty content, so the output keeps the same
            // document-then-settings layout but carries no PageRange and no options.
            writer1.WriteStartElementAndEmptyContent("settings");
            writer1.IsEncodeString = true;
            string text2 = writer1.ToString();
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return text2;
        }
        #endregion
    }
}
