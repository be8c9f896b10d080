using System.Collections;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The data sources of a report chosen in the Visual Studio designer (StiReport.ReportDataSources).
    /// </summary>
    public class StiReportDataSourceCollection : CollectionBase
    {
        #region Properties
        /// <summary>
        /// Gets the report which owns the collection.
        /// </summary>
        public StiReport Report { get; }

        public StiReportDataSource this[int index] => (StiReportDataSource)List[index];
        #endregion

        #region Methods
        public void Add(StiReportDataSource dataSource)
        {
            List.Add(dataSource);
        }
        #endregion

        public StiReportDataSourceCollection(StiReport report)
        {
            this.Report = report;
        }
    }
}
