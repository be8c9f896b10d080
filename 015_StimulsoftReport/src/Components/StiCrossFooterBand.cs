using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A footer band of a cross data band, printed right of its data.
    /// </summary>
    public class StiCrossFooterBand : StiFooterBand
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
        public override StiComponentId ComponentId => StiComponentId.StiCrossFooterBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiCrossFooterBand");

        public override int Priority => 45;

        public override int ToolboxPosition => 45;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(235, 245, 220);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(190, 222, 150);
        #endregion

        #region Constructors
        public StiCrossFooterBand() : this(RectangleD.Empty)
        {
        }

        public StiCrossFooterBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
