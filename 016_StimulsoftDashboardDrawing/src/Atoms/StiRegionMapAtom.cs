using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Drawing.Atoms
{
    /// <summary>
    /// The map of a region map element: Render makes the engine map of the element's page for the map the element
    /// names, Paint draws its regions over the location, keeping their proportions (the engine's map painter). The
    /// element holds no data meters yet, so the regions are drawn in the color of regions without data.
    /// </summary>
    public class StiRegionMapAtom : StiElementAtom
    {
        #region Properties
        public StiMap Map { get; private set; }

        /// <summary>
        /// The data of the map as the viewer reads it (made by Render).
        /// </summary>
        public Helpers.StiRegionMapContext Context { get; private set; }

        /// <summary>
        /// The keys of the regions picked in the viewer, and of the region under the mouse.
        /// </summary>
        public System.Collections.Generic.List<string> CheckedMapKeys { get; set; }

        public string MouseOverMapKey { get; set; }

        protected StiRegionMapElement RegionMapElement => Element as StiRegionMapElement;
        #endregion

        #region Methods
        public override void Render()
        {
            Map = new StiMap(new RectangleD(0, 0, Location.Width, Location.Height))
            {
                Page = (Element as StiComponent)?.Page,
                MapIdent = RegionMapElement?.MapIdent,
                DataFrom = RegionMapElement?.DataFrom ?? StiMapSource.Manual
            };
            Context = new Helpers.StiRegionMapContext(RegionMapElement, DataTable, Painters.StiGdiDbsMapContextPainter.GetMapStyle(RegionMapElement));
        }

        public override void Paint(Graphics g)
        {
            if (Map?.Page == null || string.IsNullOrEmpty(Map.MapIdent)) return;

            new StiMapGdiPainter().PaintMap(Map, g, Location.ToRectangleF());
        }

        public override void Dispose()
        {
            Map = null;
        }
        #endregion

        public StiRegionMapAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
