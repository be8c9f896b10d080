/*
 * Property-grid editor for a series' trend lines. When the context instance is a StiSeries that
 * belongs to a StiChart, EditValue opens the trend-lines form over the grid. It then returns the
 * series' own TrendLines collection.
 */
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Panels;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Stimulsoft.Report.Chart.Design
{
    public class StiChartTrendLinesEditor : UITypeEditor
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
            StiSeries series = context.Instance as StiSeries;
            // Both objects are required because the form uses the chart to reach the report
            // designer. Anything else falls back to base behaviour.
            StiChart chart = series?.Chart as StiChart;
            if (series == null || chart == null)
                return base.EditValue(context, provider, value);

            var form = new StiChartTrendLinesEditorForm(chart, series);

            StiPropertiesPanelHelper.ShowAtGrid(form, chart, null, true, true);

            return series.TrendLines;
        }
        #endregion
    }
}
