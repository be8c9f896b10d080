/*
 * A property-grid editor for sort rules. It first finds the target component: the first item of a
 * multi-selection, the chart of a chart settings object, or the edited object itself. Cross-tabs
 * open their data source form on the sort tab. Other components open the band form on the sort
 * tab; when that form is confirmed, the resulting rules are copied to every selected component. An
 * undo point is saved before either dialog is shown, so the edit can be reverted in the designer.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.CrossTab;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Design.Chart.Editor;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.Design
{
    public class StiSortEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context?.Instance != null) return UITypeEditorEditStyle.Modal;
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            StiComponent component;
            Array array = null;

            // With a multi-selection, the first element supplies the starting rules and is the
            // component the dialog edits.
            if (context.Instance is Array instanceArray)
            {
                array = instanceArray;
                component = array.GetValue(0) as StiComponent;
            }
            else
            {
                component = context.Instance as StiComponent;
            }

            // A chart settings object is replaced by its chart, so the sort rules are read from
            // and written to the chart component.
            if (context.Instance is StiChartCommon chartCommon)
                component = chartCommon.Chart;

            if (component is StiCrossTab)
            {
                using (StiCrossTabDataSourceForm form = new StiCrossTabDataSourceForm((StiCrossTab)component, StiCrossTabDataSourceForm.StartTab.Sort))
                {
                    component?.Report?.Designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "Relation"), true);
                    component?.Report?.Designer?.AddOwnedForm(form);
                    form.ShowDialog();
                    // This branch ignores the dialog result and always returns the cross-tab's
                    // current Sort, which already reflects any change made in the form.
                    return ((IStiSort)component).Sort;
                }
            }
            else
            {
                using (StiBandForm form = new StiBandForm(component, StiDataSelectionControl.StartTab.Sort))
                {
                    component?.Report?.Designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "Sort"), true);
                    component?.Report?.Designer?.AddOwnedForm(form);
                    // On Cancel the original value is returned and the selected components are not
                    // updated.
                    if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return value;

                    if (array != null)
                    {
                        var stirules = ((IStiSort)component).Sort;

                        // Each selected component, including the first, gets the edited
                        // component's Sort value. Each one must implement IStiSort, or the cast
                        // throws.
                        foreach (StiComponent child in array)
                        {
                            ((IStiSort)child).Sort = stirules;
                        }
                    }

                    return ((IStiSort)component).Sort;
                }
            }
        }
    }
}
