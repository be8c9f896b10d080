/*
 * Runs the designer's "new connection" flow. CreateNewConnection shows a database selection window
 * and then takes one branch depending on what it returned: a newly created database (optionally
 * offering a NuGet download for an unavailable connector, then a data selection window), an
 * adapter service (a data source is created and edited directly), or an existing database template
 * (cloned, renamed and edited). Only the template branch returns a result, carrying the cloned
 * database and the skip-schema choice; every other path, including a cancelled selection, returns
 * null. InvokeDataStoreSourceEdit opens the SQL source editor for a new query and, on OK, updates
 * component references and the dictionary panel.
 */
using System;
using System.Linq;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Report.WpfDesign
{
    public static class StiReportNewConnection
    {
        public static StiCreateNewConnectionResult CreateNewConnection(StiWpfDesignerControl designer, StiReport report, Window ownerWindow = null)
        {
            // These stay null/false when the selection window is cancelled, so none of the
            // branches below runs and the method returns null.
            PriviVel selectedDatabase = null;
            PriviVel createdDatabase = null;
            StiDataAdapterService adapterService = null;
            bool useOriginalName = false;

            var databaseSelectForm = new PriviVelSelectWindow(report);

            // Owner is taken from the designer first, then from ownerWindow; with neither, the
            // window has no owner. The same order is used for every window opened here.
            if (designer != null)
                databaseSelectForm.Owner = StiWindowHelper.FindWindow(designer);
            else if (ownerWindow != null)
                databaseSelectForm.Owner = ownerWindow;

            if (databaseSelectForm.ShowDialog() == true)
            {
                selectedDatabase = databaseSelectForm.SelectedDatabase;
                createdDatabase = databaseSelectForm.CreatedDatabase;
                adapterService = databaseSelectForm.AdapterService;
                useOriginalName = databaseSelectForm.UseOriginalName;
            }

            // A created database takes precedence over an adapter service or selected database if
            // the window reported more than one.
            if (createdDatabase != null)
            {
                var sqlDatabase = createdDatabase as StiSqlDatabase;
                if (sqlDatabase != null)
                {
                    // With the skip-schema box checked, an SQL database goes straight to the query
                    // editor, bypassing the NuGet check and the data selection window.
                    if (databaseSelectForm.checkBoxSkipSchemaWizard.IsChecked == true)
                    {
                        InvokeDataStoreSourceEdit(designer, report, sqlDatabase, ownerWindow);
                        return null;
                    }
                }

                if ((createdDatabase is StiSqlDatabase))
                {
                    var sqlDb = (StiSqlDatabase)createdDatabase;
                    var sqlConnector = sqlDb.CreateSqlConnector(sqlDb.ConnectionString);
                    var familyConnectors = sqlConnector.GetFamilyConnectors();
                    // A NuGet download is offered only when the connector is not available, its
                    // family is known, an account is signed in, and at least one family connector
                    // lists NuGet packages.
                    if (!sqlConnector.IsAvailable && familyConnectors != null && StiAccountSettings.CurrentAccount != null)
                    {
                        var haveNuGetPackage = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                        if (haveNuGetPackage)
                        {
                            IStiNuGetWindow nuGetForm = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(sqlConnector);

                            if (designer != null)
                            {
                                var handle = StiWindowHelper.FindWindowHandler(designer.DesignerControl as FrameworkElement);
                                nuGetForm.ShowDialog(handle);
                            }
                            else if (ownerWindow != null)
                            {
                                var handle = StiWindowHelper.FindWindowHandler(ownerWindow);
                                nuGetForm.ShowDialog(handle);
                            }
                            else
                                nuGetForm.ShowDialog();

                            // After a download the connector settings are reset and a connector is
                            // built again from the same connection string.
                            if (nuGetForm.IsDownloaded)
                            {
                                sqlConnector.ResetSettings();
                                sqlDb.CreateSqlConnector(sqlDb.ConnectionString);
                            }
                        }
                    }
                }
                else if (createdDatabase is StiNoSqlDatabase)
                {
                    var database = (StiNoSqlDatabase)createdDatabase;
                    var connector = database.CreateNoSqlConnector(database.ConnectionString);

                    var familyConnectors = connector.GetFamilyConnectors();
                    // Same NuGet offer as for SQL databases, using the NoSQL connector of this
                    // database.
                    if (!connector.IsAvailable && familyConnectors != null && StiAccountSettings.CurrentAccount != null)
                    {
                        var haveNuGetPackage = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                        if (haveNuGetPackage)
                        {
                            var nuGetForm = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);

                            if (designer != null)
                            {
                                var handle = StiWindowHelper.FindWindowHandler(designer.DesignerControl as FrameworkElement);
                                nuGetForm.ShowDialog(handle);
                            }
                            else if (ownerWindow != null)
                            {
                                var handle = StiWindowHelper.FindWindowHandler(ownerWindow);
                                nuGetForm.ShowDialog(handle);
                            }
                            else
                                nuGetForm.ShowDialog();

                            if (nuGetForm.IsDownloaded)
                            {
                                connector.ResetSettings();
                                database.CreateNoSqlConnector(database.ConnectionString);
                            }
                        }
                    }
                }
                // The data selection window opens for every created database, whether or not a
                // NuGet download was offered or accepted.
                var dataSourceForm = new StiSelectDataWindow(designer, report, createdDatabase);

                if (designer != null)
                    dataSourceForm.Owner = StiWindowHelper.FindWindow(designer);
                else if (ownerWindow != null)
                    dataSourceForm.Owner = ownerWindow;

                if (dataSourceForm.ShowDialog() == true)
                {
                    // On OK the dictionary tree is rebuilt and the node tagged with the created
                    // database is selected and expanded; without a designer nothing is refreshed.
                    if (designer != null)
                    {
                        designer.DictionaryPanelService.BuildDictionary();
                        designer.DictionaryPanelService.DictionaryControl.SelectedAndExpandedDataByTag(createdDatabase, true);
                    }
                }
                return null;
            }
            else if (report != null && adapterService != null)
            {
                var dictionary = report.Dictionary;
                // The adapter service builds a new data source for this dictionary before any
                // editor is shown.
                var dataSource = adapterService.Create(dictionary);

                bool result = false;

                // Virtual adapters get their own editor; every other adapter uses the data store
                // editor.
                if (adapterService is StiVirtualAdapterService)
                    result = new StiWpfDataEditors().VirtualAdapterNew((StiVirtualAdapterService)adapterService, dictionary, dataSource);
                else
                    result = new StiWpfDataEditors().DataStoreAdapterNew(adapterService, dictionary, dataSource);

                // On cancel the new source is removed from the dictionary's data sources; on OK it
                // is connected and, when a designer exists, selected in the rebuilt tree.
                if (!result)
                    dictionary.DataSources.Remove(dataSource);
                else if (dataSource != null)
                {
                    dataSource.Connect(false, true);

                    if (designer != null)
                    {
                        designer.DictionaryPanelService.BuildDictionary();
                        designer.DictionaryPanelService.DictionaryControl.SelectedDataSourceByTag(dataSource);
                    }
                }

                return null;
            }
            else if (selectedDatabase != null)
            {
                // Edits go to a clone, so the database object picked in the selection window is
                // not changed.
                PriviVel cloneDatabase = selectedDatabase.Clone() as PriviVel;
                if (!useOriginalName)
                {
                    // The generated name is derived from the service name and used for both name
                    // and alias.
                    string typName = StiNameCreation.CreateConnectionName(report, cloneDatabase.ServiceName);
                    cloneDatabase.Name = typName;
                    cloneDatabase.Alias = typName;
                }

                if (StiWpfDataEditors.EditConnection(cloneDatabase, report.Dictionary, designer, report, true, ownerWindow) == DialogResult.OK)
                {
                    // The name may have been changed in the editor, so it is checked again against
                    // existing connections. Example: name and alias both "Sales" collide, so both
                    // take the new generated name; with alias "Orders" only the name changes.
                    if (StiNameCreation.IsConnectionNameExists(report, cloneDatabase.Name))
                    {
                        string newName = StiNameCreation.CreateConnectionName(report, cloneDatabase.Name);
                        if (cloneDatabase.Name == cloneDatabase.Alias)
                            cloneDatabase.Alias = newName;
                        cloneDatabase.Name = newName;
                    }
                    // The clone is returned, not added to the dictionary here, together with
                    // whether the schema wizard should be skipped.
                    return new StiCreateNewConnectionResult
                    {
                        Database = cloneDatabase,
                        SkipSchemaWizard = databaseSelectForm.checkBoxSkipSchemaWizard.IsChecked == true
                    };
                }
            }
            return null;
        }

        public static void InvokeDataStoreSourceEdit(StiWpfDesignerControl designer, StiReport report, StiSqlDatabase sqlDatabase, Window ownerWindow = null)
        {
            StiSqlAdapterService adapterService = sqlDatabase.GetDataAdapter() as StiSqlAdapterService;

            StiSqlSource dataSource = adapterService.Create(report.Dictionary) as StiSqlSource;

            // A handler of the edit-data-store-adapter event can take over: any non-null
            // DialogResult it sets ends the method without opening the window.
            var e = new StiEditDataStoreAdapterEventArgs(designer, adapterService, report.Dictionary, dataSource);
            StiOptions.Designer.Editors.InvokeEditDataStoreAdapter(e);
            if (e.DialogResult != null) return;

            // The count before editing decides afterwards whether a new source appeared and should
            // be selected.
            int prevCount = report.Dictionary.DataSources.Count;
            // Kept so components bound to the old name can be repointed if the source is renamed
            // in the editor.
            string oldDataSourceName = dataSource.Name;
            var dataSourceForm = new StiDataStoreSourceEditWindow(designer, report.Dictionary, adapterService, dataSource, false);

            if (designer != null)
                dataSourceForm.Owner = StiWindowHelper.FindWindow(designer);
            else if (ownerWindow != null)
                dataSourceForm.Owner = ownerWindow;

            // The name-in-source field shows the connection's name.
            dataSourceForm.buttonEditNameInSource.Text = sqlDatabase.Name;
            dataSourceForm.Title = StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit");

            if (dataSourceForm.ShowDialog() == true)
            {
                // Example: a source renamed from "Customers" to "Clients" makes every component
                // whose DataSourceName was "Customers" use "Clients".
                if (dataSource.Name != oldDataSourceName)
                {
                    var components = report.GetComponents();
                    foreach (StiComponent comp in components)
                    {
                        IStiDataSource sourceComp = comp as IStiDataSource;
                        if (sourceComp != null && sourceComp.DataSourceName == oldDataSourceName)
                            sourceComp.DataSourceName = dataSource.Name;
                    }
                }
                // The whole dictionary is reconnected so the edited source is loaded.
                report.Dictionary.Connect(false, null, true);

                if (designer != null)
                {
                    designer.DictionaryPanelService.BuildDictionary();
                    // When the count changed, the last data source in the designer's report is
                    // selected in the tree.
                    if (prevCount != designer.Report.Dictionary.DataSources.Count)
                        designer.DictionaryPanelService.DictionaryControl.SelectNodeByTag(designer.Report.Dictionary.DataSources[designer.Report.Dictionary.DataSources.Count - 1]);
                }
            }
        }
    }
}
