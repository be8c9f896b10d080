using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A group footer band of a cross data band, printed right of each group.
    /// </summary>
    public class StiCrossGroupFooterBand : StiGroupFooterBand
    {
        #region Cross
        /// <summary>
        /// A cross band is placed from left to right.
        /// </summary>
        [Browsable(false)]
        public override bool IsCross => true;

        /// <summary>
        /// Gets or sets the minimal width of the band; 0 means no limit.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0d)]
        [StiCategory("Position")]
        public virtual double MinWidth { get; set; }

        /// <summary>
        /// Gets or sets the maximal width of the band; 0 means no limit.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0d)]
        [StiCategory("Position")]
        public virtual double MaxWidth { get; set; }

        public override RectangleD DefaultClientRectangle => new RectangleD(0, 0, 30, 100);
        #endregion

        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiCrossGroupFooterBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiCrossGroupFooterBand");

        public override int Priority => 40;

        public override int ToolboxPosition => 40;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(255, 228, 232);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(242, 166, 177);
        #endregion

        #region Constructors
        public StiCrossGroupFooterBand() : this(RectangleD.Empty)
        {
        }

        public StiCrossGroupFooterBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
