using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Data;

namespace Stimulsoft.Report.Export
{
    public static class StiImageHelper
    {
        /// <summary>
        /// Returns the manifest name of an embedded PNG for the export format of service; null when
        /// the service matches none of the checked types, including a null service.
        /// </summary>
        public static string GetPathImageOffice2013FromBitmapService(StiService service, double xFactor = 1.0d)
        {
            // Empty suffix selects the base image, used for 1.0 and for any factor not listed
            // below, e.g. 1.25 or 2.5.
            string xValue = "";
            // Exact double comparison: only these precise values pick a scaled image, so 1.5 gives
            // "FilePDF_x1_5.png" and 2 gives "FilePDF_x2.png".
            if (xFactor == 1.5) xValue = "_x1_5";
            if (xFactor == 2.0) xValue = "_x2";
            if (xFactor == 3.0) xValue = "_x3";
            if (xFactor == 4.0) xValue = "_x4";

            // The is checks also match subclasses, and the first matching line wins, so order
            // matters if one checked type derives from another.
            if (service is StiPdfExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FilePDF" + xValue + ".png";
            if (service is StiXpsExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileXPS" + xValue + ".png";
            if (service is StiPpt2007ExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FilePowerPoint" + xValue + ".png";
            if (service is StiHtmlExportService || service is StiHtml5ExportService || service is StiMhtExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileHTML" + xValue + ".png";
            if (service is StiTxtExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileTXT" + xValue + ".png";
            if (service is StiRtfExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileRTF" + xValue + ".png";
            if (service is StiWord2007ExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileWord" + xValue + ".png";
            if (service is StiOdtExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileODW" + xValue + ".png";
            if (service is StiExcelExportService || service is StiExcel2007ExportService || service is StiExcelXmlExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileExcel" + xValue + ".png";
            if (service is StiOdsExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileODC" + xValue + ".png";
            if (service is StiImageExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileImage" + xValue + ".png";
            if (service is StiDataExportService || service is StiCsvExportService || service is StiDbfExportService ||
                service is StiDifExportService || service is StiSylkExportService || service is StiXmlExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileData" + xValue + ".png";
            return null;
        }
    }
}
