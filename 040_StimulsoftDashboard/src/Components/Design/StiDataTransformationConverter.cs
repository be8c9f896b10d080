/*
 * Supplies the property-grid text for a data-transformation property. The value itself is never
 * read; only the object that owns the property is checked, and the text says either not assigned
 * or that a transformation is set. Every other target type goes to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Design
{
    public class StiDataTransformationConverter : TypeConverter
    {
        #region Methods
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (context == null)
                {
                    return $"({Loc.Get("Report", "NotAssigned")})";
                }

                var component = context.Instance as IStiDataTransformationElement;
                // Falls back to not assigned when the owner is not a data-transformation element
                // or its transformation is still the default. Only an element with a non-default
                // transformation reaches the localized "DataTransformation" label.
                if (component == null || component.IsDefaultDataTransformation())
                {
                    return $"({Loc.Get("Report", "NotAssigned")})";
                }

                return $"({Loc.Get("PropertyMain", "DataTransformation")})";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
