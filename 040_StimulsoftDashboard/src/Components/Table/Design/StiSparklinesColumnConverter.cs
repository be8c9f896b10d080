/*
 * Supplies the InstanceDescriptor a design-time serializer needs to recreate a sparklines column
 * through its eighteen-parameter constructor. ConvertTo lists the parameter types and, in the same
 * order, the column's current values, finds that StiSparklinesColumn constructor by reflection,
 * and returns the pair through the inherited CreateNewInstanceDescriptor. Other targets, null
 * values and an unmatched signature fall through to StiMeterConverter.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
#endregion

namespace Stimulsoft.Dashboard.Components.Table.Design
{
    public class StiSparklinesColumnConverter : Stimulsoft.Dashboard.Components.Design.StiMeterConverter
    {
        #region Methods.Override
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Advertising InstanceDescriptor is what lets a code serializer ask for the
            // constructor form below.
            if (destinationType == typeof(InstanceDescriptor)) return true;
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                // value has to be a StiSparklinesColumn, since every values entry dereferences
                // column.
                var column = value as StiSparklinesColumn;

                // The order differs from the plain table column: StiSparklinesType and two bools
                // (ShowHighLowPoints, ShowFirstLastPoints) sit at positions 6 to 8, before
                // Visibility. They must stay aligned with values index by index.
                Type[] types =
                {
                    typeof(string),
                    typeof(string),
                    typeof(string),
                    typeof(Stimulsoft.Base.Drawing.StiHorAlignment),
                    typeof(Stimulsoft.Report.Components.TextFormats.StiFormatService),
                    typeof(StiSparklinesType),
                    typeof(bool),
                    typeof(bool),
                    typeof(Stimulsoft.Base.StiTableColumnVisibility),
                    typeof(string),
                    typeof(System.Drawing.Color),
                    typeof(bool),
                    typeof(Stimulsoft.Base.StiSummaryColumnType),
                    typeof(Stimulsoft.Base.Drawing.StiHorAlignment),
                    typeof(Stimulsoft.Base.Drawing.StiHorAlignment),
                    typeof(bool),
                    typeof(System.Drawing.Color),
                    typeof(System.Drawing.Color)
                };

                object[] values =
                {
                    column.Key,
                    column.Expression,
                    column.Label,
                    column.HorAlignment,
                    column.TextFormat,
                    column.Type,
                    column.ShowHighLowPoints,
                    column.ShowFirstLastPoints,
                    column.Visibility,
                    column.VisibilityExpression,
                    column.ForeColor,
                    column.ShowTotalSummary,
                    column.SummaryType,
                    column.SummaryAlignment,
                    column.HeaderAlignment,
                    column.AllowCustomColors,
                    column.PositiveColor,
                    column.NegativeColor
                };

                // An exact parameter-type match is required; if there is none, info is null and
                // the call ends at base.ConvertTo.
                var info = typeof(StiSparklinesColumn).GetConstructor(types);
                if (info != null) return CreateNewInstanceDescriptor(info, values);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
