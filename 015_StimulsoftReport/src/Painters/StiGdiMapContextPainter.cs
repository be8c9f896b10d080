using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Maps;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// The parts of a map that the dashboard viewer works with besides its drawing, and the drawing of a map on a graphics
    /// (the style designer's map samples).
    /// </summary>
    public class StiGdiMapContextPainter
    {
        private readonly StiMap map;

        public StiGdiMapContextPainter(StiMap map)
        {
            this.map = map;
        }

        /// <summary>
        /// Draws the map into the rectangle in the colors of its style; the two flags change nothing in this drawing.
        /// </summary>
        public void Render(Graphics g, bool useZoom, RectangleD rect, bool isDesign)
        {
            new StiMapGdiPainter().PaintMap(map, g, rect.ToRectangleF());
        }

        /// <summary>
        /// The shapes of the regions of the map of the ident and language, for the viewer to find the region under the
        /// mouse. The data, rectangle and the options of the values' labels give the drawing of the map; the shapes do
        /// not depend on them.
        /// </summary>
        public static StiMapInteractionContainer RenderInteractionContainer(StiReport report, List<StiMapData> mapData, RectangleD rect,
            string mapIdent, string language, bool showValue, bool showZeros, StiFormatService valueFormat)
        {
            return new StiMapInteractionContainer(StiMapLoader.LoadResource(report, mapIdent, language));
        }
    }
}
