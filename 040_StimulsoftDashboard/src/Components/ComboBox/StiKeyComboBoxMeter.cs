/*
 * Defines the key meter of a combo box element: a dimension meter whose column supplies the item
 * values. StiComboBoxHelper finds this column in a data table by meter type. The class shows the
 * localized name "Key" and a fixed ident, and forwards its constructor arguments to
 * StiDimensionMeter.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.ComboBox
{
    public class StiKeyComboBoxMeter : StiDimensionMeter, IStiValueMeter, IStiKeyComboBoxMeter
    {
        #region Properties

        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Key");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.KeyComboBoxMeter;

        #endregion

        #region Constructors

        public StiKeyComboBoxMeter()
        {
        }

        public StiKeyComboBoxMeter(string expression, string label)
            :base(expression, label)
        {
        }

        public StiKeyComboBoxMeter(string key, string expression, string label)
            :base(key, expression, label)
        {
        }

        #endregion
    }
}
