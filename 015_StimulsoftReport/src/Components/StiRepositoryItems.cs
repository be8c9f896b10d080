using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A small store of property values keyed by objects: a value equal to its default is not kept,
    /// so components hold only the values that differ from the defaults.
    /// </summary>
    public class StiRepositoryItems : ICloneable
    {
        #region ICloneable
        /// <summary>
        /// Returns a store with the same values; values that can be cloned are cloned.
        /// </summary>
        public object Clone()
        {
            var items = new StiRepositoryItems();
            foreach (var pair in values)
                items.values[pair.Key] = pair.Value is ICloneable cloneable ? cloneable.Clone() : pair.Value;
            return items;
        }
        #endregion

        #region Fields
        private readonly Dictionary<object, object> values = new Dictionary<object, object>();
        #endregion

        #region Methods
        /// <summary>
        /// Returns the value kept for the key or the default value.
        /// </summary>
        public object Get(object key, object defaultValue)
        {
            return values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        /// <summary>
        /// Keeps the value for the key; a value equal to the default removes the key.
        /// </summary>
        public void Set(object key, object value, object defaultValue)
        {
            if (Equals(value, defaultValue))
                values.Remove(key);
            else
                values[key] = value;
        }

        public bool GetBool(object key, bool defaultValue)
        {
            return (bool)Get(key, defaultValue);
        }

        public void SetBool(object key, bool value, bool defaultValue)
        {
            Set(key, value, defaultValue);
        }

        /// <summary>
        /// Gets the number of the kept values.
        /// </summary>
        public int Count => values.Count;
        #endregion
    }
}
