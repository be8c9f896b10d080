using System;
using System.ComponentModel;
using System.Globalization;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components.TextFormats
{
    /// <summary>
    /// Describes the base service of the text formats.
    /// </summary>
    public abstract class StiFormatService : StiService, ICloneable
    {
        #region StiService override
        /// <summary>
        /// Gets a service category.
        /// </summary>
        public override string ServiceCategory => "TextFormat";

        /// <summary>
        /// Gets a service type.
        /// </summary>
        public override Type ServiceType => typeof(StiFormatService);
        #endregion

        #region ICloneable
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the position of the format in the list of the formats.
        /// </summary>
        [Browsable(false)]
        public abstract int Position { get; }

        /// <summary>
        /// Gets or sets the string of the format.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public virtual string StringFormat { get; set; } = string.Empty;

        /// <summary>
        /// Gets the format string in the form which String.Format understands.
        /// </summary>
        [Browsable(false)]
        public virtual string NativeFormatString => string.IsNullOrEmpty(StringFormat) ? "{0}" : "{0:" + StringFormat + "}";

        /// <summary>
        /// Gets a value which is used as the sample of the format.
        /// </summary>
        [Browsable(false)]
        public abstract object Sample { get; }

        /// <summary>
        /// Gets a value which indicates that the string of the format is taken from a variable.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsFormatStringFromVariable => false;
        #endregion

        #region Methods
        /// <summary>
        /// Formats the specified value with this format.
        /// </summary>
        public virtual string Format(object value)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;

            try
            {
                return string.Format(CultureInfo.CurrentCulture, NativeFormatString, value);
            }
            catch (FormatException)
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Formats the specified value with this format and the given string of the format (the
        /// samples of the patterns that the format editor lists).
        /// </summary>
        public virtual string Format(string format, object value)
        {
            var service = (StiFormatService)Clone();
            service.StringFormat = format;
            return service.Format(value);
        }

        /// <summary>
        /// Converts the value to decimal, if it is a number or a string which holds a number.
        /// </summary>
        protected static bool TryGetNumber(object value, out decimal number)
        {
            number = 0m;
            if (value == null || value == DBNull.Value)
                return false;

            if (value is string str)
                return decimal.TryParse(str, NumberStyles.Any, CultureInfo.CurrentCulture, out number) ||
                       decimal.TryParse(str, NumberStyles.Any, CultureInfo.InvariantCulture, out number);

            if (value is IConvertible && !(value is DateTime) && !(value is bool) && !(value is char))
            {
                try
                {
                    number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                    return true;
                }
                catch (OverflowException)
                {
                    return false;
                }
                catch (InvalidCastException)
                {
                    return false;
                }
            }
            return false;
        }
        #endregion

        #region Json
        /// <summary>
        /// Saves the format to a json object.
        /// </summary>
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyIdent("Ident", this.GetType().Name);
            jObject.AddPropertyStringNullOrEmpty(nameof(StringFormat), StringFormat);

            return jObject;
        }

        /// <summary>
        /// Loads the format from a json object.
        /// </summary>
        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                if (property.Name == nameof(StringFormat))
                    this.StringFormat = StiJsonReportObjectHelper.DeserializeString(property);
            }
        }

        /// <summary>
        /// Creates a format from a json object: the "Ident" property names the format.
        /// </summary>
        public static StiFormatService CreateFromJsonObject(JObject jObject)
        {
            if (jObject == null)
                return null;

            var ident = jObject.Property("Ident")?.Value.ToObject<string>();
            StiFormatService service;
            switch (ident)
            {
                case nameof(StiBooleanFormatService):
                    service = new StiBooleanFormatService();
                    break;

                case nameof(StiCurrencyFormatService):
                    service = new StiCurrencyFormatService();
                    break;

                case nameof(StiCustomFormatService):
                    service = new StiCustomFormatService();
                    break;

                case nameof(StiDateFormatService):
                    service = new StiDateFormatService();
                    break;

                case nameof(StiNumberFormatService):
                    service = new StiNumberFormatService();
                    break;

                case nameof(StiPercentageFormatService):
                    service = new StiPercentageFormatService();
                    break;

                case nameof(StiTimeFormatService):
                    service = new StiTimeFormatService();
                    break;

                default:
                    service = new StiGeneralFormatService();
                    break;
            }

            service.LoadFromJsonObject(jObject);
            return service;
        }
        #endregion
    }
}
