using System;
using System.Collections;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Services;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Describes the class that provides the service of Undo\Redo.
	/// </summary>
	public class StiUndoRedoService : StiDesignerInitService
	{
		#region Fields
		/// <summary>
		/// Fifteen matches the DefaultValue below. Zero turns off recording in Save and makes
		/// UndoStackPop and RedoStackPop do nothing.
		/// </summary>
		private int undoLimit = 15;
		private Stack undoStack = new Stack();
		private Stack redoStack = new Stack();
		#endregion

		#region Methods
		/// <summary>
		/// Creates a new copy of a service.
		/// </summary>
		/// <returns>A newly created copy of a service.</returns>
		public override object Clone()
		{
			StiUndoRedoService service = base.Clone() as StiUndoRedoService;
			// The copy gets its own empty stacks, so edits recorded by one service never change
			// the other's history.
			service.undoStack = new Stack();
			service.redoStack = new Stack();

			return service;
		}

		/// <summary>
		/// To undo last operation.
		/// </summary>
		/// <param name="obj">Last objeсt in the Undo stack</param>
		public virtual StiUndoRedo Undo(object obj, StiDesigner designer)
		{
			// There is no check for an empty stack; callers must test CanUndo first, or Stack.Pop
			// throws InvalidOperationException.
			var urCurrent = (StiUndoRedo)undoStack.Pop();

			var report = obj as StiReport;
			// PageIndex -1 means the whole report was saved. Otherwise only that page was saved,
			// so the redo snapshot is taken from the same page.
			if (report != null && urCurrent.PageIndex != -1)
				obj = report.Pages[urCurrent.PageIndex];

			// The current state is pushed onto the redo stack before the saved state is returned,
			// so Redo can come back to it.
			var urAction = StiUndoRedo.CreateURFromObject(urCurrent.Name, obj, report.CurrentPage);
			urAction.PageIndex = urCurrent.PageIndex;
			urAction.IsForm = obj.GetType().ToString().EndsWith("StiForm");
			redoStack.Push(urAction);

			return urCurrent;
		}

		/// <summary>
		/// To redo last operation.
		/// </summary>
		/// <param name="obj">Last objeсt in the Redo stack</param>
		public virtual StiUndoRedo Redo(object obj, StiDesigner designer)
		{
			// This mirrors Undo: callers must test CanRedo, and the current state goes onto the
			// undo stack.
			var urCurrent = (StiUndoRedo)redoStack.Pop();

			var report = obj as StiReport;
			if (report != null && urCurrent.PageIndex != -1)
				obj = report.Pages[urCurrent.PageIndex];			

			var urAction = StiUndoRedo.CreateURFromObject(urCurrent.Name, obj, report.CurrentPage);
			urAction.PageIndex = urCurrent.PageIndex;
			urAction.IsForm = obj.GetType().ToString().EndsWith("StiForm");
			undoStack.Push(urAction);

			return urCurrent;
		}

		/// <summary>
		/// To save the object.
		/// </summary>
		/// <param name="name">Name of object.</param>
		/// <param name="obj">Object.</param>
		public virtual void Save(string name, object obj, StiDesigner designer)
		{
			Save(name, obj, false, designer);
		}

		/// <summary>
		/// To save the object.
		/// </summary>
		/// <param name="name">Name of object.</param>
		/// <param name="obj">Object.</param>
		/// <param name="onlyCurrentPage">If true only page with current index will be saved in stack of Undo.</param>
		public virtual void Save(string name, object obj, bool onlyCurrentPage, StiDesigner designer)
		{
			StiReport report = obj as StiReport;

			// Page-only snapshots are taken only in the advanced mode.
			if (!StiOptions.Designer.AdvancedModeOfUndoRedoService) onlyCurrentPage = false;

			if (onlyCurrentPage)
			{
				StiComponentsCollection comps = report.GetCurrentPage().GetComponents();
				// If any component on the current page has a master component or clone container
				// on another page, the whole report is saved instead, because a page-only snapshot
				// would leave out that linked component.
				foreach (StiComponent comp in comps)
				{
					if ((comp as IStiMasterComponent) != null && (comp as IStiMasterComponent).MasterComponent != null &&
						(comp as IStiMasterComponent).MasterComponent.Page != comp.Page)
					{
						onlyCurrentPage = false;
						break;
					}

					if ((comp as IStiClone) != null && (comp as IStiClone).Container != null &&
						(comp as IStiClone).Container.Page != comp.Page)
					{
						onlyCurrentPage = false;
						break;
					}
				}
			}

			int pageIndex = -1;
			StiPage pg = null;
			if (report != null)
			{
				report.ReportChanged = DateTime.Now;
				if (onlyCurrentPage)
				{
                    obj = report.GetCurrentPage();
					pg = obj as StiPage;
					// The page is detached from its report while the snapshot is made. It is
					// reattached at the end of Save.
					pg.Report = null;
					pageIndex = report.CurrentPage;
				}
			}


            // With UndoLimit 0 nothing is recorded, but the redo history is still cleared below.
            if (UndoLimit != 0)
			{
                StiUndoRedo urAction = StiUndoRedo.CreateURFromObject(name, obj, report.CurrentPage);
				urAction.PageIndex = pageIndex;
				urAction.IsForm = obj.GetType().ToString().EndsWith("StiForm");
                undoStack.Push(urAction);

				// Stack.CopyTo copies from the top down, so the oldest entry is last in objs.
				// Pushing from Length-2 back to 0 drops that entry and keeps the order. With limit
				// 15, 16 entries become 15.
				if (UndoStack.Count > UndoLimit)
				{
					object[] objs = new object[UndoStack.Count];
					UndoStack.CopyTo(objs, 0);
					UndoStack.Clear();
					for (int index = objs.Length - 2; index >= 0; index--)
					{
						UndoStack.Push(objs[index]);
					}
				}
			}
			// Any new edit invalidates everything that could be redone.
			redoStack.Clear();

			if (pg != null)
				pg.Report = report;
		}

		/// <summary>
		/// To clear the stacks of Undo and Redo.
		/// </summary>
		public virtual void Clear()
		{
			redoStack.Clear();
			undoStack.Clear();
		}


		/// <summary>
		/// Initializes a service.
		/// </summary>
		/// <param name="designer">Designer</param>
		public override void Init(StiDesigner designer)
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

		public void UndoStackPop()
		{
			// This does nothing when recording is off or the service is disabled. It still throws
			// if the stack is empty.
			if (UndoLimit != 0 && this.ServiceEnabled) UndoStack.Pop();
		}

		public void RedoStackPop()
		{
            if (UndoLimit != 0 && this.ServiceEnabled) RedoStack.Pop();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Service type.
		/// </summary>
		public sealed override Type ServiceType
		{
			get
			{
				return typeof(StiUndoRedoService);
			}
		}

		[StiCategory("Parameters")]
		[StiServiceParam]
		[DefaultValue(15)]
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

		/// <summary>
		/// Gets value indicating whether can we do Redo.
		/// </summary>
		public virtual bool CanRedo
		{
			get
			{
				return redoStack.Count > 0;
			}
		}
		
		/// <summary>
		/// Gets value indicating whether can we undo Undo.
		/// </summary>
		public virtual bool CanUndo
		{
			get
			{
				return undoStack.Count > 0;
			}
		}

		/// <summary>
		/// Gets or sets text of Undo.
		/// </summary>
		public virtual string UndoText
		{
			get
			{
				if (undoStack.Count > 0)
					return ((StiUndoRedo)undoStack.Peek()).Name;
				else
					return string.Empty;
			}
			set
			{
				if (undoStack.Count > 0)
					((StiUndoRedo)undoStack.Peek()).Name = value;
			}
		}

		/// <summary>
		/// Gets or sets text of Redo.
		/// </summary>
		public virtual string RedoText
		{
			get
			{
				if (redoStack.Count > 0)
					return ((StiUndoRedo)redoStack.Peek()).Name;
				else
					return string.Empty;
			}

			set
			{
				if (redoStack.Count > 0)
					((StiUndoRedo)redoStack.Peek()).Name = value;
			}
		}
		#endregion
	}
}
