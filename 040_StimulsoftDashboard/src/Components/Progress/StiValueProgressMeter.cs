/*
 * Defines the value meter of a progress element as a measure meter. Its constructors forward key,
 * expression and label unchanged to StiMeasureMeter, and it adds only a localized name and a fixed
 * identifier.
 */
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Dashboard.Components.Progress
{
    public class StiValueProgressMeter : StiMeasureMeter, IStiValueMeter
    {
        #region Properties
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Value");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.ValueProgressMeter;
        #endregion

        #region Constructors
        public StiValueProgressMeter() : base()
        {
        }

        public StiValueProgressMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiValueProgressMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
