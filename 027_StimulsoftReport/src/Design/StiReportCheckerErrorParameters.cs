using Stimulsoft.Report.Check;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Tells the designer which finding of the report checker to show.
    /// </summary>
    public class StiReportCheckerErrorParameters
    {
        public StiReportCheckerErrorParameters(StiCheck check)
        {
            Check = check;
        }

        /// <summary>
        /// Gets the finding to show.
        /// </summary>
        public StiCheck Check { get; }
    }
}
