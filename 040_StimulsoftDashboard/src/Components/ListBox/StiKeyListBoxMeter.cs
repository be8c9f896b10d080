using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.ListBox
{
    /// <summary>
    /// The list box column that gives the values of its items (the values the selection filters by).
    /// </summary>
    public class StiKeyListBoxMeter : StiDimensionMeter, IStiValueMeter
    {
        #region Properties
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Key");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.KeyListBoxMeter;
        #endregion

        #region Constructors
        public StiKeyListBoxMeter()
        {
        }

        public StiKeyListBoxMeter(string expression, string label)
            : base(expression, label)
        {
        }

        public StiKeyListBoxMeter(string key, string expression, string label)
            : base(key, expression, label)
        {
        }
        #endregion
    }
}
