#region Using

using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;

using Stimulsoft.Base.Services;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the base class of the adapters which connect data sources of one kind to their data.
    /// </summary>
    public abstract class StiDataAdapterService : StiService
    {
        #region Properties
        public override string ServiceCategory => "Dictionary";

        public override Type ServiceType => typeof(StiDataAdapterService);

        /// <summary>
        /// Gets a value indicating whether the data sources of the adapter are made without a connection of the
        /// dictionary (from objects, other data sources or rows that the report keeps); the picker of new connections
        /// lists these adapters beside the databases.
        /// </summary>
        public virtual bool IsObjectAdapter => true;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the adapter which connects the data source to its data (null for none).
        /// </summary>
        public static StiDataAdapterService GetDataAdapter(StiDataSource dataSource) => dataSource?.GetDataAdapter();

        /// <summary>
        /// Returns the type of the data sources which this adapter connects.
        /// </summary>
        public abstract Type GetDataSourceType();

        /// <summary>
        /// Creates a new data source of the kind this adapter connects and adds it to the dictionary.
        /// </summary>
        public virtual StiDataSource Create(StiDictionary dictionary)
        {
            var dataSource = (StiDataSource)Activator.CreateInstance(GetDataSourceType());
            dictionary.DataSources.Add(dataSource);
            return dataSource;
        }

        /// <summary>
        /// Opens the designer's form of the data source; true when it was accepted.
        /// </summary>
        public virtual bool Edit(StiDictionary dictionary, StiDataSource dataSource)
        {
            return StiDataEditorsHelper.Get().DataStoreAdapterEdit(this, dictionary, dataSource);
        }

        /// <summary>
        /// Opens the designer's form of a new data source (created by Create); true when it was accepted.
        /// </summary>
        public virtual bool New(StiDictionary dictionary, StiDataSource dataSource)
        {
            return StiDataEditorsHelper.Get().DataStoreAdapterNew(this, dictionary, dataSource);
        }

        /// <summary>
        /// Names a new data source after the registered data it takes its rows from: its name in the data (of a
        /// table source) is the name of the data, its name one that no data source of the dictionary has, its alias that of the data.
        /// </summary>
        public virtual void SetDataSourceNames(StiData data, StiDataSource dataSource)
        {
            var name = data.Name;
            var dataSources = dataSource.Dictionary?.DataSources;
            if (dataSources != null && dataSources.ToList().Any(d => d != dataSource && d.Name == name))
            {
                var index = 2;
                while (dataSources.ToList().Any(d => d != dataSource && d.Name == data.Name + index)) index++;
                name = data.Name + index;
            }

            // A table of a registered data set is named through the data set ("DataSet.Table"), as the dictionary names
            // its own sources, so the data set's database is found for it.
            var dataSet = (data.Data as DataTable)?.DataSet;
            var holder = dataSet == null ? null : dataSource.Dictionary?.DataStore.Cast<StiData>().FirstOrDefault(d => d.Data == dataSet);
            if (dataSource is StiDataTableSource tableSource)
                tableSource.NameInSource = holder != null ? $"{holder.Name}.{data.Name}" : data.Name;
            dataSource.Name = name;
            dataSource.Alias = string.IsNullOrEmpty(data.Alias) ? name : data.Alias;
        }

        /// <summary>
        /// Returns the name of the category (the registered data or the database) which the data source belongs to.
        /// </summary>
        public virtual string GetDataCategoryName(StiDataSource dataSource)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns the types of registered data that this adapter reads (null when it reads none).
        /// </summary>
        public virtual Type[] GetDataTypes()
        {
            return null;
        }

        /// <summary>
        /// Returns the name of the category under which the designer lists the registered data: the name of its data.
        /// </summary>
        public virtual string GetDataCategoryName(StiData data)
        {
            return data.Name;
        }

        /// <summary>
        /// Returns the columns of the data source as its data gives them.
        /// </summary>
        public virtual StiDataColumnsCollection GetColumnsFromData(StiData data, StiDataSource dataSource)
        {
            return new StiDataColumnsCollection();
        }

        /// <summary>
        /// Returns the columns of the data source as its data gives them, read with the specified behaviour.
        /// </summary>
        public virtual StiDataColumnsCollection GetColumnsFromData(StiData data, StiDataSource dataSource, CommandBehavior retrieveMode)
        {
            return GetColumnsFromData(data, dataSource);
        }

        /// <summary>
        /// Returns the parameters of the data source as its data gives them.
        /// </summary>
        public virtual StiDataParametersCollection GetParametersFromData(StiData data, StiDataSource dataSource)
        {
            return new StiDataParametersCollection();
        }

        /// <summary>
        /// Connects the data source to its data in the data store of the dictionary.
        /// </summary>
        public abstract void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData);

        /// <summary>
        /// Disconnects the data source from its data.
        /// </summary>
        public virtual void DisconnectData(StiDataSource dataSource)
        {
            dataSource.DataTable = null;
        }

        /// <summary>
        /// Returns the SQL dialect (a syntax provider of Stimulsoft.Database) that the query builder uses for the data
        /// sources of this adapter, or null: the query builder then chooses one by the class of the connection.
        /// </summary>
        public virtual object GetSyntaxProvider()
        {
            return null;
        }

        /// <summary>
        /// Returns the provider that reads the tables and views of the connection for the query builder, or null: the
        /// query builder then chooses one by the class of the connection.
        /// </summary>
        public virtual object GetMetadataProvider(IDbConnection connection)
        {
            return null;
        }

        /// <summary>
        /// Returns the table of the data source's columns, without rows.
        /// </summary>
        protected static DataTable CreateEmptyTable(StiDataSource dataSource)
        {
            var table = new DataTable(dataSource.Name);
            foreach (StiDataColumn column in dataSource.Columns)
            {
                if (column is StiCalcDataColumn || table.Columns.Contains(column.NameInSource)) continue;
                table.Columns.Add(column.NameInSource, column.Type);
            }
            return table;
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// The registered data that the adapter reads, grouped by category for the designer's data trees: under a root
        /// node, a node for each category (sorted by name, its tag the adapter) holding a node for each data (its tag the data;
        /// a data set gives a node for each of its tables).
        /// </summary>
        public static System.Windows.Forms.TreeNode GetDataAdapterCategories(StiDataAdapterService dataAdapter, StiDataCollection dataStore)
        {
            var categories = new SortedList<string, List<StiData>>();
            var types = dataAdapter.GetDataTypes();

            if (types != null)
            {
                foreach (StiData data in dataStore)
                {
                    if (data.Data == null) continue;

                    // The business-object adapter never lists data sets, tables or connections.
                    if (dataAdapter is StiBusinessObjectAdapterService &&
                        (data.Data is DataSet || data.Data is DataTable || data.Data is IDbConnection))
                        continue;

                    if (!types.Any(type => type.IsInstanceOfType(data.Data))) continue;

                    var category = dataAdapter.GetDataCategoryName(data);
                    if (!categories.TryGetValue(category, out var datas))
                    {
                        datas = new List<StiData>();
                        categories.Add(category, datas);
                    }

                    if (!datas.Contains(data))
                        datas.Add(data);
                }
            }

            var root = new System.Windows.Forms.TreeNode();
            foreach (var category in categories)
            {
                var categoryNode = new System.Windows.Forms.TreeNode(category.Key) { Tag = dataAdapter };
                foreach (var data in category.Value)
                {
                    // A data set is offered by its tables (its name is their category): a table becomes a data source
                    // of its own name, whose adapter finds it in the data set.
                    if (data.Data is DataSet dataSet)
                    {
                        foreach (DataTable table in dataSet.Tables)
                            categoryNode.Nodes.Add(new System.Windows.Forms.TreeNode(table.TableName) { Tag = new StiData(table.TableName, table) });
                    }
                    else
                        categoryNode.Nodes.Add(new System.Windows.Forms.TreeNode(data.Name) { Tag = data });
                }

                root.Nodes.Add(categoryNode);
            }
            return root;
        }

        private static readonly Dictionary<Type, StiDataAdapterService> adapters = new Dictionary<Type, StiDataAdapterService>();

        /// <summary>
        /// Returns the instance of the adapter of the specified type.
        /// </summary>
        public static StiDataAdapterService Get(Type type)
        {
            lock (adapters)
            {
                if (!adapters.TryGetValue(type, out var adapter))
                {
                    adapter = Activator.CreateInstance(type) as StiDataAdapterService;
                    adapters[type] = adapter;
                }
                return adapter;
            }
        }
        #endregion
    }
}
