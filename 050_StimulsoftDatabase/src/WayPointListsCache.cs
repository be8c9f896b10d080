using System.Collections.Generic;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Keeps lists of parse paths that are no longer used; a list comes back from Get empty.
    /// </summary>
    public class WayPointListsCache
    {
        private readonly Stack<WayPointList> lists = new Stack<WayPointList>();

        public WayPointList Get()
        {
            lock (lists)
            {
                return lists.Count > 0 ? lists.Pop() : new WayPointList();
            }
        }

        public void Put(WayPointList list)
        {
            list.Clear();
            lock (lists)
            {
                lists.Push(list);
            }
        }
    }
}
