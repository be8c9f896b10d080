/*
 * Keeps zoom and pan state for each region map element across redraws, in a static dictionary
 * keyed by the element. Get creates a default state the first time a map is asked for and returns
 * that same mutable object afterwards, so changes made to it persist. Reset drops every map's
 * state.
 */
using System.Collections.Generic;
using System.Windows;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Helpers
{
    internal static class StiWpfRegionMapZoomHelper
    {
        public static void Reset()
        {
            cache.Clear();
        }

        public static StiMapState Get(Components.RegionMap.StiRegionMapElement map)
        {
            StiMapState state;

            cache.TryGetValue(map, out state);

            if (state == null)
            {
                state = new StiMapState();
                cache.Add(map, state);
            }

            return state;
        }

        private static Dictionary<Components.RegionMap.StiRegionMapElement, StiMapState> cache = new Dictionary<Components.RegionMap.StiRegionMapElement, StiMapState>();

        public class StiMapState
        {
            /// <summary>
            /// A new state starts at zoom 1 with no offset.
            /// </summary>
            public double Zoom { get; set; } = 1;

            public Point MoveOffset { get; set; } = new Point(0, 0);

            public double LastDrawingZoom { get; set; } = 1;
        }
    }
}
