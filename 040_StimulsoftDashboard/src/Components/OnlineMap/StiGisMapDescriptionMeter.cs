/*
 * Dimension meter tagged GisMapDescriptionMeter. It inherits key, expression and label handling
 * from StiDimensionMeter and adds only a fixed identifier and a display name. The constructors
 * forward their arguments to the base.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    public class StiGisMapDescriptionMeter : StiDimensionMeter
    {
        #region Properties
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.GisMapDescriptionMeter;

        /// <summary>
        /// Resolved through Loc on each read. Browsable(false) hides it from property grids, and
        /// JsonIgnore leaves it out of JSON.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Description");
        #endregion

        #region Methods.Constructor
        public StiGisMapDescriptionMeter() : base()
        {
        }

        public StiGisMapDescriptionMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiGisMapDescriptionMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
