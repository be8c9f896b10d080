using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Maps;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// The regions of a map as shapes, to find the region under the mouse: the map is laid in a rectangle as the map
    /// painter draws it (its proportions kept, in the middle), zoomed about the middle and moved by the pan offset.
    /// </summary>
    public class StiMapInteractionContainer : IDisposable
    {
        #region Fields
        private readonly List<KeyValuePair<string, GraphicsPath>> regions = new List<KeyValuePair<string, GraphicsPath>>();
        private readonly float width;
        private readonly float height;
        #endregion

        #region Methods
        /// <summary>
        /// The key of the region under the position; null where no region is there.
        /// </summary>
        public string GetKeyByPosition(Point position, float zoom, Point moveOffset, RectangleD rect)
        {
            if (width <= 0 || height <= 0 || rect.Width <= 0 || rect.Height <= 0) return null;

            var scale = (float)Math.Min(rect.Width / width, rect.Height / height);
            var centerX = (float)(rect.X + rect.Width / 2);
            var centerY = (float)(rect.Y + rect.Height / 2);
            if (zoom <= 0) zoom = 1;

            var x = (position.X - centerX) / zoom - moveOffset.X + width * scale / 2;
            var y = (position.Y - centerY) / zoom - moveOffset.Y + height * scale / 2;
            var point = new PointF(x / scale, y / scale);

            foreach (var region in regions)
            {
                if (region.Value.IsVisible(point))
                    return region.Key;
            }
            return null;
        }

        public void Dispose()
        {
            regions.ForEach(r => r.Value.Dispose());
            regions.Clear();
        }
        #endregion

        public StiMapInteractionContainer(StiMapSvgContainer container)
        {
            if (container == null) return;

            width = container.Width;
            height = container.Height;
            foreach (var path in container.Paths)
                regions.Add(new KeyValuePair<string, GraphicsPath>(path.Key, StiMapSvgPathParser.Parse(path.Data)));
        }
    }
}
