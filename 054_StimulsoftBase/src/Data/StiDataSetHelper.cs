/*
 * Narrows the column types of every table in a DataSet by parsing the text of each cell. For each
 * column, CheckColumnType asks ParseString for the type of every row's value. When all rows agree
 * on one type other than string, ChangeColumnDataType rebuilds the column with that type in the
 * same position.
 */
using System;
using System.Data;

namespace Stimulsoft.Base.Data
{
    internal static class StiDataSetHelper
    {
        /// <summary>
        /// Converts all DataTable in DataSet to the most appropriate Type.
        /// </summary>
        /// <param name="dataSet">The DataSet to convert.</param>
        internal static void CheckColumnType(DataSet dataSet)
        {
            for (int index = 0; index < dataSet.Tables.Count; index++)
            {
                for (int command = 0; command < dataSet.Tables[index].Columns.Count; command++)
                {
                    // name holds the type shared by all rows so far and is reset to null on the
                    // first disagreement. It also stays null for a table with no rows, so such
                    // columns are left unchanged.
                    Type name = null;
                    for (int row = 0; row < dataSet.Tables[index].Rows.Count; row++)
                    {
                        object contentinrow = dataSet.Tables[index].Rows[row][command];
                        Type colType = ParseString(contentinrow.ToString());
                        if (name == null)
                            name = colType;
                        else if (!name.Equals(colType))
                        {
                            name = null;
                            break;
                        }
                    }
                    // Example: values "1" and "300" give byte and then int, so name is null and
                    // the column is unchanged; "1" and "2" both give byte, so the column becomes
                    // byte.
                    if ((name != null) && (!name.Equals(typeof(string))))
                    {
                        ChangeColumnDataType(dataSet.Tables[index], dataSet.Tables[index].Columns[command], name);
                    }
                }
            }
        }

        private static void ChangeColumnDataType(DataTable table, DataColumn column, Type newtype)
        {
            // A column that the collection refuses to remove, such as one used by a constraint or
            // relation, keeps its type.
            if (!table.Columns.CanRemove(column)) return;
            DataColumn newColumn = new DataColumn("temp", newtype);
            table.Columns.Add(newColumn);
            try
            {
                // Values are converted into the temporary column first, so the original data stays
                // intact until every row has converted.
                foreach (DataRow row in table.Rows)
                {
                    row["temp"] = StiConvert.ChangeType(row[column], newtype);
                }
                int columnIndex = table.Columns.IndexOf(column);
                table.Columns.Remove(column);
                newColumn.ColumnName = column.ColumnName;
                // Renaming and moving the new column to the old index keep the table's column
                // names and order.
                table.Columns[newColumn.ColumnName].SetOrdinal(columnIndex);
            }
            catch (Exception)
            {
                // When a conversion fails, the original column is still in place and only the
                // added column is removed.
                if (table.Columns.Contains("temp") && table.Columns.Contains(newColumn.ColumnName))
                {
                    table.Columns.Remove(newColumn);
                }
            }
        }

        /// <summary>
        /// Takes a string value as a parameter, and returns the most appropriate data type.
        /// </summary>
        private static Type ParseString(string str)
        {
            bool boolValue;
            if (bool.TryParse(str, out boolValue))
                return typeof(bool);

            byte byteValue;
            if (byte.TryParse(str, out byteValue))
                return typeof(byte);

            int intValue;
            if (int.TryParse(str, out intValue))
                return typeof(int);

            double doubleValue;
            if (double.TryParse(str, out doubleValue))
                return typeof(double);

            DateTime dateValue;
            if (DateTime.TryParse(str, out dateValue))
                return typeof(DateTime);

            decimal decimalValue;
            if (decimal.TryParse(str, out decimalValue))
                return typeof(decimal);

            Guid guidValue;
            if (Guid.TryParse(str, out guidValue))
                return typeof(Guid);

            TimeSpan timespanValue;
            if (TimeSpan.TryParse(str, out timespanValue))
                return typeof(TimeSpan);

            char charValue;
            if (char.TryParse(str, out charValue))
                return typeof(char);

            return typeof(string);
        }
    }
}
