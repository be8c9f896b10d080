#region Using
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
#endregion

namespace Stimulsoft.Report.Chart
{
    #region Enums
    /// <summary>
    /// Lists the possible styles of an arrow.
    /// </summary>
    public enum StiArrowStyle
    {
        /// <summary>
        /// Don't show arrow.
        /// </summary>
        None,

        /// <summary>
        /// Show the arrow as a triangle.
        /// </summary>
        Triangle,

        Lines,

        Circle,

        Arc,

        /// <summary>
        /// Show the arrow as an arc combined with a circle.
        /// </summary>
        ArcAndCircle
    }
    #endregion
}
