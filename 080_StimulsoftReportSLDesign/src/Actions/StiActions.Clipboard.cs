using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.SLDesign
{
    public sealed partial class StiActions
    {
        /// <summary>
        /// The edit commands of the Silverlight designer: copy, cut, paste and delete the selected components of
        /// the current page (through StiSLClipboard, as the engine's group text), select all, undo and redo.
        /// </summary>
        public sealed class Clipboard
        {
            private const string ClipboardHeader = "StiReport Clipboard";

            #region Methods
            public static void InvokeCopy(StiSLDesignerControl designer)
            {
                if (!States.CanCopy(designer)) return;
                try
                {
                    var group = StiGroup.GetGroupFromPage(designer.Report.GetCurrentPage());
                    StiSLClipboard.Set(group.ToString(ClipboardHeader));
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeCut(StiSLDesignerControl designer)
            {
                if (!States.CanCut(designer)) return;
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditCut"), true);

                    var page = designer.Report.GetCurrentPage();
                    StiSLClipboard.Set(StiGroup.GetGroupFromPage(page).ToString(ClipboardHeader));
                    DeleteSelected(designer);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokePaste(StiSLDesignerControl designer)
            {
                if (!States.CanPaste(designer)) return;
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditPaste"), true);

                    var page = designer.Report.GetCurrentPage();
                    var text = StiSLClipboard.Get();
                    StiGroup group = null;
                    try
                    {
                        group = StiGroup.CreateFromString(text, ClipboardHeader);
                    }
                    catch (Exception)
                    {
                        // Text that holds no components is pasted as a text component in the page's middle.
                    }

                    if (group != null)
                    {
                        group.InsertIntoPage(page);
                        StiOptions.Engine.GlobalEvents.InvokePasted(designer, new StiPastedEventArgs(group.Components));
                    }
                    else
                    {
                        page.ResetSelection();
                        var newText = new StiText();
                        newText.Text.Value = text;
                        newText.ClientRectangle = page.Unit.ConvertFromHInches(newText.DefaultClientRectangle);
                        newText.Left = (page.Width - newText.Width) / 2;
                        newText.Top = (page.Height - newText.Height) / 2;
                        page.Components.Add(newText);
                        newText.Select();
                        StiOptions.Engine.GlobalEvents.InvokePasted(designer, new StiPastedEventArgs(newText));
                    }

                    designer.InvokeSelectedObjectsChanged();
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeDelete(StiSLDesignerControl designer)
            {
                if (!States.CanDelete(designer)) return;
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditDelete"), true);
                    DeleteSelected(designer);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeSelectAll(StiSLDesignerControl designer)
            {
                if (!States.CanSelectAll(designer)) return;
                designer.Report.GetCurrentPage().SelectAll();
                designer.InvokeSelectedObjectsChanged();
                designer.Refresh();
            }

            public static void InvokeUndo(StiSLDesignerControl designer)
            {
                if (!States.CanUndo(designer)) return;
                try
                {
                    Restore(designer, designer.UndoRedo.Undo(designer.Report));
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeRedo(StiSLDesignerControl designer)
            {
                if (!States.CanRedo(designer)) return;
                try
                {
                    Restore(designer, designer.UndoRedo.Redo(designer.Report));
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Removes the selected components that may be deleted from the current page.
            /// </summary>
            private static void DeleteSelected(StiSLDesignerControl designer)
            {
                foreach (var comp in designer.SelectedComponentsOnPage.ToList())
                {
                    if (comp is StiPage || !comp.AllowDelete) continue;
                    comp.Parent?.Components.Remove(comp);
                }
                designer.InvokeSelectedObjectsChanged();
                designer.Refresh();
            }

            /// <summary>
            /// Puts the state an undo or redo item holds back into the designer: the whole report (page index -1)
            /// or the page it was taken of.
            /// </summary>
            private static void Restore(StiSLDesignerControl designer, StiSLUndoRedo item)
            {
                var report = designer.Report;
                if (item.PageIndex == -1)
                {
                    var store = report.Dictionary.DataStore;
                    var newReport = new StiReport();
                    newReport.IsSerializing = true;
                    try
                    {
                        StiSLUndoRedo.CreateObjectFromUR(item, newReport);
                    }
                    finally
                    {
                        newReport.IsSerializing = false;
                    }
                    foreach (StiPage page in newReport.Pages)
                        page.Report = newReport;
                    newReport.Dictionary.DataStore = store;
                    newReport.CurrentPage = Math.Min(Math.Max(item.CurrentPage, 0), Math.Max(newReport.Pages.Count - 1, 0));

                    // Setting the report empties the undo stacks: they are kept across the restore.
                    var undoStack = designer.UndoRedo.UndoStack;
                    var redoStack = designer.UndoRedo.RedoStack;
                    designer.UndoRedo.UndoStack = new StiStack();
                    designer.UndoRedo.RedoStack = new StiStack();
                    designer.Report = newReport;
                    designer.UndoRedo.UndoStack = undoStack;
                    designer.UndoRedo.RedoStack = redoStack;
                }
                else
                {
                    var page = new StiPage(report);
                    report.IsSerializing = true;
                    try
                    {
                        StiSLUndoRedo.CreateObjectFromUR(item, page);
                    }
                    finally
                    {
                        report.IsSerializing = false;
                    }
                    page.Report = report;
                    report.Pages[item.PageIndex] = page;
                    report.CurrentPage = Math.Min(Math.Max(item.CurrentPage, 0), report.Pages.Count - 1);
                }

                designer.InvokeSelectedObjectsChanged();
                designer.Refresh();
            }
            #endregion

            #region States
            public sealed class States
            {
                public static bool CanCut(StiSLDesignerControl designer)
                {
                    if (!CanTake(designer)) return false;
                    var e = new StiAllowClipboardOperationEventArgs(designer.SelectedComponentsOnPage);
                    StiOptions.Engine.GlobalEvents.InvokeAllowCutOperation(designer, e);
                    return e.Allow;
                }

                public static bool CanCopy(StiSLDesignerControl designer)
                {
                    if (!CanTake(designer)) return false;
                    var e = new StiAllowClipboardOperationEventArgs(designer.SelectedComponentsOnPage);
                    StiOptions.Engine.GlobalEvents.InvokeAllowCopyOperation(designer, e);
                    return e.Allow;
                }

                public static bool CanDelete(StiSLDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    var selected = designer.SelectedComponentsOnPage.ToList();
                    return selected.Count > 0 && selected.Any(comp => comp.AllowDelete);
                }

                public static bool CanPaste(StiSLDesignerControl designer)
                {
                    if (designer.Report == null || designer.Report.GetCurrentPage() == null) return false;
                    if (StiSLClipboard.Get() == null) return false;
                    var e = new StiAllowClipboardOperationEventArgs(designer.SelectedComponentsOnPage);
                    StiOptions.Engine.GlobalEvents.InvokeAllowPasteOperation(designer, e);
                    return e.Allow;
                }

                public static bool CanSelectAll(StiSLDesignerControl designer)
                {
                    return designer.Report != null && designer.ComponentsOnPage.Count > 0;
                }

                public static bool CanUndo(StiSLDesignerControl designer)
                {
                    return designer.Report != null && designer.UndoRedo != null && designer.UndoRedo.CanUndo;
                }

                public static bool CanRedo(StiSLDesignerControl designer)
                {
                    return designer.Report != null && designer.UndoRedo != null && designer.UndoRedo.CanRedo;
                }

                /// <summary>
                /// The edit commands work on a design page, not on the code tab.
                /// </summary>
                public static bool GetClipboardEnabled(StiSLDesignerControl designer)
                {
                    return designer.Report != null && designer.tabControlDesigner.SelectedIndex < designer.PageCodeIndex;
                }

                public static bool GetUndoRedoEnabled(StiSLDesignerControl designer)
                {
                    return designer.Report != null && designer.tabControlDesigner.SelectedIndex < designer.PageCodeIndex;
                }

                /// <summary>
                /// A selection that is only table cells is not copied or cut (the cells belong to their table).
                /// </summary>
                private static bool CanTake(StiSLDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    var selected = designer.SelectedComponentsOnPage.ToList();
                    return selected.Count > 0 && !selected.All(comp => comp is IStiTableCell);
                }
            }
            #endregion
        }
    }
}
