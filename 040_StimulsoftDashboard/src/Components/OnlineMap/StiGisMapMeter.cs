/*
 * Dimension meter tagged GisMapMeter. It inherits key, expression and label from StiDimensionMeter
 * and fixes only its identifier and displayed name. The constructors forward their arguments to
 * the base unchanged.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    public class StiGisMapMeter : StiDimensionMeter
    {
        #region Properties
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.GisMapMeter;

        /// <summary>
        /// Fixed text with no Loc lookup. JsonIgnore keeps it out of serialized output.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => "GIS";
        #endregion

        #region Methods.Constructor
        public StiGisMapMeter() : base()
        {
        }

        public StiGisMapMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiGisMapMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
