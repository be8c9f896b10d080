/*
 * Keeps zoom and pan state for each region map element in a static dictionary shared by all
 * callers. Get creates default state on first access: zoom 1, no offset, last drawing zoom 1.
 * Reset discards the state of every map.
 */
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Helpers
{
    internal static class StiRegionMapZoomHelper
    {
        public class StiMapState
        {
            public float Zoom { get; set; } = 1f;
            public Point MoveOffset { get; set; } = new Point(0, 0);
            public float LastDrawingZoom { get; set; } = 1f;
        }
        static Dictionary<IStiElement, StiMapState> cache = new Dictionary<IStiElement, StiMapState>();

        public static void Reset()
        {
            cache.Clear();
        }

        public static StiMapState Get(IStiElement map)
        {
            StiMapState state = null;
            // A missing key leaves state null, which triggers creating and storing the default.
            cache.TryGetValue(map, out state);
            if (state == null)
            {
                state = new StiMapState();
                cache.Add(map, state);
            }
            return state;
        }
    }
}
