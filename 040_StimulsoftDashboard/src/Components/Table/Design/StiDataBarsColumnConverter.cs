/*
 * Produces an InstanceDescriptor for a data-bars column, which lets the column be written out as a
 * constructor call with nineteen arguments. ConvertTo fills a type array and a value array in
 * matching order, looks up that StiDataBarsColumn constructor, and hands both to the inherited
 * CreateNewInstanceDescriptor. If the target type differs, the value is null, or no constructor
 * matches, StiMeterConverter handles the request.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
#endregion

namespace Stimulsoft.Dashboard.Components.Table.Design
{
    public class StiDataBarsColumnConverter : Stimulsoft.Dashboard.Components.Design.StiMeterConverter
    {
        #region Methods.Override
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Reporting true makes a code serializer ask ConvertTo for a constructor-based
            // descriptor.
            if (destinationType == typeof(InstanceDescriptor)) return true;
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                // Each property read below requires value to be a StiDataBarsColumn.
                var column = value as StiDataBarsColumn;

                // Entries 8 to 12 are five Colors matching ForeColor, PositiveColor,
                // NegativeColor, OverlappedColor and FillColor. The int at 17 matches Width, and
                // the last two strings match Minimum and Maximum. Adding a property means adding
                // it at the same index in both arrays.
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
                    typeof(System.Drawing.Color),
                    typeof(System.Drawing.Color),
                    typeof(System.Drawing.Color),
                    typeof(System.Drawing.Color),
                    typeof(bool),
                    typeof(Stimulsoft.Base.StiSummaryColumnType),
                    typeof(Stimulsoft.Base.Drawing.StiHorAlignment),
                    typeof(Stimulsoft.Base.Drawing.StiHorAlignment),
                    typeof(int),
                    typeof(string),
                    typeof(string)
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
                    column.PositiveColor,
                    column.NegativeColor,
                    column.OverlappedColor,
                    column.FillColor,
                    column.ShowTotalSummary,
                    column.SummaryType,
                    column.SummaryAlignment,
                    column.HeaderAlignment,
                    column.Width,
                    column.Minimum,
                    column.Maximum
                };

                // The lookup is by exact parameter types, so a change to the constructor signature
                // that is not mirrored here yields null and the base conversion.
                var info = typeof(StiDataBarsColumn).GetConstructor(types);
                if (info != null) return CreateNewInstanceDescriptor(info, values);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
