/*
 * Saves a designer object as serialized text for undo/redo and later loads that text back into an
 * object. CreateURFromObject serializes the object and keeps the text in Value, along with a name
 * and the current page. For a page, it first detaches the page's Report reference and puts it back
 * afterward. CreateObjectFromUR deserializes the stored text into an object passed in by the
 * caller. When that object is a report, it then sets each non-form page's unit to the report's
 * unit.
 */
#region usings
using System.IO;
using System.Text;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Describes a StiUndoRedo object.
	/// </summary>
	public class StiUndoRedo
	{
		#region Fields
		private string name;
		private object val;
		private int currentPage;
		/// <summary>
		/// Starts at -1; nothing in this class sets it except through the PageIndex property.
		/// </summary>
		private int pageIndex = -1;
		private bool isForm;
		#endregion

		#region Properties
		public string Name
		{
			get	
			{
				return name;
			}
			set	
			{
				name = value;
			}
		}

		public object Value
		{
			get	
			{
				return this.val;
			}
			set	
			{
				this.val = value;
			}
		}

		public int CurrentPage
		{
			get	
			{
				return this.currentPage;
			}
			set	
			{
				this.currentPage = value;
			}
		}

		public int PageIndex
		{
			get	
			{
				return this.pageIndex;
			}
			set	
			{
				this.pageIndex = value;
			}
		}

		public bool IsForm
		{
			get	
			{
				return this.isForm;
			}
			set	
			{
				this.isForm = value;
			}
		}
		#endregion

		/// <summary>
		/// Creates an UnodRedo object from an object. 
		/// </summary>
		public static StiUndoRedo CreateURFromObject(string name, object obj, int currentPage)
		{
            #region Check and remove Report property in the Page
		    StiReport report = null;
		    // The page's Report is cleared before serializing so the owning report is not written
		    // into the page's snapshot; the original reference is held in the local and restored
		    // below.
		    if ((obj is StiPage) && (((StiPage) obj).Report != null))
		    {
		        report = ((StiPage) obj).Report;
                ((StiPage)obj).Report = null;
		    }
		    #endregion

			StiSerializing s = new StiSerializing(new StiReportObjectStringConverter());
			StringBuilder sb = new StringBuilder();
            using (StringWriter sw = new StringWriter(sb))
            {
                // The root name "StiUndoRedo" must match the name that CreateObjectFromUR passes
                // to Deserialize.
                s.Serialize(obj, sw, "StiUndoRedo", StiSerializeTypes.SerializeToAll);
                sw.Close();
            }

		    #region Set Report back to the Page
		    // Runs only when a Report was detached above, so a page that had no Report stays
		    // without one.
		    if (report != null)
		    {
                ((StiPage) obj).Report = report;
		    }
		    #endregion

            // Value holds the serialized string; CreateObjectFromUR reads it back with an "as
            // string" cast.
            return new StiUndoRedo(name, sb.ToString(), currentPage);
		}

		/// <summary>
		/// Rebuilds an object from this UnDoRedo.
		/// </summary>
		public static object CreateObjectFromUR(StiUndoRedo ur, object obj)
		{
		    // If Value is not a string, the cast gives null and the StringReader constructor
		    // throws ArgumentNullException.
		    using (StringReader sr = new StringReader(ur.Value as string))
		    {
                StiSerializing s = new StiSerializing(new StiReportObjectStringConverter());
                // Fills the caller's existing instance instead of creating a new one, so the
                // returned object is the same reference that was passed in.
                s.Deserialize(obj, sr, "StiUndoRedo");
                sr.Close();

                //SyncReportUnits
                var report = obj as StiReport;
                if (report != null)
                {
                    foreach (StiPage page in report.Pages)
                    {
                        // Pages that implement IStiForm are skipped and keep their own unit.
                        if (!(page is IStiForm)) page.ReportUnit = report.Unit;
                    }
                }
		    }

			return obj;
		}

		public StiUndoRedo(string name, object value, int currentPage)
		{
			this.name = name;
			this.val = value;
			this.currentPage = currentPage;
		}
	}
}
