// Stand-in: the importer of Reporting Services (RDL) templates, which no part holds (the designers' "Import" menu and the
// designer start name it). It converts nothing: every call says that the format is not supported.
using System;

namespace Stimulsoft.Report.Import
{
    public static class StiReportingServicesHelper
    {
        public static StiImportResult Import(byte[] bytes)
        {
            throw new NotSupportedException("The import of Reporting Services (RDL) templates is not supported.");
        }
    }
}
