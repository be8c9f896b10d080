#region Using directives


#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Zero is None here, unlike StiNumberOfPass, where zero is SinglePass.
    /// </summary>
    public enum StiReportPass
    {
        /// <summary>
        /// Pass mode is not used
        /// </summary>
        None,

        /// <summary>
        /// First pass
        /// </summary>
        First,

        /// <summary>
        /// Second pass
        /// </summary>
        Second
    }
}
