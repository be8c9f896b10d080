/*
 * Holds one undo/redo step as a name, a serialized value and the page that was current.
 * CreateURFromObject serializes an object to a string under the StiUndoRedo root.
 * CreateObjectFromUR reads such a string back into an existing object, so restoring depends on the
 * caller supplying an instance of the matching type.
 */
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System.IO;
using System.Text;

namespace ObtaFen.Services
{
    internal class StiUndoRedo
    {
        #region Fields
        public string Name;

        public object Value;

        public int CurrentPage;

        /// <summary>
        /// Defaults to -1; neither method in this class assigns it.
        /// </summary>
        public int PageIndex = -1;
        #endregion

        #region Ctor
        public StiUndoRedo(string name, object value, int currentPage)
        {
            this.Name = name;
            this.Value = value;
            this.CurrentPage = currentPage;
        }
        #endregion

        #region Methods
        public static StiUndoRedo CreateURFromObject(string name, object obj, int currentPage)
        {
            var report = (StiReport)null;
            // A page's link to its report is cleared while serializing so the serializer does not
            // follow it into the owning report.
            if ((obj is StiPage) && ((StiPage)obj).Report != null)
            {
                report = ((StiPage)obj).Report;
                ((StiPage)obj).Report = null;
            }

            var serialize = new StiSerializing(new StiReportObjectStringConverter());
            var sb = new StringBuilder();
            
            using (StringWriter writer = new StringWriter(sb))
            {
                serialize.Serialize(obj, writer, "StiUndoRedo", StiSerializeTypes.SerializeToAll, StiSerializeHeaders.SerializeToAll);
                writer.Close();
            }

            // The link is put back only when it was cleared above, leaving the page attached
            // exactly as before.
            if (report != null)
                ((StiPage)obj).Report = report;

            return new StiUndoRedo(name, sb.ToString(), currentPage);
        }

        public static object CreateObjectFromUR(StiUndoRedo ur, object obj)
        {
            using (StringReader reader = new StringReader(ur.Value as string))
            {
                var serialize = new StiSerializing(new StiReportObjectStringConverter());
                serialize.Deserialize(obj, reader, "StiUndoRedo");
                reader.Close();

                var report = obj as StiReport;
                if (report != null)
                {
                    // After a whole report is restored, each non-form page gets the report's unit;
                    // dialog forms are skipped.
                    foreach (StiPage page in report.Pages)
                    {
                        if (!(page is Stimulsoft.Report.Dialogs.IStiForm))
                            page.ReportUnit = report.Unit;
                    }
                }
            }
            return obj;
        }
        #endregion
    }
}
