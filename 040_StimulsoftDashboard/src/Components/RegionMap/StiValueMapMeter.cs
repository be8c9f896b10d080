/*
 * A measure meter that differs from its StiMeasureMeter base only in its localized "Value" name
 * and its ValueMapMeter identifier; each constructor passes its expression, label and optional key
 * straight to the base.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.RegionMap
{
    public class StiValueMapMeter : StiMeasureMeter, IStiValueMapMeter
    {
        #region IStiMeter

        /// <summary>
        /// Looked up on each read, so JSON skips it instead of storing a language-specific string.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Value");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.ValueMapMeter;

        #endregion

        #region Methods

        public StiValueMapMeter()
        {
        }

        public StiValueMapMeter(string expression, string label)
            : base(expression, label)
        {
        }

        public StiValueMapMeter(string key, string expression, string label)
            : base(key, expression, label)
        {
        }

        #endregion
    }
}
