using System;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
    /// <summary>
    /// The collection helper of the Json utilities that the designer's editors call (the package keeps its own internal).
    /// </summary>
    public static class CollectionUtils
    {
        /// <summary>
        /// Returns the index of the first item that matches the predicate, or -1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> collection, Func<T, bool> predicate)
        {
            var index = 0;
            foreach (var item in collection)
            {
                if (predicate(item))
                    return index;

                index++;
            }
            return -1;
        }
    }
}
