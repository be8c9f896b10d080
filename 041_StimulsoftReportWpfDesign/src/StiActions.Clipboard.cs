/*
 * Implements the paste, delete and select-all commands of the WPF report designer, and the checks
 * that enable or disable the clipboard, undo and redo commands. Each Invoke method first asks the
 * matching States check and returns silently if it fails. It then acts only while the selected
 * designer tab is not the code page, and shows any exception through the exception provider
 * instead of letting it propagate. Paste tries to rebuild a component group from the clipboard
 * string, and falls back to wrapping the raw text in a new, centered text component. The cut, copy
 * and paste checks end by raising a global event whose handlers can refuse the operation through
 * its Allow flag.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed partial class StiActions
    {
        #region Clipboard

        public sealed partial class Clipboard
        {
            #region Methods

            #region Paste

            /// <summary>
            /// When redraw is false, the paste neither invalidates the page view nor refreshes the
            /// designer, so repainting is left to the caller.
            /// </summary>
            public static void InvokePaste(StiWpfDesignerControl designer, bool redraw)
            {
                if (!States.CanPaste(designer)) return;

                try
                {
                    // On the code tab the whole paste is skipped, so nothing is inserted there.
                    if (designer.tabControlDesigner.SelectedIndex != designer.PageCodeIndex)
                    {
                        #region Object Paste

                        if (StiWpfClipboard.Get() != null)
                        {
                            designer.SelectTool.Activate();

                            #region Save Undo

                            // The undo snapshot is recorded only when the main menu service exists
                            // and its pasteUndoRedoSave flag is set. It is taken before anything
                            // is inserted, so undoing restores the page as it was before the
                            // paste.
                            var save = false;
                            var service = StiWpfMainMenuService.GetService(designer);
                            if (service != null) save = service.pasteUndoRedoSave;

                            if (save)
                                designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditPaste") + " " + StiLocalization.Get("Report", "Components"), true);

                            #endregion

                            var text = StiWpfClipboard.Get();
                            try
                            {
                                // Any exception in this block, from parsing the text or from
                                // inserting the group, sends control to the catch below, which
                                // pastes the same text as a plain text component.
                                var group = Stimulsoft.Report.Design.StiGroup.CreateFromString(text, "StiReport Clipboard");
                                StiWpfInsertionComponents.InsertGroups(designer, group);
                                StiOptions.Engine.GlobalEvents.InvokePasted(designer, new StiPastedEventArgs(group.Components));
                                
                                if (redraw)
                                {
                                    designer.PageView.GetCurrentPageView().view.InvalidateVisual();
                                }
                            }
                            catch
                            {
                                // The fallback clears the page selection first, so that after
                                // newText.Select() the new component is the only one selected when
                                // Insert runs.
                                var page = designer.Report.GetCurrentPage();
                                page.ResetSelection();

                                var newText = new StiText();
                                newText.Text.Value = text;
                                // The default rectangle goes through the page unit's
                                // ConvertFromHInches, so the new component's size is expressed in
                                // the page's own unit.
                                newText.ClientRectangle = designer.Report.GetCurrentPage().Unit.ConvertFromHInches(newText.DefaultClientRectangle);

                                // Centers the component on the page; for example, a page width of
                                // 8 and a component width of 2 give Left = (8 - 2) / 2 = 3, and
                                // Top is worked out the same way from the heights.
                                newText.Left = (page.Width - newText.Width) / 2;
                                newText.Top = (page.Height - newText.Height) / 2;
                                page.Components.Add(newText);
                                newText.Select();

                                StiWpfInsertionComponents.Insert(designer, true);
                                StiOptions.Engine.GlobalEvents.InvokePasted(designer, new StiPastedEventArgs(newText));
                            }
                        }

                        // This refresh runs even when the clipboard turned out to be empty, as
                        // long as redraw is true and the code tab is not active.
                        if (redraw)
                        {
                            designer.Refresh();
                        }
                        #endregion
                    }
                }
                catch (Exception exc)
                {
                    StiWpfExceptionProvider.Show(exc);
                }
            }

            #endregion

            #region Delete

            /// <summary>
            /// Unlike paste, delete always records an undo step before removing anything, so the
            /// removal can be undone.
            /// </summary>
            public static void InvokeDelete(StiWpfDesignerControl designer)
            {
                if (!States.CanDelete(designer)) return;

                try
                {
                    if (designer.tabControlDesigner.SelectedIndex != designer.PageCodeIndex)
                    {
                        designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("Report", "Components"), true);

                        designer.Report.GetCurrentPage().RemoveAllSelected();
                        // After removal, cross-line primitives that the helper judges incorrect,
                        // for example because a component they depend on was deleted, are removed
                        // from the page's components as well.
                        StiCrossLinePrimitiveHelper.RemoveIncorrectLinesFromContainer(designer.Report.GetCurrentPage().Components);

                        // Refreshes the property grid from the selection that remains after
                        // deletion.
                        designer.AddSelectedToPropertyGrid();
                        designer.Refresh();
                    }
                }
                catch (Exception exc)
                {
                    StiWpfExceptionProvider.Show(exc);
                }
            }

            #endregion

            #region SelectAll

            /// <summary>
            /// Selects every component on the current page, but only when the code tab is not
            /// active.
            /// </summary>
            public static void InvokeSelectAll(StiWpfDesignerControl designer)
            {
                if (!States.CanSelectAll(designer)) return;

                try
                {
                    if (designer.tabControlDesigner.SelectedIndex != designer.PageCodeIndex)
                    {
                        designer.Report.GetCurrentPage().SelectAll();
                        designer.Refresh();
                    }
                }
                catch (Exception exc)
                {
                    StiWpfExceptionProvider.Show(exc);
                }
            }

            #endregion

            #endregion

            #region States

            /// <summary>
            /// Stateless checks that take the designer and return whether a command is available,
            /// or which text its menu item shows. Every check returns false while no report is
            /// loaded, except the undo and redo text getters.
            /// </summary>
            public sealed class States
            {
                #region CanCut / CanCopy

                public static bool CanCut(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.SelectedComponentsOnPage.Count <= 0)
                        return false;

                    // The count check above guarantees the selection is not empty, so All is
                    // meaningful here. The operation is refused only when every selected component
                    // is a table cell; a selection with at least one other component passes.
                    var isTableCellQuery = designer.SelectedComponentsOnPage.ToList().All(comp => comp is Stimulsoft.Report.Components.Table.IStiTableCell);
                    if (isTableCellQuery)
                        return false;

                    // Global event handlers receive the selection and decide the result through
                    // e.Allow.
                    var e = new StiAllowClipboardOperationEventArgs(designer.SelectedComponentsOnPage);
                    StiOptions.Engine.GlobalEvents.InvokeAllowCutOperation(designer, e);
                    return e.Allow;
                }

                public static bool CanCopy(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.SelectedComponentsOnPage.Count <= 0)
                        return false;

                    var isTableCellQuery = designer.SelectedComponentsOnPage.ToList().All(comp => comp is Stimulsoft.Report.Components.Table.IStiTableCell);
                    if (isTableCellQuery)
                        return false;

                    var e = new StiAllowClipboardOperationEventArgs(designer.SelectedComponentsOnPage);
                    StiOptions.Engine.GlobalEvents.InvokeAllowCopyOperation(designer, e);
                    return e.Allow;
                }

                #endregion

                public static bool CanDelete(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    // All is true for an empty selection, so an empty selection is refused here as
                    // well. Otherwise the check refuses only when every selected component forbids
                    // deletion; a single deletable component is enough to enable delete.
                    var isUnlockedQuery = designer.SelectedComponentsOnPage.ToList().All(comp => !comp.AllowDelete);
                    if (isUnlockedQuery)
                        return false;
                    
                    return designer.SelectedComponentsOnPage.Count > 0;
                }

                public static bool CanPaste(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    // Paste needs clipboard content but no selection; the selection is still
                    // passed to the event so handlers can take it into account.
                    if (StiWpfClipboard.Get() == null) return false;

                    var e = new StiAllowClipboardOperationEventArgs(designer.SelectedComponentsOnPage);
                    StiOptions.Engine.GlobalEvents.InvokeAllowPasteOperation(designer, e);
                    return e.Allow;
                }

                #region CanUndo / CanRedo

                public static bool CanUndo(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.UndoRedo == null) return false;
                    // Undo and redo also require an undo/redo manager; without one, both stay
                    // disabled.
                    return designer.UndoRedo.CanUndo;
                }

                public static bool CanRedo(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    if (designer.UndoRedo == null) return false;
                    return designer.UndoRedo.CanRedo;
                }

                #endregion

                public static bool CanSelectAll(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return (designer.ComponentsOnPage.Count > 0);
                }

                public static bool IsEditorActivated(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    return designer.InplaceTextEditorActivated;
                }

                public static bool GetClipboardEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    // Clipboard commands are enabled only for tabs before the code tab's index,
                    // and only while a current page view exists.
                    return designer.tabControlDesigner.SelectedIndex < designer.PageCodeIndex && designer.PageView.GetCurrentPageView() != null;
                }

                public static bool GetUndoRedoEnabled(StiWpfDesignerControl designer)
                {
                    if (designer.Report == null) return false;
                    // Undo and redo follow the same tab rule, but do not need a page view.
                    return designer.tabControlDesigner.SelectedIndex < designer.PageCodeIndex;
                }

                public static string GetUndoText(StiWpfDesignerControl designer)
                {
                    // The menu text is the localized verb followed by the manager's description of
                    // the step, and falls back to the localized "can't undo" caption when there is
                    // nothing to undo.
                    if ((designer.UndoRedo != null) && designer.UndoRedo.CanUndo)
                        return StiLocalization.Get("MainMenu", "menuEditUndo") + " " + designer.UndoRedo.UndoText;

                    return StiLocalization.Get("MainMenu", "menuEditCantUndo");
                }

                public static string GetRedoText(StiWpfDesignerControl designer)
                {
                    // Built the same way as the undo text, from the localized redo verb and the
                    // manager's RedoText.
                    if ((designer.UndoRedo != null) && designer.UndoRedo.CanRedo)
                        return StiLocalization.Get("MainMenu", "menuEditRedo") + " " + designer.UndoRedo.RedoText;

                    return StiLocalization.Get("MainMenu", "menuEditCantUndo");
                }
            }

            #endregion
        }
        #endregion
    }
}
