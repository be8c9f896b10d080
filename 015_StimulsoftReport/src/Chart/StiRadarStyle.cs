#region Using

using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using System.Drawing.Drawing2D;
using Newtonsoft.Json;
#endregion

namespace Stimulsoft.Report.Chart
{
    #region Enums
    /// <summary>
    /// Lists the possible types of the radar style.
    /// </summary>
    public enum StiRadarStyle
    {
        /// <summary>
        /// Each radar axis is the polygon.
        /// </summary>
        Polygon,

        /// <summary>
        /// Each radar axis is the circle.
        /// </summary>
        Circle
    }
    #endregion
}
