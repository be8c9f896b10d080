using System.Collections.Generic;

namespace Stimulsoft.Database
{
    /// <summary>
    /// The parse paths that stand at one place of the grammar. CopyFrom and AddFrom copy the paths of
    /// another list (each path here is its own), MoveFrom takes them over and leaves the other list empty.
    /// </summary>
    public class WayPointList
    {
        private readonly List<WayPoint> items = new List<WayPoint>();

        public int Count
        {
            get { return items.Count; }
        }

        public WayPoint this[int index]
        {
            get { return items[index]; }
        }

        public void Add(WayPoint point)
        {
            items.Add(point);
        }

        public void Clear()
        {
            foreach (var point in items)
                Helpers.WayPointCache.Put(point);
            items.Clear();
        }

        public void CopyFrom(WayPointList source)
        {
            Clear();
            AddFrom(source);
        }

        public void AddFrom(WayPointList source)
        {
            foreach (var point in source.items)
            {
                var copy = Helpers.WayPointCache.Get();
                copy.Assign(point);
                items.Add(copy);
            }
        }

        public void MoveFrom(WayPointList source)
        {
            Clear();
            items.AddRange(source.items);
            source.items.Clear();
        }

        /// <summary>
        /// Keeps only the paths that the predicate accepts.
        /// </summary>
        internal void RemoveWhere(System.Predicate<WayPoint> match)
        {
            int kept = 0;
            for (int index = 0; index < items.Count; index++)
            {
                var point = items[index];
                if (match(point))
                    Helpers.WayPointCache.Put(point);
                else
                    items[kept++] = point;
            }
            items.RemoveRange(kept, items.Count - kept);
        }
    }
}
