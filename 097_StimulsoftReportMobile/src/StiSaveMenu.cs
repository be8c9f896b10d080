/*
 * Builds the save drop-down's item list from the viewer's ShowExportTo flags, with one button per
 * enabled format. The buttons fall into eight fixed groups: document, PDF/XPS/PowerPoint,
 * HTML/MHT, text formats, spreadsheets, images, vector formats and data formats. A single flag,
 * sep, puts a StiMenuSeparator before each non-empty group except the first one shown. The base
 * StiMenu renders the list and, for this menu name only, caps its height at 350 pixels.
 */
#region Using
using System.Collections;
using System.Security.Permissions;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report.Mobile
{
    internal class StiSaveMenu : StiMenu
    {
        public override string MenuName
        {
            get
            {
                // StiMenu compares against this exact string when it adds the 350px max-height, so
                // renaming it drops the cap.
                return "SaveMenu";
            }
        }

        /// <summary>
        /// Rebuilt from the current flags on every read, so a flag changed between two reads
        /// changes the result; StiMenu reads it many times while rendering.
        /// </summary>
        public override ArrayList Items
        {
            get
            {
                ArrayList arr = new ArrayList();
                // True while no item has been added yet, and each non-empty group clears it, so
                // only later non-empty groups get a leading separator. Example: with only PDF and
                // HTML enabled the list is PDF, separator, HTML.
                bool sep = true;

                // The document format is a group of its own and, when shown, is always the first
                // item.
                if (viewer.ShowExportToDocument)
                {
                    arr.Add(new StiButton(this.viewer, "SaveDocument", "SaveDocument", StiLocalization.Get("FormViewer", "DocumentFile"), "", this.MenuName));
                    sep = false;
                }

                // Each group first tests whether any of its flags is set, so a group with nothing
                // enabled adds neither a separator nor items and leaves sep unchanged; the list
                // therefore never starts or ends with a separator and never holds two in a row.
                if (viewer.ShowExportToPdf || viewer.ShowExportToXps || viewer.ShowExportToPowerPoint)
                {
                    if (!sep) arr.Add(new StiMenuSeparator());
                    sep = false;
                }

                // The items of a group are added in a fixed order after its separator decision, so
                // adding a format means extending both the group test and this list of calls.
                if (viewer.ShowExportToPdf) arr.Add(new StiButton(this.viewer, "SavePdf", "SavePdf", StiLocalization.Get("Export", "ExportTypePdfFile"), "", this.MenuName));
                if (viewer.ShowExportToXps) arr.Add(new StiButton(this.viewer, "SaveXps", "SaveXps", StiLocalization.Get("Export", "ExportTypeXpsFile"), "", this.MenuName));
                if (viewer.ShowExportToPowerPoint) arr.Add(new StiButton(this.viewer, "SavePowerPoint", "SavePowerPoint", StiLocalization.Get("Export", "ExportTypePpt2007File"), "", this.MenuName));

                // The web formats form the third group.
                if (viewer.ShowExportToHtml || viewer.ShowExportToMht)
                {
                    if (!sep) arr.Add(new StiMenuSeparator());
                    sep = false;
                }

                if (viewer.ShowExportToHtml) arr.Add(new StiButton(this.viewer, "SaveHtml", "SaveHtml", StiLocalization.Get("Export", "ExportTypeHtmlFile"), "", this.MenuName));
                if (viewer.ShowExportToMht) arr.Add(new StiButton(this.viewer, "SaveMht", "SaveMht", StiLocalization.Get("Export", "ExportTypeMhtFile"), "", this.MenuName));

                // Text and word-processor formats: plain text, RTF, Word 2007 and ODT.
                if (viewer.ShowExportToText || viewer.ShowExportToRtf || viewer.ShowExportToWord2007 || viewer.ShowExportToOdt)
                {
                    if (!sep) arr.Add(new StiMenuSeparator());
                    sep = false;
                }

                if (viewer.ShowExportToText) arr.Add(new StiButton(this.viewer, "SaveText", "SaveText", StiLocalization.Get("Export", "ExportTypeTxtFile"), "", this.MenuName));
                if (viewer.ShowExportToRtf) arr.Add(new StiButton(this.viewer, "SaveRtf", "SaveRtf", StiLocalization.Get("Export", "ExportTypeRtfFile"), "", this.MenuName));
                if (viewer.ShowExportToWord2007) arr.Add(new StiButton(this.viewer, "SaveWord2007", "SaveWord2007", StiLocalization.Get("Export", "ExportTypeWord2007File"), "", this.MenuName));
                if (viewer.ShowExportToOdt) arr.Add(new StiButton(this.viewer, "SaveOdt", "SaveOdt", StiLocalization.Get("Export", "ExportTypeWriterFile"), "", this.MenuName));

                // The spreadsheet group covers Excel, Excel XML, Excel 2007 and ODS.
                if (viewer.ShowExportToExcel || viewer.ShowExportToExcelXml || viewer.ShowExportToExcel2007 || viewer.ShowExportToOds)
                {
                    if (!sep) arr.Add(new StiMenuSeparator());
                    sep = false;
                }
                
                if (viewer.ShowExportToExcel) arr.Add(new StiButton(this.viewer, "SaveExcel", "SaveExcel", StiLocalization.Get("Export", "ExportTypeExcelFile"), "", this.MenuName));
                if (viewer.ShowExportToExcelXml) arr.Add(new StiButton(this.viewer, "SaveExcelXml", "SaveExcelXml", StiLocalization.Get("Export", "ExportTypeExcelXmlFile"), "", this.MenuName));
                // Passes "SaveExcel" as its second argument, the same as the Excel item, while its
                // first argument and label are its own.
                if (viewer.ShowExportToExcel2007) arr.Add(new StiButton(this.viewer, "SaveExcel2007", "SaveExcel", StiLocalization.Get("Export", "ExportTypeExcel2007File"), "", this.MenuName)); 
                if (viewer.ShowExportToOds) arr.Add(new StiButton(this.viewer, "SaveOds", "SaveOds", StiLocalization.Get("Export", "ExportTypeCalcFile"), "", this.MenuName)); 

                // All six raster image formats share one group, so enabling any of them adds one
                // separator before the whole group.
                if (viewer.ShowExportToBmp || viewer.ShowExportToGif || viewer.ShowExportToJpeg || viewer.ShowExportToPcx || viewer.ShowExportToPng || viewer.ShowExportToTiff)
                {
                    if (!sep) arr.Add(new StiMenuSeparator());
                    sep = false;
                }

                if (viewer.ShowExportToBmp) arr.Add(new StiButton(this.viewer, "SaveBmp", "SaveBmp", StiLocalization.Get("Export", "ExportTypeBmpFile"), "", this.MenuName));
                if (viewer.ShowExportToGif) arr.Add(new StiButton(this.viewer, "SaveGif", "SaveGif", StiLocalization.Get("Export", "ExportTypeGifFile"), "", this.MenuName)); 
                if (viewer.ShowExportToJpeg) arr.Add(new StiButton(this.viewer, "SaveJpeg", "SaveJpeg", StiLocalization.Get("Export", "ExportTypeJpegFile"), "", this.MenuName)); 
                if (viewer.ShowExportToPcx) arr.Add(new StiButton(this.viewer, "SavePcx", "SavePcx", StiLocalization.Get("Export", "ExportTypePcxFile"), "", this.MenuName)); 
                if (viewer.ShowExportToPng) arr.Add(new StiButton(this.viewer, "SavePng", "SavePng", StiLocalization.Get("Export", "ExportTypePngFile"), "", this.MenuName));
                if (viewer.ShowExportToTiff) arr.Add(new StiButton(this.viewer, "SaveTiff", "SaveTiff", StiLocalization.Get("Export", "ExportTypeTiffFile"), "", this.MenuName)); 

                // The vector group covers metafile, SVG and compressed SVG.
                if (viewer.ShowExportToMetafile || viewer.ShowExportToSvg || viewer.ShowExportToSvgz)
                {
                    if (!sep) arr.Add(new StiMenuSeparator());
                    sep = false;
                }

                if (viewer.ShowExportToMetafile) arr.Add(new StiButton(this.viewer, "SaveMetafile", "SaveMetafile", StiLocalization.Get("Export", "ExportTypeMetafile"), "", this.MenuName));
                if (viewer.ShowExportToSvg) arr.Add(new StiButton(this.viewer, "SaveSvg", "SaveSvg", StiLocalization.Get("Export", "ExportTypeSvgFile"), "", this.MenuName));
                // Passes "SaveSvg" as its second argument, the same as the SVG item.
                if (viewer.ShowExportToSvgz) arr.Add(new StiButton(this.viewer, "SaveSvgz", "SaveSvg", StiLocalization.Get("Export", "ExportTypeSvgzFile"), "", this.MenuName));

                // The data-export formats form the last group, so they always appear at the end of
                // the menu when enabled.
                if (viewer.ShowExportToCsv || viewer.ShowExportToDbf || viewer.ShowExportToXml || viewer.ShowExportToDif || viewer.ShowExportToSylk)
                {
                    if (!sep) arr.Add(new StiMenuSeparator());
                    sep = false;
                }
                
                if (viewer.ShowExportToCsv) arr.Add(new StiButton(this.viewer, "SaveCsv", "SaveCsv", StiLocalization.Get("Export", "ExportTypeCsvFile"), "", this.MenuName)); 
                if (viewer.ShowExportToDbf) arr.Add(new StiButton(this.viewer, "SaveDbf", "SaveDbf", StiLocalization.Get("Export", "ExportTypeDbfFile"), "", this.MenuName));
                if (viewer.ShowExportToXml) arr.Add(new StiButton(this.viewer, "SaveXml", "SaveXml", StiLocalization.Get("Export", "ExportTypeXmlFile"), "", this.MenuName));
                if (viewer.ShowExportToDif) arr.Add(new StiButton(this.viewer, "SaveDif", "SaveDif", StiLocalization.Get("Export", "ExportTypeDifFile"), "", this.MenuName));
                if (viewer.ShowExportToSylk) arr.Add(new StiButton(this.viewer, "SaveSylk", "SaveSylk", StiLocalization.Get("Export", "ExportTypeSylkFile"), "", this.MenuName));

                // With every flag off the list is empty and StiMenu renders a menu with no item
                // rows.
                return arr;
            }
        }

        /// <summary>
        /// Only forwards the viewer to StiMenu, which stores it for the Items getter above.
        /// </summary>
        public StiSaveMenu(StiMobileViewer viewer)
            : base(viewer)
        {
        }
    }
}
