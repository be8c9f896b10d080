/*
 * Property-grid editor for a chart's strips: it asks for a modal edit whenever a context instance
 * exists. When that instance is a StiChart, EditValue opens the strips editor form over the grid.
 * Any other instance falls back to the base UITypeEditor.
 */
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Panels;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Stimulsoft.Report.Chart.Design
{
    public class StiChartStripsEditor : UITypeEditor
    {
        #region UITypeEditor
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var chart = context.Instance as StiChart;

            if (chart == null)
                return base.EditValue(context, provider, value);

            var form = new StiChartStripsEditorForm(chart);

            StiPropertiesPanelHelper.ShowAtGrid(form, chart, null, true, false);

            // The chart's own collection is returned instead of the passed value, because the
            // form's OK handler rewrites chart.Strips in place.
            return chart.Strips;
        }
        #endregion
    }
}
