using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A band which is printed at the top of each page.
    /// </summary>
    public class StiPageHeaderBand : StiBand, IStiPrintOnEvenOddPages
    {
        #region IStiPrintOnEvenOddPages
        /// <summary>
        /// Gets or sets on which pages (even, odd or all) the band is printed.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiPrintOnEvenOddPagesType.Ignore)]
        [StiCategory("Behavior")]
        public virtual StiPrintOnEvenOddPagesType PrintOnEvenOddPages { get; set; } = StiPrintOnEvenOddPagesType.Ignore;
        #endregion

        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiPageHeaderBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiPageHeaderBand");

        public override int Priority => 1;

        public override int ToolboxPosition => 1;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(239, 239, 239);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(198, 198, 198);
        #endregion

        #region Constructors
        public StiPageHeaderBand() : this(RectangleD.Empty)
        {
        }

        public StiPageHeaderBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
