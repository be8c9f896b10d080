/*
 * Lets a property grid edit a chart's conditions collection by opening a modal conditions form on
 * it. It inherits from the chart filters collection editor and overrides only EditValue.
 */
#region Using derictives
using System;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
#endregion

namespace Stimulsoft.Report.Chart.Design
{
	#region StiChartConditionsCollectionEditor
	/// <summary>
	/// Summary description for StiChartConditionsCollectionEditor.
	/// </summary>
	public class StiChartConditionsCollectionEditor : StiChartFiltersCollectionEditor
	{
		/// <summary>
		/// Called to edit a value.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="provider"></param>
		/// <param name="Value"></param>
		/// <returns>New value</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			// The "as" cast gives null when Value is not a StiChartConditionsCollection, and that
			// null is handed to the form unchanged.
			StiChartConditionsCollection conditions = Value as StiChartConditionsCollection;
			using (StiChartConditionsCollectionForm form = new StiChartConditionsCollectionForm(conditions))
			{
				// The dialog result is not read, so every way of closing the form ends the same
				// way.
				form.ShowDialog();
			}
			// Returns the same reference that was passed to the form, so any change made in the
			// dialog has to be made on that object itself.
			return conditions;
		}
	}
	#endregion
}
