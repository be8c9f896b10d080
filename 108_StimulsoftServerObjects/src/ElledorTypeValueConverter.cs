/*
 * Converts types and values to and from strings so they can be stored as text and read back.
 * Built-in primitives and the Range and List types map to short names, and all other types map to
 * their full names; ConvertStringToType reverses this case-insensitively. Values are written with
 * en-US number formatting, as tick counts for dates and time spans, and with a Metafile or Image
 * prefix before encoded images. ConvertStringToValue reads them back under a temporarily switched
 * culture and falls back to defaults or to the raw string when the input is empty or unparseable.
 */
using System;
using System.Drawing.Imaging;
using System.Globalization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Class describes the converter.
    /// </summary>
    internal static class StiTypeValueConverter
    {
        #region Methods
        /// <summary>
        /// Converts type to string.
        /// </summary>
        /// <param name="type">A type to be converted.</param>
        /// <returns>A resulted string.</returns>
        internal static string ConvertTypeToString(Type type)
        {
            // A null type is written as the literal "null", which ConvertStringToType maps back to
            // null.
            if (type == null) return "null";

            // Each short name here has a matching lowercase check in ConvertStringToType; for
            // example typeof(DateTime) gives "DateTime", which is read back through "datetime". A
            // type added here needs an entry in both methods to round-trip.
            if (type == typeof(string)) return "string";
            if (type == typeof(bool)) return "bool";
            if (type == typeof(byte)) return "byte";
            if (type == typeof(sbyte)) return "sbyte";
            if (type == typeof(ushort)) return "ushort";
            if (type == typeof(short)) return "short";
            if (type == typeof(uint)) return "uint";
            if (type == typeof(int)) return "int";
            if (type == typeof(ulong)) return "ulong";
            if (type == typeof(long)) return "long";
            if (type == typeof(float)) return "float";
            if (type == typeof(double)) return "double";
            if (type == typeof(decimal)) return "decimal";
            if (type == typeof(char)) return "char";
            if (type == typeof(TimeSpan)) return "TimeSpan";
            if (type == typeof(DateTime)) return "DateTime";
            if (type == typeof(Guid)) return "Guid";
            if (type == typeof(System.Drawing.Image)) return "Image";
            if (type == typeof(object)) return "object";

            if (type == typeof(CharRange)) return "CharRange";
            if (type == typeof(DateTimeRange)) return "DateTimeRange";
            if (type == typeof(TimeSpanRange)) return "TimeSpanRange";
            if (type == typeof(DecimalRange)) return "DecimalRange";
            if (type == typeof(FloatRange)) return "FloatRange";
            if (type == typeof(DoubleRange)) return "DoubleRange";
            if (type == typeof(ByteRange)) return "ByteRange";
            if (type == typeof(ShortRange)) return "ShortRange";
            if (type == typeof(IntRange)) return "IntRange";
            if (type == typeof(LongRange)) return "LongRange";
            if (type == typeof(GuidRange)) return "GuidRange";
            if (type == typeof(StringRange)) return "StringRange";

            if (type == typeof(BoolList)) return "BoolList";
            if (type == typeof(CharList)) return "CharList";
            if (type == typeof(DateTimeList)) return "DateTimeList";
            if (type == typeof(TimeSpanList)) return "TimeSpanList";
            if (type == typeof(DecimalList)) return "DecimalList";
            if (type == typeof(FloatList)) return "FloatList";
            if (type == typeof(DoubleList)) return "DoubleList";
            if (type == typeof(ByteList)) return "ByteList";
            if (type == typeof(ShortList)) return "ShortList";
            if (type == typeof(IntList)) return "IntList";
            if (type == typeof(LongList)) return "LongList";
            if (type == typeof(GuidList)) return "GuidList";
            if (type == typeof(StringList)) return "StringList";

            // Other types use their full name, e.g. "System.Collections.Hashtable".
            // ConvertStringToType hands that name to StiTypeFinder.
            return type.ToString();
        }

        /// <summary>
        /// Converts string to type.
        /// </summary>
        /// <param name="type">A type to be converted.</param>
        /// <returns>A resulted type.</returns>
        internal static Type ConvertStringToType(string type)
        {
            // Only the exact lowercase "null" is treated as null; other casings continue to the
            // checks below.
            if (type == "null" || type == null) return null;
            // Lowercasing makes the short names case-insensitive, so "Int", "INT" and "int" all
            // give typeof(int).
            var checkType = type.ToLower();

            if (checkType == "string") return typeof(string);
            if (checkType == "bool") return typeof(bool);
            if (checkType == "byte") return typeof(byte);
            if (checkType == "sbyte") return typeof(sbyte);
            if (checkType == "ushort") return typeof(ushort);
            if (checkType == "short") return typeof(short);
            if (checkType == "uint") return typeof(uint);
            if (checkType == "int") return typeof(int);
            if (checkType == "ulong") return typeof(ulong);
            if (checkType == "long") return typeof(long);
            if (checkType == "float") return typeof(float);
            if (checkType == "double") return typeof(double);
            if (checkType == "decimal") return typeof(decimal);
            if (checkType == "char") return typeof(char);
            if (checkType == "timespan") return typeof(TimeSpan);
            if (checkType == "datetime") return typeof(DateTime);
            if (checkType == "guid") return typeof(Guid);
            if (checkType == "image") return typeof(System.Drawing.Image);
            if (checkType == "object") return typeof(object);
            
            if (checkType == "charrange") return typeof(CharRange);
            if (checkType == "datetimerange") return typeof(DateTimeRange);
            if (checkType == "timespanrange") return typeof(TimeSpanRange);
            if (checkType == "decimalrange") return typeof(DecimalRange);
            if (checkType == "floatrange") return typeof(FloatRange);
            if (checkType == "doublerange") return typeof(DoubleRange);
            if (checkType == "byterange") return typeof(ByteRange);
            if (checkType == "shortrange") return typeof(ShortRange);
            if (checkType == "intrange") return typeof(IntRange);
            if (checkType == "longrange") return typeof(LongRange);
            if (checkType == "guidrange") return typeof(GuidRange);
            if (checkType == "stringrange") return typeof(StringRange);

            if (checkType == "boollist") return typeof(BoolList);
            if (checkType == "charlist") return typeof(CharList);
            if (checkType == "datetimelist") return typeof(DateTimeList);
            if (checkType == "timespanlist") return typeof(TimeSpanList);
            if (checkType == "decimallist") return typeof(DecimalList);
            if (checkType == "floatlist") return typeof(FloatList);
            if (checkType == "doublelist") return typeof(DoubleList);
            if (checkType == "bytelist") return typeof(ByteList);
            if (checkType == "shortlist") return typeof(ShortList);
            if (checkType == "intlist") return typeof(IntList);
            if (checkType == "longlist") return typeof(LongList);
            if (checkType == "guidlist") return typeof(GuidList);
            if (checkType == "stringlist") return typeof(StringList);

            // Names not listed above are resolved by StiTypeFinder with their original casing.
            // Any exception there gives null instead of propagating.
            try
            {
                return StiTypeFinder.GetType(type);
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Converts a value to string.
        /// </summary>
        /// <param name="value">A value to be converted.</param>
        /// <returns>A resulted string.</returns>
        internal static string ConvertValueToString(object value)
        {
            // A null value becomes the text "null". Below, floats, doubles and decimals use en-US
            // so the decimal separator is a dot (1.5 gives "1.5"), and DateTime and TimeSpan are
            // written as tick counts, e.g. one second as "10000000".
            if (value == null) return "null";

            // Metafile derives from System.Drawing.Image, so it has to be tested first; otherwise
            // metafiles would take the Image branch and its bitmap encoding.
            if (value is Metafile)
            {
                // ConvertStringToValue strips the prefixes "Metafile" (8 characters) and "Image"
                // (5 characters) to choose the matching decoder.
                return $"Metafile{StiMetafileConverter.MetafileToString((Metafile)value)}";
            }
            else if (value is System.Drawing.Image)
                return $"Image{Convert.ToBase64String(StiImageConverter.ImageToBytes((System.Drawing.Image)value))}";

            else if (value is float)
                return ((float)value).ToString(CultureInfo.CreateSpecificCulture("en-US"));

            else if (value is double)
                return ((double)value).ToString(CultureInfo.CreateSpecificCulture("en-US"));

            else if (value is decimal)
                return ((decimal)value).ToString(CultureInfo.CreateSpecificCulture("en-US"));

            else if (value is DateTime)
                return ((DateTime)value).Ticks.ToString(CultureInfo.InvariantCulture);

            else if (value is TimeSpan)
                return ((TimeSpan)value).Ticks.ToString(CultureInfo.InvariantCulture);

            else
                return value.ToString();
        }

        /// <summary>
        /// Converts a string to value.
        /// </summary>
        /// <param name="type">A type of value.</param>
        /// <param name="value">A string to be converted.</param>
        /// <returns>A resulted value.</returns>
        internal static object ConvertStringToValue(Type type, string value)
        {
            // The current culture is captured first so that the finally block can restore it on
            // every path, including the early null-type return and any exception.
            object cultureInfo = StiCultureHelper.SaveCulture();

            try
            {
                if (type == null) return null;

                // Parses below that take no explicit culture run under whatever culture
                // SetEnCulture installs.
                StiCultureHelper.SetEnCulture();

                // The literal "null" stays a string when the target is string and becomes null for
                // every other type.
                if (value == "null") return type == typeof(string) ? value : null;

                if (type == typeof(string)) return value;
                // Empty or null text gives the type's default instead of throwing: false, 0, a
                // space for char, TimeSpan.Zero, DateTime.Today or Guid.Empty. bool.Parse accepts
                // only True or False in any casing, so "yes" throws and the catch returns "yes"
                // itself.
                if (type == typeof(bool)) return !string.IsNullOrEmpty(value) && bool.Parse(value);
                if (type == typeof(byte)) return string.IsNullOrEmpty(value) ? (byte)0 : byte.Parse(value);
                if (type == typeof(sbyte)) return string.IsNullOrEmpty(value) ? (sbyte)0 : sbyte.Parse(value);
                if (type == typeof(ushort)) return string.IsNullOrEmpty(value) ? (ushort)0 : ushort.Parse(value);
                if (type == typeof(short)) return string.IsNullOrEmpty(value) ? (short)0 : short.Parse(value);
                if (type == typeof(uint)) return string.IsNullOrEmpty(value) ? (uint)0 : uint.Parse(value);
                if (type == typeof(int)) return string.IsNullOrEmpty(value) ? (int)0 : int.Parse(value);
                if (type == typeof(ulong)) return string.IsNullOrEmpty(value) ? (ulong)0 : ulong.Parse(value);
                if (type == typeof(long)) return string.IsNullOrEmpty(value) ? (long)0 : long.Parse(value);
                if (type == typeof(float)) return string.IsNullOrEmpty(value) ? (float)0 : float.Parse(value, CultureInfo.CreateSpecificCulture("en-US"));
                if (type == typeof(double)) return string.IsNullOrEmpty(value) ? (double)0 : double.Parse(value, CultureInfo.CreateSpecificCulture("en-US"));
                if (type == typeof(decimal)) return string.IsNullOrEmpty(value) ? 0.0M : decimal.Parse(value, CultureInfo.CreateSpecificCulture("en-US"));
                if (type == typeof(char)) return string.IsNullOrEmpty(value) ? (char)' ' : char.Parse(value);
                // TimeSpan and DateTime are read as tick counts, matching ConvertValueToString:
                // "10000000" gives a one-second TimeSpan.
                if (type == typeof(TimeSpan)) return string.IsNullOrEmpty(value) ? TimeSpan.Zero : new TimeSpan(long.Parse(value));
                if (type == typeof(DateTime)) return string.IsNullOrEmpty(value) ? DateTime.Today : new DateTime(long.Parse(value));
                if (type == typeof(Guid)) return string.IsNullOrEmpty(value) ? Guid.Empty : Guid.Parse(value);
                // IsAssignableFrom also accepts Image subclasses as the target type. Text without
                // either prefix yields null.
                if (typeof(System.Drawing.Image).IsAssignableFrom(type))
                {
                    if (value.StartsWith("Metafile"))
                    {
                        return StiMetafileConverter.StringToMetafile(value.Substring(8));
                    }
                    else if (value.StartsWith("Image"))
                    {
                        return StiImageConverter.StringToImage(value.Substring(5));
                    }

                    return null;
                }
                // For object, non-empty text yields only a fresh, empty object, and the text
                // itself is discarded.
                if (type == typeof(object)) return string.IsNullOrEmpty(value) ? null : new object();

                // Any other type, including ranges and lists, gets a fresh instance from
                // StiActivator; the value text is not read.
                return StiActivator.CreateObject(type);
            }
            catch
            {
                // Any parse failure, including overflow such as "300" for byte, returns the
                // original string, so a caller can receive a string instead of the requested type.
                return value;
            }
            finally
            {
                StiCultureHelper.RestoreCulture(cultureInfo);
            }
        }
        #endregion
    }
}
