/*
 * Measure meter for a chart's indicator value, identified by
 * StiMeterIdent.IndicatorValueChartMeter and shown with the localized "IndicatorValue" entry from
 * "PropertyMain". StiChartUserViewStatesHelper loads IndicatorValue with an 'as' cast to this
 * type, so a stored meter of another type becomes null. The constructors that take arguments pass
 * them to StiMeasureMeter.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;
using System.Drawing;
using System.ComponentModel;


namespace Stimulsoft.Dashboard.Components.Chart
{
    public class StiIndicatorValueChartMeter : StiMeasureMeter
    {
        #region Properties

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.IndicatorValueChartMeter;

        /// <summary>
        /// JsonIgnore keeps LocalizedName out of Newtonsoft serialization, and the name is looked
        /// up again on each read.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "IndicatorValue");

        #endregion Properties

        #region Methods

        public StiIndicatorValueChartMeter()
        {
        }

        public StiIndicatorValueChartMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiIndicatorValueChartMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }

        #endregion Methods
    }
}
