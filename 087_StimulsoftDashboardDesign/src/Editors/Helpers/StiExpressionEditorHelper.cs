/*
 * Opens the expression editor on an edit box's text and writes the edited text back only when the
 * user confirms with OK. The two overloads differ only in the box type. Each copies the text into
 * a local, because EditText takes it by ref, and then refocuses the box whatever the outcome.
 */
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Design.Editors;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Dashboard.Design.Editors.Helpers
{
    internal static class StiExpressionEditorHelper
    {
        #region Methods
        internal static bool RunExpressionEditor(StiElement element, ref StiMultiEditBox editBox, StiCodeEditorMode mode = StiCodeEditorMode.DesignExpression)
        {
            var text = editBox.Text;
            var resultEditText = StiTextEditor.EditText(element.Report, ref text, mode, Loc.Get("FormTitles", "ExpressionEditorForm"), true);

            if (resultEditText == DialogResult.OK)
            {
                editBox.Text = text;
            }

            // Focus and the caret reset run after both OK and Cancel, so the box regains focus
            // with the caret at the start and nothing selected.
            editBox.Focus();
            editBox.Select(0, 0);

            return resultEditText == DialogResult.OK;
        }

        /// <summary>
        /// Same flow as the StiMultiEditBox overload, so keep the two in step when changing either.
        /// </summary>
        internal static bool RunExpressionEditor(StiElement element, ref StiEditBox editBox, StiCodeEditorMode mode = StiCodeEditorMode.DesignExpression)
        {
            var text = editBox.Text;
            var resultEditText = StiTextEditor.EditText(element.Report, ref text, mode, Loc.Get("FormTitles", "ExpressionEditorForm"), true);

            if (resultEditText == DialogResult.OK)
            {
                editBox.Text = text;
            }

            editBox.Focus();
            editBox.Select(0, 0);

            return resultEditText == DialogResult.OK;
        }
        #endregion
    }
}
