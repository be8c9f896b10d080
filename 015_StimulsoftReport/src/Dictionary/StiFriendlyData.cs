using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Reads the data files that a folder holds, so that they can be registered in a report:
    /// each XML file (with the XSD schema of the same name beside it, if there is one) and each
    /// JSON file gives a data set named after the file; the CSV files give one data set named after
    /// the folder, a table each.
    /// </summary>
    public static class StiFriendlyData
    {
        #region Methods
        /// <summary>
        /// Returns the data sets of the files in the folder, or null when it holds none.
        /// </summary>
        public static List<DataSet> GetFromFolder(string path)
        {
            if (!Directory.Exists(path)) return null;

            var dataSets = new List<DataSet>();

            foreach (var file in Directory.GetFiles(path, "*.xml").OrderBy(f => f))
            {
                var dataSet = new DataSet(Path.GetFileNameWithoutExtension(file));
                var schema = Path.ChangeExtension(file, ".xsd");
                if (File.Exists(schema))
                    dataSet.ReadXmlSchema(schema);

                dataSet.ReadXml(file);
                dataSets.Add(dataSet);
            }

            foreach (var file in Directory.GetFiles(path, "*.json").OrderBy(f => f))
            {
                var dataSet = StiJsonToDataSetConverterV3.GetDataSet(File.ReadAllText(file));
                if (dataSet == null) continue;

                dataSet.DataSetName = Path.GetFileNameWithoutExtension(file);
                dataSets.Add(dataSet);
            }

            if (Directory.GetFiles(path, "*.csv").Any())
            {
                var name = new DirectoryInfo(path).Name;
                dataSets.Add(new StiCsvDatabase(name, path).GetDataSet());
            }

            return dataSets.Count > 0 ? dataSets : null;
        }
        #endregion
    }
}
