/*
 * Converts StiGetCuttedPieListEvent values to and from strings, using the event's Script as the
 * text form. A string becomes a new event holding that script. Any StiEvent, not just this type,
 * turns back into its Script.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Stimulsoft.Report.Events.Design
{
    /// <summary>
    /// Allows conversion for the StiGetCuttedPieListEvent.
    /// </summary>
    public class StiGetCuttedPieListEventConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;
            else
                return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // A string request for a value that is not a StiEvent, null included, falls through to
            // the base converter.
            if ((destinationType == typeof(String)) && (value is StiEvent))
                return ((StiEvent)value).Script;
            else
                return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            else
                return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value)
        {
            // Values that are not strings are left to the base converter.
            if (value is string)
                return new StiGetCuttedPieListEvent((string)value);
            else
                return base.ConvertFrom(context, culture, value);
        }
    }
}
