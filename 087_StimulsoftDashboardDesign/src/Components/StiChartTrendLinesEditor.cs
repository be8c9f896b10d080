/*
 * Opens a modal trend-lines editor for a chart element. It returns the form's TrendLines when the
 * user confirms with OK, and the element's existing TrendLines otherwise. The form is made an
 * owned form of the designer control when one exists, which keeps it above the designer window.
 * The using block disposes it after the dialog closes.
 */
namespace Stimulsoft.Dashboard.Design.Components
{
    using Stimulsoft.Dashboard.Components.Chart;
    using Stimulsoft.Report.Design.Dashboard.Chart;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;


    /// <summary>
    /// Represents the editor for which a modal dialog can be displayed to edit a property value.
    /// </summary>
    public class StiChartTrendLinesEditor : UITypeEditor
    {
        #region UITypeEditor
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return context == null || context.Instance == null ? base.GetEditStyle(context) : UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            var element = context.Instance as StiChartElement;
            // Instances that are not chart elements are handed to the base UITypeEditor, which
            // returns value unchanged.
            if (element == null)
                return base.EditValue(context, provider, value);
            var report = element?.Report;

            using (var editForm = new StiChartTrendLinesEditorForm(element)) 
            {
                // Each step of this chain may be null, and in that case the form is shown with no
                // owner.
                report?.Designer?.DesignerControl?.AddOwnedForm(editForm);

                if (editForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return editForm.TrendLines;
                }
            }

            // Cancel, or any result other than OK, keeps the element's current trend lines.
            return element.TrendLines;
        }
        #endregion
    }
}
