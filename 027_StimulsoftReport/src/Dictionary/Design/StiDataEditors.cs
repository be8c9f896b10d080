/*
 * Opens modal designer dialogs that create or edit report data connections and data sources, then
 * writes the accepted values back into the connection object. Most connection editors share one
 * shape: build the form, make it owned by the designer, set a localized title, copy the object's
 * settings into the form, and after OK clear the data cache if a source setting changed, copy the
 * fields back, rename through the dictionary and save the connection to the recent list.
 * Connections that depend on a driver first check that its connector is available and may offer a
 * NuGet download. These have a synchronous and an async entry that both end in one shared private
 * dialog method. The data-source editors at the end only show a form and report whether it was
 * accepted.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Dictionary.OAuth;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary.Design
{
	/// <summary>
	/// Implements IStiDataEditors without any fields, so calls share no state through an instance.
	/// What they share is static: the recent-connections list, the cache cleaner and the current
	/// account setting.
	/// </summary>
	public sealed class StiDataEditors : IStiDataEditors
    {
        #region IStiDataEditors
        /// <summary>
        /// Edits a CSV file connection and returns the form's DialogResult. If the form produces an
        /// XmlDatabase, this CSV object is not changed. The XML database is handed to the
        /// dictionary panel service through MoveToResourceXmlDatabase instead, and only when the
        /// designer control is a StiDesignerControl that has that service.
        /// </summary>
        public DialogResult CsvDatabaseEdit(StiCsvDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            // The form receives the current name only when an existing connection is edited; a new
            // connection passes null. The using block disposes the form after its result has been
            // read.
            using (var form = new StiCsvDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name))
            {
                // Makes the designer control own the dialog. The null-conditional chain skips this
                // step when there is no report, designer or designer control.
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                // The localized pattern takes the type label as its format argument, so the same
                // resource text titles the CSV, dBase, Excel, DuckDB and connector-named editors
                // alike.
                form.Text = newDatabase
                    ? string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), "CSV")
                    : string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), "CSV");

                // The form starts from the object's current values. For a new connection these are
                // whatever the caller set on the fresh object.
                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;
                form.bePathData.Text = database.PathData;
                form.Separator = database.Separator;
                form.CodePage = database.CodePage;

                // Cancel or close leaves the database untouched. The return value at the end still
                // reports which button the user chose.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Create file database from xml database
                    if (form.XmlDatabase != null)
                    {
                        // The pattern match both tests and casts the designer control. With no
                        // designer, or a control of another type, the XML database from the form
                        // is not handed on anywhere.
                        if (dictionary.Report.Designer != null && dictionary.Report.Designer.DesignerControl is StiDesignerControl designer)
                        {
                            var panelService = StiDictionaryPanelService.GetService(designer);
                            if (panelService != null)
                                panelService.MoveToResourceXmlDatabase = form.XmlDatabase;
                        }
                    }
                    else
                    {
                        // This comparison has to run before PathData is overwritten below. After
                        // the assignment the old and new paths would always match, and cached data
                        // read from the previous file would not be cleared.
                        if (database.PathData != form.bePathData.Text)
                            StiCacheCleaner.Clean(dictionary);

                        // Alias, path, code page and separator are copied back only on the non-XML
                        // branch, so a conversion to XML leaves every CSV setting as it was.
                        database.Alias = form.tbAlias.Text;
                        database.PathData = form.bePathData.Text;
                        database.CodePage = form.CodePage;
                        database.Separator = form.Separator;
                        // The stored schema described the previous file, so it is cleared on every
                        // accepted edit, even when no field changed.
                        database.DataSchema = null;
                        // The name change goes through the dictionary rather than being set on the
                        // object, and it comes after every other property has been copied back.
                        dictionary.RenameDatabase(database, form.tbName.Text);

                        // The null-conditional skips saving when no recent list is loaded.
                        // Afterward the static reference is set to null, so the list object used
                        // here is not kept for later callers.
                        StiRecentConnections.RecentConnections?.AddAndSave(database);
                        StiRecentConnections.RecentConnections = null;
                    }
                }
                // DialogResult is read inside the using block, before the form is disposed. On the
                // XML branch it is still OK, even though this database did not change.
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Follows the CSV editor's flow for a dBase file connection, without a separator setting.
        /// An XmlDatabase produced by the form is passed to the dictionary panel instead of
        /// changing this object.
        /// </summary>
        public DialogResult DBaseDatabaseEdit(StiDBaseDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            using (var form = new StiDBaseDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase
                    ? string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), "DBase")
                    : string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), "DBase");

                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;
                form.bePathData.Text = database.PathData;
                form.CodePage = database.CodePage;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Create file database from xml database
                    if (form.XmlDatabase != null)
                    {
                        // Same hand-off as in the CSV editor: the XML database reaches the panel
                        // service only when the designer control is a StiDesignerControl and
                        // GetService finds a service for it.
                        if (dictionary.Report.Designer != null && dictionary.Report.Designer.DesignerControl is StiDesignerControl designer)
                        {
                            var panelService = StiDictionaryPanelService.GetService(designer);
                            if (panelService != null)
                                panelService.MoveToResourceXmlDatabase = form.XmlDatabase;
                        }
                    }
                    else
                    {
                        // As in the CSV editor, the cache is cleaned only when the path differs,
                        // and the check must run before the new path is stored on the line below.
                        if (database.PathData != form.bePathData.Text)
                            StiCacheCleaner.Clean(dictionary);

                        database.Alias = form.tbAlias.Text;
                        database.PathData = form.bePathData.Text;
                        database.CodePage = form.CodePage;
                        database.DataSchema = null;
                        dictionary.RenameDatabase(database, form.tbName.Text);

                        StiRecentConnections.RecentConnections?.AddAndSave(database);
                        StiRecentConnections.RecentConnections = null;
                    }
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Edits an Excel file connection. Unlike the CSV and dBase editors there is no XML
        /// hand-off, so an accepted form always writes its values into this object.
        /// </summary>
        public DialogResult ExcelDatabaseEdit(StiExcelDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            using (var form = new StiExcelDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase
                    ? string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), "Excel")
                    : string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), "Excel");

                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;
                form.bePathData.Text = database.PathData;
                // The checkbox is filled from FirstRowIsHeader and written back on OK together
                // with the path and alias.
                form.checkBoxFirstRowIsHeader.Checked = database.FirstRowIsHeader;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The first cleaning is tied to a path change and happens before PathData is
                    // reassigned.
                    if (database.PathData != form.bePathData.Text)
                        StiCacheCleaner.Clean(dictionary);

                    database.Alias = form.tbAlias.Text;
                    database.PathData = form.bePathData.Text;
                    database.FirstRowIsHeader = form.checkBoxFirstRowIsHeader.Checked;
                    database.DataSchema = null;
                    dictionary.RenameDatabase(database, form.tbName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;

                    // The cache is cleaned again after the rename and the recent-list update,
                    // whatever the path comparison found. An accepted Excel edit therefore always
                    // ends with a cleaned cache.
                    StiCacheCleaner.Clean(dictionary);
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Edits a JSON connection. Its title comes from the dedicated JsonNew and JsonEdit
        /// resource keys instead of the shared pattern, and the relation direction and headers are
        /// passed to and from the form.
        /// </summary>
        public DialogResult JsonDatabaseEdit(StiJsonDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            using (var form = new StiJsonDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase
                    ? StiLocalization.Get("FormDatabaseEdit", "JsonNew")
                    : StiLocalization.Get("FormDatabaseEdit", "JsonEdit");

                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;
                form.bePathData.Text = database.PathData;
                form.RelationDirection = database.RelationDirection;
                // Headers goes into the form as it is, and the form's Headers value replaces it on
                // OK, after the path check and before the rename.
                form.Headers = database.Headers;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // A changed path clears the cache. A change limited to headers or relation
                    // direction does not, though the schema is still reset below.
                    if (database.PathData != form.bePathData.Text)
                        StiCacheCleaner.Clean(dictionary);

                    database.Alias = form.tbAlias.Text;
                    database.PathData = form.bePathData.Text;
                    database.RelationDirection = form.RelationDirection;
                    database.Headers = form.Headers;
                    database.DataSchema = null;
                    dictionary.RenameDatabase(database, form.tbName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Edits a GIS connection with its separator and data type. The flow matches the JSON
        /// editor, including its own GisNew and GisEdit title keys.
        /// </summary>
        public DialogResult GisDatabaseEdit(StiGisDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            using (var form = new StiGisDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase
                    ? StiLocalization.Get("FormDatabaseEdit", "GisNew")
                    : StiLocalization.Get("FormDatabaseEdit", "GisEdit");

                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;
                form.bePathData.Text = database.PathData;
                form.Separator = database.Separator;
                form.DataType = database.DataType;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Only a path change triggers cache cleaning here. Separator and data type
                    // changes are copied back without it.
                    if (database.PathData != form.bePathData.Text)
                        StiCacheCleaner.Clean(dictionary);

                    database.Alias = form.tbAlias.Text;
                    database.PathData = form.bePathData.Text;
                    database.Separator = form.Separator;
                    database.DataType = form.DataType;
                    database.DataSchema = null;
                    dictionary.RenameDatabase(database, form.tbName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Edits a DuckDB connection, which keeps its file path inside the connection string
        /// instead of a PathData property. The path is parsed out for the form, and on OK the
        /// string is rebuilt from the edited path.
        /// </summary>
        public DialogResult DuckDbDatabaseEdit(StiDuckDbDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            using (var form = new StiDuckDbDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase
                    ? string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), "DuckDB")
                    : string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), "DuckDB");

                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;

                // Parse connection string to get DatabasePath
                StiDuckDbDatabase.ParseConnectionString(database.ConnectionString, out var dbPath, out _);
                // The path box is the only connection setting this dialog exposes. The second
                // value parsed above is discarded, and the string rebuilt below comes from the
                // path and a fixed true argument alone.
                form.bePathData.Text = dbPath;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    database.Alias = form.tbAlias.Text;

                    // Rebuild connection string from path
                    database.ConnectionString = StiDuckDbDatabase.BuildConnectionString(form.bePathData.Text, true);

                    // The dictionary rename comes after the rebuilt connection string is stored,
                    // as in the other editors.
                    dictionary.RenameDatabase(database, form.tbName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Synchronous entry for SQL connections. It first makes sure the connector's driver is
        /// usable, then either sends DuckDB objects to DuckDbDatabaseEdit or shows the general SQL
        /// dialog titled with the connector's name.
        /// </summary>
        public DialogResult SqlDatabaseEdit(StiSqlDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            // The connector is built from the current connection string, so its Name and
            // availability reflect the provider the object already uses.
            var connector = database.CreateSqlConnector(database.ConnectionString);
            // If GetFamilyConnectors returns null, no download or missing-package message is
            // offered, even for an unavailable driver.
            var connectors = connector.GetFamilyConnectors();
            // Nothing is offered when the connector is already available, so the usual edit goes
            // straight to the dialog.
            if (!connector.IsAvailable && connectors != null)
            {
                // With a current account the user may download the driver. Without an account,
                // only a message about the connector's package is shown.
                if (StiAccountSettings.CurrentAccount != null)
                {
                    // The download window opens only if at least one connector in the family lists
                    // NuGet packages. For example, a family of three connectors where none lists
                    // packages skips the window entirely.
                    bool isAvailable = connectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                    if (isAvailable && StiAdapterChecker.DownloadAdapterFromNugetWindow(dictionary.Report.Designer.DesignerControl as StiDesignerControl, connector))
                    {
                        // After a successful download the old connector is reset, and a new one is
                        // created from the same connection string. The dialog title then uses the
                        // rebuilt connector's Name.
                        connector.ResetSettings();
                        connector = database.CreateSqlConnector(database.ConnectionString);
                    }
                }
                else if (connector.NuGetPackages != null)
                {
                    // Only the first entry of the connector's package list is shown, even when it
                    // lists several.
                    var package = new StiNotFoundPackageProvider();
                    package.Show(connector.NuGetPackages.FirstOrDefault());
                }
            }

            // Dispatch to DuckDB-specific dialog if this is a DuckDB database
            if (database is StiDuckDbDatabase duckDb)
            {
                // The DuckDB test runs after the adapter check, so a DuckDB connection still gets
                // its driver offered before its path-based dialog opens. The connector's name is
                // not used on this branch.
                return this.DuckDbDatabaseEdit(duckDb, dictionary, newDatabase);
            }

            // Any other SQL type, OData included, goes to the shared dialog with the name of the
            // connector that exists after the check.
            return ShowSqlDatabaseEditForm(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Async counterpart of SqlDatabaseEdit. StiAdapterChecker.Run does the availability check
        /// and any download, and a handler rebuilds the connector when a NuGet adapter arrives.
        /// </summary>
        public async Task<DialogResult> SqlDatabaseEditAsync(StiSqlDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateSqlConnector(database.ConnectionString);

            var check = new StiAdapterChecker(dictionary.Report.Designer, connector);
            // The lambda captures the local connector variable itself. Reassigning it inside the
            // handler therefore changes what connector.Name returns after the await.
            check.AdapterFromNugetDownloaded += (a, b) =>
            {
                connector.ResetSettings();
                connector = database.CreateSqlConnector(database.ConnectionString);
            };
            // The dialog opens only after the check completes, so both the DuckDB dispatch and the
            // title see the final connector.
            await check.Run();

            // Dispatch to DuckDB-specific dialog if this is a DuckDB database
            if (database is StiDuckDbDatabase duckDb)
            {
                return this.DuckDbDatabaseEdit(duckDb, dictionary, newDatabase);
            }

            return ShowSqlDatabaseEditForm(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Shared dialog for general SQL connections. Unlike most editors it accepts a null
        /// dictionary: the form then gets a null report, and the name is set directly on the
        /// object.
        /// </summary>
        private DialogResult ShowSqlDatabaseEditForm(StiSqlDatabase database, StiDictionary dictionary, bool newDatabase, string connectorName)
        {
            using (var form = new StiSqlDatabaseEditForm(dictionary?.Report, database, newDatabase ? null : database.Name))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                if (newDatabase)
                    form.Text = string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName);
                else form.Text = string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);

                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;
                // The connection string is edited in a source-code style box through its
                // SourceCode property and read back the same way.
                form.textBoxConnectionString.SourceCode = database.ConnectionString;
                form.checkBoxPromptUserNameAndPassword.Checked = database.PromptUserNameAndPassword;
                // For OData, the version box starts at "3" when the version is V3 and at "4" for
                // any other value.
                if (database is StiODataDatabase)
                    form.comboBoxNumberVersion.SelectedText = ((StiODataDatabase)database).Version == StiODataVersion.V3 ? "3" : "4";

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The check compares raw text, so any textual change to the connection string,
                    // whitespace included, clears the cache.
                    if (database.ConnectionString != form.textBoxConnectionString.SourceCode)
                        StiCacheCleaner.Clean(dictionary);

                    database.Alias = form.tbAlias.Text;
                    database.ConnectionString = form.textBoxConnectionString.SourceCode;
                    database.PromptUserNameAndPassword = form.checkBoxPromptUserNameAndPassword.Checked;
                    // When reading back, only a selected item of "3" gives V3; "4" or any other
                    // item gives V4.
                    if (database is StiODataDatabase)
                        ((StiODataDatabase)database).Version = form.comboBoxNumberVersion.SelectedItem.ToString() == "3"
                            ? StiODataVersion.V3 : StiODataVersion.V4;

                    // A connection kept outside a report (the reports browser's) comes with no dictionary.
                    if (dictionary != null) dictionary.RenameDatabase(database, form.tbName.Text);
                    else database.Name = form.tbName.Text;

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Synchronous editor for Google Sheets connections. It uses the same availability check
        /// and NuGet offer as the SQL editor, creating the connector with a null argument both at
        /// the start and after a download.
        /// </summary>
        public DialogResult GoogleSheetsDatabaseEdit(StiGoogleSheetsDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);
            var connectors = connector.GetFamilyConnectors();
            if (!connector.IsAvailable && connectors != null)
            {
                if (StiAccountSettings.CurrentAccount != null)
                {
                    bool isAvailable = connectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                    if (isAvailable && StiAdapterChecker.DownloadAdapterFromNugetWindow(dictionary.Report.Designer.DesignerControl as StiDesignerControl, connector))
                    {
                        connector.ResetSettings();
                        connector = database.CreateConnector(null);
                    }
                }
                else if (connector.NuGetPackages != null)
                {
                    var package = new StiNotFoundPackageProvider();
                    package.Show(connector.NuGetPackages.FirstOrDefault());
                }
            }

            // The title uses the connector that exists after the optional download, which may be
            // the rebuilt one.
            return ShowGoogleSheetsDatabseEditForm(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Async counterpart. The handler rebuilds the connector with the same null argument used
        /// at the start, and the captured variable carries the new connector to the title.
        /// </summary>
        public async Task<DialogResult> GoogleSheetsDatabaseEditAsync(StiGoogleSheetsDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);

            var check = new StiAdapterChecker(dictionary.Report.Designer, connector);
            check.AdapterFromNugetDownloaded += (a, b) =>
            {
                connector.ResetSettings();
                connector = database.CreateConnector(null);
            };
            await check.Run();

            return ShowGoogleSheetsDatabseEditForm(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Unlike the other editors, this one fills no fields itself. The database goes to the form
        /// constructor, and only the results are copied back here on OK.
        /// </summary>
        private DialogResult ShowGoogleSheetsDatabseEditForm(StiGoogleSheetsDatabase database, StiDictionary dictionary, bool newDatabase, string connectorName)
        {
            using (var form = new StiGoogleSheetsDatabseEditForm(dictionary.Report, newDatabase ? null : database.Name, database))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase
                    ? string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                    : string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Client id, client secret and spreadsheet id are compared before being
                    // assigned, so a change to any of them clears the cache. A change limited to
                    // the alias or the header checkbox does not.
                    if (database.ClientId != form.textBoxClientId.Text || database.ClientSecret != form.textBoxClientSecret.Text
                        || database.SpreadsheetId != form.textBoxSpreadsheetId.Text)
                        StiCacheCleaner.Clean(dictionary);

                    database.Alias = form.tbAlias.Text;
                    database.ClientId = form.textBoxClientId.Text;
                    database.ClientSecret = form.textBoxClientSecret.Text;
                    database.SpreadsheetId = form.textBoxSpreadsheetId.Text;
                    database.FirstRowIsHeader = form.checkBoxFirstRowIsHeader.Checked;

                    dictionary.RenameDatabase(database, form.tbName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Edits a data.world connection with no adapter check. The connector is created only to
        /// supply the name for the title.
        /// </summary>
        public DialogResult DataWorldDatabaseEdit(StiDataWorldDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);

            return ShowDataWorldDatabaseEdit(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Async variant without an adapter checker. It waits 100 milliseconds and then shows the
        /// same dialog as the synchronous entry.
        /// </summary>
        public async Task<DialogResult> DataWorldDatabaseEditAsync(StiDataWorldDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);

            await Task.Delay(100);

            return ShowDataWorldDatabaseEdit(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// The form edits owner, database and token as separate boxes. On OK they are joined into
        /// the connection string rather than stored as separate properties.
        /// </summary>
        private DialogResult ShowDataWorldDatabaseEdit(StiDataWorldDatabase database, StiDictionary dictionary, bool newDatabase, string connectorName)
        {
            using (var form = new StiDataWorldDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase 
                    ? string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName) 
                    : string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);

                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;
                form.textBoxOwner.Text = database.Owner;
                form.textBoxDatabase.Text = database.Database;
                form.textBoxToken.Text = database.Token;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // With OAuth checked, a second form opens after the main one has already
                    // closed with OK. A token it returns replaces the typed one before the
                    // comparisons below.
                    if (form.checkBoxOAuthv2.Checked)
                    {
                        var formOAuthv2 = new StiDataWorldOAuthForm();

                        if (formOAuthv2.ShowDialog() == DialogResult.OK)
                        {
                            form.textBoxToken.Text = formOAuthv2.Token;
                        }
                        else if(!string.IsNullOrEmpty(formOAuthv2.Error) && !string.IsNullOrEmpty(formOAuthv2.Message))
                        {
                            StiMessageBox.Show(formOAuthv2.Message, formOAuthv2.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    // This comparison runs after the OAuth step, so a newly obtained token counts
                    // as a change and clears the cache.
                    if (database.Owner != form.textBoxOwner.Text || database.Database != form.textBoxDatabase.Text || database.Token != form.textBoxToken.Text)
                        StiCacheCleaner.Clean(dictionary);

                    // For example, owner "o1", database "d1" and token "t1" give
                    // "Owner=o1;Database=d1;Token=t1". Each value is inserted exactly as typed.
                    string connectionString = $"Owner={form.textBoxOwner.Text};Database={form.textBoxDatabase.Text};Token={form.textBoxToken.Text}";
                    database.ConnectionString = connectionString;
                    database.Alias = form.tbAlias.Text;

                    dictionary.RenameDatabase(database, form.tbName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Synchronous Firebase editor with no availability check. The connector is created only
        /// for its name.
        /// </summary>
        public DialogResult FirebaseDatabaseEdit(StiFirebaseDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);

            return ShowFirebaseDatabaseEdit(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Async variant with an adapter check. After a download the connector is rebuilt from the
        /// current connection string, while the first connector is created with null.
        /// </summary>
        public async Task<DialogResult> FirebaseDatabaseEditAsync(StiFirebaseDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);

            var check = new StiAdapterChecker(dictionary.Report.Designer, connector);
            check.AdapterFromNugetDownloaded += (a, b) =>
            {
                connector.ResetSettings();
                connector = database.CreateConnector(database.ConnectionString);
            };
            await check.Run();

            return ShowFirebaseDatabaseEdit(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Edits the auth secret and base path, and on OK writes them into the connection string
        /// together with the alias and name.
        /// </summary>
        private DialogResult ShowFirebaseDatabaseEdit(StiFirebaseDatabase database, StiDictionary dictionary, bool newDatabase, string connectorName)
        {
            using (var form = new StiFirebaseDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase 
                    ? string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName) 
                    : string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);

                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;
                form.textBoxAuthSecret.Text = database.AuthSecret;
                form.textBoxBasePath.Text = database.BasePath;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Both values are compared with the database's properties before the
                    // connection string is replaced, so either difference clears the cache.
                    if (database.AuthSecret != form.textBoxAuthSecret.Text || database.BasePath != form.textBoxBasePath.Text)
                        StiCacheCleaner.Clean(dictionary);

                    // With secret "s" and base path "p", the stored string is
                    // "AuthSecret=s;BasePath=p".
                    string connectionString = $"AuthSecret={form.textBoxAuthSecret.Text};BasePath={form.textBoxBasePath.Text}";
                    database.ConnectionString = connectionString;
                    database.Alias = form.tbAlias.Text;

                    dictionary.RenameDatabase(database, form.tbName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Synchronous GraphQL editor with no availability check. The connector only provides the
        /// title's name.
        /// </summary>
        public DialogResult GraphQLDatabaseEdit(StiGraphQLDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);

            return ShowGraphQLDatabaseEdit(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Async variant. A downloaded adapter leads to a connector rebuilt from the current
        /// connection string, and the captured variable carries it to the title.
        /// </summary>
        public async Task<DialogResult> GraphQLDatabaseEditAsync(StiGraphQLDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);

            var check = new StiAdapterChecker(dictionary.Report.Designer, connector);
            check.AdapterFromNugetDownloaded += (a, b) =>
            {
                connector.ResetSettings();
                connector = database.CreateConnector(database.ConnectionString);
            };
            await check.Run();

            return ShowGraphQLDatabaseEdit(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Edits the endpoint, query and headers of a GraphQL connection, and stores them on OK as
        /// one connection string.
        /// </summary>
        private DialogResult ShowGraphQLDatabaseEdit(StiGraphQLDatabase database, StiDictionary dictionary, bool newDatabase, string connectorName)
        {
            using (var form = new StiGraphQLDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase 
                    ? string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                    : string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);
                    
                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;
                form.textBoxQuery.Text = database.Query;
                form.textBoxUrl.Text = database.EndPoint;
                // Headers are exchanged with the form as one packed string from GetHeadersPacked.
                // The edited packed text is then embedded in the connection string unchanged.
                form.Headers = database.GetHeadersPacked();

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The cache is cleared when the query, the endpoint or the packed headers text
                    // differs. Because headers are compared as strings, identical text counts as
                    // no change.
                    if (database.Query != form.textBoxQuery.Text || database.EndPoint != form.textBoxUrl.Text || database.GetHeadersPacked() != form.Headers)
                        StiCacheCleaner.Clean(dictionary);

                    // For example, endpoint "e", query "q" and headers "h" give
                    // "EndPoint=e;Query=q;Headers=h".
                    string connectionString = $"EndPoint={form.textBoxUrl.Text};Query={form.textBoxQuery.Text};Headers={form.Headers}";
                    database.ConnectionString = connectionString;
                    database.Alias = form.tbAlias.Text;

                    dictionary.RenameDatabase(database, form.tbName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Synchronous BigQuery editor with no availability check. The connector only names the
        /// dialog.
        /// </summary>
        public DialogResult BigQueryDatabaseEdit(StiBigQueryDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);

            return ShowBigQueryDatabaseEdit(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Async variant. A downloaded adapter leads to a connector rebuilt from the current
        /// connection string before the dialog opens.
        /// </summary>
        public async Task<DialogResult> BigQueryDatabaseEditAsync(StiBigQueryDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);

            var check = new StiAdapterChecker(dictionary.Report.Designer, connector);
            check.AdapterFromNugetDownloaded += (a, b) =>
            {
                connector.ResetSettings();
                connector = database.CreateConnector(database.ConnectionString);
            };
            await check.Run();

            return ShowBigQueryDatabaseEdit(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Edits the auth secret, project id and dataset id, and on OK stores them as one
        /// connection string.
        /// </summary>
        private DialogResult ShowBigQueryDatabaseEdit(StiBigQueryDatabase database, StiDictionary dictionary, bool newDatabase, string connectorName)
        {
            using (var form = new StiBigQueryDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase
                    ? string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                    : string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);

                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;
                // The auth secret moves through the form's Base64EncodedAuthSecret property rather
                // than a text box, and is read back the same way.
                form.Base64EncodedAuthSecret = database.Base64EncodedAuthSecret;
                form.tbProjectId.Text = database.ProjectId;
                form.tbDatasetId.Text = database.DatasetId;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Any difference in secret, project or dataset clears the cache. The
                    // comparison reads the database properties before the connection string is
                    // replaced.
                    if (database.Base64EncodedAuthSecret != form.Base64EncodedAuthSecret
                        || database.ProjectId != form.tbProjectId.Text || database.DatasetId != form.tbDatasetId.Text)
                        StiCacheCleaner.Clean(dictionary);

                    // For example, secret "a", project "p" and dataset "d" give
                    // "Base64EncodedAuthSecret=a;ProjectId=p;DatasetId=d".
                    string connectionString = $"Base64EncodedAuthSecret={form.Base64EncodedAuthSecret};ProjectId={form.tbProjectId.Text};DatasetId={form.tbDatasetId.Text}";
                    database.ConnectionString = connectionString;
                    database.Alias = form.tbAlias.Text;

                    dictionary.RenameDatabase(database, form.tbName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Synchronous Google Analytics editor with no availability check. The connector only
        /// supplies the title's name.
        /// </summary>
        public DialogResult GoogleAnalyticsDatabaseEdit(StiGoogleAnalyticsDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);

            return ShowGoogleAnalyticsDatabaseEdit(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Async variant with the adapter check and a rebuild from the current connection string
        /// after a download.
        /// </summary>
        public async Task<DialogResult> GoogleAnalyticsDatabaseEditAsync(StiGoogleAnalyticsDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);

            var check = new StiAdapterChecker(dictionary.Report.Designer, connector);
            check.AdapterFromNugetDownloaded += (a, b) =>
            {
                connector.ResetSettings();
                connector = database.CreateConnector(database.ConnectionString);
            };
            await check.Run();

            return ShowGoogleAnalyticsDatabaseEdit(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Eight settings go into the form as separate properties. On OK, only the form's
        /// ConnectionString, the alias and the name are written back.
        /// </summary>
        private DialogResult ShowGoogleAnalyticsDatabaseEdit(StiGoogleAnalyticsDatabase database, StiDictionary dictionary, bool newDatabase, string connectorName)
        {
            using (var form = new StiGoogleAnalyticsDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase
                    ? string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                    : string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);

                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;
                form.Base64EncodedAuthSecret = database.Base64EncodedAuthSecret;
                form.AccountId = database.AccountId;
                form.PropertyId = database.PropertyId;
                form.ViewId = database.ViewId;
                form.Metrics = database.Metrics;
                form.Dimensions = database.Dimensions;
                form.StartDate = database.StartDate;
                form.EndDate = database.EndDate;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // Any of the eight settings differing clears the cache. The database's values
                    // are read before ConnectionString is replaced.
                    if (database.Base64EncodedAuthSecret != form.Base64EncodedAuthSecret
                        || database.AccountId != form.AccountId || database.PropertyId != form.PropertyId || database.ViewId != form.ViewId
                        || database.Metrics != form.Metrics || database.Dimensions != form.Dimensions || database.StartDate != form.StartDate
                        || database.EndDate != form.EndDate)
                        StiCacheCleaner.Clean(dictionary);

                    database.ConnectionString = form.ConnectionString;
                    database.Alias = form.tbAlias.Text;

                    dictionary.RenameDatabase(database, form.tbName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Synchronous Azure Blob Storage editor with no availability check. The connector only
        /// names the dialog.
        /// </summary>
        public DialogResult AzureBlobStorageDatabaseEdit(StiAzureBlobStorageDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);

            return ShowAzureBlobStorageDatabaseEdit(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Async variant with the adapter check and a rebuild from the current connection string
        /// after a download.
        /// </summary>
        public async Task<DialogResult> AzureBlobStorageDatabaseEditAsync(StiAzureBlobStorageDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null);

            var check = new StiAdapterChecker(dictionary.Report.Designer, connector);
            check.AdapterFromNugetDownloaded += (a, b) =>
            {
                connector.ResetSettings();
                connector = database.CreateConnector(database.ConnectionString);
            };
            await check.Run();

            return ShowAzureBlobStorageDatabaseEdit(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Edits the account, container, blob, content type, code page, delimiter and header flag.
        /// On OK, the connection string built by the form is stored.
        /// </summary>
        private DialogResult ShowAzureBlobStorageDatabaseEdit(StiAzureBlobStorageDatabase database, StiDictionary dictionary, bool newDatabase, string connectorName)
        {
            using (var form = new StiAzureBlobStorageDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase
                    ? string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName)
                    : string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);

                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;
                form.AccountKey = database.AccountKey;
                form.AccountName = database.AccountName;
                form.ContainerName = database.ContainerName;
                form.BlobName = database.BlobName;
                form.BlobContentType = database.BlobContentType;
                form.CodePage = database.CodePage;
                form.Delimiter = database.Delimiter;
                form.FirstRowIsHeader = database.FirstRowIsHeader;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // A change to any of the eight settings clears the cache, and the comparison
                    // runs before the connection string is replaced.
                    if (database.AccountKey != form.AccountKey || database.AccountName != form.AccountName || database.ContainerName != form.ContainerName
                        || database.BlobName != form.BlobName || database.BlobContentType != form.BlobContentType || form.CodePage != database.CodePage
                        || form.Delimiter != database.Delimiter || form.FirstRowIsHeader != database.FirstRowIsHeader)
                        StiCacheCleaner.Clean(dictionary);

                    database.ConnectionString = form.ConnectionString;
                    database.Alias = form.tbAlias.Text;

                    dictionary.RenameDatabase(database, form.tbName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Synchronous QuickBooks editor. The connector is cast to StiQuickBooksConnector and given
        /// to the form, which works with that same object.
        /// </summary>
        public DialogResult QuickBooksDatabaseEdit(StiQuickBooksDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null) as StiQuickBooksConnector;

            return ShowQuickBooksDatabaseEdit(database, dictionary, newDatabase, connector);
        }

        /// <summary>
        /// Async variant without an adapter checker. It waits 100 milliseconds and then opens the
        /// same dialog.
        /// </summary>
        public async Task<DialogResult> QuickBooksDatabaseEditAsync(StiQuickBooksDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateConnector(null) as StiQuickBooksConnector;

            await Task.Delay(100);

            return ShowQuickBooksDatabaseEdit(database, dictionary, newDatabase, connector);
        }

        /// <summary>
        /// Here the connector object, not just its name, is passed in, because the connection
        /// string is later read from it.
        /// </summary>
        private DialogResult ShowQuickBooksDatabaseEdit(StiQuickBooksDatabase database, StiDictionary dictionary, bool newDatabase, StiQuickBooksConnector connector)
        {
            using (var form = new StiQuickBooksDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name, connector))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase 
                    ? string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connector.Name)
                    : string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connector.Name);

                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The connection string is taken from the connector handed to the form rather
                    // than from a form field. Whatever value the connector holds after the dialog
                    // becomes the database's connection string.
                    database.ConnectionString = connector.ConnectionString;
                    database.Alias = form.tbAlias.Text;

                    dictionary.RenameDatabase(database, form.tbName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Synchronous NoSQL editor. It runs the same availability check and NuGet offer as the SQL
        /// editor, building connectors from the current connection string through
        /// CreateNoSqlConnector.
        /// </summary>
        public DialogResult NoSqlDatabaseEdit(StiNoSqlDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateNoSqlConnector(database.ConnectionString);
            var connectors = connector.GetFamilyConnectors();
            if (!connector.IsAvailable && connectors != null)
            {
                if (StiAccountSettings.CurrentAccount != null)
                {
                    bool isAvailable = connectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                    if (isAvailable && StiAdapterChecker.DownloadAdapterFromNugetWindow(dictionary.Report.Designer.DesignerControl as StiDesignerControl, connector))
                    {
                        connector.ResetSettings();
                        connector = database.CreateNoSqlConnector(database.ConnectionString);
                    }
                }
                else if (connector.NuGetPackages != null)
                {
                    var package = new StiNotFoundPackageProvider();
                    package.Show(connector.NuGetPackages.FirstOrDefault());
                }
            }

            return ShowNoSqlDatabaseEditFor(database, dictionary, newDatabase, connector.Name);
        }

        /// <summary>
        /// Async NoSQL editor. The adapter check may rebuild the connector through the captured
        /// variable before the dialog title is formed.
        /// </summary>
        public async Task<DialogResult> NoSqlDatabaseEditAsync(StiNoSqlDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            var connector = database.CreateNoSqlConnector(database.ConnectionString);

            var check = new StiAdapterChecker(dictionary.Report.Designer, connector);
            check.AdapterFromNugetDownloaded += (a, b) =>
            {
                connector.ResetSettings();
                connector = database.CreateNoSqlConnector(database.ConnectionString);
            };
            await check.Run();

            // The test compares exact runtime types, so only a StiAppsDbDatabase itself, not a
            // subclass, skips the dialog here and reports OK. The synchronous entry has no such
            // test.
            if (database.GetType() == typeof(StiAppsDbDatabase)) return DialogResult.OK;

            return ShowNoSqlDatabaseEditFor(database, dictionary, newDatabase, connector.Name);

        }

        /// <summary>
        /// Shared NoSQL dialog. The form is built from the database alone, and a null dictionary is
        /// allowed: the name is then set directly on the object.
        /// </summary>
        private DialogResult ShowNoSqlDatabaseEditFor(StiNoSqlDatabase database, StiDictionary dictionary, bool newDatabase, string connectorName)
        {
            using (var form = new StiNoSqlDatabaseEditForm(database))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.Text = newDatabase 
                    ? string.Format(StiLocalization.Get("FormDatabaseEdit", "NewConnection"), connectorName) 
                    : string.Format(StiLocalization.Get("FormDatabaseEdit", "EditConnection"), connectorName);

                form.tbName.Text = database.Name;
                form.tbAlias.Text = database.Alias;
                // The connection string goes in through the form's ConnectionString property. On
                // OK it is compared with the database's value before being stored.
                form.ConnectionString = database.ConnectionString;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (database.ConnectionString != form.ConnectionString)
                        StiCacheCleaner.Clean(dictionary);

                    database.Alias = form.tbAlias.Text;
                    database.ConnectionString = form.ConnectionString;
                    // The prompt flag is read back from the form's checkbox. This method does not
                    // fill that checkbox; the form receives the database through its constructor.
                    database.PromptUserNameAndPassword = form.checkBoxPromptUserNameAndPassword.Checked;
                    if (dictionary == null)
                        database.Name = form.tbName.Text;
                    else dictionary.RenameDatabase(database, form.tbName.Text);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }

                return form.DialogResult;
            }
        }

        /// <summary>
        /// An HTTP connection keeps its address and headers in its connection string, so it is
        /// edited in the NoSQL dialog after the same adapter check.
        /// </summary>
        public DialogResult HttpDatabaseEdit(ZenmezaHttpDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            return NoSqlDatabaseEdit(database, dictionary, newDatabase);
        }

        /// <summary>
        /// Returns the task from NoSqlDatabaseEditAsync without awaiting it, so its result and any
        /// exception come straight from that method.
        /// </summary>
        public Task<DialogResult> HttpDatabaseEditAsync(ZenmezaHttpDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            return NoSqlDatabaseEditAsync(database, dictionary, newDatabase);
        }

        /// <summary>
        /// A NocoDB connection keeps its server, endpoint and tokens in its connection string, so
        /// it is edited in the NoSQL dialog after the same adapter check.
        /// </summary>
        public DialogResult NocoDatabaseEdit(ZenmezaNocoDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            return NoSqlDatabaseEdit(database, dictionary, newDatabase);
        }

        /// <summary>
        /// Passes the NoSQL async task through unchanged, as the HTTP variant does.
        /// </summary>
        public Task<DialogResult> NocoDatabaseEditAsync(ZenmezaNocoDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            return NoSqlDatabaseEditAsync(database, dictionary, newDatabase);
        }

        /// <summary>
        /// Edits an XML connection. The form exposes name, alias, schema path, data path, XML type
        /// and relation direction as properties rather than text boxes.
        /// </summary>
        public DialogResult XmlDatabaseEdit(StiXmlDatabase database, StiDictionary dictionary, bool newDatabase)
        {
            using (var form = new StiXmlDatabaseEditForm(dictionary.Report, newDatabase ? null : database.Name))
            {
                dictionary?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                // The resource key is chosen by the flag: XmlNew for a new connection, XmlEdit
                // otherwise.
                form.Text = StiLocalization.Get("FormDatabaseEdit", newDatabase ? "XmlNew" : "XmlEdit");

                form.DataName = database.Name;
                form.DataAlias = database.Alias;
                form.FilePathSchema = database.PathSchema;
                form.FilePathData = database.PathData;
                form.DataXmlType = database.XmlType;
                form.RelationDirection = database.RelationDirection;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    // A change to either the schema path or the data path clears the cache,
                    // checked before both are overwritten.
                    if (database.PathSchema != form.FilePathSchema || database.PathData != form.FilePathData)
                        StiCacheCleaner.Clean(dictionary);

                    database.Alias = form.DataAlias;
                    database.PathSchema = form.FilePathSchema;
                    database.PathData = form.FilePathData;
                    database.XmlType = form.DataXmlType;
                    database.RelationDirection = form.RelationDirection;
                    database.DataSchema = null;
                    // The new name comes from the form's DataName property and is applied last,
                    // after the schema has been reset.
                    dictionary.RenameDatabase(database, form.DataName);

                    StiRecentConnections.RecentConnections?.AddAndSave(database);
                    StiRecentConnections.RecentConnections = null;
                }
                return form.DialogResult;
            }
        }
        #endregion

        #region IStiDataEditors.Json
        /// <summary>
        /// Asks for credentials in a modal form. It returns null on cancel; otherwise it returns
        /// the user name, password and cache flag packaged in one object.
        /// </summary>
        public StiUserNameAndPassword PromptUserNameAndPassword()
        {
            using (var form = new StiPromptForm())
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    return new StiUserNameAndPassword(form.UserName, form.Password, form.CacheData);
                }
                else return null;
            }
        }
        #endregion

        #region IStiDataEditors.DataStore
        /// <summary>
        /// Edits an existing data-store source and returns true only when the form closed with OK.
        /// A source that is not a StiDataStoreSource reaches the form as null through the as cast.
        /// </summary>
        public bool DataStoreAdapterEdit(StiDataAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource)
        {
             using (var form = new StiDataStoreSourceEditForm(dictionary, adapter, dataSource as StiDataStoreSource, false))
             {
                    // These data-source editors make the designer itself the owner, not its
                    // DesignerControl as the connection editors do.
                    dictionary?.Report?.Designer?.AddOwnedForm(form);
                    form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit"));

                    // Only the edit variants clear the cache on OK; the matching New methods never
                    // do.
                    if (form.ShowDialog() == DialogResult.OK)
                        StiCacheCleaner.Clean(dictionary);

                    return form.DialogResult == DialogResult.OK;
             }
        }

        /// <summary>
        /// Creates a data-store source. The true flag marks the form as new, and acceptance is
        /// reported without cleaning the cache.
        /// </summary>
        public bool DataStoreAdapterNew(StiDataAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource)
        {
             using (var form = new StiDataStoreSourceEditForm(dictionary, adapter, dataSource as StiDataStoreSource, true))
             {
                    dictionary?.Report?.Designer?.AddOwnedForm(form);
                    form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew"));
                    form.ShowDialog();

                    return form.DialogResult == DialogResult.OK;
             }
        }
        #endregion

        #region IStiDataEditors.Virtual
        /// <summary>
        /// Edits a virtual source. The source is cast with as, the form opens in edit mode, and the
        /// cache is cleaned on OK.
        /// </summary>
        public bool VirtualAdapterEdit(StiVirtualAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource)
        {
            using (var form = new StiVirtualSourceEditForm(dictionary, adapter, dataSource as StiVirtualSource, false))
            {
                dictionary?.Report?.Designer?.AddOwnedForm(form);
                form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit"));

                if (form.ShowDialog() == DialogResult.OK)
                    StiCacheCleaner.Clean(dictionary);

                return form.DialogResult == DialogResult.OK;
            }
        }

        /// <summary>
        /// Creates a virtual source in the same form with the new flag set. The result is true only
        /// for OK.
        /// </summary>
        public bool VirtualAdapterNew(StiVirtualAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource)
        {
            using (var form = new StiVirtualSourceEditForm(dictionary, adapter, dataSource as StiVirtualSource, true))
            {
                dictionary?.Report?.Designer?.AddOwnedForm(form);
                form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew"));
                form.ShowDialog();

                return form.DialogResult == DialogResult.OK;
            }
        }
        #endregion

        #region IStiDataEditors.DbUser
        /// <summary>
        /// Edits a user-defined SQL source. The current name is read from dataSource, so dataSource
        /// must not be null here.
        /// </summary>
        public bool DbUserAdapterEdit(StiDbUserAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource)
        {
            using (var form = new StiDbUserSourceEditForm(dictionary, adapter, dataSource as StiDbUserSource, dataSource.Name))
            {
                dictionary?.Report?.Designer?.AddOwnedForm(form);
                form.Text = StiHint.CreateHint(StiLocalization.Get("Wizards", "EditUserSource"));

                if (form.ShowDialog() == DialogResult.OK)
                    StiCacheCleaner.Clean(dictionary);

                return form.DialogResult == DialogResult.OK;
            }
        }

        /// <summary>
        /// Creates a user-defined source. A null name tells the form that no existing name applies,
        /// and the cache is left untouched.
        /// </summary>
        public bool DbUserAdapterNew(StiDbUserAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource)
        {
            using (var form = new StiDbUserSourceEditForm(dictionary, adapter, dataSource as StiDbUserSource, null))
            {
                dictionary?.Report?.Designer?.AddOwnedForm(form);
                form.Text = StiHint.CreateHint(StiLocalization.Get("Wizards", "NewUserSource"));
                form.ShowDialog();

                return form.DialogResult == DialogResult.OK;
            }
        }
        #endregion

        #region IStiDataEditors.CrossTab
        /// <summary>
        /// Creates a cross-tab source. Note that the adapter comes before the dictionary in this
        /// form's constructor, the reverse of the other data-source forms.
        /// </summary>
        public bool CrossTabAdapterNew(StiCrossTabAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource)
        {
            using (var form = new StiCrossTabDataSourceEditForm(adapter, dictionary, dataSource as StiCrossTabDataSource, true))
            {
                dictionary?.Report?.Designer?.AddOwnedForm(form);
                form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew"));
                form.ShowDialog();

                return form.DialogResult == DialogResult.OK;
            }
        }

        /// <summary>
        /// Edits a cross-tab source in the same form with the new flag off, cleaning the cache when
        /// the edit is accepted.
        /// </summary>
        public bool CrossTabAdapterEdit(StiCrossTabAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource)
        {
            using (var form = new StiCrossTabDataSourceEditForm(adapter, dictionary, dataSource as StiCrossTabDataSource, false))
            {
                dictionary?.Report?.Designer?.AddOwnedForm(form);
                form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit"));

                if (form.ShowDialog() == DialogResult.OK)
                    StiCacheCleaner.Clean(dictionary);

                return form.DialogResult == DialogResult.OK;
            }
        }
        #endregion
	}
}
