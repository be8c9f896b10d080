using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Writes the properties of report objects into JSON objects (the AddProperty extensions, which
    /// leave out a value equal to its default) and reads them back (the Deserialize methods).
    /// </summary>
    public static class StiJsonReportObjectHelper
    {
        #region class Serialize
        public static class Serialize
        {
            /// <summary>
            /// Writes the items under the keys "0", "1"…; an empty list gives null unless
            /// skipEmpty is false.
            /// </summary>
            public static JObject JObjectCollection(IEnumerable items, StiJsonSaveMode mode, bool skipEmpty = true)
            {
                var jObject = new JObject();
                var index = 0;
                foreach (var item in items ?? new object[0])
                {
                    var itemObject = (item as IStiJsonReportObject)?.SaveToJsonObject(mode);
                    if (itemObject != null)
                        jObject.Add(index.ToString(CultureInfo.InvariantCulture), itemObject);
                    index++;
                }
                return jObject.Count == 0 && skipEmpty ? null : jObject;
            }
        }

        public static JObject JObjectCollection(this IEnumerable items, StiJsonSaveMode mode)
        {
            return Serialize.JObjectCollection(items, mode);
        }

        /// <summary>
        /// With checkDefaultValues, the items that save no property (all their values are the defaults) are left out.
        /// </summary>
        public static JObject JObjectCollection(this IEnumerable items, StiJsonSaveMode mode, bool checkDefaultValues)
        {
            if (!checkDefaultValues)
                return Serialize.JObjectCollection(items, mode);

            var list = new List<object>();
            foreach (var item in items ?? new object[0])
            {
                var itemObject = (item as IStiJsonReportObject)?.SaveToJsonObject(mode);
                if (itemObject != null && itemObject.Count > 0)
                    list.Add(item);
            }
            return Serialize.JObjectCollection(list, mode);
        }
        #endregion

        #region Methods.AddProperty
        /// <summary>
        /// Adds the object; null, and an empty object while skipEmpty is true, are left out.
        /// </summary>
        /// <summary>
        /// Removes the property of the name, if there is one.
        /// </summary>
        public static void RemoveProperty(this JObject jObject, string name)
        {
            jObject.Remove(name);
        }

        public static JObject AddPropertyJObject(this JObject jObject, string name, JObject value, bool skipEmpty = true)
        {
            if (value != null && (value.Count > 0 || !skipEmpty)) jObject.Add(name, value);
            return jObject;
        }

        public static JObject AddPropertyString(this JObject jObject, string name, string value)
        {
            jObject.Add(name, value);
            return jObject;
        }

        public static JObject AddPropertyString(this JObject jObject, string name, string value, string defaultValue)
        {
            if (value != defaultValue) jObject.Add(name, value);
            return jObject;
        }

        public static JObject AddPropertyStringNullOrEmpty(this JObject jObject, string name, string value)
        {
            if (!string.IsNullOrEmpty(value)) jObject.Add(name, value);
            return jObject;
        }

        public static JObject AddPropertyStringIfNotNull(this JObject jObject, string name, string value)
        {
            if (value != null) jObject.Add(name, value);
            return jObject;
        }

        public static JObject AddPropertyStringIfNotEmpty(this JObject jObject, string name, string value)
        {
            return jObject.AddPropertyStringNullOrEmpty(name, value);
        }

        public static JObject AddPropertyIdent(this JObject jObject, string name, string value)
        {
            jObject.Add(name, value);
            return jObject;
        }

        public static JObject AddPropertyBool(this JObject jObject, string name, bool value, bool defaultValue = false)
        {
            if (value != defaultValue) jObject.Add(name, value);
            return jObject;
        }

        /// <summary>
        /// Writes the value where it differs from the default, or always where force is set.
        /// </summary>
        public static JObject AddPropertyBool(this JObject jObject, string name, bool value, bool defaultValue, bool force)
        {
            if (force || value != defaultValue) jObject.Add(name, value);
            return jObject;
        }

        public static JObject AddPropertyInt(this JObject jObject, string name, int value, int defaultValue = 0)
        {
            if (value != defaultValue) jObject.Add(name, value);
            return jObject;
        }

        public static JObject AddPropertyFloat(this JObject jObject, string name, float value, float defaultValue = 0f)
        {
            if (value != defaultValue) jObject.Add(name, value);
            return jObject;
        }

        public static JObject AddPropertyDouble(this JObject jObject, string name, double value, double defaultValue = 0d)
        {
            if (value != defaultValue) jObject.Add(name, value);
            return jObject;
        }

        public static JObject AddPropertyEnum(this JObject jObject, string name, Enum value)
        {
            // A nullable enum without a value (as an icon set's unset icon) is not written.
            if (value != null) jObject.Add(name, Serializing.StiEnumNameHelper.GetName(value));
            return jObject;
        }

        public static JObject AddPropertyEnum(this JObject jObject, string name, Enum value, Enum defaultValue)
        {
            if (!Equals(value, defaultValue)) jObject.Add(name, Serializing.StiEnumNameHelper.GetName(value));
            return jObject;
        }

        public static JObject AddPropertyColor(this JObject jObject, string name, Color value, Color defaultValue)
        {
            if (value.ToArgb() != defaultValue.ToArgb() || value.IsEmpty != defaultValue.IsEmpty)
                jObject.Add(name, ColorToString(value));
            return jObject;
        }

        /// <summary>
        /// Writes the color where it differs from the default given as text ("#537eb6").
        /// </summary>
        public static JObject AddPropertyColor(this JObject jObject, string name, Color value, string defaultValue)
        {
            return AddPropertyColor(jObject, name, value, StiColor.Get(defaultValue));
        }

        /// <summary>
        /// Writes the color whatever it is.
        /// </summary>
        public static JObject AddPropertyColor(this JObject jObject, string name, Color value)
        {
            jObject.Add(name, ColorToString(value));
            return jObject;
        }

        /// <summary>
        /// The text of the color where it differs from the default, else null (for AddPropertyStringNullOrEmpty).
        /// </summary>
        public static string JColor(Color value, Color defaultValue)
        {
            if (value.ToArgb() == defaultValue.ToArgb() && value.IsEmpty == defaultValue.IsEmpty)
                return null;

            return ColorToString(value);
        }

        public static JObject AddPropertyDateTime(this JObject jObject, string name, DateTime value)
        {
            jObject.Add(name, value.ToString("o", CultureInfo.InvariantCulture));
            return jObject;
        }

        public static JObject AddPropertyTimeSpan(this JObject jObject, string name, TimeSpan value)
        {
            if (value != TimeSpan.Zero) jObject.Add(name, value.ToString("c", CultureInfo.InvariantCulture));
            return jObject;
        }

        public static JObject AddPropertyStringArray(this JObject jObject, string name, string[] value)
        {
            if (value != null && value.Length > 0) jObject.Add(name, new JArray(value));
            return jObject;
        }

        public static JObject AddPropertyListString(this JObject jObject, string name, IEnumerable<string> value)
        {
            if (value != null && value.Any()) jObject.Add(name, new JArray(value.ToArray()));
            return jObject;
        }

        public static JObject AddPropertyIntArray(this JObject jObject, string name, int[] value)
        {
            if (value != null && value.Length > 0) jObject.Add(name, new JArray(value));
            return jObject;
        }

        public static JObject AddPropertyArrayColor(this JObject jObject, string name, Color[] value)
        {
            if (value != null && value.Length > 0) jObject.Add(name, new JArray(value.Select(ColorToString).ToArray()));
            return jObject;
        }

        public static JObject AddPropertyByteArray(this JObject jObject, string name, byte[] value)
        {
            if (value != null && value.Length > 0) jObject.Add(name, Convert.ToBase64String(value));
            return jObject;
        }

        public static JObject AddPropertyRectangleD(this JObject jObject, string name, RectangleD value)
        {
            jObject.Add(name, string.Join(",", new[] { value.X, value.Y, value.Width, value.Height }.Select(v => v.ToString(CultureInfo.InvariantCulture))));
            return jObject;
        }

        public static JObject AddPropertyFont(this JObject jObject, string name, Font value)
        {
            if (value != null)
                jObject.Add(name, string.Join(";", StiFontUtils.GetFontName(value), value.Size.ToString(CultureInfo.InvariantCulture), value.Style.ToString(), value.Unit.ToString()));
            return jObject;
        }

        /// <summary>
        /// Writes the font unless it is the default font of the property, Arial 8 (the dashboards'
        /// elements leave default fonts out of the JSON).
        /// </summary>
        public static JObject AddPropertyFontArial8(this JObject jObject, string name, Font value)
        {
            return jObject.AddPropertyFont(name, value, "Arial", 8f, FontStyle.Regular);
        }

        public static JObject AddPropertyFontArial10(this JObject jObject, string name, Font value)
        {
            return jObject.AddPropertyFont(name, value, "Arial", 10f, FontStyle.Regular);
        }

        public static JObject AddPropertyFontArial11(this JObject jObject, string name, Font value)
        {
            return jObject.AddPropertyFont(name, value, "Arial", 11f, FontStyle.Regular);
        }

        public static JObject AddPropertyFontArial12Bold(this JObject jObject, string name, Font value)
        {
            return jObject.AddPropertyFont(name, value, "Arial", 12f, FontStyle.Bold);
        }

        public static JObject AddPropertyFontArial13(this JObject jObject, string name, Font value)
        {
            return jObject.AddPropertyFont(name, value, "Arial", 13f, FontStyle.Regular);
        }

        private static JObject AddPropertyFont(this JObject jObject, string name, Font value, string defaultName, float defaultSize, FontStyle defaultStyle)
        {
            if (value != null && StiFontUtils.GetFontName(value) == defaultName && value.Size == defaultSize && value.Style == defaultStyle && value.Unit == GraphicsUnit.Point)
                return jObject;

            return jObject.AddPropertyFont(name, value);
        }

        public static JObject AddPropertyBrush(this JObject jObject, string name, StiBrush value)
        {
            if (value != null) jObject.Add(name, JObject.FromObject(value));
            return jObject;
        }

        public static JObject AddPropertyBorder(this JObject jObject, string name, StiSimpleBorder value)
        {
            if (value != null && !value.IsDefault) jObject.Add(name, JObject.FromObject(value));
            return jObject;
        }

        public static JObject AddPropertyBorder(this JObject jObject, string name, StiBorder value)
        {
            if (value != null) jObject.Add(name, JObject.FromObject(value));
            return jObject;
        }

        public static JObject AddPropertyCornerRadius(this JObject jObject, string name, StiCornerRadius value)
        {
            if (value != null && !value.IsDefault) jObject.Add(name, JObject.FromObject(value));
            return jObject;
        }

        public static JObject AddPropertyShadow(this JObject jObject, string name, StiSimpleShadow value)
        {
            if (value != null && !value.IsDefault) jObject.Add(name, JObject.FromObject(value));
            return jObject;
        }
        #endregion

        #region Methods.Deserialize
        public static string DeserializeString(this JProperty property)
        {
            return property.Value.Type == JTokenType.Null ? null : property.Value.ToObject<string>();
        }

        public static bool DeserializeBool(this JProperty property)
        {
            return property.Value.ToObject<bool>();
        }

        public static int DeserializeInt(this JProperty property)
        {
            return property.Value.ToObject<int>();
        }

        public static float DeserializeFloat(this JProperty property)
        {
            return property.Value.ToObject<float>();
        }

        public static double DeserializeDouble(this JProperty property)
        {
            return property.Value.ToObject<double>();
        }

        public static decimal DeserializeDecimal(this JProperty property)
        {
            return property.Value.ToObject<decimal>();
        }

        public static T DeserializeEnum<T>(this JProperty property) where T : struct
        {
            return (T)Enum.Parse(typeof(T), property.Value.ToObject<string>(), true);
        }

        public static Color DeserializeColor(this JProperty property)
        {
            return StringToColor(property.Value.ToObject<string>());
        }

        public static Color[] DeserializeArrayColor(this JProperty property)
        {
            return property.Value.Select(t => StringToColor(t.ToObject<string>())).ToArray();
        }

        public static DateTime DeserializeDateTime(this JProperty property)
        {
            if (property.Value.Type == JTokenType.Date) return property.Value.ToObject<DateTime>();
            return DateTime.Parse(property.Value.ToObject<string>(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        public static TimeSpan DeserializeTimeSpan(this JProperty property)
        {
            return TimeSpan.Parse(property.Value.ToObject<string>(), CultureInfo.InvariantCulture);
        }

        public static string[] DeserializeStringArray(this JProperty property)
        {
            return property.Value.Select(t => t.ToObject<string>()).ToArray();
        }

        public static List<string> DeserializeListString(this JProperty property)
        {
            return property.Value.Select(t => t.ToObject<string>()).ToList();
        }

        public static int[] DeserializeIntArray(this JProperty property)
        {
            return property.Value.Select(t => t.ToObject<int>()).ToArray();
        }

        public static byte[] DeserializeByteArray(this JProperty property)
        {
            return Convert.FromBase64String(property.Value.ToObject<string>());
        }

        public static RectangleD DeserializeRectangleD(this JProperty property)
        {
            var values = property.Value.ToObject<string>().Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return new RectangleD(values[0], values[1], values[2], values[3]);
        }

        /// <summary>
        /// Reads a font written by AddPropertyFont; parts that are missing are taken from the
        /// default font.
        /// </summary>
        public static Font DeserializeFont(this JProperty property, Font defaultFont = null)
        {
            var parts = property.Value.ToObject<string>().Split(';');
            var name = parts.Length > 0 && parts[0].Length > 0 ? parts[0] : defaultFont?.Name ?? "Arial";
            var size = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : defaultFont?.Size ?? 8f;
            var style = parts.Length > 2 ? (FontStyle)Enum.Parse(typeof(FontStyle), parts[2]) : defaultFont?.Style ?? FontStyle.Regular;
            var unit = parts.Length > 3 ? (GraphicsUnit)Enum.Parse(typeof(GraphicsUnit), parts[3]) : defaultFont?.Unit ?? GraphicsUnit.Point;
            return new Font(name, size, style, unit);
        }

        public static StiBrush DeserializeBrush(this JProperty property)
        {
            return property.Value.Type == JTokenType.Null ? null : JsonConvert.DeserializeObject<StiBrush>(property.Value.ToString());
        }

        public static StiSimpleBorder DeserializeSimpleBorder(this JProperty property)
        {
            return property.Value.ToObject<StiSimpleBorder>();
        }

        public static StiBorder DeserializeBorder(this JProperty property)
        {
            // The ident, written with the border, tells an advanced border (each side its own) from a simple one.
            if ((string)(property.Value as JObject)?["Ident"] == nameof(StiBorderIdent.AdvancedBorder))
                return property.Value.ToObject<StiAdvancedBorder>();

            return property.Value.ToObject<StiBorder>();
        }

        public static StiCornerRadius DeserializeCornerRadius(this JProperty property)
        {
            return property.Value.ToObject<StiCornerRadius>();
        }

        public static StiSimpleShadow DeserializeSimpleShadow(this JProperty property)
        {
            return property.Value.ToObject<StiSimpleShadow>();
        }
        #endregion

        #region Methods.Colors
        /// <summary>
        /// A named color is written by its name, any other as "A,R,G,B" (or "R,G,B" when opaque).
        /// </summary>
        private static string ColorToString(Color color)
        {
            if (color.IsNamedColor) return color.Name;
            return color.A == 255
                ? $"{color.R},{color.G},{color.B}"
                : $"{color.A},{color.R},{color.G},{color.B}";
        }

        private static Color StringToColor(string value)
        {
            if (string.IsNullOrEmpty(value)) return Color.Empty;
            if (value.StartsWith("#")) return ColorTranslator.FromHtml(value);

            var parts = value.Split(',');
            if (parts.Length == 3) return Color.FromArgb(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
            if (parts.Length == 4) return Color.FromArgb(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]));
            return Color.FromName(value);
        }
        #endregion
    }
}
