#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiStandaloneReportType
    {
        /// <summary>
        /// Show is zero; the Wpf variants follow at two and three.
        /// </summary>
        Show,

        Print,

        ShowWithWpf,

        PrintWithWpf,

        /// <summary>
        /// A console program that renders the report into the document file named by its first argument.
        /// </summary>
        CommandLine
    }
}
