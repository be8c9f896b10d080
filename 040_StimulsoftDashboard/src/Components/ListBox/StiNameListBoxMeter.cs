using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.ListBox
{
    /// <summary>
    /// The list box column that gives the captions of its items.
    /// </summary>
    public class StiNameListBoxMeter : StiDimensionMeter
    {
        #region Properties
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Name");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.NameListBoxMeter;
        #endregion

        #region Constructors
        public StiNameListBoxMeter()
        {
        }

        public StiNameListBoxMeter(string expression, string label)
            : base(expression, label)
        {
        }

        public StiNameListBoxMeter(string key, string expression, string label)
            : base(key, expression, label)
        {
        }
        #endregion
    }
}
