/*
 * Holds a report, a flag saying whether resources are included, and a command string, all set once
 * through the constructor.
 */
namespace Stimulsoft.Report.Web
{
    internal class StiReportContainer
    {
        #region Properties
        public StiReport report;
        public bool resourcesIncluded;
        public string command;
        #endregion

        /// <summary>
        /// Each argument is stored as given, without null checks.
        /// </summary>
        public StiReportContainer(StiReport report, bool resourcesIncluded, string command)
        {
            this.report = report;
            this.resourcesIncluded = resourcesIncluded;
            this.command = command;
        }
    }
}
