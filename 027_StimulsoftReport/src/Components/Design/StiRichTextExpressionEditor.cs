/*
 * Edits rich text content in one of three ways, chosen by the edited component. Components that
 * act as rich text box controls edit a plain string. Other components that are not StiRichText
 * edit the Value of an StiExpression in place. An StiRichText opens the system text dialog on a
 * tab picked by property name and returns the matching member. When the dialog is cancelled, or
 * the property name is not one of the three handled, the original value is returned unchanged.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design.Editors;


namespace Stimulsoft.Report.Components.Design
{
    public class StiRichTextExpressionEditor : StiExpressionEditor
    {
        #region Methods.override
        /// <summary>
        /// Modal editing is offered only when an instance is bound; otherwise the base expression
        /// editor decides the style.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var comp = context.Instance as StiComponent;

            if (comp is IStiRichTextBoxControl)
            {
                string text = value as string;
                DialogResult result = StiRichTextEditor.EditText(comp.Report, ref text, false, true, true);

                if (result == DialogResult.OK)
                {
                    return text;
                }
            }
            else
            {
                var richText = comp as StiRichText;

                if (richText == null)
                {
                    // Here the value must be an StiExpression. Its Value is updated in place, and
                    // the same object is returned rather than a new string.
                    string text = ((StiExpression)value).Value;
                    DialogResult result = StiRichTextEditor.EditText(comp.Report, ref text, true, true, true);

                    if (result == DialogResult.OK)
                    {
                        ((StiExpression)value).Value = text;
                        return value;
                    }
                }
                else
                {
                    // EditSystemText writes into richText directly, so after OK the result is read
                    // back from the component's own Text, DataColumn or DataUrl.
                    if (context.PropertyDescriptor.Name == "Text")
                    {
                        DialogResult result = StiRichTextEditor.EditSystemText(comp.Report, richText, StiRichTextEditorStartTab.Text);

                        if (result == DialogResult.OK)
                        {
                            return richText.Text;
                        }
                    }
                    else if (context.PropertyDescriptor.Name == "DataColumn")
                    {
                        DialogResult result = StiRichTextEditor.EditSystemText(comp.Report, richText, StiRichTextEditorStartTab.DataColumn);

                        if (result == DialogResult.OK)
                        {
                            return richText.DataColumn;
                        }
                    }
                    else if (context.PropertyDescriptor.Name == "DataUrl")
                    {
                        DialogResult result = StiRichTextEditor.EditSystemText(comp.Report, richText, StiRichTextEditorStartTab.DataUrl);

                        if (result == DialogResult.OK)
                        {
                            return richText.DataUrl;
                        }
                    }
                }
            }

            return value;
        }
        #endregion
    }
}
