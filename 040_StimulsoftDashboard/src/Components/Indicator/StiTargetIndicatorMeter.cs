/*
 * Declares the indicator's target meter, a measure meter whose designer name is the localized
 * "Target" label and whose identifier is TargetIndicatorMeter.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Components.Indicator
{
    public class StiTargetIndicatorMeter : StiMeasureMeter, IStiTargetMeter
    {
        #region Properties
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Target");

        [Browsable(false)]
        public override StiMeterIdent Ident => StiMeterIdent.TargetIndicatorMeter;
        #endregion

        #region StiTargetIndicatorMeter
        /// <summary>
        /// All three constructors forward unchanged to the measure meter base. Both overridden
        /// properties are hidden from the property grid, and LocalizedName is also excluded from
        /// Json.NET output.
        /// </summary>
        public StiTargetIndicatorMeter()
        {
        }

        public StiTargetIndicatorMeter(string expression, string label)
            : base(expression, label)
        {
        }

        public StiTargetIndicatorMeter(string key, string expression, string label)
            : base(key, expression, label)
        {
        }
        #endregion
    }
}
