using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A header band which is printed over each column of a data band printed in columns.
    /// </summary>
    public class StiColumnHeaderBand : StiHeaderBand
    {
        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiColumnHeaderBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiColumnHeaderBand");

        public override int Priority => 11;

        public override int ToolboxPosition => 11;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(225, 240, 240);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(160, 210, 210);
        #endregion

        #region Constructors
        public StiColumnHeaderBand() : this(RectangleD.Empty)
        {
        }

        public StiColumnHeaderBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
