using System.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;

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

        /// <summary>
        /// Where the region's label stands (a region's data may set them; by default in the middle of its bounds, shown,
        /// no wider than the region where SetMaxWidth is set). The Iso ones, where set, serve the short (ISO code) labels.
        /// </summary>
        public bool SkipText { get; set; }

        public bool? SkipTextIso { get; set; }

        public bool SetMaxWidth { get; set; }

        public StiTextHorAlignment HorAlignment { get; set; } = StiTextHorAlignment.Center;

        public StiTextHorAlignment? HorAlignmentIso { get; set; }

        public StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Center;

        public StiVertAlignment? VertAlignmentIso { get; set; }

        /// <summary>
        /// The bounds of the short label's place; empty where it stands in Rect.
        /// </summary>
        public RectangleF RectIso { get; set; }
        #endregion
    }
}
