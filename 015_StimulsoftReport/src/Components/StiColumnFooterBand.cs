using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A footer band which is printed under each column of a data band printed in columns.
    /// </summary>
    public class StiColumnFooterBand : StiFooterBand
    {
        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiColumnFooterBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiColumnFooterBand");

        public override int Priority => 46;

        public override int ToolboxPosition => 46;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(225, 240, 240);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(160, 210, 210);
        #endregion

        #region Constructors
        public StiColumnFooterBand() : this(RectangleD.Empty)
        {
        }

        public StiColumnFooterBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
