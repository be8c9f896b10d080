using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Gauge;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The gauge of the infographics: a gauge whose value is the aggregate of its one measure
    /// (StiInfographicsEngineHelper.RunGauge reads the value and its scale from the data).
    /// </summary>
    public class StiInfographicsGauge : StiGauge
    {
        #region Properties
        /// <summary>
        /// Gets or sets the measure whose aggregate the gauge shows.
        /// </summary>
        public StiGaugeMeasure Measure { get; set; }
        #endregion
    }
}
