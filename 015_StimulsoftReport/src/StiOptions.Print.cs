#region Using directives
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// Options of printing.
        /// </summary>
        public static class Print
        {
            /// <summary>
            /// Gets or sets the paper sizes that the page setup offers in place of the printer's; null for the printer's.
            /// </summary>
            public static System.Drawing.Printing.PrinterSettings.PaperSizeCollection CustomPaperSizes { get; set; }

            /// <summary>
            /// Gets or sets the paper sources that the page setup offers in place of the printer's; null for the printer's.
            /// </summary>
            public static System.Drawing.Printing.PrinterSettings.PaperSourceCollection CustomPaperSources { get; set; }

            /// <summary>
            /// Gets or sets the control sequence sent to a dot-matrix printer, as its own raw job,
            /// before the text of a raw print; null or empty sends nothing.
            /// </summary>
            [DefaultValue(null)]
            [StiSerializable]
            public static string DotMatrixFormatSequence { get; set; }

            /// <summary>
            /// Gets or sets whether the texts that the WPF painters measure and draw take the current
            /// culture (not the invariant one).
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool FixNet46WpfCulture { get; set; }

            /// <summary>
            /// Gets or sets whether charts are printed as bitmaps.
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool ChartAsBitmap { get; set; }

            /// <summary>
            /// Gets or sets whether bar codes are printed as bitmaps.
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool BarcodeAsBitmap { get; set; }
        }
    }
}
