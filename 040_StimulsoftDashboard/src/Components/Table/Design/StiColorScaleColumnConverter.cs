/*
 * Turns a color-scale column into an InstanceDescriptor so a designer serializer can emit it as a
 * fourteen-argument constructor call. ConvertTo builds parallel arrays of parameter types and
 * current property values, resolves the matching StiColorScaleColumn constructor by those types,
 * and wraps both in a descriptor through the inherited CreateNewInstanceDescriptor. Other targets
 * and failed lookups go to StiMeterConverter.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
#endregion

namespace Stimulsoft.Dashboard.Components.Table.Design
{
    public class StiColorScaleColumnConverter : Stimulsoft.Dashboard.Components.Design.StiMeterConverter
    {
        #region Methods.Override
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Claiming InstanceDescriptor here is the entry point for code serialization; the base
            // still decides all other targets.
            if (destinationType == typeof(InstanceDescriptor)) return true;
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                // The property reads below require value to be a StiColorScaleColumn.
                var column = value as StiColorScaleColumn;

                // Must stay index-aligned with values. The final two Color entries correspond to
                // MinimumColor and MaximumColor, which come right after HeaderAlignment.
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
                    column.MinimumColor,
                    column.MaximumColor
                };

                // A null info, when no public constructor has exactly these fourteen types, sends
                // the call on to the base conversion.
                var info = typeof(StiColorScaleColumn).GetConstructor(types);
                if (info != null) return CreateNewInstanceDescriptor(info, values);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
