/*
 * Keeps one undo/redo snapshot: a name, a stored value, the current page, a page index and a form
 * flag. CreateURFromObject serializes an object to a string under the "StiUndoRedo" root and wraps
 * that string in a new instance. CreateObjectFromUR reads such a string back into an existing
 * object. PageIndex and IsForm are never set by the constructor or the factories, so callers
 * assign them afterwards if needed.
 */
using System.IO;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfUndoRedo
    {
        #region Fields
        private string name;
        /// <summary>
        /// Starts at -1 and stays there unless a caller assigns PageIndex.
        /// </summary>
        private int pageIndex = -1;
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

        /// <summary>
        /// CreateObjectFromUR reads this as a string, so it must hold text such as the output of
        /// CreateURFromObject.
        /// </summary>
        private object val;
        public object Value
        {
            get
            {
                return val;
            }
            set
            {
                val = value;
            }
        }

        private int currentPage;
        public int CurrentPage
        {
            get
            {
                return currentPage;
            }
            set
            {
                currentPage = value;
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

        private bool isForm;
        public bool IsForm 
        {
            get
            {
                return isForm;
            }
            set
            {
                isForm = value;
            }
        }
        #endregion

        #region Methods
        public static StiWpfUndoRedo CreateURFromObject(string name, object obj, int currentPage)
        {
            StiReport tempReport = null;
            // For a page attached to a report, the Report reference is cleared while serializing
            // and put back afterwards, so the snapshot is written from a page with no Report set.
            if (obj is StiPage && ((StiPage)obj).Report != null)
            {
                tempReport = ((StiPage)obj).Report;
                ((StiPage)obj).Report = null;
            }

            var serializing = new StiSerializing(new StiReportObjectStringConverter());
            var builder = new StringBuilder();
            using (var stringWriter = new StringWriter(builder))
            {
                serializing.Serialize(obj, stringWriter, "StiUndoRedo", StiSerializeTypes.SerializeToAll, (StiSerializeHeaders)15);
                stringWriter.Close();
            }
            // The reference is restored only after Serialize returns; there is no finally block,
            // so an exception leaves it null.
            if (tempReport != null)
                ((StiPage)obj).Report = tempReport;

            return new StiWpfUndoRedo(name, builder.ToString(), currentPage);
        }

        /// <summary>
        /// Deserializes into the given object in place and returns that same object, not a new one.
        /// </summary>
        public static object CreateObjectFromUR(StiWpfUndoRedo ur, object obj)
        {
            using (var stringReader = new StringReader(ur.Value as string))
            {
                var serializing = new StiSerializing(new StiReportObjectStringConverter());
                serializing.Deserialize(obj, stringReader, "StiUndoRedo");
                stringReader.Close();
                var report = obj as StiReport;
                // After a whole report is loaded, each page that is not a form gets the report's
                // Unit as its ReportUnit.
                if (report != null)
                {
                    foreach (StiPage page in report.Pages)
                    {
                        if (!(page is IStiForm))
                            page.ReportUnit = report.Unit;
                    }
                }
            }
            return obj;
        }
        #endregion

        #region Constructors
        public StiWpfUndoRedo(string name, object value, int currentPage)
        {
            this.name = name;
            this.val = value;
            this.currentPage = currentPage;
        }
        #endregion
    }
}
