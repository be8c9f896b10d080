/*
 * Lets design-time code serialization rebuild a pivot summary by calling one of its constructors.
 * CanConvertTo adds InstanceDescriptor support. ConvertTo gathers thirteen summary property values
 * but looks up a nine-parameter StiPivotSummary constructor. When that constructor exists, it
 * trims the values to nine and passes both to CreateNewInstanceDescriptor from StiMeterConverter.
 * Other targets, null values and a missing constructor go to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Dashboard.Components.PivotTable;

namespace Stimulsoft.Dashboard.Components.PivotTable.Design
{
    public class StiPivotSummaryConverter : StiMeterConverter
    {
        #region methods.override
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // This makes serializers route InstanceDescriptor requests into ConvertTo. Other
            // targets use the base rule.
            if (destinationType == typeof(InstanceDescriptor)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var obj = value as StiPivotSummary;

                #region arguments
                // This order differs from the column and row converters: Size comes sixth and the
                // bool is HideZeros. The nine entries must match a public StiPivotSummary
                // constructor exactly for GetConstructor to succeed.
                var argumentTypes = new Type[]
                {
                    typeof(System.String),
                    typeof(System.String),
                    typeof(System.String),
                    typeof(Stimulsoft.Base.Drawing.StiHorAlignment),
                    typeof(Stimulsoft.Report.Components.TextFormats.StiFormatService),
                    typeof(Stimulsoft.Report.Dashboard.StiTableColumnSize),
                    typeof(bool),
                    typeof(Stimulsoft.Base.StiTableColumnVisibility),
                    typeof(System.String)
                };

                // This list has more entries than argumentTypes lists types, so it is cut to the
                // length of the signature that was looked up before the values are passed on.
                var argumentValues = new object[]
                {
                    obj.Key,
                    obj.Expression,
                    obj.Label,
                    obj.HorAlignment,
                    obj.TextFormat,
                    obj.Size,
                    obj.HideZeros,
                    obj.Visibility,
                    obj.VisibilityExpression,
                    obj.SummaryCalculationMode,
                    obj.DashboardInteraction,
                    obj.ShowHyperlink,
                    obj.HyperlinkPattern
                };
                #endregion arguments

                var ctor = typeof(StiPivotSummary).GetConstructor(argumentTypes);
                if (ctor != null)
                {
                    // With nine types and thirteen values, the resize keeps Key through
                    // VisibilityExpression. It drops SummaryCalculationMode, DashboardInteraction,
                    // ShowHyperlink and HyperlinkPattern, so those four are not carried by the
                    // descriptor.
                    Array.Resize(ref argumentValues, argumentTypes.Length);
                    return CreateNewInstanceDescriptor(ctor, argumentValues);
                }
            }

            // Reached for other targets, for null values, and when no constructor matched.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion methods.override
    }
}
