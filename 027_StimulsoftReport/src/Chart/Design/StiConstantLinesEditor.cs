/*
 * Supplies the property-grid editor for a chart's constant lines collection. A modal edit style is
 * reported only when there is a target instance. Editing first saves an undo point in the chart
 * report's designer, then shows a modal editor form built for the collection's chart, and returns
 * the same collection object, so the form's changes land in it directly.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.Chart.Design
{
	/// <summary>
	/// Summary description for StiConstantLinesEditor.
	/// </summary>
	public class StiConstantLinesEditor : UITypeEditor
	{
        private System.Windows.Forms.Design.IWindowsFormsEditorService edSvc;

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.Modal; 

			return base.GetEditStyle (context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			// When several objects are selected at once, the instance is an array, and the value
			// comes back unedited without showing the form.
			if (context.Instance is Array)return Value;

			StiConstantLinesCollection cl = (StiConstantLinesCollection)Value;
            edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

            cl.Chart.Report.Designer.UndoRedoSave(StiLocalization.Get("Chart", "Series"), true);
			using (StiConstantLinesEditorForm edForm = new StiConstantLinesEditorForm(cl.Chart))
			{
				edForm.ShowDialog();
			}

			return cl;
		}
	}
}
