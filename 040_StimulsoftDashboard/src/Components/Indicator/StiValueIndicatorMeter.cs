/*
 * Declares the indicator's value meter, a measure meter whose designer name is the localized
 * "Value" label and whose identifier is ValueIndicatorMeter.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Components.Indicator
{
    public class StiValueIndicatorMeter : StiMeasureMeter, IStiValueMeter
    {
        #region Properties
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Value");

        [Browsable(false)]
        public override StiMeterIdent Ident => StiMeterIdent.ValueIndicatorMeter;
        #endregion

        #region StiValueIndicatorMeter
        /// <summary>
        /// All three constructors forward unchanged to the measure meter base. Both overridden
        /// properties are hidden from the property grid, and LocalizedName is also excluded from
        /// Json.NET output.
        /// </summary>
        public StiValueIndicatorMeter()
        {
        }

        public StiValueIndicatorMeter(string expression, string label)
            : base(expression, label)
        {
        }

        public StiValueIndicatorMeter(string key, string expression, string label)
            : base(key, expression, label)
        {
        }
        #endregion
    }
}
