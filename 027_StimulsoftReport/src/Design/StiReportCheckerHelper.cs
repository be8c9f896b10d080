/*
 * Static helpers that open the designer's editor dialogs for a component: text expression, event,
 * conditions, rich text, data band, cross-tab, cross-tab data source and interaction. Each dialog
 * is registered as an owned form of the designer control, shown modally, and disposed by its using
 * block. The text and event helpers find the property by name through reflection. So any object
 * with a property of that name holding a StiExpression or StiEvent works. A missing property or
 * another type returns silently.
 */
#region Usings
using System;
using System.Collections;
using System.Reflection;

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;

using Stimulsoft.Report.Events;
using Stimulsoft.Report.Events.Design;

using Stimulsoft.Report;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.CrossTab.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.CrossTab;
using Stimulsoft.Report.Design.Interaction;
using Stimulsoft.Report.Helpers;
using System.Windows.Forms;
using Stimulsoft.Data.Engine;
#endregion

namespace Stimulsoft.Report.Design
{
    internal static class StiReportCheckerHelper
    {
        /// <summary>
        /// The expression text is edited as a copy and written back only when the editor reports a
        /// change by returning true.
        /// </summary>
        public static void InvokeTextProperty(StiDesignerControl designerControl, object component, string propName)
        {
            var type = component.GetType();
            var prop = type.GetProperty(propName);
            if (prop == null) return;

            var expression = prop.GetValue(component, null) as StiExpression;
            if (expression == null) return;

            string text = expression.Value;
            if (StiTextEditor.EditTextExpression(designerControl.Report, ref text, StiExpressionTip.TextProperty))
            {
                expression.Value = text;
            }
        }

        /// <summary>
        /// The line and column default to -1 and are passed to the event editor as given. A null
        /// component, a missing property or a non-StiEvent value returns without opening anything.
        /// </summary>
        public static void InvokeEvent(StiDesignerControl designerControl, object comp, string eventName, int line = -1, int column = -1)
        {
            if (comp == null) return;
            var type = comp.GetType();
            var prop = type.GetProperty(eventName);
            if (prop == null) return;

            var evnt = prop.GetValue(comp, null) as StiEvent;
            if (evnt == null) return;

            using (var frm = new StiEventEditorForm(designerControl.Report, evnt, true, line, column))
            {
                // An undo step titled with the event editor's name is recorded before the dialog
                // opens, so the state before editing is captured.
                designerControl.UndoRedoSave(StiLocalization.Get("FormTitles", "EventEditorForm"), true);
                designerControl.AddOwnedForm(frm);
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Gathers the component's conditions along with a snapshot of their old state. The
        /// conditions are written back only when the dialog returns OK. The designer is refreshed
        /// and selection listeners notified whatever the result, and any exception is shown to the
        /// user.
        /// </summary>
        public static void InvokeConditions(StiDesignerControl desgineControl, StiComponent comp)
        {
            try
            {
                if (desgineControl.Report == null) return;

                var oldConditionsState = new Hashtable();
                // A one-item collection is built because the conditions helpers work on
                // collections of components.
                var collection = new StiComponentsCollection { comp };
                var conditions = StiConditionsHelper.GetConditions(collection, ref oldConditionsState);

                using (var form = new StiConditionsEditorForm(desgineControl.Report, conditions, collection[0]))
                {
                    desgineControl.AddOwnedForm(form);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        StiConditionsHelper.SetConditions(collection, conditions, oldConditionsState);
                    }
                    desgineControl.Refresh();
                    desgineControl.InvokeSelectedObjectsChanged();
                }
            }
            catch (Exception e)
            {
                StiExceptionProvider.Show(e);
            }
        }

        public static void InvokeRichTextEditor(StiDesignerControl designerControl, StiRichText richText)
        {
            using (var editorForm = new StiSystemRichTextEditorForm(designerControl.Report, richText))
            {
                designerControl.AddOwnedForm(editorForm);
                editorForm.ShowDialog();
            }
        }

        /// <summary>
        /// The tab argument chooses which page the band form opens on.
        /// </summary>
        public static void InvokeDataBandEditor(StiDesignerControl designerControl, StiComponent comp, StiDataSelectionControl.StartTab tab)
        {
            using (var form = new StiBandForm(comp, tab))
            {
                designerControl.AddOwnedForm(form);
                form.ShowDialog();
            }
        }

        public static void InvokeCrossTabEditor(StiDesignerControl designerControl, StiCrossTab crossTab)
        {
            using (var form = new StiCrossTabDesignerForm(crossTab))
            {
                designerControl.AddOwnedForm(form);
                form.ShowDialog();
            }
        }

        /// <summary>
        /// The startTab argument selects the first page shown in the cross-tab data source form.
        /// </summary>
        public static void InvokeCrossTabDataSourceEditor(StiDesignerControl designerControl, StiCrossTab crossTab, StiCrossTabDataSourceForm.StartTab startTab)
        {
            using (var form = new StiCrossTabDataSourceForm(crossTab, startTab))
            {
                designerControl.AddOwnedForm(form);
                form.ShowDialog();
            }
        }

        public static void InvokeInteraction(StiDesignerControl designerControl, StiComponent comp, StiInteractionEditorForm.StartTab startTab)
        {
            using (var frm = new StiInteractionEditorForm(comp, startTab))
            {
                designerControl.AddOwnedForm(frm);
                frm.ShowDialog();
            }
        }
    }
}
