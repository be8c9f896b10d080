/*
 * Serves a JSON data file as one text payload. Test checks that PathData is set and names an
 * existing file. Execute runs Test first, and only when Test passes does it fill the result with
 * the connection name and the whole file read as UTF-8.
 */
using System.IO;
using System.Text;

namespace Stimulsoft.Report.NetCore.DataAdapters
{
    public class StiJSONDataAdapter : StiDataAdapter
    {
        public override StiConnectionType Type
        {
            get
            {
                return StiConnectionType.JSON;
            }
        }

        public override StiDataResult Test()
        {
            var result = CreateResult();

            // The empty-path check comes first, so a null or empty path never reaches File.Exists
            // and gets its own message.
            if (string.IsNullOrEmpty(Connection.PathData))
                result.Notice = "The JSON data path is empty.";

            else if (!File.Exists(Connection.PathData))
                result.Notice = $"The \"{Connection.PathData}\" file is not found.";

            // Success is derived from the notice: any message set above marks the test as failed.
            result.Success = string.IsNullOrEmpty(result.Notice);

            return result;
        }

        public override StiDataResult Execute()
        {
            // Reusing Test means a missing or empty path returns the failed result with its notice
            // and never tries to read the file.
            var result = Test();
            if (!result.Success) return result;

            result.ConnectionName = Connection.Name;
            result.Data = File.ReadAllText(Connection.PathData, Encoding.UTF8);

            return result;
        }

        public StiJSONDataAdapter(StiConnectionParams connection)
            : base(connection)
        {

        }
    }
}
