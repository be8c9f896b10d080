/*
 * Opens a modal page picker for the DrillDownPage property of either a component interaction or a
 * chart series interaction. It records an undo step before showing the picker, then returns the
 * page the picker left on that interaction.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Chart;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Components.Design
{
    public class StiInteractionDrillDownPageEditor : UITypeEditor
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
            var interaction = context.Instance as StiInteraction;
            var seriesInteraction = context.Instance as StiSeriesInteraction;
            // Any other instance type returns null without showing a form.
            if (interaction == null && seriesInteraction == null) return null;

            using (var form = new Report.Components.Design.StiInteractionDrillDownPageSelectForm(interaction, seriesInteraction))
            {
                // The report comes from whichever interaction is set, and the component
                // interaction is checked first.
                var report = interaction != null ? interaction.ParentComponent.Report : seriesInteraction.ParentComponent.Report;
                // The undo step is saved before the dialog, so the selection can be reverted as
                // one step.
                report?.Designer?.UndoRedoSave(StiLocalization.Get("PropertyMain", "DrillDownPage"), true);
                report?.Designer?.AddOwnedForm(form);
                form.ShowDialog();

                // The page is read back whether or not OK was pressed; the form only writes on OK,
                // so Cancel returns the unchanged page.
                return interaction != null ? (object)interaction.DrillDownPage : seriesInteraction.DrillDownPage;
            }
        }
        #endregion Methods
    }
}
