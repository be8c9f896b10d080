#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.SaveLoad;
using Newtonsoft.Json.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the dictionary of a report: its databases, data sources, relations, variables,
    /// business objects and resources, and the data store with the registered data.
    /// </summary>
    public class StiDictionary : IStiJsonReportObject, IStiAppDictionary
    {
        /// <summary>
        /// The user names and passwords (StiUserNameAndPassword) that the web designers keep by connection string.
        /// </summary>
        public static Hashtable CacheUserNamesAndPasswords { get; set; }

        #region IStiJsonReportObject
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyJObject(nameof(Databases), StiJsonReportObjectHelper.Serialize.JObjectCollection(Databases, mode));
            jObject.AddPropertyJObject(nameof(DataSources), StiJsonReportObjectHelper.Serialize.JObjectCollection(DataSources, mode));
            jObject.AddPropertyJObject(nameof(Relations), StiJsonReportObjectHelper.Serialize.JObjectCollection(Relations, mode));
            jObject.AddPropertyJObject(nameof(Variables), StiJsonReportObjectHelper.Serialize.JObjectCollection(Variables, mode));
            jObject.AddPropertyJObject(nameof(BusinessObjects), StiJsonReportObjectHelper.Serialize.JObjectCollection(BusinessObjects, mode));
            jObject.AddPropertyJObject(nameof(Resources), StiJsonReportObjectHelper.Serialize.JObjectCollection(Resources, mode));

            return jObject;
        }

        /// <summary>
        /// Reads the items of the dictionary. The relations find their data sources by name once all items are read.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                var jCollection = property.Value as JObject;

                switch (property.Name)
                {
                    case nameof(Databases):
                        Databases.Clear();
                        Databases.AddRange(StiDictionaryJsonHelper.CreateItems<PriviVel>(jCollection).ToArray());
                        break;

                    case nameof(DataSources):
                        DataSources.Clear();
                        DataSources.AddRange(StiDictionaryJsonHelper.CreateItems<StiDataSource>(jCollection).ToArray());
                        break;

                    case nameof(Relations):
                        Relations.Clear();
                        Relations.AddRange(StiDictionaryJsonHelper.CreateItems<StiDataRelation>(jCollection, typeof(StiDataRelation)).ToArray());
                        break;

                    case nameof(Variables):
                        Variables.Clear();
                        Variables.AddRange(StiDictionaryJsonHelper.CreateItems<StiVariable>(jCollection, typeof(StiVariable)).ToArray());
                        break;

                    case nameof(BusinessObjects):
                        BusinessObjects.Clear();
                        BusinessObjects.AddRange(StiDictionaryJsonHelper.CreateItems<StiBusinessObject>(jCollection, typeof(StiBusinessObject)).ToArray());
                        break;

                    case nameof(Resources):
                        Resources.Clear();
                        Resources.AddRange(StiDictionaryJsonHelper.CreateItems<StiResource>(jCollection, typeof(StiResource)).ToArray());
                        break;
                }
            }

            foreach (StiDataRelation relation in Relations)
                relation.ResolveDataSources(this);
        }
        #endregion

        #region IStiAppDictionary
        IStiApp IStiAppDictionary.GetApp()
        {
            return Report;
        }

        public IEnumerable<IStiAppDataSource> FetchDataSources()
        {
            return DataSources.ToList();
        }

        public IStiAppVariable GetVariableByName(string name)
        {
            return Variables.ToList().FirstOrDefault(v => !v.IsCategory && string.Equals(v.Name, name, StringComparison.InvariantCultureIgnoreCase));
        }

        public object GetVariableValueByName(string name)
        {
            return (GetVariableByName(name) as StiVariable)?.ValueObject;
        }

        /// <summary>
        /// Returns true when the name is the name of a system variable (Line, PageNumber, Today...).
        /// </summary>
        public bool IsSystemVariable(string name)
        {
            return !string.IsNullOrWhiteSpace(name) && SystemVariables.Contains(name.Trim(), StringComparer.InvariantCultureIgnoreCase);
        }

        private static string[] systemVariables;
        /// <summary>
        /// Gets the names of the system variables.
        /// </summary>
        public static string[] SystemVariables
        {
            get
            {
                const string prefix = "SystemVariable";

                return systemVariables ?? (systemVariables = Enum.GetNames(typeof(StiDictionaryImageId))
                    .Where(n => n.StartsWith(prefix) && n.Length > prefix.Length && n != "SystemVariables")
                    .Select(n => n.Substring(prefix.Length))
                    .ToArray());
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the report which owns the dictionary.
        /// </summary>
        [Browsable(false)]
        public StiReport Report { get; set; }

        /// <summary>
        /// Gets the data registered in the dictionary.
        /// </summary>
        [Browsable(false)]
        public StiDataCollection DataStore { get; set; } = new StiDataCollection();

        /// <summary>
        /// Gets or sets the restrictions of the items of the dictionary in the designer.
        /// </summary>
        [Browsable(false)]
        public StiDictionaryRestrictions Restrictions { get; set; } = new StiDictionaryRestrictions();

        private PriviVelCollection databases;
        /// <summary>
        /// Gets or sets the databases of the dictionary.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public PriviVelCollection Databases
        {
            get
            {
                return databases;
            }
            set
            {
                databases = new PriviVelCollection(this);
                if (value != null)
                    databases.AddRange(value);
            }
        }

        private StiDataSourcesCollection dataSources;
        /// <summary>
        /// Gets or sets the data sources of the dictionary.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiDataSourcesCollection DataSources
        {
            get
            {
                return dataSources;
            }
            set
            {
                dataSources = value;
            }
        }

        private StiDataRelationsCollection relations;
        /// <summary>
        /// Gets or sets the relations of the dictionary.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiDataRelationsCollection Relations
        {
            get
            {
                return relations;
            }
            set
            {
                relations = new StiDataRelationsCollection(this);
                if (value != null)
                    relations.AddRange(value);
            }
        }

        private StiVariablesCollection variables;
        /// <summary>
        /// Gets or sets the variables of the dictionary.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiVariablesCollection Variables
        {
            get
            {
                return variables;
            }
            set
            {
                variables = new StiVariablesCollection(this);
                if (value != null)
                    variables.AddRange(value);
            }
        }

        /// <summary>
        /// Gets whether the dictionary holds a variable whose value is requested from the user.
        /// </summary>
        [Browsable(false)]
        public bool IsRequestFromUserVariablesPresent
        {
            get
            {
                foreach (StiVariable variable in Variables)
                {
                    if (variable.RequestFromUser) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the user functions of the dictionary.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiUserFunctionsCollection UserFunctions { get; } = new StiUserFunctionsCollection();

        private StiBusinessObjectsCollection businessObjects;
        /// <summary>
        /// Gets or sets the business objects of the dictionary.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiBusinessObjectsCollection BusinessObjects
        {
            get
            {
                return businessObjects;
            }
            set
            {
                businessObjects = new StiBusinessObjectsCollection(this, null);
                if (value != null)
                    businessObjects.AddRange(value);
            }
        }

        private StiResourcesCollection resources;
        /// <summary>
        /// Gets or sets the resources of the dictionary.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiResourcesCollection Resources
        {
            get
            {
                return resources;
            }
            set
            {
                resources = new StiResourcesCollection(this);
                if (value != null)
                    resources.AddRange(value);
            }
        }

        private StiTotalsCollection totals = new StiTotalsCollection();
        /// <summary>
        /// Gets or sets the totals of the dictionary.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiTotalsCollection Totals
        {
            get
            {
                return totals;
            }
            set
            {
                totals = value ?? new StiTotalsCollection();
            }
        }
        #endregion

        #region Methods.RegData
        /// <summary>
        /// Registers data (a DataSet, DataTable, DataView or a business object) under the specified name.
        /// </summary>
        public void RegData(string name, object data)
        {
            RegData(name, name, data);
        }

        /// <summary>
        /// Registers data (a DataSet, DataTable, DataView or a business object) under the specified name and alias.
        /// Data with the same name is replaced.
        /// </summary>
        public void RegData(string name, string alias, object data)
        {
            DataStore.RegData(name, alias, data);
        }

        /// <summary>
        /// Registers the DataSet under its name.
        /// </summary>
        public void RegData(DataSet dataSet)
        {
            RegData(dataSet.DataSetName, dataSet);
        }

        /// <summary>
        /// Registers the DataTable under its name.
        /// </summary>
        public void RegData(DataTable dataTable)
        {
            RegData(dataTable.TableName, dataTable);
        }

        /// <summary>
        /// Registers an object (or a list of objects) as a business object of the specified category.
        /// </summary>
        public void RegBusinessObject(string category, string name, string alias, object value)
        {
            DataStore.Remove(name);
            DataStore.Add(new StiBusinessObjectData(category, name, alias, value));

            var businessObject = BusinessObjects[name];
            if (businessObject == null)
            {
                businessObject = new StiBusinessObject(category, name, alias, null);
                BusinessObjects.Add(businessObject);
            }
            businessObject.BusinessObjectValue = value;
        }

        /// <summary>
        /// Registers an object (or a list of objects) as a business object.
        /// </summary>
        public void RegBusinessObject(string name, object value)
        {
            RegBusinessObject(string.Empty, name, name, value);
        }

        /// <summary>
        /// Registers the relation in the data: when the tables of its parent and child data sources belong to
        /// one DataSet, a DataRelation over the columns of the relation is added to the DataSet.
        /// </summary>
        public void RegRelation(StiDataRelation relation)
        {
            var parentTable = relation?.ParentSource?.DataTable;
            var childTable = relation?.ChildSource?.DataTable;
            if (parentTable?.DataSet == null || parentTable.DataSet != childTable?.DataSet) return;

            var dataSet = parentTable.DataSet;
            var relationName = relation.RelationName;
            if (string.IsNullOrEmpty(relationName) || dataSet.Relations.Contains(relationName)) return;

            var parentColumns = relation.ParentColumns.Select(c => GetDataColumn(relation.ParentSource, parentTable, c)).ToArray();
            var childColumns = relation.ChildColumns.Select(c => GetDataColumn(relation.ChildSource, childTable, c)).ToArray();
            if (parentColumns.Length == 0 || parentColumns.Length != childColumns.Length || parentColumns.Contains(null) || childColumns.Contains(null)) return;

            dataSet.Relations.Add(new DataRelation(relationName, parentColumns, childColumns, false));
        }

        private static DataColumn GetDataColumn(StiDataSource dataSource, DataTable table, string columnName)
        {
            var column = dataSource.Columns[columnName];
            var nameInData = column != null ? column.NameInSource : columnName;

            return table.Columns.Contains(nameInData) ? table.Columns[nameInData] : null;
        }
        #endregion

        #region Methods.Synchronize
        /// <summary>
        /// Synchronizes the report's registered data into its dictionary as StiOptions.Dictionary.AutoSynchronize
        /// says: always, only while the dictionary has no data source, or never.
        /// </summary>
        public static void DoAutoSynchronize(StiReport report)
        {
            var mode = StiOptions.Dictionary.AutoSynchronize;
            if (report == null || mode == StiAutoSynchronizeMode.None) return;

            if (mode == StiAutoSynchronizeMode.Always || report.Dictionary.DataSources.Count == 0)
                report.Dictionary.Synchronize();
        }

        /// <summary>
        /// Creates the data sources, their columns and the relations of the registered data which the dictionary
        /// does not have yet, and the columns of the registered business objects.
        /// </summary>
        public void Synchronize()
        {
            foreach (StiData data in DataStore)
            {
                if (data.IsReportData) continue;

                if (data.IsBusinessObjectData)
                {
                    var businessObject = BusinessObjects[data.Name];
                    if (businessObject != null)
                        SynchronizeBusinessObject(businessObject, data.Data);
                    continue;
                }

                if (data.Data is DataSet dataSet)
                {
                    foreach (DataTable table in dataSet.Tables)
                        SynchronizeTable($"{data.Name}.{table.TableName}", table);

                    foreach (DataRelation relation in dataSet.Relations)
                        SynchronizeRelation(relation);
                }
                else if (data.Data is DataTable dataTable)
                {
                    SynchronizeTable(data.Name, dataTable);
                }
                else if (data.Data is DataView dataView && dataView.Table != null)
                {
                    SynchronizeTable(data.Name, dataView.Table);
                }
            }
        }

        /// <summary>
        /// Adds to the dictionary the relations of the data set that the database of this name registered (see
        /// PriviVel.RegData) between data sources of the dictionary, which it does not have yet.
        /// </summary>
        public void SynchronizeRelations(string databaseName)
        {
            var data = DataStore[databaseName];
            if (!(data?.Data is DataSet dataSet)) return;

            foreach (DataRelation relation in dataSet.Relations)
                SynchronizeRelation(relation);
        }

        /// <summary>
        /// Adds the relations of every registered data set (see SynchronizeRelations(string)).
        /// </summary>
        public void SynchronizeRelations()
        {
            foreach (StiData data in DataStore)
            {
                if (data?.Data is DataSet dataSet)
                    foreach (DataRelation relation in dataSet.Relations)
                        SynchronizeRelation(relation);
            }
        }

        /// <summary>
        /// Synchronizes the relations of the database (see SynchronizeRelations) away from the calling thread.
        /// </summary>
        public System.Threading.Tasks.Task SynchronizeRelationsAsync(string databaseName)
        {
            return System.Threading.Tasks.Task.Run(() => SynchronizeRelations(databaseName));
        }

        /// <summary>
        /// Creates a data source (with its columns) for each table of the data set of the database, named in the
        /// source by the database and the table, unless the dictionary has it already.
        /// </summary>
        internal void CreateDataSources(string databaseName, DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
                SynchronizeTable($"{databaseName}.{table.TableName}", table);
        }

        /// <summary>
        /// Synchronizes the dictionary with the registered data (see Synchronize) away from the calling thread.
        /// </summary>
        public System.Threading.Tasks.Task SynchronizeAsync()
        {
            return System.Threading.Tasks.Task.Run(() => Synchronize());
        }

        /// <summary>
        /// Adds to the business object the columns of its registered data that it does not have yet.
        /// </summary>
        public void SynchronizeColumns(StiData data, StiBusinessObject businessObject)
        {
            SynchronizeBusinessObject(businessObject, data.Data);
        }

        /// <summary>
        /// Adds to the data source the columns of its registered table that it does not have yet.
        /// </summary>
        public void SynchronizeColumns(StiData data, StiDataSource dataSource)
        {
            var table = data?.Data as DataTable ?? (data?.Data as DataView)?.Table;
            if (table == null) return;

            foreach (DataColumn dataColumn in table.Columns)
            {
                var exists = dataSource.Columns.ToList()
                    .Any(c => string.Equals(c.NameInSource, dataColumn.ColumnName, StringComparison.InvariantCultureIgnoreCase));

                if (!exists)
                    dataSource.Columns.Add(new StiDataColumn(dataColumn.ColumnName, dataColumn.ColumnName, dataColumn.ColumnName, dataColumn.DataType));
            }
        }

        /// <summary>
        /// Returns the relations of the registered data sets between data sources of the dictionary that the
        /// dictionary does not have yet (they are not added); relations gets each of them with its child data source.
        /// </summary>
        public StiDataRelationsCollection GetUnusedRelationsFromDataStore(ref Hashtable relations)
        {
            if (relations == null)
                relations = new Hashtable();

            var unused = new StiDataRelationsCollection(this);
            foreach (StiData data in DataStore)
            {
                if (!(data.Data is DataSet dataSet)) continue;

                foreach (DataRelation dataRelation in dataSet.Relations)
                {
                    var parentSource = FindTableSource(dataRelation.ParentTable);
                    var childSource = FindTableSource(dataRelation.ChildTable);
                    if (parentSource == null || childSource == null) continue;

                    var exists = Relations.ToList().Any(r => r.NameInSource == dataRelation.RelationName && r.ParentSource == parentSource && r.ChildSource == childSource);
                    if (exists) continue;

                    var relation = new StiDataRelation(dataRelation.RelationName, dataRelation.RelationName, dataRelation.RelationName, parentSource, childSource,
                        dataRelation.ParentColumns.Select(c => c.ColumnName).ToArray(),
                        dataRelation.ChildColumns.Select(c => c.ColumnName).ToArray());

                    unused.Add(relation);
                    relations[relation] = childSource;
                }
            }
            return unused;
        }

        /// <summary>
        /// Collects the relations, data sources and columns that the report uses (as keys of the tables): the data
        /// sources and relations of its data bands, and those that the expressions of its texts and the sorting of
        /// its data bands name ("Source.Column", "Source.Relation.Column").
        /// </summary>
        public void RetrievalData(out Hashtable relations, out Hashtable dataSources, out Hashtable columns)
        {
            relations = new Hashtable();
            dataSources = new Hashtable();
            columns = new Hashtable();

            var texts = new List<string>();
            if (Report != null)
            {
                foreach (Components.StiComponent component in Report.GetComponents())
                {
                    if (component is Components.StiDataBand band)
                    {
                        if (band.DataSource != null) dataSources[band.DataSource] = band.DataSource;
                        if (band.DataRelation != null) relations[band.DataRelation] = band.DataRelation;
                        if (band.Sort != null) texts.Add(string.Join(" ", band.Sort));
                    }

                    var text = (component as Components.IStiText)?.Text?.Value;
                    if (!string.IsNullOrEmpty(text)) texts.Add(text);
                }
            }

            foreach (StiDataSource dataSource in DataSources)
            {
                foreach (var text in texts)
                {
                    var index = text.IndexOf(dataSource.Name + ".", StringComparison.Ordinal);
                    while (index >= 0)
                    {
                        if (index == 0 || !(char.IsLetterOrDigit(text[index - 1]) || text[index - 1] == '_'))
                        {
                            dataSources[dataSource] = dataSource;
                            MarkUsedPath(text, index + dataSource.Name.Length + 1, dataSource, relations, dataSources, columns);
                        }
                        index = text.IndexOf(dataSource.Name + ".", index + 1, StringComparison.Ordinal);
                    }
                }
            }
        }

        private static void MarkUsedPath(string text, int start, StiDataSource dataSource, Hashtable relations, Hashtable dataSources, Hashtable columns)
        {
            var end = start;
            while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_')) end++;
            if (end == start) return;

            var name = text.Substring(start, end - start);

            var relation = dataSource.GetParentRelations().ToList().FirstOrDefault(r => r.Name == name);
            if (relation?.ParentSource != null && end < text.Length && text[end] == '.')
            {
                relations[relation] = relation;
                dataSources[relation.ParentSource] = relation.ParentSource;
                MarkUsedPath(text, end + 1, relation.ParentSource, relations, dataSources, columns);
                return;
            }

            var column = dataSource.Columns[name];
            if (column != null) columns[column] = column;
        }

        /// <summary>
        /// Removes the data sources and relations that the report does not use (see RetrievalData), with the relations
        /// of the removed sources.
        /// </summary>
        public void RemoveUnusedData()
        {
            RetrievalData(out var usedRelations, out var usedDataSources, out _);

            foreach (var dataSource in DataSources.Cast<StiDataSource>().Where(d => !usedDataSources.ContainsKey(d)).ToList())
                DataSources.Remove(dataSource);

            foreach (var relation in Relations.Cast<StiDataRelation>().Where(r => !usedRelations.ContainsKey(r) ||
                !DataSources.Contains(r.ParentSource?.Name) || !DataSources.Contains(r.ChildSource?.Name)).ToList())
                Relations.Remove(relation);
        }

        /// <summary>
        /// Sorts the items of the dictionary (connections, data sources, relations, business objects, variables
        /// and resources) by their names, ascending.
        /// </summary>
        public void SortItems()
        {
            SortItems(StiSortOrder.Asc);
        }

        /// <summary>
        /// Sorts the items of the dictionary (connections, data sources, relations, business objects, variables
        /// and resources) by their names in the order.
        /// </summary>
        public void SortItems(StiSortOrder order)
        {
            IEnumerable<T> Sort<T>(IEnumerable<T> items, Func<T, string> name) =>
                order == StiSortOrder.Asc ? items.OrderBy(name, StringComparer.CurrentCulture).ToList() : items.OrderByDescending(name, StringComparer.CurrentCulture).ToList();

            void Refill<T>(IList list, IEnumerable<T> items)
            {
                list.Clear();
                foreach (var item in items) list.Add(item);
            }

            Refill(Databases, Sort(Databases.Cast<PriviVel>(), d => d.Name));
            Refill(DataSources, Sort(DataSources.Cast<StiDataSource>(), d => d.Name));
            Refill(Relations, Sort(Relations.Cast<StiDataRelation>(), r => r.Name));
            Refill(BusinessObjects, Sort(BusinessObjects.Cast<StiBusinessObject>(), b => b.Name));
            Refill(Variables, Sort(Variables.Cast<StiVariable>(), v => v.Category + "\u0001" + v.Name));
            Refill(Resources, Sort(Resources.Cast<StiResource>(), r => r.Name));
        }

        private StiDataSource SynchronizeTable(string nameInSource, DataTable table)
        {
            var dataSource = DataSources.ToList()
                .OfType<StiDataTableSource>()
                .FirstOrDefault(d => !(d is StiSqlSource) && string.Equals(d.NameInSource, nameInSource, StringComparison.InvariantCultureIgnoreCase));

            if (dataSource == null)
            {
                var name = GetUniqueDataSourceName(table.TableName);
                dataSource = new StiDataTableSource(nameInSource, name, name);
                DataSources.Add(dataSource);
            }

            foreach (DataColumn column in table.Columns)
            {
                var exists = dataSource.Columns.ToList()
                    .Any(c => string.Equals(c.NameInSource, column.ColumnName, StringComparison.InvariantCultureIgnoreCase));

                if (!exists)
                    dataSource.Columns.Add(new StiDataColumn(column.ColumnName, column.ColumnName, column.ColumnName, column.DataType));
            }
            return dataSource;
        }

        internal void SynchronizeRelation(DataRelation relation)
        {
            var parentSource = FindTableSource(relation.ParentTable);
            var childSource = FindTableSource(relation.ChildTable);
            if (parentSource == null || childSource == null) return;

            var exists = Relations.ToList().Any(r => r.NameInSource == relation.RelationName && r.ParentSource == parentSource && r.ChildSource == childSource);
            if (exists) return;

            Relations.Add(new StiDataRelation(relation.RelationName, relation.RelationName, relation.RelationName, parentSource, childSource,
                relation.ParentColumns.Select(c => c.ColumnName).ToArray(),
                relation.ChildColumns.Select(c => c.ColumnName).ToArray())
            {
                Active = true
            });
        }

        private StiDataSource FindTableSource(DataTable table)
        {
            return DataSources.ToList()
                .OfType<StiDataTableSource>()
                .FirstOrDefault(d => !(d is StiSqlSource) && d.NameInSource.EndsWith(table.TableName, StringComparison.InvariantCultureIgnoreCase)
                    && (d.NameInSource.Length == table.TableName.Length || d.NameInSource[d.NameInSource.Length - table.TableName.Length - 1] == '.'));
        }

        private static void SynchronizeBusinessObject(StiBusinessObject businessObject, object value)
        {
            foreach (StiDataColumn column in StiBusinessObjectHelper.GetColumnsFromData(value, true))
            {
                if (!businessObject.Columns.Contains(column.Name))
                    businessObject.Columns.Add(column);
            }
        }

        private string GetUniqueDataSourceName(string name)
        {
            if (string.IsNullOrEmpty(name)) name = "DataSource";
            if (!DataSources.Contains(name)) return name;

            var index = 2;
            while (DataSources.Contains(name + index)) index++;
            return name + index;
        }
        #endregion

        #region Methods.Load
        /// <summary>
        /// Loads the dictionary from its file (.dct) in place of its items: the XML of the dictionary, or its JSON.
        /// </summary>
        public void Load(string path)
        {
            Load(new MemoryStream(File.ReadAllBytes(path)));
        }

        /// <summary>
        /// Loads the dictionary from a stream with the content of its file (see Load).
        /// </summary>
        public void Load(Stream source)
        {
            var memory = new MemoryStream();
            source.CopyTo(memory);
            var bytes = memory.ToArray();
            var text = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF', ' ', '\t', '\r', '\n');

            Clear();
            if (text.StartsWith("{"))
            {
                LoadFromJsonObject(JObject.Parse(text));
            }
            else
            {
                using (var stream = new MemoryStream(bytes))
                {
                    new StiSerializing(new StiReportObjectStringConverter()).Deserialize(this, stream, "StiDictionary");
                }
            }
        }

        /// <summary>
        /// Loads the dictionary from the file by the service, in place of its items.
        /// </summary>
        public void Load(StiDictionarySLService service, string path)
        {
            Clear();
            using (var stream = File.OpenRead(path))
                service.Load(this, stream);
        }

        /// <summary>
        /// Saves the dictionary to the file by the service.
        /// </summary>
        public void Save(StiDictionarySLService service, string path)
        {
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
                service.Save(this, stream);
        }

        /// <summary>
        /// Adds the items of the dictionary that the service loads from the file which this one does not have yet.
        /// </summary>
        public void Merge(StiDictionarySLService service, string path)
        {
            var dictionary = new StiDictionary(Report);
            using (var stream = File.OpenRead(path))
                service.Load(dictionary, stream);

            foreach (PriviVel database in dictionary.Databases)
                if (!Databases.Contains(database.Name)) Databases.Add(database);
            foreach (StiDataSource dataSource in dictionary.DataSources)
                if (!DataSources.Contains(dataSource.Name)) DataSources.Add(dataSource);
            foreach (StiDataRelation relation in dictionary.Relations)
                if (!Relations.Contains(relation.Name)) Relations.Add(relation);
            foreach (StiVariable variable in dictionary.Variables)
                if (!Variables.Contains(variable.Name)) Variables.Add(variable);
            foreach (StiBusinessObject businessObject in dictionary.BusinessObjects)
                if (!BusinessObjects.Contains(businessObject.Name)) BusinessObjects.Add(businessObject);
            foreach (StiResource resource in dictionary.Resources)
                if (!Resources.Contains(resource.Name)) Resources.Add(resource);
        }

        /// <summary>
        /// Adds the tables (with their columns) and relations of the schema of the data set as data sources and
        /// relations that the dictionary does not have yet; the schema's data set is not kept registered.
        /// </summary>
        public void MergeXMLSchema(DataSet dataSet)
        {
            var data = new StiData(dataSet.DataSetName, dataSet);
            DataStore.Add(data);
            try
            {
                Synchronize();
            }
            finally
            {
                DataStore.Remove(data);
            }
        }

        /// <summary>
        /// Takes the data sources and relations of the schema of the data set in place of the dictionary's items.
        /// </summary>
        public void ImportXMLSchema(DataSet dataSet)
        {
            Clear();
            MergeXMLSchema(dataSet);
        }

        /// <summary>
        /// Returns a data set of this name with a table (of typed columns) for each data source and the relations
        /// between them, whose schema describes the dictionary.
        /// </summary>
        public DataSet ExportXMLSchema(string dataSetName)
        {
            var dataSet = new DataSet(dataSetName);
            foreach (StiDataSource dataSource in DataSources)
            {
                var table = dataSet.Tables.Add(dataSource.Name);
                foreach (StiDataColumn column in dataSource.Columns)
                    if (!table.Columns.Contains(column.Name))
                        table.Columns.Add(column.Name, column.Type ?? typeof(object));
            }

            foreach (StiDataRelation relation in Relations)
            {
                var parent = relation.ParentSource == null ? null : dataSet.Tables[relation.ParentSource.Name];
                var child = relation.ChildSource == null ? null : dataSet.Tables[relation.ChildSource.Name];
                if (parent == null || child == null || dataSet.Relations.Contains(relation.NameInSource)) continue;

                var parentColumns = relation.ParentColumns.Select(c => parent.Columns[c]).ToArray();
                var childColumns = relation.ChildColumns.Select(c => child.Columns[c]).ToArray();
                if (parentColumns.Length == 0 || parentColumns.Length != childColumns.Length ||
                    parentColumns.Contains(null) || childColumns.Contains(null)) continue;

                dataSet.Relations.Add(relation.NameInSource, parentColumns, childColumns, false);
            }
            return dataSet;
        }

        /// <summary>
        /// Loads the dictionary from its file (see Load) away from the calling thread.
        /// </summary>
        public System.Threading.Tasks.Task LoadAsync(string path)
        {
            return System.Threading.Tasks.Task.Run(() => Load(path));
        }
        #endregion

        #region Methods.Clone
        /// <summary>
        /// Returns a copy of the dictionary with copies of its items (databases, data sources with their columns,
        /// relations, variables, business objects and resources), as the report's template keeps them. The copy
        /// belongs to the same report until its Report is set; the registered data is not copied.
        /// </summary>
        public object Clone()
        {
            var dictionary = new StiDictionary(Report);
            dictionary.LoadFromJsonObject(SaveToJsonObject(StiJsonSaveMode.Report));
            return dictionary;
        }
        #endregion

        #region Methods.Connect
        /// <summary>
        /// Connects the databases and the data sources which connect on start, and loads their data.
        /// </summary>
        public void Connect()
        {
            Connect(true);
        }

        /// <summary>
        /// Connects the databases and the data sources which connect on start. Without loadData only the structure is taken.
        /// </summary>
        public void Connect(bool loadData)
        {
            ConnectToDatabases(Databases.ToList(), loadData);

            foreach (var dataSource in DataSources.ToList().Where(d => d.ConnectOnStart))
                dataSource.Connect(loadData);
        }

        /// <summary>
        /// Connects the data sources given (null: those which connect on start), and the databases first with
        /// <paramref name="connectToDatabases"/> (by default).
        /// </summary>
        public void Connect(bool loadData, List<StiDataSource> dataSources, bool connectToDatabases = true)
        {
            if (connectToDatabases)
                ConnectToDatabases(Databases.ToList(), loadData);

            foreach (var dataSource in dataSources ?? DataSources.ToList().Where(d => d.ConnectOnStart).ToList())
                dataSource.Connect(loadData);
        }

        /// <summary>
        /// Connects the virtual data sources (built from the rows of the others), as the view data window asks.
        /// </summary>
        public void ConnectVirtualDataSources()
        {
            ConnectVirtualDataSources(true);
        }

        /// <summary>
        /// Connects the virtual data sources; without loadData only their structure is taken.
        /// </summary>
        public void ConnectVirtualDataSources(bool loadData)
        {
            foreach (var source in DataSources.ToList().OfType<StiVirtualSource>())
                source.Connect(loadData);
        }

        /// <summary>
        /// Connects the data transformations (built from the rows of the others), as the view data window asks.
        /// </summary>
        public void ConnectDataTransformations()
        {
            foreach (var source in DataSources.ToList().OfType<StiDataTransformation>())
                source.Connect(true);
        }

        /// <summary>
        /// Connects as Connect does; a connection that fails is logged, not thrown.
        /// </summary>
        public void TryConnect(bool loadData, List<StiDataSource> dataSources)
        {
            try
            {
                Connect(loadData, dataSources, true);
            }
            catch (Exception e)
            {
                Stimulsoft.Base.StiLogService.Write(GetType(), e);
            }
        }

        /// <summary>
        /// Disconnects as Disconnect does; a disconnection that fails is logged, not thrown.
        /// </summary>
        public void TryDisconnect()
        {
            try
            {
                Disconnect();
            }
            catch (Exception e)
            {
                Stimulsoft.Base.StiLogService.Write(GetType(), e);
            }
        }

        /// <summary>
        /// Renames the connection; its data sources (whose name in source is the connection's name, or begins with
        /// it followed by the name of a table) keep taking their rows from it.
        /// </summary>
        public void RenameDatabase(PriviVel database, string newName)
        {
            var oldName = database.Name;
            if (oldName == newName) return;

            database.Name = newName;
            foreach (var source in DataSources.ToList().OfType<StiDataTableSource>())
            {
                if (source.NameInSource == oldName)
                    source.NameInSource = newName;
                else if (!string.IsNullOrEmpty(oldName) && source.NameInSource != null && source.NameInSource.StartsWith(oldName + ".", StringComparison.Ordinal))
                    source.NameInSource = newName + source.NameInSource.Substring(oldName.Length);
            }
        }

        /// <summary>
        /// Connects the data sources given (null: those which connect on start) and the databases away from the
        /// calling thread.
        /// </summary>
        public System.Threading.Tasks.Task ConnectAsync(bool loadData, List<StiDataSource> dataSources)
        {
            return System.Threading.Tasks.Task.Run(() => Connect(loadData, dataSources, true));
        }

        /// <summary>
        /// Connects the specified databases: each registers its data (or its open connection) in the data store.
        /// </summary>
        public void ConnectToDatabases(List<PriviVel> databases, bool loadData)
        {
            foreach (var database in databases.Where(d => d != null))
                database.Connect(this, loadData);
        }

        /// <summary>
        /// Disconnects the data sources and the databases and removes the data which the databases registered.
        /// </summary>
        public void Disconnect()
        {
            foreach (var dataSource in DataSources.ToList())
                dataSource.Disconnect();

            var databaseList = Databases.ToList();
            DisconnectingDatabases(databaseList);
            DisconnectingConnectionInDataStore();
            DisconnectedDatabases(databaseList);
        }

        /// <summary>
        /// Disconnects the data sources of the specified databases before their connections close.
        /// </summary>
        public void DisconnectingDatabases(List<PriviVel> databases)
        {
            var names = databases.Where(d => d != null).Select(d => d.Name).ToList();

            foreach (var dataSource in DataSources.ToList())
            {
                if (names.Contains(dataSource.GetCategoryName(), StringComparer.InvariantCultureIgnoreCase))
                    dataSource.Disconnect();
            }
        }

        /// <summary>
        /// Closes the connections which the databases registered in the data store and removes them.
        /// </summary>
        public void DisconnectingConnectionInDataStore()
        {
            DataStore.ClearReportData();
        }

        /// <summary>
        /// Removes what the specified databases left in the data store after their connections closed.
        /// </summary>
        public void DisconnectedDatabases(List<PriviVel> databases)
        {
            foreach (var database in databases.Where(d => d != null))
            {
                var data = DataStore[database.Name];
                if (data != null && data.IsReportData)
                    DataStore.Remove(data);
            }
        }

        /// <summary>
        /// Removes all items of the dictionary and the registered data.
        /// </summary>
        public void Clear()
        {
            Disconnect();

            DataStore.Clear();
            Databases.Clear();
            DataSources.Clear();
            Relations.Clear();
            Variables.Clear();
            BusinessObjects.Clear();
            Resources.Clear();
        }
        #endregion

        #region Constructors
        public StiDictionary() : this(null)
        {
        }

        public StiDictionary(StiReport report)
        {
            this.Report = report;

            this.databases = new PriviVelCollection(this);
            this.dataSources = new StiDataSourcesCollection(this);
            this.relations = new StiDataRelationsCollection(this);
            this.variables = new StiVariablesCollection(this);
            this.businessObjects = new StiBusinessObjectsCollection(this, null);
            this.resources = new StiResourcesCollection(this);
        }
        #endregion
    }
}
