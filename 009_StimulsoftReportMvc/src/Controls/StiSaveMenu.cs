/*
 * Builds a viewer menu's export entries from the options' ShowExportTo flags. Formats are grouped
 * as document; PDF, XPS and PowerPoint; HTML; text and word processing; spreadsheet; data; and
 * image. A separator goes before each enabled group except the first. The HTML, Excel, data and
 * image groups each collapse to one entry, named after the first enabled format in a fixed
 * priority. Item names are the menu name without "Menu" plus the format, so StiSendEmailMenu
 * reuses the same list under a different prefix and without the document entry.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;

namespace Stimulsoft.Report.Mvc.Controls
{
    internal class StiSaveMenu : StiMenu
    {
        public override string MenuName
        {
            get
            {
                return "SaveMenu";
            }
        }

        /// <summary>
        /// Builds a fresh list on every read. The base StiMenu reads it during construction, so it
        /// may use only options.
        /// </summary>
        public override ArrayList Items
        {
            get
            {
                ArrayList items = new ArrayList();

                // Stays true until an entry or group has been added, so no separator can come
                // first in the list.
                bool firstItem = true;

                // "SaveMenu" gives the prefix "Save" and "SendEmailMenu" gives "SendEmail", so PDF
                // becomes "SavePdf" or "SendEmailPdf". This keeps the item IDs of the two menus
                // distinct, since StiMenuItem builds each ID from the viewer ID plus the item
                // name.
                string menuShortName = this.MenuName.Replace("Menu", string.Empty);
                // The document file entry appears only in the save menu, never in the e-mail
                // subclass.
                if (options.ShowExportToDocument && this.MenuName == "SaveMenu")
                {
                    items.Add(new StiMenuItem(options, "SaveDocument", this.MenuName, "MenuSaveDocument.gif",
                        Base.Localization.StiLocalization.Get("FormViewer", "DocumentFile"), false));
                    firstItem = false;
                }
                // One separator serves the whole group and comes before its first entry, only if
                // something precedes it.
                if (options.ShowExportToPdf || options.ShowExportToXps || options.ShowExportToPowerPoint)
                {
                    if (!firstItem) items.Add(new StiMenuSeparator());
                    firstItem = false;
                }
                if (options.ShowExportToPdf)
                {
                    items.Add(new StiMenuItem(options, menuShortName + "Pdf", this.MenuName, "MenuSavePdf.gif",
                        Base.Localization.StiLocalization.Get("Export", "ExportTypePdfFile"), false));
                }
                if (options.ShowExportToXps)
                {
                    items.Add(new StiMenuItem(options, menuShortName + "Xps", this.MenuName, "MenuSaveXps.gif",
                        Base.Localization.StiLocalization.Get("Export", "ExportTypeXpsFile"), false));
                }
                if (options.ShowExportToPowerPoint)
                {
                    items.Add(new StiMenuItem(options, menuShortName + "Ppt2007", this.MenuName, "MenuSavePowerPoint.gif",
                        Base.Localization.StiLocalization.Get("Export", "ExportTypePpt2007File"), false));
                }
                if (options.ShowExportToHtml || options.ShowExportToHtml5 || options.ShowExportToMht)
                {
                    if (!firstItem) items.Add(new StiMenuSeparator());
                    firstItem = false;
                    string name = string.Empty;
                    // Html wins over Html5, which wins over Mht. With Html5 and Mht both on, the
                    // single entry is named "SaveHtml5" in the save menu.
                    if (options.ShowExportToHtml) name = "Html";
                    else if (options.ShowExportToHtml5) name = "Html5";
                    else if (options.ShowExportToMht) name = "Mht";
                    items.Add(new StiMenuItem(options, menuShortName + name, this.MenuName, "MenuSaveHtml.gif",
                        Base.Localization.StiLocalization.Get("Export", "ExportTypeHtmlFile"), false));
                }
                // One separator covers the text, RTF, Word 2007 and ODT entries, and each of these
                // gets its own item.
                if (options.ShowExportToText || options.ShowExportToRtf || options.ShowExportToWord2007 || options.ShowExportToOpenDocumentWriter)
                {
                    if (!firstItem) items.Add(new StiMenuSeparator());
                    firstItem = false;
                }
                if (options.ShowExportToText)
                {
                    items.Add(new StiMenuItem(options, menuShortName + "Text", this.MenuName, "MenuSaveText.gif",
                        Base.Localization.StiLocalization.Get("Export", "ExportTypeTxtFile"), false));
                }
                if (options.ShowExportToRtf)
                {
                    items.Add(new StiMenuItem(options, menuShortName + "Rtf", this.MenuName, "MenuSaveRtf.gif",
                        Base.Localization.StiLocalization.Get("Export", "ExportTypeRtfFile"), false));
                }
                if (options.ShowExportToWord2007)
                {
                    items.Add(new StiMenuItem(options, menuShortName + "Word2007", this.MenuName, "MenuSaveWord2007.gif",
                        Base.Localization.StiLocalization.Get("Export", "ExportTypeWord2007File"), false));
                }
                if (options.ShowExportToOpenDocumentWriter)
                {
                    items.Add(new StiMenuItem(options, menuShortName + "Odt", this.MenuName, "MenuSaveOdt.gif",
                        Base.Localization.StiLocalization.Get("Export", "ExportTypeWriterFile"), false));
                }
                // This separator covers both the combined Excel entry and the separate ODS entry
                // below it.
                if (options.ShowExportToExcel || options.ShowExportToExcelXml || options.ShowExportToExcel2007 || options.ShowExportToOpenDocumentCalc)
                {
                    if (!firstItem) items.Add(new StiMenuSeparator());
                    firstItem = false;
                }
                if (options.ShowExportToExcel || options.ShowExportToExcelXml || options.ShowExportToExcel2007)
                {
                    string name = string.Empty;
                    // Excel2007 takes priority over Excel, then ExcelXml; all three share one
                    // caption and icon.
                    if (options.ShowExportToExcel2007) name = "Excel2007";
                    else if (options.ShowExportToExcel) name = "Excel";
                    else if (options.ShowExportToExcelXml) name = "ExcelXml";
                    items.Add(new StiMenuItem(options, menuShortName + name, this.MenuName, "MenuSaveExcel.gif",
                        Base.Localization.StiLocalization.Get("Export", "ExportTypeExcelFile"), false));
                }
                if (options.ShowExportToOpenDocumentCalc)
                {
                    items.Add(new StiMenuItem(options, menuShortName + "Ods", this.MenuName, "MenuSaveOds.gif",
                        Base.Localization.StiLocalization.Get("Export", "ExportTypeCalcFile"), false));
                }
                if (options.ShowExportToCsv || options.ShowExportToDbf || options.ShowExportToXml || options.ShowExportToDif || options.ShowExportToSylk)
                {
                    if (!firstItem) items.Add(new StiMenuSeparator());
                    firstItem = false;
                    string name = string.Empty;
                    // The first enabled format in the order Csv, Dbf, Xml, Dif, Sylk names the
                    // single data entry. For example, only Xml and Sylk on gives "SaveXml".
                    if (options.ShowExportToCsv) name = "Csv";
                    else if (options.ShowExportToDbf) name = "Dbf";
                    else if (options.ShowExportToXml) name = "Xml";
                    else if (options.ShowExportToDif) name = "Dif";
                    else if (options.ShowExportToSylk) name = "Sylk";
                    items.Add(new StiMenuItem(options, menuShortName + name, this.MenuName, "MenuSaveCsv.gif",
                        Base.Localization.StiLocalization.Get("Export", "ExportTypeDataFile"), false));
                }
                if (options.ShowExportToImageBmp || options.ShowExportToImageGif || options.ShowExportToImageJpeg || options.ShowExportToImagePcx ||
                    options.ShowExportToImagePng || options.ShowExportToImageTiff || options.ShowExportToImageMetafile || options.ShowExportToImageSvg || options.ShowExportToImageSvgz)
                {
                    if (!firstItem) items.Add(new StiMenuSeparator());
                    firstItem = false;
                    string name = string.Empty;
                    // Priority runs Bmp, Gif, Jpeg, Pcx, Png, Tiff, Svg, Emf, Svgz. With only Png
                    // and Svgz enabled the name is "SaveImagePng", and the icon is MenuSaveBmp.gif
                    // whatever the format.
                    if (options.ShowExportToImageBmp) name = "Bmp";
                    else if (options.ShowExportToImageGif) name = "Gif";
                    else if (options.ShowExportToImageJpeg) name = "Jpeg";
                    else if (options.ShowExportToImagePcx) name = "Pcx";
                    else if (options.ShowExportToImagePng) name = "Png";
                    else if (options.ShowExportToImageTiff) name = "Tiff";
                    else if (options.ShowExportToImageSvg) name = "Svg";
                    else if (options.ShowExportToImageMetafile) name = "Emf";
                    else if (options.ShowExportToImageSvgz) name = "Svgz";
                    items.Add(new StiMenuItem(options, menuShortName + "Image" + name, this.MenuName, "MenuSaveBmp.gif",
                        Base.Localization.StiLocalization.Get("Export", "ExportTypeImageFile"), false));
                }

                // With no export flags set the list is empty, and StiMenu then renders a table
                // with no rows.
                return items;
            }
        }

        public StiSaveMenu(StiMvcViewerOptions options)
            : base(options)
        {
        }
    }

    /// <summary>
    /// Inherits the whole Items list. Only the menu name changes, which changes every item prefix
    /// and drops the document entry.
    /// </summary>
    internal class StiSendEmailMenu : StiSaveMenu
    {
        public override string MenuName
        {
            get
            {
                return "SendEmailMenu";
            }
        }

        public StiSendEmailMenu(StiMvcViewerOptions options) : base(options)
        {
        }
    }
}
