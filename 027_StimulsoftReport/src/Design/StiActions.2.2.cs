/*
 * Undo and redo for the report designer. Each method takes a snapshot from the designer's
 * undo-redo stack, rebuilds either the whole report or one page from it, and swaps the result into
 * the designer. The snapshot's PageIndex chooses the path: -1 means the whole report was stored;
 * any other value means only the page at that index is recreated, as a blank object of the stored
 * page type that is then filled. After the swap, pages are rebound to the report, the current page
 * index is clamped, styles are reapplied, and the pages, dictionary, selection and toolbox are
 * refreshed. InvokeUndoToSpecificKey builds on InvokeUndo to roll back toward a named entry and
 * then drop the redo history. While the code tab is selected, neither undo nor redo does anything.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Dashboard;
using Stimulsoft.Report.Design.Dashboard.Actions;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Printer = Stimulsoft.Report.Export.Tools.Printer;
using Stimulsoft.Base.RecentFiles;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed partial class Clipboard
        {
            #region InvokeUndoToSpecificKey
            /// <summary>
            /// Calls ClearUndoStackToKey first and then runs a single InvokeUndo, so the state that
            /// gets restored depends on how that call leaves the stack. In-place designers stay
            /// open because closeAllInplaceDesigners is passed as false.
            /// </summary>
            public static void InvokeUndoToSpecificKey(StiDesignerControl designer, string key, bool reconnectDictionary = true)
            {
                //undo all changes up to "save" event before close
                designer.UndoRedo.ClearUndoStackToKey(key);
                InvokeUndo(designer, false, reconnectDictionary);
                // Clearing the redo stack after the undo means the states rolled back here cannot
                // be brought back with InvokeRedo.
                designer.UndoRedo.RedoStack.Clear();

                designer.Refresh();
            }
            #endregion

            #region InvokeUndo
            /// <summary>
            /// Restores the previous state. Passing false for closeAllInplaceDesigners keeps
            /// in-place editors open and skips focusing the page view; when the page count is
            /// unchanged, it also skips RefreshPages. Passing false for reconnectDictionary skips
            /// reconnecting data after a whole-report restore. Any exception is shown through
            /// StiExceptionProvider and does not propagate.
            /// </summary>
            public static void InvokeUndo(StiDesignerControl designer, bool closeAllInplaceDesigners = true, bool reconnectDictionary = true)
            {
                try
                {
                    // Returns silently when there is nothing to undo.
                    if (!States.CanUndo(designer)) return;

                    if (designer.TabControl.SelectedTabIndex != designer.PageCodeIndex)
                    {
                        // The current page is captured before the swap so that its type can be
                        // compared with the restored current page at the end; if the two types
                        // differ, the toolbox is rebuilt.
                        var currentPage = designer.Report.GetCurrentPage();
                        // Tab and designer refresh stay locked while pages are swapped, so that no
                        // repaint sees a half-restored report. If an exception occurs, both locks
                        // are released where it is caught.
                        designer.LockTabControlRefresh = true;
                        designer.LockRefreshDesigner = true;
                        // The page count and the data store are read before the undo. A change in
                        // page count later selects a full BuildReport instead of RefreshPages, and
                        // after a whole-report restore the data store is reattached to the new
                        // report object.
                        int countPages = designer.Report.Pages.Count;
                        var data = designer.Report.Dictionary.DataStore;

                        // The returned snapshot carries CurrentPage (the page to show afterwards),
                        // PageIndex (which page it holds, or -1 for the whole report) and PageType
                        // (what kind of page object to create).
                        var stiUR = designer.UndoRedo.Undo(designer.Report, designer);

                        int pageIndexForStiUR = stiUR.CurrentPage;

                        object report = null;
                        // For a whole-report restore, each existing component is packed, unlinked
                        // from its parent and page, and stripped of its children, and then all
                        // pages are removed. This happens before Clear and reloading, so the old
                        // component tree no longer points into the report being rebuilt.
                        if (stiUR.PageIndex == -1)
                        {
                            var comps = designer.Report.GetComponents();
                            foreach (StiComponent comp in comps)
                            {
                                comp.PackService();
                                comp.Parent = null;
                                comp.Page = null;

                                if (comp is StiContainer) ((StiContainer)comp).Components.Clear();
                            }
                            designer.Report.Pages.Clear();

                            // IsSerializing stays set only while the snapshot is loaded and is
                            // reset in finally, even if loading throws. The report is passed as
                            // the target object, so the snapshot is loaded into the existing
                            // report instance.
                            designer.Report.IsSerializing = true;
                            try
                            {
                                designer.Report.Clear();
                                report = StiUndoRedo.CreateObjectFromUR(designer.Report, stiUR, designer.Report);
                            }
                            finally
                            {
                                designer.Report.IsSerializing = false;
                            }
                        }
                        else
                        {
                            // For a single page, a blank object of the stored type is created
                            // first, and CreateObjectFromUR then fills it. Form pages need the
                            // dialogs provider; without it, a message is shown and the thrown
                            // exception reaches the catch below, which releases the refresh locks.
                            if (stiUR.PageType == StiPageType.Form)
                            {
                                var provider = StiDialogsProvider.GetProvider(designer.Report);
                                if (provider == null)
                                {
                                    var errorString = "Designer can't restore form from undo-redo buffer because it can't find service StiDialogsProvider or assembly 'Stimulsoft.Dialogs'!";
                                    StiMessageBox.Show(errorString);

                                    throw new Exception(errorString);
                                }

                                report = provider.CreateForm(designer.Report);
                            }
                            else if (stiUR.PageType == StiPageType.Screen)
                                report = Stimulsoft.Report.App.StiAppCreator.CreateScreen(designer.Report);

                            else if (stiUR.PageType == StiPageType.Dashboard)
                                report = StiDashboardCreator.CreateDashboard(designer.Report);

                            else
                            {
                                // Ordinary pages are created by type name and bound to the report
                                // before they are filled.
                                report = StiActivator.CreateObject("Stimulsoft.Report.Components.StiPage") as StiPage;
                                ((StiPage)report).Report = designer.Report;
                            }

                            designer.Report.IsSerializing = true;
                            try
                            {
                                report = StiUndoRedo.CreateObjectFromUR(designer.Report, stiUR, report);
                            }
                            finally
                            {
                                designer.Report.IsSerializing = false;
                            }

                            // The old page at PageIndex is taken apart only after its replacement
                            // has loaded; if loading had failed, the old page would have been left
                            // intact.
                            var comps1 = designer.Report.Pages[stiUR.PageIndex].GetComponents();
                            foreach (StiComponent comp in comps1)
                            {
                                comp.PackService();
                                comp.Parent = null;
                                comp.Page = null;

                                if (comp is StiContainer) ((StiContainer)comp).Components.Clear();
                            }
                        }

                        // The returned object replaces the designer's report, and the data store
                        // saved earlier is put back on the new dictionary.
                        if (stiUR.PageIndex == -1) //monospaced report
                        {
                            designer.Report = report as StiReport;
                            designer.Report.Dictionary.DataStore = data;
                            if (reconnectDictionary) designer.Report.Dictionary.Connect(false);
                        }
                        else
                            designer.Report.Pages[stiUR.PageIndex] = report as StiPage;

                        // Every page, including any page that was not restored, is rebound to the
                        // current report; its top-level components are reparented, and each nested
                        // component gets its Page set.
                        foreach (StiPage page in designer.Report.Pages)
                        {
                            page.Report = designer.Report;
                            page.Components.SetParent(page);
                            page.GetComponents().ToList().ForEach(c => c.Page = page);
                        }

                        // Clamp the page to show into the valid range: with 3 pages, a stored
                        // CurrentPage of 5 becomes 2 and -1 becomes 0.
                        if (pageIndexForStiUR < 0) pageIndexForStiUR = 0;
                        if (pageIndexForStiUR >= designer.Report.Pages.Count) pageIndexForStiUR = designer.Report.Pages.Count - 1;

                        // When a JsonLoaderHelper is present, it links components across the
                        // loaded report, is cleaned and is then detached, so later loads start
                        // without it.
                        designer.Report.JsonLoaderHelper?.LinkComponents(designer.Report);
                        designer.Report.JsonLoaderHelper?.Clean();
                        designer.Report.JsonLoaderHelper = null;

                        designer.Report.CurrentPage = pageIndexForStiUR;
                        designer.Report.ApplyStyles();

                        // A change in page count requires a full rebuild of the page tabs.
                        // Otherwise, the existing views are refreshed only when in-place designers
                        // are to be closed, and the dictionary panel is refreshed in either case.
                        if (countPages != designer.Report.Pages.Count)
                        {
                            designer.Builder.BuildReport(false);
                        }
                        else
                        {
                            if (closeAllInplaceDesigners)
                                designer.Builder.RefreshPages(false);

                            designer.InvokeRefreshDictionary();
                        }

                        // The selected tab follows the restored current page. The page view takes
                        // focus only when in-place designers are being closed.
                        designer.TabControl.SelectedTabIndex = designer.Report.CurrentPage;

                        if (closeAllInplaceDesigners)
                            designer.PageView.GetCurrentPageView().Focus();

                        // Repainting is unlocked only after the report is fully restored and the
                        // tabs are rebuilt.
                        designer.LockTabControlRefresh = false;
                        designer.LockRefreshDesigner = false;

                        designer.AddSelectedToPropertyGrid();
                        designer.InvokeSelectedObjectsChanged();

                        // Open in-place editors are closed according to the flag, and dashboard
                        // element action buttons are hidden, because both may refer to replaced
                        // components.
                        StiInplaceDesigner.Close(closeAllInplaceDesigners);
                        StiElementActionHelper.Hide();

                        if (currentPage.GetType() != designer.Report.GetCurrentPage().GetType())
                            designer.InvokeBuidingToolbox();

                        // The restored current page is corrected and the designer is repainted as
                        // the last step.
                        designer.Report.GetCurrentPage().Correct();
                        designer.Refresh();
                    }
                }
                catch (Exception e)
                {
                    // Both locks are released here, because an exception skips the normal unlock
                    // and would otherwise leave the designer unable to repaint.
                    designer.LockTabControlRefresh = false;
                    designer.LockRefreshDesigner = false;
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion

            #region InvokeRedo
            /// <summary>
            /// Reapplies the state removed by the last undo, along the same path as InvokeUndo. The
            /// differences: no refresh locks are taken, restored pages only get their Report
            /// rebound, rebuilds and refreshes always pass true, the page view is always focused,
            /// and all in-place designers are always closed.
            /// </summary>
            public static void InvokeRedo(StiDesignerControl designer, bool reconnectDictionary = true)
            {
                try
                {
                    if (!States.CanRedo(designer)) return;

                    if (designer.TabControl.SelectedTabIndex != designer.PageCodeIndex)
                    {
                        var currentPage = designer.Report.GetCurrentPage();
                        int countPages = designer.Report.Pages.Count;
                        var data = designer.Report.Dictionary.DataStore;

                        // Redo returns a snapshot with the same CurrentPage, PageIndex and
                        // PageType meaning as for undo.
                        var stiUR = designer.UndoRedo.Redo(designer.Report, designer);

                        int pageIndexForStiUR = stiUR.CurrentPage;

                        object report = null;
                        // Whole-report redo: the old components are detached and the pages removed
                        // before the report is cleared and reloaded into the same instance.
                        if (stiUR.PageIndex == -1)
                        {
                            var comps = designer.Report.GetComponents();
                            foreach (StiComponent comp in comps)
                            {
                                comp.PackService();
                                comp.Parent = null;
                                comp.Page = null;

                                if (comp is StiContainer) ((StiContainer)comp).Components.Clear();
                            }
                            designer.Report.Pages.Clear();

                            designer.Report.IsSerializing = true;
                            try
                            {
                                designer.Report.Clear();
                                report = StiUndoRedo.CreateObjectFromUR(designer.Report, stiUR, designer.Report);
                            }
                            finally
                            {
                                designer.Report.IsSerializing = false;
                            }
                        }
                        else
                        {
                            // The blank page object is chosen by the stored page type; a missing
                            // dialogs provider for a form page ends in an exception that is shown
                            // in the catch below.
                            if (stiUR.PageType == StiPageType.Form)
                            {
                                var provider = StiDialogsProvider.GetProvider(designer.Report);
                                if (provider == null)
                                {
                                    var errorString = "Designer can't restore form from undo-redo buffer because it can't find service StiDialogsProvider or assembly 'Stimulsoft.Dialogs'!";
                                    StiMessageBox.Show(errorString);

                                    throw new Exception(errorString);
                                }

                                report = provider.CreateForm(designer.Report);
                            }
                            else if (stiUR.PageType == StiPageType.Screen)
                                report = Stimulsoft.Report.App.StiAppCreator.CreateScreen(designer.Report);

                            else if (stiUR.PageType == StiPageType.Dashboard)
                                report = StiDashboardCreator.CreateDashboard(designer.Report);

                            else
                            {
                                report = StiActivator.CreateObject("Stimulsoft.Report.Components.StiPage") as StiPage;
                                ((StiPage)report).Report = designer.Report;
                            }

                            designer.Report.IsSerializing = true;
                            try
                            {
                                report = StiUndoRedo.CreateObjectFromUR(designer.Report, stiUR, report);
                            }
                            finally
                            {
                                designer.Report.IsSerializing = false;
                            }

                            // The page being replaced is dismantled only after its successor has
                            // loaded.
                            var comps1 = designer.Report.Pages[stiUR.PageIndex].GetComponents();
                            foreach (StiComponent comp in comps1)
                            {
                                comp.PackService();
                                comp.Parent = null;
                                comp.Page = null;

                                if (comp is StiContainer) ((StiContainer)comp).Components.Clear();
                            }
                        }

                        // After a whole-report redo, the data store captured before the redo is
                        // reattached and, if requested, reconnected.
                        if (stiUR.PageIndex == -1) //monospaced report
                        {
                            designer.Report = report as StiReport;
                            designer.Report.Dictionary.DataStore = data;
                            if (reconnectDictionary) designer.Report.Dictionary.Connect(false);
                        }
                        else
                            designer.Report.Pages[stiUR.PageIndex] = report as StiPage;

                        // Here pages get only their Report reset; component parent and page links
                        // are not rebuilt as they are in InvokeUndo.
                        foreach (StiPage page in designer.Report.Pages)
                        {
                            page.Report = designer.Report;
                        }

                        // Clamp the page to show into range, for example 4 becomes 1 when two
                        // pages remain.
                        if (pageIndexForStiUR < 0) pageIndexForStiUR = 0;
                        if (pageIndexForStiUR >= designer.Report.Pages.Count) pageIndexForStiUR = designer.Report.Pages.Count - 1;

                        designer.Report.JsonLoaderHelper?.LinkComponents(designer.Report);
                        designer.Report.JsonLoaderHelper?.Clean();
                        designer.Report.JsonLoaderHelper = null;

                        designer.Report.CurrentPage = pageIndexForStiUR;
                        designer.Report.ApplyStyles();

                        // A changed page count triggers a full rebuild; otherwise pages and the
                        // dictionary panel are refreshed.
                        if (countPages != designer.Report.Pages.Count)
                        {
                            designer.Builder.BuildReport(true);
                        }
                        else
                        {
                            designer.Builder.RefreshPages(true);
                            designer.InvokeRefreshDictionary();
                        }

                        designer.TabControl.SelectedTabIndex = designer.Report.CurrentPage;
                        designer.PageView.GetCurrentPageView().Focus();

                        designer.AddSelectedToPropertyGrid();
                        designer.InvokeSelectedObjectsChanged();

                        StiInplaceDesigner.Close(true);
                        StiElementActionHelper.Hide();

                        if (currentPage.GetType() != designer.Report.GetCurrentPage().GetType())
                            designer.InvokeBuidingToolbox();

                        designer.Report.GetCurrentPage().Correct();
                        designer.Refresh();
                    }
                }
                catch (Exception e)
                {
                    // Errors are shown to the user and go no further; this path takes no refresh
                    // locks, so it has none to release.
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion
        }
    }
}
