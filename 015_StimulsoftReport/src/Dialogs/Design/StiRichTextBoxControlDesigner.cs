/*
 * Opens the rich text editor on a copy of a StiRichTextBoxControl's Text when the control is
 * designed, and writes the edited text back only when the editor returns OK.
 */
using System.Windows.Forms;

using Stimulsoft.Report;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Dialogs.Design
{
	public class StiRichTextBoxControlDesigner : Stimulsoft.Report.Components.Design.StiComponentDesigner
	{
		#region Methods
		public override DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
		{
			// The cast assumes the component passed in is a StiRichTextBoxControl.
			string str = ((StiRichTextBoxControl)component).Text;

			DialogResult result = StiRichTextEditor.EditText(component.Report, ref str, false);
			// The result is returned in every case, so a caller can see whether the text was
			// changed.
			if(result == DialogResult.OK)((StiRichTextBoxControl)component).Text = str;
			return result;
		}
		#endregion
		public StiRichTextBoxControlDesigner(Stimulsoft.Report.Design.StiDesigner designer):base(designer)
		{

		}
	}
}
