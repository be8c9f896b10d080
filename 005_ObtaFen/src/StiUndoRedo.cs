/*
 * Holds one undo/redo step as a named, serialized string snapshot of a report object, together
 * with the current page index. PageIndex defaults to -1, and IsForm is left for callers to set.
 * CreateURFromObject produces the snapshot, and CreateObjectFromUR deserializes it back into an
 * existing object.
 */
using System.IO;
using System.Text;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
	public sealed class StiUndoRedo
    {
		public string Name;
		public object Value;
		public int PageIndex = -1;
		public int CurrentPage;
		public bool IsForm;

		public StiUndoRedo(string name, object value, int currentPage)
		{
			Name = name;
			Value = value;
			CurrentPage = currentPage;
		}

		#region Methods

		/// <summary>
		/// A page's Report is set to null while it is serialized, so the owning report is not
		/// written with the page; it is reattached afterwards.
		/// </summary>
		public static StiUndoRedo CreateURFromObject(string name, object obj, int currentPage)
		{
			StiReport report = null;

			if (obj is StiPage && ((StiPage)obj).Report != null)
			{
				report = ((StiPage)obj).Report;
				((StiPage)obj).Report = null;
			}

			#region Serialize object
			var serializing = new StiSerializing(new StiReportObjectStringConverter());
			var sb = new StringBuilder();

			using (var writer = new StringWriter(sb))
			{
                serializing.Serialize(obj, writer, "StiUndoRedo", StiSerializeTypes.SerializeToAll, StiSerializeHeaders.All);
				writer.Close();
			}

            #endregion

            if (report != null)
			{
				((StiPage)obj).Report = report;
			}

			return new StiUndoRedo(name, sb.ToString(), currentPage);
		}

        /// <summary>
        /// Value must be the string written by CreateURFromObject; it is read into obj in place and
        /// obj itself is returned.
        /// </summary>
        public static object CreateObjectFromUR(StiUndoRedo ur, object obj)
        {
            using (var reader = new StringReader(ur.Value as string))
            {
                var serializing = new StiSerializing(new StiReportObjectStringConverter());
                serializing.Deserialize(obj, reader, "StiUndoRedo");
                reader.Close();

                // After a whole report is restored, every page that is not an IStiForm takes the
                // report's Unit as its ReportUnit.
                if (obj is StiReport)
                {
                    foreach (StiPage page in (obj as StiReport).Pages)
                    {
                        if (!(page is Stimulsoft.Report.Dialogs.IStiForm)) page.ReportUnit = (obj as StiReport).Unit;
                    }
                }
            }

            return obj;
        }
        #endregion
	}
}
