// Stand-in: the importer of Report Sharp-Shooter templates, which no part holds (the designers' "Import" menu and the
// designer start name it). It converts nothing: every call says that the format is not supported.
using System;

namespace Stimulsoft.Report.Import
{
    public static class StiReportSharpShooterHelper
    {
        public static StiImportResult Import(byte[] bytes)
        {
            throw new NotSupportedException("The import of Report Sharp-Shooter templates is not supported.");
        }

        /// <summary>
        /// The second argument is passed by the designer start (023) as true; it changes nothing here.
        /// </summary>
        public static StiImportResult Import(byte[] bytes, bool flag)
        {
            return Import(bytes);
        }
    }
}
