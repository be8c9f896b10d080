using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Base.Gis
{
    /// <summary>
    /// Holds what a GIS map view draws: the geometry commands with their colors, line sizes and
    /// descriptions, and the drawing options.
    /// </summary>
    public class StiGisMapData
    {
        #region Properties
        public List<string> Commands { get; set; } = new List<string>();

        public List<string> Colors { get; set; } = new List<string>();

        public List<object> LineSizes { get; set; } = new List<object>();

        public List<string> Descriptions { get; set; } = new List<string>();

        public Color GeometryColor { get; set; }

        public double GeometryLineSize { get; set; }

        public bool ShowPlacemark { get; set; }

        public StiLanguageType Language { get; set; } = StiLanguageType.English;

        public StiFontIcons Icon { get; set; }

        public Color IconColor { get; set; }
        #endregion
    }
}
