/*
 * Turns types and values into short strings for saving and back again when loading. The two type
 * methods share a fixed table of names for primitives, Image and the Range and List types, and
 * fall back to the full type name, which is resolved through StiTypeFinder. ConvertValueToString
 * writes numbers in en-US format, dates and time spans as ticks and images as prefixed strings.
 * ConvertStringToValue reads those formats back from the stored type. Each pair must keep matching
 * names and formats, or saved data will not load.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;

namespace Stimulsoft.TaskScheduler.SaveLoad.Helpers
{
	internal static class StiTypeValueConverter
	{
		#region Type

		/// <summary>
		/// Every name returned here must have a matching branch in ConvertStringToType, and a null
		/// type is written as the literal "null".
		/// </summary>
		internal static string ConvertTypeToString(Type type)
		{
			if (type == null) return "null";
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
			if (type == typeof(Image)) return "Image";
			if (type == typeof(object)) return "object";

			#region SaveLoad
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
			#endregion

			// Any other type is written as its full name, e.g. System.Text.StringBuilder, which
			// ConvertStringToType resolves through StiTypeFinder.
			return type.ToString();
		}

		internal static Type ConvertStringToType(string type)
		{
			// Both a null string and the literal "null" give null, which matches how a null type
			// is written.
			if (type == "null" || type == null) return null;
			if (type == "string") return typeof(string);
			if (type == "bool") return typeof(bool);
			if (type == "byte") return typeof(byte);
			if (type == "sbyte") return typeof(sbyte);
			if (type == "ushort") return typeof(ushort);
			if (type == "short") return typeof(short);
			if (type == "uint") return typeof(uint);
			if (type == "int") return typeof(int);
			if (type == "ulong") return typeof(ulong);
			if (type == "long") return typeof(long);
			if (type == "float") return typeof(float);
			if (type == "double") return typeof(double);
			if (type == "decimal") return typeof(decimal);
			if (type == "char") return typeof(char);
			if (type == "TimeSpan") return typeof(TimeSpan);
			if (type == "DateTime") return typeof(DateTime);
			if (type == "Guid") return typeof(Guid);
			if (type == "Image") return typeof(Image);
			if (type == "object") return typeof(object);

			#region SaveLoad
			if (type == "CharRange") return typeof(CharRange);
			if (type == "DateTimeRange") return typeof(DateTimeRange);
			if (type == "TimeSpanRange") return typeof(TimeSpanRange);
			if (type == "DecimalRange") return typeof(DecimalRange);
			if (type == "FloatRange") return typeof(FloatRange);
			if (type == "DoubleRange") return typeof(DoubleRange);
			if (type == "ByteRange") return typeof(ByteRange);
			if (type == "ShortRange") return typeof(ShortRange);
			if (type == "IntRange") return typeof(IntRange);
			if (type == "LongRange") return typeof(LongRange);
			if (type == "GuidRange") return typeof(GuidRange);
			if (type == "StringRange") return typeof(StringRange);

			if (type == "BoolList") return typeof(BoolList);
			if (type == "CharList") return typeof(CharList);
			if (type == "DateTimeList") return typeof(DateTimeList);
			if (type == "TimeSpanList") return typeof(TimeSpanList);
			if (type == "DecimalList") return typeof(DecimalList);
			if (type == "FloatList") return typeof(FloatList);
			if (type == "DoubleList") return typeof(DoubleList);
			if (type == "ByteList") return typeof(ByteList);
			if (type == "ShortList") return typeof(ShortList);
			if (type == "IntList") return typeof(IntList);
			if (type == "LongList") return typeof(LongList);
			if (type == "GuidList") return typeof(GuidList);
			if (type == "StringList") return typeof(StringList);
			#endregion

			// Names missing from the table go to StiTypeFinder. Any exception there is swallowed,
			// and the method returns null instead.
			try
			{
				return StiTypeFinder.GetType(type);
			}
			catch
			{
			}
			
			return null;
		}
		#endregion

		#region Value

		internal static string ConvertValueToString(object value)
		{
			// Null is stored as the literal "null". Reading turns it back into null, or into the
			// text "null" when the type is string.
			if (value == null) return "null";

			// Metafile is tested before Image because a Metafile is also an Image. The "Metafile"
			// or "Image" prefix tells ConvertStringToValue which decoder to use.
			if (value is Metafile) return $"Metafile{StiMetafileConverter.MetafileToString(value as Metafile)}";
			if (value is Image) return $"Image{Convert.ToBase64String(StiImageConverter.ImageToBytes(value as Image))}";
			// Using en-US formatting gives a dot separator, e.g. 1.5 rather than 1,5, whatever the
			// thread culture is.
			if (value is float) return ((float)value).ToString(CultureInfo.CreateSpecificCulture("en-US"));
			if (value is double) return ((double)value).ToString(CultureInfo.CreateSpecificCulture("en-US"));
			if (value is decimal) return ((decimal)value).ToString(CultureInfo.CreateSpecificCulture("en-US"));
			// Ticks round-trip exactly. A DateTime's Kind is not written, so reading it back gives
			// Unspecified.
			if (value is DateTime) return ((DateTime)value).Ticks.ToString(CultureInfo.InvariantCulture);
			if (value is TimeSpan) return ((TimeSpan)value).Ticks.ToString(CultureInfo.InvariantCulture);

			// Other values, such as bool, integers, char and Guid, use their own ToString, and the
			// Parse calls in ConvertStringToValue read that text back.
			return value.ToString();
		}

		/// <summary>
		/// Rebuilds a value from its saved string and stored type. The thread culture is set to
		/// English and is restored in finally, even after early returns. Any parse failure returns
		/// the raw string instead of a typed value.
		/// </summary>
		internal static object ConvertStringToValue(Type type, string value)
		{
			object initCulture = StiCultureHelper.SaveCulture();

			try
			{
				if (type == null) return null;                
                StiCultureHelper.SetEnCulture();
				
				//strings
				if (value == "null") return type == typeof(string) ? value : null;
				// The literal "null" has already been handled above. Any other string, empty
				// included, is returned unchanged.
				if (type == typeof(string)) return value;

				// Empty or null input gives the type's zero value rather than a parse error, e.g.
				// "" gives false for bool and 0 for int. Malformed text throws and is caught
				// below.
				if (type == typeof(bool)) return !string.IsNullOrEmpty(value) && bool.Parse(value);
				if (type == typeof(byte)) return string.IsNullOrEmpty(value) ? (byte)0 : byte.Parse(value);
				if (type == typeof(sbyte)) return string.IsNullOrEmpty(value) ? (sbyte)0 : sbyte.Parse(value);
				if (type == typeof(ushort)) return string.IsNullOrEmpty(value) ? (ushort)0 : ushort.Parse(value);
				if (type == typeof(short)) return string.IsNullOrEmpty(value) ? (short)0 : short.Parse(value);
				if (type == typeof(uint)) return string.IsNullOrEmpty(value) ? 0U : uint.Parse(value);
				if (type == typeof(int)) return string.IsNullOrEmpty(value) ? 0 : int.Parse(value);
				if (type == typeof(ulong)) return string.IsNullOrEmpty(value) ? 0LU : ulong.Parse(value);
				if (type == typeof(long)) return string.IsNullOrEmpty(value) ? 0L : long.Parse(value);
				if (type == typeof(float)) return string.IsNullOrEmpty(value) ? 0f : float.Parse(value, CultureInfo.CreateSpecificCulture("en-US"));
				if (type == typeof(double)) return string.IsNullOrEmpty(value) ? 0D : double.Parse(value, CultureInfo.CreateSpecificCulture("en-US"));
				if (type == typeof(decimal)) return string.IsNullOrEmpty(value) ? decimal.Zero : decimal.Parse(value, CultureInfo.CreateSpecificCulture("en-US"));
				// Empty input gives a space. char.Parse needs exactly one character, so "ab" ends
				// up in the catch block.
				if (type == typeof(char)) return string.IsNullOrEmpty(value) ? ' ' : char.Parse(value);
				// Reads back the ticks written by ConvertValueToString, e.g. "600000000" becomes
				// one minute. An empty DateTime string gives today's date.
				if (type == typeof(TimeSpan)) return string.IsNullOrEmpty(value) ? TimeSpan.Zero : new TimeSpan(long.Parse(value));
				if (type == typeof(DateTime)) return string.IsNullOrEmpty(value) ? DateTime.Today : new DateTime(long.Parse(value));
				if (type == typeof(Guid)) return string.IsNullOrEmpty(value) ? Guid.Empty : Guid.Parse(value);

				// Matches Image and any subclass. The substrings drop the 8-character "Metafile"
				// prefix or the 5-character "Image" prefix, and an unprefixed string yields null.
				if (typeof(Image).IsAssignableFrom(type))
				{
					if (value.StartsWith("Metafile")) return StiMetafileConverter.StringToMetafile(value.Substring(8));
					if (value.StartsWith("Image")) return StiImageConverter.StringToImage(value.Substring(5));
					return null;
				}

				// For a plain object type, only whether a value existed is kept. A non-empty
				// string gives a new placeholder object.
				if (type == typeof(object)) return string.IsNullOrEmpty(value) ? null : new object();

                // Any other type, including the Range and List types, gets a fresh instance from
                // StiActivator. The saved string is not used here.
                return StiActivator.CreateObject(type);
			}
			catch
			{
				// Callers may therefore receive the original string instead of the requested type.
				return value;
			}

            finally
            {
                StiCultureHelper.RestoreCulture(initCulture);
            }
		}
		#endregion
	}
}
