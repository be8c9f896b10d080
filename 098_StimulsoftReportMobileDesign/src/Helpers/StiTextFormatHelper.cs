using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// The text format of a component as the mobile designer's client reads and sends it: "type" (the format service's
    /// class name) and the service's own settings (its public writable properties of simple types, by name).
    /// </summary>
    internal static class StiTextFormatHelper
    {
        /// <summary>
        /// Returns the format as an object for the client.
        /// </summary>
        public static Hashtable GetTextFormatItem(StiFormatService format)
        {
            var item = new Hashtable();
            if (format == null) return item;

            item["type"] = format.GetType().Name;
            foreach (var property in GetSettings(format.GetType()))
            {
                var value = property.GetValue(format, null);
                item[property.Name] = value is Enum ? value.ToString() : value;
            }
            return item;
        }

        /// <summary>
        /// Makes the format service that the client's object names and gives it the object's settings; an unknown
        /// type gives the general format.
        /// </summary>
        public static StiFormatService GetFormatService(Hashtable item)
        {
            var typeName = item?["type"] as string;
            var type = string.IsNullOrEmpty(typeName) ? null : typeof(StiFormatService).Assembly.GetType(typeof(StiFormatService).Namespace + "." + typeName);
            var format = (type != null && typeof(StiFormatService).IsAssignableFrom(type) ? Activator.CreateInstance(type) : new StiGeneralFormatService()) as StiFormatService;

            foreach (var property in GetSettings(format.GetType()))
            {
                if (!item.ContainsKey(property.Name) || item[property.Name] == null) continue;

                var value = item[property.Name];
                var propertyType = property.PropertyType;
                property.SetValue(format, propertyType.IsEnum
                    ? Enum.Parse(propertyType, value.ToString())
                    : Convert.ChangeType(value, propertyType, System.Globalization.CultureInfo.InvariantCulture), null);
            }
            return format;
        }

        private static PropertyInfo[] GetSettings(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 &&
                            (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string) || p.PropertyType == typeof(decimal)))
                .ToArray();
        }
    }
}
