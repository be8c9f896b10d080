using System.Data;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Base.Excel;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The data of a data resource (JSON, XML, CSV, Excel, dBase) as a data set: the resource windows show it.
    /// </summary>
    public static class StiResourceArrayToDataSet
    {
        /// <summary>
        /// Returns the data set of the content, or null for a kind that holds no data.
        /// </summary>
        public static DataSet Get(StiResourceType type, byte[] content)
        {
            if (content == null) return null;

            switch (type)
            {
                case StiResourceType.Json:
                    return StiJsonToDataSetConverterV3.GetDataSet(content);

                case StiResourceType.Xml:
                    var dataSet = new DataSet();
                    using (var stream = new MemoryStream(content))
                        dataSet.ReadXml(stream);
                    return dataSet;

                case StiResourceType.Csv:
                    return WithTable(StiCsvHelper.GetTable(content));

                case StiResourceType.Dbf:
                    return WithTable(StiDBaseHelper.GetTable(content, 0));

                case StiResourceType.Excel:
                    // An .xlsx is a zip package ("PK"); anything else is read as an .xls.
                    using (var stream = new MemoryStream(content))
                        return content.Length > 1 && content[0] == 'P' && content[1] == 'K'
                            ? StiExcelHelper.GetDataSetFromXlsxWithoutTypes(stream, true)
                            : StiExcelHelper.GetDataSetFromXlsWithoutTypes(stream, true);

                default:
                    return null;
            }
        }

        private static DataSet WithTable(DataTable table)
        {
            var dataSet = new DataSet();
            if (table != null) dataSet.Tables.Add(table);
            return dataSet;
        }
    }
}
