/*
 * Holds two small pieces: string constants that name viewer actions (print, save formats, zoom
 * steps, view modes) and a helper that turns a Color into an HTML hex color string.
 */
using System.Drawing; 

namespace Stimulsoft.Report.Mobile
{
    /// <summary>
    /// Each constant's value is the same text as its name, so a value can be matched against the
    /// action names directly as plain strings.
    /// </summary>
    public class Actions
    {
        #region Consts
        public const string PrintPdf = "PrintPdf";
        public const string PrintWithPreview = "PrintWithPreview";
        public const string PrintWithoutPreview = "PrintWithoutPreview";
        public const string SaveDocument = "SaveDocument";
        public const string SavePdf = "SavePdf";
        public const string SaveXps = "SaveXps";
        public const string SavePowerPoint = "SavePowerPoint";
        public const string SaveHtml = "SaveHtml";
        public const string SaveMht = "SaveMht";
        public const string SaveText = "SaveText";
        public const string SaveRtf = "SaveRtf";
        public const string SaveWord2007 = "SaveWord2007";
        public const string SaveOdt = "SaveOdt";
        public const string SaveExcel = "SaveExcel";
        public const string SaveExcelXml = "SaveExcelXml";
        public const string SaveExcel2007 = "SaveExcel2007";
        public const string SaveOds = "SaveOds";
        public const string SaveCsv = "SaveCsv";
        public const string SaveDbf = "SaveDbf";
        public const string SaveXml = "SaveXml";
        public const string SaveDif = "SaveDif";
        public const string SaveSylk = "SaveSylk";
        public const string SaveBmp = "SaveBmp";
        public const string SaveGif = "SaveGif";
        public const string SaveJpeg = "SaveJpeg";
        public const string SavePcx = "SavePcx";
        public const string SavePng = "SavePng";
        public const string SaveTiff = "SaveTiff";
        public const string SaveMetafile = "SaveMetafile";
        public const string SaveSvg = "SaveSvg";
        public const string SaveSvgz = "SaveSvgz";
        /// <summary>
        /// These values start with "Zoom" but are not "Zoom" itself, which is the case StiButton
        /// styles as a zoom menu item when such a value is used as a button name.
        /// </summary>
        public const string Zoom25 = "Zoom25";
        public const string Zoom50 = "Zoom50";
        public const string Zoom75 = "Zoom75";
        public const string Zoom100 = "Zoom100";
        public const string Zoom150 = "Zoom150";
        public const string Zoom200 = "Zoom200";
        public const string ViewModeOnePage = "ViewModeOnePage";
        public const string ViewModeWholeReport = "ViewModeWholeReport";
        #endregion
    }

    public class StiMobileHelper
    {
        internal static string GetHtmlColor(Color color)
        {
            // The "x2" format writes each channel as two lowercase hex digits, zero-padded, and
            // alpha is dropped. For example, R=255, G=10, B=200 gives "#ff0ac8".
            return "#" + color.R.ToString("x2") + color.G.ToString("x2") + color.B.ToString("x2");
        }
    }
}
