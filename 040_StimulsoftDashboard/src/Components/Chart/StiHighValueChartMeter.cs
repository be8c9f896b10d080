/*
 * Measure meter for the high values of a chart, identified by StiMeterIdent.HighValueChartMeter
 * and shown with the localized "ValueHigh" entry from "PropertyMain". StiChartUserViewStatesHelper
 * casts every meter it loads for HighValues to this type. Both constructors that take arguments
 * pass their arguments straight to StiMeasureMeter.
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
    public class StiHighValueChartMeter : StiMeasureMeter
    {
        #region Properties

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.HighValueChartMeter;

        /// <summary>
        /// JsonIgnore keeps LocalizedName out of Newtonsoft serialization, and the name is looked
        /// up again on each read.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "ValueHigh");

        #endregion Properties

        #region Methods

        public StiHighValueChartMeter()
        {
        }

        public StiHighValueChartMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiHighValueChartMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }

        #endregion Methods
    }
}
