/*
 * Decodes binary replies into report dictionary structures. ParseRetrieveColumns turns a column
 * list into a StiDataColumnsCollection. ParseBuildObjectsResult reads a shared type table and then
 * tables, views and stored procedures, storing them as TableInfo lists under the keys "Tables",
 * "Views" and "StoredProcedures". Both methods read strictly in stream order through
 * StiBinaryReader, so the sender must write the fields in exactly this order. TableInfo names pass
 * through CheckName, which turns a fixed set of _xHHHH_ escapes back into characters.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.WpfDesign.WCFService
{
    public static class PriviVelBuildHelper
    {
        #region class Input
        public static class Input
        {
            /// <summary>
            /// Undoes XML-style escapes for twelve characters only. For example,
            /// "Order_x0020_Details" becomes "Order Details". Other escapes, and lowercase hex
            /// forms such as "_x002a_", are left unchanged. A null name gives an empty string,
            /// because StringBuilder treats a null initial value as empty.
            /// </summary>
            public static string CheckName(string name)
            {
                var sb = new System.Text.StringBuilder(name);

                sb.Replace("_x0020_", " ");
                sb.Replace("_x0040_", "@");
                sb.Replace("_x007e_", "~");
                sb.Replace("_x0024_", "$");
                sb.Replace("_x0023_", "#");
                sb.Replace("_x0025_", "%");
                sb.Replace("_x0026_", "&");
                sb.Replace("_x002A_", "*");
                sb.Replace("_x005E_", "^");
                sb.Replace("_x0028_", "(");
                sb.Replace("_x0029_", ")");
                sb.Replace("_x0021_", "!");

                return sb.ToString();
            }

            /// <summary>
            /// Returns null for null data, not an empty collection. Layout: an Int32 count, then
            /// for each column a name and a type name string.
            /// </summary>
            public static Stimulsoft.Report.Dictionary.StiDataColumnsCollection ParseRetrieveColumns(byte[] data)
            {
                if (data == null) return null;

                using (var stream = new System.IO.MemoryStream(data))
                using (var reader = new Stimulsoft.Report.WCFService.StiBinaryReader(stream))
                {
                    var columns = new Stimulsoft.Report.Dictionary.StiDataColumnsCollection();

                    int columnCount = reader.ReadInt32();

                    for (int i = 0; i < columnCount; i++)
                    {
                        string columnName = reader.ReadNullableString();
                        string typeFull = reader.ReadNullableString();

                        // Type.GetType resolves only assembly-qualified names or types in the
                        // calling assembly and the core library, and returns null otherwise. In
                        // that case the column keeps its type name as a StiUndefinedType instead
                        // of being dropped.
                        var type = System.Type.GetType(typeFull);
                        if (type == null) type = new Stimulsoft.Base.StiUndefinedType(typeFull);

                        columns.Add(new Stimulsoft.Report.Dictionary.StiDataColumn(columnName, type));
                    }

                    return columns;
                }
            }

            /// <summary>
            /// Unlike ParseRetrieveColumns, null data gives an empty dictionary with no keys.
            /// Otherwise all three keys are present, even when their counts are zero. Layout: a
            /// type-name table, then tables, views and stored procedures. Each section is a count
            /// followed by, for each entry, a name, a column count, and for each column a name plus
            /// an Int32 index into the type table.
            /// </summary>
            public static Dictionary<string, List<TableInfo>> ParseBuildObjectsResult(byte[] data)
            {
                var structure = new Dictionary<string, List<TableInfo>>();

                if (data != null)
                {
                    using (var stream = new System.IO.MemoryStream(data))
                    using (var reader = new Stimulsoft.Report.WCFService.StiBinaryReader(stream))
                    {
                        // Each type is sent once and referenced by its position, so columns of the
                        // same type share one entry.
                        var typesList = new List<Type>();

                        int preCount = reader.ReadInt32();
                        for (int precnt = 0; precnt < preCount; precnt++)
                        {
                            var type = Stimulsoft.Base.StiTypeFinder.GetType(reader.ReadNullableString(), false);

                            typesList.Add(type);
                        }

                        int tableCount = reader.ReadInt32();

                        var tables = new List<TableInfo>();
                        // The list is registered before it is filled, so later Add calls go into
                        // this same instance.
                        structure.Add("Tables", tables);

                        for (int tblcnt = 0; tblcnt < tableCount; tblcnt++)
                        {
                            string tableName = reader.ReadNullableString();
                            var tableHelper = new TableInfo(tableName);

                            int columnCount = reader.ReadInt32();
                            for (int colcnt = 0; colcnt < columnCount; colcnt++)
                            {
                                string columnName = reader.ReadNullableString();
                                int columnTypeIndex = reader.ReadInt32();
                                // Example: with the type table [System.Int32, System.String],
                                // index 1 gives String. An index outside the table makes the List
                                // indexer throw ArgumentOutOfRangeException.
                                var columnType = typesList[columnTypeIndex];

                                tableHelper.fieldHelper.Add(new TableInfoField(columnName, columnType));
                            }

                            tables.Add(tableHelper);
                        }


                        // Views and then stored procedures repeat the table layout exactly, and
                        // they must come in this order.
                        int viewCount = reader.ReadInt32();

                        var views = new List<TableInfo>();
                        structure.Add("Views", views);

                        for (int viecnt = 0; viecnt < viewCount; viecnt++)
                        {
                            string viewName = reader.ReadNullableString();
                            var viewHelper = new TableInfo(viewName);

                            int columnCount = reader.ReadInt32();
                            for (int colcnt = 0; colcnt < columnCount; colcnt++)
                            {
                                string columnName = reader.ReadNullableString();
                                int columnTypeIndex = reader.ReadInt32();
                                var columnType = typesList[columnTypeIndex];

                                viewHelper.fieldHelper.Add(new TableInfoField(columnName, columnType));
                            }

                            views.Add(viewHelper);
                        }


                        int storedProcCount = reader.ReadInt32();

                        var procs = new List<TableInfo>();
                        structure.Add("StoredProcedures", procs);

                        for (int procn = 0; procn < storedProcCount; procn++)
                        {
                            string procName = reader.ReadNullableString();
                            var procHelper = new TableInfo(procName);

                            int columnCount = reader.ReadInt32();
                            for (int colcnt = 0; colcnt < columnCount; colcnt++)
                            {
                                string columnName = reader.ReadNullableString();
                                int columnTypeIndex = reader.ReadInt32();
                                var columnType = typesList[columnTypeIndex];

                                procHelper.fieldHelper.Add(new TableInfoField(columnName, columnType));
                            }

                            procs.Add(procHelper);
                        }
                    }
                }

                return structure;
            }
        }
        #endregion

        #region class TableInfoField
        /// <summary>
        /// Holds one column name and its resolved type; the name is kept as read, without
        /// CheckName.
        /// </summary>
        public class TableInfoField
        {
            public string name;
            public Type type;

            public TableInfoField(string name, Type type)
            {
                this.name = name;
                this.type = type;
            }
        }
        #endregion

        #region class TableInfo
        /// <summary>
        /// Holds a named object and its columns; fieldHelper starts empty and
        /// ParseBuildObjectsResult fills it after construction.
        /// </summary>
        public class TableInfo
        {
            public string tableName;
            public List<TableInfoField> fieldHelper = new List<TableInfoField>();

            public TableInfo(string tableName)
            {
                // Only the object name is unescaped here, so "Sales_x0024_" is stored as "Sales$".
                this.tableName = Input.CheckName(tableName);
            }
        }
        #endregion
    }
}
