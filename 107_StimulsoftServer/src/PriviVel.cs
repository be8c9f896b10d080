/*
 * Serves as the shared base for the per-database storage back ends. A static factory picks the
 * MySQL, SQL Server or SQL Server Compact subclass from the table's own database type or from the
 * server configuration. The subclass supplies connections, commands, schema checks and SQL column
 * types. The base reflects over the table's element type to build a cached column list, which
 * drives table creation, the index list and the two-way mapping between DataRow cells and object
 * properties. Complex values are written as JSON strings and enums as strings, and are read back
 * through the matching conversions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using Newtonsoft.Json;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    #region Class PriviVel
    /// <summary>
    /// Each instance wraps one table, plus an optional second one; the static query helpers below
    /// build a fresh instance for every call.
    /// </summary>
    internal abstract class PriviVel
    {
        #region Fields
        /// <summary>
        /// Maps an element Type to its List&lt;StiTableProperty&gt;. Being static in the abstract
        /// base, it is shared by every database subclass, so whichever back end first builds the
        /// list for a type fixes that list for all of them.
        /// </summary>
        private static Hashtable cachedProperties = new Hashtable();
        #endregion

        #region Methods
        protected internal abstract string DatabaseName { get; }

        /// <summary>
        /// Database mutex.
        /// </summary>
        protected const string DatabaseMutex = "6BA06B65-9573-4BFB-8D03-8ACD04323152";

        /// <summary>
        /// Table mutex.
        /// </summary>
        protected const string TableMutex = "2F1FF410-3D36-4C2B-8321-051DB72434BC";

        protected internal abstract DbConnection OpenConnection();

        protected internal abstract DbDataAdapter CreateAdapter(DbConnection connection);

        protected internal abstract DbCommand CreateCommand(DbConnection connection);

        public abstract StiQuery GetQuery(StiDataQueryType type);

        protected internal abstract void CheckDatabase();

        internal abstract void CheckTable(DbConnection connection);

        /// <summary>
        /// Opens a dedicated connection just for the check; the finally closes it even when the
        /// subclass query throws, and the using then disposes it.
        /// </summary>
        internal bool TableExist()
        {
            using (var connection = OpenConnection())
            {
                try
                {
                    return TableExist(connection);
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Builds a throwaway query of the current Query's type, or a Select query when none is
        /// set, only to ask it for the table name as the SQL should spell it.
        /// </summary>
        protected internal string GetQueryTableName()
        {
            return GetQuery(Query?.type ?? StiDataQueryType.Select).GetQueryTableName();
        }

        /// <summary>
        /// The lock guards only the lookup and the store; the list itself is built outside it, so
        /// two threads may both build it and the later store wins. A property becomes a column when
        /// it is writable or carries StiTableFieldAttribute, lacks StiIgnoreTableFieldAttribute,
        /// and the subclass's GetColumnType maps its type; properties with unmappable types are
        /// dropped silently.
        /// </summary>
        internal List<StiTableProperty> GetProperties()
        {
            lock (cachedProperties)
            {
                var properties = cachedProperties[Table.ElementType] as List<StiTableProperty>;
                if (properties != null) return properties;
            }

            var result = new List<StiTableProperty>();

            foreach (var prop in Table.ElementType.GetProperties())
            {
                if (prop.CanWrite || prop.GetCustomAttributes(typeof(StiTableFieldAttribute), true).FirstOrDefault() != null)
                {
                    if (prop.GetCustomAttributes(typeof(StiIgnoreTableFieldAttribute), true).FirstOrDefault() == null &&
                        GetColumnType(prop, prop.Name, prop.PropertyType) != null)
                    {
                        result.Add(new StiTableProperty(prop));
                    }
                }
            }

            // JSON tables keep only attribute-marked properties as real columns and add a
            // synthetic string Content column. For example, a writable Title without the attribute
            // is then not its own column, and GetValue restores it from the Content JSON instead.
            if (Table is IStiJsonTable)
            {
                var properties = new List<StiTableProperty>();
                foreach (var prop in result)
                {
                    if (prop.PropertyInfo.GetCustomAttributes(typeof(StiTableFieldAttribute), true).FirstOrDefault() != null)
                        properties.Add(prop);
                }

                properties.Add(new StiTableProperty { Name = "Content", Type = typeof(string) });
                result = properties;
            }

            lock (cachedProperties)
            {
                cachedProperties[Table.ElementType] = result;
            }
            return result;
        }

        /// <summary>
        /// Lists the column names that get their own index: attribute-marked columns in column
        /// order, then the auto-increment column for IStiAutoIncField tables.
        /// </summary>
        internal List<string> GetIndexes()
        {
            var props = GetProperties();
            var indexes = new List<string>();

            props.ForEach(prop =>
            {
                // Entries without reflection info, such as a synthetic column, cannot carry
                // attributes and are skipped.
                if (prop.PropertyInfo == null)
                    return;

                var attr = prop.PropertyInfo.GetCustomAttributes(typeof(StiTableIndexAttribute), true).FirstOrDefault();
                if (attr == null)
                    return;

                indexes.Add(prop.Name);
            });

            if (Table is IStiAutoIncField)
                indexes.Add(AutoIncColumnName);

            return indexes;
        }

        /// <summary>
        /// True only for a closed List&lt;T&gt; whose T derives from StiObject.
        /// List&lt;SomeStiObjectSubclass&gt; matches, while List&lt;StiObject&gt; itself, arrays
        /// and other collections do not, because IsSubclassOf excludes the type itself.
        /// </summary>
        protected bool IsObjectCollection(Type type)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var types = type.GetGenericArguments();
                if (types.Length > 0)
                    return types.Any(t => t.IsSubclassOf(typeof(StiObject)));
            }

            return false;
        }

        /// <summary>
        /// Rebuilds one element from a row. JSON tables start from the deserialized Content; other
        /// tables start from a fresh instance, with non-public parameterless constructors allowed.
        /// Column values are then written over that object, and crypted content is decrypted last,
        /// after every field is set.
        /// </summary>
        internal object GetValue(DataRow row)
        {
            object result = null;

            if (Table is IStiJsonTable && row["content"] != DBNull.Value && row["content"] != null)
            {
                var content = row["Content"];
                if (content is string)
                    result = JsonConvert.DeserializeObject(content as string, Table.ElementType, StiJsonHelper.DefaultSerializerSettings);
            }
            else
                result = Activator.CreateInstance(Table.ElementType, true);

            // Content is skipped here because it was already consumed as the starting object.
            foreach (var prop in GetProperties().Where(p => p.Name != "Content"))
            {
                if (prop.PropertyInfo == null || prop.PropertyInfo.CanWrite)
                {
                    try
                    {
                        var valueRow = row[prop.Name];

                        if (prop.IsJson)
                        {
                            (result as StiObject).LoadFromString(valueRow as string);
                        }
                        else
                        {
                            // ConvertFrom turns the raw cell into the property's type (DBNull to
                            // null, strings to enums or JSON objects); ConvertValue then adjusts
                            // nulls, the DateTime kind and bools.
                            var value = ConvertFrom(valueRow, prop.Type);
                            value = ConvertValue(prop, value);
                            prop.PropertyInfo.SetValue(result, value, null);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error is logged and then rethrown unchanged, so the caller still
                        // sees the original exception and the element is not returned.
                        StiLog.Connections.WriteError(ex);
                        throw;
                    }
                }
            }

            var crypted = result as IStiCryptedContent;
            crypted?.Decrypt();

            return result;
        }

        /// <summary>
        /// A null bound for a value-type property becomes the property's DefaultValueAttribute
        /// value, or stays null, and so falls to the type default, when there is no such attribute.
        /// DateTimes are relabelled as UTC without shifting the clock time: a stored 10:30 reads
        /// back as 10:30 UTC.
        /// </summary>
        private static object ConvertValue(StiTableProperty prop, object value)
        {
            if (value == null && prop.Type.IsValueType)
                return GetDefaultValue(prop);

            if (value is DateTime)
                return DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc);

            // Plain and nullable bool properties go through StiConvert.ChangeType, so a cell whose
            // provider type is not bool is converted before assignment.
            if (prop.PropertyInfo.PropertyType == typeof(bool))
                return StiConvert.ChangeType(value, typeof(bool));

            if (prop.PropertyInfo.PropertyType == typeof(bool?))
                return StiConvert.ChangeType(value, typeof(bool?));

            return value;
        }

        private static object GetDefaultValue(StiTableProperty prop)
        { 
            var attr = prop.PropertyInfo.GetCustomAttributes<System.ComponentModel.DefaultValueAttribute>().FirstOrDefault();
            return attr == null ? null : attr.Value;
        }

        /// <summary>
        /// Converts a property value into what is stored. StiObject instances and StiObject lists
        /// become JSON text, enums become strings via StiEnumHelper, and everything else passes
        /// through; ConvertFrom performs the reverse on read.
        /// </summary>
        internal object SetValue(object value, bool isReduceJson)
        {
            if (value == null) return null;

            var type = value.GetType();

            if (value is StiObject || IsObjectCollection(type))
            {
                var settings = StiJsonHelper.DefaultSerializerSettings;
                // With isReduceJson, the serializer is given a contract resolver built from this
                // table's column list.
                if (isReduceJson) settings.ContractResolver = new PriviVelContractResolver(GetProperties());
                return JsonConvert.SerializeObject(value, settings);
            }
            
            if (type.IsEnum || type.IsNullableEnum())
                return StiEnumHelper.SaveToString(value);

            return value;
        }

        private object ConvertFrom(object value, Type type)
        {
            if (value == DBNull.Value) 
                return null;

            if (type.IsEnum || type.IsNullableEnum())
            {
                if (value is string)
                    return StiEnumHelper.LoadFromString(value as string, type);
            }

            if (type.IsSubclassOf(typeof(StiObject)) && value is string)
                return JsonConvert.DeserializeObject(value as string, type);

            if (IsObjectCollection(type) && value is string)
                return JsonConvert.DeserializeObject(value as string, type);

            // Values not matched above, including non-string cells for enum or object types, are
            // returned as read.
            return value;
        }

        /// <summary>
        /// Chooses the back end from the first table's own DatabaseType, falling back to the
        /// configured storage type. The second table is only handed to the constructor, and an
        /// unrecognised type throws.
        /// </summary>
        internal static PriviVel Get(IStiTable table1, IStiTable table2 = null)
        {
            var databaseType = table1.DatabaseType ?? StiServerConfig.Storage.DatabaseType;
	        switch (databaseType)
            {
                case PriviVelType.MySql:
                    return new StiMySqlDatabase(table1, table2);

                case PriviVelType.SqlServer:
                    return new StiMsSqlDatabase(table1, table2);

                case PriviVelType.SqlCe:
                    return new StiSqlCeDatabase(table1, table2);
			}

			throw StiNotRecognizedException.Get(databaseType);
		}

        /// <summary>
        /// Each helper builds a new back end for the table and returns a query of the matching
        /// kind; the back end itself is not kept.
        /// </summary>
        public static StiQuery DeleteQuery(IStiTable table)
        {
            return Get(table).GetQuery(StiDataQueryType.Delete);
        }

        public static StiQuery InsertQuery(IStiTable table)
        {
            return Get(table).GetQuery(StiDataQueryType.Insert);
        }

        public static StiQuery SelectQuery(IStiTable table1, IStiTable table2 = null)
        {
            return Get(table1, table2).GetQuery(StiDataQueryType.Select);
        }

        public static StiQuery UpdateQuery(IStiTable table)
        {
            return Get(table).GetQuery(StiDataQueryType.Update);
        }

        protected PriviVel(IStiTable table)
        {
            Table = table;
        }

        protected PriviVel(IStiTable table1, IStiTable table2)
        {
            Table = table1;
            Table2 = table2;
        }

        /// <summary>
        /// Current query. The SQL Server Compact CreateAdapter and CreateCommand read its SQL and
        /// parameters without a null check, so it must be set before they are called.
        /// </summary>
        internal StiQuery Query { get; set; }

        protected abstract bool TableExist(DbConnection connection);

        /// <summary>
        /// Returns the SQL column type, or null when the type is unsupported, which excludes the
        /// property in GetProperties. prop may be null for columns without reflection info.
        /// </summary>
        protected abstract string GetColumnType(PropertyInfo prop, string name, Type type);

        #endregion

        #region Properties
        /// <summary>
        /// Returns table object for this processing.
        /// </summary>
        internal IStiTable Table { get; private set; }

        /// <summary>
        /// Returns table object using as second.
        /// </summary>
        internal IStiTable Table2 { get; private set; }

        /// <summary>
        /// Name of the identity column added to IStiAutoIncField tables and appended to the index
        /// list; it is virtual, so a back end can rename it.
        /// </summary>
        internal virtual string AutoIncColumnName
        {
            get
            {
                return "AutoIncKey";
            }
        }

        internal virtual string AutoIncIndex
        {
            get
            {
                return "AutoIncKey_UNIQUE";
            }
        }
        #endregion
    }
    #endregion
}
