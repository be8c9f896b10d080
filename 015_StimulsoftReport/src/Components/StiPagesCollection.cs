using System;
using System.Collections;
using System.Collections.Generic;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The pages of a report. A page added to the collection of a report belongs to that report.
    /// </summary>
    public class StiPagesCollection : CollectionBase, IEnumerable<StiPage>
    {
        #region IEnumerable<StiPage>
        public new IEnumerator<StiPage> GetEnumerator()
        {
            foreach (StiPage page in InnerList)
                yield return page;
        }
        #endregion

        #region Collection
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);

            if (report != null && value is StiPage page)
                page.Report = report;
        }

        protected override void OnValidate(object value)
        {
            base.OnValidate(value);

            if (!(value is StiPage))
                throw new ArgumentException("Only pages can be added to the collection.");
        }

        public void Add(StiPage page)
        {
            List.Add(page);
        }

        public void AddRange(StiPage[] pages)
        {
            foreach (var page in pages)
                Add(page);
        }

        public void AddRange(IEnumerable<StiPage> pages)
        {
            foreach (var page in pages)
                Add(page);
        }

        public void AddRange(StiPagesCollection pages)
        {
            foreach (StiPage page in pages)
                Add(page);
        }

        /// <summary>
        /// Adds the pages of a collection of components; components that are not pages are skipped.
        /// </summary>
        public void AddRange(StiComponentsCollection comps)
        {
            foreach (StiComponent comp in comps)
            {
                if (comp is StiPage page)
                    Add(page);
            }
        }

        /// <summary>
        /// Returns the page ready for reading. The pages of the collection are held in memory, so the page
        /// itself is returned.
        /// </summary>
        public StiPage GetPage(StiPage page)
        {
            return page;
        }

        public bool Contains(StiPage page)
        {
            return List.Contains(page);
        }

        public int IndexOf(StiPage page)
        {
            return List.IndexOf(page);
        }

        public void Insert(int index, StiPage page)
        {
            List.Insert(index, page);
        }

        public void Remove(StiPage page)
        {
            if (List.Contains(page))
                List.Remove(page);
        }

        public StiPage[] ToArray()
        {
            return (StiPage[])InnerList.ToArray(typeof(StiPage));
        }

        public List<StiPage> ToList()
        {
            var list = new List<StiPage>();
            foreach (StiPage page in InnerList)
                list.Add(page);
            return list;
        }

        /// <summary>
        /// Gets or sets whether the rendered pages are kept in a cache out of memory; the pages of this
        /// engine are kept in memory.
        /// </summary>
        public bool CacheMode { get; set; }

        /// <summary>
        /// Gets or sets whether the pages may be filled on demand (LoadPageFromCache) while CacheMode is set.
        /// </summary>
        public bool CanUseCacheMode { get; set; }

        /// <summary>
        /// Occurs the first time a page is asked for while CacheMode and CanUseCacheMode are set: its handler fills
        /// the page from where the pages are kept.
        /// </summary>
        public event EventHandler<StiSaveLoadPageEventArgs> LoadPageFromCache;

        private readonly HashSet<StiPage> loadedFromCache = new HashSet<StiPage>();

        public StiPage this[int index]
        {
            get
            {
                var page = (StiPage)List[index];
                if (CacheMode && CanUseCacheMode && LoadPageFromCache != null && loadedFromCache.Add(page))
                    LoadPageFromCache(this, new StiSaveLoadPageEventArgs(page, index));
                return page;
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Gets the page with the given name (the comparison ignores the case) or null.
        /// </summary>
        public StiPage this[string name]
        {
            get
            {
                if (name == null) return null;

                foreach (StiPage page in InnerList)
                {
                    if (string.Equals(page.Name, name, StringComparison.InvariantCultureIgnoreCase))
                        return page;
                }
                return null;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value which indicates that the collection holds at least one dashboard.
        /// </summary>
        public bool ContainsDashboards
        {
            get
            {
                foreach (StiPage page in InnerList)
                {
                    if (page is IStiDashboard) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets a value which indicates that the collection holds pages and all of them are dashboards.
        /// </summary>
        public bool ContainsOnlyDashboards
        {
            get
            {
                if (Count == 0) return false;

                foreach (StiPage page in InnerList)
                {
                    if (!(page is IStiDashboard)) return false;
                }
                return true;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sorts the pages by their priority; pages with equal priority keep their order.
        /// </summary>
        public void SortByPriority()
        {
            var indexed = new List<KeyValuePair<int, StiPage>>();
            for (var index = 0; index < Count; index++)
                indexed.Add(new KeyValuePair<int, StiPage>(index, this[index]));

            indexed.Sort((x, y) =>
            {
                var result = x.Value.Priority.CompareTo(y.Value.Priority);
                return result != 0 ? result : x.Key.CompareTo(y.Key);
            });

            InnerList.Clear();
            foreach (var pair in indexed)
                InnerList.Add(pair.Value);
        }
        #endregion

        #region Fields
        private StiReport report;
        #endregion

        #region Constructors
        public StiPagesCollection() : this(null)
        {
        }

        public StiPagesCollection(StiReport report)
        {
            this.report = report;
        }
        #endregion
    }
}
