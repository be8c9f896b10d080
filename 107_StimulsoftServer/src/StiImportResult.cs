/*
 * Bundles an imported report with the error messages collected during import, returned together as
 * one result.
 */
using Stimulsoft.Report;
using System.Collections.Generic;

namespace Stimulsoft.Server
{
    public class StiImportResult
    {
        public StiReport Report;
        public List<string> Errors;

        /// <summary>
        /// Stores both references unchanged, without copying the list or checking for null.
        /// </summary>
        public StiImportResult(StiReport report, List<string> errors)
        {
            Report = report;
            Errors = errors;
        }
    }
}
