/*
 * Turns parsed JSON into a DataSet with one table per nested collection and DataRelations that
 * link each owner row to the rows of its nested array. The public overloads parse text, bytes or a
 * file and pass the object tree to the private GetDataSet. That method first normalizes the tree
 * with CorrectJson, then flattens it with FillCollection into metadata entries grouped by table
 * name. FillCollection writes marker strings beginning with "#relation#" into the objects, and
 * GetDataSet later resolves them into row indexes, so an owner's link column and the nested
 * table's relationId column hold matching numbers. A text column can be retyped to decimal, bool
 * or DateTime from its first non-null value.
 */
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Json2;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace Stimulsoft.Base
{
    public static class StiJsonToDataSetConverterV3
    {
        #region Classes
        /// <summary>
        /// One flattened JSON object. Address is its path, such as ".orders.#array#0";
        /// CollectionName and Cast carry the underscore-joined table name built by FillCollection;
        /// Object is the dictionary that becomes a row; IsEmpty marks a placeholder standing for an
        /// empty array.
        /// </summary>
        private class StiJsonMetaData
        {
            public string CollectionName { get; set; }
            public string Address { get; set; }
            public string Cast { get; set; }
            public Dictionary<string, object> Object { get; set; }
            public bool IsEmpty { get; set; }
        }

        /// <summary>
        /// A link found while filling rows. ChildColumn is the link column in the owning table and
        /// ParentTableName is the table built from the nested array, which is how the relation loop
        /// below reads them.
        /// </summary>
        private class StiJsonRelationData
        {
            public DataColumn ChildColumn { get; set; }
            public DataTable ChildTable { get; set; }
            public string ParentTableName { get; set; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Works in three passes: group the flattened entries by cast and resolve relationId
        /// markers, fill one table per cast, then number the link columns and add the relations.
        /// With maxDataRows set, each table stops after that many entries, and dropped entries
        /// count toward the limit.
        /// </summary>
        private static DataSet GetDataSet(object json, StiRelationDirection relationDirection, int? maxDataRows = null)
        {
            // CorrectJson must run first, because FillCollection expects every nested object to
            // sit in a list and the top level to be a dictionary.
            json = CorrectJson(json);

            var collections = new List<StiJsonMetaData>();
            // Entries arrive in post-order: the items of a nested array are appended before the
            // object that owns them, and the relationId numbering below relies on that order.
            FillCollection(collections, "", "", "", json, true);

            // groups maps each entry's address to the shared list of its cast, so a
            // "#relation#<address>" marker can be turned into a table. relationDataRows holds, for
            // each cast list, the position where the "-1" lookup starts.
            var groups = new Dictionary<string, List<StiJsonMetaData>>();
            var collectionsByCast = new Dictionary<string, List<StiJsonMetaData>>();
            var relationDictionary = new Dictionary<string, StiJsonRelationData>();
            var relationDataRows = new Dictionary<List<StiJsonMetaData>, int>();

            // Collects relationId columns that may end up unused; any still listed after the
            // relations are built are removed.
            var removeColumns = new List<DataColumn>();

            //Correct list of collections, create casts
            var castCounter = new Dictionary<string, int>();
            foreach (var collection in collections)
            {
                if (collection == null) continue;

                List<StiJsonMetaData> items;
                if (collectionsByCast.ContainsKey(collection.Cast))
                    items = collectionsByCast[collection.Cast];
                else
                {
                    items = new List<StiJsonMetaData>();
                    castCounter[collection.Cast] = 0;
                }

                // The "-1" lookup for this cast list restarts at its first entry whenever one of
                // its entries is grouped.
                relationDataRows[items] = 0;
                groups[collection.Address] = items;
                items.Add(collection);
                collectionsByCast[collection.Cast] = items;

                if (!collection.IsEmpty)
                    castCounter[collection.Cast]++;

                // A relationId of "#relation#orders" on an item becomes the number of non-empty
                // "orders" entries seen so far. Owners come after their items, so that number is
                // the row index the owner is about to get. With orders holding items [a, b] and
                // [c], the order is a, b, order0, c, order1. Items a and b get "0" because the
                // cast has not been seen yet, and c gets "1".
                if (collection.Object.ContainsKey("relationId"))
                {
                    var relationId = collection.Object["relationId"]?.ToString();
                    if (relationId != null && relationId.IndexOf("#relation#") == 0)
                    {
                        string cast = relationId.Replace("#relation#", "");
                        if (collectionsByCast.ContainsKey(cast))
                            collection.Object["relationId"] = castCounter[cast].ToString();
                        else
                            collection.Object["relationId"] = "0";
                    }
                }
            }
            // All entries stay reachable through collectionsByCast and groups.
            collections = null;

            var dataSet = new DataSet();
            foreach (var dataItem in collectionsByCast.Values)
            {
                // rowIndex counts every entry of this cast, added or dropped. It is both the
                // maxDataRows counter and the provisional value written into link columns.
                int rowIndex = 0;
                // Holds the string columns created in this pass whose type has not yet been
                // settled. The first non-null value decides the type and removes the column from
                // this set.
                var dictTextColumns = new Dictionary<DataColumn, DataColumn>();
                foreach (var item in dataItem)
                {
                    string tableName = item.CollectionName;
                    // Tables are keyed by CollectionName and created on first use.
                    var dataTable = dataSet.Tables[tableName];
                    if (dataTable == null)
                    {
                        dataTable = new DataTable(tableName);
                        dataSet.Tables.Add(dataTable);
                    }
                    string relationId = null;
                    if (item.Object.ContainsKey("relationId"))
                        relationId = item.Object["relationId"]?.ToString();

                    // The limit is checked after the table exists, so a limit of zero through the
                    // string overloads still yields an empty table with no columns.
                    if (maxDataRows != null && rowIndex >= maxDataRows.Value) break;
                    var row = dataTable.NewRow();
                    rowIndex++;

                    // Only empty-array placeholders are dropped, matching the owner count above;
                    // an entry with no stored value still adds a row.
                    bool removeRow = item.IsEmpty;
                    foreach (var pair in item.Object)
                    {
                        // Each pair has its own try, so a value the column cannot take is skipped
                        // without losing the rest of the entry.
                        try
                        {
                            var column = dataTable.Columns[pair.Key];
                            if (column == null)
                            {
                                // New columns default to string. Only a value already typed
                                // decimal or bool picks another type, and relationId stays text so
                                // markers and numbers both fit.
                                Type columnType = typeof(string);
                                if (pair.Key != "relationId")
                                {
                                    if (pair.Value is decimal) columnType = typeof(decimal);
                                    else if (pair.Value is bool) columnType = typeof(bool);
                                }
                                column = new DataColumn(pair.Key, columnType);
                                dataTable.Columns.Add(column);

                                // Only string columns can later be retyped from their first
                                // non-null value.
                                if (columnType == typeof(string)) dictTextColumns[column] = column;
                            }

                            object value = pair.Value;
                            // Resetting removeRow to IsEmpty means a placeholder that holds only
                            // its relationId is still left out of the table.
                            if (pair.Key == "relationId" && relationId != "")
                            {
                                removeRow = item.IsEmpty;

                                var column2 = dataTable.Columns["relationId"];
                                if (column2 == null)
                                {
                                    column2 = new DataColumn("relationId");
                                    dataTable.Columns.Add(column2);
                                    removeColumns.Add(column2);
                                }

                                // FillCollection writes "-1" for an object held directly by
                                // another object. The id becomes the entry's position within its
                                // cast list, found by scanning from the stored start for the
                                // entry's own address, or stays "0" if no match is found.
                                if (relationId == "-1")
                                {
                                    relationId = "0";
                                    var relationRows = groups[item.Address];
                                    for (int indexR = relationDataRows[relationRows]; indexR < relationRows.Count; indexR++)
                                    {
                                        var obj = relationRows[indexR];
                                        if (obj.Address == item.Address)
                                        {
                                            relationId = indexR.ToString();
                                            relationDataRows[relationRows] = indexR;
                                            break;
                                        }
                                    }
                                }

                                row[column2] = relationId;
                                continue;
                            }

                            // A "#relation#<address>" string marks a nested array owned by this
                            // entry. The cell gets the entry's position in its cast, and a link is
                            // recorded from this column to the table of the entry at that address.
                            // The link is keyed by table and column, so repeated owners overwrite
                            // one record.
                            if (column.DataType == typeof(string) && pair.Value is string && value != null && ((string)value).IndexOf("#relation#") == 0)
                            {
                                removeRow = false;
                                row[column] = (rowIndex - 1).ToString();
                                string relName = ((string)value).Replace("#relation#", "");
                                if (groups.ContainsKey(relName))
                                {
                                    var parentObjs = groups[relName];
                                    if (parentObjs.Count > 0)
                                    {
                                        var relData = new StiJsonRelationData
                                        {
                                            ChildColumn = column,
                                            ChildTable = dataTable,
                                            ParentTableName = parentObjs[0].CollectionName
                                        };
                                        relationDictionary[dataTable.TableName + "." + column.ColumnName] = relData;
                                    }
                                }
                                continue;
                            }

                            //If value == null
                            if (value == null) value = DBNull.Value;

                            //Convert text column to decimal, bool or DateTime
                            if (dictTextColumns.ContainsKey(column) && value != DBNull.Value)
                            {
                                dictTextColumns.Remove(column);
                                try
                                {
                                    if (value is decimal)
                                        ConvertColumnType(dataTable, ref column, typeof(decimal));

                                    else if (value is bool)
                                        ConvertColumnType(dataTable, ref column, typeof(bool));

                                    else if (value is string str && StiBaseOptions.TryParseDateTime)
                                    {
                                        var dt = toISO8601String(str);
                                        if (dt != null)
                                        {
                                            ConvertColumnType(dataTable, ref column, typeof(DateTime));
                                            value = dt.Value;
                                        }
                                    }
                                }
                                catch { }
                            }

                            // Later strings in a DateTime column are parsed the same way.
                            if (column.DataType == typeof(DateTime))
                            {
                                string dateTimeTmp = value as string;
                                if (dateTimeTmp != null)
                                    value = toISO8601String(dateTimeTmp);
                            }

                            // Strings in a decimal column are parsed with the invariant culture
                            // and Float style, so "1.5" gives 1.5 in any locale and "1e3" gives
                            // 1000. Unparsable text becomes DBNull.
                            string numberTmp = value as string;
                            if (numberTmp != null && column.DataType == typeof(decimal))
                                value = decimal.TryParse(numberTmp, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal number)
                                    ? number
                                    : (object)DBNull.Value;

                            //Insert data
                            row[column] = value;
                            // Any stored value, DBNull included, makes the row count as filled.
                            removeRow = false;
                        }
                        catch { }
                    }

                    // Rows where no pair was stored, such as empty-array placeholders, are left
                    // out.
                    if (!removeRow)
                        dataTable.Rows.Add(row);
                }
            }

            collectionsByCast = null;
            var dataRelations = new Dictionary<string, string>();

            // Each recorded link joins an owner table's link column to the relationId column of
            // the nested table. parentColumn here is the owner's link column.
            foreach (var pair in relationDictionary.Values)
            {
                var parentColumn = pair.ChildColumn;
                var parentTable = dataSet.Tables[pair.ParentTableName];

                var childColumn = parentTable.Columns["relationId"];
                // A nested table without a relationId column gets no relation.
                if (childColumn != null && parentColumn != null)
                {
                    //Number rows and create relation
                    if (!dataRelations.ContainsKey(parentTable.TableName))
                    {
                        try
                        {
                            // The link cells are rewritten with actual row positions 0..n-1,
                            // because the values written during filling counted dropped entries
                            // too. After this, owner row i pairs with nested rows whose relationId
                            // is i.
                            int index = parentColumn.Table.Columns.IndexOf(parentColumn);
                            for (int indexR = 0; indexR < parentColumn.Table.Rows.Count; indexR++)
                                parentColumn.Table.Rows[indexR][index] = indexR.ToString();

                            dataRelations.Add(pair.ParentTableName, pair.ParentTableName);
                            // ParentToChild makes the owner's link column the parent and the
                            // nested relationId the child; ChildToParent swaps the two. Passing
                            // createConstraints false adds no unique or foreign-key constraints,
                            // so repeated or unmatched ids are allowed.
                            if (relationDirection == StiRelationDirection.ChildToParent)
                                dataSet.Relations.Add(parentTable.TableName, childColumn, parentColumn, false);
                            else
                                dataSet.Relations.Add(parentTable.TableName, parentColumn, childColumn, false);
                        }
                        catch { }
                    }
                    // A relationId column used by a relation is kept by taking it off
                    // removeColumns.
                    for (int index = 0; index < removeColumns.Count; index++)
                    {
                        if (removeColumns[index] == childColumn)
                        {
                            removeColumns.RemoveAt(index);
                            break;
                        }
                    }
                }
            }

            // Leftover relationId columns are removed when still present and CanRemove allows it.
            // A failure is ignored and the column stays.
            foreach (DataColumn row in removeColumns)
            {
                try
                {
                    if (row.Table.Columns.Contains(row.ColumnName) && row.Table.Columns.CanRemove(row))
                        row.Table.Columns.Remove(row);
                }
                catch { }
            }

            return dataSet;
        }

        /// <summary>
        /// Defaults to ParentToChild relations.
        /// </summary>
        public static DataSet GetDataSet(byte[] content, int? maxDataRows = null)
        {
            return GetDataSet(content, StiRelationDirection.ParentToChild, maxDataRows);
        }

        /// <summary>
        /// Decodes the bytes with StiBytesToStringConverter and passes the text on with the same
        /// direction and limit.
        /// </summary>
        public static DataSet GetDataSet(byte[] content, StiRelationDirection relationDirection, int? maxDataRows = null)
        {
            var data = StiBytesToStringConverter.ConvertBytesToString(content);
            return GetDataSet(data, relationDirection, maxDataRows);
        }

        public static DataSet GetDataSet(string text, int? maxDataRows = null)
        {
            return GetDataSet(text, StiRelationDirection.ParentToChild, maxDataRows);
        }

        /// <summary>
        /// Null text, or text that deserializes to null, gives null rather than an empty DataSet.
        /// </summary>
        public static DataSet GetDataSet(string text, StiRelationDirection relationDirection, int? maxDataRows = null)
        {
            if (text == null) return null;

            var json = JsonSerializer.Deserialize(text);
            if (json == null) return null;

            return GetDataSet(json, relationDirection, maxDataRows);
        }

        public static DataSet GetDataSetFromFile(string path, int? maxDataRows = null)
        {
            return GetDataSetFromFile(path, StiRelationDirection.ParentToChild, maxDataRows);
        }

        /// <summary>
        /// Returns null for a missing file or a limit of exactly zero. The zero check runs before
        /// the file is read.
        /// </summary>
        public static DataSet GetDataSetFromFile(string path, StiRelationDirection relationDirection, int? maxDataRows = null)
        {
            if (maxDataRows == 0) return null;

            if (File.Exists(path))
            {
                var text = File.ReadAllText(path);
                var json = JsonSerializer.Deserialize(text);
                if (json == null) return null;

                var result = GetDataSet(json, relationDirection, maxDataRows);
                return result;
            }

            return null;
        }

        /// <summary>
        /// Rewrites the tree in place so that every collection is a list of dictionaries. Scalar
        /// list items become {"value": item}, and an object held as a dictionary value becomes a
        /// one-item list. For example, {"a": {"b": 1}, "c": [1, 2]} becomes {"a": [{"b": 1}], "c":
        /// [{"value": 1}, {"value": 2}]}.
        /// </summary>
        private static void CorrectArray(object json)
        {
            if (json is List<object> list)
            {
                for (int index = 0; index < list.Count; index++)
                {
                    var obj = list[index];
                    if (IsValue(obj))
                        list[index] = new Dictionary<string, object> { ["value"] = obj };
                    else
                        CorrectArray(obj);
                }
            }
            else if (json is Dictionary<string, object> dict)
            {
                // Replacements are collected and written after the loop, because assigning to the
                // dictionary while enumerating it would invalidate the enumerator.
                var tempDict = new Dictionary<string, object>();
                foreach (var keyValue in dict)
                {
                    if (keyValue.Value is Dictionary<string, object>)
                    {
                        var tempList = new List<object> { keyValue.Value };
                        tempDict.Add(keyValue.Key, tempList);
                        CorrectArray(tempList);
                    }
                    else
                    {
                        if (keyValue.Value is List<object>)
                            CorrectArray(keyValue.Value);
                    }
                }
                foreach (var keyValue in tempDict)
                {
                    dict[keyValue.Key] = keyValue.Value;
                }
            }
        }

        /// <summary>
        /// After CorrectArray, a top-level array, or a top-level object with any scalar member, is
        /// wrapped as {"root": ...}. The scalars then form a row of a table named root. IsValue
        /// counts null as a scalar, so a null member also triggers the wrap.
        /// </summary>
        private static object CorrectJson(object json)
        {
            #region Array
            CorrectArray(json);
            #endregion

            if (json is List<object>)
                return new Dictionary<string, object> { ["root"] = json };

            #region Values
            if (json is Dictionary<string, object> dictJson)
            {
                foreach (var item in dictJson)
                {
                    if (IsValue(item.Value))
                        return new Dictionary<string, object> { ["root"] = json };
                }
            }
            #endregion

            return json;
        }

        /// <summary>
        /// Scans to the first '{' or '['. An object is returned unchanged and an array is wrapped
        /// as {"root": ...}. Text with neither comes back unchanged.
        /// </summary>
        private static string CorrectJsonString(string json)
        {
            var tempJson = json;
            for (int index = 0; index < tempJson.Length; index++)
            {
                if (tempJson[index] == '{') return tempJson;
                if (tempJson[index] == '[') return "{\"root\": " + tempJson + "}";
            }

            return tempJson;
        }

        /// <summary>
        /// Lets FillCollection walk objects and arrays with one loop. A dictionary enumerated
        /// through the non-generic interface yields boxed KeyValuePair items, which FillCollection
        /// tells apart from list items. Anything else gives an empty sequence.
        /// </summary>
        private static System.Collections.IEnumerable GetEnum(object json)
        {
            if (json is System.Collections.IDictionary dict)
                return dict;

            if (json is List<object> list)
                return list;

            return new List<object>();
        }

        /// <summary>
        /// Anything other than a list or a dictionary counts as a scalar, null included.
        /// </summary>
        private static bool IsValue(object json)
        {
            return json is not List<object> && json is not Dictionary<string, object>;
        }

        /// <summary>
        /// Swaps a column for one of another type at the same ordinal. The new column is added
        /// under a temporary name and moved into place, every existing cell is set to DBNull, then
        /// the old column is removed and the name restored. Old values are not carried over, and
        /// the ref parameter gives the caller the live column.
        /// </summary>
        private static void ConvertColumnType(this DataTable dataTable, ref DataColumn dataColumn, Type newType)
        {
            var name = dataColumn.ColumnName;
            dataColumn = new DataColumn(name + "_new", newType);
            var position = dataTable.Columns[name].Ordinal;
            dataTable.Columns.Add(dataColumn);
            dataColumn.SetOrdinal(position);

            foreach (DataRow row in dataTable.Rows)
            {
                row[dataColumn.ColumnName] = DBNull.Value;
            }

            dataTable.Columns.Remove(name);
            dataColumn.ColumnName = name;
        }

        /// <summary>
        /// Reads an ISO 8601 timestamp by fixed positions. It returns null when the text is shorter
        /// than 19 characters, a separator byte does not match, or the parts throw while building
        /// the DateTime. Up to seven fraction digits are read as 100-nanosecond ticks, so ".5" adds
        /// 5,000,000 ticks, half a second; further digits are skipped.
        /// </summary>
        private static DateTime? toISO8601String(string str)
        {
            var bytes = Encoding.UTF8.GetBytes(str);
            int index = 0;
            int length = str.Length;
            int count = str.Length;

            try
            {
                if (count < 19) return null;

                // Each digit is read as its byte minus 48, the code of '0'.
                int year = (bytes[index++] - 48) * 1000 + (bytes[index++] - 48) * 100 + (bytes[index++] - 48) * 10 + (bytes[index++] - 48);
                if (bytes[index++] != 0x2D) return null;

                var month = (bytes[index++] - 48) * 10 + (bytes[index++] - 48);
                if (bytes[index++] != 0x2D) return null;

                var day = (bytes[index++] - 48) * 10 + (bytes[index++] - 48);
                if (bytes[index++] != 0x54) return null;

                var hour = (bytes[index++] - 48) * 10 + (bytes[index++] - 48);
                if (bytes[index++] != 0x3A) return null;

                var minute = (bytes[index++] - 48) * 10 + (bytes[index++] - 48);
                if (bytes[index++] != 0x3A) return null;

                var second = (bytes[index++] - 48) * 10 + (bytes[index++] - 48);
                long milliseconds = 0;

                // Fraction digits are optional and stop at the first non-digit.
                if (index < length && bytes[index] == 0x2E)
                {
                    index++;
                    if (index < length && NumberConverter.IsNumber(bytes[index]))
                    {
                        milliseconds += (bytes[index] - 48) * 1000000L;
                        index++;

                        if (index < length && NumberConverter.IsNumber(bytes[index]))
                        {
                            milliseconds += (bytes[index] - 48) * 100000L;
                            index++;

                            if (index < length && NumberConverter.IsNumber(bytes[index]))
                            {
                                milliseconds += (bytes[index] - 48) * 10000L;
                                index++;

                                if (index < length && NumberConverter.IsNumber(bytes[index]))
                                {
                                    milliseconds += (bytes[index] - 48) * 1000L;
                                    index++;

                                    if (index < length && NumberConverter.IsNumber(bytes[index]))
                                    {
                                        milliseconds += (bytes[index] - 48) * 100L;
                                        index++;

                                        if (index < length && NumberConverter.IsNumber(bytes[index]))
                                        {
                                            milliseconds += (bytes[index] - 48) * 10L;
                                            index++;

                                            if (index < length && NumberConverter.IsNumber(bytes[index]))
                                            {
                                                milliseconds += (bytes[index] - 48);
                                                index++;

                                                while (index < length && NumberConverter.IsNumber(bytes[index]))
                                                    index++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // 'Z' means UTC: the value is built as UTC and returned in local time.
                if (index < length && bytes[index] == 0x5A)
                {
                    var time = new TimeSpan(0, 0, 0);
                    var datenow = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc);
                    datenow = datenow.AddTicks(milliseconds);
                    datenow = datenow.Subtract(time);
                    return datenow.ToLocalTime();
                }

                // An offset needs six characters from the sign on; the character between hours and
                // minutes is skipped without checking. The offset is subtracted to reach UTC, so
                // 10:00+02:00 becomes 08:00 UTC. A '-' offset is negated first, so 10:00-05:30
                // becomes 15:30 UTC, and the result is then converted to local time.
                if (index < length && (bytes[index] == 0x2D || bytes[index] == 0x2B))
                {
                    if (index + 5 >= length)
                        return null;

                    var sign = (bytes[index++] == 0x2D);
                    var timeHours = (bytes[index++] - 48) * 10 + (bytes[index++] - 48);
                    index++;
                    var timeMinutes = (bytes[index++] - 48) * 10 + (bytes[index++] - 48);

                    TimeSpan time = new TimeSpan(timeHours, timeMinutes, 0);

                    if (sign)
                        time = time.Negate();

                    var datenow = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc);
                    datenow = datenow.AddTicks(milliseconds);
                    datenow = datenow.Subtract(time);
                    return datenow.ToLocalTime();
                }

                // Without a zone the value keeps DateTimeKind.Unspecified and is not converted.
                return new DateTime(year, month, day, hour, minute, second, DateTimeKind.Unspecified).AddTicks(milliseconds);
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Walks one JSON node, appending a metadata entry for every object below the root and
        /// writing "#relation#" markers into the objects so rows can be linked later.
        /// collectionName is the node's key, parentName the owner's joined table name, and address
        /// its path. Items under the root key "orders" get table "orders_items" and addresses like
        /// ".orders.#array#0.items.#array#1". Nested nodes are appended before the current object.
        /// </summary>
        private static void FillCollection(List<StiJsonMetaData> collections, string collectionName, string parentName, string address, object json, bool first, bool isEmpty = false)
        {
            string tempCollectionName = parentName + "_" + collectionName;
            if (string.IsNullOrEmpty(parentName))
                tempCollectionName = collectionName;

            // Items of this object's nested arrays get this marker as their relationId; it names
            // this object's table.
            string cast = "#relation#" + tempCollectionName;

            List<object> list = json as List<object>;
            var obj = json as Dictionary<string, object>;

            int counter = 0;
            var paramsDictionary = new Dictionary<string, object>();
            var paramsList = new Dictionary<int, object>();

            foreach (var jobj in GetEnum(json))
            {
                string key = null;
                object value = null;

                if (jobj is KeyValuePair<string, object> kvp)
                {
                    key = kvp.Key;
                    value = kvp.Value;
                }
                else
                {
                    key = counter.ToString();
                    value = jobj;
                }

                var dict = value as Dictionary<string, object>;
                var valList = value as List<object>;

                if (valList != null || dict != null)
                {
                    bool dictAddress = false;
                    string curAddress = address + "." + key;
                    // An array passes its own name and parent down, so every element lands in the
                    // same table, with an address made unique by its index.
                    if (list != null)
                    {
                        FillCollection(collections, collectionName, parentName, $"{address}.#array#{counter}", value, false, isEmpty);
                    }
                    else
                    {
                        isEmpty = false;
                        // Arrays directly under the root get no relationId, since the root object
                        // is not a row. An empty nested array gets one empty dictionary flagged
                        // IsEmpty, so its table and relationId column still exist, while
                        // GetDataSet drops that row.
                        if (!first && valList != null)
                        {
                            if (valList.Count == 0)
                            {
                                valList.Add(new Dictionary<string, object>());
                                isEmpty = true;
                            }

                            foreach (var valListItem in valList)
                            {
                                if (valListItem is Dictionary<string, object> itemDict)
                                    itemDict.Add("relationId", cast);
                            }
                        }

                        FillCollection(collections, key, tempCollectionName, curAddress, value, false, isEmpty);
                        // An object held directly by an object gets relationId "-1", which
                        // GetDataSet resolves to the object's own position. An array gets a marker
                        // pointing at its first element's address, which GetDataSet turns into a
                        // link column.
                        if (valList == null)
                        {
                            paramsDictionary.Add("relationId", "-1");
                        }
                        else
                        {
                            paramsDictionary.Add(key, "#relation#" + curAddress + ".#array#0");
                            dictAddress = true;
                        }
                    }
                    // A nested object also gets a marker under its own key. Inside an array, the
                    // element just processed is replaced by a marker string.
                    if (!dictAddress && valList == null)
                    {
                        if (list != null)
                            paramsList.Add(counter, "#relation#" + address + "." + key);
                        else
                            paramsDictionary.Add(key, "#relation#" + address + "." + key);
                    }

                    isEmpty = false;
                }

                counter++;
            }

            // Markers are applied after the loop so the collection being enumerated is not
            // modified during it.
            foreach (var pair in paramsDictionary)
            {
                obj[pair.Key] = pair.Value;
            }
            foreach (var pair in paramsList)
            {
                list[pair.Key] = pair.Value;
            }

            // An empty array that reaches here unpadded, such as one directly under the root,
            // still records a placeholder so its table is created.
            if (list != null)
            {
                if (list.Count == 0)
                {
                    collections.Add(new StiJsonMetaData
                    {
                        CollectionName = collectionName,
                        Address = address + ".#array#0",
                        Cast = tempCollectionName,
                        Object = new Dictionary<string, object>(),
                        IsEmpty = true
                    });
                }
            }
            else if (!string.IsNullOrEmpty(address))
            {
                // A nested object's table name joins the owner's name and its key with an
                // underscore. The root object has an empty address and is never added.
                if (!string.IsNullOrEmpty(parentName))
                    collectionName = parentName + "_" + collectionName;

                collections.Add(new StiJsonMetaData
                {
                    CollectionName = collectionName,
                    Address = address,
                    Cast = tempCollectionName,
                    Object = json as Dictionary<string, object>,
                    IsEmpty = isEmpty
                });
            }
        }
        #endregion
    }
}
