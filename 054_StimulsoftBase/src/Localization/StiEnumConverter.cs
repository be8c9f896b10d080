using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using Stimulsoft.Base.Design;

namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Converts enum values to and from text. When the property grid is localizable the text of a
    /// value comes from the PropertyEnum category, under the enum type name followed by the value
    /// name; a value without such text keeps its own name.
    /// </summary>
    public class StiEnumConverter : TypeConverter
    {
        #region Properties
        /// <summary>
        /// Gets or sets the enum type; when it is not set, the type of the edited property is used.
        /// </summary>
        public Type Type { get; set; }
        #endregion

        #region Methods
        protected Type GetEnumType(ITypeDescriptorContext context, object value = null)
        {
            if (Type != null) return Type;
            if (value is Enum) return value.GetType();

            var type = context?.PropertyDescriptor?.PropertyType;
            if (type != null) type = Nullable.GetUnderlyingType(type) ?? type;
            return type;
        }

        protected static string GetText(Type type, object value)
        {
            var name = value.ToString();
            if (!StiPropertyGridOptions.Localizable) return name;

            if (type.IsDefined(typeof(FlagsAttribute), false) && name.Contains(","))
            {
                var parts = name.Split(',');
                for (var index = 0; index < parts.Length; index++)
                {
                    var part = parts[index].Trim();
                    parts[index] = StiLocalization.GetEnumValue(type.Name + part) ?? part;
                }
                return string.Join(", ", parts);
            }

            return StiLocalization.GetEnumValue(type.Name + name) ?? name;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            var type = GetEnumType(context);
            if (text == null || type == null || !type.IsEnum)
                return base.ConvertFrom(context, culture, value);

            text = text.Trim();
            var values = Enum.GetValues(type);

            foreach (var enumValue in values)
            {
                if (GetText(type, enumValue) == text)
                    return enumValue;
            }

            if (type.IsDefined(typeof(FlagsAttribute), false) && text.Contains(","))
            {
                long result = 0;
                foreach (var part in text.Split(','))
                {
                    result |= Convert.ToInt64(ConvertFrom(context, culture, part.Trim()), CultureInfo.InvariantCulture);
                }
                return Enum.ToObject(type, result);
            }

            return Enum.Parse(type, text, true);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
                throw new ArgumentNullException(nameof(destinationType));

            if (destinationType == typeof(string) && value is Enum)
                return GetText(GetEnumType(context, value), value);

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            var type = GetEnumType(context);
            return type == null || !type.IsDefined(typeof(FlagsAttribute), false);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var type = GetEnumType(context);
            if (type == null || !type.IsEnum)
                return new StandardValuesCollection(new ArrayList());

            var list = new ArrayList();
            foreach (var name in Enum.GetNames(type))
            {
                var field = type.GetField(name);
                var browsable = (BrowsableAttribute)Attribute.GetCustomAttribute(field, typeof(BrowsableAttribute));
                if (browsable != null && !browsable.Browsable) continue;

                var value = Enum.Parse(type, name);
                if (!list.Contains(value)) list.Add(value);
            }
            return new StandardValuesCollection(list);
        }

        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            var type = GetEnumType(context, value);
            return type != null && type.IsEnum && Enum.IsDefined(type, value);
        }
        #endregion

        #region Constructors
        public StiEnumConverter()
        {
        }

        public StiEnumConverter(Type type)
        {
            this.Type = type;
        }
        #endregion
    }
}
