/*
 * Turns a series-labels value type into its localized enum caption, and shows null as Auto.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Stimulsoft.Dashboard.Components.Chart.Design
{
    public class StiChartSeriesLabelsValueTypeConverter : TypeConverter
    {
        #region Methods
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // The lookup key is the fixed prefix plus the enum member name, so a member named
                // M is looked up as "StiSeriesLabelsValueTypeM". A number that is not a defined
                // member makes GetName return null, which leaves the bare prefix as the key. Null
                // means no explicit type and shows the Auto caption.
                return value != null
                    ? Loc.GetEnum("StiSeriesLabelsValueType" + Enum.GetName(typeof(Report.Chart.StiSeriesLabelsValueType), value))
                    : Loc.GetMain("Auto");
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
