/*
 * Measure meter for the close values of a chart, identified by StiMeterIdent.CloseValueChartMeter
 * and shown with the localized "ValueClose" entry from "PropertyMain".
 * StiChartUserViewStatesHelper casts every meter it loads for CloseValues to this type. Both
 * constructors that take arguments pass their arguments straight to StiMeasureMeter.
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
    public class StiCloseValueChartMeter : StiMeasureMeter
    {
        #region Properties

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.CloseValueChartMeter;

        /// <summary>
        /// JsonIgnore keeps LocalizedName out of Newtonsoft serialization, and the name is looked
        /// up again on each read.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "ValueClose");

        #endregion Properties

        #region Methods

        public StiCloseValueChartMeter()
        {
        }

        public StiCloseValueChartMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiCloseValueChartMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }

        #endregion Methods
    }
}
