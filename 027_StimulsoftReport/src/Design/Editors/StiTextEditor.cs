using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Editors
{
    /// <summary>
    /// Opens the designer's editor of texts (code, SQL, expressions) over the report's dictionary.
    /// </summary>
    public static class StiTextEditor
    {
        #region Methods
        /// <summary>
        /// Edits the text in the editor of the mode; on OK the text is the one edited. The text is kept as it is typed
        /// (the names in it are not turned into aliases).
        /// </summary>
        public static DialogResult EditText(StiReport report, ref string text, StiCodeEditorMode editorMode)
        {
            using (var form = new StiResourceTextEditorForm(report, text, editorMode, false))
            {
                report?.Designer?.AddOwnedForm(form);

                var result = form.ShowDialog();
                if (result == DialogResult.OK)
                    text = form.TextValue;

                return result;
            }
        }
        #endregion
    }
}
