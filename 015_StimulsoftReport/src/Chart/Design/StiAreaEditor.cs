/*
 * Lets the user pick a chart area type in a drop-down, working on a clone of the chart so the real
 * chart stays unchanged until a choice is confirmed. On OK with a different area type, the real
 * chart gets a new area of that type. It also gets new series labels when the new area's default
 * labels type differs, and each new object is styled from the chart's style. Value must be a
 * StiArea whose Chart is a StiChart.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;


namespace Stimulsoft.Report.Chart.Design
{
	public class StiAreaEditor : UITypeEditor
	{
		private IWindowsFormsEditorService edSvc = null;

		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.DropDown;
			}
			return base.GetEditStyle(context);
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			StiArea service = (StiArea)Value;
			StiChart chart = service.Chart as StiChart;
			edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			StiServiceContainer serviceAreas = StiConfig.Services.GetServices(typeof(StiArea));
			if (serviceAreas.Count > 0)
			{
				// The selection control works on this clone, so browsing area types does not alter
				// the chart being edited.
				StiChart tempChart = chart.Clone() as StiChart;

				// The using block disposes the control once the drop-down closes.
				using (StiAreaSelectionControl control = new StiAreaSelectionControl(tempChart, edSvc))
				{
					edSvc.DropDownControl(control);

					if (control.DialogResult == DialogResult.OK && service.GetType() != control.chart.Area.GetType())
					{
                        // Types are compared by name; labels are replaced only when the default
                        // labels type differs, so existing compatible labels and their settings
                        // are kept.
                        if ((service.GetDefaultSeriesLabelsType().ToString() != control.chart.Area.GetDefaultSeriesLabelsType().ToString()))
                        {
                            chart.SeriesLabels = StiActivator.CreateObject(control.chart.Area.GetDefaultSeriesLabelsType()) as StiSeriesLabels;
                            chart.SeriesLabels.ApplyStyle(chart.Style);
                        }

						// Creates a new area rather than taking the clone's area, so the edited
						// chart shares no area object with the temporary chart.
						chart.Area = StiActivator.CreateObject(control.chart.Area.GetType()) as StiArea;
						chart.Area.ApplyStyle(chart.Style);
						return chart.Area;						
					}
					// On cancel, or when the same type is chosen, the chart's current area is
					// returned unchanged.
					return chart.Area;
				}
			}
			else
			{
				return Value;
			}

		}
	}
}
