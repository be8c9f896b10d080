/*
 * Keeps undo and redo history for a report as two stacks of StiCloudUndoRedo snapshots. Save
 * records the state before an edit, either the whole report or only its current page. It pushes
 * that snapshot onto the undo stack, trims the oldest entry past UndoLimit and empties the redo
 * stack. Undo and Redo pop one stack, push a snapshot of the present state onto the other, and
 * return the popped entry; applying it is left to the caller. Init and Clear empty both stacks,
 * and after Dispose both are null.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base;


namespace ObtaFen
{
	/// <summary>
	/// Represents a service of the undo-redo operations.
	/// </summary>
	public sealed class StiCloudUndoRedoService : Services.StiCloudDesignerInitService
	{
        #region Fields
        /// <summary>
        /// Maximum number of undo entries. A value of 0 turns recording off in Save and makes the
        /// two stack pop helpers do nothing.
        /// </summary>
        private int undoLimit = 15;
        #endregion

        #region Methods
        /// <summary>
        /// Pops the newest undo entry and pushes the present state onto the redo stack under the
        /// same name and PageIndex, so Redo can return to it. The undo stack must not be empty,
        /// since Stack.Pop throws then. obj must be the StiReport, because its CurrentPage is read
        /// directly.
        /// </summary>
        public StiCloudUndoRedo Undo(object obj, StiDesignerControl designer)
        {
            StiCloudUndoRedo ur = (StiCloudUndoRedo)undoStack.Pop();
            
            var report = (obj as StiReport);
            // For a page-only entry, the present-state snapshot covers the same page index, so
            // both stacks hold entries of the same scope.
            if (report != null && ur.PageIndex != -1)
            {
                obj = report.Pages[ur.PageIndex];
            }

            StiCloudUndoRedo curur = StiCloudUndoRedo.CreateURFromObject(ur.Name, obj, report.CurrentPage);

            curur.PageIndex = ur.PageIndex;
            // IsForm is true when the runtime type name ends with StiForm.
            curur.IsForm = obj.GetType().ToString().EndsWith("StiForm", StringComparison.InvariantCulture);
            redoStack.Push(curur);

            return ur;
        }

        /// <summary>
        /// Mirror of Undo: pops from the redo stack and pushes the present state onto the undo
        /// stack.
        /// </summary>
        public StiCloudUndoRedo Redo(object obj, StiDesignerControl designer)
        {
            StiCloudUndoRedo ur = (StiCloudUndoRedo)redoStack.Pop();

            var report = (obj as StiReport);
            if (report != null && ur.PageIndex != -1)
            {
                obj = report.Pages[ur.PageIndex];
            }

            StiCloudUndoRedo curur = StiCloudUndoRedo.CreateURFromObject(ur.Name, obj, report.CurrentPage);

            curur.PageIndex = ur.PageIndex;
            curur.IsForm = obj.GetType().ToString().EndsWith("StiForm", StringComparison.InvariantCulture);
            undoStack.Push(curur);

            return ur;
        }
        
        public void Save(StiDesignerControl designer, string name, object obj, bool onlyCurrentPage = false)
        {
            var report = obj as StiReport;

			// Page-only snapshots are allowed only in the advanced undo mode; otherwise the whole
			// report is saved.
			if (!StiOptions.Designer.AdvancedModeOfUndoRedoService)
				onlyCurrentPage = false;

            if (onlyCurrentPage)
            {
                var page = report.GetCurrentPage();
                var components = report.GetComponents();
                // A master link or clone container that joins the current page to another page
                // forces a whole-report snapshot, since a single-page snapshot would leave the
                // other side unchanged.
                foreach (StiComponent component in components)
                {
                    var adLink = component as IStiMasterComponent;
                    if (adLink != null
                        && adLink.MasterComponent != null
                        && adLink.MasterComponent.Page != component.Page)
                    {
                        if (adLink.MasterComponent.Page == page
                            || component.Page == page)
                        {
                            onlyCurrentPage = false;
                            break;
                        }
                    }

                    var clone = component as IStiClone;
                    if (clone != null
                        && clone.Container != null
                        && clone.Container.Page != component.Page)
                    {
                        if (clone.Container.Page == page
                            || component.Page == page)
                        {
                            onlyCurrentPage = false;
                            break;
                        }
                    }
                }
            }

            int pageIndex = -1;
            StiPage page2 = null;

            if (report != null)
            {
                // Every save marks the report as changed now, whichever scope is recorded.
                report.ReportChanged = System.DateTime.Now;
                if (onlyCurrentPage)
                {
                    obj = report.GetCurrentPage();
                    page2 = obj as StiPage;
                    // The page is detached from its report for the snapshot and reattached at the
                    // end of the method.
                    page2.Report = null;
                    pageIndex = report.CurrentPage;
                }
            }
            
            if (UndoLimit != 0)
            {
                StiCloudUndoRedo ur = StiCloudUndoRedo.CreateURFromObject(name, obj, report != null ? report.CurrentPage : pageIndex);

                ur.PageIndex = pageIndex;
                ur.IsForm = obj.GetType().ToString().EndsWith("StiForm", StringComparison.InvariantCulture);
                undoStack.Push(ur);

                // CopyTo fills the array top first, so index 0 is the newest entry and the last
                // index is the oldest. Pushing from Length-2 down to 0 rebuilds the stack in the
                // same order without the oldest entry. Example: a limit of 15 with 16 entries
                // drops array[15], leaving 15. Only one entry is removed per save.
                if (UndoStack.Count > UndoLimit)
                {
                    var array = new object[UndoStack.Count];
                    UndoStack.CopyTo(array, 0);
                    UndoStack.Clear();

                    for (int index = (array.Length - 2) ; index >= 0; index--)
                    {
                        UndoStack.Push(array[index]);
                    }
                }
			}
            
            // Any save clears the redo history, even when UndoLimit is 0 and nothing was recorded.
            redoStack.Clear();

            if (page2 != null)
            {
                page2.Report = report;
            }
        }

        public void Clear()
        {
            redoStack.Clear();
            undoStack.Clear();
        }

        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

			// Initialisation starts the designer with empty history.
			this.Clear();
        }

        public override void Dispose()
        {
            base.Dispose();
            redoStack.Clear();
            undoStack.Clear();
            redoStack = null;
            undoStack = null;
        }

        public void UndoStackPop()
        {
            // With a limit of 0, Save pushes nothing, so there is nothing to discard. Otherwise
            // the newest entry is dropped without being returned, and Pop throws on an empty
            // stack.
            if (UndoLimit != 0)
                UndoStack.Pop();
        }

        public void RedoStackPop()
        {
            if (UndoLimit != 0)
                RedoStack.Pop();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Limit of undo operations.
        /// </summary>
        public int UndoLimit
        {
            get
            {
                return this.undoLimit;
            }
            set
            {
                this.undoLimit = value;
            }
        }

        /// <summary>
        /// Stack of the undo operations.
        /// </summary>
        public Stack UndoStack
        {
            get
            {
                return this.undoStack;
            }
            set
            {
                this.undoStack = value;
            }
        }

        /// <summary>
        /// Stack of the redo operations.
        /// </summary>
        public Stack RedoStack
        {
            get
            {
                return this.redoStack;
            }
            set
            {
                this.redoStack = value;
            }
        }
		
		/// <summary>
		/// Gets a value indicates if redo operation can be performed.
		/// </summary>
        public bool CanRedo
        {
            get
            {
                return (this.redoStack.Count > 0);
            }
        }

		/// <summary>
		/// Gets a value indicates if undo operation can be performed.
		/// </summary>
        public bool CanUndo
        {
            get
            {
                return (this.undoStack.Count > 0);
            }
        }

		/// <summary>
		/// Gets or sets a text of the last undo operation.
		/// </summary>
        public string UndoText
        {
            get
            {
                if (undoStack.Count > 0) return ((StiCloudUndoRedo)undoStack.Peek()).Name;
                return string.Empty;
            }
            set
            {
                // Renames the newest undo entry, and does nothing when the stack is empty.
                if (undoStack.Count > 0) ((StiCloudUndoRedo)undoStack.Peek()).Name = value;
            }
        }


		/// <summary>
		/// Gets or sets a text of the last redo operation.
		/// </summary>
        public string RedoText
        {
            get
            {
                if (redoStack.Count > 0) return ((StiCloudUndoRedo)redoStack.Peek()).Name;
                return string.Empty;
            }
            set
            {
                if (redoStack.Count > 0) ((StiCloudUndoRedo)redoStack.Peek()).Name = value;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Both stacks hold StiCloudUndoRedo objects, with the newest entry on top.
        /// </summary>
        private Stack undoStack = new Stack();
        private Stack redoStack = new Stack();        
        #endregion
	}
}
