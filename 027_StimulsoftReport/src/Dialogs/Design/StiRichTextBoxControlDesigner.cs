/*
 * Designer action for a rich text box control. The control's text is handed to the rich text
 * editor by reference and written back only when the editor returns OK, so cancelling leaves the
 * control untouched.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Dialogs.Design
{
    public class StiRichTextBoxControlDesigner : StiComponentDesigner
    {
        #region Events
        public override DialogResult Design(StiComponent component)
        {
            string text = ((StiRichTextBoxControl)component).Text;
            // The editor works on a local copy through the ref argument.
            var result = StiRichTextEditor.EditText(component.Report, ref text);
            if (result == DialogResult.OK)
            {
                ((StiRichTextBoxControl)component).Text = text;
            }

            return result;
        }
        #endregion

        public StiRichTextBoxControlDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
