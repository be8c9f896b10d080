/*
 * Dimension meter tagged GisMapColorMeter. It reuses StiDimensionMeter for its key, expression and
 * label and fixes only its identifier and display name. Each constructor passes its arguments
 * unchanged to the matching base constructor.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    public class StiGisMapColorMeter : StiDimensionMeter
    {
        #region Properties
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.GisMapColorMeter;

        /// <summary>
        /// Looked up through Loc on every read, not stored. JsonIgnore keeps it out of saved JSON.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("PropertyMain", "Color");
        #endregion

        #region Methods.Constructor
        public StiGisMapColorMeter() : base()
        {
        }

        public StiGisMapColorMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiGisMapColorMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
