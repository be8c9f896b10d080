/*
 * Holds the PDF/A and read-only flags passed to the export, plus an optional getter that resolves
 * External placeholders by name.
 */
using System;
using System.Text.RegularExpressions;

namespace Stimulsoft.Form.Pdf.Export
{
    public class StiPdfExporterSettings
    {
        public bool UsePdfA { get; set; }

        public bool ReadOnly { get; set; }

        public Func<string, string> ExternalParameterGetter { get; set; }

        /// <summary>
        /// The lazy group ends the name at the first ')} after it.
        /// </summary>
        internal static readonly Regex ExternalParameterRegex =
            new Regex("{External\\('(?<ExternalParameterName>.*?)'\\)}");
    }
}
