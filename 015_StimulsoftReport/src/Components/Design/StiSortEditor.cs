/*
 * Lets the property grid edit a component's sort through a modal form opened on its sort tab,
 * saving an undo step first when a designer is attached, and returns the component's Sort once the
 * form closes.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Base.Design;


#endregion

namespace Stimulsoft.Report.Components.Design
{
	public class StiSortEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Only an edit with a real target instance gets the modal button; otherwise the base
			// style applies.
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			StiComponent component = context.Instance as StiComponent;
			using (StiBandForm form = new StiBandForm(component, StiDataSelectionControl.StartTab.Sort))
			{

                // The undo snapshot is taken before the form opens, so the sort changes made in it
                // can be undone as one step.
                if (component != null && component.Report != null && component.Report.Designer != null)
                {
                    component.Report.Designer.UndoRedoSave(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Sort"));
                    component.Report.Designer.AddOwnedForm(form);
                }

				form.ShowDialog();
				// The dialog result is not checked; the returned value is whatever Sort the
				// component holds when the form closes.
				return ((IStiSort)component).Sort;
			}
		}
	}
}
