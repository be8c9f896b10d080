using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A band which is printed after the data of its data band.
    /// </summary>
    public class StiFooterBand : StiDynamicBand, IStiPrintOnAllPages, IStiPrintIfEmpty, IStiKeepFooterTogether, IStiStartNewPage, IStiPrintOnEvenOddPages
    {
        #region IStiPrintOnAllPages
        /// <summary>
        /// Gets or sets a value which indicates that the band is printed on all pages of its data.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        public virtual bool PrintOnAllPages { get; set; } = true;
        #endregion

        #region IStiPrintIfEmpty
        /// <summary>
        /// Gets or sets a value which indicates that the band is printed when its data is empty.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Behavior")]
        public virtual bool PrintIfEmpty { get; set; }
        #endregion

        #region IStiKeepFooterTogether
        /// <summary>
        /// Gets or sets a value which indicates that the band is kept on one page with its data.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        public virtual bool KeepFooterTogether { get; set; } = true;
        #endregion

        #region IStiStartNewPage
        /// <summary>
        /// Gets or sets a value which indicates that a new page starts before the band.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageColumnBreak")]
        public virtual bool StartNewPage { get; set; }

        /// <summary>
        /// Gets or sets the share of the page (in percent) below which a new page is started.
        /// </summary>
        [StiSerializable]
        [DefaultValue(100f)]
        [StiCategory("PageColumnBreak")]
        public virtual float StartNewPageIfLessThan { get; set; } = 100f;
        #endregion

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
        public override StiComponentId ComponentId => StiComponentId.StiFooterBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiFooterBand");

        public override int Priority => 25;

        public override int ToolboxPosition => 45;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(235, 245, 220);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(190, 222, 150);
        #endregion

        #region Constructors
        public StiFooterBand() : this(RectangleD.Empty)
        {
        }

        public StiFooterBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
