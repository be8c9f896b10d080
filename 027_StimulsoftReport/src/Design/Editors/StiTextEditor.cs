using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.DraleBex;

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
            return EditText(report, ref text, editorMode, null, false);
        }

        /// <summary>
        /// Edits the text in the editor of the mode under the title given (the mode's title when none); a packed
        /// expression shows the aliases of the names it holds and keeps the names.
        /// </summary>
        public static DialogResult EditText(StiReport report, ref string text, StiCodeEditorMode editorMode, string title, bool isPackedExpression)
        {
            return Edit(report, ref text, editorMode, title, isPackedExpression, null, null, StiTypedExpressionAIType.None);
        }

        /// <summary>
        /// Edits a plain text; true on OK.
        /// </summary>
        public static bool EditText(StiReport report, ref string text)
        {
            return EditText(report, ref text, StiCodeEditorMode.EditorText) == DialogResult.OK;
        }

        /// <summary>
        /// Edits a plain text with the samples given under it and the kind of text the assistant is asked for.
        /// </summary>
        public static bool EditText(StiReport report, ref string text, string[] tips, bool isPackedExpression, StiTypedExpressionAIType expressionType)
        {
            return Edit(report, ref text, StiCodeEditorMode.EditorText, null, isPackedExpression, tips, null, expressionType) == DialogResult.OK;
        }

        /// <summary>
        /// Edits an expression (a value of the return type when one is given); the tip's samples, then the names
        /// allowed in it (the values of an enumeration), stand under the editor. True on OK.
        /// </summary>
        public static bool EditExpression(StiReport report, ref string text, StiExpressionTip tip = StiExpressionTip.Expression,
            string[] idents = null, Type returnType = null)
        {
            return Edit(report, ref text, StiCodeEditorMode.EditorExpression, null, true,
                GetTips(tip, idents), returnType, StiTypedExpressionAIType.None) == DialogResult.OK;
        }

        /// <summary>
        /// Edits the expression of a box of a form and puts the one edited into the box on OK.
        /// </summary>
        public static bool EditExpression(StiReport report, Control textBox, StiExpressionTip tip = StiExpressionTip.Expression,
            string[] idents = null, Type returnType = null, bool isTextExpression = false)
        {
            if (textBox == null) return false;

            var text = textBox.Text;
            var result = isTextExpression
                ? EditTextExpression(report, ref text, GetTips(tip, idents), false, returnType, null)
                : EditExpression(report, ref text, tip, idents, returnType);

            if (result)
                textBox.Text = text;

            return result;
        }

        /// <summary>
        /// Edits a text with expressions in braces ("Page {PageNumber}"); edited as an expression (without braces)
        /// when asked, of the return type when one is given. True on OK.
        /// </summary>
        public static bool EditTextExpression(StiReport report, ref string text, StiExpressionTip tip = StiExpressionTip.Text)
        {
            return EditTextExpression(report, ref text, tip, false, null, null);
        }

        public static bool EditTextExpression(StiReport report, ref string text, StiExpressionTip tip, bool isExpression, Type returnType, string[] idents)
        {
            return EditTextExpression(report, ref text, GetTips(tip, idents), isExpression, returnType, null);
        }

        public static bool EditTextExpression(StiReport report, ref string text, string[] tips, bool isExpression, Type returnType, IEnumerable<string> idents)
        {
            var mode = isExpression ? StiCodeEditorMode.EditorExpression : StiCodeEditorMode.EditorTextExpression;

            return Edit(report, ref text, mode, null, true, Concat(tips, idents?.ToArray()), returnType, StiTypedExpressionAIType.None) == DialogResult.OK;
        }

        /// <summary>
        /// Edits the text expression of a box of a form and puts the one edited into the box on OK.
        /// </summary>
        public static bool EditTextExpression(StiReport report, Control textBox, StiExpressionTip tip = StiExpressionTip.Text,
            bool isExpression = false, Type returnType = null)
        {
            if (textBox == null) return false;

            var text = textBox.Text;
            var result = EditTextExpression(report, ref text, tip, isExpression, returnType, null);

            if (result)
                textBox.Text = text;

            return result;
        }

        /// <summary>
        /// Edits an expression of a dashboard element (over the data of the dictionary, as the elements read it).
        /// </summary>
        public static bool EditDashboardExpression(StiReport report, ref string text)
        {
            return Edit(report, ref text, StiCodeEditorMode.EditorDashboardExpression, null, true,
                null, null, StiTypedExpressionAIType.None) == DialogResult.OK;
        }

        public static bool EditDashboardExpression(StiReport report, Control textBox)
        {
            if (textBox == null) return false;

            var text = textBox.Text;
            var result = EditDashboardExpression(report, ref text);

            if (result)
                textBox.Text = text;

            return result;
        }

        private static DialogResult Edit(StiReport report, ref string text, StiCodeEditorMode editorMode, string title,
            bool isPackedExpression, string[] tips, Type returnType, StiTypedExpressionAIType expressionType)
        {
            using (var form = new StiResourceTextEditorForm(report, text, editorMode, isPackedExpression))
            {
                if (title != null)
                    form.Text = title;

                if (expressionType != StiTypedExpressionAIType.None)
                    form.CodeEditor.ExpressionType = expressionType;

                if (returnType != null)
                    form.CodeEditor.ReturnType = returnType;

                if (tips != null && tips.Length > 0)
                {
                    form.CodeEditor.PC.AllowTip = true;
                    form.CodeEditor.PC.SetMessageTip(tips);
                }

                report?.Designer?.AddOwnedForm(form);

                var result = form.ShowDialog();
                if (result == DialogResult.OK)
                    text = form.TextValue;

                return result;
            }
        }

        private static string[] GetTips(StiExpressionTip tip, string[] idents)
        {
            return Concat(StiExpressionTipHelper.Get(tip), idents);
        }

        private static string[] Concat(string[] tips, string[] idents)
        {
            if (idents == null || idents.Length == 0) return tips;
            if (tips == null) return idents;

            return tips.Concat(idents).ToArray();
        }
        #endregion
    }
}
