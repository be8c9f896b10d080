using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A data band which prints its rows from left to right.
    /// </summary>
    public class StiCrossDataBand : StiDataBand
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
        public override StiComponentId ComponentId => StiComponentId.StiCrossDataBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiCrossDataBand");

        public override int Priority => 25;

        public override int ToolboxPosition => 25;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(225, 234, 247);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(162, 190, 230);
        #endregion

        #region Constructors
        public StiCrossDataBand() : this(RectangleD.Empty)
        {
        }

        public StiCrossDataBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
