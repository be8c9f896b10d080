using System.Data;
using System.IO;
using System.Text;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Reads the table of a CSV text (UTF-8, comma separated, the first record naming the columns), as the user source
    /// keeps its rows and imports a file.
    /// </summary>
    public static class StiCsvHelper
    {
        #region Methods
        public static DataTable GetTable(string path)
        {
            return GetTable(path, File.ReadAllBytes(path));
        }

        public static DataTable GetTable(byte[] content)
        {
            return GetTable(null, content);
        }

        private static DataTable GetTable(string path, byte[] content)
        {
            if (content == null) return null;

            var name = path != null ? Path.GetFileNameWithoutExtension(path) : "Table";
            return StiCsvDatabase.ReadTable(name, Encoding.UTF8.GetString(content), ',');
        }
        #endregion
    }
}
