/*
 * Lets the design-time code serializer rebuild a bubble column as a constructor call. CanConvertTo
 * advertises InstanceDescriptor. ConvertTo reads fifteen column properties into a value array,
 * finds the StiBubbleColumn constructor whose parameter types match a parallel type array, and
 * returns a descriptor that pairs the two. Any other target type, a null value or a missing
 * constructor falls through to the inherited StiMeterConverter behaviour.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
#endregion

namespace Stimulsoft.Dashboard.Components.Table.Design
{
    public class StiBubbleColumnConverter : Stimulsoft.Dashboard.Components.Design.StiMeterConverter
    {
        #region Methods.Override
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Answering true is what makes a serializer request an InstanceDescriptor from
            // ConvertTo; every other target keeps the base answer.
            if (destinationType == typeof(InstanceDescriptor)) return true;
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                // value must be a StiBubbleColumn, because every entry of values below reads a
                // property of column.
                var column = value as StiBubbleColumn;

                // Position i here must be the type of position i in values. For example, the tenth
                // entry, StiSummaryColumnType, pairs with column.SummaryType, and the last two
                // Colors pair with PositiveColor and NegativeColor.
                Type[] types =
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

                // GetConstructor needs an exact match on parameter types; without such a public
                // constructor info is null and the base conversion runs instead.
                var info = typeof(StiBubbleColumn).GetConstructor(types);
                if (info != null) return CreateNewInstanceDescriptor(info, values);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
