/*
 * Opens two report-wide editors from the designer, the globalization editor and an AI
 * report-editing session, and supplies the marked and enabled states for report commands. The
 * globalization editor is kept as a single modeless window owned by the designer. Exceptions from
 * either command are shown through StiExceptionProvider. The state getters first require, through
 * GetReportEnabled, a loaded report that is not a page designer. They then report whether
 * globalization strings, export settings or preview settings differ from an empty or default
 * state.
 */
#region Using

#region System
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
#endregion

#region Stimulsoft.Base
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.DraleBex;
#endregion

#region Stimulsoft.Report
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Design.DraleBex;
using Stimulsoft.Report.Design.Controls;
#endregion
#endregion

namespace Stimulsoft.Report.Design;

public static partial class StiActions
{
    /// <summary>
    /// The class contains functions specifying the type of lists and objects in the designer.
    /// </summary>
    public sealed class Report
    {
        #region InvokeActions
        /// <summary>
        /// Starts the globalization editor.
        /// </summary>
        public static void InvokeGlobalizationEditor(StiDesignerControl designer)
        {
            try
            {
                // Only one globalization editor is kept open. If one is already active, it is
                // found among the application's open forms and brought to the front instead of
                // opening a second.
                if (StiGlobalizationEditorForm.IsActive)
                {
                    var form = Application
                        .OpenForms
                        .Cast<Form>()
                        .FirstOrDefault(f => f is StiGlobalizationEditorForm);

                    form?.Activate();
                    return;
                }

                // The undo step is saved before the editor opens, with false as the second
                // argument, whereas the page commands pass true.
                designer.UndoRedoSave(StiLocalization.Get("PropertyCategory", "GlobalizationCategory"), false);
                var editorForm = new StiGlobalizationEditorForm(designer.Report);
                designer.AddOwnedForm(editorForm);
                editorForm.Show();
            }
            catch (Exception e)
            {
                StiExceptionProvider.Show(e);
            }
        }

        /// <summary>
        /// Invokes the Report Editor with AI Command Processor.
        /// </summary>
        /// <param name="designer">The Stimulsoft report designer instance.</param>
        public static void InvokeAIReportEditor(StiDesignerControl designer)
        {
            try
            {
                // The command does nothing when the AI chat feature is disabled, or when no
                // editing session can be created for the wrapped designer.
                if (!StiAIHelper.IsAIChatEnabled())
                    return;

                var report = new StiReportEditingAIWrapper(designer);
                var editor = StiAIAssistantCreator.GetReportEditingSession(report, designer);
                if (editor == null)
                    return;

                // The designer's parent form, which may be null, is passed as the owner of the AI
                // window.
                StiAIAssistantCreator.ShowAI(editor, designer?.FindForm());
            }
            catch (Exception e)
            {
                StiExceptionProvider.Show(e);
            }
        }
        #endregion

        #region States
        /// <summary>
        /// The class contains information about the selected state of the Report Actions.
        /// </summary>
        public sealed class States
        {
            /// <summary>
            /// Returns interakctive state for report tasks.
            /// </summary>
            public static bool GetReportEnabled(StiDesignerControl designer)
            {
                return designer.Report != null && !designer.Report.IsPageDesigner;
            }

            /// <summary>
            /// Returns globalization state for report tasks.
            /// </summary>
            public static bool GetGlobalizationMarked(StiDesignerControl designer)
            {
                // Each marked getter returns false first when the report is missing or is a page
                // designer.
                if (!GetReportEnabled(designer)) return false;

                // Marked means at least one globalization string exists; a null collection and an
                // empty one both count as unmarked.
                return designer.Report.GlobalizationStrings != null && designer.Report.GlobalizationStrings.Count > 0;
            }

            /// <summary>
            /// Returns export settings state for report tasks.
            /// </summary>
            public static bool GetExportSettingsMarked(StiDesignerControl designer)
            {
                if (!GetReportEnabled(designer)) return false;

                // Any export settings entry marks the button, and a null collection counts as
                // unmarked.
                return designer.Report.ExportSettings != null && designer.Report.ExportSettings.Any();
            }

            /// <summary>
            /// Returns preview settings state for report tasks.
            /// </summary>
            public static bool GetPreviewSettingsMarked(StiDesignerControl designer)
            {
                if (!GetReportEnabled(designer)) return false;

                // The button is unmarked only in the default case. The preview flags must equal
                // Default with Navigate cleared, or Default with both Navigate and
                // FirstReportGoForward cleared. The dashboard viewer settings, toolbar options,
                // preview mode and HTML preview mode must also all be at their defaults. Any other
                // value, for instance a PreviewMode other than Standard, makes the getter return
                // true.
                if ((designer.Report.PreviewSettings == (int)(StiPreviewSettings.Default & ~StiPreviewSettings.Navigate)) ||
                    (designer.Report.PreviewSettings == (int)(StiPreviewSettings.Default & ~StiPreviewSettings.Navigate & ~StiPreviewSettings.FirstReportGoForward)))
                {
                    if (designer.Report.DashboardViewerSettings == StiDashboardViewerSettings.Default &&
                        designer.Report.PreviewToolBarOptions.IsDefault &&
                        designer.Report.PreviewMode == StiPreviewMode.Standard &&
                        designer.Report.HtmlPreviewMode == StiHtmlPreviewMode.Div)
                    {
                        return false;
                    }
                }

                return true;
            }
        }
        #endregion
    }
}
