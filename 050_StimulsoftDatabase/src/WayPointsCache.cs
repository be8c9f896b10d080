using System.Collections.Generic;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Keeps parse paths that are no longer used, so that the parser takes them again instead of new ones.
    /// </summary>
    public class WayPointsCache
    {
        private readonly Stack<WayPoint> points = new Stack<WayPoint>();

        public WayPoint Get()
        {
            lock (points)
            {
                return points.Count > 0 ? points.Pop() : new WayPoint();
            }
        }

        public void Put(WayPoint point)
        {
            point.Last = null;
            lock (points)
            {
                points.Push(point);
            }
        }
    }
}
