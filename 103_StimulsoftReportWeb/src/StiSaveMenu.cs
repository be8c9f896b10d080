/*
 * Builds the localized entries of the save drop-down from the viewer's per-format export flags.
 * Top-level entries are grouped as document, PDF/XPS/PowerPoint, HTML/MHT, text, spreadsheet,
 * image and data. A separator goes before a group only when an earlier group has already produced
 * something. Image and data formats each get a single header entry at the top level, and their
 * format entries are appended after all top-level entries. Each value is a localized caption
 * followed by a tag after "##" that marks the entry's level.
 */
using System.Collections;

namespace Stimulsoft.Report.Web
{
	internal sealed class StiSaveMenu : StiDropDownMenu
    {
        public StiSaveMenu(DorlaRelViewer viewer)
            : base(viewer)
        {
            this.ID = "Save";
            this.Caption = viewer.GetLocalization("A_WebViewer", "SaveReport");
            this.IsImagesUsed = true;            

            // first stays true until some group adds an entry, so a separator never leads the
            // menu. imageSection and dataSection record whether the Images and Data header entries
            // are needed.
            bool first = true;
            bool imageSection = false;
            bool dataSection = false;

            this.Items.Clear();
            if (viewer.ShowExportToDocument)
            {
                // The ##MainItem tag marks top-level entries. The key is the command name, and the
                // value is the caption plus the tag.
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveDocument", viewer.GetLocalization("FormViewer", "DocumentFile") + "##MainItem"));

                first = false;
            }

            // Each group guard tests the same flags as the entries below it, so a separator is
            // added only when this group will add at least one entry and another group came before
            // it. Example: with only PDF and HTML enabled, the PDF group finds first true and adds
            // no separator, then the HTML group adds Separator2, giving SavePdf, Separator2,
            // SaveHtml.
            if (viewer.ShowExportToPdf || viewer.ShowExportToXps || viewer.ShowExportToPowerPoint)
            {
                if (!first)
                {
                    // Separators are numbered by position, Separator1 to Separator7, so no two
                    // separators share a key.
                    this.Items.Add(new System.Collections.DictionaryEntry("Separator1", "SEPARATOR##MainItem"));
                }
                first = false;
            }

            // PDF, XPS and PowerPoint each add their own entry only when their flag is set, and
            // the order of these checks is the order of the entries in Items.
            if (viewer.ShowExportToPdf)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SavePdf", viewer.GetLocalization("Export", "ExportTypePdfFile") + "##MainItem"));
            }

            if (viewer.ShowExportToXps)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveXps", viewer.GetLocalization("Export", "ExportTypeXpsFile") + "##MainItem"));
            }

            if (viewer.ShowExportToPowerPoint)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SavePowerPoint", viewer.GetLocalization("Export", "ExportTypePpt2007File") + "##MainItem"));
            }

            if (viewer.ShowExportToHtml || viewer.ShowExportToMht)
            {
                if (!first)
                {
                    this.Items.Add(new System.Collections.DictionaryEntry("Separator2", "SEPARATOR##MainItem"));
                }
                first = false;
            }

            if (viewer.ShowExportToHtml)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveHtml", viewer.GetLocalization("Export", "ExportTypeHtmlFile") + "##MainItem"));
            }

            if (viewer.ShowExportToMht)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveMht", viewer.GetLocalization("Export", "ExportTypeMhtFile") + "##MainItem"));
            }

            if (viewer.ShowExportToText || viewer.ShowExportToRtf || viewer.ShowExportToWord2007 || viewer.ShowExportToOdt)
            {
                if (!first)
                {
                    this.Items.Add(new System.Collections.DictionaryEntry("Separator3", "SEPARATOR##MainItem"));
                }
                first = false;
            }

            if (viewer.ShowExportToText)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveText", viewer.GetLocalization("Export", "ExportTypeTxtFile") + "##MainItem"));
            }

            if (viewer.ShowExportToRtf)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveRtf", viewer.GetLocalization("Export", "ExportTypeRtfFile") + "##MainItem"));
            }

            if (viewer.ShowExportToWord2007)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveWord2007", viewer.GetLocalization("Export", "ExportTypeWord2007File") + "##MainItem"));
            }

            if (viewer.ShowExportToOdt)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveOdt", viewer.GetLocalization("Export", "ExportTypeWriterFile") + "##MainItem"));
            }

            // Example: with Excel and ODS enabled and any earlier group present, the list gains
            // Separator4, SaveExcel, SaveOds. With no earlier group it gains only the two entries.
            if (viewer.ShowExportToExcel || viewer.ShowExportToExcelXml || viewer.ShowExportToExcel2007 || viewer.ShowExportToOds)
            {
                if (!first)
                {
                    this.Items.Add(new System.Collections.DictionaryEntry("Separator4", "SEPARATOR##MainItem"));
                }
                first = false;
            }

            if (viewer.ShowExportToExcel)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveExcel", viewer.GetLocalization("Export", "ExportTypeExcelFile") + "##MainItem"));
            }

            if (viewer.ShowExportToExcelXml)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveExcelXml", viewer.GetLocalization("Export", "ExportTypeExcelXmlFile") + "##MainItem"));
            }

            if (viewer.ShowExportToExcel2007)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveExcel2007", viewer.GetLocalization("Export", "ExportTypeExcel2007File") + "##MainItem"));
            }

            if (viewer.ShowExportToOds)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveOds", viewer.GetLocalization("Export", "ExportTypeCalcFile") + "##MainItem"));
            }

            // The image group covers nine flags. Any one of them opens the group and makes the
            // Images header entry appear.
            if (viewer.ShowExportToBmp ||
                viewer.ShowExportToGif ||
                viewer.ShowExportToJpeg ||
                viewer.ShowExportToPcx ||
                viewer.ShowExportToPng ||
                viewer.ShowExportToTiff ||
                viewer.ShowExportToMetafile ||
                viewer.ShowExportToSvg ||
                viewer.ShowExportToSvgz)
            {
                if (!first)
                {
                    this.Items.Add(new System.Collections.DictionaryEntry("Separator5", "SEPARATOR##MainItem"));
                }
                first = false;
                imageSection = true;                
            }
            
            if (imageSection)
            {
                // The header's tag holds SubMenuImage as well as MainItem, unlike the plain
                // ##MainItem entries. The ImageItem entries themselves are added only after all
                // top-level entries.
                this.Items.Add(
                    new System.Collections.DictionaryEntry("Images", viewer.GetLocalization("PropertyMain", "Image") + "##SubMenuImage#MainItem"));

            }
            
            // The Data header depends only on the CSV, DBF and XML flags.
            if (viewer.ShowExportToCsv || viewer.ShowExportToDbf || viewer.ShowExportToXml)
            {
                if (!first)
                {
                    this.Items.Add(new System.Collections.DictionaryEntry("Separator6", "SEPARATOR##MainItem"));
                }
                first = false;
                dataSection = true;
            }

            // When the image group was opened, first is already false here, so Separator6 always
            // stands between the Images header and the Data header.
            if (dataSection)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("Data", viewer.GetLocalization("PropertyMain", "Data") + "##SubMenuData#MainItem"));
                
            }

            // From here on, entries are tagged ImageItem or DataItem. The list therefore holds
            // every top-level entry first, then the image formats, then the data formats.
            if (viewer.ShowExportToBmp)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveBmp", viewer.GetLocalization("Export", "ExportTypeBmpFile") + "##ImageItem"));
            }

            if (viewer.ShowExportToGif)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveGif", viewer.GetLocalization("Export", "ExportTypeGifFile") + "##ImageItem"));
            }

            if (viewer.ShowExportToJpeg)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveJpeg", viewer.GetLocalization("Export", "ExportTypeJpegFile") + "##ImageItem"));
            }

            if (viewer.ShowExportToPcx)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SavePcx", viewer.GetLocalization("Export", "ExportTypePcxFile") + "##ImageItem"));
            }

            if (viewer.ShowExportToPng)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SavePng", viewer.GetLocalization("Export", "ExportTypePngFile") + "##ImageItem"));
            }            

            if (viewer.ShowExportToTiff)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveTiff", viewer.GetLocalization("Export", "ExportTypeTiffFile") + "##ImageItem"));
            }
            
            // Separator7 is added among the image entries only when at least one raster or
            // metafile flag and at least one SVG flag are set. It is placed right after the TIFF
            // entry.
            if (viewer.ShowExportToBmp ||
                viewer.ShowExportToGif ||
                viewer.ShowExportToJpeg ||
                viewer.ShowExportToPcx ||
                viewer.ShowExportToPng ||
                viewer.ShowExportToTiff ||
                viewer.ShowExportToMetafile)
            {
                if (viewer.ShowExportToSvg || viewer.ShowExportToSvgz)
                {
                    this.Items.Add(new System.Collections.DictionaryEntry("Separator7", "SEPARATOR##ImageItem"));
                }
            }

            // The Metafile, SVG and SVGZ entries follow any Separator7, in that order.
            if (viewer.ShowExportToMetafile)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveMetafile", viewer.GetLocalization("Export", "ExportTypeMetafile") + "##ImageItem"));
            }

            if (viewer.ShowExportToSvg)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveSvg", viewer.GetLocalization("Export", "ExportTypeSvgFile") + "##ImageItem"));
            }

            if (viewer.ShowExportToSvgz)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveSvgz", viewer.GetLocalization("Export", "ExportTypeSvgzFile") + "##ImageItem"));
            }

            // Each data-format entry carries the ##DataItem tag and is added only when its own
            // flag is set.
            if (viewer.ShowExportToCsv)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveCsv", viewer.GetLocalization("Export", "ExportTypeCsvFile") + "##DataItem"));
            }

            if (viewer.ShowExportToDbf)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveDbf", viewer.GetLocalization("Export", "ExportTypeDbfFile") + "##DataItem"));
            }

            if (viewer.ShowExportToXml)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveXml", viewer.GetLocalization("Export", "ExportTypeXmlFile") + "##DataItem"));
            }

            if (viewer.ShowExportToDif)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveDif", viewer.GetLocalization("Export", "ExportTypeDifFile") + "##DataItem"));
            }

            if (viewer.ShowExportToSylk)
            {
                this.Items.Add(
                    new System.Collections.DictionaryEntry("SaveSylk", viewer.GetLocalization("Export", "ExportTypeSylkFile") + "##DataItem"));
            }            
        }
    }
}
