/*
 * Keeps the designer's undo and redo history as two stacks of StiWpfUndoRedo snapshots made by
 * StiWpfUndoRedo.CreateURFromObject. Save snapshots the given object, or in advanced mode only the
 * report's current page, pushes it as an undo entry, drops the oldest entry past UndoLimit and
 * clears redo. Undo and Redo pop an entry from one stack, push a snapshot of the object passed in
 * onto the other stack and return the popped entry. An entry's PageIndex of -1 means it covers the
 * whole object; any other value names one report page.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using System;
using System.Collections;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfUndoRedoService : StiWpfDesignerInitService
    {
        /// <summary>
        /// Gives the copy its own new empty stacks, so it starts with no history and never pushes
        /// into this instance's stacks.
        /// </summary>
        public override object Clone()
        {
            var service = base.Clone() as StiWpfUndoRedoService;

            service.undoStack = new Stack();
            service.redoStack = new Stack();

            return service;
        }
        #region Properties
        public sealed override Type ServiceType => typeof(StiWpfUndoRedoService);

        /// <summary>
        /// A value of zero stops Save from recording entries and turns UndoStackPop and
        /// RedoStackPop into no-ops.
        /// </summary>
        [
        StiServiceParam(),
        DefaultValue(15),
        Browsable(false),
        StiCategory("Parameters")
        ]
        public virtual int UndoLimit
        {
            get
            {
                return undoLimit;
            }
            set
            {
                undoLimit = value;
            }
        }

        public virtual Stack UndoStack
        {
            get
            {
                return undoStack;
            }
            set
            {
                undoStack = value;
            }
        }
        
        public virtual Stack RedoStack
        {
            get
            {
                return redoStack;
            }
            set
            {
                redoStack = value;
            }
        }
		
		public virtual bool CanRedo => redoStack.Count > 0;

		public virtual bool CanUndo => undoStack.Count > 0;

		/// <summary>
		/// Reads or renames the top undo entry; on an empty stack the getter returns an empty
		/// string and the setter does nothing.
		/// </summary>
		public virtual string UndoText
        {
            get
            {
                if (undoStack.Count > 0)
                    return ((StiWpfUndoRedo)undoStack.Peek()).Name;
                return string.Empty;
            }
            set
            {
                if (undoStack.Count > 0)
                    ((StiWpfUndoRedo)undoStack.Peek()).Name = value;
            }
        }

        public virtual string RedoText
        {
            get
            {
                if (redoStack.Count > 0)
                    return ((StiWpfUndoRedo)redoStack.Peek()).Name;
                return string.Empty;
            }
            set
            {
                if (redoStack.Count > 0)
                    ((StiWpfUndoRedo)redoStack.Peek()).Name = value;
            }
        }
        #endregion

        /// <summary>
        /// Needs a non-empty undo stack (see CanUndo), since Stack.Pop throws on empty. For a
        /// report whose entry was saved for page 2, the redo entry snapshots report.Pages[2] with
        /// PageIndex 2, so both entries cover the same scope.
        /// </summary>
        public virtual StiWpfUndoRedo Undo(object obj, StiWpfDesignerControl designer)
        {
            var undoRedo = (StiWpfUndoRedo)undoStack.Pop();

            var report = obj as StiReport;

            if (report != null && undoRedo.PageIndex != -1)
            {
                obj = report.Pages[undoRedo.PageIndex];
            }

            // When obj is not a report, the popped entry's CurrentPage is carried over to the new
            // entry.
            var newUR = StiWpfUndoRedo.CreateURFromObject(undoRedo.Name, obj, report != null ? report.CurrentPage : undoRedo.CurrentPage);
            newUR.PageIndex = undoRedo.PageIndex;
            // Form objects are recognised by their full type name ending in "StiForm".
            newUR.IsForm = obj.GetType().ToString().EndsWith("StiForm", StringComparison.InvariantCulture);

            redoStack.Push(newUR);
            return undoRedo;
        }
        
        /// <summary>
        /// Mirrors Undo with the stacks swapped and needs a non-empty redo stack (see CanRedo).
        /// </summary>
        public virtual StiWpfUndoRedo Redo(object obj, StiWpfDesignerControl designer)
        {
            var undoRedo = (StiWpfUndoRedo)redoStack.Pop();

            var report = obj as StiReport;

            if (report != null && undoRedo.PageIndex != -1)
            {
                obj = report.Pages[undoRedo.PageIndex];
            }

            var newUR = StiWpfUndoRedo.CreateURFromObject(undoRedo.Name, obj, report != null ? report.CurrentPage : undoRedo.CurrentPage);
            newUR.PageIndex = undoRedo.PageIndex;
            newUR.IsForm = obj.GetType().ToString().EndsWith("StiForm", StringComparison.InvariantCulture);

            undoStack.Push(newUR);
            return undoRedo;
        }

        public virtual void Save(string name, object obj, StiWpfDesignerControl designer) 
        {
            Save(name, obj, false, designer);
        }

        public virtual void Save(string name, object obj, bool onlyCurrentPage, StiWpfDesignerControl designer)
        {
            var report = obj as StiReport;

            // Without the advanced option every entry is a whole-object snapshot.
            if (!Stimulsoft.Report.StiOptions.Designer.AdvancedModeOfUndoRedoService)
                onlyCurrentPage = false;

            #region onlyCurrentPage
            // A component whose master component or clone container sits on another page forces a
            // whole-report snapshot, because a single page would not hold both ends of that link.
            if (onlyCurrentPage && report != null)
            {
                var comps = ((StiContainer)report.GetCurrentPage()).GetComponents();

                foreach (StiComponent comp in comps)
                {
                    var masterComp = comp as IStiMasterComponent;
                    if (masterComp != null && masterComp.MasterComponent != null && masterComp.MasterComponent.Page != comp.Page)
                    {
                        onlyCurrentPage = false;
                        break;
                    }

                    var cloneComp = comp as IStiClone;
                    if (cloneComp != null && cloneComp.Container != null && cloneComp.Container.Page != comp.Page)
                    {
                        onlyCurrentPage = false;
                        break;
                    }
                }
            }
            #endregion

            int pageIndex = -1;
            StiPage currentPage = null;

            if (report != null)
            {
                report.ReportChanged = DateTime.Now;

                if (onlyCurrentPage)
                {
                    #region onlyCurrentPage
                    obj = report.GetCurrentPage();
                    currentPage = obj as StiPage;
                    // The page's Report link is cleared while its snapshot is taken and put back
                    // at the end of Save.
                    currentPage.Report = null;

                    pageIndex = report.CurrentPage;
                    #endregion
                }
            }

            if (UndoLimit != 0)
            {
                // For objects that are not reports, the page argument is pageIndex, which stays
                // -1.
                var undoItem = StiWpfUndoRedo.CreateURFromObject(name, obj, report != null ? report.CurrentPage : pageIndex);
                undoItem.PageIndex = pageIndex;
                undoItem.IsForm = obj.GetType().ToString().EndsWith("StiForm", StringComparison.InvariantCulture);

                undoStack.Push(undoItem);
                // Stack.CopyTo writes the top first, so array[0] is the newest entry and the last
                // element the oldest. Re-pushing from Length - 2 down to 0 drops the oldest and
                // restores the order: with a limit of 15 and 16 entries, array[15] is discarded
                // and the newest is back on top.
                if (UndoStack.Count > UndoLimit)
                {
                    var array = new object[UndoStack.Count];
                    UndoStack.CopyTo(array, 0);
                    UndoStack.Clear();

                    for (int index = array.Length - 2; index >= 0; index--)
                    {
                        UndoStack.Push(array[index]);
                    }
                }
            }
            // Any save ends the redo chain, even when UndoLimit is 0 and nothing was recorded.
            redoStack.Clear();

            if (currentPage != null)
                currentPage.Report = report;
        }

        public virtual void Clear()
        {
            redoStack.Clear();
            undoStack.Clear();
        }

        public override void Init(StiWpfDesignerControl designer)
        {
            base.Init(designer);
            Clear();
        }

        public override void Dispose()
        {
            base.Dispose();
            redoStack.Clear();
            undoStack.Clear();
        }

        /// <summary>
        /// Discards the top undo entry without creating a redo entry, only while recording is on
        /// and the service is enabled; an empty stack makes Pop throw.
        /// </summary>
        public void UndoStackPop()
        {
            if (UndoLimit != 0 && ServiceEnabled)
            {
                UndoStack.Pop();
            }
        }

        /// <summary>
        /// Same as UndoStackPop for the redo stack.
        /// </summary>
        public void RedoStackPop()
        {
            if (UndoLimit != 0 && ServiceEnabled)
            {
                RedoStack.Pop();
            }
        }

        #region Variables
        private int undoLimit = 15;
        private Stack undoStack = new Stack();
        private Stack redoStack = new Stack();
        #endregion

        public StiWpfUndoRedoService()
        {
        }
    }
}
