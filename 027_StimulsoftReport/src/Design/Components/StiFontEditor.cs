/*
 * Shows a modal font dialog for a Font property in the property grid. It returns the chosen font,
 * or the original one when the dialog is not confirmed. The dialog's report comes from the edited
 * component or, failing that, from the designer or style designer that hosts the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.PropertyGrid;
using Stimulsoft.Base.Design;

namespace Stimulsoft.Report.Design.Components
{
	public class StiFontEditor : UITypeEditor
	{
		/// <summary>
		/// Modal only when there is an instance to edit; otherwise the base style applies.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			return ChangeFont(context, value as Font);
		}


	    public static Font ChangeFont(ITypeDescriptorContext context, Font font)
		{
			var report = FindReportInContext(context);

            using (var fontForm = new StiFontEditorForm(font, report))
            {
                // The dialog is owned by the designer control when the report has one.
                report?.Designer?.DesignerControl?.AddOwnedForm(fontForm);
                if (fontForm.ShowDialog() == DialogResult.OK)
                {
                    return fontForm.SelectedFont;
                }

                return font;
			}
		}

		public static StiReport FindReportInContext(ITypeDescriptorContext context)
		{
			// A component's own report is the first choice.
			var report = ((context.Instance as StiComponent)?.Report);
			if (report != null)
				return report;

			// Otherwise, the grid is read through an OwnerGrid property found by reflection, and
			// its parents are walked up to the nearest StiStyleDesigner or StiDesignerControl. If
			// neither is found, the result is null.
			var propertyGrid = context.GetType()?.GetProperty("OwnerGrid")?.GetValue(context) as StiPropertyGrid;
            var control = propertyGrid?.Parent;

            while (control != null && !(control is StiStyleDesigner) && !(control is StiDesignerControl)) {
                control = control?.Parent;
			}

            if (!(control is StiStyleDesigner))
                return (control as StiDesignerControl)?.Report;

            return (control as StiStyleDesigner)?.Report;
		}
	}
}
