// Stand-in: the importer of Visual FoxPro templates, which no part holds (the designers' "Import" menu and the
// designer start name it). It converts nothing: every call says that the format is not supported.
using System;

namespace Stimulsoft.Report.Import
{
    public static class StiVisualFoxProHelper
    {
        public static StiImportResult Import(byte[] dataBytes, byte[] memoBytes)
        {
            throw new NotSupportedException("The import of Visual FoxPro reports is not supported.");
        }
    }
}
