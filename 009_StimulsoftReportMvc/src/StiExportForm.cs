/*
 * Builds the viewer's export dialog as a tree of ASP.NET table controls and records which controls
 * belong to each export format. The constructor adds four items to the inherited InnerContainer in
 * this order: the page-range box, the document-saving box, one settings box holding the controls
 * of every format, and an open-after-export check box. Each builder method wraps localized labels
 * from StiLocalization into StiExport* controls created with the shared viewer options, and some
 * call smaller builders for nested boxes. AddContolsCollections then stores one comma-separated
 * list of control names per format key, such as Pdf or ImageBmp, in the form's Attributes, so a
 * single markup tree serves all formats.
 */
using System;
using System.Web.UI.WebControls;
using System.Collections;
using System.Text;

namespace Stimulsoft.Report.Mvc
{
    /// <summary>
    /// Export dialog form whose name and caption come from the two overrides below; all of its
    /// content is built once, in the constructor.
    /// </summary>
    internal class StiExportForm : StiForm
    {
        #region Properties
        /// <summary>
        /// Fixed identifier of the form. ExportPdfButtonsTable writes the same string into its
        /// parentFormName attribute, so the two must change together.
        /// </summary>
        public override string FormName
        {
            get
            {
                return "ExportForm";
            }
        }

        /// <summary>
        /// The caption is looked up in the localization table under the Export section on every
        /// read, so it follows the current localization instead of a stored value.
        /// </summary>
        public override string FormCaption
        {
            get
            {
                return Base.Localization.StiLocalization.Get("Export", "title");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Builds the box that chooses which pages to export. Three radio buttons share the group
        /// name PagesRange, which ties them into one choice. Only the first passes true in the
        /// argument after its label, which makes All the preset option.
        /// </summary>
        private Table PageRangeGroupBox()
        {
            StiExportGroupBox table = new StiExportGroupBox(options, "PagesRangeGroupBox", Base.Localization.StiLocalization.Get("Report", "RangePage"));
            table.AddCell(new StiExportRadioButton(
                options,
                "PagesRangeAll",
                "PagesRange",
                Base.Localization.StiLocalization.Get("Report", "RangeAll"), true,
                true,
                Base.Localization.StiLocalization.Get("HelpViewer", "PageAll")));
            table.AddCell(new StiExportRadioButton(
                options,
                "PagesRangeCurrentPage",
                "PagesRange",
                Base.Localization.StiLocalization.Get("Report", "RangeCurrentPage"), false,
                true,
                Base.Localization.StiLocalization.Get("HelpViewer", "CurrentPage")));
            // The IDs PagesRangeAll, PagesRangeCurrentPage and PagesRangePages reappear in every
            // format list except Document in AddContolsCollections, so renaming one here means
            // renaming it there too.
            table.AddCell(new StiExportRadioButton(
                options,
                "PagesRangePages",
                "PagesRange",
                Base.Localization.StiLocalization.Get("Report", "RangePages"), false,
                true,
                Base.Localization.StiLocalization.Get("HelpViewer", "RangePages")));
            // The trailing cell holds no control and only carries padding, which gives spacing
            // below the last radio button.
            TableCell cell = table.AddCell();
            cell.Style.Add("padding", "6px 6px 3px 6px");

            return table;
        }

        /// <summary>
        /// Builds the box for saving the report document itself, with three file types plus a
        /// password field. Its control IDs make up the whole Document list in
        /// AddContolsCollections, and no other list names them.
        /// </summary>
        private Table SaveReportGroupBox()
        {
            StiExportGroupBox table = new StiExportGroupBox(
                options,
                "SaveReportGroupBox",
                Base.Localization.StiLocalization.Get("DesignerFx", "SavingReport"));
            // Replace strips an ellipsis from the localized menu text before the extension is
            // appended, so a label such as Document File... becomes Document File (.mdc).
            table.AddCell(new StiExportRadioButton(
                options,
                "SaveReportMdc",
                "SaveReport",
                Base.Localization.StiLocalization.Get("FormViewer", "DocumentFile").Replace("...", "") + " (.mdc)",
                true, true));
            table.AddCell(new StiExportRadioButton(
                options,
                "SaveReportMdz",
                "SaveReport",
                Base.Localization.StiLocalization.Get("FormViewer", "CompressedDocumentFile") + " (.mdz)", 
                false, true));
            table.AddCell(new StiExportRadioButton(
                options,
                "SaveReportMdx",
                "SaveReport",
                Base.Localization.StiLocalization.Get("FormViewer", "EncryptedDocumentFile") + " (.mdx)", 
                false, true));
            // Password box 170 pixels wide with an empty initial value. The cell returned by
            // AddCell gets 4px bottom padding, the same closing padding the other group boxes give
            // their last row.
            table.AddCell(new StiExportTextBox(
                options,
                "PasswordSaveReport",
                Base.Localization.StiLocalization.Get("Report", "LabelPassword"), 170, "", false, 
                Base.Localization.StiLocalization.Get("HelpViewer", "UserPassword"))).Style.Add("padding", "0 0 4px 0");

            return table;
        }

        /// <summary>
        /// Builds one box that holds the controls of every export format at once. Which of them
        /// belong to a given format is recorded separately by AddContolsCollections under that
        /// format's key. Cells are added in display order, and the nested boxes come from
        /// BorderAndZoomTable, ImageTypeGroupBox, ExportModeGroupBox and ExportPdfButtonsTable.
        /// </summary>
        private Table SettingsGroupBox()
        {
            StiExportGroupBox table = new StiExportGroupBox(options, "SettingsGroupBox", Base.Localization.StiLocalization.Get("Export", "Settings"));
            #region ImageType
            // Each entry pairs the shown text with a format key. The key, such as ImageBmp, is the
            // same string used as an attribute name in AddContolsCollections. Only formats whose
            // ShowExportTo flag is set in options are added. With every flag off the list is
            // empty, but the drop-down is still added.
            ArrayList imageTypeArray = new ArrayList();
            if (options.ShowExportToImageBmp) imageTypeArray.Add(new string[] { "Bmp", "ImageBmp" });
            if (options.ShowExportToImageGif) imageTypeArray.Add(new string[] { "Gif", "ImageGif" });
            if (options.ShowExportToImageJpeg) imageTypeArray.Add(new string[] { "Jpeg", "ImageJpeg" });
            if (options.ShowExportToImagePcx) imageTypeArray.Add(new string[] { "Pcx", "ImagePcx" });
            if (options.ShowExportToImagePng) imageTypeArray.Add(new string[] { "Png", "ImagePng" });
            if (options.ShowExportToImageTiff) imageTypeArray.Add(new string[] { "Tiff", "ImageTiff" });
            if (options.ShowExportToImageMetafile) imageTypeArray.Add(new string[] { "Emf", "ImageEmf" });
            if (options.ShowExportToImageSvg) imageTypeArray.Add(new string[] { "Svg", "ImageSvg" });
            if (options.ShowExportToImageSvgz) imageTypeArray.Add(new string[] { "Svgz", "ImageSvgz" });
            // Width 142 is shared by most drop-downs in this box so their fields line up. The 0
            // after the list refers to its first position, whichever format ended up there.
            table.AddCell(new StiExportDropDownList(
                options,
                "ImageType",
                Base.Localization.StiLocalization.Get("PropertyMain", "Type") + ":", 142, imageTypeArray, 0, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "TypeExport")));
            #endregion

            #region DataType
            // Same pattern for the data formats. Here the shown text and the key are identical;
            // for example, Csv matches the Csv list in AddContolsCollections.
            ArrayList dataTypeArray = new ArrayList();
            if (options.ShowExportToCsv) dataTypeArray.Add(new string[] { "Csv", "Csv" });
            if (options.ShowExportToDbf) dataTypeArray.Add(new string[] { "Dbf", "Dbf" });
            if (options.ShowExportToXml) dataTypeArray.Add(new string[] { "Xml", "Xml" });
            if (options.ShowExportToDif) dataTypeArray.Add(new string[] { "Dif", "Dif" });
            if (options.ShowExportToSylk) dataTypeArray.Add(new string[] { "Sylk", "Sylk" });
            table.AddCell(new StiExportDropDownList(
                options,
                "DataType",
                Base.Localization.StiLocalization.Get("PropertyMain", "Type") + ":",
                142, dataTypeArray, 0, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "TypeExport")));
            #endregion 

            #region ExcelType
            // Excel2007 is tested first, so when it is enabled it sits at position 0. Its shown
            // text Excel differs from its key Excel2007, while the older format is shown as Excel
            // 97-2003 under the key Excel.
            ArrayList exportArray = new ArrayList();
            if (options.ShowExportToExcel2007) exportArray.Add(new string[] { "Excel", "Excel2007" });
            if (options.ShowExportToExcel) exportArray.Add(new string[] { "Excel 97-2003", "Excel" });
            if (options.ShowExportToExcelXml) exportArray.Add(new string[] { "Excel Xml 2003", "ExcelXml" });
            table.AddCell(new StiExportDropDownList(
                options, 
                "ExcelType", 
                Base.Localization.StiLocalization.Get("PropertyMain", "Type") + ":",
                142, exportArray, 0, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "TypeExport")));
            #endregion 

            #region HTMLType
            // HTML family: the keys Html, Html5 and Mht each have their own list in
            // AddContolsCollections, and all three lists include HTMLType.
            ArrayList htmlArray = new ArrayList();
            if (options.ShowExportToHtml) htmlArray.Add(new string[] { "Html", "Html" });
            if (options.ShowExportToHtml5) htmlArray.Add(new string[] { "Html5", "Html5" });
            if (options.ShowExportToMht) htmlArray.Add(new string[] { "Mht", "Mht" });
            table.AddCell(new StiExportDropDownList(
                options, 
                "HTMLType", 
                Base.Localization.StiLocalization.Get("PropertyMain", "Type") + ":",
                142, htmlArray, 0, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "TypeExport")));
            #endregion 

            // Scale choices pair a percent label with a factor string, for example 125% with 1.25.
            // Counting from zero, position 3 is the pair 100% with factor 1.
            table.AddCell(new StiExportDropDownList(
                options,
                "Zoom",
                Base.Localization.StiLocalization.Get("Export", "Scale"), 142,
                new string[,] 
                { 
                    {"25%", "0.25"},
                    {"50%", "0.5"},
                    {"75%", "0.75"},
                    {"100%", "1"},
                    {"125%", "1.25"},
                    {"150%", "1.5"},
                    {"200%", "2"} 
                }, 3, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "ScaleHtml")));

            // Image format for HTML-family output. The Html, Html5 and Mht lists all name
            // ImageFormat.
            table.AddCell(new StiExportDropDownList(
                options,
                "ImageFormat",
                Base.Localization.StiLocalization.Get("Export", "ImageFormat"),
                142,
                    new string[,] { 
                        {"Jpeg", "Jpeg"}, 
                        {"Gif", "Gif"},
                        {"Bmp", "Bmp"}, 
                        {"Png", "Png"} }, 0, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "ImageFormat")));

            // This drop-down is named ExportMode and is used by the Html and Mht lists. It is
            // separate from the ExportModeGroupBox radio box built for Rtf, although both take
            // their label from the same Export.ExportMode entry.
            table.AddCell(new StiExportDropDownList(
                options,
                "ExportMode",
                Base.Localization.StiLocalization.Get("Export", "ExportMode"),
                142,
                new string[,] { 
                        {"Table", "Table"}, 
                        {"Span", "Span"}, 
                        {"Div", "Div"} }, 0, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "ExportMode")));

            // CompressToArchive and EmbeddedImageData appear only in the Html list; AddPageBreaks
            // appears in both Html and Mht.
            table.AddCell(new StiExportCheckBox(options, "CompressToArchive", Base.Localization.StiLocalization.Get("Export", "CompressToArchive"), false, true, Base.Localization.StiLocalization.Get("HelpViewer", "CompressToArchive")));
            table.AddCell(new StiExportCheckBox(options, "EmbeddedImageData", Base.Localization.StiLocalization.Get("Export", "EmbeddedImageData"), false, true, Base.Localization.StiLocalization.Get("HelpViewer", "EmbeddedImageData")));
            table.AddCell(new StiExportCheckBox(options, "AddPageBreaks", Base.Localization.StiLocalization.Get("Export", "AddPageBreaks"), false, true, Base.Localization.StiLocalization.Get("HelpViewer", "AddPageBreaks")));
            
            #region ImageResolution
            // Resolution values are plain number strings from 10 to 500, and counting from zero,
            // position 4 is 100. Pdf, Xps, Ppt2007, Html5, Rtf, Word2007, Odt, Excel, Excel2007,
            // Ods and every Image list name this control.
            table.AddCell(new StiExportDropDownList(
                options, 
                "ImageResolution", 
                Base.Localization.StiLocalization.Get("Export", "ImageResolution"), 
                142,
                new string[,] { 
                    {"10", "10"}, 
                    {"25", "25"}, 
                    {"50", "50"},
                    {"75", "75"},
                    {"100", "100"}, 
                    {"200", "200"}, 
                    {"300", "300"},
                    {"400", "400"},
                    {"500", "500"} }, 4, true, 
                Base.Localization.StiLocalization.Get("HelpViewer", "ImageResolution")));
            #endregion 

            #region ImageCompressionMethod
            // The compression method is listed only under Pdf.
            table.AddCell(new StiExportDropDownList(
                options,
                "ImageCompressionMethod",
                Base.Localization.StiLocalization.Get("Export", "ImageCompressionMethod"),
                142,
                new string[,] {
                        {"Jpeg", "Jpeg"}, 
                        {"Flate", "Flate"} },
                0, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "ImageCompressionMethod")));
            #endregion 

            #region ImageQuality
            // Quality values are the percentages without the sign, for example label 85% with
            // value 85. Counting from zero, position 2 is 75.
            table.AddCell(new StiExportDropDownList(
                options, 
                "ImageQuality", 
                Base.Localization.StiLocalization.Get("Export", "ImageQuality"),
                142,
                new string[,] { 
                    {"25%", "25"}, 
                    {"50%", "50"}, 
                    {"75%", "75"},
                    {"85%", "85"},
                    {"90%", "90"}, 
                    {"95%", "95"}, 
                    {"100%", "100"} }, 2, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "ImageQuality")));
            #endregion 

            // ContinuousPages is listed only under Html5. The boxes from StandardPDFFonts through
            // PdfACompliance all belong to the Pdf list.
            table.AddCell(new StiExportCheckBox(options, "ContinuousPages", Base.Localization.StiLocalization.Get("Export", "ContinuousPages"), true, true, Base.Localization.StiLocalization.Get("HelpViewer", "ContinuousPages")));
            table.AddCell(new StiExportCheckBox(options, "StandardPDFFonts", Base.Localization.StiLocalization.Get("Export", "StandardPDFFonts"), false, true, Base.Localization.StiLocalization.Get("HelpViewer", "StandardPdfFonts")));
            table.AddCell(new StiExportCheckBox(options, "EmbeddedFonts", Base.Localization.StiLocalization.Get("Export", "EmbeddedFonts"), false, true, Base.Localization.StiLocalization.Get("HelpViewer", "EmbeddedFonts")));
            table.AddCell(new StiExportCheckBox(options, "UseUnicode", Base.Localization.StiLocalization.Get("Export", "UseUnicode"), false, true, Base.Localization.StiLocalization.Get("HelpViewer", "UseUnicode")));
            table.AddCell(new StiExportCheckBox(options, "Compressed", Base.Localization.StiLocalization.Get("Export", "Compressed"), true, true, Base.Localization.StiLocalization.Get("HelpViewer", "Compressed")));
            table.AddCell(new StiExportCheckBox(options, "ExportRtfTextAsImage", Base.Localization.StiLocalization.Get("Export", "ExportRtfTextAsImage"), false, true, Base.Localization.StiLocalization.Get("HelpViewer", "ExportRtfTextAsImage")));
            table.AddCell(new StiExportCheckBox(options, "PdfACompliance", Base.Localization.StiLocalization.Get("Export", "PdfACompliance"), false, true, Base.Localization.StiLocalization.Get("HelpViewer", "PdfACompliance")));
            // The four Txt-labelled options belong to the Text list, as do the border and zoom
            // boxes added right after them.
            table.AddCell(new StiExportCheckBox(options, "KillSpaceLines", Base.Localization.StiLocalization.Get("Export", "TxtKillSpaceLines"), true, true, Base.Localization.StiLocalization.Get("HelpViewer", "KillSpaceLines")));
            table.AddCell(new StiExportCheckBox(options, "PutFeedPageCode", Base.Localization.StiLocalization.Get("Export", "TxtPutFeedPageCode"), true, true, Base.Localization.StiLocalization.Get("HelpViewer", "PutFeedPageCode")));
            table.AddCell(new StiExportCheckBox(options, "DrawBorder", Base.Localization.StiLocalization.Get("Export", "TxtDrawBorder"), true, true, Base.Localization.StiLocalization.Get("HelpViewer", "DrawBorder")));
            table.AddCell(new StiExportCheckBox(options, "CutLongLines", Base.Localization.StiLocalization.Get("Export", "TxtCutLongLines"), true, true, Base.Localization.StiLocalization.Get("HelpViewer", "CutLongLines")));
            // The side-by-side border-type and zoom boxes are placed as a single cell of this box.
            table.AddCell(BorderAndZoomTable());

            #region Encoding For Text
            // Each pair holds an encoding's display name from the .NET runtime and its code page
            // as a string. The first six take the code page from the Encoding object and the rest
            // write it literally. Encoding.Default resolves on the server, so its name and number
            // depend on that machine. Counting from zero, position 5 is UTF-8. The width is 170
            // here, and both the Text and Csv lists name this control.
            table.AddCell(new StiExportDropDownList(
                options,
                "EncodingTextOrCsvFile",
				Base.Localization.StiLocalization.Get("Export", "Encoding"), 170,
                new string[,] { 
                    { Encoding.Default.EncodingName, Encoding.Default.CodePage.ToString() }, 
                    { Encoding.ASCII.EncodingName, Encoding.ASCII.CodePage.ToString() }, 
                    { Encoding.BigEndianUnicode.EncodingName, Encoding.BigEndianUnicode.CodePage.ToString() }, 
                    { Encoding.Unicode.EncodingName, Encoding.Unicode.CodePage.ToString() }, 
                    { Encoding.UTF7.EncodingName, Encoding.UTF7.CodePage.ToString() }, 
                    { Encoding.UTF8.EncodingName, Encoding.UTF8.CodePage.ToString() }, 
                    { Encoding.GetEncoding(1250).EncodingName, "1250" }, 
                    { Encoding.GetEncoding(1251).EncodingName, "1251" }, 
                    { Encoding.GetEncoding(1252).EncodingName, "1252" }, 
                    { Encoding.GetEncoding(1253).EncodingName, "1253" }, 
                    { Encoding.GetEncoding(1254).EncodingName, "1254" }, 
                    { Encoding.GetEncoding(1255).EncodingName, "1255" }, 
                    { Encoding.GetEncoding(1256).EncodingName, "1256" } }, 5, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "EncodingData")));
            #endregion
            // Color, grayscale or monochrome choice, wrapped with 6px padding. Every Image list
            // names this box and its three radio buttons.
            table.AddCell(ImageTypeGroupBox()).Style.Add("padding", "6px");

            #region Monochrome Dithering Type
            // Both the dithering type and the TIFF scheme below are named in all nine Image lists.
            // Labels and values are identical, and position 0 is None.
            table.AddCell(new StiExportDropDownList(
                options,
                "MonochromeDitheringType",
                Base.Localization.StiLocalization.Get("Export", "MonochromeDitheringType"),
                142, new string[,] {
                    { "None", "None" },
                    { "FloydSteinberg", "FloydSteinberg" },
                    { "Ordered", "Ordered" } }, 0, false,
                Base.Localization.StiLocalization.Get("HelpViewer", "DitheringType")));
            #endregion

            #region Compression Schem
            // Scheme names serve as both label and value, for example LZW with LZW; position 0 is
            // Default.
            table.AddCell(new StiExportDropDownList(
                options,
                "TiffCompressionScheme",
                Base.Localization.StiLocalization.Get("Export", "TiffCompressionScheme"),
                142,
                new string[,] { 
                        {"Default", "Default"}, 
                        {"CCITT3", "CCITT3"}, 
                        {"CCITT4", "CCITT4"},
                        {"LZW", "LZW"}, 
                        {"None", "None"}, 
                        {"Rle", "Rle"} }, 0, false,
                Base.Localization.StiLocalization.Get("HelpViewer", "TiffCompressionScheme")));
            #endregion 

            // Every Image list names CutEdges.
            table.AddCell(new StiExportCheckBox(options, "CutEdges", 
                Base.Localization.StiLocalization.Get("Export", "ImageCutEdges"), false, true, 
                Base.Localization.StiLocalization.Get("HelpViewer", "CutEdges")));
            table.AddCell(new StiExportCheckBox(options, "MultipleFiles", 
                Base.Localization.StiLocalization.Get("Export", "MultipleFiles"), false, false,
                Base.Localization.StiLocalization.Get("HelpViewer", "MultipleFiles")));
            // ExportDataOnly is shared by the Excel, Excel2007, Dif and Sylk lists.
            table.AddCell(new StiExportCheckBox(options, "ExportDataOnly",
                Base.Localization.StiLocalization.Get("Export", "ExportDataOnly"), false, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "ExportDataOnly")));
            // UseDefaultSystemEncoding and EncodingDifFile are both named under Dif and under
            // Sylk, so these two formats carry the same encoding controls.
            table.AddCell(new StiExportCheckBox(options, "UseDefaultSystemEncoding", 
                Base.Localization.StiLocalization.Get("Export", "UseDefaultSystemEncoding"), true, true, 
                Base.Localization.StiLocalization.Get("HelpViewer", "UseDefaultSystemEncoding")));

            #region Encoding For Dif
            // Code page labels and values are the same digit strings, for example 866 with 866;
            // position 0 is 437.
            table.AddCell(new StiExportDropDownList(
                options,
                "EncodingDifFile",
                Base.Localization.StiLocalization.Get("Export", "Encoding"), 142,
                new string[,] { 
                    { "437", "437" },
                    { "850", "850" },
                    { "852", "852" },
                    { "857", "857" },
                    { "860", "860" },
                    { "861", "861" },
                    { "862", "862" },
                    { "863", "863" },
                    { "865", "865" },
                    { "866", "866" },
                    { "869", "869" } }, 0, false,
                Base.Localization.StiLocalization.Get("HelpViewer", "EncodingData")));
            #endregion

            // Table-or-frame radio box. Only the Rtf list names it and its buttons.
            table.AddCell(ExportModeGroupBox()).Style.Add("padding", "6px");
            // UsePageHeadersFooters belongs to Rtf and Word2007. RemoveEmptySpace, added next,
            // belongs to Rtf, Word2007, Odt and Ods.
            table.AddCell(new StiExportCheckBox(options, "UsePageHeadersFooters",
                Base.Localization.StiLocalization.Get("Export", "UsePageHeadersAndFooters"), false, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "UsePageHeadersAndFooters")));
            table.AddCell(new StiExportCheckBox(options, "RemoveEmptySpace",
                Base.Localization.StiLocalization.Get("Export", "RemoveEmptySpaceAtBottom"), true, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "RemoveEmptySpaceAtBottom")));
            // The separator text box starts as a semicolon and is 140 wide. It and
            // SkipColumnHeaders are listed only under Csv.
            table.AddCell(new StiExportTextBox(options, "Separator", Base.Localization.StiLocalization.Get("Export", "Separator"), 140, ";", true,
                 Base.Localization.StiLocalization.Get("HelpViewer", "Separator")));
            table.AddCell(new StiExportCheckBox(options, "SkipColumnHeaders",
                Base.Localization.StiLocalization.Get("Export", "SkipColumnHeaders"), false, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "SkipColumnHeaders")));
            // The options from ExportObjectFormatting through ExportPageBreaks appear in both the
            // Excel and Excel2007 lists but not in ExcelXml.
            table.AddCell(new StiExportCheckBox(options, "ExportObjectFormatting", 
                Base.Localization.StiLocalization.Get("Export", "ExportObjectFormatting"), true, false,
                Base.Localization.StiLocalization.Get("HelpViewer", "ExportObjectFormatting")));
            table.AddCell(new StiExportCheckBox(options, "UseOnePageHeaderFooter", 
                Base.Localization.StiLocalization.Get("Export", "UseOnePageHeaderAndFooter"), false, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "UseOnePageHeaderAndFooter")));
            table.AddCell(new StiExportCheckBox(options, "ExportEachPageToSheet", 
                Base.Localization.StiLocalization.Get("Export", "ExportEachPageToSheet"), false, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "ExportEachPageToSheet")));
            table.AddCell(new StiExportCheckBox(options, "ExportPageBreaks", 
                Base.Localization.StiLocalization.Get("Export", "ExportPageBreaks"), false, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "ExportPageBreaks")));

            #region Encoding For Dbf
            // Unlike the other encoding lists, the values here are names such as RussianDOS rather
            // than code page numbers, while the labels keep the number and a description. Width
            // 200 fits the longer labels. Only the Dbf list names this control.
            table.AddCell(new StiExportDropDownList(
                options,
                "EncodingDbfFile",
                Base.Localization.StiLocalization.Get("Export", "Encoding"), 200,
                new string[,] { 
                    { "Default", "Default" },
                    { "437 U.S. MS-DOS", "USDOS" },
                    { "620 Mazovia(Polish) MS-DOS", "MazoviaDOS" },
					{ "737 Greek MS-DOS(437G)", "GreekDOS" },
                    { "850 International MS-DOS", "InternationalDOS" },
                    { "852 Eastern European MS-DOS", "EasternEuropeanDOS" },
                    { "857 Turkish MS-DOS", "TurkishDOS" },
                    { "861 Icelandic MS-DOS", "IcelandicDOS" },
                    { "865 Nordic MS-DOS", "NordicDOS" },
                    { "866 Russian MS-DOS", "RussianDOS" },
                    { "895 Kamenicky(Czech) MS-DOS", "KamenickyDOS" },
                    { "1250 Eastern European Windows", "EasternEuropeanWindows" } }, 0, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "EncodingData")));
            #endregion

            // The PDF security and signature buttons go last, followed by a 4px spacer cell that
            // only sets a height.
            table.AddCell(ExportPdfButtonsTable());
            table.AddCell().Style.Add("height", "4px");

            return table;
        }
      
        /// <summary>
        /// Lays out the border-type box and the zoom box in one row of two equal half-width cells.
        /// The inner padding is 3px on each side of the split, so the gap between the boxes totals
        /// 6px and matches the 6px outer edges.
        /// </summary>
        private Table BorderAndZoomTable()
        {
            Table table = new Table();
            table.Style.Add("width", "100%");

            TableRow row = new TableRow();
            table.Rows.Add(row);

            TableCell leftCell = new TableCell();
            leftCell.Style.Add("width", "50%");
            TableCell rightCell = new TableCell();
            rightCell.Style.Add("width", "50%");

            row.Cells.Add(leftCell);
            row.Cells.Add(rightCell);

            leftCell.Style.Add("padding", "6px 3px 6px 6px");
            leftCell.Controls.Add(BorderTypeGroupBox());
            rightCell.Style.Add("padding", "6px 6px 6px 3px");
            rightCell.Controls.Add(ZoomGroupBox());

            return table;
        }

        /// <summary>
        /// Builds a plain two-row table with one button per row. It then registers the table with
        /// the client script object under the type ExportGroupBox, the same type name the
        /// StiExportGroupBox boxes carry.
        /// </summary>
        private Table ExportPdfButtonsTable()
        {
            Table table = new Table();
            // Prefixing with ViewerID keeps the ID distinct for each viewer on a page. The ID is
            // set before the script text below is built, because that text embeds it.
            table.ID = options.ViewerID + "ExportPdfButtons";
            // The groupBoxName value ExportPdfButtons is the name listed under Pdf in
            // AddContolsCollections, and parentFormName must equal FormName.
            table.Attributes.Add("groupBoxName", "ExportPdfButtons");
            table.Attributes.Add("parentFormName", "ExportForm");
            table.Style.Add("width", "100%");

            TableRow firstRow = new TableRow();
            table.Rows.Add(firstRow);

            TableCell cell1 = new TableCell();
            firstRow.Cells.Add(cell1);

            // Each button is 200 wide. The padding of 3px at the bottom here and 3px at the top of
            // the second row leaves 6px between the two buttons.
            cell1.Controls.Add(new Controls.StiToolButton(options, "DocumentSecurityButton",
                Base.Localization.StiLocalization.Get("Export", "DocumentSecurity"), 200, ""));
            cell1.Style.Add("padding", "6px 6px 3px 6px");

            TableRow secondRow = new TableRow();
            table.Rows.Add(secondRow);

            TableCell cell2 = new TableCell();
            secondRow.Cells.Add(cell2);

            cell2.Controls.Add(new Controls.StiToolButton(options, "DigitalSignatureButton",
                Base.Localization.StiLocalization.Get("Export", "DigitalSignature"), 200, ""));
            cell2.Style.Add("padding", "3px 6px 6px 6px");

            // The script text is options.jsObject followed by AddControl('<table ID>',
            // 'ExportGroupBox'). For example, with jsObject js. and ViewerID V1 it reads
            // js.AddControl('V1ExportPdfButtons', 'ExportGroupBox'). It sits in the second cell,
            // after the second button, so it follows both buttons in the markup.
            Controls.StiJavascript javascript = new Controls.StiJavascript();
            javascript.Text = options.jsObject + "AddControl('" + table.ID + "', 'ExportGroupBox')";
            cell2.Controls.Add(javascript);

            return table;
        }

        /// <summary>
        /// Three radio buttons share the group name BorderTypeGroupBox, the same string as the box
        /// ID, and Simple is the one passed true. The height is fixed at 105px, the same as
        /// ZoomGroupBox, so the two boxes in BorderAndZoomTable line up.
        /// </summary>
        private Table BorderTypeGroupBox()
        {
            StiExportGroupBox table = new StiExportGroupBox(options, "BorderTypeGroupBox", Base.Localization.StiLocalization.Get("Export", "TxtBorderType"), Base.Localization.StiLocalization.Get("HelpViewer", "BorderType"));
            table.Height = Unit.Pixel(105);
            table.AddCell(new StiExportRadioButton(options, "Simple", "BorderTypeGroupBox", Base.Localization.StiLocalization.Get("Export", "TxtBorderTypeSimple"), true, true));
            table.AddCell(new StiExportRadioButton(options, "UnicodeSingle", "BorderTypeGroupBox", Base.Localization.StiLocalization.Get("Export", "TxtBorderTypeSingle"), false, true));
            table.AddCell(new StiExportRadioButton(options, "UnicodeDouble", "BorderTypeGroupBox", Base.Localization.StiLocalization.Get("Export", "TxtBorderTypeDouble"), false, true)).Style.Add("padding", "0 0 4px 0");

            return table;
        }

        /// <summary>
        /// Two drop-downs set horizontal and vertical zoom, each 70 wide with factors from 0.25 to
        /// 3. Counting from zero, position 3 is 100% for both.
        /// </summary>
        private Table ZoomGroupBox()
        {
            StiExportGroupBox table = new StiExportGroupBox(options, "ZoomGroupBox", Base.Localization.StiLocalization.Get("Export", "Zoom"));
            table.Height = Unit.Pixel(105);

            TableCell cell1 = table.AddCell(new StiExportDropDownList(options, "ZoomX", 
                "X:", 70,
                new string[,] { 
                    {"25%", "0.25"},
                    {"50%", "0.5"},
                    {"75%", "0.75"},
                    {"100%", "1"},
                    {"150%", "1.5"},
                    {"200%", "2"},
                    {"300%", "3"} }, 3, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "ZoomTxt")));
            cell1.Style.Add("padding", "3px");

            TableCell cell2 = table.AddCell(new StiExportDropDownList(options, "ZoomY",
                "Y:", 70,
                new string[,] { 
                    {"25%", "0.25"},
                    {"50%", "0.5"},
                    {"75%", "0.75"},
                    {"100%", "1"},
                    {"150%", "1.5"},
                    {"200%", "2"},
                    {"300%", "3"} }, 3, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "ZoomTxt")));
            cell2.Style.Add("padding", "3px");

            // The final cell, with height 100%, takes up the space left inside the fixed 105px box
            // below the two drop-downs.
            table.AddCell().Style.Add("height", "100%");

            return table;
        }

        /// <summary>
        /// Radio group named after its box. Color is passed true, Grayscale and Monochrome false,
        /// and the last cell gets the 4px closing padding.
        /// </summary>
        private Table ImageTypeGroupBox()
        {
            StiExportGroupBox table = new StiExportGroupBox(options, "ImageTypeGroupBox",
                Base.Localization.StiLocalization.Get("Export", "ImageType"),
                Base.Localization.StiLocalization.Get("HelpViewer", "ImageType"));
            table.AddCell(new StiExportRadioButton(
                options,
                "Color",
                "ImageTypeGroupBox",
                Base.Localization.StiLocalization.Get("PropertyMain", "Color"), true,
                true));
            table.AddCell(new StiExportRadioButton(
                options,
                "Grayscale",
                "ImageTypeGroupBox", 
                Base.Localization.StiLocalization.Get("Export", "ImageGrayscale"), false, 
                true));
            table.AddCell(new StiExportRadioButton(
                options,
                "Monochrome",
                "ImageTypeGroupBox",
                Base.Localization.StiLocalization.Get("Export", "ImageMonochrome"), false,
                true)).Style.Add("padding", "0 0 4px 0");

            return table;
        }

        /// <summary>
        /// Two-button radio group for Rtf, with Table passed true and Frame false. The Rtf list
        /// names the buttons by the IDs Table and Frame. The ExportMode drop-down also has an entry
        /// valued Table, but that is a list value, not a control ID.
        /// </summary>
        private Table ExportModeGroupBox()
        {
            StiExportGroupBox table = new StiExportGroupBox(options, "ExportModeGroupBox",
                Base.Localization.StiLocalization.Get("Export", "ExportMode"), 
                Base.Localization.StiLocalization.Get("HelpViewer", "ExportModeRtf"));
            table.AddCell(new StiExportRadioButton(options, "Table", "ExportModeGroupBox",
                Base.Localization.StiLocalization.Get("Export", "ExportModeTable"), true, true));
            table.AddCell(new StiExportRadioButton(options, "Frame", "ExportModeGroupBox",
                Base.Localization.StiLocalization.Get("Export", "ExportModeFrame"), false, 
                true)
                ).Style.Add("padding", "0 0 4px 0");

            return table;
        }

        /// <summary>
        /// Writes one attribute per export format. Each is keyed by the same string used as a value
        /// in the type drop-downs and holds a comma-separated list of the control IDs that belong
        /// to that format. Names created elsewhere in this class, such as OpenAfterExport and
        /// ExportPdfButtons, are listed as well. PagesRangeGroupBox and SettingsGroupBox appear in
        /// every list except Document.
        /// </summary>
        private void AddContolsCollections()
        {
            this.Attributes.Add("Document",
                "SaveReportGroupBox,SaveReportMdc,SaveReportMdz,SaveReportMdx,PasswordSaveReport");
            // The Pdf list is the longest. Besides the page range and the Pdf-only check boxes, it
            // names the ExportPdfButtons table that ExportPdfButtonsTable builds.
            this.Attributes.Add("Pdf", 
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox," +
                "SettingsGroupBox," + 
                "ImageResolution,ImageCompressionMethod,ImageQuality,StandardPDFFonts,EmbeddedFonts,UseUnicode,Compressed," +
                "ExportRtfTextAsImage,PdfACompliance,OpenAfterExport,UserPassword,OwnerPassword,AllowPrintDocument,AllowModifyContents," +
                "AllowCopyTextAndGraphics,AllowAddOrModifyTextAnnotations,EncryptionKeyLength,UseDigitalSignature,GetCertificateFromCryptoUI,SubjectNameString," +
                "ExportPdfButtons,DocumentSecurityGroupBox,DigitalSignatureGroupBox");
            this.Attributes.Add("Xps", 
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageResolution,ImageQuality,OpenAfterExport");
            this.Attributes.Add("Ppt2007",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageResolution,ImageQuality");
            this.Attributes.Add("Html",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox," +
                "HTMLType,Zoom,CompressToArchive,EmbeddedImageData,ImageFormat,ExportMode,AddPageBreaks,OpenAfterExport");
            this.Attributes.Add("Html5",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox," +
                "HTMLType,ImageFormat,ImageResolution,ImageQuality,ContinuousPages,OpenAfterExport");
            this.Attributes.Add("Mht",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,"+
                "HTMLType,Zoom,ImageFormat,ExportMode,AddPageBreaks");
            // Text is the only list that names the border and zoom boxes, and each of their inner
            // controls is named individually alongside its box.
            this.Attributes.Add("Text",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox," +
                "KillSpaceLines,PutFeedPageCode,DrawBorder,CutLongLines,BorderTypeGroupBox,Simple,UnicodeSingle,UnicodeDouble,ZoomGroupBox,ZoomX,ZoomY,EncodingTextOrCsvFile");
            this.Attributes.Add("Rtf",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox," +
                "ImageResolution,ImageQuality,ExportModeGroupBox,Table,Frame,UsePageHeadersFooters,RemoveEmptySpace");
            this.Attributes.Add("Word2007",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox," +
                "ImageResolution,ImageQuality,UsePageHeadersFooters,RemoveEmptySpace");
            this.Attributes.Add("Odt",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox," +
                "ImageResolution,ImageQuality,RemoveEmptySpace");
            // The Excel and Excel2007 lists are identical. ExcelXml names only the shared boxes
            // plus ExcelType.
            this.Attributes.Add("Excel",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox," +
                "ExcelType,ImageResolution,ImageQuality,ExportDataOnly,ExportObjectFormatting,UseOnePageHeaderFooter,ExportEachPageToSheet,ExportPageBreaks");
            this.Attributes.Add("ExcelXml",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox," +
                "ExcelType,");
            this.Attributes.Add("Excel2007",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox," +
                "ExcelType,ImageResolution,ImageQuality,ExportDataOnly,ExportObjectFormatting,UseOnePageHeaderFooter,ExportEachPageToSheet,ExportPageBreaks");
            this.Attributes.Add("Ods",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox," +
                "ImageResolution,ImageQuality,RemoveEmptySpace");
            // All nine Image lists have identical contents and differ only in key, and each key
            // matches a value in the ImageType drop-down.
            this.Attributes.Add("ImageBmp",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageType," +
                "Zoom,CutEdges,ImageTypeGroupBox,Color,Grayscale,Monochrome,ImageResolution,MonochromeDitheringType,TiffCompressionScheme");
            this.Attributes.Add("ImageGif",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageType," +
                "Zoom,CutEdges,ImageTypeGroupBox,Color,Grayscale,Monochrome,ImageResolution,MonochromeDitheringType,TiffCompressionScheme");
            this.Attributes.Add("ImageJpeg",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageType," +
                "Zoom,CutEdges,ImageTypeGroupBox,Color,Grayscale,Monochrome,ImageResolution,MonochromeDitheringType,TiffCompressionScheme");
            this.Attributes.Add("ImagePcx",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageType," +
                "Zoom,CutEdges,ImageTypeGroupBox,Color,Grayscale,Monochrome,ImageResolution,MonochromeDitheringType,TiffCompressionScheme");
            this.Attributes.Add("ImagePng",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageType," +
                "Zoom,CutEdges,ImageTypeGroupBox,Color,Grayscale,Monochrome,ImageResolution,MonochromeDitheringType,TiffCompressionScheme");
            this.Attributes.Add("ImageTiff",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageType," +
                "Zoom,CutEdges,ImageTypeGroupBox,Color,Grayscale,Monochrome,ImageResolution,MonochromeDitheringType,TiffCompressionScheme");
            this.Attributes.Add("ImageEmf",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageType," +
                "Zoom,CutEdges,ImageTypeGroupBox,Color,Grayscale,Monochrome,ImageResolution,MonochromeDitheringType,TiffCompressionScheme");
            this.Attributes.Add("ImageSvg",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageType," +
                "Zoom,CutEdges,ImageTypeGroupBox,Color,Grayscale,Monochrome,ImageResolution,MonochromeDitheringType,TiffCompressionScheme");
            this.Attributes.Add("ImageSvgz",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageType," +
                "Zoom,CutEdges,ImageTypeGroupBox,Color,Grayscale,Monochrome,ImageResolution,MonochromeDitheringType,TiffCompressionScheme");
            // Each data-format list names DataType, the drop-down whose values are these same
            // keys.
            this.Attributes.Add("Csv",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox," +
                "DataType,EncodingTextOrCsvFile,Separator,SkipColumnHeaders");
            this.Attributes.Add("Dbf",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox," +
                "DataType,EncodingDbfFile");
            this.Attributes.Add("Xml",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,DataType");
            this.Attributes.Add("Dif",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,DataType," +
                "ExportDataOnly,UseDefaultSystemEncoding,EncodingDifFile");
            this.Attributes.Add("Sylk",
                "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,DataType,ExportDataOnly,UseDefaultSystemEncoding,EncodingDifFile");
            
        }

        #endregion

        /// <summary>
        /// Builds the whole form at construction. The builder methods read the inherited options
        /// member rather than the parameter, and they are called only here, after base(options) has
        /// run. Controls are appended to InnerContainer in display order, and the attribute lists
        /// come last.
        /// </summary>
        public StiExportForm(StiMvcViewerOptions options)
            : base(options)
        {
            InnerContainer.Controls.Add(PageRangeGroupBox());
            InnerContainer.Controls.Add(SaveReportGroupBox());
            InnerContainer.Controls.Add(SettingsGroupBox());
            // OpenAfterExport sits outside every group box, directly in InnerContainer, and is
            // named in the Pdf, Xps, Html and Html5 lists.
            InnerContainer.Controls.Add(new StiExportCheckBox(options, "OpenAfterExport",
                Base.Localization.StiLocalization.Get("Export", "OpenAfterExport"), false, true,
                Base.Localization.StiLocalization.Get("HelpViewer", "OpenAfterExport")));

            this.AddContolsCollections();
        }
    }
}
