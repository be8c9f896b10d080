/*
 * Property-grid editor for rich text fields that picks one of three rich text dialogs by the kind
 * of component being edited. Rich text box controls edit a plain string. Other non-rich-text
 * components edit an StiExpression in place. An StiRichText opens its system dialog on the tab
 * matching the property name: Text, DataColumn or DataUrl. On cancel, or for any other property
 * name, the original value is returned.
 */
#region Using directives

using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;

using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Editors;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using System.Windows.Forms.PropertyGridInternal;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base.Drawing;

#endregion

namespace Stimulsoft.Report.Components.Design
{
    public class StiRichTextFieldEditor : StiTextExpressionEditor
    {
        public override void PaintValue(PaintValueEventArgs e)
        {
            // The DataColumn property shows a data column marker and returns early, so the base
            // expression marker is not drawn over it.
            if (e.Context.PropertyDescriptor.Name == "DataColumn")
            {
                StiDataColumnEditor.PaintDataColumnMarker(e);
                return;
            }
            
            base.PaintValue(e);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;
            else
                return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var component = context.Instance as StiComponent;

            // Rich text box controls: the string is edited and returned only when the dialog ends
            // with OK.
            if (component is IStiRichTextBoxControl)
            {
                var text = value as string;
                var result = StiRichTextEditor.EditText(component.Report, ref text, false, true, true);
                if (result == DialogResult.OK)
                    return text;
            }
            else
            {
                var stiRT = component as StiRichText;

                if (stiRT == null)
                {
                    // In this branch the value is cast to StiExpression. On OK its Value is
                    // updated in place and the same object is returned.
                    var expression = ((StiExpression)value).Value;
                    if (StiRichTextEditor.EditText(component.Report, ref expression, true, true, true) == DialogResult.OK)
                    {
                        ((StiExpression)value).Value = expression;
                        return value;
                    }
                }
                else
                {
                    if (context.PropertyDescriptor.Name == "Text")
                    {
                        // The system dialog edits the component itself, so after OK the result is
                        // read back from stiRT instead of from value. The same holds for the
                        // DataColumn and DataUrl branches.
                        if (StiRichTextEditor.EditSystemText(component.Report, (StiRichText)component, StiRichTextEditorStartTab.Text) == DialogResult.OK)
                            return stiRT.Text;
                    }
                    else if (context.PropertyDescriptor.Name == "DataColumn")
                    {
                        if (StiRichTextEditor.EditSystemText(component.Report, (StiRichText)component, StiRichTextEditorStartTab.DataColumn) == DialogResult.OK)
                            return stiRT.DataColumn;
                    }
                    else if (context.PropertyDescriptor.Name == "DataUrl")
                    {
                        if (StiRichTextEditor.EditSystemText(component.Report, (StiRichText)component, StiRichTextEditorStartTab.DataUrl) == DialogResult.OK)
                            return stiRT.DataUrl;
                    }
                }
            }                        

            return value;
        }
        #region Methods
        public StiRichTextFieldEditor()
            : base()
		{
        }
        #endregion        
    }	
}
