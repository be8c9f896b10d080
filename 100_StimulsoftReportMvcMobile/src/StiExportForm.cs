/*
 * Builds the server-side markup for a mobile viewer's export dialog. The constructor adds four
 * pieces to the inherited InnerContainer in this order: a page-range group, a save-report group,
 * one settings group holding the controls for every export format, and an open-after-export
 * checkbox. AddContolsCollections then writes one attribute per format. Each attribute maps a
 * "Save…" key to a comma-separated list of control names, and those names must match the IDs
 * passed to the control constructors here. The shared options object supplies the viewer ID and
 * the script object prefix used when the controls are built.
 */
#region Imports

using System.Web.UI.WebControls;
using Stimulsoft.Base.Localization;

#endregion

namespace Stimulsoft.Report.MvcMobile
{
    /// <summary>
    /// Form built on StiForm; the helpers below read the inherited options member, while the
    /// constructor fills the inherited InnerContainer and Attributes.
    /// </summary>
    internal class StiExportForm : StiForm
    {
        /// <summary>
        /// Fixed key for this form, independent of the UI language.
        /// </summary>
        public override string FormName
        {
            get
            {
                return "ExportForm";
            }
        }

        /// <summary>
        /// Caption text is looked up through StiLocalization under category "Export", key "title".
        /// </summary>
        public override string FormCaption
        {
            get
            {
                return StiLocalization.Get("Export", "title");
            }
        }

        /// <summary>
        /// The three radio buttons share the group name "PagesRange", and only PagesRangeAll gets
        /// true as its first flag. Their IDs open nearly every list written by
        /// AddContolsCollections.
        /// </summary>
        private Table PageRangeGroupBox()
        {
            var container = new StiExportGroupBox(options, "PagesRangeGroupBox", StiLocalization.Get("Report", "RangePage"));

            container.AddCell(new StiExportRadioButton(options, "PagesRangeAll", "PagesRange", StiLocalization.Get("Report", "RangeAll"), true, true));
            container.AddCell(new StiExportRadioButton(options, "PagesRangeCurrentPage", "PagesRange", StiLocalization.Get("Report", "RangeCurrentPage"), false, true));
            container.AddCell(new StiExportRadioButton(options, "PagesRangePages", "PagesRange", StiLocalization.Get("Report", "RangePages"), false, true));

            // Extra plain-text cell under the radio buttons holding the localized RangeInfo text,
            // with more bottom padding (10px) than the sides.
            var cell = container.AddCell();
            cell.Style.Add("padding", "6px 6px 10px 6px");
            cell.Text = StiLocalization.Get("Report", "RangeInfo");

            return container;
        }

        /// <summary>
        /// Save-report choices for the .mdc, .mdz and .mdx document files plus a password box; only
        /// the SaveDocument list in AddContolsCollections names these controls.
        /// </summary>
        private Table SaveReportGroupBox()
        {
            var container = new StiExportGroupBox(options, "SaveReportGroupBox", StiLocalization.Get("DesignerFx", "SavingReport"));

            // Replace strips any "..." from the localized DocumentFile text before " (.mdc)" is
            // appended, so a label such as "Document File..." becomes "Document File (.mdc)".
            container.AddCell(new StiExportRadioButton(options, "SaveReportMdc", "SaveReport", StiLocalization.Get("FormViewer", "DocumentFile").Replace("...", "") + " (.mdc)", true, true));
            container.AddCell(new StiExportRadioButton(options, "SaveReportMdz", "SaveReport", StiLocalization.Get("FormViewer", "CompressedDocumentFile") + " (.mdz)", false, true));
            container.AddCell(new StiExportRadioButton(options, "SaveReportMdx", "SaveReport", StiLocalization.Get("FormViewer", "EncryptedDocumentFile") + " (.mdx)", false, true));

            // AddCell returns the cell that holds the text box (width 170, empty initial text),
            // and that cell is the one padded.
            var textBox = container.AddCell(new StiExportTextBox(options, "PasswordSaveReport", StiLocalization.Get("Report", "LabelPassword"), 170, "", false));
            textBox.Style.Add("padding", "0 0 4px 0");

            return container;
        }

        /// <summary>
        /// One group box holds the settings controls for every format in a fixed order. The
        /// per-format lists in AddContolsCollections pick subsets of these by ID, so a new control
        /// needs an ID here and an entry in each list that should include it.
        /// </summary>
        private Table SettingsGroupBox()
        {
            var container = new StiExportGroupBox(options, "SettingsGroupBox", StiLocalization.Get("Export", "Settings"));

            // Seven label/value pairs; position 3 (counting from zero) is {"100%", "1"}. The
            // second string is the scale factor written as a decimal, e.g. "125%" pairs with
            // "1.25".
            container.AddCell(new StiExportDropDownList(options, "Zoom", StiLocalization.Get("Export", "Zoom"), 142,
                new[,] { { "25%", "0.25" }, { "50%", "0.5" }, { "75%", "0.75" }, { "100%", "1" }, { "125%", "1.25" }, { "150%", "1.5" }, { "200%", "2" } }, 3, true));

            container.AddCell(new StiExportDropDownList(options, "ImageFormat", StiLocalization.Get("Export", "ImageFormat"), 142,
                new[,] { { "Jpeg", "Jpeg" }, { "Gif", "Gif" }, { "Bmp", "Bmp" }, { "Png", "Png" } }, 0, true));

            container.AddCell(new StiExportDropDownList(options, "ExportMode", StiLocalization.Get("Export", "ExportMode"), 142, new[,] {
                { "Table", "Table" },  { "Span", "Span" }, { "Div", "Div" } }, 0, true));

            container.AddCell(new StiExportCheckBox(options, "AddPageBreaks", StiLocalization.Get("Export", "AddPageBreaks"), false, true));

            // Position 4 in this list of nine is {"100", "100"}.
            container.AddCell(new StiExportDropDownList(options, "ImageResolution", StiLocalization.Get("Export", "ImageResolution"), 142,
                new[,] { { "10", "10" }, { "25", "25" }, { "50", "50" }, { "75", "75" }, { "100", "100" }, { "200", "200" }, { "300", "300" }, { "400", "400" }, { "500", "500" } }, 4, true));

            container.AddCell(new StiExportDropDownList(options, "ImageCompressionMethod", StiLocalization.Get("Export", "ImageCompressionMethod"), 142, new[,] {
                { "Jpeg", "Jpeg" }, { "Flate", "Flate" } }, 0, true));

            // ":" is appended to the localized label here, unlike the other drop-downs. Position 7
            // of the ten entries is {"80", "80"}.
            container.AddCell(new StiExportDropDownList(options, "ImageQuality", StiLocalization.Get("Export", "ImageQuality") + ":", 142,
                new[,] { { "10", "10" }, { "20", "20" }, { "30", "30" }, { "40", "40" }, { "50", "50" }, { "60", "60" }, { "70", "70" }, { "80", "80" }, { "90", "90" }, { "100", "100" } }, 7, true));

            container.AddCell(new StiExportCheckBox(options, "ContinuousPages", StiLocalization.Get("Export", "ContinuousPages"), true, true));

            container.AddCell(new StiExportCheckBox(options, "StandardPDFFonts", StiLocalization.Get("Export", "StandardPDFFonts"), false, true));

            container.AddCell(new StiExportCheckBox(options, "EmbeddedFonts", StiLocalization.Get("Export", "EmbeddedFonts"), false, true));

            container.AddCell(new StiExportCheckBox(options, "UseUnicode", StiLocalization.Get("Export", "UseUnicode"), false, true));

            container.AddCell(new StiExportCheckBox(options, "Compressed", StiLocalization.Get("Export", "Compressed"), true, true));

            container.AddCell(new StiExportCheckBox(options, "ExportRtfTextAsImage", StiLocalization.Get("Export", "ExportRtfTextAsImage"), false, true));

            container.AddCell(new StiExportCheckBox(options, "PdfACompliance", StiLocalization.Get("Export", "PdfACompliance"), false, true));

            container.AddCell(new StiExportCheckBox(options, "KillSpaceLines", StiLocalization.Get("Export", "TxtKillSpaceLines"), true, true));

            container.AddCell(new StiExportCheckBox(options, "PutFeedPageCode", StiLocalization.Get("Export", "TxtPutFeedPageCode"), true, true));

            container.AddCell(new StiExportCheckBox(options, "DrawBorder", StiLocalization.Get("Export", "TxtDrawBorder"), true, true));

            container.AddCell(new StiExportCheckBox(options, "CutLongLines", StiLocalization.Get("Export", "TxtCutLongLines"), true, true));

            // The border-type and X/Y zoom boxes sit side by side in one nested table between the
            // text-export checkboxes and the encoding list.
            container.AddCell(BorderAndZoomTable());

            // The second string of each pair is an encoding name such as "windows-1251" or
            // "utf-8". Position 9 is {"Unicode (UTF-8)", "utf-8"}. The same control ID is listed
            // for both SaveText and SaveCsv.
            container.AddCell(new StiExportDropDownList(options, "EncodingTextOrCsvFile", StiLocalization.Get("Export", "Encoding"), 170, new[,]
            {
                { "Cyrillic (Windows)", "windows-1251" }, {"Western European (Windows)", "windows-1252" },  {"Central European (ISO)", "iso-8859-2" },
                { "Western European (ISO)", "iso-8859-1" },  {"Western European (DOS)", "ibm850" }, {"US-ASCII", "us-ascii" },
                { "Unicode (Big-Endian)", "unicodeFFFE" }, { "Unicode", "utf-16" },  {"Unicode (UTF-7)", "utf-7" }, {"Unicode (UTF-8)", "utf-8" }
            }, 9, true));

            container.AddCell(new StiExportCheckBox(options, "CutEdges", StiLocalization.Get("Export", "ImageCutEdges"), false, true));

            container.AddCell(new StiExportCheckBox(options, "MultipleFiles", StiLocalization.Get("Export", "MultipleFiles"), false, false));

            // AddCell returns the new cell, so the 6px padding goes on the cell around the nested
            // group box rather than on the box itself.
            container.AddCell(ImageTypeGroupBox()).Style.Add("padding", "6px");

            container.AddCell(new StiExportCheckBox(options, "ExportDataOnly", StiLocalization.Get("Export", "ExportDataOnly"), false, true));

            container.AddCell(new StiExportCheckBox(options, "UseDefaultSystemEncoding", StiLocalization.Get("Export", "UseDefaultSystemEncoding"), true, true));

            // Label and value are the same code page number. Position 0 is "437". SaveDif and
            // SaveSylk both list this control.
            container.AddCell(new StiExportDropDownList(options, "EncodingDifFile", StiLocalization.Get("Export", "Encoding"), 142, new[,]
            {
                { "437", "437" }, {"850", "850" }, {"852", "852" }, {"857", "857" }, {"860", "860" }, {"861", "861" },
                { "862", "862" }, { "863", "863" }, {"865", "865" }, {"866", "866" }, {"869", "869" }
            }, 0, false));

            // Padded like the image-type box above; only the SaveRtf list names this box and its
            // Table/Frame buttons.
            container.AddCell(ExportModeGroupBox()).Style.Add("padding", "6px");

            container.AddCell(new StiExportCheckBox(options, "UsePageHeadersFooters", StiLocalization.Get("Export", "UsePageHeadersAndFooters"), false, true));

            container.AddCell(new StiExportCheckBox(options, "RemoveEmptySpace", StiLocalization.Get("Export", "RemoveEmptySpaceAtBottom"), true, true));

            container.AddCell(new StiExportTextBox(options, "Separator", StiLocalization.Get("Export", "Separator"), 140, ";", true));

            container.AddCell(new StiExportCheckBox(options, "SkipColumnHeaders", StiLocalization.Get("Export", "SkipColumnHeaders"), false, true));

            container.AddCell(new StiExportCheckBox(options, "ExportObjectFormatting", StiLocalization.Get("Export", "ExportObjectFormatting"), true, false));

            container.AddCell(new StiExportCheckBox(options, "UseOnePageHeaderFooter", StiLocalization.Get("Export", "UseOnePageHeaderAndFooter"), false, true));

            container.AddCell(new StiExportCheckBox(options, "ExportEachPageToSheet", StiLocalization.Get("Export", "ExportEachPageToSheet"), false, true));

            container.AddCell(new StiExportCheckBox(options, "ExportPageBreaks", StiLocalization.Get("Export", "ExportPageBreaks"), false, true));

            // Wider (200) than the other drop-downs to fit labels like "895 Kamenicky(Czech)
            // MS-DOS". Position 0 is {"Default", "Default"}, and the other values are names rather
            // than numbers.
            container.AddCell(new StiExportDropDownList(options, "EncodingDbfFile", StiLocalization.Get("Export", "Encoding"), 200, new[,]
            {
                { "Default", "Default" }, {"437 U.S. MS-DOS", "USDOS" }, {"620 Mazovia(Polish) MS-DOS", "MazoviaDOS" }, {"737 Greek MS-DOS(437G)", "GreekDOS" },
                { "850 International MS-DOS", "InternationalDOS" }, {"852 Eastern European MS-DOS", "EasternEuropeanDOS" }, {"857 Turkish MS-DOS", "TurkishDOS" },
                { "861 Icelandic MS-DOS", "IcelandicDOS" }, {"865 Nordic MS-DOS", "NordicDOS" }, {"866 Russian MS-DOS", "RussianDOS" },
                { "895 Kamenicky(Czech) MS-DOS", "KamenickyDOS" }, { "1250 Eastern European Windows", "EasternEuropeanWindows" }
            }, 0, true));

            // The PDF security and signature buttons are the last content in the settings box;
            // SavePdf lists them under their group name ExportPdfButtons.
            container.AddCell(ExportPdfButtonsTable());	

            // Empty 4px cell that only adds space at the bottom of the settings box.
            container.AddCell().Style.Add("height", "4px");

            return container;
        }
        
        /// <summary>
        /// Plain Table with one row of two 50% cells. The inner paddings are 3px each (cell1 right,
        /// cell2 left), so the gap between the two boxes is 3 + 3 = 6px, matching the 6px outer
        /// edges.
        /// </summary>
        private Table BorderAndZoomTable()
        {
            var container = new Table();
            container.Style.Add("width", "100%");

            var row = new TableRow();
            container.Rows.Add(row);

            var cell1 = new TableCell();
            cell1.Style.Add("width", "50%");

            var cell2 = new TableCell();
            cell2.Style.Add("width", "50%");

            row.Cells.Add(cell1);
            row.Cells.Add(cell2);

            cell1.Style.Add("padding", "6px 3px 6px 6px");
            cell1.Controls.Add(BorderTypeGroupBox());

            cell2.Style.Add("padding", "6px 6px 6px 3px");
            cell2.Controls.Add(ZoomGroupBox());

            return container;
        }
        /// <summary>
        /// ID is the viewer ID plus "ExportPdfButtons", and the groupBoxName attribute carries the
        /// bare name that appears in the SavePdf list.
        /// </summary>
        private Table ExportPdfButtonsTable()
        {
            var container = new Table();
            container.ID = options.ViewerID + "ExportPdfButtons";
            container.Attributes.Add("groupBoxName", "ExportPdfButtons");
            container.Style.Add("width", "100%");

            var row1 = new TableRow();
            container.Rows.Add(row1);

            var cell1 = new TableCell();
            row1.Cells.Add(cell1);

            // The two buttons sit in separate rows, with 3px inner padding on each side of the
            // split, so they are 6px apart, the same as their outer padding.
            cell1.Controls.Add(new StiButton(options, "DocumentSecurityButton", "", StiLocalization.Get("Export", "DocumentSecurity"), "", ""));
            cell1.Style.Add("padding", "6px 6px 3px 6px");

            var row2 = new TableRow();
            container.Rows.Add(row2);

            var cell2 = new TableCell();
            row2.Cells.Add(cell2);

            cell2.Controls.Add(new StiButton(options, "DigitalSignatureButton", "", StiLocalization.Get("Export", "DigitalSignature"), "", ""));
            cell2.Style.Add("padding", "3px 6px 6px 6px");

            // The script text is the options' jsObject prefix followed by AddControl('<table ID>',
            // 'ExportGroupBox'). It is placed in the last cell, after the second button.
            var script = new StiJavascript();
            script.Text = options.jsObject + "AddControl('" + container.ID + "', 'ExportGroupBox')";
            
            cell2.Controls.Add(script);

            return container;
        }

        /// <summary>
        /// Fixed 105px height, the same as ZoomGroupBox, so the two boxes placed side by side in
        /// BorderAndZoomTable have equal height.
        /// </summary>
        private Table BorderTypeGroupBox()
        {
            var container = new StiExportGroupBox(options, "BorderTypeGroupBox", StiLocalization.Get("Export", "TxtBorderType"));
            container.Height = Unit.Pixel(105);

            // All three radio buttons use the box name as their group name; only Simple gets true
            // as its first flag. Their IDs appear only in the SaveText list.
            container.AddCell(new StiExportRadioButton(options, "Simple", "BorderTypeGroupBox", StiLocalization.Get("Export", "TxtBorderTypeSimple"), true, true));
            container.AddCell(new StiExportRadioButton(options, "UnicodeSingle", "BorderTypeGroupBox", StiLocalization.Get("Export", "TxtBorderTypeSingle"), false, true));

            var cell = container.AddCell(new StiExportRadioButton(options, "UnicodeDouble", "BorderTypeGroupBox", StiLocalization.Get("Export", "TxtBorderTypeDouble"), false, true));
            cell.Style.Add("padding", "0 0 4px 0");

            return container;
        }

        private Table ZoomGroupBox()
        {
            // Same fixed 105px height as BorderTypeGroupBox.
            var container = new StiExportGroupBox(options, "ZoomGroupBox", StiLocalization.Get("Export", "Zoom"));
            container.Height = Unit.Pixel(105);

            // X and Y zoom are set separately for text export; both default to index 3, 100%
            // (value "1"). This list stops at 300% and has no 125%, unlike Zoom above.
            var cell1 = container.AddCell(new StiExportDropDownList(options, "ZoomX", "X:", 70,
                new[,] { { "25%", "0.25" }, { "50%", "0.5" }, { "75%", "0.75" }, { "100%", "1" }, { "150%", "1.5" }, { "200%", "2" }, { "300%", "3" } }, 3, true));

            // AddCell returns the cell holding the drop-down, and the 3px padding applies to that
            // cell.
            cell1.Style.Add("padding", "3px");

            var cell2 = container.AddCell(new StiExportDropDownList(options, "ZoomY", "Y:", 70,
                new[,] { { "25%", "0.25" }, { "50%", "0.5" }, { "75%", "0.75" }, { "100%", "1" }, { "150%", "1.5" }, { "200%", "2" }, { "300%", "3" } }, 3, true));

            cell2.Style.Add("padding", "3px");

            // Empty filler cell at height 100% that takes up the rest of the fixed 105px box below
            // the two drop-downs.
            container.AddCell().Style.Add("height", "100%");

            return container;
        }

        /// <summary>
        /// Color, Grayscale and Monochrome are listed for the six raster image formats (Bmp, Gif,
        /// Jpeg, Pcx, Png, Tiff), not for Emf, Svg or Svgz.
        /// </summary>
        private Table ImageTypeGroupBox()
        {
            var container = new StiExportGroupBox(options, "ImageTypeGroupBox", StiLocalization.Get("Export", "ImageType"));

            container.AddCell(new StiExportRadioButton(options, "Color", "ImageTypeGroupBox", StiLocalization.Get("PropertyMain", "Color"), true, true));
            container.AddCell(new StiExportRadioButton(options, "Grayscale", "ImageTypeGroupBox", StiLocalization.Get("Export", "ImageGrayscale"), false, true));

            // Last radio button gets extra bottom padding on its cell, the same pattern used in
            // the other group boxes.
            var cell = container.AddCell(new StiExportRadioButton(options, "Monochrome", "ImageTypeGroupBox", StiLocalization.Get("Export", "ImageMonochrome"), false, false));
            cell.Style.Add("padding", "0 0 4px 0");

            return container;
        }

        /// <summary>
        /// Two radio buttons with IDs Table and Frame. These are control IDs and are separate from
        /// the "Table" value in the ExportMode drop-down.
        /// </summary>
        private Table ExportModeGroupBox()
        {
            var container = new StiExportGroupBox(options, "ExportModeGroupBox", StiLocalization.Get("Export", "ExportMode"));

            container.AddCell(new StiExportRadioButton(options, "Table", "ExportModeGroupBox", StiLocalization.Get("Export", "ExportModeTable"), true, true));

            var cell = container.AddCell(new StiExportRadioButton(options, "Frame", "ExportModeGroupBox", StiLocalization.Get("Export", "ExportModeFrame"), false, true));
            cell.Style.Add("padding", "0 0 4px 0");

            return container;
        }

        /// <summary>
        /// Each attribute key is "Save" plus a format name, and each value is a comma-separated
        /// list of control names with no spaces. The names must match the IDs given to the controls
        /// above (including the group boxes and OpenAfterExport); renaming a control without
        /// editing these strings leaves it out of those formats' lists.
        /// </summary>
        private void AddContolsCollections()
        {
            // The only list that leaves out the page-range and settings controls; it names just
            // the save-report box, its three radio buttons and the password box.
            Attributes.Add("SaveDocument", "SaveReportGroupBox,SaveReportMdc,SaveReportMdz,SaveReportMdx,PasswordSaveReport");
            // Longest list. Besides the settings checkboxes, it names the ExportPdfButtons table
            // by its groupBoxName and includes OpenAfterExport, which appears only here and in the
            // Xps, Html and Html5 lists.
            Attributes.Add("SavePdf", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageResolution,ImageCompressionMethod,ImageQuality,StandardPDFFonts,EmbeddedFonts,UseUnicode,Compressed,ExportRtfTextAsImage,PdfACompliance,OpenAfterExport,UserPassword,OwnerPassword,AllowPrintDocument,AllowModifyContents,AllowCopyTextAndGraphics,AllowAddOrModifyTextAnnotations,EncryptionKeyLength,UseDigitalSignature,GetCertificateFromCryptoUI,SubjectNameString,ExportPdfButtons,DocumentSecurityGroupBox,DigitalSignatureGroupBox");
            Attributes.Add("SaveXps", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageResolution,ImageQuality,OpenAfterExport");
            Attributes.Add("SavePpt2007", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageResolution,ImageQuality");
            // Html and Mht share Zoom, ImageFormat, ExportMode and AddPageBreaks; Html also adds
            // OpenAfterExport.
            Attributes.Add("SaveHtml", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,Zoom,ImageFormat,ExportMode,AddPageBreaks,OpenAfterExport");
            Attributes.Add("SaveHtml5", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageFormat,ImageResolution,ImageQuality,ContinuousPages,OpenAfterExport");
            Attributes.Add("SaveMht", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,Zoom,ImageFormat,ExportMode,AddPageBreaks");
            // Text export is the only list with the border-type and X/Y zoom boxes and their radio
            // buttons and drop-downs.
            Attributes.Add("SaveText", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,KillSpaceLines,PutFeedPageCode,DrawBorder,CutLongLines,BorderTypeGroupBox,Simple,UnicodeSingle,UnicodeDouble,ZoomGroupBox,ZoomX,ZoomY,EncodingTextOrCsvFile");
            Attributes.Add("SaveRtf", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageResolution,ImageQuality,ExportModeGroupBox,Table,Frame,UsePageHeadersFooters,RemoveEmptySpace");
            Attributes.Add("SaveWord2007", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageResolution,ImageQuality,UsePageHeadersFooters,RemoveEmptySpace");
            Attributes.Add("SaveOdt", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageResolution,ImageQuality,RemoveEmptySpace");
            // Excel and Excel2007 have identical lists.
            Attributes.Add("SaveExcel", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageResolution,ImageQuality,ExportDataOnly,ExportObjectFormatting,UseOnePageHeaderFooter,ExportEachPageToSheet,ExportPageBreaks");
            // Like Xml, Emf, Svg and Svgz, this list holds only the page-range controls and leaves
            // out SettingsGroupBox.
            Attributes.Add("SaveExcelXml", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox");
            Attributes.Add("SaveExcel2007", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageResolution,ImageQuality,ExportDataOnly,ExportObjectFormatting,UseOnePageHeaderFooter,ExportEachPageToSheet,ExportPageBreaks");
            Attributes.Add("SaveOds", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ImageResolution,ImageQuality,RemoveEmptySpace");
            // The six raster image lists from here down to Tiff are identical.
            Attributes.Add("SaveImageBmp", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,Zoom,CutEdges,MultipleFiles,ImageTypeGroupBox,Color,Grayscale,Monochrome");
            Attributes.Add("SaveImageGif", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,Zoom,CutEdges,MultipleFiles,ImageTypeGroupBox,Color,Grayscale,Monochrome");
            Attributes.Add("SaveImageJpeg", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,Zoom,CutEdges,MultipleFiles,ImageTypeGroupBox,Color,Grayscale,Monochrome");
            Attributes.Add("SaveImagePcx", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,Zoom,CutEdges,MultipleFiles,ImageTypeGroupBox,Color,Grayscale,Monochrome");
            Attributes.Add("SaveImagePng", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,Zoom,CutEdges,MultipleFiles,ImageTypeGroupBox,Color,Grayscale,Monochrome");
            Attributes.Add("SaveImageTiff", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,Zoom,CutEdges,MultipleFiles,ImageTypeGroupBox,Color,Grayscale,Monochrome");
            // Emf, Svg and Svgz carry only the page-range controls.
            Attributes.Add("SaveImageEmf", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox");
            Attributes.Add("SaveImageSvg", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox");
            Attributes.Add("SaveImageSvgz", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox");
            Attributes.Add("SaveCsv", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,EncodingTextOrCsvFile,Separator,SkipColumnHeaders");
            Attributes.Add("SaveDbf", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,EncodingDbfFile");
            Attributes.Add("SaveXml", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox");
            // Dif and Sylk have identical lists, both built on ExportDataOnly,
            // UseDefaultSystemEncoding and EncodingDifFile.
            Attributes.Add("SaveDif", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ExportDataOnly,UseDefaultSystemEncoding,EncodingDifFile");
            Attributes.Add("SaveSylk", "PagesRangeGroupBox,PagesRangeAll,PagesRangeCurrentPage,PagesRangePages,PagesRangePagesTextBox,SettingsGroupBox,ExportDataOnly,UseDefaultSystemEncoding,EncodingDifFile");
        }

        /// <summary>
        /// base(options) runs first, so the inherited options and InnerContainer used below and in
        /// the helpers exist before the groups are built.
        /// </summary>
        public StiExportForm(StiMvcMobileViewerOptions options) : base(options)
        {	        
            // Adds the groups in display order: page range, save report, then settings.
            InnerContainer.Controls.Add(PageRangeGroupBox());		
            InnerContainer.Controls.Add(SaveReportGroupBox());		
            InnerContainer.Controls.Add(SettingsGroupBox());

            // OpenAfterExport sits outside every group box, directly in InnerContainer, and uses
            // the constructor's options parameter.
            InnerContainer.Controls.Add(new StiExportCheckBox(options, "OpenAfterExport", StiLocalization.Get("Export", "OpenAfterExport"), false, true));
                                
            // Runs last and only writes attributes on the form; it does not touch the controls
            // built above.
            AddContolsCollections();
        }
    }
}
