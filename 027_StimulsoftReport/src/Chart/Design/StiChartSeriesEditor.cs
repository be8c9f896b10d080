/*
 * Modal property editor for a chart's Series. For a chart instance it opens the series editor form
 * through the properties panel and returns the chart's Series collection; any other instance falls
 * back to the base editor.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Panels;

namespace Stimulsoft.Report.Chart.Design
{
    public class StiChartSeriesEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null) 
			{
				return UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle (context);
		}
		
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			var chart = context.Instance as StiChart;
		    if (chart == null)
		        return base.EditValue(context, provider, value);

            // The collection is edited in place through the form, so the same Series object is
            // returned.
            StiPropertiesPanelHelper.ShowAtGrid(new StiChartSeriesEditorForm(chart), chart, Loc.GetMain("Series"), true, false);

            return chart.Series;
        }
	}
}
