using System.Drawing;
using Newtonsoft.Json;

namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// The shape of one region of a map: its key, names and outline as SVG path data (M, L, H, V, C and Z, in the
    /// coordinates of the map's width and height).
    /// </summary>
    public class StiMapSvg
    {
        #region Properties
        public string Key { get; set; }

        public string EnglishName { get; set; }

        public string ISOCode { get; set; }

        public string Data { get; set; }

        /// <summary>
        /// The bounds of the outline (set when the map is loaded).
        /// </summary>
        [JsonIgnore]
        public RectangleF Rect { get; set; }
        #endregion
    }
}
