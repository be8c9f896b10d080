using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The types that a variable may have, found by their type or by their name.
    /// </summary>
    public class StiTypesCollection
    {
        #region Fields
        private readonly List<StiType> types = new List<StiType>();
        #endregion

        #region Properties
        /// <summary>
        /// Gets the types as an array, in the order they were added (for filling lists).
        /// </summary>
        public StiType[] Items => types.ToArray();

        /// <summary>
        /// Gets the entry of the type; null when the type is not in the collection.
        /// </summary>
        public StiType this[Type type] => types.FirstOrDefault(t => t.Type == type);

        /// <summary>
        /// Gets the entry of the name; null when no type has that name.
        /// </summary>
        public StiType this[string name] => types.FirstOrDefault(t => t.Name == name);
        #endregion

        #region Methods
        public void Add(StiType type)
        {
            types.Add(type);
        }
        #endregion
    }
}
