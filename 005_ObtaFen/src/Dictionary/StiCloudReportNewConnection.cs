/*
 * Runs the designer flows that add data to a report: it can create a new connection, a data source
 * for a stored database, or a data source from an adapter service. CreateNewConnectionAsync shows
 * a selection window and then branches on what that window returned. A created database can go
 * straight to InvokeDataStoreSourceEditAsync, or it can go through an optional connector package
 * download and then a data selection window. An adapter service is routed to an editor chosen by
 * its type, and a selected database is cloned, renamed and edited. Both methods fall back to
 * designer.Report when no report is passed, and to the designer's root window when no owner window
 * is given.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Interop;
using System.Windows;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using System.Linq;
using Stimulsoft.Base.Services;

namespace ObtaFen.Dictionary
{
    internal static class StiCloudReportNewConnection
    {
        #region Methods

        /// <summary>
        /// Builds an SQL source for sqlDatabase through its data adapter and shows it in the data
        /// store source editor. On confirmation it repoints components bound to the old name,
        /// reconnects the dictionary and rebuilds the dictionary panel.
        /// </summary>
        public static async Task InvokeDataStoreSourceEditAsync(StiDesignerControl designer, StiReport report, StiSqlDatabase sqlDatabase, Window ownerWindow)
        {
            StiReport currentReport = report != null ? report : designer.Report;

            var adapter = sqlDatabase.GetDataAdapter();
            var dataSource = adapter.Create(currentReport.Dictionary) as StiSqlSource;
            // The count is taken after the source is created, so the later comparison only sees
            // sources added while editing or reconnecting. For example, 3 here and 4 afterwards
            // selects DataSources[3], the last one.
            int countDataSource = currentReport.Dictionary.DataSources.Count;

            // The starting name is kept so that components bound by name can be moved to a new
            // name if the user renames the source.
            var oldName = dataSource.Name;
            var editWindow = new StiDataStoreSourceEditWindow(designer, currentReport.Dictionary, adapter, dataSource, false);
            editWindow.Title = StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit");

            var ownerWindowTemp = ownerWindow == null ? designer.Parameters.GetRootWindow() : ownerWindow;
            if (ownerWindowTemp != null)
                editWindow.Owner = ownerWindowTemp;

            editWindow.buttonEditNameInSource.Text = sqlDatabase.Name;

            // Awaited so that the result checks below run only after the modal editor has closed.
            await StiModalDialogLauncher.ShowAsync(editWindow);

            if (editWindow.ResDialogResult)
            {
                // Components refer to the data source by name, so without this loop a rename would
                // leave them bound to a name that no longer exists.
                if (dataSource.Name != oldName)
                {
                    StiComponentsCollection components = currentReport.GetComponents();
                    foreach (StiComponent comp in components)
                    {
                        if (comp is IStiDataSource && ((IStiDataSource)comp).DataSourceName == oldName)
                            ((IStiDataSource)comp).DataSourceName = dataSource.Name;
                    }
                }
                // Reconnects before rebuilding so the panel reflects the edited source.
                currentReport.Dictionary.Connect(false);
                designer.DictionaryPanelService.BuildDictionary();
                if (countDataSource != currentReport.Dictionary.DataSources.Count)
                    designer.DictionaryPanelService.DictionaryControl.SelectNodeByTag(currentReport.Dictionary.DataSources[currentReport.Dictionary.DataSources.Count - 1]);
            }
        }

        /// <summary>
        /// Returns a CreateNewConnectionResult only when a database picked in the selection window
        /// is edited and confirmed with OK. Every other path does its work in place and returns
        /// null.
        /// </summary>
        public static async Task<CreateNewConnectionResult> CreateNewConnectionAsync(StiDesignerControl designer, StiReport report, Window ownerWindow)
        {
            PriviVel selectedDatabase = null;
            PriviVel createdDatabase = null;
            StiDataAdapterService adapterService = null;
            var useOriginalName = false;

            StiReport currentReport = report != null ? report : designer.Report;
            var ownerWindowTemp = ownerWindow == null ? designer.Parameters.GetRootWindow() : ownerWindow;

            var DatabaseSelectWindow = new StiCloudDatabaseSelectWindow(currentReport);
            if (ownerWindowTemp != null)
                DatabaseSelectWindow.Owner = ownerWindowTemp;

            // If the dialog is cancelled, all four locals keep their defaults, so every branch
            // below is skipped and null is returned.
            if (DatabaseSelectWindow.ShowDialog() == true)
            {
                selectedDatabase = DatabaseSelectWindow.SelectedDatabase;
                createdDatabase = DatabaseSelectWindow.CreatedDatabase;
                adapterService = DatabaseSelectWindow.AdapterService;
                useOriginalName = DatabaseSelectWindow.UseOriginalName;
            }

            if (createdDatabase != null)
            {
                #region StoreDatabase

                // With the skip-schema box checked, an SQL database goes straight to the data
                // source editor and skips the connector checks and the data selection window.
                if (createdDatabase is StiSqlDatabase && DatabaseSelectWindow.checkBoxSkipSchemaWizard.IsChecked == true)
                {
                    await InvokeDataStoreSourceEditAsync(designer, currentReport, createdDatabase as StiSqlDatabase, null);
                    return null;
                }

                #endregion

                if (createdDatabase is StiSqlDatabase)
                {
                    var createdSqlDatabase = (StiSqlDatabase)createdDatabase;
                    var connector = createdSqlDatabase.CreateSqlConnector(createdSqlDatabase.ConnectionString);
                    var familyConnectors = connector.GetFamilyConnectors();
                    // A package download is offered only when the connector is not available, its
                    // family list is not null and a current account is set.
                    if (!connector.IsAvailable && familyConnectors != null && StiAccountSettings.CurrentAccount != null)
                    {
                        // True when at least one family connector lists NuGet packages.
                        var needLoadConnector = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                        if (needLoadConnector)
                        {
                            var nuGetWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);
                            // The NuGet window takes a native owner handle, so the WPF owner is
                            // converted with WindowInteropHelper; IntPtr.Zero means the window has
                            // no owner.
                            nuGetWindow.ShowDialog(ownerWindowTemp != null ? new WindowInteropHelper(ownerWindowTemp).Handle : System.IntPtr.Zero);

                            if (nuGetWindow.IsDownloaded)
                            {
                                // After a download the connector settings are reset and a
                                // connector is created again from the same connection string.
                                connector.ResetSettings();
                                createdSqlDatabase.CreateSqlConnector(createdSqlDatabase.ConnectionString);
                            }
                        }
                    }
                }
                else if (createdDatabase is StiNoSqlDatabase)
                {
                    // Repeats the SQL branch's availability check and download offer, using the
                    // NoSQL connector.
                    var createdNoSqlDatabase = (StiNoSqlDatabase)createdDatabase;
                    var connector = createdNoSqlDatabase.CreateNoSqlConnector(createdNoSqlDatabase.ConnectionString);
                    var familyConnectors = connector.GetFamilyConnectors();
                    if (!connector.IsAvailable && familyConnectors != null && StiAccountSettings.CurrentAccount != null)
                    {
                        var needLoadConnector = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                        if (needLoadConnector)
                        {
                            var nuGetWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);
                            nuGetWindow.ShowDialog(ownerWindowTemp != null ? new WindowInteropHelper(ownerWindowTemp).Handle : System.IntPtr.Zero);

                            if (nuGetWindow.IsDownloaded)
                            {
                                connector.ResetSettings();
                                createdNoSqlDatabase.CreateNoSqlConnector(createdNoSqlDatabase.ConnectionString);
                            }
                        }
                    }
                }

                var dataSelectWindow = new StiCloudSelectDataWindow(designer, currentReport, createdDatabase);
                if (ownerWindowTemp != null)
                    dataSelectWindow.Owner = ownerWindowTemp;
                dataSelectWindow.ShowDialog();

                // The panel is rebuilt, and the new database selected and expanded, only when the
                // data selection window reports success.
                if (dataSelectWindow.ResDialogResult)
                {
                    designer.DictionaryPanelService.BuildDictionary();
                    designer.DictionaryPanelService.DictionaryControl.SelectedAndExpandedDataByTag(createdDatabase, true);
                }
                return null;
            }
            else if (designer != null && adapterService != null)
            {
                // Reached when no database was created. The adapter service builds a source in the
                // report's dictionary, and the editor is chosen by service type: cross-tab,
                // virtual, or the data store editor as the default.
                var dictionary = currentReport.Dictionary;
                var dataSource = adapterService.Create(dictionary);
                var result = false;

                if (adapterService is StiCrossTabAdapterService)
                    result = StiCloudDataEditors.CrossTabAdapterNew(designer, dictionary, dataSource, ownerWindowTemp);
                else if (adapterService is StiVirtualAdapterService)
                    result = StiCloudDataEditors.VirtualAdapterNew(designer, dictionary, dataSource, ownerWindowTemp);
                else
                    result = await StiCloudDataEditors.DataStoreAdapterNewAsync(designer, adapterService, dictionary, dataSource, ownerWindowTemp);

                // When the editor returns false the source is removed from the dictionary, so a
                // cancelled creation leaves no entry behind.
                if (!result)
                {
                    dictionary.DataSources.Remove(dataSource);
                }
                else if (dataSource != null)
                {
                    dataSource.Connect(false);
                    designer.DictionaryPanelService.BuildDictionary();
                    designer.DictionaryPanelService.DictionaryControl.SelectedDataSourceByTag(dataSource);
                }
                return null;
            }
            else if (selectedDatabase != null)
            {
                #region Connection
                // Edits are made on the result of Clone rather than on selectedDatabase itself.
                PriviVel newDatabase = selectedDatabase.Clone() as PriviVel;
                // Unless the original name was requested, a connection name is generated for the
                // report from the service name and used as both Name and Alias.
                if (!useOriginalName)
                {
                    var databaseName = StiNameCreation.CreateConnectionName(currentReport, newDatabase.ServiceName);
                    newDatabase.Name = databaseName;
                    newDatabase.Alias = databaseName;
                }

                var result = await StiCloudDataEditors.EditConnectionAsync(designer, currentReport, newDatabase, true, ownerWindow);
                // The editor reports its outcome as a Windows Forms DialogResult, and only OK
                // produces a result.
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // SkipSchemaWizard carries the selection window's checkbox state back to the
                    // caller together with the edited database.
                    return new CreateNewConnectionResult
                    {
                        Database = newDatabase,
                        SkipSchemaWizard = DatabaseSelectWindow.checkBoxSkipSchemaWizard.IsChecked == true
                    };
                }
                #endregion
            }

            return null;
        }

        /// <summary>
        /// Returned only from the selected-database branch. It holds the confirmed database and
        /// whether the skip-schema box was checked.
        /// </summary>
        public class CreateNewConnectionResult
        {
            public PriviVel Database;
            public bool SkipSchemaWizard;
        }

        #endregion
    }
}
