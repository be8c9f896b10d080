using System.Collections.Generic;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Pairs an imported report with the error messages collected while importing it (the result of
    /// the importers of Stimulsoft.Report.Import, which the designers' import menus and the server's
    /// import command take).
    /// </summary>
    public class StiImportResult
    {
        public StiReport Report;
        public List<string> Errors;

        /// <summary>
        /// Stores both references as given; null is not checked for either.
        /// </summary>
        public StiImportResult(StiReport report, List<string> errors)
        {
            Report = report;
            Errors = errors;
        }
    }
}
