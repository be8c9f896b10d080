/*
 * Ribbon commands for the designer's current page, covering margins, orientation, columns,
 * dashboard and screen surface views, and the page setup dialog, plus a nested States class that
 * reports their checked, enabled and visible flags. Each command reads the page through
 * designer.Report.GetCurrentPage() and usually records an undo step first. It then changes the
 * page, redraws or rebuilds the view, and passes any exception to StiExceptionProvider.Show
 * instead of letting it escape. The surface commands share one private helper that closes any open
 * unplaced-elements window and, when unplaced elements remain, opens a new one beside the page
 * view. StiUnplacedElementsHelper.ElementsForm is the shared state read by both the toggle command
 * and the States flags.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Dashboard.Helper;
using Stimulsoft.Report.Surface;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed class Page
        {
            /// <summary>
            /// Sets all four margins to the same value: the fixed 39 passed through the report
            /// unit's ConvertFromHInches, then rounded to one decimal. For example, a conversion
            /// result of 0.99 rounds to 1.0.
            /// </summary>
            public static void InvokeMarginsNormal(StiDesignerControl designer)
            {
                try
                {
                    // The undo step is saved before the margins change, so undoing restores the
                    // previous margins.
                    designer.UndoRedoSave(StiLocalization.Get("FormDesigner", "MarginsNormal"));
                    // Converted to decimal so Math.Round works in decimal; Math.Round with a digit
                    // count rounds midpoints to even by default.
                    decimal margins = (decimal)designer.Report.Unit.ConvertFromHInches(39);
                    margins = Math.Round(margins, 1);
                    StiPage page = designer.Report.GetCurrentPage();
                    page.Margins = new StiMargins((double)margins, (double)margins, (double)margins, (double)margins);
                    // Margin changes only call Redraw, while the orientation and column commands
                    // rebuild with BuildReport(true).
                    designer.Builder.Redraw();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Uses the same base value as the normal margins but halves it after rounding, so the
            /// result may carry two decimals: 0.3 becomes 0.15.
            /// </summary>
            public static void InvokeMarginsNarrow(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("FormDesigner", "MarginsNarrow"));
                    decimal margins = (decimal)designer.Report.Unit.ConvertFromHInches(39);
                    margins = Math.Round(margins, 1) / 2;
                    StiPage page = designer.Report.GetCurrentPage();
                    page.Margins = new StiMargins((double)margins, (double)margins, (double)margins, (double)margins);
                    designer.Builder.Redraw();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Doubles the rounded base value, so a rounded 1.0 gives margins of 2.0 on each side.
            /// </summary>
            public static void InvokeMarginsWide(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("FormDesigner", "MarginsWide"));
                    decimal margins = (decimal)designer.Report.Unit.ConvertFromHInches(39);
                    margins = Math.Round(margins, 1) * 2;

                    StiPage page = designer.Report.GetCurrentPage();
                    page.Margins = new StiMargins((double)margins, (double)margins, (double)margins, (double)margins);

                    designer.Builder.Redraw();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Report pages set the Orientation property. Dashboards instead have their width and
            /// height swapped, and only when the page is wider than tall. A 1000 by 600 dashboard
            /// becomes 600 by 1000, while an upright or square one is left unchanged and is only
            /// rebuilt.
            /// </summary>
            public static void InvokeOrientationPortrait(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("FormPageSetup", "PageOrientationPortrait"));
                    StiPage page = designer.Report.GetCurrentPage();

                    if (designer.IsDashboardSelected && page.Width > page.Height)
                    {
                        var width = page.Width;
                        var height = page.Height;
                        page.Height = width;
                        page.Width = height;
                        ((StiDesignerControl)designer.DesignerControl)?.Builder.BuildReport(true);
                        // Place receives the size from before the swap, and it is called after the
                        // page has been rebuilt at its new size.
                        StiDashboardSizeHelper.Place(page as IStiDashboard, width, height);
                    }
                    else if (!designer.IsDashboardSelected)
                        page.Orientation = StiPageOrientation.Portrait;

                    // Rebuilds in every case, including when neither branch changed anything.
                    designer.Builder.BuildReport(true);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Mirrors the portrait command. A dashboard is swapped only when it is strictly taller
            /// than wide, so a square dashboard stays as it is and still counts as portrait in the
            /// States flags.
            /// </summary>
            public static void InvokeOrientationLandscape(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("FormPageSetup", "PageOrientationLandscape"));
                    StiPage page = designer.Report.GetCurrentPage();

                    if (designer.IsDashboardSelected && page.Width < page.Height)
                    {
                        var width = page.Width;
                        var height = page.Height;
                        page.Height = width;
                        page.Width = height;
                        ((StiDesignerControl)designer.DesignerControl)?.Builder.BuildReport(true);
                        StiDashboardSizeHelper.Place(page as IStiDashboard, width, height);
                    }
                    else if (!designer.IsDashboardSelected)
                        page.Orientation = StiPageOrientation.Landscape;

                    designer.Builder.BuildReport(true);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// One column is stored as 0 rather than 1. GetColumnsOneChecked treats any count below
            /// 2 as one column, so both values show as checked.
            /// </summary>
            public static void InvokeColumnsOne(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("FormDesigner", "ColumnsOne"));
                    StiPage page = designer.Report.GetCurrentPage();
                    page.Columns = 0;
                    designer.Builder.BuildReport(true);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeColumnsTwo(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("FormDesigner", "ColumnsTwo"));
                    StiPage page = designer.Report.GetCurrentPage();
                    // Two and three columns are stored as their literal counts, and the States
                    // flags match them exactly.
                    page.Columns = 2;
                    designer.Builder.BuildReport(true);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeColumnsThree(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("FormDesigner", "ColumnsThree"));
                    StiPage page = designer.Report.GetCurrentPage();
                    page.Columns = 3;
                    designer.Builder.BuildReport(true);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Does nothing on pages that are not surfaces or that already show the desktop
            /// surface. Otherwise it switches mode, rebuilds, and then offers the unplaced-elements
            /// window for the new surface. No undo step is recorded for a surface switch.
            /// </summary>
            public static void InvokeSurfaceViewDesktop(StiDesignerControl designer)
            {
                try
                {
                    if (!(designer.Report.GetCurrentPage() is IStiSurface page))
                        return;

                    if (page.IsDesktopSurfaceSelected)
                        return;

                    page.SwitchSurfaceViewMode(StiSurfaceViewMode.Desktop);
                    designer.Builder.BuildReport(true);
                    InvokeSurfaceUnplacedElementsWizard(designer, page);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Same flow as the desktop switch, guarded by IsMobileSurfaceSelected instead.
            /// </summary>
            public static void InvokeSurfaceViewMobile(StiDesignerControl designer)
            {
                try
                {
                    if (!(designer.Report.GetCurrentPage() is IStiSurface page))
                        return;

                    if (page.IsMobileSurfaceSelected)
                        return;

                    page.SwitchSurfaceViewMode(StiSurfaceViewMode.Mobile);
                    designer.Builder.BuildReport(true);
                    InvokeSurfaceUnplacedElementsWizard(designer, page);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Acts only when a mobile surface exists and the user confirms; Button2 makes No the
            /// default answer.
            /// </summary>
            public static void InvokeSurfaceViewRemoveMobileSurface(StiDesignerControl designer)
            {
                try
                {
                    if (!(designer.Report.GetCurrentPage() is IStiSurface page))
                        return;

                    if (!page.IsMobileSurfacePresent)
                        return;

                    var res = StiMessageBox.Show(
                        Loc.Get("Questions", "qnRemove"),
                        Loc.Get("FormTitles", "DesignerApplication"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2);

                    if (res == DialogResult.Yes)
                    {
                        // Order is desktop mode first, then removal, then rebuild. IsModified is
                        // set directly, and no undo step is recorded here.
                        page.SwitchSurfaceViewMode(StiSurfaceViewMode.Desktop);
                        page.RemoveMobileSurface();
                        designer.Builder.BuildReport(true);
                        designer.Report.IsModified = true;
                        InvokeSurfaceUnplacedElementsWizard(designer, page);
                    }
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Acts as a toggle for the unplaced-elements window. An open window is closed and
            /// nothing else happens; otherwise the helper tries to open one. Requires a mobile
            /// surface to exist.
            /// </summary>
            public static void InvokeSurfaceViewComponents(StiDesignerControl designer)
            {
                try
                {
                    if (!(designer.Report.GetCurrentPage() is IStiSurface page))
                        return;

                    if (!page.IsMobileSurfacePresent)
                        return;

                    if (StiUnplacedElementsHelper.ElementsForm is Form form)
                    {
                        form.Close();
                        return;
                    }

                    InvokeSurfaceUnplacedElementsWizard(designer, page);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Shared by the surface commands. It has no try block of its own, so exceptions, such
            /// as an element that fails the Cast below, reach the calling command's catch.
            /// </summary>
            private static void InvokeSurfaceUnplacedElementsWizard(StiDesignerControl designer, IStiSurface page)
            {
                // Only one wizard may be open at a time
                (StiUnplacedElementsHelper.ElementsForm as Form)?.Close();

                // A null or empty list means there is nothing to place, so no window opens; the
                // Close above has still run.
                var elements = page.GetUnplacedElements();
                if (elements == null || elements.Count == 0)
                    return;

                // Dashboards use the dashboard factory with elements cast to IStiElement, and
                // other surfaces use the app factory with elements cast to App.IStiElementUI. A
                // factory result that is not a Form becomes null and ends the method.
                var wizard = page is IStiDashboard
                    ? StiDashboardDesignAssembly.GetUnplacedElementsFormFactory(elements.Cast<IStiElement>().ToList()) as Form
                    : App.StiAppDesignAssembly.GetUnplacedComponentsUIFormFactory(elements.Cast<App.IStiElementUI>().ToList()) as Form;

                if (wizard == null)
                    return;

                // Any active inplace editor is closed before the window is registered as the
                // inplace editor.
                if (Design.Inplace.StiInplaceDesigner.IsEditorActivated)
                    Design.Inplace.StiInplaceDesigner.Close(true);

                Design.Inplace.StiInplaceDesigner.AddEditor(wizard as Design.Inplace.StiInplaceEditorForm);

                var pageView = designer.PageView.GetCurrentPageView();
                // Width is a fixed 192 scaled by StiScaleUI.I, and height matches the current page
                // view.
                wizard.Width = StiScaleUI.I(192);
                wizard.Height = pageView.Height;

                var designerRect = designer.RectangleToScreen(designer.ClientRectangle);
                var pageRect = pageView.RectangleToScreen(pageView.ClientRectangle);
                var viewRect = pageView.View.RectangleToScreen(pageView.View.ClientRectangle);

                // loc1 sits at the designer's right edge, centred vertically. loc2 sits just right
                // of the view, level with the top of the page view. The smaller X wins: with a
                // designer right edge of 1600 and a width of 192, loc1.X is 1408, so a view ending
                // at 1300 picks loc2.
                var loc1 = new System.Drawing.Point(designerRect.Right - wizard.Width, designerRect.Y + (designerRect.Height - wizard.Height) / 2);
                var loc2 = new System.Drawing.Point(viewRect.Right, pageRect.Y);

                wizard.Location = loc1.X < loc2.X ? loc1 : loc2;
                designer?.AddOwnedForm(wizard);
                wizard.Show();

                // The ribbon page is refreshed after the window opens; the Components flags in
                // States read ElementsForm.
                designer.RibbonDesignerUserControl.RefreshPage();
            }

            /// <summary>
            /// An undo step is saved only for dashboards, labelled with the page's localized name.
            /// The component designer is looked up by the page's runtime type; if none is found,
            /// nothing happens.
            /// </summary>
            public static void InvokePageSetupDialog(StiDesignerControl designer)
            {
                try
                {
                    var page = designer.Report.GetCurrentPage();
                    if (page.IsDashboard)
                        designer.UndoRedoSave(page.LocalizedName);

                    var designerPage = StiComponentDesigner.GetComponentDesigner(designer, page.GetType());
                    designerPage?.Design(designer.Report.GetCurrentPage());
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Flags for the page commands; most return false when no report is loaded.
            /// </summary>
            public sealed class States
            {
                /// <summary>
                /// Dashboards are judged by size, not by Orientation. A width not greater than the
                /// height counts as portrait, so for a dashboard exactly one of the portrait and
                /// landscape flags is true.
                /// </summary>
                public static bool GetOrientationPortraitChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    StiPage page = designer.Report.GetCurrentPage();
                    if (designer.IsDashboardSelected)
                        return page.Width <= page.Height;

                    return page.Orientation == StiPageOrientation.Portrait;
                }

                public static bool GetOrientationLandscapeChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    StiPage page = designer.Report.GetCurrentPage();
                    if (designer.IsDashboardSelected)
                        return page.Width > page.Height;

                    return page.Orientation == StiPageOrientation.Landscape;
                }

                /// <summary>
                /// Any count below 2, including the 0 written by InvokeColumnsOne, means one
                /// column. Nothing is checked when the selection is not a page.
                /// </summary>
                public static bool GetColumnsOneChecked(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected && designer.Report.GetCurrentPage().Columns < 2;
                }

                public static bool GetColumnsTwoChecked(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected && designer.Report.GetCurrentPage().Columns == 2;
                }

                public static bool GetColumnsThreeChecked(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsNotPageSelected && designer.Report.GetCurrentPage().Columns == 3;
                }

                /// <summary>
                /// Only dashboard and screen pages reach the IStiSurface cast, because the
                /// &amp;&amp; stops evaluation for other pages first.
                /// </summary>
                public static bool GetSurfaceViewDesktopChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    var page = designer.Report.GetCurrentPage();
                    return (page.IsDashboard || page.IsScreen) && ((IStiSurface)page).IsDesktopSurfaceSelected;
                }

                public static bool GetSurfaceViewMobileChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    var page = designer.Report.GetCurrentPage();
                    return (page.IsDashboard || page.IsScreen) && ((IStiSurface)page).IsMobileSurfaceSelected;
                }

                /// <summary>
                /// True when the mobile surface is either selected or present;
                /// GetSurfaceViewComponentsEnabled also requires this flag.
                /// </summary>
                public static bool GetSurfaceViewMobilePresent(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    var page = designer.Report.GetCurrentPage();
                    return (page.IsDashboard || page.IsScreen) && (((IStiSurface)page).IsMobileSurfaceSelected || ((IStiSurface)page).IsMobileSurfacePresent);
                }

                /// <summary>
                /// Shows the toggle as pressed when the mobile surface is selected and the
                /// unplaced-elements window is currently open.
                /// </summary>
                public static bool GetSurfaceViewComponentsVisible(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    var page = designer.Report.GetCurrentPage();
                    return page.IsDashboard || page.IsScreen
                        ? ((IStiSurface)page).IsMobileSurfaceSelected && StiUnplacedElementsHelper.ElementsForm != null
                        : false;
                }

                /// <summary>
                /// Requires an IStiDashboard page, so screens never enable it. It also needs a
                /// selected mobile surface and at least one unplaced element.
                /// </summary>
                public static bool GetSurfaceViewComponentsEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    var page = designer.Report.GetCurrentPage() as IStiDashboard;
                    if (page == null) return false;

                    return GetSurfaceViewMobileChecked(designer) &&
                           GetSurfaceViewMobilePresent(designer) &&
                           ((IStiSurface)page).GetUnplacedElements().Any();
                }

                /// <summary>
                /// Margins, orientation, page size and columns share one test: a loaded report and
                /// no form or screen selected.
                /// </summary>
                public static bool GetMarginsEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsFormOrScreenSelected;
                }

                public static bool GetOrientationEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsFormOrScreenSelected;
                }

                public static bool GetPageSizeEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsFormOrScreenSelected;
                }

                public static bool GetColumnsEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null && !designer.IsFormOrScreenSelected;
                }

                /// <summary>
                /// Page setup is enabled whenever a report is loaded, whatever the page type.
                /// </summary>
                public static bool GetPageSetupDialogEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return true;
                }
            }
        }
    }
}
