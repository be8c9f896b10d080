/*
 * A modal property editor for a StiGridControl's columns. It opens StiGridColumnsForm on the grid
 * being edited and, once the dialog closes, returns that grid's Columns collection.
 */
#region Using
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
#endregion

namespace Stimulsoft.Report.Dialogs.Design
{
	public class StiGridColumnsEditor : UITypeEditor
	{
		#region Fields
		IWindowsFormsEditorService edSvc;
		#endregion

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null) 
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			if (context != null && context.Instance != null && provider != null) 
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				StiGridControl grid = context.Instance as StiGridControl;

				using (StiGridColumnsForm form = new StiGridColumnsForm(grid))
				{
					// The dialog result is ignored, so the same Columns collection is returned
					// whether the user confirms or cancels.
					form.ShowDialog();

					return grid.Columns;
				}
			}

			// Returned when the context, its instance or the provider is missing.
			return null;
		}
	}
}
