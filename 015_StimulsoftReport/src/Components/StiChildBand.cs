using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A band which is printed after its master band (the nearest band above it).
    /// </summary>
    public class StiChildBand : StiDynamicBand, IStiKeepChildTogether
    {
        #region IStiKeepChildTogether
        /// <summary>
        /// Gets or sets a value which indicates that the child band is kept on one page with its master band.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        public virtual bool KeepChildTogether { get; set; } = true;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value which indicates that the child band is printed when its master band is disabled.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        public virtual bool PrintIfParentDisabled { get; set; } = true;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the master of the child band: the nearest band above it in its container which is
        /// not a child band, or null.
        /// </summary>
        public StiBand GetMaster()
        {
            if (Parent == null) return null;

            var index = Parent.Components.IndexOf(this);
            for (var i = index - 1; i >= 0; i--)
            {
                var band = Parent.Components[i] as StiBand;
                if (band != null && !(band is StiChildBand))
                    return band;
            }
            return null;
        }
        #endregion

        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiChildBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiChildBand");

        public override int Priority => 25;

        public override int ToolboxPosition => 30;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(239, 239, 239);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(212, 212, 212);
        #endregion

        #region Constructors
        public StiChildBand() : this(RectangleD.Empty)
        {
        }

        public StiChildBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
