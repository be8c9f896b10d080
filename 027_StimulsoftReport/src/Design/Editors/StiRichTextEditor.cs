/*
 * Shows modal rich-text editor dialogs, owned by the report's designer when there is one, and
 * returns the dialog result. EditText edits a string passed by reference, while EditSystemText
 * hands a rich text component to its form.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace Stimulsoft.Report.Design.Editors
{
    public sealed class StiRichTextEditor
    {
        #region EditText
        public static DialogResult EditText(StiReport report, ref string text, bool showExpressionButton = false, bool isPacked = true, bool showOpenSaveButtons = true)
        {
            // Packed input is XML-name-decoded, then unpacked before editing; when isPacked is
            // false the string passes through unchanged.
            var value = isPacked ? StiRichText.UnpackRtf(XmlConvert.DecodeName(text)) : text;

            using (var frm = new StiRichTextEditorForm(report, value, showOpenSaveButtons))
            {
                frm.ShowExpressionButton = showExpressionButton;
                // The null-conditional calls skip setting an owner when report or its designer is
                // null.
                report?.Designer?.AddOwnedForm(frm);

                var result = frm.ShowDialog();
                // The text is written back whatever the dialog result, packing then encoding in
                // reverse order of the unpacking step.
                text = isPacked ? XmlConvert.EncodeName(StiRichText.PackRtf(frm.TextValue)) : frm.TextValue;

                return result;
            }
        }
        #endregion

        #region EditSystemText
        public static DialogResult EditSystemText(StiReport report, StiRichText textComp, StiRichTextEditorStartTab? startTab = null)
        {
            using (var frm = new StiSystemRichTextEditorForm(report, textComp, startTab))
            {
                report?.Designer?.AddOwnedForm(frm);
                // Nothing is written back here; the form receives the component itself, and only
                // the dialog result is returned.
                return frm.ShowDialog();
            }
        }
        #endregion
    }
}
