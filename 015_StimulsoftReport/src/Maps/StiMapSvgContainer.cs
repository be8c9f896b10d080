using System.Collections.Generic;
using Newtonsoft.Json;

namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// The shapes of a map: the outline of each region in the map's width and height, found by the region's key.
    /// </summary>
    public class StiMapSvgContainer
    {
        #region Properties
        public string Name { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }

        public List<StiMapSvg> Paths { get; set; } = new List<StiMapSvg>();

        /// <summary>
        /// The scale of the labels of the map's regions (null: the labels keep the map's font size).
        /// </summary>
        public double? TextScale { get; set; }

        /// <summary>
        /// The regions by their keys (filled when the map is loaded).
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, StiMapSvg> HashPaths { get; } = new Dictionary<string, StiMapSvg>();
        #endregion
    }
}
