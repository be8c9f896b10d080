/*
 * Runs the flow for adding a data connection or data source to a report in the WPF designer.
 * CreateNewConnectionAsync shows the database selection window and then takes one of three paths.
 * One handles a database the window already created, one builds a new data source from an adapter,
 * and one clones a database template and edits it. A created database may first offer a NuGet
 * download when its connector is unavailable, and then opens the data selection window. The static
 * currentDesigner and currentCreatedDatabase fields carry state to that window's Closed handler,
 * which rebuilds the dictionary and selects the new database. InvokeDataStoreSourceEditAsync is
 * the short path for SQL databases that skip the schema wizard.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wizards;
using ObtaFen;
using ObtaFen.Dictionary.Database;
using ObtaFen.Helpers;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Themes;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Dictionary
{
    internal static class StiWpfReportNewConnection
	{
        #region Classes.CreateNewConnectionResult
        /// <summary>
        /// Returned only from the template path when the connection editor ends with OK; every
        /// other path returns null.
        /// </summary>
        public class CreateNewConnectionResult
        {
            public PriviVel Database;
            public bool SkipSchemaWizard;
        }
        #endregion

        /// <summary>
        /// Static state read by SelectWindow_Closed; each call to CreateNewConnectionAsync
        /// overwrites it, so it reflects the most recent flow.
        /// </summary>
        private static StiDesignerControl currentDesigner;
        private static PriviVel currentCreatedDatabase;

        public static async Task InvokeDataStoreSourceEditAsync(StiDesignerControl designer, StiReport report, StiSqlDatabase sqlDatabase, Window ownerWindow)
		{
            // A null report falls back to the designer's report, which is then used for all
            // dictionary work below.
            var compReport = report ?? designer.Report;

            StiSqlAdapterService dataAdapterService = sqlDatabase.GetDataAdapter();
            StiSqlSource dataSource = dataAdapterService.Create(compReport.Dictionary) as StiSqlSource;

            // Recorded before the edit window opens; if the count differs afterwards, the last
            // data source in the dictionary is selected in the tree.
            int countDataSource = compReport.Dictionary.DataSources.Count;
            string oldName = dataSource.Name;
            var editWindows = new StiDataStoreSourceEditWindow(designer, compReport.Dictionary, dataAdapterService, dataSource, false)
            {
                Title = StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit")
            };
            var owner = ownerWindow ?? designer.Parameters.GetRootWindow();
            if (owner != null)
                editWindows.Owner = owner;

            // The name field in the edit window is prefilled with the SQL database's name.
            editWindows.buttonEditNameInSource.Text = sqlDatabase.Name;
            await StiModalDialogLauncher.ShowAsync(editWindows);

            if (editWindows.ResDialogResult)
            {
                // Renaming the source would leave components bound to the old name, so each
                // IStiDataSource component that uses it is pointed at the new name.
                if (dataSource.Name != oldName)
                {
                    var comps = compReport.GetComponents();
                    foreach (StiComponent comp in comps)
                    {
                        if (comp is IStiDataSource ds && ds.DataSourceName == oldName)
                            ds.DataSourceName = dataSource.Name;
                    }
                }

                // The dictionary is connected before the panel is rebuilt, so the rebuilt tree
                // reflects the edited source.
                compReport.Dictionary.Connect(false, null, true);

                designer.DictionaryPanelService.BuildDictionary();

                if (countDataSource != compReport.Dictionary.DataSources.Count)
                    designer.DictionaryPanelService.DictionaryControl.SelectNodeByTag(compReport.Dictionary.DataSources[compReport.Dictionary.DataSources.Count - 1]);
            }
		}

        public static async Task<CreateNewConnectionResult> CreateNewConnectionAsync(StiDesignerControl designer, StiReport report, Window ownerWindow)
        {
            currentDesigner = designer;
            PriviVel creationDatabase = null;
            PriviVel createdDatabase = null;
            StiDataAdapterService adapterService = null;
            bool useOriginalName = false;

            var compReport = report ?? designer.Report;

            var owner = ownerWindow ?? designer.Parameters.GetRootWindow();
            var databaseSelectWindow = new PriviVelSelectWindow(compReport);
            if (owner != null)
                databaseSelectWindow.Owner = owner;

            // If the window is cancelled, all four values keep their null or false defaults, so
            // every branch below is skipped and null is returned.
            if (databaseSelectWindow.ShowDialog() == true)
            {
                creationDatabase = databaseSelectWindow.SelectedDatabase;
                createdDatabase = databaseSelectWindow.CreatedDatabase;
                adapterService = databaseSelectWindow.AdapterService;
                useOriginalName = databaseSelectWindow.UseOriginalName;
            }

            if (createdDatabase != null)
            {
                // For a SQL database that skips the schema wizard, only the data source editor is
                // shown, and the NuGet check and data selection window are bypassed.
                if (createdDatabase is StiSqlDatabase sqlDatabase && databaseSelectWindow.SkipSchemaWizard)
                {
                    await InvokeDataStoreSourceEditAsync(designer, compReport, sqlDatabase, null);
                    return null;
                }

                if (createdDatabase is StiSqlDatabase sqlData)
                {
                    StiSqlDataConnector connector = sqlData.CreateSqlConnector(sqlData.ConnectionString);
                    StiDataConnector[] connectors = connector.GetFamilyConnectors();
                    // A download is offered only when the connector is unavailable, has family
                    // connectors and an account is present, and only if some family connector
                    // lists NuGet packages.
                    if (!connector.IsAvailable && connectors != null && StiAccountSettings.CurrentAccount != null)
                    {
                        bool isFindNuGet = connectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                        if (isFindNuGet)
                        {
                            var resWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);

                            // The NuGet window takes a native owner handle, taken from the WPF
                            // owner or zero when there is none.
                            resWindow.ShowDialog(owner != null ? new WindowInteropHelper(owner).Handle : IntPtr.Zero);

                            if (resWindow.IsDownloaded)
                            {
                                // After a download, the connector settings are reset and a
                                // connector is created again from the same connection string.
                                connector.ResetSettings();
                                sqlData.CreateSqlConnector(sqlData.ConnectionString);
                            }
                        }
                    }
                }

                else if (createdDatabase is StiNoSqlDatabase noSqlData)
                {
                    // Same NuGet check as the SQL branch, for NoSQL connectors.
                    StiNoSqlDataConnector connector = noSqlData.CreateNoSqlConnector(noSqlData.ConnectionString);
                    StiDataConnector[] connectors = connector.GetFamilyConnectors();
                    if (!connector.IsAvailable && connectors != null && StiAccountSettings.CurrentAccount != null)
                    {
                        bool isFindNuGet = connectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                        if (isFindNuGet)
                        {
                            var resWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);

                            resWindow.ShowDialog(owner != null ? new WindowInteropHelper(owner).Handle : IntPtr.Zero);

                            if (resWindow.IsDownloaded)
                            {
                                connector.ResetSettings();
                                noSqlData.CreateNoSqlConnector(noSqlData.ConnectionString);
                            }
                        }
                    }
                }

                var selectWindow = new StiSelectDataWindow(designer, compReport, createdDatabase);
                if (owner != null)
                    selectWindow.Owner = owner;
                // Stored statically because the Closed handler only gets sender and event
                // arguments; ShowDialog blocks until the window closes and the handler has run.
                currentCreatedDatabase = createdDatabase;
                selectWindow.Closed += SelectWindow_Closed;
                selectWindow.ShowDialog();

                return null;
            }

            //DataSource
            if (designer != null && adapterService != null)
            {
                var dictionary = compReport.Dictionary;
                var dataSource = adapterService.Create(dictionary);

                bool completed = false;
                // Cross-tab and virtual adapters use their own synchronous editors; every other
                // adapter goes through the async data store editor.
                switch (adapterService)
                {
                    case StiCrossTabAdapterService _:
                        completed = StiWpfDataEditors.CrossTabAdapterNew(designer, dictionary, dataSource, owner);
                        break;

                    case StiVirtualAdapterService _:
                        completed = StiWpfDataEditors.VirtualAdapterNew(designer, dictionary, dataSource, owner);
                        break;

                    default:
                        completed = await StiWpfDataEditors.DataStoreAdapterNewAsync(designer, adapterService, dictionary, dataSource, owner);
                        break;
                }

                // When the editor is cancelled, the source the adapter created is removed from the
                // dictionary again; when it completes, the source is connected, the tree is
                // rebuilt and the source is selected.
                if (!completed)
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

            if (creationDatabase != null)
            {
                // The template is cloned so the selection window's instance stays unchanged.
                var newDatabase = creationDatabase.Clone() as PriviVel;
                // Unless the original name was requested, the clone gets a new connection name
                // built from its service name, used for both Name and Alias; apps databases keep
                // their name.
                if (!useOriginalName && newDatabase.GetType() != typeof(StiAppsDbDatabase))
                {
                    string name = StiNameCreation.CreateConnectionName(compReport, newDatabase.ServiceName);
                    newDatabase.Name = name;
                    newDatabase.Alias = name;
                }

                //to set the direct connection
                if (creationDatabase is StiAppsDbDatabase others)
                    ((StiAppsDbDatabase)newDatabase).ConnectionString = others.ConnectionString;

                var result = await StiWpfDataEditors.EditConnectionAsync(designer, compReport, newDatabase, true, ownerWindow);
                if (result == System.Windows.Forms.DialogResult.OK)
                    return new CreateNewConnectionResult { Database = newDatabase, SkipSchemaWizard = databaseSelectWindow.SkipSchemaWizard };
            }

            return null;
        }

        /// <summary>
        /// Runs when the data selection window closes and does nothing unless both a designer and a
        /// created database were recorded.
        /// </summary>
        private static void SelectWindow_Closed(object sender, EventArgs e)
        {
            if (currentDesigner != null && currentCreatedDatabase != null)
            {
                currentDesigner.DictionaryPanelService.BuildDictionary();
                currentDesigner.DictionaryPanelService.DictionaryControl.SelectedAndExpandedDataByTag(currentCreatedDatabase, true);
            }
        }
    }
}
