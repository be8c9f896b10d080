/*
 * Supplies the modal property-grid editor for report event scripts. It handles events on a report,
 * a component, a chart series or several selected components at once. EditValue finds the owning
 * report from the edited instance and passes it with the event to RunEventEditor. RunEventEditor
 * opens either the code editor or the Blockly editor. The choice depends on whether scripts may
 * run, on the designer's default script mode, and on whether the event script or the saved report
 * starts with the Blockly XML header.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Events.Design
{
    public class StiEventEditor : UITypeEditor
    {
        /// <summary>
        /// A modal dialog is offered only when there is an instance to edit.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            object obj = context?.Instance;

            // Returns null here, not the incoming value, when there is no instance or provider.
            if (obj == null || provider == null)
                return null;

            // Later checks override earlier ones, so a report instance uses itself and a series
            // uses its chart's report.
            StiReport report = (obj as StiComponent)?.Report;

            if (obj is StiReport r)
                report = r;

            if (obj is StiSeries s)
                report = ((StiComponent)s.Chart).Report;

            // For a multi-selection, each component's event is read by reflection under the
            // property descriptor's name.
            if (obj is StiComponent[] components)
            {
                string propName = context.PropertyDescriptor.Name;
                report = components.FirstOrDefault().Report;
                var events = components.Select(c => c.GetType().GetProperty(propName).GetValue(c)).Cast<StiEvent>();
                // An event whose script is not blank is preferred, so the dialog opens on existing
                // code rather than on an empty event.
                var ev = events.FirstOrDefault(e => !string.IsNullOrWhiteSpace(e.Script)) ?? events.FirstOrDefault();

                if (ev != null && StiEventEditor.RunEventEditor(report, ev) == DialogResult.OK)
                {
                    // After OK, every component gets its own clone of the edited event rather than
                    // one shared instance.
                    components.ToList().ForEach(c => c.GetType().GetProperty(propName).SetValue(c, ev.Clone()));
                }
                return value;
            }

            var sEvent = value as StiEvent;

            if (sEvent != null)
            {
                // The event is edited in place, so the dialog result is not needed and the same
                // object is returned.
                StiEventEditor.RunEventEditor(report, sEvent);
            }

            return value;
        }

        /// <summary>
        /// Example: scripts may run, the mode is LetTheReportDecide, the script is empty and the
        /// saved report lacks the Blockly header, so the code editor opens; without run permission,
        /// only IsBlocklyEditor decides.
        /// </summary>
        public static DialogResult RunEventEditor(StiReport report, StiEvent ev)
        {
            if (StiScriptHelper.IsAllowScriptsToRun(report))
            {
                if (StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode == StiDefaultScriptMode.AlwaysAlowScripts ||
                    (StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode == StiDefaultScriptMode.LetTheReportDecide &&
                    !IsAlowScriptsBlocklyEditor(report, ev)))
                {
                    return Stimulsoft.Report.Design.Editors.StiEventEditor.EditCodeEvent(report, ev, null);
                }
            }

            if (!IsBlocklyEditor(report, ev))
            {
                return Stimulsoft.Report.Design.Editors.StiEventEditor.EditCodeEvent(report, ev, null);
            }

            return Stimulsoft.Report.Design.Editors.StiEventEditor.EditBlocklyEvent(report, ev, null);
        }

        /// <summary>
        /// When the Blockly assembly is loaded, a non-empty script counts as Blockly only if it
        /// begins with the header. An empty script falls back to a report-level check. Without the
        /// assembly, the result is always false.
        /// </summary>
        private static bool IsBlocklyEditor(StiReport report, StiEvent ev)
        {
            if (StiBlocklyEditorCreator.IsAssemblyLoaded)
            {
                if (!string.IsNullOrEmpty(ev.Script))
                    return ev.Script.StartsWith("<xml xmlns=\"https://developers.google.com/blockly/xml\">");

                return Helpers.StiDefaultScriptModeHelper.UsedBlocksScript(report);
            }

            return false;
        }

        /// <summary>
        /// Same test as IsBlocklyEditor, except that an empty script is judged by
        /// AlowScriptsUsedBlocksScript.
        /// </summary>
        private static bool IsAlowScriptsBlocklyEditor(StiReport report, StiEvent ev)
        {
            if (StiBlocklyEditorCreator.IsAssemblyLoaded)
            {
                if (string.IsNullOrEmpty(ev.Script))
                    return AlowScriptsUsedBlocksScript(report);

                return ev.Script.StartsWith("<xml xmlns=\"https://developers.google.com/blockly/xml\">");
            }

            return false;
        }

        /// <summary>
        /// LetTheReportDecide searches the whole serialized report for the header, and
        /// AlwaysAlowBlocks always means yes; every other mode gives false.
        /// </summary>
        private static bool AlowScriptsUsedBlocksScript(StiReport report)
        {
            if (StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode == StiDefaultScriptMode.LetTheReportDecide)
            {
                // Saved report text holds the Blockly header XML-escaped, so the search uses the
                // escaped form. The ampersand is replaced first so that the later &lt; and &gt;
                // are not escaped again.
                string text = report.SaveToString();
                return text.Contains(
                    "<xml xmlns=\"https://developers.google.com/blockly/xml\">".Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;"));
            }
            else if (StiOptions.Designer.Editors.ScriptEditor.DefaultScriptMode == StiDefaultScriptMode.AlwaysAlowBlocks)
                return true;

            return false;
        }
    }
}
