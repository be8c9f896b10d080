using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A band which is printed at the bottom of each page.
    /// </summary>
    public class StiPageFooterBand : StiBand, IStiPrintOnEvenOddPages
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
        public override StiComponentId ComponentId => StiComponentId.StiPageFooterBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiPageFooterBand");

        public override int Priority => 2;

        public override int ToolboxPosition => 2;

        /// <summary>
        /// The band is docked to the bottom of the page.
        /// </summary>
        public override StiDockStyle DockStyle
        {
            get
            {
                return StiDockStyle.Bottom;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(239, 239, 239);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(198, 198, 198);
        #endregion

        #region Constructors
        public StiPageFooterBand() : this(RectangleD.Empty)
        {
        }

        public StiPageFooterBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
