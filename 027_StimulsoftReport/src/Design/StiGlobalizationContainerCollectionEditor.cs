/*
 * Modal-style property editor for a report's globalization strings that opens the globalization
 * editor window. Only one window exists at a time: a second request brings the open one to the
 * front. The property value is returned unchanged, since the window edits the report directly.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
	public class StiGlobalizationContainerCollectionEditor : UITypeEditor
    {
        #region Methods.override
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null) return base.GetEditStyle(context);
            return UITypeEditorEditStyle.Modal;
        }
        #endregion

        #region Methods.override
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            StiReport report = context.Instance as StiReport;
            // Only a StiReport instance is handled; any other instance falls back to the base
            // editor.
            if (report == null) return base.EditValue(context, provider, value);

            if (StiGlobalizationEditorForm.IsActive)
            {
                // An already open editor form is found among the application's open forms and
                // brought to the front instead of opening a second one.
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is StiGlobalizationEditorForm);
                form?.Activate();
            }
            else
            {
                var globalizationEditor = new StiGlobalizationEditorForm(report);
                // An undo point labelled with the editor title is saved before editing, so changes
                // made in the window can be undone in one step.
                report.Designer.UndoRedoSave(Base.Localization.Loc.Get("FormGlobalizationEditor", "title"), false);
                report.Designer.AddOwnedForm(globalizationEditor);
                // Show is modeless and returns at once, so the value below is returned before any
                // editing happens.
                globalizationEditor.Show();
            }

            return report.GlobalizationStrings;
        }
        #endregion
    }
}
