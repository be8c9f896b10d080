using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Dictionary;
namespace Stimulsoft.Report.SLDesign
{
	#region StiSLUndoRedo
	public sealed class StiSLUndoRedo
	{
        #region Fields
        public string Name;
        public object Value;
        public int CurrentPage;
        public int PageIndex = -1;
        #endregion

		#region Methods
		public StiSLUndoRedo(string name, object value, int currentPage)
		{
			this.Name = name;
			this.Value = value;
			this.CurrentPage = currentPage;
		}

		/// <summary>
		/// Creates an undo or redo item for the specified object.
		/// </summary>
		/// <param name="name">The name of the operation.</param>
		/// <param name="obj">The object to save. A page is detached from its report while it is serialized.</param>
		/// <param name="currentPage">Current page number.</param>
		/// <returns>Item with undo or redo</returns>
		public static StiSLUndoRedo CreateURFromObject(string name, object obj, int currentPage)
		{
			// A page is detached from its report while serializing, so only the page's own content
			// is written, then reattached.
			StiReport tobj = null;
			StiPage page = obj as StiPage;
			if (page != null && page.Report != null)
			{
				tobj = page.Report;
				page.Report = null;
			}

            //serialize
			StiSerializing serializing = new StiSerializing(new StiReportObjectStringConverter());
			StringBuilder sb = new StringBuilder();

            using (StringWriter tw = new StringWriter(sb))
			{
				serializing.Serialize(obj, tw, "StiUndoRedo", StiSerializeTypes.SerializeToSaveUndoRedo);
				tw.Close();
			}

			//bindings
			if (tobj != null)	page.Report = tobj;

			//create item
			return new StiSLUndoRedo(name, sb.ToString(), currentPage);
		}

		/// <summary>
		/// Creates an object from item.
		/// </summary>
		/// <param name="ur">Item to process.</param>
		/// <param name="obj">Object to set properties and traits from item.</param>
		/// <returns>Object</returns>
		public static object CreateObjectFromUR(StiSLUndoRedo ur, object obj)
		{
            // Value must be the serialized text produced by CreateURFromObject; the content is
            // loaded into the given obj, not a new instance.
            using (StringReader sr = new StringReader(ur.Value as string))
            {
                StiSerializing serializing = new StiSerializing(new StiReportObjectStringConverter());
                serializing.Deserialize(obj, sr, "StiUndoRedo");

                sr.Close();

                StiReport report = obj as StiReport;
                if (report != null)
                {
                    // Restored pages get their unit from the report so page measurements agree
                    // with the report after loading.
                    foreach (StiPage page in report.Pages)
                    {
                        page.ReportUnit = report.Unit;
                    }
                }
            }

			return obj;
		}

		#endregion
	}
	#endregion

	#region StiSLUndoRedoService
	/// <summary>
	/// Describes an universal service which supports Undo and Redo operations for all containers.
	/// If AdvancedModeOfUndoRedoService set in true, only this page will be saved.
	/// </summary>
	public sealed class StiSLUndoRedoService : StiSLDesignerInitService
	{
		#region Fields
		private int undoLimit = 15;
		public int UndoLimit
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

		private StiStack undoStack = new StiStack();
		public StiStack UndoStack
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

		private StiStack redoStack = new StiStack();
		public StiStack RedoStack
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
		/// Gets a value indicating that the command of "Redo" can be execute.
		/// </summary>
		public bool CanRedo
		{
			get
			{
				return redoStack.Count > 0;
			}
		}

		/// <summary>
		/// Gets a value indicating that the command of "Undo" can be execute.
		/// </summary>
		public bool CanUndo
		{
			get
			{
				return undoStack.Count > 0;
			}
		}

		/// <summary>
		/// Gets or sets the name of the command of "Undo" in the top of the stack.
		/// </summary>
		public string UndoText
		{
			get
			{
                if (undoStack.Count > 0)
                    return ((StiSLUndoRedo)undoStack.Peek()).Name;
                else
                    return string.Empty;
			}
			set
			{
                if (undoStack.Count > 0)
                    ((StiSLUndoRedo)undoStack.Peek()).Name = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the command of "Redo" in the top of the stack.
		/// </summary>
		public string RedoText
		{
			get
			{
                if (redoStack.Count > 0)
                    return ((StiSLUndoRedo)redoStack.Peek()).Name;
                else
                    return string.Empty;
			}
			set			
			{
                if (redoStack.Count > 0)
                    ((StiSLUndoRedo)redoStack.Peek()).Name = value;
			}
		}
		#endregion

        #region Methods
        public override object Clone()
        {
            // A clone gets empty stacks of its own, so history is never shared between instances.
            StiSLUndoRedoService undoRedo = (StiSLUndoRedoService)base.Clone();
            undoRedo.undoStack = new StiStack();
            undoRedo.redoStack = new StiStack();

            return undoRedo;
        }

        public static StiSLUndoRedoService GetService()
        {
            return StiConfig.GetServices(StiLoadServiceType.UndoRedo)[0] as StiSLUndoRedoService;
        }

		/// <summary>
		/// Pops one action from the Undo stack.
		/// Pushes the current state to the Redo stack.
		/// </summary>
		/// <param name="obj">Object to repaint.</param>
		public StiSLUndoRedo Undo(object obj)
		{
            // The caller must check CanUndo first; Pop on an empty stack is not guarded here.
            StiSLUndoRedo undoItem = (StiSLUndoRedo)undoStack.Pop();

            StiReport report = obj as StiReport;
			// A PageIndex other than -1 means the item holds one page, so the redo snapshot is
			// also taken of that page only, keeping both stacks symmetric.
			if (report != null && undoItem.PageIndex != -1)
				obj = report.Pages[undoItem.PageIndex];

            // obj must be a StiReport; report.CurrentPage is read without a null check.
            StiSLUndoRedo redoItem = StiSLUndoRedo.CreateURFromObject(undoItem.Name, obj, report.CurrentPage);
            redoItem.PageIndex = undoItem.PageIndex;
            redoStack.Push(redoItem);

            return undoItem;
		}

		/// <summary>
		/// Pops action from the Redo stack.
		/// Pushes the current state to the Undo stack.
		/// </summary>
		/// <param name="obj">Object to repaint.</param>
		public StiSLUndoRedo Redo(object obj)
		{
            StiSLUndoRedo redoItem = (StiSLUndoRedo)redoStack.Pop();

            StiReport report = obj as StiReport;
            if (report != null && redoItem.PageIndex != -1)
                obj = report.Pages[redoItem.PageIndex];

            StiSLUndoRedo undoItem = StiSLUndoRedo.CreateURFromObject(redoItem.Name, obj, report.CurrentPage);
            undoItem.PageIndex = redoItem.PageIndex;
            undoStack.Push(undoItem);

            return redoItem;
		}

		/// <summary>
		/// Pushes the new state to the Undo stack and clears Redo stack.
		/// </summary>
		/// <param name="name">The name of the operation.</param>
		/// <param name="obj">Report to save.</param>
		public void Save(string name, object obj, bool onlyCurrentPage)
		{
            StiReport report = (StiReport)obj;
            // Page-only saving is allowed only in the advanced undo/redo mode.
            if (!StiOptions.Designer.AdvancedModeOfUndoRedoService) onlyCurrentPage = false;

            if (onlyCurrentPage)
			{
                StiComponentsCollection comps = report.GetCurrentPage().GetComponents();
                // If any component on the page is linked to a master or clone container on another
                // page, the whole report is saved so restoring one page cannot break that link.
                foreach (StiComponent c in comps)
				{
                    IStiMasterComponent master = c as IStiMasterComponent;
                    if (master != null && master.MasterComponent != null && master.MasterComponent.Page != c.Page)
					{
                        onlyCurrentPage = false;
						break;
					}

                    IStiClone cloneComp = c as IStiClone;
					if (cloneComp != null && cloneComp.Container != null && cloneComp.Container.Page != c.Page)
					{
                        onlyCurrentPage = false;
						break;
					}
				}
			}

			//leave only current page
			int currentPageNumber = -1;
            StiPage page = null;
            if (report != null)
			{
                // Marks the report as modified at the moment of saving.
                report.ReportChanged = DateTime.Now;

                if (onlyCurrentPage)
				{
                    // The page is detached so that page.Report below points at nothing until it is
                    // reattached at the end.
                    obj = (object)report.GetCurrentPage();
					page = (StiPage)obj;
					page.Report = null;

                    //current page number
                    currentPageNumber = report.CurrentPage;
				}
			}
            
			//save items
			if (UndoLimit != 0)
			{
                // report.CurrentPage is read here, so a null report would throw even though the
                // block above checks for null.
                StiSLUndoRedo undoItem = StiSLUndoRedo.CreateURFromObject(name, obj, report.CurrentPage);
                undoItem.PageIndex = currentPageNumber;
				undoStack.Push(undoItem);

				// Trims the oldest entry: CopyTo lists items top first, so pushing from the
				// second-last down to index 0 rebuilds the stack without the bottom item. With a
				// limit of 15 and 16 items, the first-saved one is dropped.
				if (UndoStack.Count > UndoLimit)
				{
                    object[] items = new object[UndoStack.Count];
					UndoStack.CopyTo(items, 0);
					UndoStack.Clear();

					for (int n = items.Length - 2; n >= 0; n--)
					{
						UndoStack.Push(items[n]);
					}
				}
			}

            // Any new change invalidates the redo history.
            redoStack.Clear();
            
			//bindings
			if (page != null)	
				page.Report = report;
		}

		/// <summary>
		/// Empty all stacks of this class.
		/// </summary>
		public void Clear()
		{
			redoStack.Clear();
            undoStack.Clear();
		}

		public override void Init(StiSLDesignerControl desControl)
		{
			base.Init(desControl);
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
            // Discards the latest entry only while recording is enabled; the caller must make sure
            // the stack is not empty.
            if (UndoLimit != 0 && ServiceEnabled)
                UndoStack.Pop();
        }

        public void RedoStackPop()
        {
            if (UndoLimit != 0 && ServiceEnabled)
                RedoStack.Pop();
        }

		#endregion
	}
	#endregion
}
