/*
 * Reads a workbook stored as a server item and returns JSON text for a web client. Both public
 * methods take itemKey and SessionKey from the request string and call ParseExcel. ParseExcel
 * fetches the item's bytes and returns either a ready JSON error string or a StiExcelConverter
 * over those bytes. GetExcelSheetNames lists the converter's table names, and GetExcelData
 * flattens one table into rows of CellObj entries. Callers tell the two outcomes apart only by
 * checking whether the result is a string.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Navigator;
using Stimulsoft.Server;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;
using System;
using System.Collections;
using System.Data;

namespace Stimulsoft.Client.Web.Helper
{
    /// <summary>
    /// Helper methods for Excel file import.
    /// </summary>
    public class StiExcelImportHelper
    {
        #region Methods
        /// <summary>
        /// Returns all the sheet names of Excel file.
        /// </summary>
        public static string GetExcelSheetNames(string data)
        {
            var itemKey = StiPreviewHelper.ExtractValue(data, "itemKey");
            var sessionKey = StiPreviewHelper.ExtractValue(data, "SessionKey");

            var result = ParseExcel(itemKey, sessionKey);

            // A string result is already a serialized error, so it goes back to the client
            // unchanged.
            if (result is string)
                return result as string;

            var excelReportSource = result as StiExcelConverter;
            var list = new ArrayList();
            // A workbook that parsed to no tables gets the same notice as unreadable data, so the
            // client sees one error for both cases.
            if (excelReportSource != null && excelReportSource.InnerDataSet != null && excelReportSource.InnerDataSet.Tables.Count > 0)
            {
                for (var i = 0; i < excelReportSource.InnerDataSet.Tables.Count; i++)
                {
                    list.Add(excelReportSource.InnerDataSet.Tables[i].TableName);
                }
            }
            else {
                return string.Format(ERR_STR, "File.MessageWrongExcelDocument");
            }
            
            return StiJsonHelper.SaveToJsonString(new Hashtable() {
                { "ResultSuccess", true },
                { "Sheets", list }
            });
        }

        /// <summary>
        /// Braces are doubled for string.Format, so formatting with File.MessageWrongExcelDocument
        /// yields {"ResultNoticeIdent":  "File.MessageWrongExcelDocument" }.
        /// </summary>
        private static string ERR_STR = "{{\"ResultNoticeIdent\":  \"{0}\" }}";

        /// <summary>
        /// Holds one cell of the grid sent to the client. Row and column are stored as text, and
        /// header cells use row -1.
        /// </summary>
        public class CellObj {
            public string value;
            public string row;
            public string col;
            public CellObj(string value, int col, int row) {
                this.value = value;
                this.col = col.ToString();
                this.row = row.ToString();
            }
        }

        /// <summary>
        /// Returns the table with data from Excel.
        /// </summary>
        public static string GetExcelData(string data)
        {
            var itemKey = StiPreviewHelper.ExtractValue(data, "itemKey");
            var sheetIndex = StiPreviewHelper.ExtractValue(data, "sheetIndex");
            var sessionKey = StiPreviewHelper.ExtractValue(data, "SessionKey");

            var result = ParseExcel(itemKey, sessionKey);

            if (result is string)
                return result as string;

            var excelReportSource = result as StiExcelConverter;

            var list = new ArrayList();

            // sheetIndex comes from the request text. When it is absent, ExtractValue gives null
            // and Convert.ToInt16 turns that into 0, so the first sheet is read.
            excelReportSource.TableIndex = System.Convert.ToInt16(sheetIndex);

            var l = new ArrayList();
            var dv = excelReportSource.InnerDataSet.Tables[excelReportSource.TableIndex].DefaultView;
            foreach (DataColumn c in dv.Table.Columns)
            {
                l.Add((new CellObj(c.ColumnName, c.Ordinal, -1)) as Object);
            }

            // The header row is the first entry of the result, so data rows sit from list index 1
            // while carrying row numbers from 0.
            list.Add(l);

            int rowOrdinal = 0;
            foreach (DataRow r in dv.Table.Rows)
            {
                l = new ArrayList();
                var columnOrdinal = 0;
                foreach (var o in r.ItemArray)
                {
                    // Every value is turned into text with ToString, so a DBNull cell becomes an
                    // empty string.
                    l.Add(new CellObj(o.ToString(), columnOrdinal, rowOrdinal));
                    columnOrdinal++;
                }
                list.Add(l);
                rowOrdinal++;
            }

            return StiJsonHelper.SaveToJsonString(new Hashtable() {
                { "ResultSuccess", true },
                { "Sheets", list }
            });
        }

        private static object ParseExcel(string itemKey, string sessionKey)
        {
            var commandGet = new StiItemResourceCommands.Get
            {
                ItemKey = itemKey,
                SessionKey = sessionKey
            };

            var resultObject = StiCommandToServer.RunCommand(commandGet);

            // A failed command is serialized as returned, so the client receives the command
            // object itself as the error.
            if (!resultObject.ResultSuccess)
            {
                return StiJsonHelper.SaveToJsonString(resultObject);
            }

            var result = resultObject as StiItemResourceCommands.Get;

            // Get Result
            if ((result == null) || (!result.ResultSuccess))
            {
                return StiJsonHelper.SaveToJsonString(resultObject);
            }
            byte[] resultData = result.ResultResource;

            // Data that does not match the four-byte signature still reaches the converter, with
            // xlsxType left false.
            var xlsxType = false;
            // Check Excel XLS
            if (resultData != null && resultData.Length > 4)
            {
                // XLSX type [0]='P' [1]='K'
                if (resultData[0] == 80 && resultData[1] == 75 && resultData[2] == 3 && resultData[3] == 4)
                {
                    xlsxType = true;
                }
            }
            else
                return string.Format(ERR_STR, "File.MessageWrongExcelDocument");

            return new StiExcelConverter(resultData, xlsxType);
        }
        #endregion
    }
}
