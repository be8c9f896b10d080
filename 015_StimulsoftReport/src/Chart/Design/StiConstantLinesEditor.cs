/*
 * Property-grid editor for a chart's constant lines that offers a modal button whenever the grid
 * has an instance. It records an undo step in the report designer, then opens the constant-lines
 * form for the collection's chart. The dialog result is ignored and the same collection is
 * returned, so changes reach the chart only through the form.
 */
#region StiConstantLinesEditor Class

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.Chart.Design
{
	/// <summary>
	/// Defines UITypeEditor for constant lines collection.
	/// </summary>
	public class StiConstantLinesEditor : UITypeEditor
	{
		IWindowsFormsEditorService edSvc;

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
                return UITypeEditorEditStyle.Modal;
			}

			return base.GetEditStyle (context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			StiConstantLinesCollection cl = (StiConstantLinesCollection)Value;
		
			edSvc = (IWindowsFormsEditorService)
				provider.GetService(typeof(IWindowsFormsEditorService));

			// Saved before the form opens, so undo returns to the state before editing.
			cl.Chart.Report.Designer.UndoRedoSave(StiLocalization.Get("Chart", "Series"));
			using (StiConstantLinesEditorForm form = new StiConstantLinesEditorForm(cl.Chart))
			{
				form.ShowDialog();
			}

			return cl;
		}		
	}
}
#endregion
