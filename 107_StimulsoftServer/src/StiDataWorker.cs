/*
 * Links stored data items to a report: it turns the items attached to a report into schema
 * descriptions (tables, columns, parameters, relations) and, when data is wanted, into ADO.NET
 * DataSets built from stored snapshots. Report.RegisterSchema and RegisterData call
 * Worker.Retrieve, then merge the returned schema sets into the report dictionary and register the
 * returned DataSets with the report. Worker.Retrieve gets each table's rows through
 * Snapshot.CreateNewFromItem. That method reuses a stored snapshot version when a version key or
 * cache entry matches; otherwise it fetches fresh data and saves it as a hidden snapshot item with
 * a manifest and a version. Register and Retrieve log a StiServerException and return it as a
 * failure result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiDataWorker
    {
        /// <summary>
        /// Merges retrieved schema and data into a report's dictionary, updating existing sources,
        /// columns and relations in place where they can be matched.
        /// </summary>
        public class Report
        {
            #region Methods
            /// <summary>
            /// Schema only: allowData is false, so no rows are fetched and only table, column,
            /// parameter and relation definitions reach the dictionary.
            /// </summary>
            internal static StiTaskResult RegisterSchema(StiReport report, List<string> attachedItemKeys, string userKey, StiProgressDelegate progress = null)
            {
                return Register(report, attachedItemKeys, true, false, userKey, progress, true);
            }

            /// <summary>
            /// Copies schema and data. With checkUsedDataSources on, data is taken only for items
            /// whose names the report actually uses; file items are exempt from that filter.
            /// </summary>
            internal static StiTaskResult RegisterData(StiReport report, List<string> attachedItemKeys, string userKey = null, StiProgressDelegate progress = null, bool checkUsedDataSources = true)
            {
                return Register(report, attachedItemKeys, true, true, userKey, progress, checkUsedDataSources);
            }

            /// <summary>
            /// The schema is merged before any data is registered, and Synchronize runs once after
            /// all DataSets have been added.
            /// </summary>
            private static StiTaskResult Register(StiReport report, List<string> attachedItemKeys, bool allowSchema, bool allowData, string userKey, StiProgressDelegate progress = null, bool checkUsedDataSources = true)
            {
                try
                {
                    // A null table means no filter. CreateNewFromItem then lets every item
                    // through.
                    var allowedDataSources = checkUsedDataSources ? StiDataSourceHelper.GetUsedDataSourcesNames(report) : null;

                    var result = StiDataWorker.Worker.Retrieve(attachedItemKeys, allowSchema, allowData, allowedDataSources, userKey, progress);
                    // A failed retrieve returns before the dictionary is touched, so the report is
                    // left unchanged.
                    if (!result.ResultSuccess)
                        return StiTaskResult.MakeWrong(result.ResultNotice);

                    if (allowSchema && result.SchemaSets != null)
                    {
                        result.SchemaSets.ForEach(schemaSet =>
                        {
                            schemaSet.Tables.ForEach(table =>
                            {
                                // The source name in the report is prefixed with its data set
                                // name. For example, set "Sales" and table "Orders" give
                                // "Sales.Orders".
                                var nameInSource = $"{schemaSet.Name}.{table.NameInSource}";
                                // Looks for an existing source by key first, then by name. A match
                                // is updated in place and keeps any settings not written below.
                                var source = GetDataSource(report, table);
                                if (source == null)
                                {
                                    source = new StiDataTableSource(nameInSource, table.Name);
                                    source.IsCloud = true;
                                    report.Dictionary.DataSources.Add(source);
                                }
                                else
                                {
                                    source.NameInSource = nameInSource;
                                    source.Alias = table.Name;
                                }

                                // The key is written in both branches, so a source first found by
                                // name carries the table key afterwards.
                                source.Key = table.Key;
                                FillColumns(source, table);
                                FillParameters(source, table, schemaSet.Ident);
                            });

                            // Relations are added only after all tables of this set exist, so the
                            // parent and child lookups below can find the sources just created.
                            schemaSet.Relations.ForEach(relation =>
                            {
                                // A relation whose name already appears as a NameInSource is
                                // skipped, so registering the same items twice adds no duplicate.
                                if (report.Dictionary.Relations.ToList().Any(r => r.NameInSource == relation.Name))
                                    return;

                                var parentDataSource = report.Dictionary.DataSources.ToList().FirstOrDefault(source => source.Name == relation.ParentSourceName);
                                var childDataSource = report.Dictionary.DataSources.ToList().FirstOrDefault(source => source.Name == relation.ChildSourceName);
                                if (parentDataSource == null)
                                    return;

                                // The relation name is passed as both name and alias, and the
                                // parent source's Name is passed where the alias and source-name
                                // arguments go; a relation whose parent name matches no data
                                // source in the dictionary is skipped above.
                                var rel = new Stimulsoft.Report.Dictionary.StiDataRelation(relation.Name, parentDataSource.Name, parentDataSource.Name, parentDataSource, childDataSource, relation.ParentColumns.ToArray(), relation.ChildColumns.ToArray());
                                rel.IsCloud = true;
                                report.Dictionary.Relations.Add(rel);
                            });
                        });
                    }

                    // DataSets are registered only after the schema merge above.
                    if (allowData && result.DataSets != null)
                    {
                        result.DataSets.ForEach(ds =>
                        {
                            report.RegData(ds);
                        });

                        // Synchronize runs once, after every DataSet has been registered.
                        report.Dictionary.Synchronize();
                    }

                    return StiTaskResult.MakeFine();
                }
                catch (StiServerException ex)
                {
                    // Only StiServerException is caught here. Its notice becomes the failure
                    // result after it is logged.
                    StiLog.WriteException(ex);
                    return StiTaskResult.MakeWrong(ex.Notice);
                }
            }

            /// <summary>
            /// Key matching counts only when table.Key passes IsKey. For example, a null key skips
            /// straight to name matching on "Orders". A match that is not a StiDataStoreSource
            /// yields null, so the caller creates a new source.
            /// </summary>
            private static StiDataStoreSource GetDataSource(StiReport report, StiDataTable table)
            {
                var sourceList    = report.Dictionary.DataSources.ToList();
                var keyHasValue   = StiKeyHelper.IsKey(table.Key);
                // Computed even for an invalid key but used only when keyHasValue is true, so an
                // empty key never matches a source with an equally empty key.
                var sourceWithKey = sourceList.ToList().FirstOrDefault(d => d.Key == table.Key);
                if (keyHasValue && sourceWithKey != null)
                    return sourceWithKey as StiDataStoreSource;

                var sourceWithUnlinkedName = sourceList.ToList().FirstOrDefault(d => d.Name == table.Name) as StiDataStoreSource;
                return sourceWithUnlinkedName;
            }

            /// <summary>
            /// Matches columns by Name. An existing column keeps its Name and gets a new
            /// NameInSource, Type and Alias. Columns absent from the table stay in the source, and
            /// a null column list leaves the source untouched.
            /// </summary>
            private static void FillColumns(StiDataStoreSource dataSource, StiDataTable dataTable)
            {
                if (dataTable.Columns == null)
                    return;

                dataTable.Columns.ForEach(column =>
                {
                    var dataColumn = dataSource.Columns.ToList().FirstOrDefault(c => c.Name == column.Name);
                    if (dataColumn == null)
                    {
                        dataColumn = new Stimulsoft.Report.Dictionary.StiDataColumn(column.NameInSource, column.Name, column.Type);
                        dataSource.Columns.Add(dataColumn);
                    }
                    else
                    {
                        dataColumn.NameInSource = column.NameInSource;
                        dataColumn.Type         = column.Type;
                        dataColumn.Alias        = column.Name;
                    }
                });

            }

            /// <summary>
            /// Parameters are handled only when the connection ident resolves to a SQL connection
            /// helper, which converts each type to a SQL type. Existing parameters, matched by
            /// name, keep their value and type; only missing ones are added.
            /// </summary>
            private static void FillParameters(StiDataStoreSource dataSource, StiDataTable dataTable, StiConnectionIdent connectionIdent)
            {
                if (dataTable.Parameters == null)
                    return;

                var connectionHelper = StiConnectionHelper.GetHelper(connectionIdent) as StiSqlConnectionHelper;
                if (connectionHelper == null)
                    return;

                dataTable.Parameters.ForEach(parameter =>
                {
                    var parameterType = connectionHelper.Connector.GetSqlType(parameter.Type);

                    var dataParameter = dataSource.Parameters.ToList().FirstOrDefault(c => c.Name == parameter.Name);
                    if (dataParameter == null)
                    {
                        // A null value becomes an empty string rather than the text form of null.
                        var value = parameter.Value != null ? StiTypeValueConverter.ConvertValueToString(parameter.Value) : string.Empty;

                        dataParameter = new Stimulsoft.Report.Dictionary.StiDataParameter(parameter.Name, value, parameterType, 0);
                        dataSource.Parameters.Add(dataParameter);
                    }
                });
            }
            #endregion
        }

        /// <summary>
        /// Produces data snapshots for items and stores them as versioned, hidden snapshot items,
        /// reusing stored ones where it can.
        /// </summary>
        public class Snapshot
        {
            #region Methods
            /// <summary>
            /// Works in stages: an explicit version key; redirecting a source to a matching child
            /// table or query item; the file item lookup; the cache lookup; and finally creating a
            /// new snapshot. Returns null when allowedDataSources excludes the item.
            /// </summary>
            public static StiDataSnapshotResult CreateNewFromItem(Hashtable allowedDataSources, StiItem item, string tableName, string query, string userKey, string versionKey = null)
            {
                #region Return Snaphot from Cache
                // Returns the stored snapshot directly only when the version, its snapshot item
                // and its content all exist. Otherwise the normal lookup continues below.
                if (StiKeyHelper.IsKey(versionKey))
                {
                    var version = StiItemVersions.Table.Get(versionKey);
                    if (version != null)
                    {
                        var snapshotItem = StiItems.Table.Get(version.ItemKey) as StiDataSnapshotItem;
                        var content    = StiItems.Resource.Get(version.Key);

                        if (content != null && snapshotItem != null)
                            return GetDataFromContent(versionKey, snapshotItem, content);
                    }
                }
                #endregion

                #region Edit item
                // When a source or file item is given with a table name, the child table item with
                // that NameInSource replaces it and the table name is cleared. For example, a
                // source plus "Orders" becomes the "Orders" table item with tableName null, so
                // caching then goes by that item.
                if (item is StiDataSourceItem || item is StiFileItem)
                {
                    if (!string.IsNullOrWhiteSpace(tableName))
                    {
                        var parentItem = StiItems.Table.FetchAll(item.Key, item.WorkspaceKey).FirstOrDefault(i => (i is StiDataTableItem) && ((StiDataTableItem)i).NameInSource == tableName);
                        if (parentItem != null)
                        {
                            item = parentItem;
                            tableName = null;
                        }
                    }
                }

                // A query item called with a blank query uses its own stored query text.
                query = item is StiDataQueryItem && string.IsNullOrWhiteSpace(query) ? ((StiDataQueryItem)item).Query : query;

                // Taken after the redirect above. If item became a table item, this is null and
                // both the query match and the file lookup are skipped.
                var dataSource = item as StiDataSourceItem;
                if (dataSource != null && !string.IsNullOrWhiteSpace(query))
                {
                    // A child query item with identical query text takes the source's place, so
                    // the cache lookup and the new snapshot go by that query item.
                    var queryItem = StiItems.Table.FetchAll(item.Key, item.WorkspaceKey).FirstOrDefault(i => (i is StiDataQueryItem) && ((StiDataQueryItem)i).Query == query);
                    if (queryItem != null)
                        item = queryItem;
                }
                #endregion

                #region File Item
                StiFileItem fileItem = null;
                // For file-backed sources, the file item is loaded so its state key can be passed
                // to the cache lookup and recorded in the manifest.
                if (dataSource != null && dataSource.DataSource is StiFileDataSource)
                {
                    var fileDataSource = dataSource.DataSource as StiFileDataSource;
                    fileItem = StiItems.Table.Get(fileDataSource.DataItemKey) as StiFileItem;
                }
                #endregion

                #region Try Get Snapshot From Cache
                // Items with a refresh frequency of Always skip the lookup and always produce a
                // new snapshot.
                var oldSnapshotItem = AllowUseCache(item) ? StiDataCacheWorker.Find(item, fileItem, tableName, query) : null;
                if (oldSnapshotItem != null)
                {
                    var version = StiItemVersionExt.Get(oldSnapshotItem.Key);
                    if (version != null)
                    {
                        var content = StiItems.Resource.Get(version.Key);
                        if (content != null)
                            return GetDataFromContent(versionKey, oldSnapshotItem, content);
                    }
                }
                #endregion

                #region Create New
                // The version key is settled before the filter below, and it is shared by the
                // manifest and the version saved later.
                versionKey = StiKeyHelper.GetOrGeneratedKey(versionKey);

                // The item's name must map to a non-null entry in the filter. For example, a
                // filter holding only "Orders" makes item "Customers" return null; callers treat
                // this as "no data", not as a failure.
                if (allowedDataSources != null && allowedDataSources[item.Name] == null && (item is StiFileItem) == false)
                    return null;

                // A null result from the helper becomes a not-recognized failure. A failed result
                // passes its notice on.
                var result = StiDataSourceConnectionHelper.GetDataSourceHelper(item).GetDataSnapshot(item, tableName, query);
                if (result == null)
                    return StiDataSnapshotResult.MakeWrong(StiNotice.IsNotRecognized("Snapshot"));

                if (!result.ResultSuccess)
                    return StiDataSnapshotResult.MakeWrong(result.ResultNotice);

                // A manifest is written only for items that carry a state key. It records the
                // source state, the file state, the query and the table name under the version
                // key.
                var item1 = item as IStiStateKey;
                var item2 = fileItem;
                if (item1 != null)
                {
                    StiItemDataManifests.Table.Save(new StiDataManifest
                    {
                        Key = versionKey,
                        SourceStateKey = item1.StateKey,
                        SourceStateKey2 = item2 != null ? item2.StateKey : null,
                        Query = query,
                        TableName = tableName
                    });
                }

                // The snapshot is saved as an invisible item under the source item (FolderKey is
                // the source key), with its type taken from the result.
                var snapshotItemKey = StiKeyHelper.GenerateKey();

                StiItems.Table.Save(new StiDataSnapshotItem
                {
                    Expires = GetDataSnapshotCacheTime(item) != null ? (DateTime?)DateTime.UtcNow + GetDataSnapshotCacheTime(item) : null,
                    FolderKey = item.Key,
                    Key = snapshotItemKey,
                    Name = item.Name,
                    Type = result.DataSnapshot.Type,
                    Visible = false,
                    WorkspaceKey = item.WorkspaceKey
                });

                // The content is stored as a version under versionKey, the same key as the
                // manifest, which ties the two together.
                StiItemVersionExt.InsertContent(new StiItemVersion
                {
                    Description = StiNotice.VersionNewItemCreation(),
                    ItemKey = snapshotItemKey,
                    Key = versionKey,
                    WorkspaceKey = item.WorkspaceKey,
                    UserName = UserKey.Do(userKey).UserDisplayName
                }, result.DataSnapshot.GetContent());

                return StiDataSnapshotResult.Make(result, versionKey);
                #endregion
            }
            
            /// <summary>
            /// Chooses how to deserialize from the stored snapshot type. Any type other than
            /// DataSet or DataTable throws StiNotSupportedException.
            /// </summary>
            private static StiDataSnapshotResult GetDataFromContent(string versionKey, StiDataSnapshotItem snapshotItem, byte[] content)
            {
                switch (snapshotItem.Type)
                {
                    case StiDataSnapshotType.DataSet:
                        return GetDataSetFromContent(versionKey, content);

                    case StiDataSnapshotType.DataTable:
                        return GetDataTableFromContent(versionKey, content);
                }

                throw new StiNotSupportedException();
            }

            /// <summary>
            /// Rebuilds the DataSet from the stored bytes and returns the bytes along with it.
            /// </summary>
            private static StiDataSnapshotResult GetDataSetFromContent(string versionKey, byte[] content)
            {
                var dataSet = new DataSet();
                dataSet.Read(null, content);

                return StiDataSnapshotResult.MakeFine(dataSet, content, versionKey);
            }

            /// <summary>
            /// Rebuilds a single DataTable from the stored bytes and returns the bytes along with
            /// it.
            /// </summary>
            private static StiDataSnapshotResult GetDataTableFromContent(string versionKey, byte[] content)
            {
                var table = new DataTable();
                table.Read(content);

                return StiDataSnapshotResult.MakeFine(table, content, versionKey);
            }

            /// <summary>
            /// Only table and query items can opt out of caching with RefreshFrequency.Always; all
            /// other item kinds always use the cache.
            /// </summary>
            private static bool AllowUseCache(StiItem item)
            {
                if (item is StiDataTableItem)
                    return ((StiDataTableItem)item).RefreshFrequency != StiRefreshFrequency.Always;

                if (item is StiDataQueryItem)
                    return ((StiDataQueryItem)item).RefreshFrequency != StiRefreshFrequency.Always;

                return true;
            }

            /// <summary>
            /// Table and query items use their own refresh frequency. All other items default to
            /// EachDay, which Convert maps to a lifetime or null.
            /// </summary>
            private static TimeSpan? GetDataSnapshotCacheTime(StiItem item)
            {
                var refreshFrequency = StiRefreshFrequency.EachDay;

                var table = item as StiDataTableItem;
                if (table != null)
                    refreshFrequency = table.RefreshFrequency;

                var query = item as StiDataQueryItem;
                if (query != null)
                    refreshFrequency = query.RefreshFrequency;

                return StiRefreshFrequencyHelper.Convert(refreshFrequency);
            }
            #endregion
        }

        /// <summary>
        /// Collects schema and data for a set of data items. It is shared by report registration
        /// and by the single-table lookup.
        /// </summary>
        public class Worker
        {
            #region Methods
            /// <summary>
            /// Wraps the single key in a list and runs the list overload.
            /// </summary>
            internal static StiDataResult Retrieve(string dataItemKey, bool allowSchema, bool allowData, Hashtable allowedDataSources = null, string userKey = null, StiProgressDelegate progress = null)
            {
                return Retrieve(new List<string> { dataItemKey }, allowSchema, allowData, allowedDataSources, userKey, progress);
            }

            /// <summary>
            /// Schema sets are keyed by the source's key and DataSets by the source's name, so
            /// elements under one source share both. Tables are loaded in a first pass, and ADO.NET
            /// relations are added in a second pass once every table exists.
            /// </summary>
            internal static StiDataResult Retrieve(List<string> dataItemKeys, bool allowSchema, bool allowData, Hashtable allowedDataSources = null, string userKey = null, StiProgressDelegate progress = null)
            {
                try
                {
                    var schemaSets        = new Hashtable();
                    var dataSets          = new Hashtable();

                    // A null key list is a success with no sets at all.
                    if (dataItemKeys == null)
                        return StiDataResult.MakeFine();

                    var dataItems = ItemKeys.Do(dataItemKeys).Items();

                    // Splits the resolved items into source items and the element items (tables,
                    // queries, relations) below them.
                    var attached           = AttachedItems.Do(dataItems);
                    var dataSourceItems    = attached.DataSourceItems();
                    var dataElementItems   = attached.DataElementItems();

                    var progressStep = 0;
                    foreach (StiDataElementItem dataElementItem in dataElementItems)
                    {
                        if (progress != null)
                        {
                            // Progress covers only the first fifth of the range. For example,
                            // element 2 of 5 reports 2/5 × 0.2 = 0.08. A true return from the
                            // callback stops the whole retrieve.
                            var progressValue = ((float)progressStep / dataElementItems.Count) * 0.2f;
                            if (progress(progressValue))
                                return StiDataResult.MakeWrong(StiNotice.Create("Stopped"));

                            progressStep++;
                        }

                        // The parent source is looked for among the attached items first and
                        // loaded from the item store only if missing there.
                        var folder = dataSourceItems.FirstOrDefault(item => item.Key == dataElementItem.FolderKey);
                        if (folder == null)
                            folder = StiItems.Table.Get(dataElementItem.FolderKey);

                        var dataRelationItem   = dataElementItem as StiDataRelationItem;
                        StiDataSet dataSet     = null;

                        if (allowSchema)
                        {
                            dataSet = (StiDataSet)schemaSets[folder.Key];

                            if (dataSet == null)
                            {
                                // The connection ident comes from the source's helper.
                                // Report.FillParameters later uses it to choose the SQL type
                                // mapping.
                                dataSet = new StiDataSet(StiDataSourceConnectionHelper.GetDataSourceHelper(folder).ConnectionIdent)
                                {
                                    Key = folder.Key,
                                    Name = folder.Name,
                                    Tables = new List<StiDataTable>(),
                                    Relations = new List<Stimulsoft.Server.Objects.StiDataRelation>()
                                };
                                schemaSets[folder.Key] = dataSet;
                            }
                            
                            if (dataRelationItem != null)
                            {
                                // Both ends must be among the attached elements; otherwise the
                                // relation is dropped. The ends are stored by table name, which
                                // Register matches against source names.
                                var parentTable = dataElementItems.FirstOrDefault(dt => dt.Key == dataRelationItem.ParentTableKey);
                                var childTable = dataElementItems.FirstOrDefault(dt => dt.Key == dataRelationItem.ChildTableKey);
                                if (parentTable == null || childTable == null)
                                    continue;

                                var relation = new Stimulsoft.Server.Objects.StiDataRelation
                                {
                                    Name = dataRelationItem.Name,
                                    ParentSourceName = parentTable.Name,
                                    ChildSourceName = childTable.Name,
                                    ParentColumns = dataRelationItem.ParentColumns,
                                    ChildColumns = dataRelationItem.ChildColumns,
                                };

                                dataSet.Relations.Add(relation);

                                // Relation items add nothing to the data step, so the rest of this
                                // element's work is skipped.
                                continue;
                            }
                            else
                            {
                                var dataTable = new StiDataTable
                                {
                                    NameInSource = dataElementItem is StiDataTableItem ? ((StiDataTableItem)dataElementItem).NameInSource : dataElementItem.Name,
                                    Name = dataElementItem.Name,
                                    Key = StiItems.Table.Exists(dataElementItem.Key) ? dataElementItem.Key : null
                                };

                                FillColumns(dataTable, dataElementItem);
                                FillParameters(dataTable, dataElementItem);

                                dataSet.Tables.Add(dataTable);
                            }
                        }

                        // Relation elements get no rows. Their ADO.NET relations are built in the
                        // second pass.
                        if (allowData && dataRelationItem == null)
                        {
                            var ds = dataSets[folder.Name] as DataSet;

                            // For a file source the whole file is snapshotted; otherwise the
                            // element itself is. Neither call passes a table name or query.
                            var snapshotResult = folder is StiFileItem ?
                                StiDataWorker.Snapshot.CreateNewFromItem(allowedDataSources, folder, null, null, userKey)
                                : StiDataWorker.Snapshot.CreateNewFromItem(allowedDataSources, dataElementItem, null, null, userKey);
                            // A null result means the filter excluded the item, and the element is
                            // simply left without data.
                            if (snapshotResult != null)
                            {
                                if (!snapshotResult.ResultSuccess)
                                    return StiDataResult.MakeWrong(snapshotResult.ResultNotice);

                                var snapshot = snapshotResult.DataSnapshot;
                                if (snapshot == null)
                                    return StiDataResult.MakeWrong(StiNotice.IsNotRecognized("DataSnapshot"));
                                // A missing or empty snapshot fails the whole retrieve rather than
                                // only this element.
                                if (snapshot.IsEmpty)
                                    return StiDataResult.MakeWrong(StiNotice.IsNotRecognized("DataSnapshot.Content"));

                                try
                                {
                                    if (snapshot.Type == StiDataSnapshotType.DataTable)
                                    {
                                        // Picks the table by NameInSource for table items,
                                        // otherwise by element name, and merges it into the
                                        // source's DataSet, created on first use. For example,
                                        // "Orders" and "Customers" under one source end up in a
                                        // single DataSet named after that source.
                                        var dataTable = snapshot.GetDataTable(dataElementItem is StiDataTableItem ? ((StiDataTableItem)dataElementItem).NameInSource : dataElementItem.Name);
                                        if (ds == null)
                                        {
                                            ds = new DataSet
                                            {
                                                EnforceConstraints = false,
                                                DataSetName = folder.Name
                                            };
                                            
                                            dataSets[folder.Name] = ds;
                                        }

                                        ds.Merge(dataTable);
                                    }

                                    // A DataSet snapshot replaces whatever DataSet this source
                                    // already had.
                                    if (snapshot.Type == StiDataSnapshotType.DataSet)
                                    {
                                        //a lot of not needed tables and relations
                                        ds = snapshot.GetDataSet();
                                        dataSets[folder.Name] = ds;
                                    }

                                    // Runs only when schema was requested. Every table whose name
                                    // matches no NameInSource in the schema set is emptied and
                                    // removed, so the result holds only attached tables.
                                    if (dataSet != null && ds != null)
                                    {
                                        ds.EnforceConstraints = false;
                                        // Iterates over a copy, so removing tables does not break
                                        // the enumeration.
                                        foreach (var table in ds.Tables.Cast<DataTable>().ToList())
                                        {
                                            if (dataSet.Tables.All(e => e.NameInSource != table.TableName))
                                            {
                                                try
                                                {
                                                    // Relations and constraints are cleared before
                                                    // Remove so that the removal is not blocked. A table
                                                    // that still fails is logged and kept.
                                                    table.Rows.Clear();
                                                    table.ParentRelations.Clear();
                                                    table.ChildRelations.Clear();
                                                    table.ExtendedProperties.Clear();
                                                    table.Constraints.Clear();

                                                    ds.Tables.Remove(table);
                                                }
                                                catch (Exception ex)
                                                {
                                                    StiLog.WriteException(ex);
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any exception while building this element's data becomes a
                                    // failure for the whole retrieve.
                                    return StiDataResult.MakeWrong(StiNotice.Create(ex));
                                }
                            }
                        }
                    }

                    // Runs after all tables are loaded so that both ends of every relation can be
                    // found. A relation whose name already exists in the DataSet, for example from
                    // a DataSet snapshot, is skipped.
                    if (allowData)
                    {
                        foreach (var dataElementItem in dataElementItems.Where(item => item is StiDataRelationItem))
                        {
                            var folder = dataSourceItems.FirstOrDefault(item => item.Key == dataElementItem.FolderKey);
                            if (folder == null)
                                folder = StiItems.Table.Get(dataElementItem.FolderKey);

                            var dataRelationItem = dataElementItem as StiDataRelationItem;

                            var ds = dataSets[folder.Name] as DataSet;
                            if (ds == null || ds.Relations[dataRelationItem.Name] != null)
                                continue;

                            try
                            {
                                var parentTableItem = dataElementItems.FirstOrDefault(dt => dt.Key == dataRelationItem.ParentTableKey);
                                var childTableItem = dataElementItems.FirstOrDefault(dt => dt.Key == dataRelationItem.ChildTableKey);
                                if (parentTableItem == null || childTableItem == null)
                                    continue;

                                // Tables are looked up by item Name, not NameInSource. A missing
                                // name gives null and the relation is skipped.
                                var parentTable = ds.Tables[parentTableItem.Name];
                                var childTable = ds.Tables[childTableItem.Name];
                                if (parentTable == null || childTable == null)
                                    continue;

                                // Unknown column names are dropped silently. If that leaves the
                                // two arrays with different lengths, the DataRelation constructor
                                // throws; the exception is logged and the loop goes on.
                                var parentCulumns = GetColumns(parentTable, dataRelationItem.ParentColumns);
                                var childColumns = GetColumns(childTable, dataRelationItem.ChildColumns);

                                var relation = new DataRelation(dataRelationItem.Name, parentCulumns, childColumns);
                                ds.Relations.Add(relation);
                            }
                            catch (Exception ex)
                            {
                                StiLog.WriteException(ex);
                            }
                        }
                    }

                    // Order follows Hashtable enumeration, which is not defined.
                    var schemaSetsList = schemaSets.Values.Cast<StiDataSet>().ToList();
                    var dataSetsList = dataSets.Values.Cast<DataSet>().ToList();

                    return StiDataResult.MakeFine(schemaSetsList, dataSetsList);
                }
                catch (StiServerException ex)
                {
                    StiLog.WriteException(ex);
                    return StiDataResult.MakeWrong(ex.Notice);
                }
            }

            /// <summary>
            /// Data only: no schema is built, so no pruning runs and no source filter applies.
            /// Returns the only table, or the named table when there are several, otherwise null.
            /// </summary>
            internal static DataTable GetDataTable(string dataItemKey, string tableName = null)
            {
                var result = Retrieve(dataItemKey, false, true);
                if (result.DataSets == null)
                    return null;

                // With several sources the first DataSet depends on Hashtable order, so callers
                // should pass a single source.
                var dataSet = result.DataSets.FirstOrDefault();
                if (dataSet == null)
                    return null;

                if (dataSet.Tables.Count == 0)
                    return null;

                if (dataSet.Tables.Count == 1)
                    return dataSet.Tables[0];

                if (!string.IsNullOrWhiteSpace(tableName))
                    return dataSet.Tables[tableName];

                return null;
            }

            /// <summary>
            /// Names are compared case-sensitively, and the result follows the order of the
            /// requested names.
            /// </summary>
            private static DataColumn[] GetColumns(DataTable table, List<string> columns)
            {
                var result = new List<DataColumn>();
                foreach (var columnName in columns)
                {
                    foreach (DataColumn column in table.Columns)
                    {
                        if (column.ColumnName == columnName)
                        {
                            result.Add(column);
                            break;
                        }
                    }
                }

                return result.ToArray();
            }

            /// <summary>
            /// Replaces the column list with a new list holding the same column objects. A null
            /// list on the item leaves the table's columns unset.
            /// </summary>
            private static void FillColumns(StiDataTable dataTable, StiDataElementItem dataElementItem)
            {
                if (dataElementItem.Columns == null)
                    return;

                dataTable.Columns = new List<Stimulsoft.Server.Objects.StiDataColumn>();
                dataElementItem.Columns.ForEach(column =>
                {
                    dataTable.Columns.Add(column);
                });
            }

            /// <summary>
            /// Only query items carry parameters. Other elements and null lists leave the table's
            /// parameters unset.
            /// </summary>
            private static void FillParameters(StiDataTable dataTable, StiDataElementItem dataElementItem)
            {
                var item = dataElementItem as StiDataQueryItem;
                if (item == null || item.Parameters == null)
                    return;

                dataTable.Parameters = new List<Stimulsoft.Server.Objects.StiDataParameter>();
                item.Parameters.ForEach(parameter =>
                {
                    dataTable.Parameters.Add(parameter);
                });
            }
            #endregion
        }
    }
}
