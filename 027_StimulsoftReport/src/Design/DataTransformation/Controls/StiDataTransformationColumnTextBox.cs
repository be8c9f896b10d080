/*
 * A borderless in-place editor whose Parent must be a StiDataTransformationColumnListBox: Escape
 * ends editing and discards the text, Return hands it to OnAfterLabelEdit first, and both remove
 * the box.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.DataTransformation.Controls
{
    public class StiDataTransformationColumnTextBox : TextBox
    {
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                ((StiDataTransformationColumnListBox)Parent).EndEdit();
                // Removal comes last because it clears Parent, which the casts above rely on.
                Parent.Controls.Remove(this);
                return true;
            }
            else if (keyData == Keys.Return)
            {
                ((StiDataTransformationColumnListBox)Parent).OnAfterLabelEdit(Text);
                ((StiDataTransformationColumnListBox)Parent).EndEdit();
                Parent.Controls.Remove(this);
                return true;
            }
            // Other keys get ordinary text box handling.
            return false;
        }

        public StiDataTransformationColumnTextBox()
        {
            this.AcceptsReturn = true;
            this.AcceptsTab = true;
            this.BorderStyle = BorderStyle.None;
        }
    }
}
