/*
 * Shows a modal condition editor for a group component, owned by the report designer when one
 * exists, and returns the dialog result.
 */
using System.Windows.Forms;

using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Editors
{
	public sealed class StiConditionEditor
	{
		public static DialogResult EditCondition(IStiGroup component, StiConditionEditorForm.StartPage? startPage = null)
		{
			// Any component that is not a group header band becomes null here and reaches the form
			// as null.
			var group = component as StiGroupHeaderBand;

			using (var form = new StiConditionEditorForm(group, startPage))
			{
				group?.Report?.Designer?.AddOwnedForm(form);

				return form.ShowDialog();
			}
		}
	}
}
