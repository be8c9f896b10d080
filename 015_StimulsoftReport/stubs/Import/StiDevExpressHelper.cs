// Stand-in: the importer of XtraReports templates, which no part holds (the designers' "Import" menu and the
// designer start name it). It converts nothing: every call says that the format is not supported.
using System;

namespace Stimulsoft.Report.Import
{
    public static class StiDevExpressHelper
    {
        public static StiImportResult Import(byte[] bytes)
        {
            throw new NotSupportedException("The import of XtraReports templates is not supported.");
        }
    }
}
