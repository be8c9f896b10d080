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

            /// <summary>
            /// Gets or sets whether the paper size and source chosen in the print dialog are used
            /// when they differ from the page's.
            /// </summary>
            [DefaultValue(true)]
            [StiSerializable]
            public static bool UsePaperSizeAndSourceFromPrintDialogIfTheyChanged { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the paper size and source chosen in the print dialog are always
            /// used.
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool UsePaperSizeAndSourceFromPrintDialogAlways { get; set; }

            /// <summary>
            /// Gets or sets whether the printer settings chosen in the print dialog are kept in the
            /// report.
            /// </summary>
            [DefaultValue(true)]
            [StiSerializable]
            public static bool StorePrinterSettingsInReportAfterPrintDialog { get; set; } = true;

            /// <summary>
            /// Gets or sets whether a custom paper size of a page is looked up among the printer's
            /// standard paper sizes.
            /// </summary>
            [DefaultValue(true)]
            [StiSerializable]
            public static bool FindCustomPaperSizeInStandardPaperSizes { get; set; } = true;

            /// <summary>
            /// Gets or sets whether a report may be printed through WPF when its fonts cannot be
            /// subset (the print goes on without subsetting).
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool AllowPrintWithoutFontSubsetting { get; set; }
        }
    }
}
