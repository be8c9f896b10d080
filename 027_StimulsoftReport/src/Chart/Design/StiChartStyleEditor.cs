/*
 * Property editor that picks a chart style from a drop-down. EditValue takes the chart from the
 * edited instance, or from the first element when several are selected, and hands a clone to the
 * selection control for previewing. If the user confirms a different style, a copy of it goes onto
 * the real chart and is applied. When no chart style services are registered, the value comes back
 * unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

using Stimulsoft.Report.Chart;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report.Chart.Design
{
	public class StiChartStyleEditor : UITypeEditor
	{
		#region Fields
		/// <summary>
		/// Kept so OnDoubleClick can close the same drop-down that EditValue opened.
		/// </summary>
		private IWindowsFormsEditorService edSvc;
		#endregion

		#region Methods
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{			
			if (context != null && context.Instance != null) return UITypeEditorEditStyle.DropDown;
			return base.GetEditStyle(context);
		}

		internal void OnDoubleClick(object sender, EventArgs e)
		{
			this.edSvc.CloseDropDown();
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			StiChart chart;

			if (context.Instance is Array)
			{
				Array array = context.Instance as Array;
				chart = array.GetValue(0) as StiChart;
			}
			else chart = context.Instance as StiChart;			

			StiChartStyle style = (StiChartStyle)Value;

			this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			StiServiceContainer container = StiConfig.Services.GetServices(typeof(StiChartStyle));

			if (container.Count > 0)
			{
				// Previewing styles happens on a clone, so the real chart changes only after
				// confirmation.
				StiChart stiChart = chart.Clone() as StiChart;
				
                using (StiChartStyleSelectionControl control = new StiChartStyleSelectionControl(stiChart, this.edSvc))
				{
					this.edSvc.DropDownControl(control);

					if (control.DialogResult == DialogResult.OK)
					{
						// A null current style or one that differs from the selection triggers
						// reassignment. An identical style skips reapplying and returns the
						// chart's current style.
						if (style == null || !style.CompareChartStyle(control.Chart.Style as StiChartStyle))
						{
							chart.Style = ((ICloneable)control.Chart.Style).Clone() as IStiChartStyle;
                            
							// Custom styles also record their report style name on the chart.
							if (chart.Style is StiCustomStyle)
								chart.CustomStyleName = ((StiCustomStyle)control.Chart.Style).CustomCore.ReportChartStyle.Name;
                            
                            chart.Core.ApplyStyle(chart.Style);
														
							return chart.Style;
						}						
					}
					return chart.Style;
				}
			}
			else return Value;				
		}
		#endregion
	}
}
