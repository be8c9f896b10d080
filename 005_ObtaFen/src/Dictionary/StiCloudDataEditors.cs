/*
 * Opens modal WPF windows that edit report data connections and data sources in the designer, and
 * copies accepted values back onto the edited object. EditConnectionAsync tests the database
 * against a chain of types and forwards it to the matching routine. Most connection routines
 * follow one pattern: offer an adapter package download when the connector isn't available, fill
 * the window from the database, and show it. On acceptance they clear cached data if source
 * settings changed, write connection string, alias and name, and hand the database to the shared
 * recent-connections list. Connection routines return WinForms dialog results; data source
 * routines return booleans.
 */
#region Using directives

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using WinForms = System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using ObtaFen.Panels;
using Loc = Stimulsoft.Base.Localization.StiLocalization;
#endregion

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Keeps no fields. Shared state lives in StiRecentConnections.RecentConnections,
    /// StiAccountSettings.CurrentAccount and StiOptions.Designer, which several routines read, and
    /// RecentConnections is set back to null after each save into it.
    /// </summary>
    public static class StiCloudDataEditors
    {
        #region EditConnection
        /// <summary>
        /// Only the SQL branch is awaited. For every other kind the editor runs to its end before
        /// returning, so the task the caller gets is already complete. A null database matches none
        /// of the tests and falls through to the last call, which returns Cancel.
        /// </summary>
        public static async System.Threading.Tasks.Task<WinForms.DialogResult> EditConnectionAsync(StiDesignerControl designer, StiReport report, PriviVel database, bool newConnection, System.Windows.Window ownerWindow)
        {
            // Tests run from top to bottom and the first match wins. A type that derives from one
            // tested further down has to keep its test above that one, or it would open the wrong
            // window.
            if (database is StiGraphQLDatabase) return GraphQLEdit(designer, report, database as StiGraphQLDatabase, newConnection, ownerWindow);

            if (database is StiBigQueryDatabase) return BigQueryEdit(designer, report, database as StiBigQueryDatabase, newConnection, ownerWindow);

            if (database is StiFirebaseDatabase) return FirebaseEdit(designer, report, database as StiFirebaseDatabase, newConnection, ownerWindow);

            if (database is StiGoogleAnalyticsDatabase) return GoogleAnalyticsEdit(designer, report, database as StiGoogleAnalyticsDatabase, newConnection, ownerWindow);

            if (database is StiCsvDatabase) return CsvDatabaseEdit(designer, report, database as StiCsvDatabase, newConnection, ownerWindow);

            // The QuickBooks, Azure Blob Storage and data.world editors receive report.Dictionary
            // for renaming, and two of them for cache clearing, so a non-null report is needed on
            // these branches.
            if (database is StiQuickBooksDatabase) return QuickBooksDatabaseEdit(designer, report, database as StiQuickBooksDatabase, report.Dictionary, newConnection, ownerWindow);

            if (database is StiAzureBlobStorageDatabase) return AzureBlobStorageDatabaseEdit(designer, report, database as StiAzureBlobStorageDatabase, report.Dictionary, newConnection, ownerWindow);

            if (database is StiDataWorldDatabase) return DataWorldDatabaseEdit(designer, report, database as StiDataWorldDatabase, report.Dictionary, newConnection, ownerWindow);

            if (database is StiGoogleSheetsDatabase) return ShowGoogleSheetsDatabseEditForm(designer, report, database as StiGoogleSheetsDatabase, newConnection, ownerWindow);

            if (database is StiExcelDatabase) return ExcelDatabaseEdit(designer, report, database as StiExcelDatabase, newConnection, ownerWindow);

            if (database is StiJsonDatabase) return JsonDatabaseEdit(designer, report, database as StiJsonDatabase, newConnection, ownerWindow);

            if (database is StiGisDatabase) return GisDatabaseEdit(designer, report, database as StiGisDatabase, newConnection, ownerWindow);

            // NoSQL is tested before SQL, so a database that is an instance of both goes to the
            // NoSQL editor.
            if (database is StiNoSqlDatabase) return NoSqlDatabaseEdit(designer, report, database as StiNoSqlDatabase, newConnection, ownerWindow);

            // The one awaited branch: the SQL editor may run an asynchronous adapter download
            // before its window opens.
            if (database is StiSqlDatabase) return await SqlDatabaseEditAsync(designer, report, database as StiSqlDatabase, newConnection, ownerWindow);

            if (database is StiXmlDatabase) return XmlDatabaseEdit(designer, report, database as StiXmlDatabase, newConnection, ownerWindow);

            if (database is StiDBaseDatabase) return DBaseDatabaseEdit(designer, report, database as StiDBaseDatabase, newConnection, ownerWindow);

            // Whatever matched none of the tests reaches the generic SQL window. The as cast
            // yields null for anything that is no StiSqlDatabase, and that editor then returns
            // Cancel without opening a window.
            return UniversalDatabaseEdit(designer, report, database as StiSqlDatabase, newConnection, ownerWindow);
        }

        #endregion

        #region DataWorldDatabaseEdit
        /// <summary>
        /// Creates a connector only to read its Name for the window title; nothing else of it is
        /// used here.
        /// </summary>
        public static WinForms.DialogResult DataWorldDatabaseEdit(StiDesignerControl designer, StiReport report, StiDataWorldDatabase database, StiDictionary dictionary, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var connector = database.CreateConnector();

            return ShowDataWorldDatabaseEdit(designer, report, database, dictionary, newDatabase, connector.Name, ownerWindow);
        }

        /// <summary>
        /// Same as the synchronous form except for a 100 ms Task.Delay between creating the
        /// connector and showing the window. The task finishes only after the modal dialog has
        /// closed.
        /// </summary>
        public static async System.Threading.Tasks.Task<WinForms.DialogResult> DataWorldDatabaseEditAsync(StiDesignerControl designer, StiReport report, StiDataWorldDatabase database, StiDictionary dictionary, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var connector = database.CreateConnector();
            await System.Threading.Tasks.Task.Delay(100);

            return ShowDataWorldDatabaseEdit(designer, report, database, dictionary, newDatabase, connector.Name, ownerWindow);
        }

        /// <summary>
        /// Shared body of both data.world entry points. The window receives the current name only
        /// when an existing connection is edited and null for a new one, while the name box is
        /// filled from database.Name in both cases.
        /// </summary>
        private static WinForms.DialogResult ShowDataWorldDatabaseEdit(StiDesignerControl designer, StiReport report, StiDataWorldDatabase database, StiDictionary dictionary, bool newDatabase, string connectorName, System.Windows.Window ownerWindow)
        {
            // An explicit owner takes precedence; otherwise the designer's root window is used,
            // and when both are null the window is shown without an owner.
            var parentWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            var formDatabaseEdit = new StiDataWorldDatabaseEditWindow(designer, report, newDatabase
                ? null
                : database.Name);

            if (parentWindow != null) formDatabaseEdit.Owner = parentWindow;
            // The localized NewConnection or EditConnection text is passed to string.Format with
            // the connector name as its only argument.
            formDatabaseEdit.Title = newDatabase 
                ? string.Format(Loc.Get("FormDatabaseEdit", "NewConnection"), connectorName) 
                : string.Format(Loc.Get("FormDatabaseEdit", "EditConnection"), connectorName);
            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.textBoxOwner.Text = database.Owner;
            formDatabaseEdit.textBoxDatabase.Text = database.Database;
            formDatabaseEdit.textBoxToken.Text = database.Token;

            // WPF ShowDialog returns a nullable bool. Only true counts as acceptance, so false and
            // null both give Cancel and leave the database untouched.
            if (formDatabaseEdit.ShowDialog() == true)
            {
                // With the OAuth box ticked, a second dialog runs after the edit window has
                // closed. On OK its token overwrites the token text box before the comparison
                // below, so a new token also clears the cache and ends up in the connection
                // string. On any other result the typed token stays, and a warning appears only
                // when both Error and Message are non-empty.
                if (formDatabaseEdit.checkBoxOAuthv2.IsChecked == true)
                {
                    var oauthForm = new StiDataWorldOAuthForm();
                    if (oauthForm.ShowDialog() == WinForms.DialogResult.OK)
                    {
                        formDatabaseEdit.textBoxToken.Text = oauthForm.Token;
                    }
                    else if(!string.IsNullOrEmpty(oauthForm.Error) && !string.IsNullOrEmpty(oauthForm.Message))
                    {
                        StiMessageBox.Show(ownerWindow, oauthForm.Message, oauthForm.Error, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                // Cached data is cleared only when a source setting differs from the database's
                // current value; a change of alias or name alone keeps the cache. This check reads
                // the database before any of its fields is written below.
                if (database.Owner != formDatabaseEdit.textBoxOwner.Text ||
                    database.Database != formDatabaseEdit.textBoxDatabase.Text ||
                    database.Token != formDatabaseEdit.textBoxToken.Text)
                {
                    StiCacheCleaner.Clean(dictionary);
                }

                // Builds the connection string in fixed key order from the box texts as typed. For
                // example owner o1, database d1 and token t1 give Owner=o1;Database=d1;Token=t1.
                var connectionStringBuilder = new System.Text.StringBuilder();
                connectionStringBuilder.Append($"Owner={formDatabaseEdit.textBoxOwner.Text}");
                connectionStringBuilder.Append($";Database={formDatabaseEdit.textBoxDatabase.Text}");
                connectionStringBuilder.Append($";Token={formDatabaseEdit.textBoxToken.Text}");
                
                database.ConnectionString = connectionStringBuilder.ToString();
                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                // Alias is written straight onto the database, while the new name from the name
                // box is applied through the dictionary's RenameDatabase.
                dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                // The recent list is written only when a caller has set it. After one save it is
                // set to null, so each list instance takes at most one accepted connection, and
                // later editors skip this block until the list is set again. Most editors below
                // end with the same step.
                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }

                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion

        #region QuickBooksDatabaseEdit
        /// <summary>
        /// Requires the created connector to be a StiQuickBooksConnector. Otherwise the as cast
        /// yields null, and reading its Name for the title would throw.
        /// </summary>
        public static WinForms.DialogResult QuickBooksDatabaseEdit(StiDesignerControl designer, StiReport report, StiQuickBooksDatabase database, StiDictionary dictionary, bool newConnection, System.Windows.Window ownerWindow)
        {
            var connector = database.CreateConnector() as StiQuickBooksConnector;
            return ShowQuickBooksDatabaseEdit(designer, report, database, dictionary, newConnection, connector, ownerWindow);
        }

        /// <summary>
        /// Adds the same 100 ms Task.Delay as the other async entry points, after the connector is
        /// created and before the window opens.
        /// </summary>
        public static async System.Threading.Tasks.Task<WinForms.DialogResult> QuickBooksDatabaseEditAsync(StiDesignerControl designer, StiReport report, StiQuickBooksDatabase database, StiDictionary dictionary, bool newConnection, System.Windows.Window ownerWindow)
        {
            var connector = database.CreateConnector() as StiQuickBooksConnector;
            await System.Threading.Tasks.Task.Delay(100);

            return ShowQuickBooksDatabaseEdit(designer, report, database, dictionary, newConnection, connector, ownerWindow);
        }

        /// <summary>
        /// The window gets the connector object itself. On acceptance the connection string is read
        /// back from that connector rather than from a text box, so whatever the window left in
        /// connector.ConnectionString becomes the database's connection string. This editor does no
        /// cache clearing.
        /// </summary>
        private static WinForms.DialogResult ShowQuickBooksDatabaseEdit(StiDesignerControl designer, StiReport report, StiQuickBooksDatabase database, StiDictionary dictionary,
            bool newDatabase, StiQuickBooksConnector connector, System.Windows.Window ownerWindow)
        {
            var parentWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            var formDatabaseEdit = new StiQuickBooksDatabaseEditWindow(designer, report, newDatabase ? null : database.Name, connector);
            if (parentWindow != null) formDatabaseEdit.Owner = parentWindow;
            formDatabaseEdit.Title = newDatabase 
                ? string.Format(Loc.Get("FormDatabaseEdit", "NewConnection"), connector.Name) 
                : string.Format(Loc.Get("FormDatabaseEdit", "EditConnection"), connector.Name);
            formDatabaseEdit.tbName.Text = database.Name;
            formDatabaseEdit.tbAlias.Text = database.Alias;
            
            if (formDatabaseEdit.ShowDialog() == true)
            {
                database.ConnectionString = connector.ConnectionString;
                database.Alias = formDatabaseEdit.tbAlias.Text;
                dictionary.RenameDatabase(database, formDatabaseEdit.tbName.Text);

                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion

        #region AzureBlobStorageDatabaseEdit
        /// <summary>
        /// Builds the connector, then overload resolution on the string parameter sends the call to
        /// the private form, which takes the connector's name.
        /// </summary>
        public static WinForms.DialogResult AzureBlobStorageDatabaseEdit(StiDesignerControl designer, StiReport report, StiAzureBlobStorageDatabase database, StiDictionary dictionary, bool newConnection, System.Windows.Window ownerWindow)
        {
            var connector = database.CreateConnector();

            return AzureBlobStorageDatabaseEdit(designer, report, database, dictionary, newConnection, connector.Name, ownerWindow);
        }

        /// <summary>
        /// Waits 100 ms via Task.Delay between connector creation and the call to the private
        /// editor.
        /// </summary>
        public static async System.Threading.Tasks.Task<WinForms.DialogResult> AzureBlobStorageDatabaseEditAsync(StiDesignerControl designer, StiReport report, StiAzureBlobStorageDatabase database, StiDictionary dictionary, bool newConnection, System.Windows.Window ownerWindow)
        {
            var connector = database.CreateConnector();
            await System.Threading.Tasks.Task.Delay(100);

            return AzureBlobStorageDatabaseEdit(designer, report, database, dictionary, newConnection, connector.Name, ownerWindow);
        }

        /// <summary>
        /// Loads all Azure settings into window properties rather than text boxes. On acceptance
        /// the connection string comes from the window's ConnectionString property, so its format
        /// is set by the window, not built here.
        /// </summary>
        private static WinForms.DialogResult AzureBlobStorageDatabaseEdit(StiDesignerControl designer, StiReport report, StiAzureBlobStorageDatabase database, StiDictionary dictionary, bool newDatabase, string connectorName, System.Windows.Window ownerWindow)
        {
            var parentWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            var formDatabaseEdit = new StiAzureBlobStorageDatabaseEditWindow(designer, report, newDatabase ? null : database.Name);
            if (parentWindow != null) formDatabaseEdit.Owner = parentWindow;
            formDatabaseEdit.Title = newDatabase
                ? string.Format(Loc.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                : string.Format(Loc.Get("FormDatabaseEdit", "EditConnection"), connectorName);
            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.AccountKey = database.AccountKey;
            formDatabaseEdit.AccountName = database.AccountName;
            formDatabaseEdit.ContainerName = database.ContainerName;
            formDatabaseEdit.BlobName = database.BlobName;
            formDatabaseEdit.BlobContentType = database.BlobContentType;
            formDatabaseEdit.CodePage = database.CodePage;
            formDatabaseEdit.Delimiter = database.Delimiter;
            formDatabaseEdit.FirstRowIsHeader = database.FirstRowIsHeader;

            if (formDatabaseEdit.ShowDialog() == true)
            {
                // A difference in any of the eight source settings clears the cache, including
                // code page, delimiter and the header flag; only alias and name changes keep it.
                if (database.AccountKey != formDatabaseEdit.AccountKey ||
                    database.AccountName != formDatabaseEdit.AccountName ||
                    database.ContainerName != formDatabaseEdit.ContainerName ||
                    database.BlobName != formDatabaseEdit.BlobName ||
                    database.BlobContentType != formDatabaseEdit.BlobContentType ||
                    formDatabaseEdit.CodePage != database.CodePage ||
                    formDatabaseEdit.Delimiter != database.Delimiter ||
                    formDatabaseEdit.FirstRowIsHeader != database.FirstRowIsHeader)
                {
                    StiCacheCleaner.Clean(dictionary);
                }
                // Only ConnectionString carries the eight settings back; none of the individual
                // properties is assigned here.
                database.ConnectionString = formDatabaseEdit.ConnectionString;

                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion

        #region UniversalDatabaseEdit
        /// <summary>
        /// Generic SQL window whose title comes from a switch over the runtime type name instead of
        /// from a connector, and which offers no adapter download.
        /// </summary>
        public static WinForms.DialogResult UniversalDatabaseEdit(StiDesignerControl designer, StiReport report, StiSqlDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            // A database that is no SQL one (e.g. an undefined database) has nothing this window
            // edits, so nothing opens and the edit is cancelled.
            if (database == null) return WinForms.DialogResult.Cancel;

            var parentWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            // The initializer makes the root window the owner, and the next step replaces it
            // whenever parentWindow is non-null, so an explicit ownerWindow wins.
            StiCloudSqlDatabaseEditWindow formDatabaseEdit = new StiCloudSqlDatabaseEditWindow(designer, database, newDatabase ? null : database.Name)
            {
                Owner = designer.Parameters.GetRootWindow()
            };

            if (parentWindow != null) formDatabaseEdit.Owner = parentWindow;

            string captionNew = null;
            string captionEdit = null;

            // Compares the namespace-qualified name from GetType().ToString() exactly. A name not
            // listed matches no case and leaves both captions null.
            switch (database.GetType().ToString())
            {
                case "Stimulsoft.Report.DB2Database":
                    captionEdit = Loc.Get("FormDatabaseEdit", "DB2Edit");
                    captionNew = Loc.Get("FormDatabaseEdit", "DB2New");
                    break;
                case "Stimulsoft.Report.FirebirdDatabase":
                    captionEdit = Loc.Get("FormDatabaseEdit", "FirebirdEdit");
                    captionNew = Loc.Get("FormDatabaseEdit", "FirebirdNew");
                    break;
                case "Stimulsoft.Report.InformixDatabase":
                    captionEdit = Loc.Get("FormDatabaseEdit", "InformixEdit");
                    captionNew = Loc.Get("FormDatabaseEdit", "InformixNew");
                    break;
                case "Stimulsoft.Report.MySqlDatabase":
                    captionEdit = Loc.Get("FormDatabaseEdit", "MySQLEdit");
                    captionNew = Loc.Get("FormDatabaseEdit", "MySQLNew");
                    break;
                case "Stimulsoft.Report.OracleClient":
                    captionEdit = Loc.Get("FormDatabaseEdit", "OracleEdit");
                    captionNew = Loc.Get("FormDatabaseEdit", "OracleNew");
                    break;
                case "Stimulsoft.Report.OracleODP":
                    captionEdit = Loc.Get("FormDatabaseEdit", "OracleODPEdit");
                    captionNew = Loc.Get("FormDatabaseEdit", "OracleODPNew");
                    break;
                case "Stimulsoft.Report.PostgreSQL":
                    captionEdit = Loc.Get("FormDatabaseEdit", "PostgreSQLEdit");
                    captionNew = Loc.Get("FormDatabaseEdit", "PostgreSQLNew");
                    break;
                case "Stimulsoft.Report.SqlCeDatabase":
                    captionEdit = Loc.Get("FormDatabaseEdit", "SqlCeEdit");
                    captionNew = Loc.Get("FormDatabaseEdit", "SqlCeNew");
                    break;
                case "Stimulsoft.Report.SQLiteDatabase":
                    captionEdit = Loc.Get("FormDatabaseEdit", "SQLiteEdit");
                    captionNew = Loc.Get("FormDatabaseEdit", "SQLiteNew");
                    break;
                case "Stimulsoft.Report.UniDirectDatabase":
                    captionEdit = Loc.Get("FormDatabaseEdit", "UniDirectEdit");
                    captionNew = Loc.Get("FormDatabaseEdit", "UniDirectNew");
                    break;
                case "Stimulsoft.Report.VistaDBDatabase":
                    captionEdit = Loc.Get("FormDatabaseEdit", "VistaDBEdit");
                    captionNew = Loc.Get("FormDatabaseEdit", "VistaDBNew");
                    break;
            }

            // Unmatched types get fixed English captions, which do not pass through localization.
            if (captionEdit == null) captionEdit = "Edit Database";
            if (captionNew == null) captionNew = "New Database";

            formDatabaseEdit.Title = newDatabase ? captionNew : captionEdit;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.textBoxConnectionString.Text = database.ConnectionString;
            formDatabaseEdit.checkBoxPromptUserNameAndPassword.IsChecked = database.PromptUserNameAndPassword;
            // OData databases show the V3 box ticked only when Version is V3.
            if (database is StiODataDatabase)
                formDatabaseEdit.checkBoxODataV3.IsChecked = (((StiODataDatabase)database).Version == StiODataVersion.V3);

            // A null report falls back to the designer's current report, whose dictionary then
            // does the rename.
            var _report = report ?? designer.Report;

            if (formDatabaseEdit.ShowDialog() == true)
            {
                // This editor renames through the dictionary and sets Name directly after the
                // dialog. It also writes the prompt and OData options but doesn't touch the recent
                // connections.
                _report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);
                database.Name = formDatabaseEdit.textBoxName.Text;
                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                database.ConnectionString = formDatabaseEdit.textBoxConnectionString.Text;
                // A null IsChecked is stored as false.
                database.PromptUserNameAndPassword = formDatabaseEdit.checkBoxPromptUserNameAndPassword.IsChecked ?? false;
                // Unticked means V4. An OData database holding any version other than V3 opens
                // unticked and, once accepted, is saved as V4.
                if (database is StiODataDatabase)
                    ((StiODataDatabase)database).Version = (formDatabaseEdit.checkBoxODataV3.IsChecked == true) ? StiODataVersion.V3 : StiODataVersion.V4;

                return WinForms.DialogResult.OK;
            }

            return WinForms.DialogResult.Cancel;
        }
        #endregion

        #region GoogleAnalyticsEdit
        /// <summary>
        /// Entry point for Google Analytics connections. It first offers a download of a missing
        /// adapter package, then opens the edit window titled with the name of whichever connector
        /// is current afterwards.
        /// </summary>
        public static WinForms.DialogResult GoogleAnalyticsEdit(StiDesignerControl designer, StiReport report, StiGoogleAnalyticsDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var connector = database.CreateConnector();
            var connectors = connector.GetFamilyConnectors();

            // The download offer needs all three conditions: the connector reports IsAvailable
            // false, GetFamilyConnectors returned a list, and an account is set. Otherwise the
            // window opens straight away with the first connector's name.
            if ((!connector.IsAvailable) && (connectors != null) && StiAccountSettings.CurrentAccount != null)
            {
                // True when at least one family connector lists NuGet packages. An empty list
                // gives false, and no download window is shown.
                bool accountAvailable = connectors.FirstOrDefault(x => x.NuGetPackages != null) != null;

                if (accountAvailable)
                {
                    // The NuGet window comes from the current account's AccountCreater and is
                    // shown with the designer's root window handle as its parent.
                    IStiNuGetWindow window = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);

                    window.ShowDialog(designer.Parameters.GetRootWindowHandle());

                    // Only a completed download resets the old connector's settings and rebuilds
                    // one from the database's current connection string. After a cancelled window
                    // the original connector and its name stay.
                    if (window.IsDownloaded)
                    {
                        connector.ResetSettings();
                        connector = database.CreateNoSqlConnector(database.ConnectionString);
                    }
                }
            }

            return ShowGoogleAnalyticsDatabaseEdit(designer, report, database, newDatabase, ownerWindow, connector.Name);
        }

        /// <summary>
        /// The window's owner is the designer's root window. All source settings travel through
        /// window properties, and the accepted connection string is read from the window's
        /// ConnectionString.
        /// </summary>
        private static WinForms.DialogResult ShowGoogleAnalyticsDatabaseEdit(StiDesignerControl designer, StiReport report, StiGoogleAnalyticsDatabase database, bool newDatabase, System.Windows.Window ownerWindow, string connectorName)
        {
            var formDatabaseEdit = new StiCloudGoogleAnalyticsDatabaseEditWindow(designer, newDatabase ? null : database.Name)
            {
                Owner = designer.Parameters.GetRootWindow()
            };

            formDatabaseEdit.Title = newDatabase
                ? string.Format(Loc.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                : string.Format(Loc.Get("FormDatabaseEdit", "EditConnection"), connectorName);

            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.Base64EncodedAuthSecret = database.Base64EncodedAuthSecret;
            formDatabaseEdit.AccountId = database.AccountId;
            formDatabaseEdit.PropertyId = database.PropertyId;
            formDatabaseEdit.ViewId = database.ViewId;
            formDatabaseEdit.Metrics = database.Metrics;
            formDatabaseEdit.Dimensions = database.Dimensions;
            formDatabaseEdit.StartDate = database.StartDate;
            formDatabaseEdit.EndDate = database.EndDate;

            if (formDatabaseEdit.ShowDialog() == true)
            {
                // Eight source settings are compared with the database, and any difference clears
                // the cache of report.Dictionary. The report must be non-null here, since this
                // editor has no fallback to designer.Report.
                if (database.Base64EncodedAuthSecret != formDatabaseEdit.Base64EncodedAuthSecret ||
                    database.AccountId != formDatabaseEdit.AccountId ||
                    database.PropertyId != formDatabaseEdit.PropertyId ||
                    database.ViewId != formDatabaseEdit.ViewId ||
                    database.Metrics != formDatabaseEdit.Metrics ||
                    database.Dimensions != formDatabaseEdit.Dimensions ||
                    database.StartDate != formDatabaseEdit.StartDate ||
                    database.EndDate != formDatabaseEdit.EndDate)
                {
                    StiCacheCleaner.Clean(report.Dictionary);
                }
                // The window's ConnectionString is the only carrier of the eight settings; the
                // individual properties are not assigned here.
                database.ConnectionString = database.ConnectionString = formDatabaseEdit.ConnectionString;
                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion

        #region FirebaseEdit
        /// <summary>
        /// Firebase connections go through the same adapter check as the Google Analytics editor; a
        /// completed download yields a rebuilt NoSQL connector whose name titles the window.
        /// </summary>
        public static WinForms.DialogResult FirebaseEdit(StiDesignerControl designer, StiReport report, StiFirebaseDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var connector = database.CreateConnector();
            var connectors = connector.GetFamilyConnectors();

            if ((!connector.IsAvailable) && (connectors != null) && StiAccountSettings.CurrentAccount != null)
            { 
                bool accountAvailable = connectors.FirstOrDefault(x => x.NuGetPackages != null) != null;

                if (accountAvailable)
                {
                    IStiNuGetWindow window = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);

                    window.ShowDialog(designer.Parameters.GetRootWindowHandle());

                    if (window.IsDownloaded)
                    {
                        connector.ResetSettings();
                        connector = database.CreateNoSqlConnector(database.ConnectionString);
                    }
                }
            }

            return ShowFirebaseDatabaseEdit(designer, report, database, newDatabase, ownerWindow, connector.Name);
        }

        /// <summary>
        /// Reads AuthSecret and BasePath into text boxes and writes them back only through a
        /// connection string built here. The report must be non-null, as its dictionary is used
        /// without fallback.
        /// </summary>
        private static WinForms.DialogResult ShowFirebaseDatabaseEdit(StiDesignerControl designer, StiReport report, StiFirebaseDatabase database, bool newDatabase, System.Windows.Window ownerWindow, string connectorName)
        {
            var formDatabaseEdit = new StiCloudFirebaseDatabaseEditWindow(designer, report, newDatabase ? null : database.Name)
            {
                Owner = designer.Parameters.GetRootWindow()
            };

            formDatabaseEdit.Title = newDatabase
                ? string.Format(Loc.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                : string.Format(Loc.Get("FormDatabaseEdit", "EditConnection"), connectorName);
            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.textBoxAuthSecret.Text = database.AuthSecret;
            formDatabaseEdit.textBoxBasePath.Text = database.BasePath;

            if (formDatabaseEdit.ShowDialog() == true)
            {
                // A different secret or base path clears the report's cached data; alias or name
                // changes do not.
                if (database.AuthSecret != formDatabaseEdit.textBoxAuthSecret.Text ||
                    database.BasePath != formDatabaseEdit.textBoxBasePath.Text)
                {
                    StiCacheCleaner.Clean(report.Dictionary);
                }

                // Keys appear in fixed order with the box texts as typed: secret s1 and path p1
                // give AuthSecret=s1;BasePath=p1.
                string connectionString =
                    $"AuthSecret={formDatabaseEdit.textBoxAuthSecret.Text}" +
                    $";BasePath={formDatabaseEdit.textBoxBasePath.Text}";

                database.ConnectionString = connectionString;
                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion

        #region GraphQLEdit
        /// <summary>
        /// GraphQL entry point: the same adapter check as the other cloud editors, then the name of
        /// the current connector, possibly a rebuilt NoSQL one, becomes the title.
        /// </summary>
        public static WinForms.DialogResult GraphQLEdit(StiDesignerControl designer, StiReport report, StiGraphQLDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var connector = database.CreateConnector();
            var connectors = connector.GetFamilyConnectors();

            if ((!connector.IsAvailable) && (connectors != null) && StiAccountSettings.CurrentAccount != null)
            {
                bool accountAvailable = connectors.FirstOrDefault(x => x.NuGetPackages != null) != null;

                if (accountAvailable)
                {
                    IStiNuGetWindow window = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);

                    window.ShowDialog(designer.Parameters.GetRootWindowHandle());

                    if (window.IsDownloaded)
                    {
                        connector.ResetSettings();
                        connector = database.CreateNoSqlConnector(database.ConnectionString);
                    }
                }
            }

            return ShowGraphQLDatabaseEdit(designer, report, database, newDatabase, ownerWindow, connector.Name);
        }

        /// <summary>
        /// Loads query, endpoint and packed headers into the window and, on acceptance, rebuilds
        /// the connection string from them. The report must be non-null.
        /// </summary>
        private static WinForms.DialogResult ShowGraphQLDatabaseEdit(StiDesignerControl designer, StiReport report, StiGraphQLDatabase database, bool newDatabase, System.Windows.Window ownerWindow, string connectorName)
        {
            var formDatabaseEdit = new StiGraphQLDatabaseEditWindow(designer, report, newDatabase ? null : database.Name)
            {
                Owner = designer.Parameters.GetRootWindow()
            };

            formDatabaseEdit.Title = newDatabase
                ? string.Format(Loc.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                : string.Format(Loc.Get("FormDatabaseEdit", "EditConnection"), connectorName);
            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.textBoxQuery.Text = database.Query;
            formDatabaseEdit.textBoxUrl.Text = database.EndPoint;
            // Headers go to the window in the packed form returned by GetHeadersPacked, and the
            // window's Headers value comes back in that same form.
            formDatabaseEdit.Headers = database.GetHeadersPacked();

            if (formDatabaseEdit.ShowDialog() == true)
            {
                // Headers are read once, and that value serves both the change check and the
                // connection string, so both use the same value.
                var headers = formDatabaseEdit.Headers;
                if (database.Query != formDatabaseEdit.textBoxQuery.Text ||
                    database.EndPoint != formDatabaseEdit.textBoxUrl.Text ||
                    database.GetHeadersPacked() != headers)
                {
                    StiCacheCleaner.Clean(report.Dictionary);
                }

                // Endpoint u1, query q1 and headers h1 give EndPoint=u1;Query=q1;Headers=h1.
                var connectionString =
                    $"EndPoint={formDatabaseEdit.textBoxUrl.Text}" +
                    $";Query={formDatabaseEdit.textBoxQuery.Text}" +
                    $";Headers={headers}";
                
                database.ConnectionString = connectionString;
                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion

        #region BigQueryEdit

        /// <summary>
        /// BigQuery entry point: the adapter check mirrors the one in GoogleAnalyticsEdit, then the
        /// edit window opens with the current connector's name.
        /// </summary>
        public static WinForms.DialogResult BigQueryEdit(StiDesignerControl designer, StiReport report, StiBigQueryDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var connector = database.CreateConnector();
            var connectors = connector.GetFamilyConnectors();

            if ((!connector.IsAvailable) && (connectors != null) && StiAccountSettings.CurrentAccount != null)
            {
                bool accountAvailable = connectors.FirstOrDefault(x => x.NuGetPackages != null) != null;

                if (accountAvailable)
                {
                    IStiNuGetWindow window = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);

                    window.ShowDialog(designer.Parameters.GetRootWindowHandle());

                    if (window.IsDownloaded)
                    {
                        connector.ResetSettings();
                        connector = database.CreateNoSqlConnector(database.ConnectionString);
                    }
                }
            }
            return ShowBigQueryDatabaseEdit(designer, report, database, newDatabase, ownerWindow, connector.Name);
        }

        /// <summary>
        /// The owner is the designer's root window. The auth secret travels through a window
        /// property, while project and dataset go through text boxes.
        /// </summary>
        private static WinForms.DialogResult ShowBigQueryDatabaseEdit(StiDesignerControl designer, StiReport report, StiBigQueryDatabase database, bool newDatabase, System.Windows.Window ownerWindow, string connectorName)
        {
            var formDatabaseEdit = new StiCloudBigQueryDatabaseEditWindow(designer, newDatabase
                ? null
                : database.Name)
            {
                Owner = designer.Parameters.GetRootWindow()
            };

            formDatabaseEdit.Title = newDatabase
                ? string.Format(Loc.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                : string.Format(Loc.Get("FormDatabaseEdit", "EditConnection"), connectorName);
            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.Base64EncodedAuthSecret = database.Base64EncodedAuthSecret;
            formDatabaseEdit.tbProjectId.Text = database.ProjectId;
            formDatabaseEdit.tbDatasetId.Text = database.DatasetId;

            if (formDatabaseEdit.ShowDialog() == true)
            {
                // Any change among auth secret, project and dataset clears the report's cache. The
                // report must be non-null.
                if (database.Base64EncodedAuthSecret != formDatabaseEdit.Base64EncodedAuthSecret ||
                    database.ProjectId != formDatabaseEdit.tbProjectId.Text ||
                    database.DatasetId != formDatabaseEdit.tbDatasetId.Text)
                {
                    StiCacheCleaner.Clean(report.Dictionary);
                }

                // Secret b1, project p1 and dataset d1 produce
                // Base64EncodedAuthSecret=b1;ProjectId=p1;DatasetId=d1.
                var connectionString =
                    $"Base64EncodedAuthSecret={formDatabaseEdit.Base64EncodedAuthSecret}" +
                    $";ProjectId={formDatabaseEdit.tbProjectId.Text}" +
                    $";DatasetId={formDatabaseEdit.tbDatasetId.Text}";
                    
                database.ConnectionString = connectionString;
                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }

                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion

        #region CsvDatabaseEdit
        /// <summary>
        /// Edits a CSV file source directly through its properties, without a connector or adapter
        /// check, and titles the window with the fixed text CSV.
        /// </summary>
        public static WinForms.DialogResult CsvDatabaseEdit(StiDesignerControl designer, StiReport report, StiCsvDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var parentWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            StiCloudCsvDatabaseEditWindow formDatabaseEdit = new StiCloudCsvDatabaseEditWindow(designer, report, newDatabase
                ? null
                : database.Name)
            {
                Owner = designer.Parameters.GetRootWindow()
            };

            // Replaces the root-window owner from the initializer whenever parentWindow is
            // non-null.
            if (parentWindow != null) formDatabaseEdit.Owner = parentWindow;
            formDatabaseEdit.Title = newDatabase 
                ? string.Format(Loc.Get("FormDatabaseEdit", "NewConnection"), "CSV") 
                : string.Format(Loc.Get("FormDatabaseEdit", "EditConnection"), "CSV");
            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.textBoxPathData.Text = database.PathData;
            // Separator and code page go through window properties, and the path goes through a
            // text box.
            formDatabaseEdit.Separator = database.Separator;
            formDatabaseEdit.CodePage = database.CodePage;

            if (formDatabaseEdit.ShowDialog() == true)
            {
                // The window may hand back an XML database instead of CSV settings. It is then
                // passed to the dictionary panel service's MoveToResourceXmlDatabase and OK is
                // returned at once. The CSV database keeps its old values, is not renamed and is
                // not added to the recent list. Without a panel service this code passes the XML
                // database nowhere, yet still returns OK.
                if (formDatabaseEdit.XmlDatabase != null)
                {
                    var dictionaryPanelService = designer?.DictionaryPanelService;
                    if (dictionaryPanelService != null)
                        dictionaryPanelService.MoveToResourceXmlDatabase = formDatabaseEdit.XmlDatabase;
                    return WinForms.DialogResult.OK;
                }

                // No cache clearing here: the fields are assigned directly, and the name goes
                // through the dictionary.
                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                database.PathData = formDatabaseEdit.textBoxPathData.Text;
                database.Separator = formDatabaseEdit.Separator;
                database.CodePage = formDatabaseEdit.CodePage;

                var _report = report ?? designer.Report;
                _report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }

                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion
        #region ExcelDatabaseEdit
        /// <summary>
        /// Edits an Excel source, covering only path and header flag, with no connector, adapter
        /// check or cache clearing.
        /// </summary>
        public static WinForms.DialogResult ExcelDatabaseEdit(StiDesignerControl designer, StiReport report, StiExcelDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var parentWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            // Owner and title are set in the initializer; a non-null parentWindow then replaces
            // the owner.
            StiCloudExcelDatabaseEditWindow formDatabaseEdit = new StiCloudExcelDatabaseEditWindow(designer, report, newDatabase ? null : database.Name)
            {
                Owner = designer.Parameters.GetRootWindow(),
                Title = newDatabase
                    ? string.Format(Loc.Get("FormDatabaseEdit", "NewConnection"), "Excel")
                    : string.Format(Loc.Get("FormDatabaseEdit", "EditConnection"), "Excel")
            };

            if (parentWindow != null) formDatabaseEdit.Owner = parentWindow;

            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.textBoxPathData.Text = database.PathData;
            formDatabaseEdit.checkBoxFirstRowIsHeader.IsChecked = database.FirstRowIsHeader;

            if (formDatabaseEdit.ShowDialog() == true)
            {
                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                database.PathData = formDatabaseEdit.textBoxPathData.Text;
                // A null IsChecked stores false.
                database.FirstRowIsHeader = formDatabaseEdit.checkBoxFirstRowIsHeader.IsChecked ?? false;

                var _report = report ?? designer.Report;
                _report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }

                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion

        #region NoSqlDatabaseEdit
        /// <summary>
        /// Unlike the cloud editors, the connector here is built with CreateNoSqlConnector from the
        /// database's current connection string, both at first and after a download.
        /// </summary>
        public static WinForms.DialogResult NoSqlDatabaseEdit(StiDesignerControl designer, StiReport report, StiNoSqlDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var connector = database.CreateNoSqlConnector(database.ConnectionString);
            var connectors = connector.GetFamilyConnectors();

            if ((!connector.IsAvailable) && (connectors != null) && StiAccountSettings.CurrentAccount != null)
            {
                bool accountAvailable = connectors.FirstOrDefault(x => x.NuGetPackages != null) != null;

                if (accountAvailable)
                {
                    IStiNuGetWindow window = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);

                    window.ShowDialog(designer.Parameters.GetRootWindowHandle());

                    if (window.IsDownloaded)
                    {
                        connector.ResetSettings();
                        connector = database.CreateNoSqlConnector(database.ConnectionString);
                    }
                }
            }

            var parentWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            // The window receives the database object itself, and no separate new-or-edit name is
            // passed.
            StiCloudNoSqlDatabaseEditWindow formDatabaseEdit = new StiCloudNoSqlDatabaseEditWindow(designer, database)
            {
                Title = newDatabase 
                    ? string.Format(Loc.Get("FormDatabaseEdit", "NewConnection"), connector.Name) 
                    : string.Format(Loc.Get("FormDatabaseEdit", "EditConnection"), connector.Name)
            };
            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.textBoxConnectionString.Text = database.ConnectionString;
            formDatabaseEdit.checkBoxPromptUserNameAndPassword.IsChecked = database.PromptUserNameAndPassword;

            // The owner is set after the fields are filled; it only has to be in place before
            // ShowDialog.
            if (parentWindow != null) formDatabaseEdit.Owner = parentWindow;

            if (formDatabaseEdit.ShowDialog() == true)
            {
                // Only alias, connection string and prompt flag are written back, with no cache
                // clearing; the name then goes through the dictionary.
                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                database.ConnectionString = formDatabaseEdit.textBoxConnectionString.Text;
                database.PromptUserNameAndPassword = formDatabaseEdit.checkBoxPromptUserNameAndPassword.IsChecked ?? false;

                var _report = report ?? designer.Report;
                _report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }

                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion

        #region SqlDatabaseEdit
        /// <summary>
        /// Runs the account's NuGet downloader for the connector without a choice window. With no
        /// current account it returns at once and nothing is downloaded.
        /// </summary>
        private static async Task DownloadAdapterAsync(StiDesignerControl designer, StiDataConnector connector)
        {
            if (StiAccountSettings.CurrentAccount == null) return;

            var downloader = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetDownloader();
            await downloader.RunDownloaderAsync(connector, designer.Parameters.GetRootWindowHandle());
        }

        /// <summary>
        /// Entry point for SQL connections, and the only editor that can await work before its
        /// window opens.
        /// </summary>
        public static async System.Threading.Tasks.Task<WinForms.DialogResult> SqlDatabaseEditAsync(StiDesignerControl designer, StiReport report, StiSqlDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            // The connector comes from CreateSqlConnector with the current connection string, and
            // its name sets the title below.
            var connector = database.CreateSqlConnector(database.ConnectionString);
            var connectors = connector.GetFamilyConnectors();

            if ((!connector.IsAvailable) && (connectors != null) && StiAccountSettings.CurrentAccount != null) 
            {
                bool accountAvailable = connectors.FirstOrDefault(x => x.NuGetPackages != null) != null;

                if (accountAvailable)
                {
                    // Beginner and BI Creator designer modes, or a family of exactly one
                    // connector, download directly through DownloadAdapterAsync; otherwise the
                    // user picks in the NuGet window. For example a family of two, with neither
                    // mode set, shows the window.
                    if (StiOptions.Designer.IsBeginnerDesigner || StiOptions.Designer.IsBICreatorDesigner || connectors.Length == 1)
                    {
                        // After this direct path the connector is not rebuilt, so the title uses
                        // the connector created at the start.
                        await DownloadAdapterAsync(designer, connector);
                    }
                    else
                    {
                        IStiNuGetWindow window = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);

                        window.ShowDialog(designer.Parameters.GetRootWindowHandle());

                        // Only a completed download from the window resets the connector and
                        // rebuilds it from the current connection string.
                        if (window.IsDownloaded)
                        {
                            connector.ResetSettings();
                            connector = database.CreateSqlConnector(database.ConnectionString);
                        }
                    }
                }
            }

            var parentWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            // The window receives the database and, for an existing connection, its current name.
            StiCloudSqlDatabaseEditWindow formDatabaseEdit = new StiCloudSqlDatabaseEditWindow(designer, database, newDatabase
                ? null
                : database.Name);
            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.textBoxConnectionString.Text = database.ConnectionString;
            formDatabaseEdit.checkBoxPromptUserNameAndPassword.IsChecked = database.PromptUserNameAndPassword;

            if (parentWindow != null) formDatabaseEdit.Owner = parentWindow;
            formDatabaseEdit.Title = newDatabase
                ? string.Format(Loc.Get("FormDatabaseEdit", "NewConnection"), connector.Name)
                : string.Format(Loc.Get("FormDatabaseEdit", "EditConnection"), connector.Name);

            // OData databases show the V3 box ticked only when Version is V3.
            if (database is StiODataDatabase)
                formDatabaseEdit.checkBoxODataV3.IsChecked = ((StiODataDatabase)database).Version == StiODataVersion.V3;

            // On acceptance alias, connection string and prompt flag are written, the name goes
            // through the dictionary, and for OData the V3 box gives V3 while anything else gives
            // V4. The recent list follows.
            if (formDatabaseEdit.ShowDialog() == true)
            {
                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                database.ConnectionString = formDatabaseEdit.textBoxConnectionString.Text;
                database.PromptUserNameAndPassword = formDatabaseEdit.checkBoxPromptUserNameAndPassword.IsChecked ?? false;

                // A null report falls back to the designer's current report.
                var _report = report ?? designer.Report;
                _report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                if (database is StiODataDatabase)
                    ((StiODataDatabase)database).Version = (formDatabaseEdit.checkBoxODataV3.IsChecked == true) ? StiODataVersion.V3 : StiODataVersion.V4;

                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }

                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion

        #region JsonDatabaseEdit
        /// <summary>
        /// Edits a JSON source, covering path and relation direction. Titles come from the JsonNew
        /// and JsonEdit texts with no connector name, and there is no cache clearing and no
        /// recent-list step.
        /// </summary>
        public static WinForms.DialogResult JsonDatabaseEdit(StiDesignerControl designer, StiReport report, StiJsonDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var parentWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            StiCloudJsonDatabaseEditWindow formDatabaseEdit = new StiCloudJsonDatabaseEditWindow(designer, report, newDatabase ? null : database.Name)
            {
                Title = newDatabase
                    ? Loc.Get("FormDatabaseEdit", "JsonNew")
                    : Loc.Get("FormDatabaseEdit", "JsonEdit")
            };

            if (parentWindow != null) formDatabaseEdit.Owner = parentWindow;

            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.textBoxPathData.Text = database.PathData;
            formDatabaseEdit.RelationDirection = database.RelationDirection;

            if (formDatabaseEdit.ShowDialog() == true)
            {
                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                database.PathData = formDatabaseEdit.textBoxPathData.Text;
                database.RelationDirection = formDatabaseEdit.RelationDirection;

                var _report = report ?? designer.Report;
                _report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion

        #region GisDatabaseEdit
        /// <summary>
        /// Edits a GIS source, covering path, separator and data type, titled from GisNew or
        /// GisEdit. Like the JSON editor it neither clears caches nor writes the recent list.
        /// </summary>
        public static WinForms.DialogResult GisDatabaseEdit(StiDesignerControl designer, StiReport report, StiGisDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var parentWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            StiCloudGisDatabaseEditWindow formDatabaseEdit = new StiCloudGisDatabaseEditWindow(designer, report, newDatabase ? null : database.Name)
            {
                Title = newDatabase
                    ? Loc.Get("FormDatabaseEdit", "GisNew")
                    : Loc.Get("FormDatabaseEdit", "GisEdit")
            };

            if (parentWindow != null) formDatabaseEdit.Owner = parentWindow;

            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.textBoxPathData.Text = database.PathData;
            formDatabaseEdit.Separator = database.Separator;
            formDatabaseEdit.DataType = database.DataType;

            if (formDatabaseEdit.ShowDialog() == true)
            {
                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                database.PathData = formDatabaseEdit.textBoxPathData.Text;
                database.Separator = formDatabaseEdit.Separator;
                database.DataType = formDatabaseEdit.DataType;

                var _report = report ?? designer.Report;
                _report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion

        #region XmlDatabaseEdit
        /// <summary>
        /// Edits an XML source with separate schema and data paths and an XML type chosen in a
        /// two-entry combo box.
        /// </summary>
        public static WinForms.DialogResult XmlDatabaseEdit(StiDesignerControl designer, StiReport report, StiXmlDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var parentWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            StiXmlDatabaseEditWindow formDatabaseEdit = new StiXmlDatabaseEditWindow(designer, report, newDatabase ? null : database.Name)
            {
                Title = newDatabase
                    ? Loc.Get("FormDatabaseEdit", "XmlNew")
                    : Loc.Get("FormDatabaseEdit", "XmlEdit")
            };

            if (parentWindow != null) formDatabaseEdit.Owner = parentWindow;

            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.textBoxPathSchema.Text = database.PathSchema;
            formDatabaseEdit.textBoxPathData.Text = database.PathData;
            // Index 0 stands for AdoNetXml; any other stored type shows index 1.
            formDatabaseEdit.comboBoxXmlType.SelectedIndex = (database.XmlType == StiXmlType.AdoNetXml) ? 0 : 1;

            if (formDatabaseEdit.ShowDialog() == true)
            {
                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                database.PathSchema = formDatabaseEdit.textBoxPathSchema.Text;
                database.PathData = formDatabaseEdit.textBoxPathData.Text;
                // Only index 0 reads back as AdoNetXml. Index 1, and -1 when nothing is selected,
                // both give Xml.
                database.XmlType = (formDatabaseEdit.comboBoxXmlType.SelectedIndex == 0) ? StiXmlType.AdoNetXml : StiXmlType.Xml;

                var _report = report ?? designer.Report;
                _report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }

                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion
        #region DBaseDatabaseEdit
        /// <summary>
        /// Edits a dBase source, covering path and code page, titled with the fixed name DBase.
        /// </summary>
        public static WinForms.DialogResult DBaseDatabaseEdit(StiDesignerControl designer, StiReport report, StiDBaseDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var parentWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            StiCloudDBaseDatabaseEditWindow formDatabaseEdit = new StiCloudDBaseDatabaseEditWindow(designer, report, newDatabase ? null : database.Name)
            {
                Title = newDatabase 
                    ? string.Format(Loc.Get("FormDatabaseEdit", "NewConnection"), "DBase")
                    : string.Format(Loc.Get("FormDatabaseEdit", "EditConnection"), "DBase")
            };

            if (parentWindow != null) formDatabaseEdit.Owner = parentWindow;

            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.textBoxPathData.Text = database.PathData;
            // The code page is preselected by matching the stored value against the combo's items;
            // on acceptance it is read back by index instead.
            formDatabaseEdit.comboBoxCodePage.SelectedItem = database.CodePage;

            if (formDatabaseEdit.ShowDialog() == true)
            {
                // As in the CSV editor, an XML database from the window goes to the panel service,
                // and OK is returned without touching this database or the recent list.
                if (formDatabaseEdit.XmlDatabase != null)
                {
                    var dictionaryPanelService = designer?.DictionaryPanelService;
                    if (dictionaryPanelService != null)
                        dictionaryPanelService.MoveToResourceXmlDatabase = formDatabaseEdit.XmlDatabase;
                    return WinForms.DialogResult.OK;
                }

                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                database.PathData = formDatabaseEdit.textBoxPathData.Text;
                // The selected index picks a row of StiDBaseHelper.CodePageCodes, and column 1 of
                // that row is the code page that gets stored. So the combo's items must stay in
                // the same order as the table's rows. With nothing selected the index is -1, and
                // the stored code page is kept.
                if (formDatabaseEdit.comboBoxCodePage.SelectedIndex >= 0)
                    database.CodePage = StiDBaseHelper.CodePageCodes[formDatabaseEdit.comboBoxCodePage.SelectedIndex, 1];

                var _report = report ?? designer.Report;
                _report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }

                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }
        #endregion

        /// <summary>
        /// Google Sheets editor. After the adapter check it stores client id, client secret and
        /// spreadsheet id as separate properties instead of composing a connection string.
        /// </summary>
        public static WinForms.DialogResult ShowGoogleSheetsDatabseEditForm(StiDesignerControl designer, StiReport report, StiGoogleSheetsDatabase database, bool newDatabase, System.Windows.Window ownerWindow)
        {
            var connector = database.CreateConnector();
            var connectors = connector.GetFamilyConnectors();

            if ((!connector.IsAvailable) && (connectors != null) && StiAccountSettings.CurrentAccount != null)
            {
                bool accountAvailable = connectors.FirstOrDefault(x => x.NuGetPackages != null) != null;

                if (accountAvailable)
                {
                    IStiNuGetWindow window = StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(connector);

                    window.ShowDialog(designer.Parameters.GetRootWindowHandle());

                    // A completed download resets the connector's settings but keeps the same
                    // connector, whose name goes into the title.
                    if (window.IsDownloaded)
                    {
                        connector.ResetSettings();
                    }
                }
            }

            // The fallback to designer.Report here also serves the cache clearing and rename
            // below.
            var _report = report ?? designer.Report;
            var parentWindow = ownerWindow ?? designer.Parameters.GetRootWindow();

            // This window is built from the report rather than from the designer.
            StiCloudGoogleSheetsDatabaseEditWindow formDatabaseEdit = new StiCloudGoogleSheetsDatabaseEditWindow(_report, newDatabase ? null : database.Name)
            {
                Title = newDatabase
                    ? string.Format(Loc.Get("FormDatabaseEdit", "NewConnection"), connector?.Name)
                    : string.Format(Loc.Get("FormDatabaseEdit", "EditConnection"), connector?.Name)
            };

            if (parentWindow != null) formDatabaseEdit.Owner = parentWindow;
            formDatabaseEdit.textBoxName.Text = database.Name;
            formDatabaseEdit.textBoxAlias.Text = database.Alias;
            formDatabaseEdit.textBoxClientId.Text = database.ClientId;
            formDatabaseEdit.textBoxClientSecret.Text = database.ClientSecret;
            formDatabaseEdit.textBoxSpreadsheetId.Text = database.SpreadsheetId;

            if (formDatabaseEdit.ShowDialog() == true)
            {
                // Any change among client id, secret and spreadsheet id clears the cache. The
                // comparison runs before the properties are overwritten, which it relies on.
                if (database.ClientId != formDatabaseEdit.textBoxClientId.Text || database.ClientSecret != formDatabaseEdit.textBoxClientSecret.Text ||
                    database.SpreadsheetId != formDatabaseEdit.textBoxSpreadsheetId.Text)
                {
                    StiCacheCleaner.Clean(_report.Dictionary);
                }

                database.Alias = formDatabaseEdit.textBoxAlias.Text;
                database.ClientId = formDatabaseEdit.textBoxClientId.Text;
                database.ClientSecret = formDatabaseEdit.textBoxClientSecret.Text;
                database.SpreadsheetId = formDatabaseEdit.textBoxSpreadsheetId.Text;

                _report.Dictionary.RenameDatabase(database, formDatabaseEdit.textBoxName.Text);

                if (StiRecentConnections.RecentConnections != null)
                {
                    StiRecentConnections.RecentConnections.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }

                return WinForms.DialogResult.OK;
            }
            else
                return WinForms.DialogResult.Cancel;
        }

        #region DataStoreAdapterEdit

        /// <summary>
        /// Opens the data store source window in edit mode, with false as the last constructor
        /// argument, and awaits StiModalDialogLauncher.ShowAsync. The result is the window's
        /// ResDialogResult read after that await, not the return value of a ShowDialog call.
        /// </summary>
        public static async System.Threading.Tasks.Task<bool> DataStoreAdapterEditAsync(StiDesignerControl designerControl, StiDataAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource, System.Windows.Window ownerWindow)
        {
            var parentWindow = ownerWindow ?? designerControl.Parameters.GetRootWindow();

            // The as cast gives null for any source that is no StiDataStoreSource, and that null
            // is passed to the window.
            StiDataStoreSourceEditWindow editWindow = new StiDataStoreSourceEditWindow(designerControl, dictionary, adapter, dataSource as StiDataStoreSource, false)
            {
                Title = Loc.Get("FormDictionaryDesigner", "DataSourceEdit"),
            };

            if (parentWindow != null) editWindow.Owner = parentWindow;

            await StiModalDialogLauncher.ShowAsync(editWindow);

            return editWindow.ResDialogResult;
        }

        #endregion

        #region DataStoreAdapterNew

        /// <summary>
        /// Same flow as DataStoreAdapterEditAsync, but with the mode flag true and the
        /// DataSourceNew title.
        /// </summary>
        public static async System.Threading.Tasks.Task<bool> DataStoreAdapterNewAsync(StiDesignerControl designerControl, StiDataAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource, System.Windows.Window ownerWindow)
        {
            var parentWindow = ownerWindow ?? designerControl.Parameters.GetRootWindow();

            StiDataStoreSourceEditWindow newWindow = new StiDataStoreSourceEditWindow(designerControl, dictionary, adapter, dataSource as StiDataStoreSource, true)
            {
                Title = Loc.Get("FormDictionaryDesigner", "DataSourceNew"),
            };

            if (parentWindow != null) newWindow.Owner = parentWindow;

            await StiModalDialogLauncher.ShowAsync(newWindow);

            return newWindow.ResDialogResult;
        }

        #endregion

        #region VirtualAdapter

        /// <summary>
        /// Shows the virtual source window owned by the designer's root window. A null dialog
        /// result becomes false through GetValueOrDefault.
        /// </summary>
        public static bool VirtualAdapterEdit(StiDesignerControl designerControl, StiVirtualAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource)
        {
            StiCloudVirtualSourceEditWindow EditWindow = new StiCloudVirtualSourceEditWindow(designerControl, dictionary, dataSource as StiVirtualSource)
            {
                Title = Loc.Get("FormDictionaryDesigner", "DataSourceEdit"),
                Owner = designerControl.Parameters.GetRootWindow()
            };

            return EditWindow.ShowDialog().GetValueOrDefault();
        }

        /// <summary>
        /// Creation variant: the owner follows ownerWindow first, and the title is wrapped by
        /// StiHint.CreateHint.
        /// </summary>
        public static bool VirtualAdapterNew(StiDesignerControl designerControl, StiDictionary dictionary, StiDataSource dataSource, System.Windows.Window ownerWindow)
        {
            var parentWindow = ownerWindow ?? designerControl.Parameters.GetRootWindow();

            var newWindow = new StiCloudVirtualSourceEditWindow(designerControl, dictionary, dataSource as StiVirtualSource)
            {
                Title = StiHint.CreateHint(Loc.Get("FormDictionaryDesigner", "DataSourceNew"))
            };

            if (parentWindow != null) newWindow.Owner = parentWindow;

            return newWindow.ShowDialog().GetValueOrDefault();
        }

        #endregion

        #region CrossTabAdapter

        /// <summary>
        /// Cross-tab source creation uses mode flag true and a hinted DataSourceNew title, and
        /// returns false for a null or false dialog result.
        /// </summary>
        public static bool CrossTabAdapterNew(StiDesignerControl designerControl, StiDictionary dictionary, StiDataSource dataSource, System.Windows.Window ownerWindow)
        {
            var parentWindow = ownerWindow ?? designerControl.Parameters.GetRootWindow();

            var newWindow = new StiCloudCrossTabDataSourceEditWindow(designerControl, dictionary, dataSource as StiCrossTabDataSource, true)
            {
                Title = StiHint.CreateHint(Loc.Get("FormDictionaryDesigner", "DataSourceNew"))
            };

            if (parentWindow != null) newWindow.Owner = parentWindow;

            return newWindow.ShowDialog().GetValueOrDefault();
        }

        /// <summary>
        /// Edit form of the cross-tab window, with mode flag false and a hinted DataSourceEdit
        /// title; otherwise it matches CrossTabAdapterNew.
        /// </summary>
        public static bool CrossTabAdapterEdit(StiDesignerControl designerControl, StiDictionary dictionary, StiDataSource dataSource, System.Windows.Window ownerWindow)
        {
            var parentWindow = ownerWindow ?? designerControl.Parameters.GetRootWindow();

            var newWindow = new StiCloudCrossTabDataSourceEditWindow(designerControl, dictionary, dataSource as StiCrossTabDataSource, false)
            {
                Title = StiHint.CreateHint(Loc.Get("FormDictionaryDesigner", "DataSourceEdit"))
            };

            if (parentWindow != null) newWindow.Owner = parentWindow;

            return newWindow.ShowDialog().GetValueOrDefault();
        }

        #endregion
    }
}
