/*
 * Serves XML data or its schema as text. Test validates the paths, and Execute runs Test first and
 * then reads one file as UTF-8. When PathSchema is null the data file at PathData is used. When
 * PathSchema is set the schema file is used instead and PathData is never checked.
 */
using System.IO;
using System.Text;

namespace Stimulsoft.Report.NetCore.DataAdapters
{
    public class StiXMLDataAdapter : StiDataAdapter
    {
        public override StiConnectionType Type
        {
            get
            {
                return StiConnectionType.XML;
            }
        }

        public override StiDataResult Test()
        {
            var result = CreateResult();

            // The data path is checked only when no schema path is given at all; an empty but
            // non-null PathSchema skips this block too.
            if (Connection.PathSchema == null)
            {
                if (string.IsNullOrEmpty(Connection.PathData)) 
                    result.Notice = "The XML data path is empty.";

                else if (!File.Exists(Connection.PathData)) 
                    result.Notice = $"The \"{Connection.PathData}\" file is not found.";
            }

            // Only a non-empty schema path is checked for existence. An empty string passes both
            // checks, so Test succeeds with no notice.
            if (!string.IsNullOrEmpty(Connection.PathSchema) && !File.Exists(Connection.PathSchema)) 
                result.Notice = $"The \"{Connection.PathSchema}\" file is not found.";

            result.Success = string.IsNullOrEmpty(result.Notice);

            return result;
        }

        public override StiDataResult Execute()
        {
            var result = Test();
            if (!result.Success) return result;

            result.ConnectionName = Connection.Name;
            // A null PathSchema reads the data file and a non-empty one reads the schema file. An
            // empty PathSchema falls through to null, so the result carries no data even though
            // Test passed.
            result.Data = Connection.PathSchema == null ? File.ReadAllText(Connection.PathData, Encoding.UTF8) :
                    (!string.IsNullOrEmpty(Connection.PathSchema) ? File.ReadAllText(Connection.PathSchema, Encoding.UTF8) : null);

            return result;
        }

        public StiXMLDataAdapter(StiConnectionParams connection)
            : base(connection)
        {

        }
    }
}
