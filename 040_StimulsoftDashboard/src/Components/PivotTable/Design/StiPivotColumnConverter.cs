/*
 * Lets design-time code serialization rebuild a pivot column by calling one of its constructors.
 * CanConvertTo announces support for InstanceDescriptor. ConvertTo then reads fourteen column
 * properties in the same order as a fixed list of parameter types and finds the public constructor
 * with exactly that signature through reflection. It passes both to CreateNewInstanceDescriptor
 * from StiMeterConverter. Any other target type, a null value or a missing constructor falls back
 * to the base converter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Dashboard.Components.PivotTable;

namespace Stimulsoft.Dashboard.Components.PivotTable.Design
{
    public class StiPivotColumnConverter : StiMeterConverter
    {
        #region methods.override
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Reporting true here makes serializers ask ConvertTo for an InstanceDescriptor. Every
            // other target type keeps the base answer.
            if (destinationType == typeof(InstanceDescriptor)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A null value skips descriptor creation and goes straight to the base conversion at
            // the end.
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var obj = value as StiPivotColumn;

                #region arguments
                // GetConstructor matches these types by position and exact count. Reordering,
                // adding or removing an entry without a matching StiPivotColumn constructor makes
                // ctor null, and the descriptor path is silently skipped.
                var argumentTypes = new Type[]
                {
                    typeof(System.String),
                    typeof(System.String),
                    typeof(System.String),
                    typeof(Stimulsoft.Base.Drawing.StiHorAlignment),
                    typeof(Stimulsoft.Report.Components.TextFormats.StiFormatService),
                    typeof(Stimulsoft.Data.Engine.StiDataTopN),
                    typeof(bool),
                    typeof(System.String),
                    typeof(Stimulsoft.Report.Dashboard.StiTableColumnSize),
                    typeof(Stimulsoft.Report.CrossTab.Core.StiSortDirection),
                    typeof(System.String),
                    typeof(Stimulsoft.Base.StiTableColumnVisibility),
                    typeof(System.String),
                    typeof(StiPivotTableItemDashboardInteraction)
                };

                // Each value must sit at the same index as its type above. For example, index 0
                // (Key) feeds the first string parameter and index 6 (ShowTotal) feeds the bool
                // parameter.
                var argumentValues = new object[]
                {
                    obj.Key,
                    obj.Expression,
                    obj.Label,
                    obj.HorAlignment,
                    obj.TextFormat,
                    obj.TopN,
                    obj.ShowTotal,
                    obj.TotalLabel,
                    obj.Size,
                    obj.SortDirection,
                    obj.ExpandExpression,
                    obj.Visibility,
                    obj.VisibilityExpression,
                    obj.DashboardInteraction
                };
                #endregion arguments

                // Only public instance constructors are searched, so a non-public constructor with
                // this signature is not found.
                var ctor = typeof(StiPivotColumn).GetConstructor(argumentTypes);
                if (ctor != null)
                    return CreateNewInstanceDescriptor(ctor, argumentValues);
            }

            // Also reached when the constructor lookup returned null.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion methods.override
    }
}
