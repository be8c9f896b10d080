/*
 * Parser types: ReportParser (0, the default) or DataParser.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiParserType
    {
        ReportParser,

        DataParser
    }
}
