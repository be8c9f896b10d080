/*
 * Defines the value meter of a number box as a dimension meter that reports its own ident and a
 * localized "Value" name, both hidden from the property grid.
 */
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.NumberBox
{
    public class StiValueNumberBoxMeter : StiDimensionMeter, IStiValueMeter
    {
        #region Properties

        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Value");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.ValueNumberBoxMeter;

        #endregion

        #region Ctor

        public StiValueNumberBoxMeter()
        {

        }

        /// <summary>
        /// The constructors pass the expression, the label and, optionally, the key straight on to
        /// StiDimensionMeter.
        /// </summary>
        public StiValueNumberBoxMeter(string expression, string label)
            : base(expression, label)
        {

        }

        public StiValueNumberBoxMeter(string key, string expression, string label)
            : base(key, expression, label)

        {

        }

        #endregion
    }
}
