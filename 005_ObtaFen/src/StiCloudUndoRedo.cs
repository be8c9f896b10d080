/*
 * Captures an object's state as a serialized string snapshot and restores such a snapshot into an
 * existing object. CreateURFromObject serializes under the root name StiUndoRedo and wraps the
 * text with a name and a page number. CreateObjectFromUR reads the text back into the object it is
 * given, so both sides must use the same root name and converter.
 */
using System.IO;
using System.Text;

using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base;

namespace ObtaFen
{
    public sealed class StiCloudUndoRedo
    {
        #region Fields
        public string Name;
        public object Value;
        public int CurrentPage;
        public bool IsForm;
        #endregion

        #region Methods
        /// <summary>
        /// For a page still attached to a report, the Report link is cleared while serializing and
        /// put back afterwards, so the page is written with no report attached.
        /// </summary>
        public static StiCloudUndoRedo CreateURFromObject(string name, object obj, int currentPage)
        {
            StiReport report = null;
            if ((obj is StiPage) && (((StiPage)obj).Report != null))
            {
                report = ((StiPage)obj).Report;
                ((StiPage)obj).Report = null;
            }

            StiSerializing serializing = new StiSerializing(new StiReportObjectStringConverter());

            StringBuilder objState = new StringBuilder();
            using (StringWriter writer = new StringWriter(objState))
            {
                serializing.Serialize(obj, writer, "StiUndoRedo", StiSerializeTypes.SerializeToAll);
                writer.Close();
            }

            if (report != null)
            {
                ((StiPage)obj).Report = report;
            }

            return new StiCloudUndoRedo(name, objState.ToString(), currentPage);
        }

        public static object CreateObjectFromUR(StiCloudUndoRedo ur, object obj)
        {
            // Value must hold the string produced by CreateURFromObject; any other value becomes
            // null for the reader.
            using (var reader = new StringReader(ur.Value as string))
            {
                StiSerializing deserial = new StiSerializing(new StiReportObjectStringConverter());
                // Deserializes into obj in place, so the returned object is the same instance that
                // was passed in.
                deserial.Deserialize(obj, reader, "StiUndoRedo");
                reader.Close();

                var report = obj as StiReport;
                if (report != null)
                {
                    // After a whole report is loaded, every page that is not a form has its
                    // ReportUnit set to the report's Unit.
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
        #endregion

        #region Properties
        /// <summary>
        /// -1 means the snapshot covers the whole object; otherwise it is the index of the single
        /// page the snapshot holds.
        /// </summary>
        public int PageIndex = -1;
        #endregion


        #region Constructor
        public StiCloudUndoRedo(string name, object value, int currentPage)
        {
            this.Name = name;
            this.Value = value;
            this.CurrentPage = currentPage;
        }
        #endregion
    }
}
