/*
 * Marks a date picker's value binding as a dimension meter. It adds no state of its own: it
 * supplies a localized display name and a fixed identifier, and its constructors forward the
 * expression, label and optional key to StiDimensionMeter.
 */
using System.ComponentModel;
using Stimulsoft.Base;
using System.Drawing.Design;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Dashboard.Components.DatePicker
{
    public class StiValueDatePickerMeter : StiDimensionMeter, IStiValueMeter
    {
        #region Properties
        /// <summary>
        /// The name is computed from the current localization, so it is hidden from property grids
        /// and left out of JSON output.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Value");

        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.ValueDatePickerMeter;
        #endregion

        #region Methods

        public StiValueDatePickerMeter()
        {
        }

        public StiValueDatePickerMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiValueDatePickerMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
