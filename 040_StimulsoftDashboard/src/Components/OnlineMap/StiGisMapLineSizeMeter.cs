/*
 * Dimension meter tagged GisMapLineSizeMeter. StiDimensionMeter supplies key, expression and label
 * storage, and this class sets only the identifier and the name shown for it. Every constructor
 * delegates directly to the base.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Dashboard.Components.OnlineMap
{
    public class StiGisMapLineSizeMeter : StiDimensionMeter
    {
        #region Properties
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.GisMapLineSizeMeter;

        /// <summary>
        /// Returns fixed text and does not call Loc the way most of the sibling meters do.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => "Line Size";
        #endregion

        #region Methods.Constructor
        public StiGisMapLineSizeMeter() : base()
        {
        }

        public StiGisMapLineSizeMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiGisMapLineSizeMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
