/*
 * Toggles and sets designer view options stored on the report's Info object, and reports whether
 * the matching commands are enabled or checked. Every Invoke method changes one Info property,
 * then calls designer.SaveDesignerParam, then redraws in a way that suits the option. The redraw
 * is a plain Refresh, an invalidation of all components before Refresh, a rebuild through the
 * Builder, or, for quick-info options, either Refresh or StiWpfDesignerUpdate.Update depending on
 * QuickInfoOverlay. The States class only reads: its Enabled getters are true exactly when a
 * report is loaded, and its Checked getters read the same Info properties, returning false without
 * a report. The Invoke methods read designer.Report without a null check, so they rely on the
 * Enabled state to keep them from running when no report is loaded.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed partial class StiActions
    {

        #region ViewOptions

        public sealed partial class ViewOptions
        {
            #region InvokeActions

            #region Show

            /// <summary>
            /// Flips AlignToGrid and redraws with a plain Refresh, with no component invalidation
            /// or rebuild.
            /// </summary>
            public static void InvokeAlignToGrid(StiWpfDesignerControl designer)
            {
                designer.Report.Info.AlignToGrid = !designer.Report.Info.AlignToGrid;
                designer.SaveDesignerParam();
                designer.Refresh();
            }

            public static void InvokeShowHeaders(StiWpfDesignerControl designer)
            {
                designer.Report.Info.ShowHeaders = !designer.Report.Info.ShowHeaders;
                designer.SaveDesignerParam();
                // Headers change how components are drawn, so every component is marked invalid
                // ahead of the Refresh, unlike the other toggles here, which only Refresh.
                designer.MarkAllComponentsAsInvalid();
                designer.Refresh();
            }

            public static void InvokeShowRulers(StiWpfDesignerControl designer)
            {
                designer.Report.Info.ShowRulers = !designer.Report.Info.ShowRulers;
                designer.SaveDesignerParam();
                // Rulers are the one option here that is followed by a full BuildReport through
                // the designer's Builder instead of a Refresh.
                designer.Builder.BuildReport();
            }

            public static void InvokeShowOrder(StiWpfDesignerControl designer)
            {
                designer.Report.Info.ShowOrder = !designer.Report.Info.ShowOrder;
                designer.SaveDesignerParam();
                designer.Refresh();
            }

            #endregion

            #region Designer Mode

            /// <summary>
            /// Sets rather than toggles the view mode, so calling it when the mode is already
            /// Normal still saves the parameters and refreshes.
            /// </summary>
            public static void InvokeNormal(StiWpfDesignerControl designer)
            {
                designer.Report.Info.ViewMode = StiViewMode.Normal;
                designer.SaveDesignerParam();
                designer.Refresh();
            }

            /// <summary>
            /// The counterpart of InvokeNormal: the assignment replaces whatever mode was set, so
            /// the two view-mode checks in States are never both true.
            /// </summary>
            public static void InvokePageBreakPreview(StiWpfDesignerControl designer)
            {
                designer.Report.Info.ViewMode = StiViewMode.PageBreakPreview;
                designer.SaveDesignerParam();
                designer.Refresh();
            }

            #endregion

            #region Grid Mode

            /// <summary>
            /// Lines and Dots are the two grid modes switched here; each assignment overwrites the
            /// other, so GetGridModeLinesChecked and GetGridModeDotsChecked are never both true.
            /// </summary>
            public static void InvokeGridModeLines(StiWpfDesignerControl designer)
            {
                designer.Report.Info.GridMode = StiGridMode.Lines;
                designer.SaveDesignerParam();
                designer.Refresh();
            }

            public static void InvokeGridModeDots(StiWpfDesignerControl designer)
            {
                designer.Report.Info.GridMode = StiGridMode.Dots;
                designer.SaveDesignerParam();
                designer.Refresh();
            }

            #endregion

            #region Quick Info

            /// <summary>
            /// Each quick-info setter stores one StiQuickInfoType and shares one redraw rule: with
            /// QuickInfoOverlay on, a Refresh is enough; otherwise the report goes through
            /// StiWpfDesignerUpdate.Update.
            /// </summary>
            public static void InvokeQuickInfoNone(StiWpfDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.None;
                designer.SaveDesignerParam();

                // The branch reads the overlay flag as it stands now; the quick-info type set
                // above does not affect which redraw path is taken.
                if (designer.Report.Info.QuickInfoOverlay) designer.Refresh();
                else StiWpfDesignerUpdate.Update(designer, designer.Report);
            }

            public static void InvokeQuickInfoShowComponentsNames(StiWpfDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowComponentsNames;
                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay) designer.Refresh();
                else StiWpfDesignerUpdate.Update(designer, designer.Report);
            }

            public static void InvokeQuickInfoShowAliases(StiWpfDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowAliases;
                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay) designer.Refresh();
                else StiWpfDesignerUpdate.Update(designer, designer.Report);
            }

            public static void InvokeQuickInfoShowContent(StiWpfDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowContent;
                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay) designer.Refresh();
                else StiWpfDesignerUpdate.Update(designer, designer.Report);
            }

            public static void InvokeQuickInfoShowFields(StiWpfDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowFields;
                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay) designer.Refresh();
                else StiWpfDesignerUpdate.Update(designer, designer.Report);
            }

            public static void InvokeQuickInfoShowFieldsOnly(StiWpfDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowFieldsOnly;
                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay) designer.Refresh();
                else StiWpfDesignerUpdate.Update(designer, designer.Report);
            }

            public static void InvokeQuickInfoOverlay(StiWpfDesignerControl designer)
            {
                // The overlay flag is flipped before the test below, so the branch follows the new
                // value: turning overlay on ends in Refresh, and turning it off ends in
                // StiWpfDesignerUpdate.Update.
                designer.Report.Info.QuickInfoOverlay = !designer.Report.Info.QuickInfoOverlay;
                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay) designer.Refresh();
                else StiWpfDesignerUpdate.Update(designer, designer.Report);
            }

            public static void InvokeQuickInfoShowEvents(StiWpfDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowEvents;
                designer.SaveDesignerParam();

                if (designer.Report.Info.QuickInfoOverlay) designer.Refresh();
                else StiWpfDesignerUpdate.Update(designer, designer.Report);
            }

            #endregion

            #endregion

            #region Classes

            /// <summary>
            /// Supplies the enabled and checked state for the view-option commands. Its methods
            /// only read the designer and change nothing, so they can be polled as often as the UI
            /// needs.
            /// </summary>
            public sealed class States
            {
                #region Enabled

                #region Show

                /// <summary>
                /// All Enabled getters share one rule: a command is available only when
                /// designer.Report is not null, and no option is disabled for any other reason.
                /// </summary>
                public static bool GetShowGridEnabled(StiWpfDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetAlignToGridEnabled(StiWpfDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetShowHeadersEnabled(StiWpfDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetShowRulersEnabled(StiWpfDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetShowOrderEnabled(StiWpfDesignerControl designer)
                {
                    return designer.Report != null;
                }

                #endregion 

                #region Designer mode

                public static bool GetViewNormalEnabled(StiWpfDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetViewPageBreakViewEnabled(StiWpfDesignerControl designer)
                {
                    return designer.Report != null;
                }

                #endregion

                #region Grid mode

                public static bool GetGridModeEnabled(StiWpfDesignerControl designer)
                {
                    return designer.Report != null;
                }

                #endregion

                #region QuickInfo

                public static bool GetQuickInfoEnabled(StiWpfDesignerControl designer)
                {
                    return designer.Report != null;
                }

                #endregion

                #endregion

                #region Checked

                #region Show 

                /// <summary>
                /// Checked getters first return false when no report is loaded, then mirror one
                /// Info value; ShowGrid is read here but is not changed by any Invoke method above.
                /// </summary>
                public static bool GetShowGridChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.ShowGrid;
                }

                public static bool GetAlignToGridChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.AlignToGrid;
                }

                public static bool GetShowHeadersChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.ShowHeaders;
                }

                public static bool GetShowRulersChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.ShowRulers;
                }

                public static bool GetShowOrderChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.ShowOrder;
                }

                #endregion

                #region Designer mode

                /// <summary>
                /// Each view-mode check compares against a single StiViewMode value, so a mode
                /// other than Normal or PageBreakPreview leaves both checks false.
                /// </summary>
                public static bool GetViewNormalChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.ViewMode == StiViewMode.Normal;
                }

                public static bool GetViewPageBreakViewChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.ViewMode == StiViewMode.PageBreakPreview;
                }

                #endregion 

                #region Grid mode 

                public static bool GetGridModeLinesChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.GridMode == StiGridMode.Lines;
                }

                public static bool GetGridModeDotsChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.GridMode == StiGridMode.Dots;
                }

                #endregion

                #region Toolbox

                /// <summary>
                /// Returns true whenever a report is loaded; unlike the other Checked getters, it
                /// reads no Info property.
                /// </summary>
                public static bool GetShowToolboxChecked(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return true;
                }

                #endregion

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
