using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base.Serializing
{
    /// <summary>
    /// Turns the values of serialized properties into text and back, through the type converter
    /// of each value's type and the invariant culture. Products derive from it to write their own
    /// types in their own way.
    /// </summary>
    public class StiObjectStringConverter
    {
        #region Methods
        /// <summary>
        /// Returns the text of the value; null gives null.
        /// </summary>
        public virtual string ObjectToString(object obj)
        {
            if (obj == null) return null;

            var text = obj as string;
            if (text != null) return text;

            if (obj is Type) return ((Type)obj).AssemblyQualifiedName;

            if (obj is byte[]) return Convert.ToBase64String((byte[])obj);

            if (obj is Image) return Convert.ToBase64String(StiImageConverter.ImageToBytes((Image)obj));

            // A point of floats has no converter of its own: "x,y" in the invariant culture.
            if (obj is PointF point) return string.Format(CultureInfo.InvariantCulture, "{0},{1}", point.X, point.Y);

            // An enum value is written by the name its enum declares first (see StiEnumNameHelper).
            if (obj is Enum && obj.GetType().GetCustomAttributes(typeof(FlagsAttribute), false).Length == 0
                && TypeDescriptor.GetConverter(obj).GetType() == typeof(EnumConverter))
                return StiEnumNameHelper.GetName((Enum)obj);

            var converter = TypeDescriptor.GetConverter(obj);
            if (converter != null && converter.CanConvertTo(typeof(string)))
            {
                // A font is written under the name it was given, not that of the family drawn in its place.
                var value = converter.ConvertToInvariantString(obj);
                var font = obj as Font;
                if (font != null && font.Name != StiFontUtils.GetFontName(font) && value.StartsWith(font.Name))
                    value = StiFontUtils.GetFontName(font) + value.Substring(font.Name.Length);
                return value;
            }

            return obj.ToString();
        }

        /// <summary>
        /// Returns a value of the given type read from the text.
        /// </summary>
        public virtual object StringToObject(string str, Type type)
        {
            if (type == typeof(string) || type == typeof(object)) return str;
            if (str == null) return null;

            var underlyingType = Nullable.GetUnderlyingType(type);
            if (underlyingType != null)
            {
                if (str.Length == 0) return null;
                type = underlyingType;
            }

            if (type == typeof(Type)) return StiTypeFinder.GetType(str);

            if (type == typeof(byte[])) return Convert.FromBase64String(str);

            if (typeof(Image).IsAssignableFrom(type)) return StiImageConverter.StringToImage(str);

            if (type == typeof(PointF))
            {
                var parts = str.Split(',');
                return new PointF(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture));
            }

            if (type.IsEnum) return Enum.Parse(type, str);

            var converter = TypeDescriptor.GetConverter(type);
            if (converter != null && converter.CanConvertFrom(typeof(string)))
                return converter.ConvertFromInvariantString(str);

            return Convert.ChangeType(str, type, CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
