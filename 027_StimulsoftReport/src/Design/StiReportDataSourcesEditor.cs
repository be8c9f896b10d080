/*
 * Modal property-grid editor for a report's data source collection. It opens
 * StiReportDataSourcesEditorForm with the grid's reference service and the collection's report. It
 * calls OnComponentChanged only when the form returns OK. The same collection object is always
 * returned, so the change reaches the grid only through that notification.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System;
using System.ComponentModel;
using Stimulsoft.Base.Design;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design
{
    internal class StiReportDataSourcesEditor : UITypeEditor
    {
        #region UITypeEditor override
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null) return base.GetEditStyle(context);
            // Without a context or instance the base style applies; otherwise the value is edited
            // in a modal dialog.
            return UITypeEditorEditStyle.Modal;
        }


        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            StiReportDataSourceCollection hashtable = value as StiReportDataSourceCollection;
            IReferenceService reference = (IReferenceService)(context.GetService(typeof(IReferenceService)));
            using (var frm = new StiReportDataSourcesEditorForm(reference, hashtable.Report))
            {
                // The null-conditional chain makes the form an owned form of the designer only
                // when a designer control can be reached from the report.
                hashtable?.Report?.Designer?.DesignerControl?.AddOwnedForm(frm);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    context.OnComponentChanged();
                }
            }
            return value;
        }
        #endregion
    }
}
