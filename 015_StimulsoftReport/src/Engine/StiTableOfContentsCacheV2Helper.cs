/*
 * Records, while pages are processed, which page indices hold bookmark-tagged components and on
 * which page each registered pointer guid appears, so later lookups can answer by page index.
 * Guids must be registered before the pages holding them are processed; a guid seen on no
 * processed page stays unmapped. One lock guards all three collections, and Clear empties them
 * together.
 */
using Stimulsoft.Report.Components;
using System.Collections.Generic;

namespace Stimulsoft.Report.Engine
{
    internal class StiTableOfContentsCacheV2Helper
    {
        private readonly object syncRoot = new object();
        private readonly HashSet<string> pointerGuids = new HashSet<string>();
        private readonly Dictionary<string, int> pointerPageIndices = new Dictionary<string, int>();
        private readonly HashSet<int> pageIndicesWithEntries = new HashSet<int>();
        internal void RegisterPointer(string guid)
        {
            // Null or empty guids are ignored, so they can never be mapped to a page.
            if (string.IsNullOrEmpty(guid)) return;

            lock (this.syncRoot)
            {
                this.pointerGuids.Add(guid);
            }
        }

        internal void ProcessPage(StiPage page, int pageIndex)
        {
            if (page == null || pageIndex < 0) return;

            var components = page.GetComponents();
            // Adding the page lets its own tag and guid be checked along with its components.
            components.Add(page);

            lock (this.syncRoot)
            {
                foreach (StiComponent component in components)
                {
                    if (component.TagValue is StiBookmark)
                    {
                        this.pageIndicesWithEntries.Add(pageIndex);
                    }

                    if (!string.IsNullOrEmpty(component.Guid) && this.pointerGuids.Contains(component.Guid))
                    {
                        // A guid found on several pages keeps the last one processed; for example,
                        // page 2 then page 5 gives 5.
                        this.pointerPageIndices[component.Guid] = pageIndex;
                    }
                }
            }
        }

        internal bool IsPageWithEntries(int pageIndex)
        {
            lock (this.syncRoot)
            {
                return this.pageIndicesWithEntries.Contains(pageIndex);
            }
        }

        internal bool TryGetPointerPageIndex(string guid, out int pageIndex)
        {
            // Callers get -1 whenever the result is false.
            pageIndex = -1;
            if (string.IsNullOrEmpty(guid)) return false;

            lock (this.syncRoot)
            {
                return this.pointerPageIndices.TryGetValue(guid, out pageIndex);
            }
        }

        internal void Clear()
        {
            lock (this.syncRoot)
            {
                this.pointerGuids.Clear();
                this.pointerPageIndices.Clear();
                this.pageIndicesWithEntries.Clear();
            }
        }
    }
}
