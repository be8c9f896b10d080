using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A band which fills the free space at the end of the data with empty lines.
    /// </summary>
    public class StiEmptyBand : StiBand, IStiOddEvenStyles
    {
        #region IStiOddEvenStyles
        /// <summary>
        /// Gets or sets the name of the style of the even lines.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Appearance")]
        public virtual string EvenStyle { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the name of the style of the odd lines.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Appearance")]
        public virtual string OddStyle { get; set; } = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets how the last line of the band is fitted to the rest of the page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiEmptySizeMode.IncreaseLastRow)]
        [StiCategory("Behavior")]
        public virtual StiEmptySizeMode SizeMode { get; set; } = StiEmptySizeMode.IncreaseLastRow;
        #endregion

        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiEmptyBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiEmptyBand");

        public override int Priority => 50;

        public override int ToolboxPosition => 50;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(233, 240, 246);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(191, 211, 228);
        #endregion

        #region Constructors
        public StiEmptyBand() : this(RectangleD.Empty)
        {
        }

        public StiEmptyBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
