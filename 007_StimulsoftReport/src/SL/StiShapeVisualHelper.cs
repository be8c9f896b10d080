#region Using
using System.Windows.Shapes;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.SL
{
    /// <summary>
    /// Helper methods for the shapes that draw components' borders.
    /// </summary>
    public static class StiShapeVisualHelper
    {
        #region Methods
        /// <summary>
        /// Gives the shape the dash pattern of the pen style (none for solid lines).
        /// </summary>
        public static void SetBorderStyle(StiPenStyle style, Shape shape)
        {
            shape.StrokeDashArray = StiVisualComponentBorderHelper.GetBorderStyle(style);
        }
        #endregion
    }
}
