/*
 * Toolbar and menu actions for the designer's view settings, all of which are stored on
 * designer.Report.Info. Invoke methods either flip a boolean flag or assign one fixed enum value,
 * then repaint the designer; the rulers toggle instead rebuilds the report through
 * designer.Builder. The nested States class answers, for the same settings, whether a command is
 * enabled and whether it shows as checked, so a UI can call an Invoke method and then query States
 * again to update its buttons. Every Invoke method reads designer.Report without a null check,
 * while every States method tests it first.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        #region ViewOptions
        /// <summary>
        /// Holds only static members, so callers reach every command through the type name without
        /// creating an instance.
        /// </summary>
        public sealed class ViewOptions
        {
            #region Invoke
            /// <summary>
            /// Toggle: each call inverts ShowGrid, so two calls restore the original value, and the
            /// refresh repaints with the new setting; designer.Report must be non-null here.
            /// </summary>
            public static void InvokeShowGrid(StiDesignerControl designer)
            {
                designer.Report.Info.ShowGrid = !designer.Report.Info.ShowGrid;
                designer.Refresh();
            }

            public static void InvokeShowSmartGuides(StiDesignerControl designer)
            {
                designer.Report.Info.ShowSmartGuides = !designer.Report.Info.ShowSmartGuides;
                designer.Refresh();
            }

            public static void InvokeAlignToGrid(StiDesignerControl designer)
            {
                designer.Report.Info.AlignToGrid = !designer.Report.Info.AlignToGrid;
                designer.Refresh();
            }

            /// <summary>
            /// Besides flipping ShowHeaders, when StiOptions.Designer.AutoLargeHeight is on it
            /// re-docks the current page, re-sorts it by priority and re-runs the large-height
            /// check before repainting, so the page layout is redone under the new header setting.
            /// If GetCurrentPage returns null that layout step is skipped, but the flag change and
            /// refresh still happen.
            /// </summary>
            public static void InvokeShowHeaders(StiDesignerControl designer)
            {
                designer.Report.Info.ShowHeaders = !designer.Report.Info.ShowHeaders;

                if (StiOptions.Designer.AutoLargeHeight)
                {
                    var page = designer.Report.GetCurrentPage();
                    if (page != null)
                    {
                        page.DockToContainer();
                        page.SortByPriority();
                        page.CheckLargeHeight(false);
                    }
                }

                designer.Refresh();
            }

            /// <summary>
            /// Unlike the other toggles, this one rebuilds the report through designer.Builder
            /// instead of calling designer.Refresh.
            /// </summary>
            public static void InvokeShowRulers(StiDesignerControl designer)
            {
                designer.Report.Info.ShowRulers = !designer.Report.Info.ShowRulers;
                designer.Builder.BuildReport(true);
            }

            public static void InvokeShowOrder(StiDesignerControl designer)
            {
                designer.Report.Info.ShowOrder = !designer.Report.Info.ShowOrder;
                designer.Refresh();
            }

            /// <summary>
            /// The view-mode, grid-mode and quick-info-type setters assign a fixed value instead of
            /// toggling, so repeated calls leave the same state, and each group is mutually
            /// exclusive because its members write one shared property.
            /// </summary>
            public static void InvokeNormal(StiDesignerControl designer)
            {
                designer.Report.Info.ViewMode = StiViewMode.Normal;
                designer.Refresh();
            }

            public static void InvokePageBreakPreview(StiDesignerControl designer)
            {
                designer.Report.Info.ViewMode = StiViewMode.PageBreakPreview;
                designer.Refresh();
            }

            public static void InvokeGridModeLines(StiDesignerControl designer)
            {
                designer.Report.Info.GridMode = StiGridMode.Lines;
                designer.Refresh();
            }

            public static void InvokeGridModeDots(StiDesignerControl designer)
            {
                designer.Report.Info.GridMode = StiGridMode.Dots;
                designer.Refresh();
            }

            public static void InvokeQuickInfoNone(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.None;
                designer.Refresh();
            }

            public static void InvokeQuickInfoShowComponentsNames(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowComponentsNames;
                designer.Refresh();
            }

            public static void InvokeQuickInfoShowAliases(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowAliases;
                designer.Refresh();
            }

            public static void InvokeQuickInfoShowContent(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowContent;
                designer.Refresh();
            }

            public static void InvokeQuickInfoShowFields(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowFields;
                designer.Refresh();
            }

            public static void InvokeQuickInfoShowFieldsOnly(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowFieldsOnly;
                designer.Refresh();
            }

            /// <summary>
            /// QuickInfoOverlay is a separate boolean toggled independently of QuickInfoType, so it
            /// combines with whichever quick-info type is currently selected.
            /// </summary>
            public static void InvokeQuickInfoOverlay(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoOverlay = !designer.Report.Info.QuickInfoOverlay;
                designer.Refresh();
            }

            /// <summary>
            /// Writes the same QuickInfoType property as the setters above, so it replaces
            /// whichever of their choices was active.
            /// </summary>
            public static void InvokeQuickInfoShowEvents(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowEvents;
                designer.Refresh();
            }
            #endregion

            #region States
            /// <summary>
            /// Read-only state queries for the commands above. Each method tolerates a null
            /// designer.Report and then answers false, so a designer with no report shows every
            /// view command here as disabled and unchecked.
            /// </summary>
            public sealed class States
            {
                #region GetEnabled
                public static bool GetShowGridEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetAlignToGridEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }

                /// <summary>
                /// Headers, rulers and the content and field quick-info modes are disabled while
                /// the current page is an IStiDashboard. If GetCurrentPage returns null, the
                /// is-test is false, so the command stays enabled.
                /// </summary>
                public static bool GetShowHeadersEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !(designer.Report.GetCurrentPage() is IStiDashboard);
                }

                public static bool GetShowRulersEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !(designer.Report.GetCurrentPage() is IStiDashboard);
                }

                public static bool GetShowSmartGuidesEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetShowOrderEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetViewNormalEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetViewPageBreakViewEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetGridModeEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetQuickInfoEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }

                /// <summary>
                /// These three quick-info checks are internal, unlike the public ones above, and
                /// apply the same dashboard exclusion as GetShowHeadersEnabled.
                /// </summary>
                internal static bool GetQuickInfoShowContentEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !(designer.Report.GetCurrentPage() is IStiDashboard);
                }

                internal static bool GetQuickInfoShowFieldsEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !(designer.Report.GetCurrentPage() is IStiDashboard);
                }

                internal static bool GetQuickInfoShowFieldsOnlyEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !(designer.Report.GetCurrentPage() is IStiDashboard);
                }
                #endregion

                #region GetChecked
                /// <summary>
                /// Checked getters mirror the Info flags; the &amp;&amp; short-circuits, so Info is
                /// read only when a report exists.
                /// </summary>
                public static bool GetShowGridChecked(StiDesignerControl designer)
                {
                    return designer.Report != null && designer.Report.Info.ShowGrid;
                }

                /// <summary>
                /// Checked state for the smart-guides toggle, built the same way as
                /// GetShowGridChecked.
                /// </summary>
                public static bool GetShowSmartGuides(StiDesignerControl designer)
                {
                    return designer.Report != null && designer.Report.Info.ShowSmartGuides;
                }

                public static bool GetAlignToGridChecked(StiDesignerControl designer)
                {
                    return designer.Report != null && designer.Report.Info.AlignToGrid;
                }

                public static bool GetShowHeadersChecked(StiDesignerControl designer)
                {
                    return designer.Report != null && designer.Report.Info.ShowHeaders;
                }

                public static bool GetShowRulersChecked(StiDesignerControl designer)
                {
                    return designer.Report != null && designer.Report.Info.ShowRulers;
                }

                public static bool GetShowOrderChecked(StiDesignerControl designer)
                {
                    return designer.Report != null && designer.Report.Info.ShowOrder;
                }

                /// <summary>
                /// Both view-mode getters compare one ViewMode value, so with a report loaded at
                /// most one of the two is true.
                /// </summary>
                public static bool GetViewNormalChecked(StiDesignerControl designer)
                {
                    return designer.Report != null && designer.Report.Info.ViewMode == StiViewMode.Normal;
                }

                public static bool GetViewPageBreakViewChecked(StiDesignerControl designer)
                {
                    return designer.Report != null && designer.Report.Info.ViewMode == StiViewMode.PageBreakPreview;
                }

                /// <summary>
                /// Same pattern for GridMode: Lines and Dots read one property, so they are never
                /// checked together.
                /// </summary>
                public static bool GetGridModeLinesChecked(StiDesignerControl designer)
                {
                    return designer.Report != null && designer.Report.Info.GridMode == StiGridMode.Lines;
                }

                public static bool GetGridModeDotsChecked(StiDesignerControl designer)
                {
                    return designer.Report != null && designer.Report.Info.GridMode == StiGridMode.Dots;
                }
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
