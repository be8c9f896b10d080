/*
 * An inline editor that StiMeterListBox.BeginEdit places over a row. Enter commits the text
 * through OnAfterLabelEdit and Escape cancels; both restore the selection and remove the box.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Controls;

[ToolboxItem(false)]
public class StiMeterTextBox : TextBox
{
    #region Events.Override
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Escape skips OnAfterLabelEdit, so ElementsChanged is not raised.
        if (keyData == Keys.Escape)
        {
            ((StiMeterListBox)Parent).EndEdit();
            Parent.Controls.Remove(this);
            return true;
        }
        else
        {
            if (keyData == Keys.Enter)
            {
                (Parent as StiMeterListBox).OnAfterLabelEdit(this.Text);

                ((StiMeterListBox)Parent).EndEdit();
                Parent.Controls.Remove(this);
                return true;
            }
        }
        // All other keys continue to normal text box handling.
        return false;
    }
    #endregion

    #region Constructors
    public StiMeterTextBox() : base()
    {
        // The box keeps Enter and Tab, so the form does not use them.
        this.AcceptsReturn = true;
        this.AcceptsTab = true;
        this.BorderStyle = BorderStyle.None;
    }
    #endregion
}
