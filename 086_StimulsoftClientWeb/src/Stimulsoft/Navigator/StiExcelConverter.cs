/*
 * Holds the sheets of an Excel workbook as a DataSet. The constructor records whether the bytes
 * are in the newer xlsx format or the older xls one, then loads them through the matching helper.
 */
using System.Data;
using Stimulsoft.Base.Excel;

namespace Stimulsoft.Navigator
{
    internal class StiExcelConverter
    {
        private DataSet innerDataSet = new DataSet();
        internal DataSet InnerDataSet => innerDataSet;

        private void LoadDocumentToDataset(byte[] dataBytes)
        {
            using (var stream = new System.IO.MemoryStream(dataBytes))
            {
                if (isNewExcelFormat)
                    innerDataSet = StiExcelHelper.GetDataSetFromXlsxWithoutTypes(stream, true);
                else
                    innerDataSet = StiExcelHelper.GetDataSetFromXlsWithoutTypes(stream, true);
            }
        }

        internal int TableIndex { get; set; }

        private bool isNewExcelFormat = true;

        public StiExcelConverter(byte[] dataBytes, bool isNewExcelFormat)
        {
            this.isNewExcelFormat = isNewExcelFormat;
            // This call must follow the flag assignment, because loading reads isNewExcelFormat to
            // pick the reader.
            LoadDocumentToDataset(dataBytes);
        }
    }
}
