/*
 * Walks the user through adding a data connection or data source to a report's dictionary. When a
 * designer is given, it also refreshes the designer's dictionary tree to show the result. A
 * selection dialog yields one of three outcomes: a created database, an adapter service for a new
 * data source, or a database to clone and edit. The code checks them in that order, and each leads
 * to its own follow-up dialogs. Only the clone-and-edit outcome comes back to the caller as a
 * result object; the others write straight into the report's dictionary and return null. The async
 * entry point follows the same path and adds steps for user sources, focusing the first chosen
 * object, AppsDb names and CSV files.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.CodeDom;
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Base = Stimulsoft.Base;
using Check = Stimulsoft.Report.Check;
using Components = Stimulsoft.Report.Components;
using Engine = Stimulsoft.Report.Engine;
using Win = Stimulsoft.Report.Win;
using Print = Stimulsoft.Report.Print;
using Report = Stimulsoft.Report;
using Dictionary = Stimulsoft.Report.Dictionary;
using Units = Stimulsoft.Report.Units;
using Events = Stimulsoft.Report.Events;
using Painters = Stimulsoft.Report.Painters;
using CrossTab = Stimulsoft.Report.CrossTab;
using BarCodes = Stimulsoft.Report.BarCodes;
using Chart = Stimulsoft.Report.Chart;
using Maps = Stimulsoft.Report.Maps;
using Gauge = Stimulsoft.Report.Gauge;
using Design = Stimulsoft.Report.Design;
using Dialogs = Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Holds no fields; all state lives in the report's dictionary, the designer passed in, and the
    /// options and account settings read along the way.
    /// </summary>
    public static class StiReportNewConnection
    {
        /// <summary>
        /// Invokes SQL datastore adapter create connection dialog.
        /// </summary>
        public static bool InvokeDataStoreSourceEdit(StiDesignerControl designer, StiReport report, StiSqlDatabase sqlDatabase, bool invokedFromNewConnection = false)
        {
            // The adapter belongs to the database and builds an SQL source for the report
            // dictionary; NameInSource is set to the database name so the source refers to this
            // connection by name.
            var adapterService = sqlDatabase.GetDataAdapter();
            var dataSource = adapterService.Create(report.Dictionary) as StiSqlSource;
            dataSource.NameInSource = sqlDatabase.Name;

            // A handler registered in the designer options can take over editing: once it sets any
            // DialogResult, the built-in form is never shown and false is returned, whatever that
            // result is.
            var eventArgs = new StiEditDataStoreAdapterEventArgs(designer, adapterService, report.Dictionary, dataSource);
            StiOptions.Designer.Editors.InvokeEditDataStoreAdapter(eventArgs);
            if (eventArgs.DialogResult.HasValue) return false;

            // Remembered so that a rename made in the form can be carried over to components that
            // are bound to the old name.
            var oldDataSourceName = dataSource.Name;

            var form = new Report.Dictionary.Design.StiDataStoreSourceEditForm(report.Dictionary, adapterService, dataSource);
            // With a designer the form is owned by it and stays above it; without one the form has
            // no owner.
            designer?.AddOwnedForm(form);

            if (form.ShowDialog() == DialogResult.OK)
            {
                // For example, renaming Orders to Orders2 rebinds every component implementing
                // IStiDataSource whose DataSourceName was Orders; components bound to other names
                // are left alone.
                if (dataSource.Name != oldDataSourceName)
                {
                    // Rename old dictionary reference
                    var components = report.GetComponents();
                    foreach (Report.Components.StiComponent comp in components)
                    {
                        if (comp is Report.Components.IStiDataSource)
                        {
                            var comp2 = (Report.Components.IStiDataSource)comp;
                            if (comp2.DataSourceName == oldDataSourceName)
                                comp2.DataSourceName = dataSource.Name;
                        }
                    }
                }

                // The dictionary is reconnected after the edit, and only then is the tree rebuilt,
                // so the rebuilt tree reflects the edited source.
                report.Dictionary.Connect(false);
                if (designer != null)
                {
                    designer.GetDictionaryService().BuildDictionary();
                    // The edited source's node is selected and scrolled into view; if no node
                    // carries it, nothing is scrolled.
                    var selectedNode = designer.GetDictionaryService().DictionaryControl.SelectNodeByTag(dataSource);
                    selectedNode?.EnsureVisible();
                }

                // True means the form was accepted; false covers both the case taken over by the
                // event handler and a cancelled form.
                return true;
            }
            else if (invokedFromNewConnection)
            {
                // Only a new connection discards its source on cancel, so a cancelled creation
                // leaves no entry behind; editing an existing source keeps it.
                report.Dictionary.DataSources.Remove(dataSource);
            }

            return false;
        }

        /// <summary>
        /// Creates a new datasource connection without a designer (the reports browser keeps the connection it
        /// gets in a file of its own); the connection forms edit it in the dictionary of a report of its own.
        /// </summary>
        public static StiCreateNewConnectionResult CreateNewConnection()
        {
            // A fresh report is passed with no designer, so any sources the forms add go into a
            // dictionary the caller never sees, and only the returned result carries the
            // connection out.
            return CreateNewConnection(null, new StiReport());
        }

        /// <summary>
        /// Creates a new datasource connection.
        /// </summary>
        public static StiCreateNewConnectionResult CreateNewConnection(StiDesignerControl designer, StiReport report)
        {
            // These are filled only when the selection dialog closes with OK. The branches below
            // test createDatabase first, then adapterService, then selectedDatabase, so the
            // earliest one that is set decides the path. A cancelled dialog leaves all of them
            // empty, and the method returns null.
            PriviVel selectedDatabase = null;
            PriviVel createDatabase = null;
            StiDataAdapterService adapterService = null;
            var skipSchemaWizard = false;

            using (var form = new Dictionary.PriviVelSelectForm(report))
            {
                // The owner is the designer, else the first open application form, else nothing,
                // so the dialog stays in front of the window that opened it.
                if (designer != null)
                    designer.AddOwnedForm(form);

                else if (Application.OpenForms.Count > 0)
                {
                    var mainForm = Application.OpenForms[0];
                    mainForm.AddOwnedForm(form);
                }

                if (form.ShowDialog() == DialogResult.OK)
                {
                    selectedDatabase = form.SelectedDatabase;
                    createDatabase = form.CreatedDatabase;
                    adapterService = form.AdapterService;
                    skipSchemaWizard = form.SkipSchemaWizard;
                }
            }

            // Created-database path: a connector check is made first, then the data selection form
            // opens; this path returns null even on success because its data goes straight into
            // the dictionary.
            if (createDatabase != null)
            {
                // Skip Schema Wizard - Direct Edit
                if (createDatabase is StiSqlDatabase sqlDb && skipSchemaWizard)
                {
                    // The SQL source editor opens directly with invokedFromNewConnection set to
                    // true, so a cancelled editor removes the created source, as in the async
                    // variant.
                    InvokeDataStoreSourceEdit(designer, report, sqlDb, true);
                    return null;
                }

                if (createDatabase is StiSqlDatabase sqlDatabase)
                {
                    // A connector built from the connection string reports whether its provider is
                    // available. When it is not, the user is offered a package download, but only
                    // if the related family connectors exist, an account is current, and at least
                    // one family connector lists NuGet packages.
                    var sqlConnector = sqlDatabase.CreateSqlConnector(sqlDatabase.ConnectionString);
                    var familyConnectors = sqlConnector.GetFamilyConnectors();
                    if (!sqlConnector.IsAvailable && familyConnectors != null && Base.Server.StiAccountSettings.CurrentAccount != null)
                    {
                        var isAvailable = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                        if (isAvailable)
                        {
                            var nugetForm = Base.Server.StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(sqlConnector);
                            if (designer != null)
                                nugetForm.ShowDialog(designer.Handle);
                            else
                                nugetForm.ShowDialog();

                            // After a download the connector's settings are reset and a connector
                            // is built again from the same connection string; if nothing was
                            // downloaded, the flow simply continues.
                            if (nugetForm.IsDownloaded)
                            {
                                sqlConnector.ResetSettings();
                                sqlDatabase.CreateSqlConnector(sqlDatabase.ConnectionString);
                            }
                        }
                    }
                }
                else if (createDatabase is StiNoSqlDatabase noSqlDatabase)
                {
                    // Same availability and download check as the SQL branch, using the NoSQL
                    // connector of the created database.
                    var noSqlConnector = noSqlDatabase.CreateNoSqlConnector(noSqlDatabase.ConnectionString);
                    var familyConnectors = noSqlConnector.GetFamilyConnectors();
                    if (!noSqlConnector.IsAvailable && familyConnectors != null && Base.Server.StiAccountSettings.CurrentAccount != null)
                    {
                        var isAvailable = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                        if (isAvailable)
                        {
                            var nugetIForm = Base.Server.StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(noSqlConnector);
                            if (designer != null)
                                nugetIForm.ShowDialog(designer.Handle);
                            else
                                nugetIForm.ShowDialog();
                            if (nugetIForm.IsDownloaded)
                            {
                                noSqlConnector.ResetSettings();
                                noSqlDatabase.CreateNoSqlConnector(noSqlDatabase.ConnectionString);
                            }
                        }
                    }
                }

                // The user picks tables or other objects for the created database here; on OK the
                // designer's dictionary tree is rebuilt, and without a designer nothing more
                // happens.
                var selectDataSourceForm = new Report.Dictionary.Design.StiSelectDataForm(report, createDatabase);
                designer?.AddOwnedForm(selectDataSourceForm);

                if (selectDataSourceForm.ShowDialog() == DialogResult.OK)
                    designer?.GetDictionaryService()?.BuildDictionary();
            }
            else
            {
                // Adapter path: the adapter creates a data source in the report dictionary and
                // runs its own New editor; when New returns false, the source is removed again so
                // a cancelled editor leaves no entry.
                if (report != null && adapterService != null)
                {
                    var newDict = report.Dictionary;
                    var newDataSource = adapterService.Create(newDict);

                    if (!adapterService.New(newDict, newDataSource))
                    {
                        newDict.DataSources.Remove(newDataSource);
                    }
                    else
                    {
                        if (designer != null && newDataSource != null)
                        {
                            var dictSrv = designer.GetDictionaryService();
                            // The source is connected before the rebuild. Unless a node tagged
                            // with a PriviVel is already selected, the DataSources root is
                            // selected; then the selected node is expanded and the new source's
                            // node is selected inside it.
                            Report.Dictionary.StiDataLeader.Connect(newDataSource, false);
                            dictSrv.BuildDictionary();
                            if (dictSrv.DictionaryControl.tvData.SelectedNode == null ||
                                !(dictSrv.DictionaryControl.tvData.SelectedNode.Tag is Report.Dictionary.PriviVel))
                                dictSrv.DictionaryControl.SelectNodeByTag("DataSources");
                            dictSrv.DictionaryControl.ExpandTreeNode(dictSrv.DictionaryControl.tvData.SelectedNode);
                            dictSrv.DictionaryControl.SelectNodeByTag(newDataSource);
                        }
                    }
                }
                else if (selectedDatabase != null)
                {
                    // The selected database serves as a template and is cloned, so the object in
                    // the selection list stays unchanged; the clone gets a name built from its
                    // service name for this report, used as both Name and Alias, or the bare
                    // service name when there is no report.
                    var newDatabase = (Report.Dictionary.PriviVel)selectedDatabase.Clone();

                    // Create a valid database name to avoid the error in geting database instance for connection.
                    var name = report != null ? StiNameCreation.CreateConnectionName(report, newDatabase.ServiceName) : newDatabase.ServiceName;
                    newDatabase.Name = name;
                    newDatabase.Alias = name;

                    // The clone's own connection editor opens against the report dictionary; only
                    // OK produces a result, which also carries the skip-schema choice for the
                    // caller.
                    var result = newDatabase.Edit(report?.Dictionary, true);

                    if (result == DialogResult.OK)
                    {
                        return new StiCreateNewConnectionResult { Database = newDatabase, SkipSchemaWizard = skipSchemaWizard };
                    }
                }
            }

            // Reached after any cancel and after the created-database and adapter paths, which
            // report success through the dictionary and the designer tree instead.
            return null;
        }

        /// <summary>
        /// Creates a new datasource connection.
        /// </summary>
        public async static System.Threading.Tasks.Task<StiCreateNewConnectionResult> CreateNewConnectionAsync(StiDesignerControl designer, StiReport report)
        {
            // The selection step matches the synchronous method; the differences appear further
            // down.
            PriviVel selectedDatabase = null;
            PriviVel createDatabase = null;
            StiDataAdapterService adapterService = null;
            var skipSchemaWizard = false;

            using (var form = new Dictionary.PriviVelSelectForm(report))
            {
                if (designer != null)
                    designer.AddOwnedForm(form);

                else if (Application.OpenForms.Count > 0)
                    Application.OpenForms[0].AddOwnedForm(form);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    selectedDatabase = form.SelectedDatabase;
                    createDatabase = form.CreatedDatabase;
                    adapterService = form.AdapterService;
                    skipSchemaWizard = form.SkipSchemaWizard;
                }
            }

            if (createDatabase != null)
            {
                if (createDatabase is StiSqlDatabase sqlDb && skipSchemaWizard)
                {
                    // The created source is removed if the editor is cancelled, and the method
                    // returns null on both outcomes.
                    InvokeDataStoreSourceEdit(designer, report, sqlDb, true);
                    return null;
                }

                if (createDatabase is StiSqlDatabase sqlDatabase)
                {
                    var sqlConnector = sqlDatabase.CreateSqlConnector(sqlDatabase.ConnectionString);
                    var familyConnectors = sqlConnector.GetFamilyConnectors();
                    if (!sqlConnector.IsAvailable && familyConnectors != null && Base.Server.StiAccountSettings.CurrentAccount != null)
                    {
                        var isAvailable = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                        if (isAvailable)
                        {
                            var nugetForm = Base.Server.StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(sqlConnector);
                            if (designer != null)
                                nugetForm.ShowDialog(designer.Handle);
                            else
                                nugetForm.ShowDialog();
                            
                            if (nugetForm.IsDownloaded)
                            {
                                sqlConnector.ResetSettings();
                                sqlDatabase.CreateSqlConnector(sqlDatabase.ConnectionString);
                            }
                        }
                    }
                }
                else if (createDatabase is StiNoSqlDatabase noSqlDatabase)
                {
                    var noSqlConnector = noSqlDatabase.CreateNoSqlConnector(noSqlDatabase.ConnectionString);
                    var familyConnectors = noSqlConnector.GetFamilyConnectors();
                    if (!noSqlConnector.IsAvailable && familyConnectors != null && Base.Server.StiAccountSettings.CurrentAccount != null)
                    {
                        var isAvailable = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                        if (isAvailable)
                        {
                            var nugetForm = Base.Server.StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(noSqlConnector);
                            if (designer != null)
                                nugetForm.ShowDialog(designer.Handle);
                            else
                                nugetForm.ShowDialog();

                            if (nugetForm.IsDownloaded)
                            {
                                noSqlConnector.ResetSettings();
                                noSqlDatabase.CreateNoSqlConnector(noSqlDatabase.ConnectionString);
                            }
                        }
                    }
                }

                var selectDataSourceForm = new Report.Dictionary.Design.StiSelectDataForm(report, createDatabase);
                designer?.AddOwnedForm(selectDataSourceForm);

                // Unlike the synchronous path, the rebuild here needs both OK and a designer, and
                // the first chosen object is then focused in the dictionary panel.
                if (selectDataSourceForm.ShowDialog() == DialogResult.OK && designer != null)
                {
                    designer.GetDictionaryService().BuildDictionary();

                    var dictionaryService = Design.Panels.StiDictionaryPanelService.GetService(designer);
                    if (dictionaryService != null)
                    {
                        var info = selectDataSourceForm.InformationSelected;
                        // The first table wins, then the first view, then the first stored
                        // procedure; for example, with no tables and views Orders and Sales, the
                        // name is Orders. A null or blank name selects nothing.
                        var dataName = info.Tables?.FirstOrDefault()?.TableName ?? info.Views?.FirstOrDefault()?.TableName ?? info.StoredProcedures?.FirstOrDefault()?.TableName;
                        if (!string.IsNullOrWhiteSpace(dataName))
                        {
                            // The source is looked up in the dictionary by that table name, and
                            // its node is selected in the panel's tree.
                            var dt = report.Dictionary.DataSources[dataName];
                            dictionaryService.DictionaryControl.SelectNodeByTag(dt);
                        }
                    }
                }
            }
            else
            {
                if (report != null && adapterService != null)
                {
                    var newDict = report.Dictionary;
                    var newDataSource = adapterService.Create(newDict);

                    //create temporary datatable for giving DbUserSource 
                    if (newDataSource is Report.Dictionary.StiDbUserSource dbUserSource)
                    {
                        // The header names match the three string columns added next, and each
                        // ",," row holds three empty cells, so the text stored in DataEncrypted
                        // describes a table of three blank rows with those columns.
                        var temp = new System.Text.StringBuilder();
                        temp.AppendLine("Column1,Column2,Column3");
                        temp.AppendLine(",,");
                        temp.AppendLine(",,");
                        temp.AppendLine(",,");
                        newDataSource.Columns.Add(new Report.Dictionary.StiDataColumn("Column1", typeof(string)));
                        newDataSource.Columns.Add(new Report.Dictionary.StiDataColumn("Column2", typeof(string)));
                        newDataSource.Columns.Add(new Report.Dictionary.StiDataColumn("Column3", typeof(string)));
                        dbUserSource.DataEncrypted = temp.ToString();
                    }

                    // From here on the adapter path matches the synchronous method: a false New
                    // removes the source, and success connects it and selects it in the tree.
                    if (!adapterService.New(newDict, newDataSource))
                    {
                        newDict.DataSources.Remove(newDataSource);
                    }
                    else
                    {
                        if (designer != null && newDataSource != null)
                        {
                            var dictSrv = designer.GetDictionaryService();
                            Report.Dictionary.StiDataLeader.Connect(newDataSource, false);
                            dictSrv.BuildDictionary();
                            if (dictSrv.DictionaryControl.tvData.SelectedNode == null ||
                                !(dictSrv.DictionaryControl.tvData.SelectedNode.Tag is Report.Dictionary.PriviVel))
                                dictSrv.DictionaryControl.SelectNodeByTag("DataSources");
                            dictSrv.DictionaryControl.ExpandTreeNode(dictSrv.DictionaryControl.tvData.SelectedNode);
                            dictSrv.DictionaryControl.SelectNodeByTag(newDataSource);
                        }
                    }
                }
                else if (selectedDatabase != null)
                {
                    // A clone whose exact type is StiAppsDbDatabase keeps the name it was cloned
                    // with; any other type, including subclasses of it, is renamed as in the
                    // synchronous method.
                    var newDatabase = (Report.Dictionary.PriviVel)selectedDatabase.Clone();

                    // Create a valid database name to avoid the error in geting database instance for connection.
                    if (newDatabase.GetType() != typeof(Report.Dictionary.StiAppsDbDatabase))
                    {
                        var name = report != null ? StiNameCreation.CreateConnectionName(report, newDatabase.ServiceName) : newDatabase.ServiceName;
                        newDatabase.Name = name;
                        newDatabase.Alias = name;
                    }

                    // The connection string is copied from the selected database onto the clone
                    // through their StiNoSqlDatabase views, so the editor starts with the same
                    // connection string.
                    if (selectedDatabase is Report.Dictionary.StiAppsDbDatabase appsDb)
                    {
                        ((Report.Dictionary.StiNoSqlDatabase)((Report.Dictionary.StiAppsDbDatabase)newDatabase)).ConnectionString = ((Report.Dictionary.StiNoSqlDatabase)appsDb).ConnectionString;
                    }

                    // The editor is awaited with the report dictionary; only OK leads to a result.
                    var result = await newDatabase.EditAsync(report?.Dictionary, true);

                    if (result == DialogResult.OK)
                    {
                        // After OK, an Excel connection whose path is a .csv file is swapped for a
                        // CSV connection before it is returned.
                        newDatabase = PrepareExcelDatabase(newDatabase);
                        return new StiCreateNewConnectionResult { Database = newDatabase, SkipSchemaWizard = skipSchemaWizard };
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a new StiCsvDatabase built from the database's Name and PathData when an Excel
        /// database's path has the extension ".csv". The comparison is case-sensitive, so data.csv
        /// converts but data.CSV stays Excel. Any other database, or an empty path, is returned
        /// unchanged.
        /// </summary>
        private static PriviVel PrepareExcelDatabase(PriviVel database)
        {
            if (database is StiExcelDatabase excelDb)
            {
                var pathData = excelDb.PathData;
                if (!string.IsNullOrEmpty(pathData) && System.IO.Path.GetExtension(pathData) == ".csv")
                {
                    return new StiCsvDatabase(database.Name, pathData);
                }
            }
            return database;
        }
    }
}
