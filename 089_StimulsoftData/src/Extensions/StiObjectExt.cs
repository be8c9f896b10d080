using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Data.Extensions
{
    /// <summary>
    /// Reads an object as a list (the property grid's converters show lists of meters or items).
    /// </summary>
    public static class StiObjectExt
    {
        #region Methods
        /// <summary>
        /// True for a list or an array; a string is not a list.
        /// </summary>
        public static bool IsList(this object value)
        {
            return value is IEnumerable && !(value is string);
        }

        /// <summary>
        /// The items of a list; an empty list for anything that is not one.
        /// </summary>
        public static List<object> ToList(this object value)
        {
            return value.IsList() ? ((IEnumerable)value).Cast<object>().ToList() : new List<object>();
        }
        #endregion
    }
}
