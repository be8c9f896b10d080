/*
 * Defines a Y value meter for charts: a dimension meter with its own identifier and a grid name
 * built from "Y" and the localized Value text.
 */
using Stimulsoft.Base;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Chart
{
    public class StiYChartMeter : StiDimensionMeter
    {
        #region Properties
        [Browsable(false)]
        [Newtonsoft.Json.JsonIgnore]
        public override string LocalizedName => "Y" + Stimulsoft.Base.Localization.Loc.Get("PropertyMain", "Value");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.YChartMeter;
        #endregion

        #region Constructors
        public StiYChartMeter()
        {
        }

        /// <summary>
        /// Both parameterized constructors only forward their arguments to StiDimensionMeter.
        /// </summary>
        public StiYChartMeter(string expression, string label)
            : base(expression, label)
        {
        }

        public StiYChartMeter(string key, string expression, string label)
            : base(key, expression, label)
        {
        }
        #endregion
    }
}
