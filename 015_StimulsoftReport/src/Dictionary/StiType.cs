using System;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// A type that a variable may have, shown in lists by its name ("int", "DateTime?", "StringList").
    /// </summary>
    public class StiType
    {
        #region Fields
        /// <summary>
        /// The base types of variables with their list and range types (null where the engine has none).
        /// </summary>
        private static readonly Type[][] baseTypes =
        {
            new[] { typeof(string), typeof(StringList), typeof(StringRange) },
            new[] { typeof(float), typeof(FloatList), typeof(FloatRange) },
            new[] { typeof(double), typeof(DoubleList), typeof(DoubleRange) },
            new[] { typeof(decimal), typeof(DecimalList), typeof(DecimalRange) },
            new[] { typeof(DateTime), typeof(DateTimeList), typeof(DateTimeRange) },
            new[] { typeof(TimeSpan), typeof(TimeSpanList), typeof(TimeSpanRange) },
            new[] { typeof(sbyte), null, null },
            new[] { typeof(byte), typeof(ByteList), typeof(ByteRange) },
            new[] { typeof(byte[]), null, null },
            new[] { typeof(short), typeof(ShortList), typeof(ShortRange) },
            new[] { typeof(ushort), null, null },
            new[] { typeof(int), typeof(IntList), typeof(IntRange) },
            new[] { typeof(uint), null, null },
            new[] { typeof(long), typeof(LongList), typeof(LongRange) },
            new[] { typeof(ulong), null, null },
            new[] { typeof(bool), typeof(BoolList), null },
            new[] { typeof(char), typeof(CharList), typeof(CharRange) },
            new[] { typeof(Guid), typeof(GuidList), typeof(GuidRange) },
            new[] { typeof(object), null, null },
            new[] { typeof(Image), null, null }
        };
        #endregion

        #region Properties
        public string Name { get; }

        public Type Type { get; }
        #endregion

        #region Methods
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Returns the base types of variables, without their nullable, list and range forms.
        /// </summary>
        public static StiType[] GetBaseTypes()
        {
            return baseTypes.Select(t => new StiType(t[0])).ToArray();
        }

        /// <summary>
        /// Returns every type a variable may have: each base type, its nullable form, its list and its range.
        /// </summary>
        public static StiTypesCollection GetTypes()
        {
            var types = new StiTypesCollection();

            foreach (var row in baseTypes)
                types.Add(new StiType(row[0]));

            foreach (var row in baseTypes.Where(t => t[0].IsValueType))
                types.Add(new StiType(typeof(Nullable<>).MakeGenericType(row[0])));

            foreach (var row in baseTypes.Where(t => t[1] != null))
                types.Add(new StiType(row[1]));

            foreach (var row in baseTypes.Where(t => t[2] != null))
                types.Add(new StiType(row[2]));

            return types;
        }

        /// <summary>
        /// Splits a variable's type into its base type and the mode in which it holds it.
        /// </summary>
        public static Type GetTypeModeFromType(Type type, out StiTypeMode typeMode)
        {
            typeMode = StiTypeMode.Value;
            if (type == null)
                return null;

            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                typeMode = StiTypeMode.NullableValue;
                return underlying;
            }

            var listRow = baseTypes.FirstOrDefault(t => t[1] == type);
            if (listRow != null)
            {
                typeMode = StiTypeMode.List;
                return listRow[0];
            }

            var rangeRow = baseTypes.FirstOrDefault(t => t[2] == type);
            if (rangeRow != null)
            {
                typeMode = StiTypeMode.Range;
                return rangeRow[0];
            }

            return type;
        }

        /// <summary>
        /// Returns the type that holds the base type in the mode; the base type itself where the mode has no form of it.
        /// </summary>
        public static Type GetTypeFromTypeMode(Type type, StiTypeMode typeMode)
        {
            if (type == null)
                return null;

            var row = baseTypes.FirstOrDefault(t => t[0] == type);
            switch (typeMode)
            {
                case StiTypeMode.NullableValue:
                    return type.IsValueType ? typeof(Nullable<>).MakeGenericType(type) : type;

                case StiTypeMode.List:
                    return row?[1] ?? type;

                case StiTypeMode.Range:
                    return row?[2] ?? type;

                default:
                    return type;
            }
        }
        #endregion

        public StiType(Type type)
        {
            this.Type = type;
            this.Name = StiTypeWrapper.ToString(type);
        }
    }
}
