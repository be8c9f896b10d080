/*
 * Opens the rich-text dialog for a component's text from the property grid. Components
 * implementing IStiRichTextBoxControl hold a plain string, and the edited string is returned on
 * OK. For other components the StiExpression's Value is changed in place and the same object is
 * returned. Any other result returns the incoming value unchanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Components.Design
{
	/// <summary>
	/// Summary description for RichTextExpressionEditor.
	/// </summary>
	public class StiRichTextExpressionEditor : StiExpressionEditor
	{
		#region methods
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
                return UITypeEditorEditStyle.Modal;
			}

			return base.GetEditStyle (context);
		}

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Precondition: the grid's instance is an StiComponent, since component.Report is read
            // on both branches.
            StiComponent component = context.Instance as StiComponent;
            if (component is IStiRichTextBoxControl)
            {
                string result = value as string;
                DialogResult dialogResult = StiRichTextEditor.EditText(component.Report, ref result, false);
                if (dialogResult == DialogResult.OK)
                {
                    return result;
                }
            }
            else
            {
                // Every component that is not a rich-text control is expected to hold an
                // StiExpression here.
                string text = ((StiExpression)value).Value;
                DialogResult dialogResult = StiRichTextEditor.EditText(component.Report, ref text, true);
                if (dialogResult == DialogResult.OK)
                {
                    ((StiExpression)value).Value = text;
                    return value;
                }
            }

            return value;
        }
		#endregion
	}
}
