using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A band which is printed once, at the end of the report.
    /// </summary>
    public class StiReportSummaryBand : StiDynamicBand, IStiPrintIfEmpty, IStiKeepReportSummaryTogether
    {
        #region IStiPrintIfEmpty
        /// <summary>
        /// Gets or sets a value which indicates that the band is printed when the report has no data.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Behavior")]
        public virtual bool PrintIfEmpty { get; set; }
        #endregion

        #region IStiKeepReportSummaryTogether
        /// <summary>
        /// Gets or sets a value which indicates that the summary is kept on one page with the end of the data.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        public virtual bool KeepReportSummaryTogether { get; set; } = true;
        #endregion

        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiReportSummaryBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiReportSummaryBand");

        public override int Priority => 60;

        public override int ToolboxPosition => 60;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(255, 241, 225);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(250, 211, 165);
        #endregion

        #region Constructors
        public StiReportSummaryBand() : this(RectangleD.Empty)
        {
        }

        public StiReportSummaryBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
