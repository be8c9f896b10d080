using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A band which is printed over the page, under its other bands.
    /// </summary>
    public class StiOverlayBand : StiBand
    {
        #region Properties
        /// <summary>
        /// Gets or sets the vertical alignment of the band on the page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiVertAlignment.Top)]
        [StiCategory("Position")]
        public virtual StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Top;
        #endregion

        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiOverlayBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiOverlayBand");

        public override int Priority => 0;

        public override int ToolboxPosition => 0;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(239, 239, 239);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(198, 198, 198);
        #endregion

        #region Constructors
        public StiOverlayBand() : this(RectangleD.Empty)
        {
        }

        public StiOverlayBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
