/*
 * Keeps undo and redo history as serialized text snapshots of a report or of one of its pages.
 * Save pushes a snapshot of the object as it stands and empties the redo stack. Undo and Redo pop
 * an entry, push a fresh snapshot of the same target onto the opposite stack, and return the
 * popped entry for the caller to restore through CreateObjectFromUR. A PageIndex other than -1
 * ties an entry to one page of the report.
 */
using System.Collections;
using Stimulsoft.Report;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using System;
using System.Text;
using System.IO;

namespace ObtaFen.Services
{
	/// <summary>
	/// One step: Name is its label, Value the serialized text, CurrentPage the page current when it
	/// was taken, and PageIndex the captured page's index, or -1 when the whole object was stored.
	/// </summary>
	internal class StiCloudUndoRedo
	{
		public string Name;
		public object Value;

		public int CurrentPage;
		public int PageIndex = -1;
		
		public StiCloudUndoRedo(string name, object value, int currentPage)
		{
			this.Name = name;
			this.Value = value;
            this.CurrentPage = currentPage;
		}

		/// <summary>
		/// Serializes obj with SerializeToAll into text under the root name StiUndoRedo. A page's
		/// Report link is cleared while writing and put back afterwards, so the page is written
		/// without that link.
		/// </summary>
		public static StiCloudUndoRedo CreateURFromObject(string name, object obj, int currentPage)
		{
            StiReport report = null;

			#region Fix for Pages with Reports
			if (obj is StiPage && ((StiPage)obj).Report != null)
			{
				report = ((StiPage)obj).Report;
				((StiPage)obj).Report = null;
			}
			#endregion

			StiSerializing serializing = new StiSerializing(new StiReportObjectStringConverter());
			StringBuilder sb = new StringBuilder();
			using (StringWriter writer = new StringWriter(sb))
			{
                serializing.Serialize(obj, writer, "StiUndoRedo", 
                    StiSerializeTypes.SerializeToAll);

				writer.Close();
			}

			#region Fix for Pages with Reports
			if (report != null)
			{
				((StiPage)obj).Report = report;
			}
			#endregion

            return new StiCloudUndoRedo(name, sb.ToString(), currentPage);
		}
	
		/// <summary>
		/// Reads the snapshot into the existing obj instead of creating a new one, and returns that
		/// same instance. For a report, every page that is not a form then takes the report's Unit
		/// as its ReportUnit.
		/// </summary>
		public static object CreateObjectFromUR(StiCloudUndoRedo ur, object obj)
		{
			using (StringReader reader = new StringReader(ur.Value as string))
			{
				StiSerializing serializing = new StiSerializing(new StiReportObjectStringConverter());
				serializing.Deserialize(obj, reader, "StiUndoRedo");
				reader.Close();

                var report = obj as StiReport;
                if (report != null)
                {
                    foreach (StiPage page in report.Pages)
                    {
                        if (!(page is IStiForm))
                        {
                            page.ReportUnit = report.Unit;
                        }
                    }
                }
            }

            return obj;
		}
	}

	internal class StiCloudUndoRedoService : StiCloudDesignerInitService
	{
		#region Fields
		/// <summary>
		/// When UndoLimit is 0, Save records nothing and UndoStackPop and RedoStackPop do nothing.
		/// </summary>
		public int UndoLimit = 15;
		public Stack UndoStack = new Stack();
		public Stack RedoStack = new Stack();
		#endregion

		#region Methods
		/// <summary>
		/// Stack.Pop throws on an empty stack, so CanUndo must be true first. For a single-page
		/// entry, the redo snapshot is taken from that same page, so both stacks refer to the same
		/// target.
		/// </summary>
		public StiCloudUndoRedo Undo(object obj, StiDesignerControl designer)
		{
			var ur = (StiCloudUndoRedo)this.UndoStack.Pop();

		    var report = obj as StiReport;
		    if (report != null && ur.PageIndex != -1) 
		        obj = report.Pages[ur.PageIndex];

		    var curUR = StiCloudUndoRedo.CreateURFromObject(ur.Name, obj, report != null ? report.CurrentPage : ur.CurrentPage);
			curUR.PageIndex = ur.PageIndex;
            this.RedoStack.Push(curUR);

			return ur;
		}

		/// <summary>
		/// Mirrors Undo: the current state of the popped entry's target goes onto the undo stack
		/// with the same PageIndex.
		/// </summary>
		public StiCloudUndoRedo Redo(object obj, StiDesignerControl designer)
		{
			var ur = (StiCloudUndoRedo)this.RedoStack.Pop();

		    var report = obj as StiReport;
		    if (report != null && ur.PageIndex != -1) 
		        obj = report.Pages[ur.PageIndex];

		    var curUR = StiCloudUndoRedo.CreateURFromObject(ur.Name, obj, report != null ? report.CurrentPage : ur.CurrentPage);
			curUR.PageIndex = ur.PageIndex;
            this.UndoStack.Push(curUR);

			return ur;
		}
		
		public void Save(string name, object obj, StiDesignerControl designer)
		{
			this.Save(name, obj, false, designer);
		}

        public virtual void Save(string name, object obj, bool onlyCurrentPage, StiDesignerControl designer)
        {
            var report = obj as StiReport;

            // A single-page snapshot needs advanced mode. It falls back to the whole report when
            // any component on the current page has a master component or a clone container on
            // another page.
            if (!StiOptions.Designer.AdvancedModeOfUndoRedoService) 
                onlyCurrentPage = false;

            if (onlyCurrentPage && report != null)
            {
                var pages = report.GetCurrentPage().GetComponents();
                foreach (StiComponent comp in pages)
                {
                    if (comp is IStiMasterComponent)
                    {
                        var masterComponent = ((IStiMasterComponent) comp).MasterComponent;
                        if (masterComponent != null && masterComponent.Page != comp.Page)
                        {
                            onlyCurrentPage = false;
                            break;
                        }
                    }

                    if (comp is IStiClone)
                    {
                        var container = ((IStiClone) comp).Container;
                        if (container != null && container.Page != comp.Page)
                        {
                            onlyCurrentPage = false;
                            break;
                        }
                    }
                }
            }

            var pageIndex = -1;
            StiPage page = null;

            if (report != null)
            {
                report.ReportChanged = DateTime.Now;
                if (onlyCurrentPage)
                {
                    obj = report.GetCurrentPage();
                    page = obj as StiPage;
                    // Because the page is detached here, CreateURFromObject sees no link to
                    // restore. The link is put back at the end of Save.
                    page.Report = null;
                    pageIndex = report.CurrentPage;
                }
            }

            if (this.UndoLimit != 0)
            {
                StiCloudUndoRedo ur = StiCloudUndoRedo.CreateURFromObject(name, obj, report != null ? report.CurrentPage : pageIndex);
                ur.PageIndex = pageIndex;
                this.UndoStack.Push(ur);
                
                // Trimming drops the oldest entry. CopyTo writes the top first, so with UndoLimit
                // 15 and 16 entries, array[0] is the newest and array[15] the oldest. Pushing
                // indices 14 down to 0 rebuilds 15 entries with the newest still on top.
                if (this.UndoStack.Count > this.UndoLimit)
                {
                    //Symbolyc shortening of stacks
                    object[] array = new Object[this.UndoStack.Count];
                    this.UndoStack.CopyTo(array, 0);
                    this.UndoStack.Clear();
                    for (int index = array.Length - 2; index >= 0; index--)
                        this.UndoStack.Push(array[index]);
                }
            }

            // The redo stack is emptied on every save, even when recording is off.
            this.RedoStack.Clear();

            #region Fix for Pages with Reports
            if (page != null)
            {
                page.Report = report;
            }
            #endregion
        }

		public void Clear()
		{
			this.RedoStack.Clear();
			this.UndoStack.Clear();
		}

		public override void Init(StiDesignerControl designer)
		{
		    base.Init(designer);
		    this.Clear();
		}

		public override void Dispose()
		{
		    base.Dispose();
		    this.RedoStack.Clear();
		    this.UndoStack.Clear();
		}

		public void UndoStackPop()
		{
			if (this.UndoLimit != 0)this.UndoStack.Pop();
		}

		public void RedoStackPop()
		{
			if (this.UndoLimit != 0)this.RedoStack.Pop();
		}
		#endregion

		#region Properties
		public bool CanRedo
		{
			get
			{
				return this.RedoStack.Count > 0;
			}
		}

		public bool CanUndo
		{
			get
			{
				return this.UndoStack.Count > 0;
			}
		}

		/// <summary>
		/// The setters rename the top entry and do nothing when the stack is empty.
		/// </summary>
		public string UndoText
		{
			get
			{
				if (this.UndoStack.Count > 0)
				{
					return ((StiCloudUndoRedo)this.UndoStack.Peek()).Name;
				}
				
				return string.Empty;
			}
			set
			{
				if (UndoStack.Count > 0) 
				{
					((StiCloudUndoRedo)this.UndoStack.Peek()).Name = value;
				}
			}
		}

		public string RedoText
		{
			get
			{
				if (this.RedoStack.Count > 0)
				{
					return ((StiCloudUndoRedo)this.RedoStack.Peek()).Name;
				}
				
				return string.Empty;
			}
			set
			{
				if (RedoStack.Count > 0) 
				{
					((StiCloudUndoRedo)this.RedoStack.Peek()).Name = value;
				}
			}
		}
        #endregion
    }
}
