/*
 * Keeps the designer's undo and redo history as two stacks of StiUndoRedo snapshots. Save pushes a
 * keyed snapshot of the report, or of just its current page, then trims the undo stack to
 * UndoLimit and empties the redo stack. Undo and Redo each pop one entry and snapshot the current
 * state onto the opposite stack under the same name and page index. They hand the popped entry
 * back to the caller, which applies it. Clone gives each copy its own empty stacks, so copies
 * never share history.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design
{
    public class StiUndoRedoService : StiDesignerInitService
    {
        public override object Clone()
        {
            var service = base.Clone() as StiUndoRedoService;
            service.UndoStack = new Stack<StiUndoRedo>();
            service.RedoStack = new Stack<StiUndoRedo>();

            return service;
        }

        public sealed override Type ServiceType => typeof(StiUndoRedoService);

        #region Properties
        /// <summary>
        /// A value of 0 turns off snapshot creation in Save and in the single-pop helpers; Save
        /// still clears the redo stack.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(15)]
        [StiCategory("Parameters")]
        public virtual int UndoLimit { get; set; } = 15;

        public virtual Stack<StiUndoRedo> UndoStack { get; set; } = new Stack<StiUndoRedo>();

        public virtual Stack<StiUndoRedo> RedoStack { get; set; } = new Stack<StiUndoRedo>();
        #endregion

        /// <summary>
        /// Pops entries until the one carrying key is on top, and leaves that entry in place. If no
        /// entry has the key, the stack ends up empty.
        /// </summary>
        public virtual void ClearUndoStackToKey(string key)
        {
            while (this.UndoStack.Count != 0)
            {
                if (this.UndoStack.Peek().Key == key)
                    return;

                this.UndoStack.Pop();
            }
        }

        #region Methods
        /// <summary>
        /// Expects a non-empty undo stack, since Pop throws otherwise; CanUndo reports whether one
        /// is available.
        /// </summary>
        public virtual StiUndoRedo Undo(object obj, StiDesignerControl designer)
        {
            var res = this.UndoStack.Pop();
            var report = obj as StiReport;

            // A page-level entry needs the current state of that same page for redo, not the whole
            // report.
            if (report != null && res.PageIndex != -1)
                obj = report.Pages[res.PageIndex];

            var ur = StiUndoRedo.CreateURFromObject(report, res.Name, obj, report.CurrentPage);
            // The redo entry takes the popped entry's page index, so both stay at the same
            // granularity.
            ur.PageIndex = res.PageIndex;
            this.RedoStack.Push(ur);

            return res;
        }

        public virtual StiUndoRedo Redo(object obj, StiDesignerControl designer)
        {
            var res = this.RedoStack.Pop();
            var report = obj as StiReport;

            if (report != null && res.PageIndex != -1)
                obj = report.Pages[res.PageIndex];

            var ur = StiUndoRedo.CreateURFromObject(report, res.Name, obj, report.CurrentPage);
            ur.PageIndex = res.PageIndex;
            this.UndoStack.Push(ur);

            return res;
        }

        public virtual void Save(string name, object obj, StiDesignerControl designer)
        {
            Save(name, obj, false, designer);
        }

        public virtual void Save(string name, object obj, bool onlyCurrentPage, StiDesignerControl designer)
        {
            StiReport report = obj as StiReport;

            // Page-only snapshots are made only in advanced mode.
            if (!StiOptions.Designer.AdvancedModeOfUndoRedoService) onlyCurrentPage = false;

            //Не сохраняем страницы если есть связи с компонентами на них
            if (onlyCurrentPage)
            {
                var page = report.GetCurrentPage();
                var components = report.GetComponents();
                foreach (Report.Components.StiComponent comp in components)
                {
                    var masterComp = comp as Report.Components.IStiMasterComponent;
                    // A master link to a component on another page, with either end on the current
                    // page, forces a whole-report snapshot. The container relation below is tested
                    // the same way.
                    if (masterComp != null && masterComp.MasterComponent != null && masterComp.MasterComponent.Page != comp.Page)
                    {
                        if (masterComp.MasterComponent.Page == page || comp.Page == page)
                        {
                            onlyCurrentPage = false;
                            break;
                        }
                    }

                    var container = comp as Report.Components.IStiClone;
                    if (container != null && container.Container != null && container.Container.Page != comp.Page)
                    {
                        if (container.Container.Page == page || comp.Page == page)
                        {
                            onlyCurrentPage = false;
                            break;
                        }
                    }
                }
            }

            var pageIndex = -1;
            Stimulsoft.Report.Components.StiPage page2 = null;
            if (report != null)
            {
                report.ReportChanged = DateTime.Now;

                if (onlyCurrentPage)
                {
                    obj = report.GetCurrentPage();
                    page2 = obj as Stimulsoft.Report.Components.StiPage;
                    // CreateURFromObject computes a page index only for a page that still has a
                    // report. Detached here, the page gets its index from report.CurrentPage
                    // instead, and the report is put back at the end.
                    page2.Report = null;
                    pageIndex = report.CurrentPage;
                }
            }

            if (this.UndoLimit != 0)
            {
                var ur = StiUndoRedo.CreateURFromObject(report, name, obj, report.CurrentPage);
                ur.PageIndex = pageIndex;
                // A fresh key per save lets ClearUndoStackToKey and GetLastUndoKey find this point
                // later.
                ur.Key = StiKeyHelper.GenerateKey();
                this.UndoStack.Push(ur);
                EnforceUndoLimit();
            }

            // Any new save ends the redo chain.
            this.RedoStack.Clear();
            System.GC.Collect();
            if (page2 != null) page2.Report = report;
        }

        public virtual void Clear()
        {
            this.RedoStack.Clear();
            this.UndoStack.Clear();
        }

        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            Clear();
        }

        public override void Dispose()
        {
            base.Dispose();
            this.RedoStack.Clear();
            this.UndoStack.Clear();
        }
        #endregion

        #region Methods
        public void UndoStackPop()
        {
            // Pops only when history is active and the stack is not empty; otherwise nothing
            // happens.
            if (this.UndoLimit != 0 && this.ServiceEnabled && this.UndoStack.Count > 0)
            {
                this.UndoStack.Pop();
            }
        }

        public void RedoStackPop()
        {
            if (this.UndoLimit != 0 && this.ServiceEnabled && this.RedoStack.Count > 0)
            {
                this.RedoStack.Pop();
            }
        }

        public string GetLastUndoKey()
        {
            if (this.UndoStack == null || this.UndoStack.Count == 0)
                return null;
            else
                return this.UndoStack.Peek().Key;
        }

        /// <summary>
        /// CopyTo writes the stack top first, so temp[0] is the newest entry. Pushing
        /// temp[UndoLimit-1] down to temp[0] rebuilds the stack with the newest entry on top and
        /// drops the oldest ones. With a limit of 15 and 16 entries, temp[15] is lost.
        /// </summary>
        internal void EnforceUndoLimit()
        {
            if (this.UndoStack.Count > this.UndoLimit)
            {
                StiUndoRedo[] temp = new StiUndoRedo[this.UndoStack.Count];
                this.UndoStack.CopyTo(temp, 0);
                this.UndoStack.Clear();
                for (int index = this.UndoLimit - 1; index >= 0; index--)
                {
                    this.UndoStack.Push(temp[index]);
                }
            }
        }
        #endregion

        #region Properties
        public virtual bool CanRedo => this.RedoStack.Count > 0;
        public virtual bool CanUndo => this.UndoStack.Count > 0;

        /// <summary>
        /// The setter renames the top undo entry. On an empty stack, get returns an empty string
        /// and set does nothing.
        /// </summary>
        public virtual string UndoText 
        { 
            get 
            {
                if (this.UndoStack.Count <= 0)
                    return string.Empty;
                else
                    return this.UndoStack.Peek().Name; 
            }
            set 
            {
                if (this.UndoStack.Count > 0)
                    this.UndoStack.Peek().Name = value;
            }
        }

        public virtual string RedoText 
        {
            get 
            {
                if (this.RedoStack.Count <= 0)
                    return string.Empty;
                else
                    return this.RedoStack.Peek().Name;
            }
            set 
            {
                if (this.RedoStack.Count > 0)
                    this.RedoStack.Peek().Name = value;
            }
        }
        #endregion
    }
}
