/*
 * Dimension meter tagged LocationColorMapMeter. It inherits key, expression and label from
 * StiDimensionMeter and fixes only its identifier and displayed name. The constructors forward
 * everything to the base.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    public class StiLocationColorMapMeter : StiDimensionMeter
    {
        #region Properties
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.LocationColorMapMeter;

        /// <summary>
        /// Its display name is the localized "Group" entry, not a color label. It is looked up on
        /// each read and excluded from JSON.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Group");
        #endregion

        #region Methods.Constructor
        public StiLocationColorMapMeter() : base()
        {
        }

        public StiLocationColorMapMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiLocationColorMapMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
