/*
 * Opens the WPF edit windows for report dictionary connections and data sources, and writes
 * accepted values back to the objects passed in. EditConnectionAsync picks an editor by the
 * database's runtime type. Most connection editors resolve an owner window, fill the window from
 * the database, show it modally and, on acceptance, copy the fields back, rename through the
 * dictionary and add the connection to the recent list. Several first clear the dictionary cache
 * when a connection-relevant value changed. Connector-based editors first offer a package download
 * when their connector is unavailable, and use the connector's name in the window title.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Dashboard;
using StiColor = Stimulsoft.Base.Drawing.StiColor;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Server;
using Stimulsoft.Data.Engine;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Design;
using System.Data.Common;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using KeyEventHandler = System.Windows.Input.KeyEventHandler;
using Point = System.Windows.Point;
using Stimulsoft.Controls.Wpf;
using Color = System.Windows.Media.Color;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;
using System.Threading.Tasks;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Static and without fields. The one piece of shared state touched here is the static
    /// StiRecentConnections.RecentConnections property: each accepting editor that records recent
    /// connections saves through it and then sets it to null.
    /// </summary>
    public static class StiWpfDataEditors
    {
        /// <summary>
        /// The type tests run from top to bottom and the first match wins, so a database that
        /// passes several tests goes to the earliest one. DuckDB and OData databases have no branch
        /// of their own; when they arrive as StiSqlDatabase they go to SqlDatabaseEditAsync, which
        /// handles both. Only that branch is awaited. Every other editor runs synchronously, and
        /// its DialogResult becomes the result of the already completed task.
        /// </summary>
        public static async Task<DialogResult> EditConnectionAsync(StiDesignerControl designer, StiReport report, PriviVel database, bool newConnection, Window ownerWindow)
        {
            if (database is StiGraphQLDatabase)
            {
                return GraphQLEdit(designer, report, database as StiGraphQLDatabase, newConnection, ownerWindow);
            }

            else if (database is Stimulsoft.Report.Dictionary.StiBigQueryDatabase)
            {
                return BigQueryEdit(designer, report, database as Stimulsoft.Report.Dictionary.StiBigQueryDatabase, newConnection, ownerWindow);
            }

            else if (database is Stimulsoft.Report.Dictionary.StiFirebaseDatabase)
            {
                return FirebaseEdit(designer, report, database as Stimulsoft.Report.Dictionary.StiFirebaseDatabase, newConnection, ownerWindow);
            }

            else if (database is Stimulsoft.Report.Dictionary.StiGoogleAnalyticsDatabase)
            {
                return GoogleAnalyticsEdit(designer, report, database as Stimulsoft.Report.Dictionary.StiGoogleAnalyticsDatabase, newConnection, ownerWindow);
            }

            else if (database is StiCsvDatabase)
            {
                return CsvDatabaseEdit(designer, report, database as StiCsvDatabase, newConnection, ownerWindow);
            }

            else if (database is StiQuickBooksDatabase)
            {
                // The QuickBooks, Azure Blob Storage and data.world editors take report.Dictionary
                // as an argument, so report must be non-null on these three paths.
                return QuickBooksDatabaseEdit(designer, report, database as StiQuickBooksDatabase, report.Dictionary, newConnection, ownerWindow);
            }

            else if (database is StiAzureBlobStorageDatabase)
            {
                return AzureBlobStorageDatabaseEdit(designer, report, database as StiAzureBlobStorageDatabase, report.Dictionary, newConnection, ownerWindow);
            }

            else if (database is StiDataWorldDatabase)
            {
                return DataWorldDatabaseEdit(designer, report, database as StiDataWorldDatabase, report.Dictionary, newConnection, ownerWindow);
            }

            else if (database is Stimulsoft.Report.Dictionary.StiGoogleSheetsDatabase)
            {
                return ShowGoogleSheetsDatabseEditForm(designer, report, database as Stimulsoft.Report.Dictionary.StiGoogleSheetsDatabase, newConnection, ownerWindow);
            }

            else if (database is StiExcelDatabase)
            {
                return ExcelDatabaseEdit(designer, report, database as StiExcelDatabase, newConnection, ownerWindow);

            }

            else if (database is StiJsonDatabase)
            {
                return JsonDatabaseEdit(designer, report, database as StiJsonDatabase, newConnection, ownerWindow);
            }

            else if (database is StiGisDatabase)
            {
                return GisDatabaseEdit(designer, report, database as StiGisDatabase, newConnection, ownerWindow);
            }

            else if (database is StiNoSqlDatabase)
            {
                return NoSqlDatabaseEdit(designer, report, database as StiNoSqlDatabase, newConnection, ownerWindow);
            }

            else if (database is StiSqlDatabase)
            {
                // This is the only branch that can suspend, because the SQL editor may await a
                // package download before it opens its window.
                return await SqlDatabaseEditAsync(designer, report, database as StiSqlDatabase, newConnection, ownerWindow);
            }

            else if (database is StiXmlDatabase)
            {
                return XmlDatabaseEdit(designer, report, database as StiXmlDatabase, newConnection, ownerWindow);
            }

            else if (database is StiDBaseDatabase)
            {
                return DBaseDatabaseEdit(designer, report, database as StiDBaseDatabase, newConnection, ownerWindow);
            }

            else
            {
                // Every StiSqlDatabase has already matched the branch above. Here the cast
                // therefore yields null, also for a null database, and UniversalDatabaseEdit
                // returns Cancel without showing a window.
                return UniversalDatabaseEdit(designer, report, database as StiSqlDatabase, newConnection, ownerWindow);
            }
        }

        /// <summary>
        /// Creates a connector only to read its name for the window title, then runs the shared
        /// dialog logic at once.
        /// </summary>
        public static DialogResult DataWorldDatabaseEdit(StiDesignerControl designer, StiReport report, StiDataWorldDatabase database, StiDictionary dictionary, bool newDatabase, Window ownerWindow)
        {
            var connector = database.CreateConnector();
            return ShowDataWorldDatabaseEdit(designer, report, database, dictionary, newDatabase, connector.Name, ownerWindow);
        }

        /// <summary>
        /// Creates the connector first, then awaits a 100 ms delay. The await hands control back to
        /// the caller before the modal window opens. After the delay it runs the same dialog logic
        /// as the synchronous variant.
        /// </summary>
        public static async Task<DialogResult> DataWorldDatabaseEditAsync(StiDesignerControl designer, StiReport report, StiDataWorldDatabase database, StiDictionary dictionary, bool newDatabase, Window ownerWindow)
        {
            var connector = database.CreateConnector();
            await Task.Delay(100);
            return ShowDataWorldDatabaseEdit(designer, report, database, dictionary, newDatabase, connector.Name, ownerWindow);
        }

        /// <summary>
        /// Shows the data.world window and, on acceptance, can fetch a token through an OAuth
        /// window. It then clears the cache if the owner, database or token changed, rebuilds the
        /// connection string, sets the alias, renames through the dictionary and records the
        /// connection in the recent list.
        /// </summary>
        private static DialogResult ShowDataWorldDatabaseEdit(StiDesignerControl designer, StiReport report, StiDataWorldDatabase database, StiDictionary dictionary, bool newDatabase, string connectorName, Window ownerWindow)
        {
            // The caller's window is preferred; when it is null, the designer's root window is
            // used. If both are null, the window opens without an owner.
            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            // A new database passes null as the name, so the window gets no existing name for it;
            // an edited database passes its current name.
            var form = new StiDataWorldDatabaseEditWindow(designer, report, newDatabase ? null : database.Name);

            if (ownerWpfWindow != null)
            {
                form.Owner = ownerWpfWindow;
            }

            // The localized pattern receives the connector name through string.Format. The same
            // key pair, NewConnection and EditConnection, is used by every connector-based editor
            // in this class.
            form.Title = newDatabase
                ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);
            form.textBoxName.Text = database.Name;
            form.textBoxAlias.Text = database.Alias;
            form.textBoxOwner.Text = database.Owner;
            form.textBoxDatabase.Text = database.Database;
            form.textBoxToken.Text = database.Token;

            // ShowDialog returns a nullable bool. Only true counts as acceptance, so false and
            // null both leave the database unchanged.
            if (form.ShowDialog() == true)
            {
                // OAuth runs only after the main window was accepted. On success the token it
                // returns replaces the typed token before the comparison and the connection string
                // below read it.
                if (form.checkBoxOAuthv2.IsChecked == true)
                {
                    var oauthForm = new StiDataWorldOAuthForm();
                    if (oauthForm.ShowDialog() == DialogResult.OK)
                    {
                        form.textBoxToken.Text = oauthForm.Token;
                    }
                    else if (!string.IsNullOrEmpty(oauthForm.Error) && !string.IsNullOrEmpty(oauthForm.Message))
                    {
                        StiMessageBox.Show(ownerWindow, oauthForm.Message, oauthForm.Error, MessageBoxButton.OK, MessageBoxImage.Warning, null);
                    }
                }

                // The stored values are compared before they are overwritten, so the test sees old
                // against new. If only the name or alias changed, no field differs and the cache
                // is kept.
                if (database.Owner != form.textBoxOwner.Text || database.Database != form.textBoxDatabase.Text || database.Token != form.textBoxToken.Text)
                {
                    StiCacheCleaner.Clean(dictionary);
                }

                // Built from the three text fields in a fixed order. For example, owner o1,
                // database d1 and token t1 give "Owner=o1;Database=d1;Token=t1".
                string connectionString = $"Owner={form.textBoxOwner.Text};Database={form.textBoxDatabase.Text};Token={form.textBoxToken.Text}";

                database.ConnectionString = connectionString;
                database.Alias = form.textBoxAlias.Text;

                // The new name is passed to the dictionary's RenameDatabase rather than assigned
                // to the database directly.
                dictionary.RenameDatabase(database, form.textBoxName.Text);

                // The null-conditional skips saving when no recent-connections list is loaded. The
                // property is then set to null either way.
                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;
            }

            // Reads the window's own DialogResult, so the result matches the acceptance test
            // above: anything other than true gives Cancel.
            return form.DialogResult != true ? DialogResult.Cancel : DialogResult.OK;
        }

        /// <summary>
        /// The connector is cast with "as" and handed to the window as well as used for the title.
        /// A connector of another type would become null here, and reading its name for the title
        /// would then fail.
        /// </summary>
        public static DialogResult QuickBooksDatabaseEdit(StiDesignerControl designer, StiReport report, StiQuickBooksDatabase database, StiDictionary dictionary, bool newConnection, Window ownerWindow)
        {
            var connector = database.CreateConnector() as StiQuickBooksConnector;
            return ShowQuickBooksDatabaseEdit(designer, report, database, dictionary, newConnection, connector, ownerWindow);
        }

        /// <summary>
        /// Same as the synchronous variant, except for a 100 ms awaited delay after the connector
        /// is created, which returns control to the caller before the window opens.
        /// </summary>
        public static async Task<DialogResult> QuickBooksDatabaseEditAsync(StiDesignerControl designer, StiReport report, StiQuickBooksDatabase database, StiDictionary dictionary, bool newConnection, Window ownerWindow)
        {
            var connector = database.CreateConnector() as StiQuickBooksConnector;
            await Task.Delay(100);
            return ShowQuickBooksDatabaseEdit(designer, report, database, dictionary, newConnection, connector, ownerWindow);
        }

        /// <summary>
        /// Unlike the other editors, this one does not read the connection string from a window
        /// field: after acceptance it reads it from the connector object that was passed into the
        /// window. No cache clearing happens on this path.
        /// </summary>
        private static DialogResult ShowQuickBooksDatabaseEdit(StiDesignerControl designer, StiReport report, StiQuickBooksDatabase database, StiDictionary dictionary, bool newDatabase, StiQuickBooksConnector connector, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            var wpfForm = new StiQuickBooksDatabaseEditWindow(designer, report, newDatabase ? null : database.Name, connector);
            if (ownerWpfWindow != null)
                wpfForm.Owner = ownerWpfWindow;

            wpfForm.Title = newDatabase
                ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connector.Name)
                : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connector.Name);

            wpfForm.tbName.Text = database.Name;
            wpfForm.tbAlias.Text = database.Alias;

            if (wpfForm.ShowDialog() == true)
            {
                // Whatever connection string the connector holds once the window has closed
                // becomes the database's connection string.
                database.ConnectionString = connector.ConnectionString;
                database.Alias = wpfForm.tbAlias.Text;

                dictionary.RenameDatabase(database, wpfForm.tbName.Text);

                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Creates a connector only to read its name, then calls the private overload that takes
        /// that name.
        /// </summary>
        public static DialogResult AzureBlobStorageDatabaseEdit(StiDesignerControl designer, StiReport report, StiAzureBlobStorageDatabase database, StiDictionary dictionary, bool newConnection, Window ownerWindow)
        {
            var connector = database.CreateConnector();
            return AzureBlobStorageDatabaseEdit(designer, report, database, dictionary, newConnection, connector.Name, ownerWindow);
        }

        /// <summary>
        /// Async variant: it creates the connector, awaits 100 ms so the caller regains control,
        /// then calls the same private overload.
        /// </summary>
        public static async Task<DialogResult> AzureBlobStorageDatabaseEditAsync(StiDesignerControl designer, StiReport report, StiAzureBlobStorageDatabase database, StiDictionary dictionary, bool newConnection, Window ownerWindow)
        {
            var connector = database.CreateConnector();
            await Task.Delay(100);
            return AzureBlobStorageDatabaseEdit(designer, report, database, dictionary, newConnection, connector.Name, ownerWindow);
        }

        /// <summary>
        /// Azure Blob Storage settings are handed to the window as typed properties, not text
        /// boxes. The window assembles the connection string itself, and this method reads it back
        /// after acceptance.
        /// </summary>
        private static DialogResult AzureBlobStorageDatabaseEdit(StiDesignerControl designer, StiReport report, StiAzureBlobStorageDatabase database, StiDictionary dictionary, bool newDatabase, string connectorName, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            var form = new StiAzureBlobStorageDatabaseEditWindow(designer, report, newDatabase ? null : database.Name);

            if (ownerWpfWindow != null)
                form.Owner = ownerWpfWindow;

            form.Title = newDatabase
                ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);
            form.textBoxName.Text = database.Name;
            form.textBoxAlias.Text = database.Alias;

            // Each of these eight settings is copied back out and compared after the dialog
            // closes. Together they decide whether the dictionary cache is cleared.
            form.AccountKey = database.AccountKey;
            form.AccountName = database.AccountName;
            form.ContainerName = database.ContainerName;
            form.BlobName = database.BlobName;
            form.BlobContentType = database.BlobContentType;
            form.CodePage = database.CodePage;
            form.Delimiter = database.Delimiter;
            form.FirstRowIsHeader = database.FirstRowIsHeader;

            if (form.ShowDialog() == true)
            {
                // Any difference among the eight settings, including the code page, delimiter or
                // header flag, clears the dictionary cache. A change to the name or alias alone
                // does not.
                if (database.AccountKey != form.AccountKey || database.AccountName != form.AccountName || database.ContainerName != form.ContainerName ||
                    database.BlobName != form.BlobName || database.BlobContentType != form.BlobContentType || form.CodePage != database.CodePage || 
                    form.Delimiter != database.Delimiter || form.FirstRowIsHeader != database.FirstRowIsHeader)
                {
                    StiCacheCleaner.Clean(dictionary);
                }

                // The connection string comes from the window's ConnectionString property, not
                // from the individual settings read above.
                database.ConnectionString = form.ConnectionString;
                database.Alias = form.textBoxAlias.Text;

                dictionary.RenameDatabase(database, form.textBoxName.Text);

                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Edits a SQL database through the generic SQL window. It uses a title chosen by the
        /// runtime type name and assigns the name directly instead of going through the dictionary.
        /// </summary>
        public static DialogResult UniversalDatabaseEdit(StiDesignerControl designer, StiReport report, StiSqlDatabase database, bool newDatabase, Window ownerWindow)
        {
            // A database that is no SQL one (e.g. an undefined database) has nothing this window
            // edits, so nothing opens and the edit is cancelled.
            if (database == null) return DialogResult.Cancel;

            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();
            // The initializer sets the root window as owner. The check below replaces it with the
            // resolved window, which is the same root window when ownerWindow is null.
            var wpfForm = new StiSqlDatabaseEditWindow(designer, database, newDatabase ? null : database.Name) { Owner = designer.Parameters.GetRootWindow() };
            if (ownerWpfWindow != null)
            {
                wpfForm.Owner = ownerWpfWindow;
            }

            string newFormTitle = null;
            string editFormTitle = null;
            // Matches the exact full type name as a string, so a subclass or any name not listed
            // leaves both titles null.
            switch (database.GetType().ToString())
            {
                case "Stimulsoft.Report.DB2Database":
                    newFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "DB2Edit");
                    editFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "DB2New");
                    break;

                case "Stimulsoft.Report.FirebirdDatabase":
                    newFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "FirebirdEdit");
                    editFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "FirebirdNew");
                    break;

                case "Stimulsoft.Report.InformixDatabase":
                    newFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "InformixEdit");
                    editFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "InformixNew");
                    break;

                case "Stimulsoft.Report.MySqlDatabase":
                    newFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "MySQLEdit");
                    editFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "MySQLNew");
                    break;

                case "Stimulsoft.Report.OracleClient":
                    newFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "OracleEdit");
                    editFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "OracleNew");
                    break;

                case "Stimulsoft.Report.OracleODP":
                    newFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "OracleODPEdit");
                    editFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "OracleODPNew");
                    break;

                case "Stimulsoft.Report.PostgreSQL":
                    newFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "PostgreSQLEdit");
                    editFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "PostgreSQLNew");
                    break;

                case "Stimulsoft.Report.SqlCeDatabase":
                    newFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "SqlCeEdit");
                    editFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "SqlCeNew");
                    break;

                case "Stimulsoft.Report.SQLiteDatabase":
                    newFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "SQLiteEdit");
                    editFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "SQLiteNew");
                    break;

                case "Stimulsoft.Report.UniDirectDatabase":
                    newFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "UniDirectEdit");
                    editFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "UniDirectNew");
                    break;

                case "Stimulsoft.Report.VistaDBDatabase":
                    newFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "VistaDBEdit");
                    editFormTitle = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "VistaDBNew");
                    break;
            }

            // For an unmatched type name, such as an OData database, the titles fall back to the
            // literal English texts "New Database" and "Edit Database".
            if (newFormTitle == null)
                newFormTitle = "New Database";
            if (editFormTitle == null)
                editFormTitle = "Edit Database";

            wpfForm.Title = newDatabase ? newFormTitle : editFormTitle;
            wpfForm.textBoxAlias.Text = database.Alias;
            wpfForm.textBoxConnectionString.Text = database.ConnectionString;
            wpfForm.checkBoxPromptUserNameAndPassword.IsChecked = database.PromptUserNameAndPassword;
            // The OData version is shown through the V3 check box only; any version other than V3
            // leaves it unchecked.
            if (database is StiODataDatabase)
            {
                wpfForm.checkBoxODataV3.IsChecked = ((StiODataDatabase)database).Version == StiODataVersion.V3;
            }
            // The explicit report wins, and the designer's report is used only when none was
            // passed.
            StiReport checkReport = report ?? designer.Report;
            checkReport.Dictionary.RenameDatabase(database, wpfForm.textBoxName.Text);

            if (wpfForm.ShowDialog() == true)
            {
                // Here the name is written straight into the database instead of through the
                // dictionary's RenameDatabase, unlike the other editors.
                database.Name = wpfForm.textBoxName.Text;
                database.Alias = wpfForm.textBoxAlias.Text;
                database.ConnectionString = wpfForm.textBoxConnectionString.Text;
                database.PromptUserNameAndPassword = wpfForm.checkBoxPromptUserNameAndPassword.IsChecked == true;
                // The check box decides the version: checked gives V3, and unchecked or
                // undetermined gives V4.
                if (database is StiODataDatabase)
                {
                    ((StiODataDatabase)database).Version = wpfForm.checkBoxODataV3.IsChecked == true ? StiODataVersion.V3 : StiODataVersion.V4;
                }

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Before the window opens, it checks whether the connector can be used and may offer a
        /// package download. The connector's name is then used for the title.
        /// </summary>
        public static DialogResult GoogleAnalyticsEdit(StiDesignerControl designer, StiReport report, StiGoogleAnalyticsDatabase database, bool newDatabase, Window ownerWindow)
        {
            var connector = database.CreateConnector();
            var family = connector.GetFamilyConnectors();

            // The download offer needs three things: the connector is not available, it reports a
            // family of connectors, and an account is signed in. If any is missing, the window
            // opens directly with the current connector's name.
            if (!connector.IsAvailable && family != null && StiAccountSettings.CurrentAccount != null)
            {
                // The offer is made when at least one connector in the family lists NuGet
                // packages.
                var isNuGet = family.FirstOrDefault(x => x.NuGetPackages != null) != null;
                if (isNuGet)
                {
                    // The download window is shown modally against the designer's native root
                    // window handle, not a WPF owner.
                    var d = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);
                    d.ShowDialog(designer.Parameters.GetRootWindowHandle());
                    // After a completed download, the old connector's settings are reset and a
                    // fresh connector is built from the current connection string. The title then
                    // shows the fresh connector's name.
                    if (d.IsDownloaded)
                    {
                        connector.ResetSettings();
                        connector = database.CreateNoSqlConnector(database.ConnectionString);
                    }
                }
            }

            return ShowGoogleAnalyticsDatabaseEdit(designer, report, database, newDatabase, ownerWindow, connector.Name);
        }

        private static DialogResult ShowGoogleAnalyticsDatabaseEdit(StiDesignerControl designer, StiReport report, StiGoogleAnalyticsDatabase database, bool newDatabase, Window ownerWindow, string connectorName)
        {
            // The owner is always the designer's root window here; the ownerWindow argument is not
            // used for this window.
            var wpfForm = new StiGoogleAnalyticsDatabaseEditWindow(designer, newDatabase ? null : database.Name) { Owner = designer.Parameters.GetRootWindow() };

            wpfForm.Title = newDatabase
                ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);
            wpfForm.textBoxName.Text = database.Name;
            wpfForm.textBoxAlias.Text = database.Alias;

            // The eight Google Analytics settings go to the window as properties. After acceptance
            // they are compared one by one against the database to decide whether to clear the
            // cache.
            wpfForm.Base64EncodedAuthSecret = database.Base64EncodedAuthSecret;
            wpfForm.AccountId = database.AccountId;
            wpfForm.PropertyId = database.PropertyId;
            wpfForm.ViewId = database.ViewId;
            wpfForm.Metrics = database.Metrics;
            wpfForm.Dimensions = database.Dimensions;
            wpfForm.StartDate = database.StartDate;
            wpfForm.EndDate = database.EndDate;

            if (wpfForm.ShowDialog() == true)
            {
                // The comparison runs before the connection string is replaced. The database
                // properties therefore still hold the old values, assuming they are read from the
                // current connection string.
                if (database.Base64EncodedAuthSecret != wpfForm.Base64EncodedAuthSecret || database.AccountId != wpfForm.AccountId ||
                    database.PropertyId != wpfForm.PropertyId || database.ViewId != wpfForm.ViewId || database.Metrics != wpfForm.Metrics || database.Dimensions != wpfForm.Dimensions ||
                    database.StartDate != wpfForm.StartDate || database.EndDate != wpfForm.EndDate)
                {                    
                    // Uses report.Dictionary directly, so this editor needs a non-null report;
                    // there is no fallback to the designer's report.
                    StiCacheCleaner.Clean(report.Dictionary);
                }

                // The connection string is taken whole from the window, which builds it from its
                // properties.
                database.ConnectionString = database.ConnectionString = wpfForm.ConnectionString;
                database.Alias = wpfForm.textBoxAlias.Text;
                report.Dictionary.RenameDatabase(database, wpfForm.textBoxName.Text);

                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Same availability and package-download steps as the other connector-based editors. The
        /// window title then uses the name of the connector that results.
        /// </summary>
        public static DialogResult FirebaseEdit(StiDesignerControl designer, StiReport report, StiFirebaseDatabase database, bool newDatabase, Window ownerWindow)
        {
            var connector = database.CreateConnector();
            var family = connector.GetFamilyConnectors();

            if (!connector.IsAvailable && family != null && StiAccountSettings.CurrentAccount != null)
            {
                var isNuGet = family.FirstOrDefault(x => x.NuGetPackages != null) != null;
                if (isNuGet)
                {
                    var d = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);
                    d.ShowDialog(designer.Parameters.GetRootWindowHandle());
                    if (d.IsDownloaded)
                    {
                        connector.ResetSettings();
                        connector = database.CreateNoSqlConnector(database.ConnectionString);
                    }
                }
            }

            return ShowFirebaseDatabaseEdit(designer, report, database, newDatabase, ownerWindow, connector.Name);
        }

        private static DialogResult ShowFirebaseDatabaseEdit(StiDesignerControl designer, StiReport report, StiFirebaseDatabase database, bool newDatabase, Window ownerWindow, string connectorName)
        {
            // The owner is fixed to the designer's root window, and the report goes into the
            // window's constructor.
            var form = new StiFirebaseDatabaseEditWindow(designer, report, newDatabase ? null : database.Name) { Owner = designer.Parameters.GetRootWindow() };

            form.Title = newDatabase
                ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);
            form.textBoxName.Text = database.Name;
            form.textBoxAlias.Text = database.Alias;
            form.textBoxAuthSecret.Text = database.AuthSecret;
            form.textBoxBasePath.Text = database.BasePath;

            if (form.ShowDialog() == true)
            {
                // Only the auth secret and base path affect cached data. If either differs from
                // the stored value, the dictionary cache is cleared before the database is
                // updated.
                if (database.AuthSecret != form.textBoxAuthSecret.Text || 
                    database.BasePath != form.textBoxBasePath.Text)
                {
                    StiCacheCleaner.Clean(report.Dictionary);
                }

                // Plain concatenation in a fixed order. For example, secret s1 and path p1 give
                // "AuthSecret=s1;BasePath=p1".
                var connectionString = "AuthSecret=" + form.textBoxAuthSecret.Text + ";BasePath=" + form.textBoxBasePath.Text;

                database.ConnectionString = connectionString;
                database.Alias = form.textBoxAlias.Text;
                report.Dictionary.RenameDatabase(database, form.textBoxName.Text);

                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Same availability and package-download steps as the other connector-based editors,
        /// followed by the GraphQL window.
        /// </summary>
        public static DialogResult GraphQLEdit(StiDesignerControl designer, StiReport report, StiGraphQLDatabase database, bool newDatabase, Window ownerWindow)
        {
            var connector = database.CreateConnector();
            var family = connector.GetFamilyConnectors();

            if (!connector.IsAvailable && family != null && StiAccountSettings.CurrentAccount != null)
            {
                var isNuGet = family.FirstOrDefault(x => x.NuGetPackages != null) != null;
                if (isNuGet)
                {
                    var d = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);
                    d.ShowDialog(designer.Parameters.GetRootWindowHandle());
                    if (d.IsDownloaded)
                    {
                        connector.ResetSettings();
                        connector = database.CreateNoSqlConnector(database.ConnectionString);
                    }
                }
            }

            return ShowGraphQLDatabaseEdit(designer, report, database, newDatabase, ownerWindow, connector.Name);
        }

        private static DialogResult ShowGraphQLDatabaseEdit(StiDesignerControl designer, StiReport report, StiGraphQLDatabase database, bool newDatabase, Window ownerWindow, string connectorName)
        {
            var form = new StiGraphQLDatabaseEditWindow(designer, report, newDatabase ? null : database.Name) { Owner = designer.Parameters.GetRootWindow() };

            form.Title = newDatabase
                ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);
            form.textBoxName.Text = database.Name;
            form.textBoxAlias.Text = database.Alias;
            form.textBoxQuery.Text = database.Query;
            form.textBoxUrl.Text = database.EndPoint;
            // The headers travel as one packed string from GetHeadersPacked. Both the window and
            // the comparison below work with that packed form.
            form.Headers = database.GetHeadersPacked();

            if (form.ShowDialog() == true)
            {
                // The edited headers are read once, so the comparison and the connection string
                // use the same value.
                var headers = form.Headers;

                // A change in the query, the endpoint or the packed headers clears the cache. The
                // packed strings are compared by value.
                if (database.Query != form.textBoxQuery.Text || database.EndPoint != form.textBoxUrl.Text || database.GetHeadersPacked() != headers)
                {
                    StiCacheCleaner.Clean(report.Dictionary);
                }

                // For example, endpoint u1, query q1 and headers h1 give
                // "EndPoint=u1;Query=q1;Headers=h1".
                string connectionString = $"EndPoint={form.textBoxUrl.Text};Query={form.textBoxQuery.Text};Headers={headers}";

                database.ConnectionString = connectionString;
                database.Alias = form.textBoxAlias.Text;
                report.Dictionary.RenameDatabase(database, form.textBoxName.Text);

                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Same availability and package-download steps as the other connector-based editors,
        /// followed by the BigQuery window.
        /// </summary>
        public static DialogResult BigQueryEdit(StiDesignerControl designer, StiReport report, StiBigQueryDatabase database, bool newDatabase, Window ownerWindow)
        {
            var connector = database.CreateConnector();
            var family = connector.GetFamilyConnectors();

            if (!connector.IsAvailable && family != null && StiAccountSettings.CurrentAccount != null)
            {
                var isNuGet = family.FirstOrDefault(x => x.NuGetPackages != null) != null;
                if (isNuGet)
                {
                    var d = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);
                    d.ShowDialog(designer.Parameters.GetRootWindowHandle());
                    if (d.IsDownloaded)
                    {
                        connector.ResetSettings();
                        connector = database.CreateNoSqlConnector(database.ConnectionString);
                    }
                }
            }

            return ShowBigQueryDatabaseEdit(designer, report, database, newDatabase, ownerWindow, connector.Name);
        }

        private static DialogResult ShowBigQueryDatabaseEdit(StiDesignerControl designer, StiReport report, StiBigQueryDatabase database, bool newDatabase, Window ownerWindow, string connectorName)
        {
            // This window's constructor takes no report. The owner is fixed to the designer's root
            // window.
            var form = new StiBigQueryDatabaseEditWindow(designer, newDatabase ? null : database.Name) { Owner = designer.Parameters.GetRootWindow() };

            form.Title = newDatabase
                ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);
            form.textBoxName.Text = database.Name;
            form.textBoxAlias.Text = database.Alias;
            form.Base64EncodedAuthSecret = database.Base64EncodedAuthSecret;
            form.textBoxProjectId.Text = database.ProjectId;
            form.textBoxDatasetId.Text = database.DatasetId;

            if (form.ShowDialog() == true)
            {
                // A change in the secret, the project or the dataset clears the cache before the
                // new connection string is written.
                if (database.Base64EncodedAuthSecret != form.Base64EncodedAuthSecret ||
                    database.ProjectId != form.textBoxProjectId.Text || database.DatasetId != form.textBoxDatasetId.Text)
                {
                    StiCacheCleaner.Clean(report.Dictionary);
                }

                // For example, secret b1, project p1 and dataset d1 give
                // "Base64EncodedAuthSecret=b1;ProjectId=p1;DatasetId=d1".
                string connectionString = $"Base64EncodedAuthSecret={form.Base64EncodedAuthSecret};ProjectId={form.textBoxProjectId.Text};DatasetId={form.textBoxDatasetId.Text}";

                database.ConnectionString = connectionString;
                database.Alias = form.textBoxAlias.Text;
                report.Dictionary.RenameDatabase(database, form.textBoxName.Text);

                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// The CSV window can end in two ways. It can produce an XML database, which is handed to
        /// the dictionary panel. Otherwise its path, separator and code page are written back to
        /// this database.
        /// </summary>
        public static DialogResult CsvDatabaseEdit(StiDesignerControl designer, StiReport report, StiCsvDatabase database, bool newDatabase, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();
            var wpfForm = new StiCsvDatabaseEditWindow(designer, report, newDatabase ? null :database.Name) { Owner = designer.Parameters.GetRootWindow() };
            if (ownerWpfWindow != null)
            {
                wpfForm.Owner = ownerWpfWindow;
            }
            // The connector name in the title is the fixed text "CSV", not a connector's name.
            wpfForm.Title = newDatabase ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), "CSV") : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), "CSV");
            wpfForm.textBoxName.Text = database.Name;
            wpfForm.textBoxAlias.Text = database.Alias;
            wpfForm.textBoxPathData.Text = database.PathData;
            wpfForm.Separator = database.Separator;
            wpfForm.CodePage = database.CodePage;

            if (wpfForm.ShowDialog() == true)
            {
                // When the window produced an XML database, that database goes to the dictionary
                // panel service and none of the edits are applied to this CSV database. Nothing is
                // handed over when the designer or its panel service is null.
                if (wpfForm.XmlDatabase != null)
                {
                    if (designer != null && designer.DictionaryPanelService != null)
                        designer.DictionaryPanelService.MoveToResourceXmlDatabase = wpfForm.XmlDatabase;
                }
                else
                {
                    // Alias, path, separator and code page are copied back. The connection string
                    // is not touched on this path, and no cache is cleared.
                    database.Alias = wpfForm.textBoxAlias.Text;
                    database.PathData = wpfForm.textBoxPathData.Text;
                    database.Separator = wpfForm.Separator;
                    database.CodePage = wpfForm.CodePage;

                    StiReport checkReport = report ?? designer.Report;
                    checkReport.Dictionary.RenameDatabase(database, wpfForm.textBoxName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }

                // OK is returned for both outcomes of an accepted window, including the hand-over
                // to the dictionary panel.
                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Called from SqlDatabaseEditAsync after any package download. It edits only the name,
        /// alias and data path of a DuckDB database.
        /// </summary>
        public static DialogResult DuckDbDatabaseEdit(StiDesignerControl designer, StiReport report, StiDuckDbDatabase database, bool newDatabase, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();
            var wpfForm = new StiDuckDbDatabaseEditWindow(designer, report, newDatabase ? null : database.Name) { Owner = designer.Parameters.GetRootWindow() };
            if (ownerWpfWindow != null)
            {
                wpfForm.Owner = ownerWpfWindow;
            }
            wpfForm.Title = newDatabase ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), "DuckDB") : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), "DuckDB");
            wpfForm.textBoxName.Text = database.Name;
            wpfForm.textBoxAlias.Text = database.Alias;

            // The stored connection string is split into a path and a read-only flag. Only the
            // path is shown in the window.
            StiDuckDbDatabase.ParseConnectionString(database.ConnectionString, out var pathData, out var readOnly);
            wpfForm.textBoxPathData.Text = pathData;
           
            if (wpfForm.ShowDialog() == true)
            {
                database.Alias = wpfForm.textBoxAlias.Text;
                // The connection string is rebuilt from the edited path, with true passed as the
                // second argument whatever read-only value was parsed above.
                database.ConnectionString = StiDuckDbDatabase.BuildConnectionString(wpfForm.textBoxPathData.Text, true);

                StiReport checkReport = report ?? designer.Report;
                checkReport.Dictionary.RenameDatabase(database, wpfForm.textBoxName.Text);

                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// The title goes into the object initializer, using the fixed text "Excel" in place of a
        /// connector name.
        /// </summary>
        public static DialogResult ExcelDatabaseEdit(StiDesignerControl designer, StiReport report, StiExcelDatabase database, bool newDatabase, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();
            var wpfForm = new StiExcelDatabaseEditWindow(designer, report, newDatabase ? null : database.Name) { Owner = designer.Parameters.GetRootWindow(), Title = newDatabase ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), "Excel") : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), "Excel") };
            if (ownerWpfWindow != null)
            {
                wpfForm.Owner = ownerWpfWindow;
            }
            wpfForm.textBoxName.Text = database.Name;
            wpfForm.textBoxAlias.Text = database.Alias;
            wpfForm.textBoxPathData.Text = database.PathData;
            wpfForm.checkBoxFirstRowIsHeader.IsChecked = database.FirstRowIsHeader;

            if (wpfForm.ShowDialog() == true)
            {
                database.Alias = wpfForm.textBoxAlias.Text;
                database.PathData = wpfForm.textBoxPathData.Text;
                // An unchecked or undetermined check box stores false.
                database.FirstRowIsHeader = wpfForm.checkBoxFirstRowIsHeader.IsChecked == true;

                StiReport checkReport = report ?? designer.Report;
                checkReport.Dictionary.RenameDatabase(database, wpfForm.textBoxName.Text);

                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Builds the connector from the current connection string, offers a package download when
        /// needed, and edits the raw connection string in a generic NoSQL window.
        /// </summary>
        public static DialogResult NoSqlDatabaseEdit(StiDesignerControl designer, StiReport report, StiNoSqlDatabase database, bool newDatabase, Window ownerWindow)
        {
            // The connector is built from the database's current connection string, so its name
            // reflects that string.
            var connector = database.CreateNoSqlConnector(database.ConnectionString);

            var family = connector.GetFamilyConnectors();

            if (!connector.IsAvailable && family != null && StiAccountSettings.CurrentAccount != null)
            {
                var isNuGet = family.FirstOrDefault(x => x.NuGetPackages != null) != null;
                if (isNuGet)
                {
                    var d = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);
                    d.ShowDialog(designer.Parameters.GetRootWindowHandle());
                    if (d.IsDownloaded)
                    {
                        connector.ResetSettings();
                        connector = database.CreateNoSqlConnector(database.ConnectionString);
                    }
                }
            }

            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();
            // This window's constructor receives the database object itself and no separate name;
            // the title goes into the initializer.
            var wpfForm = new StiNoSqlDatabaseEditWindow(designer, database) { Title = newDatabase ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connector.Name) : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connector.Name) };
            wpfForm.textBoxName.Text = database.Name;
            wpfForm.textBoxAlias.Text = database.Alias;
            wpfForm.textBoxConnectionString.Text = database.ConnectionString;
            wpfForm.checkBoxPromptUserNameAndPassword.IsChecked = database.PromptUserNameAndPassword;
            if (ownerWpfWindow != null)
                wpfForm.Owner = ownerWpfWindow;
            
            if (wpfForm.ShowDialog() == true)
            {
                database.Alias = wpfForm.textBoxAlias.Text;
                database.ConnectionString = wpfForm.textBoxConnectionString.Text;
                database.PromptUserNameAndPassword = wpfForm.checkBoxPromptUserNameAndPassword.IsChecked == true;

                StiReport checkReport = report ?? designer.Report; 
                checkReport.Dictionary.RenameDatabase(database, wpfForm.textBoxName.Text);

                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Runs the account's package downloader for the connector without showing the selection
        /// window. It does nothing when no account is signed in, and it does not rebuild the
        /// connector afterwards.
        /// </summary>
        private static async Task DownloadAdapterAsync(StiDesignerControl designer, StiDataConnector connector)
        {
            if (StiAccountSettings.CurrentAccount == null)
                return;

            var downloader = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetDownloader();
            await downloader.RunDownloaderAsync(connector, designer.Parameters.GetRootWindowHandle());
        }

        /// <summary>
        /// Handles package availability for SQL databases, sends DuckDB databases to their own
        /// editor, and edits every other SQL database in the generic SQL window, with extra OData
        /// version handling.
        /// </summary>
        public static async Task<DialogResult> SqlDatabaseEditAsync(StiDesignerControl designer, StiReport report, StiSqlDatabase database, bool newDatabase, Window ownerWindow)
        {
            var connector = database.CreateSqlConnector(database.ConnectionString);
            var family = connector.GetFamilyConnectors();

            if (!connector.IsAvailable && family != null && StiAccountSettings.CurrentAccount != null)
            {
                var isNuGet = family.FirstOrDefault(x => x.NuGetPackages != null) != null;
                if (isNuGet)
                {
                    // In the BI creator designer, or when the family has exactly one connector,
                    // the download starts at once. For example, a family of length 1 skips the
                    // selection window. The connector is then not recreated, so the title keeps
                    // the original connector's name.
                    if (StiOptions.Designer.IsBICreatorDesigner || family.Length == 1)
                    {
                        await DownloadAdapterAsync(designer, connector);
                    }
                    else
                    {
                        // With several family members outside the BI creator designer, the user
                        // chooses in the download window. A completed download resets the
                        // connector and rebuilds it from the connection string.
                        var d = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);
                        d.ShowDialog(designer.Parameters.GetRootWindowHandle());
                        if (d.IsDownloaded)
                        {
                            connector.ResetSettings();
                            connector = database.CreateSqlConnector(database.ConnectionString);
                        }
                    }
                }
            }

            // DuckDB is detected only after the package step, so a DuckDB database can still
            // trigger a download before its own editor opens.
            if (database is StiDuckDbDatabase duckDbDatabase)
            {
                return DuckDbDatabaseEdit(designer, report, duckDbDatabase, newDatabase, ownerWindow);
            }

            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();
            // The four fields are filled in the initializer. This is possible because the window's
            // controls are reachable as members.
            var wpfForm = new StiSqlDatabaseEditWindow(designer, database, newDatabase ? null : database.Name)
            {
                textBoxName = { Text = database.Name },
                textBoxAlias = { Text = database.Alias },
                textBoxConnectionString = { Text = database.ConnectionString },
                checkBoxPromptUserNameAndPassword = { IsChecked = database.PromptUserNameAndPassword }
            };

            if (ownerWpfWindow != null)
                wpfForm.Owner = ownerWpfWindow;
            
            wpfForm.Title = newDatabase
                ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connector.Name)
                : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connector.Name);

            // OData versions appear in two controls. The check box is ticked for V3, and the combo
            // box selects index 0 for V3 and index 1 for any other version.
            if (database is StiODataDatabase)
            {
                wpfForm.checkBoxODataV3.IsChecked = ((StiODataDatabase)database).Version == StiODataVersion.V3;
                wpfForm.comboBoxNumberVersion.SelectedIndex = ((StiODataDatabase)database).Version == StiODataVersion.V3 ? 0 : 1;
            }

            if (wpfForm.ShowDialog() == true)
            {
                database.Alias = wpfForm.textBoxAlias.Text;
                database.ConnectionString = wpfForm.textBoxConnectionString.Text;
                database.PromptUserNameAndPassword = wpfForm.checkBoxPromptUserNameAndPassword.IsChecked == true;

                // When the combo box has a selection, its text decides the version: "3" gives V3,
                // and anything else, such as "4", gives V4.
                if (database is StiODataDatabase && wpfForm.comboBoxNumberVersion.SelectedItem != null)
                {
                    ((StiODataDatabase)database).Version = wpfForm.comboBoxNumberVersion.SelectedItem.ToString() == "3" ? StiODataVersion.V3 : StiODataVersion.V4;
                }

                StiReport checkReport = report ?? designer.Report;
                checkReport.Dictionary.RenameDatabase(database, wpfForm.textBoxName.Text);

                // When the combo box has no selection, the version falls back to the V3 check box,
                // after the rename has already run.
                if (database is StiODataDatabase && wpfForm.comboBoxNumberVersion.SelectedItem == null)
                {
                    ((StiODataDatabase)database).Version = wpfForm.checkBoxODataV3.IsChecked == true ? StiODataVersion.V3 : StiODataVersion.V4;
                }

                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// The title uses the dedicated keys JsonNew and JsonEdit without any connector name. The
        /// relation direction and headers travel as typed properties.
        /// </summary>
        public static DialogResult JsonDatabaseEdit(StiDesignerControl designer, StiReport report, StiJsonDatabase database, bool newDatabase, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();
            var wpfForm = new StiJsonDatabaseEditWindow(designer, report, newDatabase ? null : database.Name) { Title = newDatabase ? Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "JsonNew") : Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "JsonEdit")};
            if (ownerWpfWindow != null)
                wpfForm.Owner = ownerWpfWindow;
            
            wpfForm.textBoxName.Text = database.Name;
            wpfForm.textBoxAlias.Text = database.Alias;
            wpfForm.textBoxPathData.Text = database.PathData;
            wpfForm.RelationDirection = database.RelationDirection;
            wpfForm.Headers = database.Headers;

            if (wpfForm.ShowDialog() == true)
            {
                database.Alias = wpfForm.textBoxAlias.Text;
                database.PathData = wpfForm.textBoxPathData.Text;
                database.RelationDirection = wpfForm.RelationDirection;
                database.Headers = wpfForm.Headers;
                // The stored data schema is set to null, so no schema kept from before the edit
                // stays with the new path, headers or relation direction.
                database.DataSchema = null;

                StiReport checkReport = report ?? designer.Report;
                checkReport.Dictionary.RenameDatabase(database, wpfForm.textBoxName.Text);

                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Writes back the alias, path, separator and data type, and renames through the
        /// dictionary. Unlike most editors here, it does not add the connection to the recent list
        /// and clears no cache.
        /// </summary>
        public static DialogResult GisDatabaseEdit(StiDesignerControl designer, StiReport report, StiGisDatabase database, bool newDatabase, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            var wpfForm = new StiGisDatabaseEditWindow(designer, report, newDatabase ? null : database.Name) { Title = newDatabase ? Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "GisNew") : Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "GisEdit") };
            if (ownerWpfWindow != null)
                wpfForm.Owner = ownerWpfWindow;

            wpfForm.textBoxName.Text = database.Name;
            wpfForm.textBoxAlias.Text = database.Alias;
            wpfForm.textBoxPathData.Text = database.PathData;
            wpfForm.Separator = database.Separator;
            wpfForm.DataType = database.DataType;

            if (wpfForm.ShowDialog() == true)
            {
                database.Alias = wpfForm.textBoxAlias.Text;
                database.PathData = wpfForm.textBoxPathData.Text;
                database.Separator = wpfForm.Separator;
                database.DataType = wpfForm.DataType;

                StiReport checkReport = report ?? designer.Report;
                checkReport.Dictionary.RenameDatabase(database, wpfForm.textBoxName.Text);

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// The XML window offers two types. Combo index 0 stands for AdoNetXml and index 1 for any
        /// other type.
        /// </summary>
        public static DialogResult XmlDatabaseEdit(StiDesignerControl designer, StiReport report, StiXmlDatabase database, bool newDatabase, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            var wpfForm = new StiXmlDatabaseEditWindow(designer, report, newDatabase ? null : database.Name) { Title = newDatabase ? Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "XmlNew") : Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "XmlEdit") };
            if (ownerWpfWindow != null)
                wpfForm.Owner = ownerWpfWindow;

            wpfForm.textBoxName.Text = database.Name;
            wpfForm.textBoxAlias.Text = database.Alias;
            wpfForm.textBoxPathSchema.Text = database.PathSchema;
            wpfForm.textBoxPathData.Text = database.PathData;
            // Any stored type other than AdoNetXml shows as index 1. When the window is saved,
            // index 1 is written back as Xml, so such a type becomes Xml.
            wpfForm.comboBoxXmlType.SelectedIndex = database.XmlType != StiXmlType.AdoNetXml ? 1 : 0;

            if (wpfForm.ShowDialog() == true)
            {
                database.Alias = wpfForm.textBoxAlias.Text;
                database.PathSchema = wpfForm.textBoxPathSchema.Text;
                database.PathData = wpfForm.textBoxPathData.Text;
                database.XmlType = wpfForm.comboBoxXmlType.SelectedIndex == 0 ? StiXmlType.AdoNetXml : StiXmlType.Xml;

                StiReport checkReport = report ?? designer.Report;
                checkReport.Dictionary.RenameDatabase(database, wpfForm.textBoxName.Text);

                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Edits the name, alias, path and code page of a dBase database. Like the CSV editor, it
        /// can instead hand a produced XML database to the dictionary panel.
        /// </summary>
        public static DialogResult DBaseDatabaseEdit(StiDesignerControl designer, StiReport report, StiDBaseDatabase database, bool newDatabase, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            var wpfForm = new StiDBaseDatabaseEditWindow(designer, report, newDatabase ? null : database.Name)
            {
                Title = newDatabase ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), "DBase") : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), "DBase")
            };
            if (ownerWpfWindow != null)
            {
                wpfForm.Owner = ownerWpfWindow;
            }
            wpfForm.textBoxName.Text = database.Name;
            wpfForm.textBoxAlias.Text = database.Alias;
            wpfForm.textBoxPathData.Text = database.PathData;
            // The combo box is preset by setting its SelectedItem to the stored code page value.
            wpfForm.comboBoxCodePage.SelectedItem = database.CodePage;

            if (wpfForm.ShowDialog() == true)
            {
                // When an XML database was produced, it is handed to the dictionary panel and no
                // dBase edits are applied. The method still returns OK.
                if (wpfForm.XmlDatabase != null)
                {
                    if (designer != null && designer.DictionaryPanelService != null)
                        designer.DictionaryPanelService.MoveToResourceXmlDatabase = wpfForm.XmlDatabase;
                }
                else
                {
                    database.Alias = wpfForm.textBoxAlias.Text;
                    database.PathData = wpfForm.textBoxPathData.Text;
                    // The code page is read from column 1 of the CodePageCodes row at the combo
                    // box's selected index. This relies on the combo items being in the same order
                    // as the table rows.
                    database.CodePage = StiDBaseHelper.CodePageCodes[wpfForm.comboBoxCodePage.SelectedIndex, 1];

                    StiReport checkReport = report ?? designer.Report;
                    checkReport.Dictionary.RenameDatabase(database, wpfForm.textBoxName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Offers a package download when needed, then edits the client id, client secret and
        /// spreadsheet id directly as database properties instead of through a connection string.
        /// </summary>
        public static DialogResult ShowGoogleSheetsDatabseEditForm(StiDesignerControl designer, StiReport report, StiGoogleSheetsDatabase database, bool newDatabase, Window ownerWindow)
        {
            var connector = database.CreateConnector();
            var family = connector.GetFamilyConnectors();

            if (!connector.IsAvailable && family != null && StiAccountSettings.CurrentAccount != null)
            {
                var isNuGet = family.FirstOrDefault(x => x.NuGetPackages != null) != null;
                if (isNuGet)
                {
                    var d = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);
                    d.ShowDialog(designer.Parameters.GetRootWindowHandle());
                    if (d.IsDownloaded)
                    {
                        // After a download the connector is only reset, not recreated, so the
                        // title below uses the same connector object.
                        connector.ResetSettings();
                    }
                }
            }

            var ownerWpfWindow = ownerWindow ?? designer.Parameters.GetRootWindow();
            // The report is resolved before the window is created, because the window's
            // constructor takes the report rather than the designer.
            StiReport checkReport = report ?? designer.Report;
            // Through the null-conditional, a null connector leaves an empty gap in the formatted
            // title.
            var wpfForm = new StiGoogleSheetsDatabaseEditWindow(checkReport, newDatabase ? null : database.Name) { Title = newDatabase ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connector?.Name) : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connector?.Name) };
            if (ownerWpfWindow != null)
                wpfForm.Owner = ownerWpfWindow;

            wpfForm.textBoxName.Text = database.Name;
            wpfForm.textBoxAlias.Text = database.Alias;
            wpfForm.textBoxClientId.Text = database.ClientId;
            wpfForm.textBoxClientSecret.Text = database.ClientSecret;
            wpfForm.textBoxSpreadsheetId.Text = database.SpreadsheetId;
            
            if (wpfForm.ShowDialog() == true)
            {
                // The three credential fields are compared with their stored values before being
                // overwritten. Any difference clears the cache of the resolved report's
                // dictionary.
                if (database.ClientId != wpfForm.textBoxClientId.Text || database.ClientSecret != wpfForm.textBoxClientSecret.Text || database.SpreadsheetId != wpfForm.textBoxSpreadsheetId.Text)
                {
                    StiCacheCleaner.Clean(checkReport.Dictionary);
                }
                
                database.Alias = wpfForm.textBoxAlias.Text;
                database.ClientId = wpfForm.textBoxClientId.Text;
                database.ClientSecret = wpfForm.textBoxClientSecret.Text;
                database.SpreadsheetId = wpfForm.textBoxSpreadsheetId.Text;
                
                checkReport.Dictionary.RenameDatabase(database, wpfForm.textBoxName.Text);

                StiRecentConnections.RecentConnections?.AddAndSave(database);
                StiRecentConnections.RecentConnections = null;

                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }

        /// <summary>
        /// Opens the data store source window in edit mode, with false as the last constructor
        /// argument. The window is shown through StiModalDialogLauncher and awaited, and the result
        /// comes from the window's ResDialogResult rather than from a ShowDialog return value.
        /// </summary>
        public static async Task<bool> DataStoreAdapterEditAsync(StiDesignerControl designerControl, StiDataAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designerControl.Parameters.GetRootWindow();
            var editWindow = new StiDataStoreSourceEditWindow(designerControl, dictionary, adapter, dataSource as StiDataStoreSource, false) { Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit") };
            if (ownerWpfWindow != null)
            {
                editWindow.Owner = ownerWpfWindow;
            }

            await StiModalDialogLauncher.ShowAsync(editWindow);

            return editWindow.ResDialogResult;
        }

        /// <summary>
        /// Same as the edit variant, but it passes true to open the window in creation mode and
        /// uses the DataSourceNew title.
        /// </summary>
        public static async Task<bool> DataStoreAdapterNewAsync(StiDesignerControl designerControl, StiDataAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designerControl.Parameters.GetRootWindow();
            var newWindow = new StiDataStoreSourceEditWindow(designerControl, dictionary, adapter, dataSource as StiDataStoreSource, true) { Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew") };
            if (ownerWpfWindow != null)
            {
                newWindow.Owner = ownerWpfWindow;
            }
            
            await StiModalDialogLauncher.ShowAsync(newWindow);

            return newWindow.ResDialogResult;
        }

        /// <summary>
        /// The owner is always the designer's root window, and there is no owner parameter. The
        /// data source is cast with "as", so a source of another type reaches the window as null.
        /// </summary>
        public static bool VirtualAdapterEdit(StiDesignerControl designerControl, StiVirtualAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource)
        {
            var form = new StiVirtualSourceEditWindow(designerControl, dictionary, dataSource as StiVirtualSource) { Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit"), Owner = designerControl.Parameters.GetRootWindow() };
            return form.ShowDialog() == true;
        }

        /// <summary>
        /// The title is the localized DataSourceNew text passed through StiHint.CreateHint. The
        /// owner is resolved from the argument first and then from the root window, as elsewhere.
        /// </summary>
        public static bool VirtualAdapterNew(StiDesignerControl designerControl, StiDictionary dictionary, StiDataSource dataSource, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designerControl.Parameters.GetRootWindow();
            var newForm = new StiVirtualSourceEditWindow(designerControl, dictionary, dataSource as StiVirtualSource) { Title = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew")) };
            if (ownerWpfWindow != null)
            {
                newForm.Owner = ownerWpfWindow;
            }
            return newForm.ShowDialog() == true;
        }

        /// <summary>
        /// Opens the cross-tab data source window in creation mode, with true as the last
        /// constructor argument, and returns true only when the window was accepted.
        /// </summary>
        public static bool CrossTabAdapterNew(StiDesignerControl designerControl, StiDictionary dictionary, StiDataSource dataSource, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designerControl.Parameters.GetRootWindow();
            var newForm = new StiCrossTabDataSourceEditWindow(designerControl, dictionary, dataSource as StiCrossTabDataSource, true) { Title = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew")) };
            if (ownerWpfWindow != null)
            {
                newForm.Owner = ownerWpfWindow;
            }
            return newForm.ShowDialog() == true;
        }

        /// <summary>
        /// Opens the same cross-tab window in edit mode, with false as the last argument. Like the
        /// creation variant, any result other than true gives false.
        /// </summary>
        public static bool CrossTabAdapterEdit(StiDesignerControl designerControl, StiDictionary dictionary, StiDataSource dataSource, Window ownerWindow)
        {
            var ownerWpfWindow = ownerWindow ?? designerControl.Parameters.GetRootWindow();
            var editForm = new StiCrossTabDataSourceEditWindow(designerControl, dictionary, dataSource as StiCrossTabDataSource, false) { Title = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit")) };
            if (ownerWpfWindow != null)
            {
                editForm.Owner = ownerWpfWindow;
            }
            return editForm.ShowDialog() == true;
        }
    }
}
