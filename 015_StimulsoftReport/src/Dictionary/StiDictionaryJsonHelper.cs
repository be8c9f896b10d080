#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Newtonsoft.Json.Linq;
using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Helps the items of the dictionary to read their JSON: creates the items of a collection by their "Ident"
    /// (the class name) and turns types into names and back.
    /// </summary>
    internal static class StiDictionaryJsonHelper
    {
        #region Methods
        /// <summary>
        /// Creates the items of a JSON collection ("0", "1"...): each item names its class by "Ident"
        /// (the default type when it has none) and reads the rest of its item itself.
        /// </summary>
        public static List<T> CreateItems<T>(JObject jCollection, Type defaultType = null) where T : class
        {
            var items = new List<T>();
            if (jCollection == null) return items;

            foreach (var jItem in jCollection.Properties().Select(p => p.Value).OfType<JObject>())
            {
                var ident = jItem["Ident"]?.ToString();
                var type = string.IsNullOrEmpty(ident) ? defaultType : StiReport.FindJsonType(ident, typeof(T));
                if (type == null)
                    type = GetUndefinedType(typeof(T));

                if (type == null)
                    throw new TypeLoadException($"The class '{ident}' of a dictionary item in the JSON template is not found.");

                var item = (T)Activator.CreateInstance(type);
                (item as IStiJsonReportObject)?.LoadFromJsonObject(jItem);
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Returns the class which stands for items of an unknown kind: databases and data sources of unknown
        /// kinds are kept (and saved back) as undefined items.
        /// </summary>
        private static Type GetUndefinedType(Type baseType)
        {
            if (baseType == typeof(StiDataSource)) return typeof(StiUndefinedDataSource);
            if (baseType == typeof(PriviVel)) return typeof(StiUndefinedDatabase);
            return null;
        }

        /// <summary>
        /// Returns the name under which a type is written.
        /// </summary>
        public static string GetTypeName(Type type)
        {
            return type?.ToString();
        }

        /// <summary>
        /// Returns the type with the written name; object when it is not found.
        /// </summary>
        public static Type GetType(string typeName)
        {
            return string.IsNullOrEmpty(typeName) ? typeof(object) : StiTypeFinder.GetType(typeName) ?? typeof(object);
        }
        #endregion
    }
}
