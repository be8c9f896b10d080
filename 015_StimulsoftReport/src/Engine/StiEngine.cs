using Stimulsoft.Report.Engine.Aggregates;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// The rendering state of one report.
    /// </summary>
    public class StiEngine
    {
        #region Properties
        /// <summary>
        /// The report rendered by this engine.
        /// </summary>
        public StiReport Report { get; }

        /// <summary>
        /// Totals registered for interpretation mode; null until the first one is registered.
        /// </summary>
        public StiAggregatesRegistry AggregatesRegistry { get; set; }
        #endregion

        public StiEngine(StiReport report)
        {
            this.Report = report;
        }
    }
}
