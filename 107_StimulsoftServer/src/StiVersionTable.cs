/*
 * Base for tables that hold several versions per item key. Subclasses supply how versions are read
 * and counted. DeleteAll and Any are built on top of FetchAll and GetLast.
 */
using Stimulsoft.Base;
using System.Collections.Generic;

namespace Stimulsoft.Server
{
    #region StiVersionTable<T>

    internal abstract class StiVersionTable<T> : StiTable<T>
        where T : StiKeyObject
    {
        #region Methods

        public abstract T Get(string itemKey, int index);

        public abstract T GetLast(string itemKey);

        public abstract List<T> FetchAll(string itemKey);

        /// <summary>
        /// Deletes each version separately through Delete(string), so any override of that method
        /// runs for every version. A null list is skipped.
        /// </summary>
        public virtual void DeleteAll(string itemKey)
        {
            var items = FetchAll(itemKey);

            items?.ForEach(e => Delete(e.Key));
        }

        public abstract int CountAll(string itemKey);

        /// <summary>
        /// True when the item has a latest version, so it costs one GetLast call.
        /// </summary>
        public bool Any(string itemKey)
        {
            return GetLast(itemKey) != null;
        }

        #endregion
    }

    #endregion
}
