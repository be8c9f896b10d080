/*
 * Opens modal WPF rich-text editor windows for report text, owned by the designer's window when
 * there is one. EditText round-trips the text through a ref parameter, and EditSystemText edits a
 * StiRichText component directly.
 */
using System.Windows.Forms;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    #region StiWpfRichTextEditor

    public sealed class StiWpfRichTextEditor
    {
        #region Methods       
        /// <summary>
        /// When isPacked is true, the incoming text is XML-name-decoded and then RTF-unpacked
        /// before editing, and the edited text is packed and encoded again on the way out. text is
        /// reassigned whether the user confirms or cancels. A null ShowDialog result counts as
        /// Cancel.
        /// </summary>
        public static DialogResult EditText(StiReport report, ref string text, bool showExpressionButton, bool isPacked = true, bool showOpenSaveButtons = true)
        {
            #region For wpf design
            string textValue = isPacked ? StiRichText.UnpackRtf(System.Xml.XmlConvert.DecodeName(text)) : text;            
            
            var richTextEditor = new StiWpfRichTextEditorWindow(report, textValue, showOpenSaveButtons);

            if (report != null && report.Designer != null)
                richTextEditor.Owner = StiWindowHelper.FindWindow(report.Designer.DesignerControl as StiWpfDesignerControl);

            var result = richTextEditor.ShowDialog() ?? false;

            text = isPacked ? System.Xml.XmlConvert.EncodeName(StiRichText.PackRtf(richTextEditor.TextValue)) : richTextEditor.TextValue;
            if (!result) return DialogResult.Cancel;
            return DialogResult.OK;
            #endregion
        }

        /// <summary>
        /// Returns true only when the dialog closes with a true result. Unlike EditText, it reads
        /// report.Designer without first checking report for null.
        /// </summary>
        public static bool EditSystemText(StiReport report, StiRichText textComp)
        {
            #region For wpf design
            var systemText = new StiWpfSystemRichTextEditorWindow(report, textComp);

            if (report.Designer != null)
                systemText.Owner = StiWindowHelper.FindWindow(report.Designer.DesignerControl as StiWpfDesignerControl);
            return systemText.ShowDialog() ?? false;
            #endregion
        }
        #endregion
    }

    #endregion
}
