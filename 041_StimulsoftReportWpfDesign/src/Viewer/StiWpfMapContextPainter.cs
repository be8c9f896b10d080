using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Media;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.WpfDesign.Viewer
{
    /// <summary>
    /// Draws a map into its map visual: the engine's GDI map painter draws the map into a picture of the visual's
    /// size, which the visual shows as its background. MapData is the data of the map's regions that the map designer edits (the map's
    /// own data, or one entry a region of its map when it has none); Update puts it into the map and draws anew.
    /// </summary>
    public class StiWpfMapContextPainter
    {
        #region Fields
        private readonly StiMapVisual visual;
        private readonly StiMap map;
        #endregion

        #region Properties
        public List<StiMapData> MapData { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Puts the edited data into the map and draws it again (the style, type and data are read from the map; a
        /// picture is drawn at once, so animated or not draws the same).
        /// </summary>
        public void Update(bool animated)
        {
            this.map.SetMapData(this.MapData);
            this.Render();
        }

        public void Render()
        {
            var width = (int)Math.Ceiling(this.visual.ActualWidth);
            var height = (int)Math.Ceiling(this.visual.ActualHeight);
            if (width < 1 || height < 1) return;

            using (var bitmap = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bitmap))
                    new StiMapGdiPainter().PaintMap(this.map, g, new RectangleF(0, 0, width, height));
                this.visual.Background = new ImageBrush(StiImageHelper.GetImageSource(bitmap)) { Stretch = Stretch.None };
            }
        }
        #endregion

        public StiWpfMapContextPainter(StiMapVisual visual, StiMap map)
        {
            this.visual = visual;
            this.map = map;

            var data = map.GetMapData();
            this.MapData = data.Count > 0 ? data : StiMap.GetDefaultMapData(map.Report, map.MapIdent, map.Language);
        }
    }
}
