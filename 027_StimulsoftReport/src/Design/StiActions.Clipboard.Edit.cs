using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        /// <summary>
        /// The commands of the clipboard on the components of the current page: cut, copy, paste, delete and
        /// select all. The code tab takes them into its editor instead.
        /// </summary>
        public sealed partial class Clipboard
        {
            private const string ClipboardHeader = "StiReport Clipboard";

            /// <summary>
            /// Whether the commands of the clipboard and of undo have something to work on.
            /// </summary>
            public sealed class States
            {
                public static bool CanUndo(StiDesignerControl designer) => designer.Report != null && designer.UndoRedo != null && designer.UndoRedo.CanUndo;

                public static bool CanRedo(StiDesignerControl designer) => designer.Report != null && designer.UndoRedo != null && designer.UndoRedo.CanRedo;

                public static bool CanCut(StiDesignerControl designer) => CanDelete(designer);

                public static bool CanCopy(StiDesignerControl designer) => designer.Report?.GetCurrentPage()?.GetSelectedComponents().Count > 0;

                public static bool CanDelete(StiDesignerControl designer) =>
                    designer.Report?.GetCurrentPage()?.GetSelectedComponents().ToList().Any(c => !c.Locked) == true;

                public static bool CanPaste(StiDesignerControl designer) => designer.Report != null && StiClipboard.Get() != null;
            }

            public static void InvokeCut(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report == null || StiInplaceDesigner.IsEditorActivated) return;
                    if (designer.TabControl.SelectedTabIndex == designer.PageCodeIndex)
                    {
                        designer.Builder.GetCodeEditor()?.Cut();
                        return;
                    }

                    var page = designer.Report.GetCurrentPage();
                    if (page.GetSelectedComponents().Count == 0) return;

                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditCut") + " " + StiLocalization.Get("Report", "Components"));
                    StiClipboard.Set(StiGroup.GetGroupFromPage(page).ToString(ClipboardHeader));
                    page.RemoveAllSelected();
                    designer.Report.IsModified = true;

                    designer.AddSelectedToPropertyGrid();
                    designer.InvokeComponentsChanged();
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeCopy(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report == null || StiInplaceDesigner.IsEditorActivated) return;
                    if (designer.TabControl.SelectedTabIndex == designer.PageCodeIndex)
                    {
                        designer.Builder.GetCodeEditor()?.Copy();
                        return;
                    }

                    var page = designer.Report.GetCurrentPage();
                    if (page.GetSelectedComponents().Count == 0) return;

                    StiClipboard.Set(StiGroup.GetGroupFromPage(page).ToString(ClipboardHeader));
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Puts the components of the clipboard on the current page; plain text becomes a new text component in
            /// the middle of the page.
            /// </summary>
            public static void InvokePaste(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report == null || StiInplaceDesigner.IsEditorActivated) return;
                    if (designer.TabControl.SelectedTabIndex == designer.PageCodeIndex)
                    {
                        designer.Builder.GetCodeEditor()?.Paste();
                        return;
                    }

                    var text = StiClipboard.Get();
                    if (text == null) return;

                    designer.SelectTool?.Activate();
                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditPaste") + " " + StiLocalization.Get("Report", "Components"));

                    var page = designer.Report.GetCurrentPage();
                    StiGroup group;
                    try
                    {
                        group = StiGroup.CreateFromString(text, ClipboardHeader);
                    }
                    catch (FormatException)
                    {
                        group = null;
                    }

                    if (group != null)
                    {
                        // Components the page type cannot hold (a report's text on a dashboard) are left out.
                        var supported = StiComponentsByPageTypeFiltrator.Filter(page, group.Components.ToList());
                        group.Components.Clear();
                        foreach (StiComponent comp in supported)
                        {
                            group.Components.Add(comp);
                        }

                        group.InsertIntoPage(page);
                    }
                    else
                    {
                        page.ResetSelection();
                        var textComp = new StiText();
                        textComp.Text = new StiExpression(text);
                        textComp.ClientRectangle = page.Unit.ConvertFromHInches(textComp.DefaultClientRectangle);
                        textComp.Left = (page.Width - textComp.Width) / 2;
                        textComp.Top = (page.Height - textComp.Height) / 2;
                        page.Components.Add(textComp);
                        textComp.Name = StiNameCreation.CreateName(designer.Report, StiNameCreation.GenerateName(textComp));
                        textComp.Select();
                    }

                    designer.Report.IsModified = true;
                    designer.AddSelectedToPropertyGrid();
                    designer.InvokeComponentsChanged();
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeDelete(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report == null || StiInplaceDesigner.IsEditorActivated) return;
                    if (designer.TabControl.SelectedTabIndex == designer.PageCodeIndex)
                    {
                        designer.Builder.GetCodeEditor()?.Delete();
                        return;
                    }

                    var page = designer.Report.GetCurrentPage();
                    if (page.GetSelectedComponents().Count == 0) return;

                    designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("Report", "Components"));
                    page.RemoveAllSelected();
                    designer.Report.IsModified = true;

                    designer.AddSelectedToPropertyGrid();
                    designer.InvokeComponentsChanged();
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeSelectAll(StiDesignerControl designer)
            {
                try
                {
                    if (designer.Report == null || StiInplaceDesigner.IsEditorActivated) return;
                    if (designer.TabControl.SelectedTabIndex == designer.PageCodeIndex)
                    {
                        designer.Builder.GetCodeEditor()?.SelectAll();
                        return;
                    }

                    designer.Report.GetCurrentPage().SelectAll();
                    designer.AddSelectedToPropertyGrid();
                    designer.InvokeSelectedObjectsChanged();
                    designer.Refresh();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
        }
    }
}
