namespace Stimulsoft.Report.Publish
{
    using System.Collections.Generic;
    using Stimulsoft.Base;
    using Stimulsoft.Report.Dictionary;

    /// <summary>
    /// Builds the publish-time descriptions of a report's connections.
    /// </summary>
    public class StiConnectionsHelper
    {
        /// <summary>
        /// One description for each database of the report's dictionary, used from the report.
        /// </summary>
        public static List<StiReportConnection> GetFrom(StiReport report)
        {
            var connections = new List<StiReportConnection>();
            foreach (PriviVel database in report.Dictionary.Databases)
            {
                connections.Add(new StiReportConnection { Name = database.Name });
            }
            return connections;
        }
    }
}
