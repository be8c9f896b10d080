/*
 * Dimension meter tagged LocationArgumentMapMeter. StiDimensionMeter supplies key, expression and
 * label, and this class adds only the fixed identifier and display name. Each constructor hands
 * its arguments to the matching base constructor.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    public class StiLocationArgumentMapMeter : StiDimensionMeter
    {
        #region Properties
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.LocationArgumentMapMeter;

        /// <summary>
        /// Resolved through Loc on every access, not stored. JsonIgnore keeps it out of JSON.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Argument");
        #endregion

        #region Methods.Constructor
        public StiLocationArgumentMapMeter() : base()
        {
        }

        public StiLocationArgumentMapMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiLocationArgumentMapMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
