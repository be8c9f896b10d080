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

        PrintWithWpf
    }
}
