/*
 * Handles page-level commands of the report designer: margin presets, orientation, column count,
 * switching a dashboard or screen between desktop and mobile surfaces, and opening the page setup
 * dialog. It also supplies the checked and enabled states that drive their buttons. Every command
 * works on the report's current page and wraps its body in a try block that shows any exception
 * through StiExceptionProvider. The margin, orientation and column commands save an undo step
 * before changing the page, then redraw or rebuild the view. The surface commands share a private
 * helper that opens a side form listing unplaced elements, and the Components state getters read
 * that same shared form reference.
 */
#region Using

#region System
using System;
using System.CodeDom;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
#endregion

#region Stimulsoft.Base
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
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
using Stimulsoft.Report.Surface;
using Stimulsoft.Report.Design.DraleBex;
using Stimulsoft.Report.Design.Controls;
#endregion
#endregion

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The class contains functions specifying the type of lists and objects in the designer.
    /// </summary>
    public static partial class StiActions
    {
        #region Page
        /// <summary>
        /// The class contains information about the selected state of the Page Actions.
        /// </summary>
        public sealed class Page
        {
            #region InvokeActions

            /// <summary>
            /// Set new margins for page.
            /// </summary>
            public static void InvokeMarginsNormal(StiDesignerControl designer)
            {
                try
                {
                    // The undo step is recorded before the margins change, and its label is the
                    // localized preset name.
                    designer.UndoRedoSave(StiLocalization.Get("FormDesigner", "MarginsNormal"), true);

                    // The base margin is converted into the report's unit and held as a decimal,
                    // so the rounding below works on exact decimal digits rather than binary
                    // fractions.
                    decimal margin = (decimal)designer.Report.Unit.ConvertFromHInches(39d);
                    // Math.Round on a decimal uses banker's rounding by default, so a value midway
                    // between tenths goes to the even tenth: 0.25 becomes 0.2 and 0.35 becomes
                    // 0.4. All four sides receive the same value.
                    margin = Math.Round(margin, 1);

                    var page = designer.Report.GetCurrentPage();
                    page.Margins = new StiMargins((double)margin, (double)margin, (double)margin, (double)margin);
                    // Margin presets repaint through Redraw, while the orientation and column
                    // commands call BuildReport(true).
                    designer.Builder.Redraw();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Set new margins for page.
            /// </summary>
            public static void InvokeMarginsNarrow(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("FormDesigner", "MarginsNarrow"), true);

                    decimal margin = (decimal)designer.Report.Unit.ConvertFromHInches(39d);
                    // Narrow rounds first and then halves, so the result can carry two decimals: a
                    // rounded base of 1.1 gives 0.55.
                    margin = Math.Round(margin, 1) / 2;

                    var page = designer.Report.GetCurrentPage();
                    page.Margins = new StiMargins((double)margin, (double)margin, (double)margin, (double)margin);
                    designer.Builder.Redraw();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Set new margins for page.
            /// </summary>
            public static void InvokeMarginsWide(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("FormDesigner", "MarginsWide"), true);

                    decimal margin = (decimal)designer.Report.Unit.ConvertFromHInches(39d);
                    // Wide doubles the rounded base, so 1.1 gives 2.2. The narrow, normal and wide
                    // presets therefore keep a 1 : 2 : 4 ratio.
                    margin = Math.Round(margin, 1) * 2;

                    var page = designer.Report.GetCurrentPage();
                    page.Margins = new StiMargins((double)margin, (double)margin, (double)margin, (double)margin);
                    designer.Builder.Redraw();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Switches the current page to portrait. For a dashboard the swap needs Width &gt;
            /// Height, so a square or already tall dashboard is left as it is. This matches
            /// GetOrientationPortraitChecked, which treats Width &lt;= Height as portrait.
            /// </summary>
            public static void InvokeOrientationPortrait(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("FormPageSetup", "PageOrientationPortrait"), true);

                    var page = designer.Report.GetCurrentPage();

                    // Dashboards have no Orientation property, so width and height are swapped
                    // instead, only when the page does not already have that orientation.
                    if (designer.IsDashboardSelected && page.Width > page.Height)
                    {
                        // The old width and height are kept because StiDashboardSizeHelper.Place
                        // is given the size the dashboard had before the swap.
                        var width = page.Width;
                        var height = page.Height;
                        page.Height = width;
                        page.Width = height;
                        (designer.DesignerControl as StiDesignerControl)?.Builder.BuildReport(true);
                        // Place runs after the first rebuild, and the view is rebuilt a second
                        // time at the end of the method.
                        Dashboard.Helper.StiDashboardSizeHelper.Place(page as IStiDashboard, width, height);
                    }
                    else if (!designer.IsDashboardSelected)
                    {
                        page.Orientation = StiPageOrientation.Portrait;
                    }

                    // This rebuild runs in all three branches, including for a dashboard that
                    // already had the requested orientation.
                    designer.Builder.BuildReport(true);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Mirrors InvokeOrientationPortrait, but a dashboard is swapped only when Width &lt;
            /// Height. A square dashboard therefore stays unchanged and, because the landscape
            /// state tests Width &gt; Height, it is still shown as portrait.
            /// </summary>
            public static void InvokeOrientationLandscape(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("FormPageSetup", "PageOrientationLandscape"), true);

                    var page = designer.Report.GetCurrentPage();

                    if (designer.IsDashboardSelected && page.Width < page.Height)
                    {
                        // This is the same swap as for portrait, done only when the dashboard is
                        // not already landscape.
                        var width = page.Width;
                        var height = page.Height;
                        page.Height = width;
                        page.Width = height;
                        (designer.DesignerControl as StiDesignerControl)?.Builder.BuildReport(true);
                        Dashboard.Helper.StiDashboardSizeHelper.Place(page as IStiDashboard, width, height);
                    }
                    else if (!designer.IsDashboardSelected)
                    {
                        page.Orientation = StiPageOrientation.Landscape;
                    }

                    designer.Builder.BuildReport(true);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeColumnsOne(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("FormDesigner", "ColumnsOne"), true);

                    var page = designer.Report.GetCurrentPage();
                    // Zero rather than one is stored for a single column. GetColumnsOneChecked
                    // treats any value below 2 as one column, so both 0 and 1 check the One
                    // button.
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
                    designer.UndoRedoSave(StiLocalization.Get("FormDesigner", "ColumnsTwo"), true);

                    var page = designer.Report.GetCurrentPage();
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
                    designer.UndoRedoSave(StiLocalization.Get("FormDesigner", "ColumnsThree"), true);

                    var page = designer.Report.GetCurrentPage();
                    page.Columns = 3;
                    designer.Builder.BuildReport(true);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Switches a dashboard or screen to its desktop surface. A page that is not an
            /// IStiSurface, or a surface already in desktop mode, returns before anything changes,
            /// so repeating the command has no effect.
            /// </summary>
            public static void InvokeSurfaceViewDesktop(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report.GetCurrentPage() is not IStiSurface page || page.IsDesktopSurfaceSelected)
                        return;

                    page.SwitchSurfaceViewMode(StiSurfaceViewMode.Normal);
                    // The rebuild happens before the wizard helper, which sizes its form from the
                    // current page view.
                    designer.Builder.BuildReport(true);

                    // After each successful switch the helper closes any open unplaced-elements
                    // form. It opens a new one only when the page reports unplaced elements.
                    InvokeSurfaceUnplacedElementsWizard(designer, page);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// This uses the same flow as the desktop command, returning early when the mobile
            /// surface is already selected.
            /// </summary>
            public static void InvokeSurfaceViewMobile(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report.GetCurrentPage() is not IStiSurface page || page.IsMobileSurfaceSelected)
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
            /// Deletes the mobile surface after the user confirms. Nothing happens on a non-surface
            /// page or when no mobile surface is present.
            /// </summary>
            public static void InvokeSurfaceViewRemoveMobileSurface(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report.GetCurrentPage() is not IStiSurface page || !page.IsMobileSurfacePresent)
                        return;

                    // The question box defaults to its second button, so pressing Enter answers No
                    // and keeps the surface.
                    var dr = StiMessageBox.Show(
                        Loc.Get("Questions", "qnRemove"),
                        Loc.Get("FormTitles", "DesignerApplication"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2
                    );

                    if (dr == DialogResult.Yes)
                    {
                        // The page is switched back to the desktop surface before the mobile one
                        // is removed.
                        page.SwitchSurfaceViewMode(StiSurfaceViewMode.Normal);
                        page.RemoveMobileSurface();
                        designer.Builder.BuildReport(true);
                        // The report is marked as modified explicitly. Unlike the margin,
                        // orientation and column commands, no undo step is saved for this removal.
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
            /// Acts as a toggle for the unplaced-elements form. An open form is closed and the
            /// method stops; otherwise the wizard helper tries to open one.
            /// GetSurfaceViewComponentsVisible reads the same ElementsForm reference.
            /// </summary>
            public static void InvokeSurfaceViewComponents(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report.GetCurrentPage() is not IStiSurface page || !page.IsMobileSurfacePresent)
                        return;
                    
                    if (Dashboard.Helper.StiUnplacedElementsHelper.ElementsForm is Form form)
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
            /// Opens a side form listing the page's unplaced elements and places it at the right of
            /// the designer. Any form currently referenced by ElementsForm is closed first. Calling
            /// this with a null or empty list therefore only closes the previous form.
            /// </summary>
            private static void InvokeSurfaceUnplacedElementsWizard(StiDesignerControl designer, IStiSurface page)
            {
                (Dashboard.Helper.StiUnplacedElementsHelper.ElementsForm as Form)?.Close();

                var unplacedElements = page.GetUnplacedElements();
                if (unplacedElements == null || unplacedElements.Count == 0)
                    return;

                // Dashboards use the dashboard design assembly's factory with IStiElement items.
                // Other surfaces, such as screens, use the app design assembly's factory with
                // IStiElementUI items. A factory result that is not a Form ends the method at the
                // null check below.
                var form = page is IStiDashboard
                    ? StiDashboardDesignAssembly.GetUnplacedElementsFormFactory(unplacedElements.Cast<IStiElement>().ToList()) as Form
                    : App.StiAppDesignAssembly.GetUnplacedComponentsUIFormFactory(unplacedElements.Cast<IStiElementUI>().ToList()) as Form;

                if (form == null)
                    return;

                // An active inplace editor is closed before the new form is registered as the
                // inplace editor.
                if (Inplace.StiInplaceDesigner.IsEditorActivated)
                    Inplace.StiInplaceDesigner.Close();

                Inplace.StiInplaceDesigner.AddEditor(form as Inplace.StiInplaceEditorForm);

                var page1 = designer.PageView.GetCurrentPageView();

                // The width is a fixed 192 scaled for the current UI scale, and the height matches
                // the current page view.
                form.Width = StiScaleUI.I(192);
                form.Height = page1.Height;

                var designerScreenRect = designer.RectangleToScreen(designer.ClientRectangle); ;
                var pageScreenRect = page1.RectangleToScreen(page1.ClientRectangle); ;
                var rulerScreenRect = page1.View.RectangleToScreen(page1.View.ClientRectangle); ;

                var location1 = new Point(designerScreenRect.Right - form.Width, designerScreenRect.Y + (designerScreenRect.Height - form.Height) / 2);
                var location2 = new Point(rulerScreenRect.Right, pageScreenRect.Y);
                // Two candidate positions are compared, and the one further left wins. location1
                // sits flush with the designer's right edge and is centred vertically; location2
                // starts at the ruler view's right edge, level with the page's top. For example, a
                // designer ending at x 1600 with a 192-wide form gives 1408, while a ruler ending
                // at 1300 gives 1300, so location2 is used.
                form.Location = location1.X < location2.X ? location1 : location2;

                // The designer owns the form, and the ribbon page is refreshed once the form is
                // shown.
                designer?.AddOwnedForm(form);
                form.Show();

                designer.RibbonDesignerUserControl.RefreshPage();
            }

            public static void InvokePageSetupDialog(StiDesignerControl designer)
            {
                try
                {
                    var comp = designer.Report.GetCurrentPage();
                    // Only dashboards get an undo step here, labelled with the page's localized
                    // name; other page kinds go straight to their component designer.
                    if (comp.IsDashboard)
                    {
                        designer.UndoRedoSave(comp.LocalizedName, true);
                    }

                    // The component designer is looked up by the page's runtime type. When the
                    // lookup returns null, the null-conditional call skips the dialog.
                    var dsgn = StiComponentDesigner.GetComponentDesigner(designer, comp.GetType());
                    dsgn?.Design(designer.Report.GetCurrentPage());
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region States
            public sealed class States
            {
                public static bool GetOrientationPortraitChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var page = designer.Report.GetCurrentPage();
                    // For dashboards, orientation is derived from the size, and a square dashboard
                    // counts as portrait. The landscape getter uses a strict Width > Height, so
                    // exactly one of the two buttons is checked.
                    if (designer.IsDashboardSelected)
                        return page.Width <= page.Height;

                    return page.Orientation == StiPageOrientation.Portrait;
                }

                public static bool GetOrientationLandscapeChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var page = designer.Report.GetCurrentPage();
                    if (designer.IsDashboardSelected)
                        return page.Width > page.Height;

                    return page.Orientation == StiPageOrientation.Landscape;
                }

                /// <summary>
                /// Returns One Column state for page tasks.
                /// </summary>
                public static bool GetColumnsOneChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    // All three column buttons stay unchecked when the selection is not a page.
                    if (designer.IsNotPageSelected)
                        return false;

                    // The test is below 2 rather than equal to 1 because InvokeColumnsOne stores
                    // 0. A count of 0 or 1 checks this button, while 4 or more checks none of the
                    // three.
                    return designer.Report.GetCurrentPage().Columns < 2;
                }

                /// <summary>
                /// Returns Two Columns state for page tasks.
                /// </summary>
                public static bool GetColumnsTwoChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    if (designer.IsNotPageSelected)
                        return false;

                    return designer.Report.GetCurrentPage().Columns == 2;
                }

                /// <summary>
                /// Returns Three Columns state for page tasks.
                /// </summary>
                public static bool GetColumnsThreeChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    if (designer.IsNotPageSelected)
                        return false;

                    return designer.Report.GetCurrentPage().Columns == 3;
                }

                public static bool GetSurfaceViewDesktopChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var page = designer.Report.GetCurrentPage();
                    // Only dashboards and screens are tested for surfaces here, so for any other
                    // page the desktop button stays unchecked.
                    return (page.IsDashboard || page.IsScreen) && page.IsDesktopSurfaceSelected;
                }

                public static bool GetSurfaceViewMobileChecked(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var page = designer.Report.GetCurrentPage();
                    return (page.IsDashboard || page.IsScreen) && page.IsMobileSurfaceSelected;
                }

                public static bool GetSurfaceViewMobilePresent(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var page = designer.Report.GetCurrentPage();
                    // Returns true when the mobile surface is either selected or present, so it
                    // stays true after switching back to desktop.
                    return (page.IsDashboard || page.IsScreen) && (page.IsMobileSurfaceSelected || page.IsMobileSurfacePresent);
                }

                public static bool GetSurfaceViewComponentsVisible(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    var page = designer.Report.GetCurrentPage();

                    if (page.IsDashboard || page.IsScreen)
                    {
                        // The Components toggle shows as active only on the mobile surface, and
                        // only while the shared unplaced-elements form exists. A form left open on
                        // desktop reads as inactive.
                        if (page.IsMobileSurfaceSelected)
                            return Dashboard.Helper.StiUnplacedElementsHelper.ElementsForm != null;
                    }

                    return false;
                }

                public static bool GetSurfaceViewComponentsEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null)
                        return false;

                    // Unlike the other surface getters, this one requires a dashboard, so a screen
                    // page always gets false here.
                    if (designer.Report.GetCurrentPage() is not IStiDashboard dashboard)
                        return false;

                    // The button needs the mobile surface to be both selected and present, and at
                    // least one unplaced element must remain.
                    return GetSurfaceViewMobileChecked(designer) && GetSurfaceViewMobilePresent(designer) &&
                        dashboard.GetUnplacedElements().Any();
                }

                public static bool GetMarginsEnabled(StiDesignerControl designer)
                {
                    // Margins, orientation, page size and columns share one rule: a report must be
                    // loaded and the selection must not be a form or screen.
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
                /// Returns PageSetup state for page tasks.
                /// </summary>
                public static bool GetPageSetupDialogEnabled(StiDesignerControl designer)
                {
                    // The setup dialog is available for any loaded report; its command picks the
                    // matching component designer by page type.
                    if (designer.Report == null)
                        return false;

                    return true;
                }
            }
            #endregion
        }
        #endregion
    }
}
