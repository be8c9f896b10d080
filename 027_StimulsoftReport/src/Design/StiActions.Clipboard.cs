/*
 * Restores the designer's report from an undo or redo snapshot and then rebuilds the designer
 * views around it. A snapshot covers either the whole report (PageIndex -1) or a single page. For
 * a whole-report snapshot, every component is detached and the report object is cleared and
 * deserialized in place. For a page snapshot, a blank page of the recorded type is deserialized
 * and swapped into its slot. Afterwards pages are re-linked to the report, the selected page index
 * is clamped and styles are reapplied; the designer then either rebuilds fully, when the page
 * count changed, or refreshes the dictionary view. Nothing happens while the code tab is selected,
 * and errors go to the exception provider instead of propagating.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Services;
using System;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Maps;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Tools;
using System.Collections.Generic;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Dashboard.Actions;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Design.Dictionary;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed partial class Clipboard
        {
            #region Undo-Redo
            /// <summary>
            /// Rolls the report back to the undo entry identified by key. The undo stack is trimmed
            /// with ClearUndoStackToKey first, so the InvokeUndo that follows works on the trimmed
            /// stack. In-place designers are left open, and the redo stack is emptied afterwards so
            /// the discarded steps cannot be redone.
            /// </summary>
            public static void InvokeUndoToSpecificKey(StiDesignerControl designer, string key, bool reconnectDictionary = true)
            {
                designer.UndoRedo.ClearUndoStackToKey(key);
                InvokeUndo(designer, closeAllInplaceDesigners: false, reconnectDictionary: reconnectDictionary);
                designer.UndoRedo.RedoStack.Clear();
                designer.Refresh();
            }

            /// <summary>
            /// Undoes one step. Passing false for closeAllInplaceDesigners keeps in-place editors
            /// open and also skips the page refresh and the focus change. Passing false for
            /// reconnectDictionary skips reconnecting the dictionary when a whole-report snapshot
            /// is restored.
            /// </summary>
            public static void InvokeUndo(StiDesignerControl designer, bool closeAllInplaceDesigners = true, bool reconnectDictionary = true)
            {
                try
                {
                    if (!States.CanUndo(designer)) return;

                    // Snapshots apply only to the design surface; when the code tab is selected
                    // the call does nothing.
                    if (designer.TabControl.SelectedTabIndex != designer.PageCodeIndex)
                    {
                        var curentPage = designer.Report.GetCurrentPage();
                        // Both locks suppress tab and designer repaints while pages are torn down
                        // and replaced. They are released near the end and again in the catch
                        // block, so a failure does not leave the designer frozen.
                        designer.LockTabControlRefresh = true;
                        designer.LockRefreshDesigner = true;

                        //check for need rebuid report
                        var pagesCount = designer.Report.Pages.Count;

                        // The data store is captured before the undo because a whole-report
                        // restore replaces designer.Report with the deserialized object, and the
                        // saved store is assigned to it afterwards.
                        var dataStore = designer.Report.Dictionary.DataStore;

                        // urs describes the snapshot: PageIndex -1 means the whole report,
                        // otherwise the index of the single page to restore. PageType picks the
                        // page class to create, and CurrentPage is the page to select afterwards.
                        var urs = designer.UndoRedo.Undo(designer.Report, designer);
                        var selectedPageIndex = urs.CurrentPage;
                        object page = null;

                        if (urs.PageIndex == -1)
                        {
                            // Every component is detached from its parent, its page and its child
                            // list before the pages are cleared, so the old objects drop their
                            // links into the tree being rebuilt.
                            var components = designer.Report.GetComponents();

                            foreach (StiComponent comp in components)
                            {
                                comp.PackService();

                                comp.Parent = null;
                                comp.Page = null;
                                if (comp is StiContainer)
                                    ((StiContainer)comp).Components.Clear();
                            }

                            designer.Report.Pages.Clear();
                            // IsSerializing is raised around the deserialization and reset in
                            // finally, so the flag is cleared even if restoring throws.
                            designer.Report.IsSerializing = true;
                            try
                            {
                                designer.Report.Clear();
                                // The existing report object is passed as the deserialization
                                // target, and the result is later assigned to designer.Report as a
                                // StiReport.
                                page = StiUndoRedo.CreateObjectFromUR(designer.Report, urs, designer.Report);
                            }
                            finally
                            {
                                designer.Report.IsSerializing = false;
                            }
                        }
                        else
                        {
                            StiComponentsCollection restoredComponents;
                            // A blank page of the recorded type is created as the target for
                            // deserialization. Forms need a dialogs provider; without one the user
                            // sees a message, and the thrown exception ends up in the catch below.
                            if (urs.PageType == StiPageType.Form)
                            {
                                var provider = StiDialogsProvider.GetProvider(designer.Report);

                                if (provider == null)
                                {
                                    var message = "Designer can't restore form from undo-redo buffer because it can't find service StiDialogsProvider or assembly 'Stimulsoft.Dialogs'!";
                                    StiMessageBox.Show(message);
                                    throw new Exception(message);
                                } 
                                page = provider.CreateForm(designer.Report);
                            }
                            else if (urs.PageType == StiPageType.Screen)
                            {
                                page = StiAppCreator.CreateScreen(designer.Report);
                            }
                            else if (urs.PageType == StiPageType.Dashboard)
                            {
                                page = StiDashboardCreator.CreateDashboard(designer.Report);
                            }
                            else
                            {
                                // Ordinary report pages are created by type name and attached to
                                // the report before being filled.
                                page = StiActivator.CreateObject("Stimulsoft.Report.Components.StiPage") as StiPage;
                                ((StiPage)page).Report = designer.Report;
                            }

                            designer.Report.IsSerializing = true;
                            try
                            {
                                page = StiUndoRedo.CreateObjectFromUR(designer.Report, urs, page);
                            }
                            finally
                            {
                                designer.Report.IsSerializing = false;
                            }

                            // At this point the slot at PageIndex still holds the page being
                            // replaced, so these are that page's components being detached; the
                            // new page is placed in the slot further down.
                            restoredComponents = ((StiContainer)designer.Report.Pages[urs.PageIndex]).GetComponents();

                            foreach (StiComponent comp in restoredComponents)
                            {
                                comp.PackService();

                                comp.Parent = null;
                                comp.Page = null;
                                if (comp is StiContainer)
                                    ((StiContainer)comp).Components.Clear();
                            }
                        }

                        if (urs.PageIndex == -1)
                        {
                            // The deserialized object becomes the designer's report and receives
                            // the data store saved earlier; reconnecting the dictionary is
                            // optional.
                            designer.Report = page as StiReport;
                            designer.Report.Dictionary.DataStore = dataStore;
                            if (reconnectDictionary)
                            {
                                designer.Report.Dictionary.Connect(false, null, true);
                            }
                        }
                        else designer.Report.Pages[urs.PageIndex] = page as StiPage;

                        // Every page is re-linked to the current report, and its direct children
                        // and all nested components get their parent or page set again. This is
                        // needed because a restore produces a new report object or a new page.
                        foreach (StiPage pag in designer.Report.Pages)
                        {
                            pag.Report = designer.Report;
                            pag.Components.SetParent(pag);
                            pag.GetComponents().ToList().ForEach(c => c.Page = pag);
                        }

                        // The saved page index is clamped to the existing pages; with three pages,
                        // a CurrentPage of 5 becomes 2 and -1 becomes 0.
                        if (selectedPageIndex < 0) selectedPageIndex = 0;
                        if (selectedPageIndex >= designer.Report.Pages.Count) selectedPageIndex = designer.Report.Pages.Count - 1;

                        // A JSON loader helper left over from deserialization first links
                        // component references across the report, then is cleaned and dropped.
                        designer.Report.JsonLoaderHelper?.LinkComponents(designer.Report);
                        designer.Report.JsonLoaderHelper?.Clean();
                        designer.Report.JsonLoaderHelper = null;

                        designer.Report.CurrentPage = selectedPageIndex;
                        designer.Report.ApplyStyles();

                        // A changed page count triggers a full rebuild. Otherwise pages are
                        // refreshed only when in-place designers are being closed, and the
                        // dictionary view is refreshed.
                        if (pagesCount != designer.Report.Pages.Count)
                            designer.Builder.BuildReport(false);
                        else
                        {
                            if (closeAllInplaceDesigners)
                                designer.Builder.RefreshPages(false);

                            designer.InvokeRefreshDictionary();
                        }

                        // The tab follows the clamped current page. Focus moves to the page view
                        // only when in-place designers are being closed, so an open editor keeps
                        // focus.
                        designer.TabControl.SelectedTabIndex = designer.Report.CurrentPage;

                        if (closeAllInplaceDesigners)
                            designer.PageView.GetCurrentPageView().Focus();

                        // The locks are released before the property grid update and the selection
                        // event, so their refreshes reach the screen.
                        designer.LockTabControlRefresh = false;
                        designer.LockRefreshDesigner = false;

                        designer.AddSelectedToPropertyGrid();
                        designer.InvokeSelectedObjectsChanged();

                        StiInplaceDesigner.Close(closeAllInplaceDesigners);
                        StiElementActionHelper.Hide();

                        // The toolbox is rebuilt only when the selected page changed kind, for
                        // example from a report page to a dashboard.
                        if (curentPage.GetType() != designer.Report.GetCurrentPage().GetType())
                            designer.InvokeBuidingToolbox();

                        designer.Report.GetCurrentPage().Correct();
                        designer.Refresh();
                    }
                }
                catch (Exception e)
                {
                    // Releases the repaint locks set above so the designer stays usable after a
                    // failed restore.
                    designer.LockTabControlRefresh = false;
                    designer.LockRefreshDesigner = false;
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Redoes one step with the same restore sequence as InvokeUndo, with these
            /// differences: in-place designers are always closed and pages refreshed, no repaint
            /// locks are taken, and only each page's Report link is reset after the restore.
            /// </summary>
            public static void InvokeRedo(StiDesignerControl designer, bool reconnectDictionary = true)
            {
                try
                {
                    if (!States.CanRedo(designer)) return;

                    if (designer.TabControl.SelectedTabIndex != designer.PageCodeIndex)
                    {
                        var currentPage = designer.Report.GetCurrentPage();
                        //check for need rebuid report
                        var pagesCount = designer.Report.Pages.Count;

                        var dataStore = designer.Report.Dictionary.DataStore;

                        // Redo returns the same kind of snapshot description as Undo, and it is
                        // read the same way below.
                        var urs = designer.UndoRedo.Redo(designer.Report, designer);
                        var selectedPageIndex = urs.CurrentPage;
                        object page = null;

                        if (urs.PageIndex == -1)
                        {
                            var components = designer.Report.GetComponents();

                            foreach (StiComponent comp in components)
                            {
                                comp.PackService();

                                comp.Parent = null;
                                comp.Page = null;
                                if (comp is StiContainer)
                                    ((StiContainer)comp).Components.Clear();
                            }

                            designer.Report.Pages.Clear();
                            designer.Report.IsSerializing = true;
                            try
                            {
                                designer.Report.Clear();
                                page = StiUndoRedo.CreateObjectFromUR(designer.Report, urs, designer.Report);
                            }
                            finally
                            {
                                designer.Report.IsSerializing = false;
                            }
                        }
                        else
                        {
                            StiComponentsCollection restoredComponents;
                            if (urs.PageType == StiPageType.Form)
                            {
                                var provider = StiDialogsProvider.GetProvider(designer.Report);

                                if (provider == null)
                                {
                                    var message = "Designer can't restore form from undo-redo buffer because it can't find service StiDialogsProvider or assembly 'Stimulsoft.Dialogs'!";
                                    StiMessageBox.Show(message);
                                    throw new Exception(message);
                                }
                                page = provider.CreateForm(designer.Report);
                            }
                            else if (urs.PageType == StiPageType.Screen)
                            {
                                page = StiAppCreator.CreateScreen(designer.Report);
                            }
                            else if (urs.PageType == StiPageType.Dashboard)
                            {
                                page = StiDashboardCreator.CreateDashboard(designer.Report);
                            }
                            else
                            {
                                page = StiActivator.CreateObject("Stimulsoft.Report.Components.StiPage") as StiPage;
                                ((StiPage)page).Report = designer.Report;
                            }

                            designer.Report.IsSerializing = true;
                            try
                            {
                                page = StiUndoRedo.CreateObjectFromUR(designer.Report, urs, page);
                            }
                            finally
                            {
                                designer.Report.IsSerializing = false;
                            }

                            // As in undo, the components detached here belong to the page still in
                            // the slot, before the new page replaces it.
                            restoredComponents = ((StiContainer)designer.Report.Pages[urs.PageIndex]).GetComponents();

                            foreach (StiComponent comp in restoredComponents)
                            {
                                comp.PackService();

                                comp.Parent = null;
                                comp.Page = null;
                                if (comp is StiContainer)
                                    ((StiContainer)comp).Components.Clear();
                            }
                        }

                        if (urs.PageIndex == -1)
                        {
                            designer.Report = page as StiReport;
                            designer.Report.Dictionary.DataStore = dataStore;
                            if (reconnectDictionary)
                            {
                                designer.Report.Dictionary.Connect(false, null, true);
                            }
                        }
                        else designer.Report.Pages[urs.PageIndex] = page as StiPage;

                        // Unlike undo, only the Report reference of each page is reset here;
                        // component parents and pages are left as deserialized.
                        foreach (StiPage pag in designer.Report.Pages)
                        {
                            pag.Report = designer.Report;
                        }

                        if (selectedPageIndex < 0) selectedPageIndex = 0;
                        if (selectedPageIndex >= designer.Report.Pages.Count) selectedPageIndex = designer.Report.Pages.Count - 1;

                        designer.Report.JsonLoaderHelper?.LinkComponents(designer.Report);
                        designer.Report.JsonLoaderHelper?.Clean();
                        designer.Report.JsonLoaderHelper = null;

                        designer.Report.CurrentPage = selectedPageIndex;
                        designer.Report.ApplyStyles();

                        // Both branches pass true here, while undo passes false to BuildReport and
                        // passes closeAllInplaceDesigners to RefreshPages.
                        if (pagesCount != designer.Report.Pages.Count)
                            designer.Builder.BuildReport(true);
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
                    // Redo takes no repaint locks, so the handler only reports the error.
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion
        }
    }
}
