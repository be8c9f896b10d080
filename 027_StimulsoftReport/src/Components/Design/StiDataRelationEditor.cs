/*
 * Opens a modal dialog for choosing a component's data relation and can apply the choice to
 * several selected components at once. EditValue takes the first element of a multi-selection
 * array, picks the cross-tab, chart or band dialog by its type, records an undo step and shows the
 * dialog. ApplyResult then copies the edited component's DataRelationName to each array element
 * that implements IStiDataRelation and refreshes the designer. For a single instance, ApplyResult
 * only returns it.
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
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design.CrossTab;

namespace Stimulsoft.Report.Components.Design
{
    public class StiDataRelationEditor : UITypeEditor
    {
        /// <summary>
        /// The editor is modal only when there is an instance.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }

        /// <summary>
        /// The cross tab is tested first, then the chart common; every other instance is treated as
        /// a plain component.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var instance = GetInstance(context);

            if (instance is StiCrossTab)
                return EditCrossTabRelation(context);

            if (instance is StiChartCommon)
                return EditChartCommonRelation(context);

            return EditComponentRelation(context);
        }

        /// <summary>
        /// With several components selected, the grid passes an array, and its first element is the
        /// one edited in the dialog.
        /// </summary>
        private static object GetInstance(ITypeDescriptorContext context)
        {
            if (context.Instance is Array)
                return (context.Instance as Array).GetValue(0);

            return context.Instance;
        }

        static object EditCrossTabRelation(ITypeDescriptorContext context)
        {
            var instance = GetInstance(context);
            var crossTab = instance as StiCrossTab;

            using (var form = new StiCrossTabDataSourceForm(crossTab, StiCrossTabDataSourceForm.StartTab.DataRelation))
            {
                SaveUndoRedoItem(crossTab, form);
                form.ShowDialog();

                // The result is applied whatever the dialog returns, unlike in
                // EditComponentRelation.
                return ApplyResult(context, crossTab);
            }
        }

        static object EditChartCommonRelation(ITypeDescriptorContext context)
        {
            var instance = GetInstance(context);
            var commonChart = instance as StiChartCommon;
            var crossTab = commonChart.Chart;

            using (var form = new StiBandForm(crossTab, StiDataSelectionControl.StartTab.DataRelation))
            {
                SaveUndoRedoItem(crossTab, form);
                form.ShowDialog();

                return ApplyResult(context, crossTab);
            }
        }

        static object EditComponentRelation(ITypeDescriptorContext context)
        {
            var instance = GetInstance(context);
            var component = instance as StiComponent;

            using (var form = new StiBandForm(component, StiDataSelectionControl.StartTab.DataRelation))
            {
                SaveUndoRedoItem(component, form);
                // A dialog not closed with OK returns the component without copying to the other
                // selected components or refreshing the designer.
                if (form.ShowDialog() != DialogResult.OK)
                    return component;

                return ApplyResult(context, component);
            }
        }

        private static object ApplyResult(ITypeDescriptorContext context, object component)
        {
            if (!(context.Instance is Array))
                return component;

            var components = context.Instance as Array;

            for (int index = 0; index < components.Length; index++)
            {
                // Every element, including the first, receives the edited component's relation
                // name, and elements without IStiDataRelation are skipped.
                if (components.GetValue(index) is IStiDataRelation componentItem)
                    componentItem.DataRelationName = (component as IStiDataRelation)?.DataRelationName;
            }

            (component as StiComponent)?.Report?.Designer?.Refresh();

            return component;
        }

        /// <summary>
        /// Records an undo point labelled with the localized relation text before the dialog can
        /// change anything, then makes the form owned by the designer. Nothing happens for a null
        /// component.
        /// </summary>
        private static void SaveUndoRedoItem(StiComponent component, Form form)
        {
            if (component != null)
                component.Report?.Designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "Relation"), true);

            if (component != null)
                component.Report?.Designer?.AddOwnedForm(form);
        }
    }
}
