using System;
using System.ComponentModel;
using System.Globalization;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// Converts an expression to and from string: the string is the text of the expression. The
    /// expression which a string becomes is of the type of the converted property, when that is known.
    /// </summary>
    public class StiExpressionConverter : TypeConverter
    {
        #region Fields
        /// <summary>
        /// The type of the expression for which TypeDescriptor made this converter, or null.
        /// </summary>
        private readonly Type expressionType;
        #endregion

        #region Methods
        /// <summary>
        /// Creates the expression which the string becomes.
        /// </summary>
        protected virtual StiExpression CreateExpression(ITypeDescriptorContext context, string value)
        {
            var type = context?.PropertyDescriptor?.PropertyType ?? expressionType;
            if (type != null && typeof(StiExpression).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(new[] { typeof(string) }) != null)
                return (StiExpression)Activator.CreateInstance(type, value);

            return new StiExpression(value);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return CreateExpression(context, (string)value);

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
                throw new ArgumentNullException(nameof(destinationType));

            if (destinationType == typeof(string))
            {
                if (value == null)
                    return string.Empty;

                return ((StiExpression)value).Value;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion

        #region this
        public StiExpressionConverter()
        {
        }

        /// <summary>
        /// TypeDescriptor passes the type of the converted expression to this constructor.
        /// </summary>
        public StiExpressionConverter(Type type)
        {
            this.expressionType = type;
        }
        #endregion
    }
}
