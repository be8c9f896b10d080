/*
 * Switches the designer's view settings and fits its zoom to the current page. The ViewOptions
 * actions each either invert a boolean or assign one enum value on designer.Report.Info, then
 * repaint the designer. The nested States class reads the same Info values back as enabled and
 * checked flags for toolbar items, and reports false when no report is loaded, so the UI mirrors
 * what the actions set. The Zoom methods measure the current page against the visible page view,
 * pass the resulting scale to designer.SetZoom and rebuild the report view.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using System;


namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        #region ViewTab
        /// <summary>
        /// Static actions for the designer's view tab; every action reads and writes
        /// designer.Report.Info, so it needs a loaded report and throws on a null one.
        /// </summary>
        public sealed class ViewOptions
        {
            #region Methods
            /// <summary>
            /// Invokes action Show Grid.
            /// </summary>
            public static void InvokeShowGrid(StiDesignerControl designer)
            {
                // Inverts the stored flag, so each call switches the grid and a second call
                // restores the previous state.
                designer.Report.Info.ShowGrid = !designer.Report.Info.ShowGrid;
                designer.Refresh();
            }

            /// <summary>
            /// Invokes action Show Smart Guides.
            /// </summary>
            public static void InvokeShowSmartGuides(StiDesignerControl designer)
            {
                designer.Report.Info.ShowSmartGuides = !designer.Report.Info.ShowSmartGuides;
                designer.Refresh();
            }

            /// <summary>
            /// Invokes action Align To Grid.
            /// </summary>
            public static void InvokeAlignToGrid(StiDesignerControl designer)
            {
                designer.Report.Info.AlignToGrid = !designer.Report.Info.AlignToGrid;
                designer.Refresh();
            }


            /// <summary>
            /// Invokes action Show Headers.
            /// </summary>
            public static void InvokeShowHeaders(StiDesignerControl designer)
            {
                // The flag is changed before the layout work below, so the page is recalculated
                // with the new header setting.
                designer.Report.Info.ShowHeaders = !designer.Report.Info.ShowHeaders;
                // Only when the global AutoLargeHeight designer option is on is the current page's
                // layout recomputed after the header change.
                if (StiOptions.Designer.AutoLargeHeight)
                {
                    #region AutoLargeHeight
                    StiPage page = designer.Report.GetCurrentPage();
                    // With no current page the layout step is skipped and the toggle still takes
                    // effect on refresh.
                    if (page != null)
                    {
                        // The page docks its components, then sorts them by priority, then
                        // re-checks its large height; the calls run in this order so each step
                        // works on the result of the one before.
                        page.DockToContainer();
                        page.SortByPriority();
                        page.CheckLargeHeight(false);
                    }
                    #endregion
                }
                designer.Refresh();
            }


            /// <summary>
            /// Invokes action Show Rulers.
            /// </summary>
            public static void InvokeShowRulers(StiDesignerControl designer)
            {
                // Unlike the other toggles here, this one rebuilds the view through
                // Builder.BuildReport(true) instead of calling Refresh.
                designer.Report.Info.ShowRulers = !designer.Report.Info.ShowRulers;
                designer.Builder.BuildReport(true);
            }


            /// <summary>
            /// Invokes action Show Order.
            /// </summary>
            public static void InvokeShowOrder(StiDesignerControl designer)
            {
                designer.Report.Info.ShowOrder = !designer.Report.Info.ShowOrder;
                designer.Refresh();
            }


            /// <summary>
            /// Invokes action View Normal.
            /// </summary>
            public static void InvokeNormal(StiDesignerControl designer)
            {
                // ViewMode holds one value, so Normal and PageBreakPreview replace each other, and
                // at most one of the matching checked getters in States returns true.
                designer.Report.Info.ViewMode = StiViewMode.Normal;
                designer.Refresh();
            }


            /// <summary>
            /// Invokes action View Page Break Preview.
            /// </summary>
            public static void InvokePageBreakPreview(StiDesignerControl designer)
            {
                designer.Report.Info.ViewMode = StiViewMode.PageBreakPreview;
                designer.Refresh();
            }

            /// <summary>
            /// Invokes action Grid Mode Lines.
            /// </summary>
            public static void InvokeGridModeLines(StiDesignerControl designer)
            {
                // GridMode is likewise a single value, so choosing Lines clears Dots and the other
                // way round.
                designer.Report.Info.GridMode = StiGridMode.Lines;
                designer.Refresh();
            }


            /// <summary>
            /// Invokes action Grid Mode Dots.
            /// </summary>
            public static void InvokeGridModeDots(StiDesignerControl designer)
            {
                designer.Report.Info.GridMode = StiGridMode.Dots;
                designer.Refresh();
            }

            /// <summary>
            /// Invokes action Quick Info None.
            /// </summary>
            public static void InvokeQuickInfoNone(StiDesignerControl designer)
            {
                // QuickInfoType holds one value, so each QuickInfo action replaces whatever mode
                // was chosen before.
                designer.Report.Info.QuickInfoType = StiQuickInfoType.None;
                designer.Refresh();
            }

            /// <summary>
            /// Invokes action Quick Info Show Components Names.
            /// </summary>
            public static void InvokeQuickInfoShowComponentsNames(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowComponentsNames;
                designer.Refresh();
            }

            /// <summary>
            /// Invokes action Quick Info Show Aliases.
            /// </summary>
            public static void InvokeQuickInfoShowAliases(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowAliases;
                designer.Refresh();
            }

            /// <summary>
            /// Invokes action Quick Info Show Content.
            /// </summary>
            public static void InvokeQuickInfoShowContent(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowContent;
                designer.Refresh();
            }

            /// <summary>
            /// Invokes action Quick Info Show Fields.
            /// </summary>
            public static void InvokeQuickInfoShowFields(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowFields;
                designer.Refresh();
            }

            /// <summary>
            /// Invokes action Quick Info Show Fields Only.
            /// </summary>
            public static void InvokeQuickInfoShowFieldsOnly(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowFieldsOnly;
                designer.Refresh();
            }

            /// <summary>
            /// QuickInfoOverlay is a separate flag that is inverted on each call and does not
            /// change QuickInfoType.
            /// </summary>
            public static void InvokeQuickInfoOverlay(StiDesignerControl designer)
            {
                designer.Report.Info.QuickInfoOverlay = !designer.Report.Info.QuickInfoOverlay;
                designer.Refresh();
            }

            public static void InvokeQuickInfoShowEvents(StiDesignerControl designer)
            {
                // Sets the ShowEvents mode; States has no checked getter for any QuickInfoType
                // value.
                designer.Report.Info.QuickInfoType = StiQuickInfoType.ShowEvents;
                designer.Refresh();
            }
            #endregion

            #region Class States
            /// <summary>
            /// Enabled getters decide whether a view command can be used and checked getters
            /// reflect the current Info values; every one returns false when designer.Report is
            /// null.
            /// </summary>
            public sealed class States
            {
                #region Methods.EnabledState
                public static bool GetShowGridEnabled(StiDesignerControl designer)
                {
                    // Any loaded report enables the grid toggle, whatever kind of page is current.
                    return designer.Report != null;
                }

                public static bool GetAlignToGridEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return true;
                }


                public static bool GetShowHeadersEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    // Disabled on dashboard pages. If GetCurrentPage returns null, the 'is' test
                    // is false, so the item is reported enabled.
                    return !(designer.Report.GetCurrentPage() is IStiDashboard);
                }

                public static bool GetShowRulersEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    // Same rule as headers: rulers are available on report pages but not on pages
                    // implementing IStiDashboard.
                    return !(designer.Report.GetCurrentPage() is IStiDashboard);
                }


                public static bool GetShowSmartGuidesEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return true;
                }


                public static bool GetShowOrderEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return true;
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
                /// These three content and field quick-info modes are disabled on dashboard pages,
                /// while GetQuickInfoEnabled only requires a report.
                /// </summary>
                internal static bool GetQuickInfoShowContentEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !(designer.Report.GetCurrentPage() is IStiDashboard);
                }

                internal static bool GetQuickInfoShowFieldsEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !(designer.Report.GetCurrentPage() is IStiDashboard);
                }

                internal static bool GetQuickInfoShowFieldsOnlyEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return !(designer.Report.GetCurrentPage() is IStiDashboard);
                }
                #endregion

                #region Methods.CheckState
                /// <summary>
                /// Checked getters read Info directly; with no report they return false so toggle
                /// buttons show unchecked.
                /// </summary>
                public static bool GetShowGridChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.ShowGrid;
                }

                /// <summary>
                /// Reports the smart-guides flag, returning false when no report is loaded.
                /// </summary>
                public static bool GetShowSmartGuides(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.ShowSmartGuides;
                }

                public static bool GetAlignToGridChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.AlignToGrid;
                }


                public static bool GetShowHeadersChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    // Reflects the flag flipped by InvokeShowHeaders.
                    return designer.Report.Info.ShowHeaders;
                }

                public static bool GetShowRulersChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.ShowRulers;
                }


                public static bool GetShowOrderChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.ShowOrder;
                }


                public static bool GetViewNormalChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    // True only when ViewMode equals Normal; PageBreakPreview and any other mode
                    // give false.
                    return designer.Report.Info.ViewMode == StiViewMode.Normal;
                }

                public static bool GetViewPageBreakViewChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.ViewMode == StiViewMode.PageBreakPreview;
                }


                public static bool GetGridModeLinesChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    // Compares GridMode for equality, so with Dots set this returns false and
                    // GetGridModeDotsChecked returns true.
                    return designer.Report.Info.GridMode == StiGridMode.Lines;
                }

                public static bool GetGridModeDotsChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.Report.Info.GridMode == StiGridMode.Dots;
                }
                #endregion
            }
            #endregion
        }
        #endregion

        #region Zoom
        /// <summary>
        /// Zoom actions that compute or take a scale factor, apply it through designer.SetZoom and
        /// then rebuild the view with Builder.BuildReport(true).
        /// </summary>
        public sealed class Zoom
        {
            #region Methods
            /// <summary>
            /// Picks the largest zoom at which the whole current page fits in the visible page
            /// view. Example with StiScaleUI factors of 1: a page that converts to 827 by 1169 in a
            /// 900 by 700 view gives (900-40)/827 = 1.04 and (700-40)/1169 = 0.5646; the smaller
            /// value, rounded to 0.56, becomes the zoom.
            /// </summary>
            public static void SetZoomOnePage(StiDesignerControl designer)
            {
                // Any exception, for example from a missing report or page, is shown through
                // StiExceptionProvider and not passed to the caller.
                try
                {
                    var pageView = designer.PageView.GetCurrentPageView();
                    // Without a current page view there is nothing to measure, so the zoom stays
                    // unchanged.
                    if (pageView == null) return;

                    // The page's display size is converted by its unit's ConvertToHInches and
                    // multiplied by StiScaleUI.Factor, so it is compared with the view size on the
                    // same scaled basis.
                    double pageWidth = designer.Report.GetCurrentPage().Unit.ConvertToHInches(designer.Report.GetCurrentPage().DisplayRectangle.Width) * StiScaleUI.Factor;
                    double pageHeight = designer.Report.GetCurrentPage().Unit.ConvertToHInches(designer.Report.GetCurrentPage().DisplayRectangle.Height) * StiScaleUI.Factor;

                    int effectiveWidth = pageView.Width;
                    int effectiveHeight = pageView.Height;

                    // A fixed 40, scaled by the UI scale of each axis, is taken off the view size
                    // before dividing, which leaves a border around the fitted page.
                    double zoomWidth = (effectiveWidth - 40 * StiScaleUI.X) / pageWidth;
                    double zoomHeight = (effectiveHeight - 40 * StiScaleUI.Y) / pageHeight;

                    // Math.Min keeps both dimensions inside the view; the result is rounded to two
                    // decimals and cast to float before it is applied.
                    designer.SetZoom((float)Math.Round(Math.Min(zoomWidth, zoomHeight), 2));
                    designer.Builder.BuildReport(true);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Fits the page width only: a page that converts to 827 in a 900-wide view at scale 1
            /// gives (900-40)/827 = 1.0399, which rounds to 1.04. The page height is ignored, so
            /// the page may extend below the view.
            /// </summary>
            public static void SetZoomPageWidth(StiDesignerControl designer)
            {
                try
                {
                    var pageView = designer.PageView.GetCurrentPageView();
                    if (pageView == null) return;

                    double pageWidth = designer.Report.GetCurrentPage().Unit.ConvertToHInches(designer.Report.GetCurrentPage().DisplayRectangle.Width) * StiScaleUI.Factor;
                    int effectiveWidth = pageView.Width;

                    designer.SetZoom(Math.Round((effectiveWidth - 40 * StiScaleUI.X) / pageWidth, 2));
                    designer.Builder.BuildReport(true);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Height-only counterpart of SetZoomPageWidth, dividing the view height less 40 scaled
            /// units by the page height.
            /// </summary>
            public static void SetZoomPageHeight(StiDesignerControl designer)
            {
                try
                {
                    var pageView = designer.PageView.GetCurrentPageView();
                    if (pageView == null) return;

                    double pageHeight = designer.Report.GetCurrentPage().Unit.ConvertToHInches(designer.Report.GetCurrentPage().DisplayRectangle.Height) * StiScaleUI.Factor;
                    int effectiveHeight = pageView.Height;

                    designer.SetZoom(Math.Round((effectiveHeight - 40 * StiScaleUI.Y) / pageHeight, 2));
                    designer.Builder.BuildReport(true);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void SetZoom100(StiDesignerControl designer)
            {
                try
                {
                    // A zoom of 1 shows the page at its unscaled size.
                    designer.SetZoom(1);
                    designer.Builder.BuildReport(true);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Applies a caller-supplied zoom as given, with no rounding; there is no try/catch
            /// here, so exceptions reach the caller.
            /// </summary>
            public static void SetZoom(StiDesignerControl designer, double value)
            {
                designer.SetZoom(value);
                designer.Builder.BuildReport(true);
            }
            #endregion
        }
        #endregion
    }
}
