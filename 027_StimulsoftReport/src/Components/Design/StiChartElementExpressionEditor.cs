/*
 * Edits a chart element's expression string in the report text editor and returns the new text
 * only when the dialog is confirmed; otherwise the original value comes back.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Editors;


namespace Stimulsoft.Report.Components.Design
{
    public class StiChartElementExpressionEditor : StiExpressionEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var comp = context.Instance as StiComponent;
            var report = comp?.Report;

            // A component with an expression parent takes its report from that parent instead, so
            // a null parent leaves the editor with no report.
            if (context.Instance is IStiExpressionParentComponent parentComp)
                report = parentComp.ParentComponent?.Report;

            var text = value as string;
            if (StiTextEditor.EditText(report, ref text, StiCodeEditorMode.EditorExpression, null, true) == DialogResult.OK)
                return text;

            return value;
        }
    }
}
