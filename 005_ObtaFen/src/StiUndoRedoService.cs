/*
 * Keeps the designer's undo and redo history as two stacks of StiUndoRedo snapshots. Save records
 * the current report, or only its current page, on the undo stack, trims that stack to UndoLimit
 * and empties redo. Undo and Redo each pop an entry from one stack and push a snapshot of the
 * present state, under the same name, onto the other. They return the popped entry for the caller
 * to restore. Init and Clear empty both stacks, and Dispose empties and then nulls them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Stimulsoft.Report;
using Stimulsoft.Base;
using ObtaFen.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace ObtaFen
{
    public sealed class StiUndoRedoService : StiDesignerInitService
    {
        #region Properties
        /// <summary>
        /// A limit of 0 turns off recording in Save and makes the two Pop helpers do nothing;
        /// otherwise the undo stack holds at most this many entries.
        /// </summary>
        public int UndoLimit { get; set; } = 15;

        public Stack UndoStack { get; set; } = new Stack();

        public Stack RedoStack { get; set; } = new Stack();
        #endregion

        /// <summary>
        /// Expects a non-empty undo stack, because popping an empty Stack throws
        /// InvalidOperationException. The popped entry is returned unchanged for the caller to
        /// apply, and the redo entry captures the state before that apply.
        /// </summary>
        public StiUndoRedo Undo(object obj, StiDesignerControl designer)
        {
            var undoObj = (StiUndoRedo)UndoStack.Pop();
            var report = obj as StiReport;

            // An entry whose PageIndex is not -1 was saved for a single page, so the snapshot
            // taken for redo is of that same page, keeping the pair symmetric.
            if (report != null && undoObj.PageIndex != -1)
                obj = report.Pages[undoObj.PageIndex];

            var ur = StiUndoRedo.CreateURFromObject(undoObj.Name, obj, report.CurrentPage);
            ur.PageIndex = undoObj.PageIndex;
            // IsForm is set when the snapshotted object's type name ends with "StiForm".
            ur.IsForm = obj.GetType().ToString().EndsWithInvariant("StiForm");
            RedoStack.Push(ur);

            return undoObj;
        }

        /// <summary>
        /// Mirrors Undo: pops from redo, pushes a snapshot of the present state onto undo, and
        /// returns the popped entry.
        /// </summary>
        public StiUndoRedo Redo(object obj, StiDesignerControl designer)
        {
            var redoObj = (StiUndoRedo)RedoStack.Pop();
            var report = obj as StiReport;
            
            if (report != null && redoObj.PageIndex != -1)
                obj = report.Pages[redoObj.PageIndex];

            var ur = StiUndoRedo.CreateURFromObject(redoObj.Name, obj, report.CurrentPage);
            ur.PageIndex = redoObj.PageIndex;
            ur.IsForm = obj.GetType().ToString().EndsWith("StiForm", StringComparison.InvariantCulture);
            UndoStack.Push(ur);

            return redoObj;
        }

        /// <summary>
        /// onlyCurrentPage asks for a snapshot of just the current page. It is honoured only when
        /// the advanced undo option is on and no cross-page link touches that page.
        /// </summary>
        public void Save(StiDesignerControl designer, string name, object obj, bool onlyCurrentPage = false)
        {
            var report = obj as StiReport;
            if (!StiOptions.Designer.AdvancedModeOfUndoRedoService) onlyCurrentPage = false;

            if (onlyCurrentPage)
            {
                var currentPage = report.GetCurrentPage();

                var componentsCollection = report.GetComponents();
                // If a master-detail link or a clone container sits on a different page from its
                // component, and either end is the current page, that page is tied to another one.
                // In that case the whole report is snapshotted instead.
                foreach (StiComponent component in componentsCollection)
                {
                    if (component is IStiMasterComponent masterComp && masterComp.MasterComponent != null && masterComp.MasterComponent.Page != component.Page)
                    {
                        if (masterComp.MasterComponent.Page == currentPage || component.Page == currentPage)
                        {
                            onlyCurrentPage = false;
                            break;
                        }
                    }

                    if (component is IStiClone cloneComp && cloneComp.Container != null && cloneComp.Container.Page != component.Page)
                    {
                        if (cloneComp.Container.Page == currentPage || component.Page == currentPage)
                        {
                            onlyCurrentPage = false;
                            break;
                        }
                    }
                }
            }

            int pageIndex = -1;
            StiPage currentPageOld = null;

            if (report != null)
            {
                // Every save stamps the report's change time, whether or not an entry is recorded.
                report.ReportChanged = DateTime.Now;

                if (onlyCurrentPage)
                {
                    // The page's Report link is cleared while the snapshot is made and restored at
                    // the end of the method. pageIndex records which page the entry belongs to.
                    obj = report.GetCurrentPage();
                    currentPageOld = obj as StiPage;
                    currentPageOld.Report = null;
                    pageIndex = report.CurrentPage;
                }
            }

            if (UndoLimit != 0)
            {
                var ur = StiUndoRedo.CreateURFromObject(name, obj, report.CurrentPage);
                ur.PageIndex = pageIndex;
                ur.IsForm = obj.GetType().ToString().EndsWith("StiForm", StringComparison.InvariantCulture);
                UndoStack.Push(ur);

                // Trimming keeps the newest entries. CopyTo fills the array from the top down, so
                // the last slot holds the oldest entry; pushing from the second-to-last slot back
                // to slot 0 rebuilds the stack in the same order without it. With a limit of 15,
                // the 16th save drops the first.
                if (UndoStack.Count > UndoLimit)
                {
                    var tempArray = new object[UndoStack.Count];
                    
                    UndoStack.CopyTo(tempArray, 0);
                    UndoStack.Clear();

                    for (var index = tempArray.Length - 2; index >= 0; index--)
                        UndoStack.Push(tempArray[index]);
                }
            }

            // Any new save discards the redo history, even when UndoLimit is 0.
            RedoStack.Clear();

            if (currentPageOld != null)
                currentPageOld.Report = report;
        }

        public void Clear()
        {
            RedoStack.Clear();
            UndoStack.Clear();
        }

        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            this.Clear();
        }

        public override void Dispose()
        {
            base.Dispose();

            RedoStack.Clear();
            UndoStack.Clear();
            RedoStack = null;
            UndoStack = null;
        }

        /// <summary>
        /// Discards the newest undo entry without restoring it; does nothing when recording is off
        /// or the stack is empty.
        /// </summary>
        public void UndoStackPop()
        {
            if (UndoLimit != 0 && UndoStack.Count > 0)
                UndoStack.Pop();
        }

        public void RedoStackPop()
        {
            if (UndoLimit != 0 && RedoStack.Count > 0)
                RedoStack.Pop();
        }

        #region
        public bool CanRedo => RedoStack.Count > 0;

        public bool CanUndo => UndoStack.Count > 0;

        /// <summary>
        /// Gets or renames the label of the newest undo entry. With no entry, the getter returns an
        /// empty string and the setter does nothing.
        /// </summary>
        public string UndoText
        {
            get => UndoStack.Count > 0 ? ((StiUndoRedo)UndoStack.Peek()).Name : string.Empty;
            set
            {
                if (UndoStack.Count > 0)
                    ((StiUndoRedo)UndoStack.Peek()).Name = value;
            }
        }

        public string RedoText
        {
            get => RedoStack.Count > 0 ? ((StiUndoRedo)RedoStack.Peek()).Name : string.Empty;
            set
            {
                if (RedoStack.Count > 0)
                    ((StiUndoRedo)RedoStack.Peek()).Name = value;
            }
        }
        #endregion
    }
}
