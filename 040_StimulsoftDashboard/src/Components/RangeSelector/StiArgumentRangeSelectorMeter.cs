/*
 * A dimension meter that differs from its StiDimensionMeter base only in its localized "Argument"
 * display name and its fixed ArgumentRangeSelectorMeter identifier; each constructor forwards its
 * arguments to the base unchanged.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.RangeSelector
{
    public class StiArgumentRangeSelectorMeter : StiDimensionMeter, IStiArgumentMeter
    {
        #region IStiMeter

        /// <summary>
        /// Read from the PropertyMain localization section on every access, so it is left out of
        /// JSON and hidden from property grids.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Argument");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.ArgumentRangeSelectorMeter;

        #endregion

        #region Methods

        public StiArgumentRangeSelectorMeter()
        {
        }

        public StiArgumentRangeSelectorMeter(string expression, string label)
            : base(expression, label)
        {
        }

        public StiArgumentRangeSelectorMeter(string key, string expression, string label)
            : base(key, expression, label)
        {
        }

        #endregion
    }
}
