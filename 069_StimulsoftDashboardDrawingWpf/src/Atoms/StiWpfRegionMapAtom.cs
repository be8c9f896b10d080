using System;
using System.Drawing;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Atoms
{
    /// <summary>
    /// The map of a region map element in WPF (the WPF side of 016's StiRegionMapAtom): Render makes the engine map of
    /// the element's page for the map the element names, Paint draws its regions over the location through the engine's
    /// map painter (into a picture at twice the size, drawn there).
    /// </summary>
    public class StiWpfRegionMapAtom : StiWpfElementAtom
    {
        #region Properties
        public StiMap Map { get; private set; }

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
        }

        public override void Paint(DrawingContext dc)
        {
            if (Map?.Page == null || string.IsNullOrEmpty(Map.MapIdent)) return;

            const float scale = 2f;
            var rect = Location.ToRectangleF();
            var width = (int)Math.Ceiling(rect.Width * scale);
            var height = (int)Math.Ceiling(rect.Height * scale);
            if (width < 1 || height < 1) return;

            using (var bitmap = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.ScaleTransform(scale, scale);
                    new StiMapGdiPainter().PaintMap(Map, g, new RectangleF(0, 0, rect.Width, rect.Height));
                }

                dc.DrawImage(StiWpfImageHelper.GetImageSource(bitmap), new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height));
            }
        }
        #endregion

        public StiWpfRegionMapAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
