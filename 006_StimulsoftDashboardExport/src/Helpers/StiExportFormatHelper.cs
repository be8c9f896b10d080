/*
 * Maps the dashboard export format enum onto the report engine's StiExportFormat.
 * StiDashboardExportSettings.GetExportFormat calls it to produce Ident, so each settings
 * subclass's Format must have a case here.
 */
using System;
using Stimulsoft.Data.Exceptions;
using Stimulsoft.Report;

namespace Stimulsoft.Dashboard.Export.Helpers
{
    public static class StiExportFormatHelper
    {
        #region Methods
        public static StiExportFormat Convert(StiDashboardExportFormat format)
        {
            switch (format)
            {
                case StiDashboardExportFormat.Pdf:
                    return StiExportFormat.Pdf;

                case StiDashboardExportFormat.Excel:
                    // Excel is mapped to the Excel2007 format.
                    return StiExportFormat.Excel2007;

                case StiDashboardExportFormat.Html:
                    return StiExportFormat.Html;

                case StiDashboardExportFormat.Data:
                    return StiExportFormat.Data;

                case StiDashboardExportFormat.Image:
                    return StiExportFormat.Image;


                case StiDashboardExportFormat.Document:
                    return StiExportFormat.Document;


                // Any format value without a case throws StiTypeNotRecognizedException instead of
                // falling back to a default format.
                default:
                    throw new StiTypeNotRecognizedException(format);
            }
        }
        #endregion
    }
}
