#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Helps to read registered objects as business objects: their items and their properties (columns).
    /// </summary>
    public static class StiBusinessObjectHelper
    {
        #region Methods
        /// <summary>
        /// Returns an enumerator over the items of a list.
        /// </summary>
        public static IEnumerator GetEnumeratorFromIEnumerable(IEnumerable value)
        {
            return value?.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator with one item: the object itself.
        /// </summary>
        public static IEnumerator GetEnumeratorFromClass(object value)
        {
            return new[] { value }.GetEnumerator();
        }

        /// <summary>
        /// Returns the items of a registered object: the items of a list, or the object itself.
        /// </summary>
        public static IEnumerable<object> GetItems(object value)
        {
            if (value == null) return new object[0];

            if (value is IEnumerable enumerable && !(value is string))
                return enumerable.Cast<object>().Where(i => i != null);

            return new[] { value };
        }

        /// <summary>
        /// Returns the type of the items of a registered object: the item type of a typed list, the type of
        /// the first item of an untyped list, or the type of the object.
        /// </summary>
        public static Type GetItemType(object value)
        {
            if (value == null) return null;
            if (!(value is IEnumerable) || value is string) return value.GetType();

            var type = value.GetType();
            var enumerableType = type.GetInterfaces().Concat(new[] { type })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));

            var itemType = enumerableType?.GetGenericArguments()[0];
            if (itemType == null || itemType == typeof(object))
                itemType = GetItems(value).FirstOrDefault()?.GetType();

            return itemType;
        }

        /// <summary>
        /// Returns the properties of the items of a registered object.
        /// </summary>
        public static List<PropertyDescriptor> GetProperties(object value)
        {
            var itemType = GetItemType(value);
            if (itemType == null) return new List<PropertyDescriptor>();

            return TypeDescriptor.GetProperties(itemType).Cast<PropertyDescriptor>().ToList();
        }

        /// <summary>
        /// Returns the columns of a registered object (or of the data that holds it, as a business object's data): a column
        /// for each property of its items. Without allColumns only the properties whose values can be shown as data (see
        /// IsDataColumn) are taken.
        /// </summary>
        public static StiDataColumnsCollection GetColumnsFromData(object data, bool allColumns)
        {
            var columns = new StiDataColumnsCollection();
            if (data is StiData stiData) data = stiData.Data;

            foreach (var property in GetProperties(data))
            {
                if (!allColumns && !IsDataColumn(property.PropertyType)) continue;

                columns.Add(new StiDataColumn(property.Name, property.Name, property.Name, property.PropertyType));
            }
            return columns;
        }

        /// <summary>
        /// Returns true when values of the type are data (numbers, strings, dates, booleans, images...),
        /// and false for objects and lists, which are business objects themselves.
        /// </summary>
        public static bool IsDataColumn(Type type)
        {
            if (type == null) return false;

            type = Nullable.GetUnderlyingType(type) ?? type;

            return type.IsPrimitive || type.IsEnum ||
                type == typeof(string) || type == typeof(decimal) ||
                type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) ||
                type == typeof(Guid) || type == typeof(byte[]) ||
                typeof(Image).IsAssignableFrom(type);
        }
        #endregion
    }
}
