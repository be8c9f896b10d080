/*
 * Holds the export options and the placeholder pattern that ElledorPdfExporter substitutes before
 * export.
 */
using System;
using System.Text.RegularExpressions;

namespace Stimulsoft.Form.Pdf.Export
{
    public class ElledorPdfExporterSettings
    {
        public bool UsePdfA { get; set; }

        public bool ReadOnly { get; set; }

        public Func<string, string> ExternalParameterGetter { get; set; }

        /// <summary>
        /// The non-greedy capture takes the shortest name between the quotes, e.g.
        /// "{External('a')}" captures "a".
        /// </summary>
        internal static readonly Regex ExternalParameterRegex = new Regex(@"{External\('(?<ExternalParameterName>.*?)'\)}");
    }
}
