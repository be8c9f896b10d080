/*
 * A property-grid editor that opens the text editor dialog for a string or a string array. An
 * array is joined into one line per element for editing and split back afterwards. If the dialog
 * is not confirmed, the original value is returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Components.Design
{
    public class StiSimpleTextEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The editor offers a modal dialog only when there is an object being edited;
            // otherwise the base style applies.
            if (context?.Instance != null) return UITypeEditorEditStyle.Modal;
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (value is string[] valArray)
            {
                // Empty lines are dropped when splitting back. For example, ["a", "", "b"] becomes
                // "a", a blank line and "b" for editing, and returns as ["a", "b"].
                string str = string.Join(Environment.NewLine, valArray);

                if (StiTextEditor.EditText(null, ref str, null, false, StiTypedExpressionAIType.None))
                    return str.Split([Environment.NewLine], StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                // Any value that is not a string becomes null here, and the editor starts from
                // empty text.
                string str = value as string;

                if (StiTextEditor.EditText(null, ref str, null, false, StiTypedExpressionAIType.None))
                    return str;
            }

            return value;
        }
    }
}
