using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Wraps a type so that lists show it by its short C# name ("int", "string", "DateTime?").
    /// </summary>
    public class StiTypeWrapper
    {
        #region Fields
        private static readonly Dictionary<Type, string> names = new Dictionary<Type, string>
        {
            { typeof(bool), "bool" },
            { typeof(byte), "byte" },
            { typeof(char), "char" },
            { typeof(decimal), "decimal" },
            { typeof(double), "double" },
            { typeof(float), "float" },
            { typeof(int), "int" },
            { typeof(long), "long" },
            { typeof(object), "object" },
            { typeof(sbyte), "sbyte" },
            { typeof(short), "short" },
            { typeof(string), "string" },
            { typeof(uint), "uint" },
            { typeof(ulong), "ulong" },
            { typeof(ushort), "ushort" }
        };
        #endregion

        #region Properties
        public Type Type { get; }

        /// <summary>
        /// Gets the types that data columns and variables may have, without their nullable forms.
        /// </summary>
        public static Type[] SimpleTypes { get; } =
        {
            typeof(bool),
            typeof(byte),
            typeof(byte[]),
            typeof(char),
            typeof(DateTime),
            typeof(DateTimeOffset),
            typeof(decimal),
            typeof(double),
            typeof(Guid),
            typeof(short),
            typeof(int),
            typeof(long),
            typeof(sbyte),
            typeof(float),
            typeof(string),
            typeof(TimeSpan),
            typeof(ushort),
            typeof(uint),
            typeof(ulong),
            typeof(Image),
            typeof(object)
        };

        private static Type[] BaseTypes { get; } =
        {
            typeof(bool),
            typeof(DateTime),
            typeof(decimal),
            typeof(double),
            typeof(long),
            typeof(string)
        };
        #endregion

        #region Methods
        /// <summary>
        /// Returns wrappers for the simple types followed by the nullable forms of the value types
        /// among them.
        /// </summary>
        public static StiTypeWrapper[] GetTypeWrappers()
        {
            var types = SimpleTypes.ToList();
            types.AddRange(SimpleTypes
                .Where(t => t.IsValueType)
                .Select(t => typeof(Nullable<>).MakeGenericType(t)));

            return types.Select(t => new StiTypeWrapper(t)).ToArray();
        }

        /// <summary>
        /// Returns wrappers for the few types that data transformations work with.
        /// </summary>
        public static StiTypeWrapper[] GetBaseTypeWrappers()
        {
            return BaseTypes.Select(t => new StiTypeWrapper(t)).ToArray();
        }

        public static string ToString(Type type)
        {
            if (type == null) return string.Empty;

            var underlyingType = Nullable.GetUnderlyingType(type);
            if (underlyingType != null) return ToString(underlyingType) + "?";

            if (type.IsArray) return ToString(type.GetElementType()) + "[]";

            string name;
            return names.TryGetValue(type, out name) ? name : type.Name;
        }

        public override string ToString()
        {
            return ToString(Type);
        }
        #endregion

        #region Constructors
        public StiTypeWrapper(Type type)
        {
            this.Type = type;
        }
        #endregion
    }
}
