/*
 * Edits the content of a rich text component. A StiRichText is passed to the system rich text
 * editor, whose dialog result is returned directly. Any other component is treated as IStiText:
 * its text is edited as a string and written back only on OK.
 */
using System.Windows.Forms;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Components.Design
{
    public class StiRichTextDesigner : StiComponentDesigner
    {
        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            var systemRichText = component as Components.StiRichText;
            if (systemRichText != null)
                return StiRichTextEditor.EditSystemText(component.Report, (Components.StiRichText)component);

            #region Edit old RichText
            // The text is copied out and edited by reference, so it reaches the component only
            // when the dialog returns OK and Cancel leaves the component unchanged.
            string text = ((IStiText)component).Text.Value;
            DialogResult result = StiRichTextEditor.EditText(component.Report, ref text, true, true, true);

            if (result == DialogResult.OK)
            {
                ((IStiText)component).Text.Value = text;
            }
            return result;
            #endregion
        }
        #endregion

        #region StiComponentDesigner override
        public StiRichTextDesigner(IStiDesignerBase designer) : 
            base(designer)
        {
        }
        #endregion
    }
}
