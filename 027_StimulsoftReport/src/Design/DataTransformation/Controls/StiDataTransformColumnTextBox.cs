/*
 * Inline text editor hosted inside a StiDataTransformColumnListBox. Escape ends the edit without
 * passing the text on. Enter first hands the text to OnAfterLabelEdit, then ends the edit; in both
 * cases the box removes itself from its parent.
 */
using System;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.DataTransformation.Controls;

[System.ComponentModel.ToolboxItem(false)]
public class StiDataTransformColumnTextBox :
    TextBox
{
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // The parent must be a StiDataTransformColumnListBox, or this cast throws.
        if (keyData == Keys.Escape)
        {
            ((StiDataTransformColumnListBox)Parent!).EndEdit();
            Parent!.Controls.Remove(this);
            return true;
        }

        if (keyData == Keys.Enter)
        {
            ((StiDataTransformColumnListBox)Parent!).OnAfterLabelEdit(Text);
            ((StiDataTransformColumnListBox)Parent!).EndEdit();
            Parent!.Controls.Remove(this);
            return true;
        }

        // Returning false lets every other key get normal processing.
        return false;
    }

    public StiDataTransformColumnTextBox()
    {
        AcceptsReturn = true;
        AcceptsTab = true;
        BorderStyle = BorderStyle.None;
    }
}
