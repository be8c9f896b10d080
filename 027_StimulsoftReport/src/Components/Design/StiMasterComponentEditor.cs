/*
 * Edits the MasterComponent property through the band form opened on its master-component tab.
 * EditValue resolves the edited object, taking the first item of a multi-selection. Chart-common
 * objects are sent to their chart, and other objects are edited as components. ApplyResult either
 * returns the chosen master for a single instance, or copies it to every selected item and
 * refreshes the designer.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Design.Chart.Editor;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.Design
{
    public class StiMasterComponentEditor : UITypeEditor
    {
        #region Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            object component = GetInstance(context);

            // A chart-common object is not edited itself; the form works on the chart it holds.
            if (component is StiChartCommon)
                return EditChartCommonMasterComponent(context);
            
            return EditComponentMasterComponent(context, value);
        }

        private static object GetInstance(ITypeDescriptorContext context)
        {
            if (context.Instance is Array)
            {
                Array array = (Array)context.Instance;
                return array.GetValue(0);
            }
            
            return context.Instance;
        }

        private static object EditChartCommonMasterComponent(ITypeDescriptorContext context)
        {
            object component = GetInstance(context);
            StiChartCommon chartCommon = component as StiChartCommon;
            StiChart chart = chartCommon.Chart;

            using (var form = new StiBandForm(chart, StiDataSelectionControl.StartTab.MasterComponent))
            {
                SaveUndoRedoItem(chart, form);

                // The chart path applies the result whatever the dialog returns, unlike the
                // component path, which keeps the incoming value unless OK is pressed.
                form.ShowDialog();
                return ApplyResult(context, chart);
            }
        }

        private static object EditComponentMasterComponent(ITypeDescriptorContext context, object value)
        {
            object component = GetInstance(context);
            StiComponent comp = component as StiComponent;

            using (var form = new StiBandForm(comp, StiDataSelectionControl.StartTab.MasterComponent))
            {
                SaveUndoRedoItem(comp, form);

                if (form.ShowDialog() != DialogResult.OK)
                    return value;

                return ApplyResult(context, comp);
            }
        }

        private static object ApplyResult(ITypeDescriptorContext context, object component)
        {
            // For a single instance, the new master is returned for the grid to assign.
            if (!(context.Instance is Array array))
                return (component as IStiMasterComponent)?.MasterComponent;

            // Example: three bands are selected and the first is given master M in the form, so
            // all three get M. Items that do not implement IStiMasterComponent are skipped.
            for (int index = 0; index < array.Length; index++)
            {
                if (array.GetValue(index) is IStiMasterComponent comp)
                    comp.MasterComponent = (component as IStiMasterComponent)?.MasterComponent;
            }

            (component as StiComponent)?.Report?.Designer?.Refresh();
            // Every item was already assigned in the loop; the edited object itself is what gets
            // returned.
            return component;
        }

        /// <summary>
        /// A null component skips both steps. The undo step is saved before the form is owned and
        /// shown, so the edit can be reverted.
        /// </summary>
        private static void SaveUndoRedoItem(StiComponent component, Form form)
        {
            if (component != null)
                component.Report?.Designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "MasterComponent"), true);

            if (component != null)
                component.Report?.Designer?.AddOwnedForm(form);
        }
        #endregion Methods
    }
}
