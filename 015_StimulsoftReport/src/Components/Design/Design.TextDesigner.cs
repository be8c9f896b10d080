/*
 * Opens an editor for a text component and stores the result: on a page designer it edits the text
 * expression in a code editor, and otherwise it edits the component through the system-text
 * editor.
 */
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Components.Design
{
	/// <summary>
	/// Defines a component designer StiTextDesigner
	/// </summary>
	public class StiTextDesigner : StiComponentDesigner
	{
		#region Methods
		public override DialogResult Design(StiComponent component)
		{
            if (component.Report.IsPageDesigner)
            {
                string text = ((StiText)component).Text.Value;
				// A null expression value is turned into an empty string before it is passed by
				// ref, so the editor always gets a string.
				if (text == null) text = string.Empty;
                DialogResult result = StiTextEditor.EditText(component.Report, ref text, StiCodeEditorMode.EditorExpression);
                ((StiText)component).Text.Value = text;
                return result;
            }
            // The `as` cast yields null when the component is not a StiText.
            return StiTextEditor.EditSystemText(component.Report, component as StiText);
		}
        #endregion
        #region StiTextDesigner
        public StiTextDesigner(Stimulsoft.Report.Design.StiDesigner designer)
			: base(designer)
		{
		}
		#endregion
	}
}
