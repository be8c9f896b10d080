/*
 * Dimension meter tagged LocationValueMapMeter. StiDimensionMeter holds the key, expression and
 * label, and this class fixes only the identifier and the name shown. The constructors pass their
 * arguments straight to the base.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    public class StiLocationValueMapMeter : StiDimensionMeter
    {
        #region Properties
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.LocationValueMapMeter;

        /// <summary>
        /// Looked up through Loc on every read and never stored. JsonIgnore leaves it out of JSON.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Value");
        #endregion

        #region Methods.Constructor
        public StiLocationValueMapMeter() : base()
        {
        }

        public StiLocationValueMapMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiLocationValueMapMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
