/*
 * Defines the target meter of a progress element as a measure meter. Beyond the constructors,
 * which forward key, expression and label unchanged to StiMeasureMeter, it only adds a localized
 * name and its own identifier.
 */
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Dashboard.Components.Progress
{
    public class StiTargetProgressMeter : StiMeasureMeter, IStiTargetMeter
    {
        #region Properties
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Target");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.TargetProgressMeter;
        #endregion

        #region Constructors
        public StiTargetProgressMeter() : base()
        {
        }

        public StiTargetProgressMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiTargetProgressMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
