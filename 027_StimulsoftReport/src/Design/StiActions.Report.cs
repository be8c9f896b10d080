/*
 * Report-level designer commands and flags. One command opens the globalization editor as a single
 * modeless window, and another starts an AI editing session when AI chat is enabled. The States
 * class marks report settings that hold data. Every mark depends on GetReportEnabled, so all marks
 * stay off when no report is loaded or the report is a page designer.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.DraleBex;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed class Report
        {
            /// <summary>
            /// If an editor is already open, the existing form found in Application.OpenForms is
            /// activated and no second one is created. If no such form is found there, the call
            /// does nothing.
            /// </summary>
            public static void InvokeGlobalizationEditor(StiDesignerControl designer)
            {
                try
                {
                    if (StiGlobalizationEditorForm.IsActive)
                    {
                        Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is StiGlobalizationEditorForm)?.Activate();
                        return;
                    }

                    // The undo step is recorded before the modeless editor opens. Show returns at
                    // once, so edits made in the editor happen after this method ends.
                    designer.UndoRedoSave(StiLocalization.Get("PropertyCategory", "GlobalizationCategory"), false);
                    StiGlobalizationEditorForm form = new StiGlobalizationEditorForm(designer.Report);
                    designer.AddOwnedForm(form);
                    form.Show();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Returns quietly when AI chat is off or no session can be created. The session window
            /// is parented to the designer's form, which may be null.
            /// </summary>
            public static void InvokeAIReportEditor(StiDesignerControl designer)
            {
                try
                {
                    if (!StiAIHelper.IsAIChatEnabled()) return;

                    var adapter = new StiReportEditingAIWrapper(designer);
                    var session = StiAIAssistantCreator.GetReportEditingSession(adapter, designer);
                    if (session == null) return;

                    StiAIAssistantCreator.ShowAI(session, designer?.FindForm());
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public sealed class States
            {
                public static bool GetReportEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetGlobalizationMarked(StiDesignerControl designer)
                {
                    return GetReportEnabled(designer) && designer.Report.GlobalizationStrings != null && designer.Report.GlobalizationStrings.Count > 0;
                }

                public static bool GetExportSettingsMarked(StiDesignerControl designer)
                {
                    return GetReportEnabled(designer) && designer.Report.ExportSettings != null && designer.Report.ExportSettings.Any();
                }

                /// <summary>
                /// Returns false only when PreviewSettings equals one of the two listed values and
                /// every other preview option below matches its listed value. Any other combination
                /// marks the settings.
                /// </summary>
                public static bool GetPreviewSettingsMarked(StiDesignerControl designer)
                {
                    if (!GetReportEnabled(designer)) return false;

                    if (designer.Report.PreviewSettings == 260039167 ||
                        designer.Report.PreviewSettings == 125772287)
                    {
                        if ((int)designer.Report.DashboardViewerSettings == 1023 &&
                            designer.Report.PreviewToolBarOptions.IsDefault &&
                            designer.Report.PreviewMode == StiPreviewMode.Standard &&
                            designer.Report.HtmlPreviewMode != StiHtmlPreviewMode.Table)
                        {
                            return false;
                        }
                    }

                    return true;
                }
            }
        }
    }
}
