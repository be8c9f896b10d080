using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A band which is printed once, at the beginning of the report.
    /// </summary>
    public class StiReportTitleBand : StiBand, IStiPrintIfEmpty
    {
        #region IStiPrintIfEmpty
        /// <summary>
        /// Gets or sets a value which indicates that the band is printed when its data is empty.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Behavior")]
        public virtual bool PrintIfEmpty { get; set; }
        #endregion

        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiReportTitleBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiReportTitleBand");

        public override int Priority => 3;

        public override int ToolboxPosition => 3;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(255, 241, 225);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(250, 211, 165);
        #endregion

        #region Constructors
        public StiReportTitleBand() : this(RectangleD.Empty)
        {
        }

        public StiReportTitleBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
