/*
 * Static entry points that open one designer editor for a single component, property or event.
 * Each window is modal and owned by the window that contains the designer control. Text and event
 * edits look up the named property by reflection, edit its expression or script string in
 * StiWpfTextEditor, and write the string back. Conditions editing gathers the component's
 * conditions, shows the conditions window, and on OK stores them and refreshes the designer. The
 * other methods open the rich-text, band, cross-tab and interaction windows, some starting on a
 * given tab.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Report.WpfDesign.Design;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.WpfDesign.Editors.Interaction;

namespace Stimulsoft.Report.WpfDesign
{
    internal static class StiWpfReportCheckerHelper
    {
        #region Methods
        /// <summary>
        /// It returns without doing anything when the property does not exist or its value is not a
        /// StiExpression, null included. The string is passed by ref and assigned back without
        /// checking any result, so whatever EditText leaves in it becomes the expression's Value.
        /// </summary>
        public static void InvokeTextProperty(StiWpfDesignerControl designerControl, object component, string propName)
        {
            var propertyInfo = component.GetType().GetProperty(propName);
            if (propertyInfo == null) return;
            var expr = propertyInfo.GetValue(component, null) as StiExpression;
            if (expr == null) return;

            var str = expr.Value;
            StiWpfTextEditor.EditText(designerControl.Report, ref str, StiCodeEditorMode.EditorExpression, null, true, null);
            expr.Value = str;
        }

        /// <summary>
        /// It follows the same steps as InvokeTextProperty but works on a StiEvent's Script. It
        /// also returns early on a null component, a missing property or a value that is not a
        /// StiEvent.
        /// </summary>
        public static void InvokeEvent(StiWpfDesignerControl designerControl, object comp, string eventName)
        {
            if (comp == null) return;

            var type = comp.GetType();
            var propertyInfo = type.GetProperty(eventName);
            if (propertyInfo == null) return;

            var eventRes = propertyInfo.GetValue(comp, null) as StiEvent;
            if (eventRes == null) return;

            var str = eventRes.Script;
            StiWpfTextEditor.EditText(designerControl.Report, ref str, StiCodeEditorMode.EditorExpression, null, true, null);
            eventRes.Script = str;
        }

        /// <summary>
        /// The single component is wrapped in a collection because GetConditions and SetConditions
        /// work on collections. The groups table filled by GetConditions must be passed back
        /// unchanged to SetConditions. Any exception is shown through StiExceptionProvider rather
        /// than rethrown.
        /// </summary>
        public static void InvokeConditions(StiWpfDesignerControl designerControl, StiComponent comp)
        {
            try
            {
                if (designerControl.Report == null) return;

                StiComponentsCollection comps = null;
                StiConditionsCollection conds = null;
                var groups = new Hashtable();
                comps = new StiComponentsCollection();
                comps.Add(comp);
                conds = StiConditionsHelper.GetConditions(comps, ref groups);
                var form = new Design.StiConditionsEditorWindow(designerControl.Report, conds, comps[0])
                {
                    Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designerControl)
                };

                // Conditions are written back only on OK. Refresh and InvokeSelectedObjectsChanged
                // then let the canvas and the property views pick up the change.
                if (form.ShowDialog() == true)
                {
                    StiConditionsHelper.SetConditions(comps, conds, groups);
                    designerControl.Refresh();
                    designerControl.InvokeSelectedObjectsChanged();
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }

        public static void InvokeRichTextEditor(StiWpfDesignerControl designerControl, StiRichText richText)
        {
            // The dialog result is not checked here.
            var wind = new StiWpfSystemRichTextEditorWindow(designerControl.Report, richText)
            {
                Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designerControl)
            };
            wind.ShowDialog();
        }

        public static void InvokeDataBandEditor(StiWpfDesignerControl designerControl, StiComponent comp, StiDataSelectionControl.StartTab tab)
        {
            // The tab argument chooses which page of the band window opens first. The dialog
            // result is ignored.
            var wind = new StiBandWindow(comp, tab)
            {
                Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designerControl)
            };

            wind.ShowDialog();
        }

        public static void InvokeCrossTabEditor(StiWpfDesignerControl designerControl, StiCrossTab crossTab, StiWpfCrossTabDesignerWindow.StartTab startTab)
        {
            // The designer control and the start tab are passed to the window. Nothing is done
            // with the dialog result.
            var wind = new StiWpfCrossTabDesignerWindow(designerControl, crossTab, startTab)
            {
                Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designerControl)
            };

            wind.ShowDialog();
        }

        public static void InvokeInteractions(StiWpfDesignerControl designerControl, StiInteraction interaction, StiCloudInteractionEditorWindow.StartTab startTab)
        {
            // It opens the interaction editor on the given start tab. The result of ShowDialog is
            // not used.
            var wind = new StiCloudInteractionEditorWindow(designerControl, interaction, startTab)
            {
                Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designerControl)
            };

            wind.ShowDialog();
        }
        #endregion
    }
}
