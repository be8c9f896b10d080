/*
 * Opens a modal editor for the chart conditions of a series or of series labels from the property
 * grid. GetEditStyle asks for the modal style whenever there is an instance to edit. EditValue
 * builds a StiChartConditionsEditorForm for the owning chart, passing the series or the labels and
 * null for the other, and shows it through the properties panel helper. It then returns the edited
 * object's conditions, and other instance types go to the base editor.
 */
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Design.Panels;
using System.Drawing.Design;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart.Design
{
    public class StiChartConditionsEditor : UITypeEditor
    {
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // StiSeriesLabels is tested first; an instance that is neither type gets the base
            // behaviour.
            if (context.Instance is StiSeriesLabels)
            {
                var seriesLabels = context.Instance as StiSeriesLabels;
                var chart = seriesLabels.Chart as StiChart;

                StiPropertiesPanelHelper.ShowAtGrid(new StiChartConditionsEditorForm(chart, null, seriesLabels), chart, null, true, false);

                // The object's own Conditions collection is returned as read after the form call,
                // not the incoming value.
                return seriesLabels.Conditions;
            }
            else if (context.Instance is StiSeries)
            {
                var series = context.Instance as StiSeries;
                var chart = series.Chart as StiChart;

                StiPropertiesPanelHelper.ShowAtGrid(new StiChartConditionsEditorForm(chart, series, null), chart, null, true, false);

                return series.Conditions;
            }

            return base.EditValue(context, provider, value);
        }
    }
}
