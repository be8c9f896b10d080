using System;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The base of objects that are kept and passed as JSON text.
    /// </summary>
    public abstract class StiObject : ICloneable
    {
        #region Methods
        /// <summary>
        /// Returns the JSON text of the object; properties that hold their default values are
        /// left out.
        /// </summary>
        public virtual string SaveToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.None, GetSettings());
        }

        /// <summary>
        /// Fills the object from JSON text written by SaveToString.
        /// </summary>
        public virtual void LoadFromString(string text)
        {
            if (string.IsNullOrEmpty(text)) return;

            JsonConvert.PopulateObject(text, this, GetSettings());
        }

        /// <summary>
        /// Returns a shallow copy of the object.
        /// </summary>
        /// <summary>
        /// Sets each writable property back to its DefaultValue, or to the default of its type when it
        /// has none, so values that a load does not name do not keep earlier ones.
        /// </summary>
        protected virtual void ResetProperties()
        {
            foreach (var property in GetType().GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                var attr = property.GetCustomAttributes(typeof(DefaultValueAttribute), true).FirstOrDefault() as DefaultValueAttribute;
                var value = attr != null ? attr.Value : property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null;
                property.SetValue(this, value, null);
            }
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        private static JsonSerializerSettings GetSettings()
        {
            return new JsonSerializerSettings
            {
                DefaultValueHandling = DefaultValueHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                TypeNameHandling = TypeNameHandling.Auto,
                ObjectCreationHandling = ObjectCreationHandling.Replace
            };
        }
        #endregion
    }
}
