/*
 * Defines the name meter of a combo box element: a dimension meter whose column supplies item
 * labels. StiComboBoxHelper finds it by type and also takes values from it when no key meter
 * exists. The class shows the localized name "Name" and a fixed ident, and forwards its
 * constructor arguments to the base.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.ComboBox
{
    public class StiNameComboBoxMeter : StiDimensionMeter, IStiArgumentMeter, IStiNameComboBoxMeter
    {
        #region Properties

        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Name");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.NameComboBoxMeter;

        #endregion

        #region Constructors

        public StiNameComboBoxMeter()
        {
        }

        public StiNameComboBoxMeter(string expression, string label)
            :base(expression, label)
        {
        }

        public StiNameComboBoxMeter(string key, string expression, string label)
            :base(key, expression, label)
        {
        }

        #endregion
    }
}
