/*
 * Describes a dimension column as a constructor call for design-time code serialization.
 * CanConvertTo accepts InstanceDescriptor. ConvertTo collects fourteen property values in the
 * order of a parallel type array, resolves the StiDimensionColumn constructor with those parameter
 * types, and returns the descriptor built from the constructor and values. Otherwise
 * StiMeterConverter handles the conversion.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
#endregion

namespace Stimulsoft.Dashboard.Components.Table.Design
{
    public class StiDimensionColumnConverter : Stimulsoft.Dashboard.Components.Design.StiMeterConverter
    {
        #region Methods.Override
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // This true answer is what routes code serialization into ConvertTo below.
            if (destinationType == typeof(InstanceDescriptor)) return true;
            return base.CanConvertTo(context, destinationType);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                // value is required to be a StiDimensionColumn for the property reads that follow.
                var column = value as StiDimensionColumn;

                // Index-aligned with values. The bool and string at positions 9 and 10 match
                // ShowHyperlink and HyperlinkPattern, which come before the summary settings.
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
                    typeof(string),
                    typeof(bool),
                    typeof(Stimulsoft.Base.StiSummaryColumnType),
                    typeof(Stimulsoft.Base.Drawing.StiHorAlignment),
                    typeof(Stimulsoft.Base.Drawing.StiHorAlignment)
                };

                // The trailing comma after HeaderAlignment adds no element, so this array still
                // has fourteen entries, like types.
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
                    column.ShowHyperlink,
                    column.HyperlinkPattern,
                    column.ShowTotalSummary,
                    column.SummaryType,
                    column.SummaryAlignment,
                    column.HeaderAlignment,
                };

                // When no public constructor has exactly these types, info is null and the base
                // conversion is used.
                var info = typeof(StiDimensionColumn).GetConstructor(types);
                if (info != null) return CreateNewInstanceDescriptor(info, values);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
