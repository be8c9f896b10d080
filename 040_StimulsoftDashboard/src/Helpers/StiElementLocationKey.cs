/*
 * Cache key that pairs a rectangle, held as an integer Rectangle, with a tile count.
 */
using Stimulsoft.Base.Drawing;
using System.Drawing;

namespace Stimulsoft.Dashboard.Helpers
{
    internal struct StiElementLocationKey
    {
        internal Rectangle RectKey { get; }

        internal int CountKey { get; }

        internal StiElementLocationKey(Rectangle rectKey, int countKey)
        {
            RectKey = rectKey;
            CountKey = countKey;
        }

        /// <summary>
        /// The conversion drops fractions, so nearby double rectangles can share one key.
        /// </summary>
        internal StiElementLocationKey(RectangleD rectKey, int countKey)
        {
            RectKey = rectKey.ToRectangle();
            CountKey = countKey;
        }
    }
}
