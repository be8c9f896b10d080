using System.Data;
using System.Text;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Reads a CSV file into one table (CSV-Table).
    /// </summary>
    public class StiCsvConnector : StiFileDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.CsvDataSource;

        public override string Name => "CSV";

        public override StiFileType FileType => StiFileType.Csv;
        #endregion

        #region Methods
        public override DataSet GetDataSet(StiFileDataOptions options)
        {
            var csv = (StiCsvOptions)options;
            var encoding = csv.CodePage == 0 ? Encoding.UTF8 : Encoding.GetEncoding(csv.CodePage);
            var delimiter = string.IsNullOrEmpty(csv.Separator) ? ',' : csv.Separator[0];

            var dataSet = new DataSet();
            dataSet.Tables.Add(StiCsvHelper.ReadTable(StiFileItemTable.DefaultCsvTableName, encoding.GetString(csv.Content ?? new byte[0]), delimiter));
            return dataSet;
        }
        #endregion
    }
}
