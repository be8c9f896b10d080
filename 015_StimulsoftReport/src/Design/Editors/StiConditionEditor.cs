/*
 * Opens the condition editor form modally for a group component and returns its dialog result.
 * When the component is a report component whose report has a designer, the form is first made
 * owned by that designer.
 */
#region Using directives

using System.Windows.Forms;

using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.Design.Editors
{
	public sealed class StiConditionEditor
	{
		public static DialogResult EditCondition(IStiGroup component)
		{
			using (StiConditionEditorForm form = new StiConditionEditorForm(component))
			{
				if (((component as StiComponent) != null) && 
					((component as StiComponent).Report != null) && 
					((component as StiComponent).Report.Designer != null))
				{
					(component as StiComponent).Report.Designer.AddOwnedForm(form);
				}
				// The form is disposed when the using block exits, so the dialog result is all the
				// caller gets back.
				return form.ShowDialog();
			}
		}
	}
}
