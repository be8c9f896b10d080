/*
 * Opens the designer's modal preview settings dialog for a report from the property grid and then
 * returns the report's PreviewSettings object.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Viewer.Design
{
    /// <summary>
    /// Specifies an editor for preview settings.
    /// </summary>
    public class StiPreviewSettingsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The modal style, which shows the ellipsis button, applies only when there is an
            // instance to edit; otherwise the base style is used.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var report = context.Instance as StiReport;
            StiActions.MainMenu.InvokePreviewSettingsEditor(report.Designer.DesignerControl as StiDesignerControl);

            return report.PreviewSettings;
        }
    }
}
