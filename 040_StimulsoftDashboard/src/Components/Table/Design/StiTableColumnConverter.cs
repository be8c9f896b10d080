/*
 * Emits a plain table column as a twelve-argument constructor call for the design-time code
 * serializer. Types and values are gathered into two lists in matching order and converted to
 * arrays. The StiTableColumn constructor with those parameter types is then looked up and combined
 * with the values by the inherited CreateNewInstanceDescriptor. Unmatched targets, null values and
 * a missing constructor fall through to StiMeterConverter.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
#endregion

namespace Stimulsoft.Dashboard.Components.Table.Design
{
    public class StiTableColumnConverter : Stimulsoft.Dashboard.Components.Design.StiMeterConverter
    {
        #region Methods.Override
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Returning true is what makes the serializer request an InstanceDescriptor from
            // ConvertTo.
            if (destinationType == typeof(InstanceDescriptor)) return true;
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                // The property reads below require value to be a StiTableColumn.
                var column = value as StiTableColumn;

                // Lists are used here, but both lists become arrays before use. Entry i of types
                // must be the type of entry i of values; for example, entry 9 (bool) is
                // ShowTotalSummary.
                var types = new System.Collections.Generic.List<Type>
                {
                    typeof(string),
                    typeof(string),
                    typeof(string),
                    typeof(Stimulsoft.Base.Drawing.StiHorAlignment),
                    typeof(Stimulsoft.Report.Components.TextFormats.StiFormatService),
                    typeof(Stimulsoft.Base.StiTableColumnVisibility),
                    typeof(string),
                    typeof(System.Drawing.Color),
                    typeof(bool),
                    typeof(Stimulsoft.Base.StiSummaryColumnType),
                    typeof(Stimulsoft.Base.Drawing.StiHorAlignment),
                    typeof(Stimulsoft.Base.Drawing.StiHorAlignment)
                };

                var values = new System.Collections.Generic.List<object>
                {
                    column.Key,
                    column.Expression,
                    column.Label,
                    column.HorAlignment,
                    column.TextFormat,
                    column.Visibility,
                    column.VisibilityExpression,
                    column.ForeColor,
                    column.ShowTotalSummary,
                    column.SummaryType,
                    column.SummaryAlignment,
                    column.HeaderAlignment
                };

                // GetConstructor matches the exact type sequence; a null result hands the request
                // to the base conversion.
                var info = typeof(StiTableColumn).GetConstructor(types.ToArray());
                if (info != null) return CreateNewInstanceDescriptor(info, values.ToArray());
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
