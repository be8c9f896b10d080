using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A band which is printed at the end of each group.
    /// </summary>
    public class StiGroupFooterBand : StiDynamicBand, IStiKeepGroupFooterTogether
    {
        #region IStiKeepGroupFooterTogether
        /// <summary>
        /// Gets or sets a value which indicates that the group footer is kept on one page with the end of the group.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        public virtual bool KeepGroupFooterTogether { get; set; } = true;
        #endregion

        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiGroupFooterBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiGroupFooterBand");

        public override int Priority => 25;

        public override int ToolboxPosition => 40;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(255, 228, 232);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(242, 166, 177);
        #endregion

        #region Constructors
        public StiGroupFooterBand() : this(RectangleD.Empty)
        {
        }

        public StiGroupFooterBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
