/*
 * Gives the property-grid caption for a list-valued meter property. The caption is not assigned
 * when the value is null or an empty list, and otherwise the property's display name in
 * parentheses, so the grid never lists the items themselves.
 */
using Stimulsoft.Data.Extensions;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using System.Linq;

namespace Stimulsoft.Dashboard.Components.Design
{
    public class StiMeterListConverter : TypeConverter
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
                if (value == null)
                {
                    return "(" + Loc.Get("Report", "NotAssigned") + ")";
                }
                else if (value.IsList())
                {
                    var list = value.ToList();
                    if (!list.Any())
                    {
                        return "(" + Loc.Get("Report", "NotAssigned") + ")";
                    }
                }

                return "(" + context.PropertyDescriptor.DisplayName + ")";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
