/*
 * Property-grid editor that opens the export settings form modally for a report. The form starts
 * on the dashboard tab when the current page is a dashboard and on the report tab otherwise, and
 * the editor then returns the report's ExportSettings object.
 */
using System;
using Stimulsoft.Report.Design.Panels;
using System.Drawing.Design;
using System.ComponentModel;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.Viewer.Design
{
    public class StiExportSettingsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var report = context.Instance as StiReport;
            // Instances that are not reports fall back to the default UITypeEditor behavior.
            if (report == null) return base.EditValue(context, provider, value);

            var startTab = report.GetCurrentPage().IsDashboard 
                ? StiExportSettingsEditorForm.StartTab.Dashboard : StiExportSettingsEditorForm.StartTab.Report;

            StiPropertiesPanelHelper.ShowAtGrid(new StiExportSettingsEditorForm(report, startTab), report);

            return report.ExportSettings;
        }
    }
}
