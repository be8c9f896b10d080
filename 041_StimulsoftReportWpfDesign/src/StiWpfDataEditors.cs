/*
 * Opens modal WPF edit windows for report data connections and data sources, and copies what the
 * user confirmed back into the edited object. The static EditConnection first raises the
 * custom-connection editor event so a handler can take over. If no handler answers, it picks an
 * editor by the runtime type of the connection. Each file or SQL editor follows the same steps:
 * build the window, choose its owner, set the title, pre-fill the fields and show it modally. On
 * confirm it copies the fields back, renames the connection through the dictionary and, for most
 * types, records it in StiRecentConnections. It then maps the window's nullable bool result onto a
 * Windows Forms DialogResult.
 */
using System.Linq;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign {
    /// <summary>
    /// Holds no fields. Every method works only through its arguments and static settings, so
    /// EditConnection can create a throwaway instance for each call.
    /// </summary>
    public sealed class StiWpfDataEditors : Stimulsoft.Report.Dictionary.IStiDataEditors {
        /// <summary>
        /// Shortest entry point. It passes no designer and no owner window, so the edit window
        /// opens without an owner. The report is taken from dictionary.Report, so dictionary must
        /// not be null.
        /// </summary>
        public static System.Windows.Forms.DialogResult EditConnection(Stimulsoft.Report.Dictionary.PriviVel database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newConnection) {
            return EditConnection(database, dictionary, (StiWpfDesignerControl)null, dictionary.Report, newConnection, (System.Windows.Window)null);
        }

        public static System.Windows.Forms.DialogResult EditConnection(Stimulsoft.Report.Dictionary.PriviVel database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, StiWpfDesignerControl designer, Stimulsoft.Report.StiReport report, bool newConnection, System.Windows.Window ownerWindow = null) {
            // The args carry the connection, the dictionary, the designer and the new-or-edit flag
            // to any handler registered on the designer editor options.
            var editArgs = new Stimulsoft.Report.Events.StiEditCustomConnectionEventArgs(database, dictionary, designer, newConnection);
            Stimulsoft.Report.StiOptions.Designer.Editors.InvokeEditCustomConnection(editArgs);
            // A handler that sets DialogResult replaces the built-in editor completely: its value
            // is returned and no window opens. If the result is left null, the built-in dispatch
            // below runs.
            if (editArgs.DialogResult != null) return editArgs.DialogResult.Value;

            // Assigned by exactly one branch of the type chain below, so it is always set when it
            // is returned.
            System.Windows.Forms.DialogResult result;

            // The `is` tests run in order and the first match wins, so a type that derives from
            // another tested type must be checked above its base. StiSqlDatabase is tested last
            // before the fallback, so a new type that derives from it needs its own branch placed
            // above that test.
            if (database is Stimulsoft.Report.Dictionary.StiXmlDatabase) {
                result = new StiWpfDataEditors().XmlDatabaseEdit(database as Stimulsoft.Report.Dictionary.StiXmlDatabase, newConnection, designer, report, ownerWindow);
            }
            else if (database is Stimulsoft.Report.Dictionary.StiGoogleSheetsDatabase) {
                // Google Sheets goes to the full window-based editor here, not to the interface's
                // GoogleSheetsDatabaseEdit, which returns OK without showing anything.
                result = new StiWpfDataEditors().ShowGoogleSheetsDatabseEditForm(database as Stimulsoft.Report.Dictionary.StiGoogleSheetsDatabase,  designer, dictionary, report, newConnection, ownerWindow);
            }

            else if (database is Stimulsoft.Report.Dictionary.StiExcelDatabase) {
                result = new StiWpfDataEditors().ExcelDatabaseEdit(database as Stimulsoft.Report.Dictionary.StiExcelDatabase, newConnection, designer, report, ownerWindow);
            }

            else if (database is Stimulsoft.Report.Dictionary.StiJsonDatabase) {
                result = new StiWpfDataEditors().JsonDatabaseEdit(database as Stimulsoft.Report.Dictionary.StiJsonDatabase, newConnection, designer, report, ownerWindow);
            }

            else if (database is Stimulsoft.Report.Dictionary.StiGisDatabase) {
                result = new StiWpfDataEditors().GisDatabaseEdit(database as Stimulsoft.Report.Dictionary.StiGisDatabase, newConnection, designer, report, ownerWindow);
            }

            else if (database is Stimulsoft.Report.Dictionary.StiCsvDatabase) {
                // Only the CSV editor receives the dictionary as well as the report, because its
                // confirm path looks up the dictionary panel through dictionary.Report.
                result = new StiWpfDataEditors().CsvDatabaseEdit(database as Stimulsoft.Report.Dictionary.StiCsvDatabase, dictionary, newConnection, designer, report, ownerWindow);
            }

            else if (database is Stimulsoft.Report.Dictionary.StiDBaseDatabase) {
                result = new StiWpfDataEditors().DBaseDatabaseEdit(database as Stimulsoft.Report.Dictionary.StiDBaseDatabase, newConnection, designer, report, ownerWindow);

            }

            else if (database is Stimulsoft.Report.Dictionary.StiNoSqlDatabase) {
                // Checked before StiSqlDatabase. A NoSQL connection therefore gets the NoSQL
                // window and the NoSQL connector's NuGet check.
                result = new StiWpfDataEditors().NoSqlDatabaseEdit(database as Stimulsoft.Report.Dictionary.StiNoSqlDatabase, newConnection, designer, report, ownerWindow);
            }

            else if (database is Stimulsoft.Report.Dictionary.StiSqlDatabase) {
                // Reached by any StiSqlDatabase that no earlier branch matched, including
                // subclasses without their own editor.
                result = new StiWpfDataEditors().SqlDatabaseEdit(database as Stimulsoft.Report.Dictionary.StiSqlDatabase, newConnection, designer, report, ownerWindow);
            }

            else {
                // Reached only by types that matched none of the tests above. Such a type cannot
                // be a StiSqlDatabase, because that test came earlier. The `as` cast therefore
                // yields null here, and UniversalDatabaseEdit returns Cancel without opening a
                // window.
                result = new StiWpfDataEditors().UniversalDatabaseEdit(database as Stimulsoft.Report.Dictionary.StiSqlDatabase, newConnection, designer, report, ownerWindow);
            }




            // The result is returned unchanged from whichever editor ran.
            return result;
        }

        /// <summary>
        /// Opens nothing and changes nothing on the connection. It reports OK for any input.
        /// </summary>
        public System.Windows.Forms.DialogResult GoogleAnalyticsDatabaseEdit(Stimulsoft.Report.Dictionary.StiGoogleAnalyticsDatabase stiGoogleAnalyticsDatabase, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool isNewDatabase) {
            return System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Task.Run runs the synchronous editor on a thread-pool thread, and the method awaits its
        /// result. The async Firebase, BigQuery and Azure wrappers below follow the same pattern.
        /// </summary>
        public async System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> GoogleAnalyticsDatabaseEditAsync(Stimulsoft.Report.Dictionary.StiGoogleAnalyticsDatabase stiGoogleAnalyticsDatabase, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool isNewDatabase) {
            System.Windows.Forms.DialogResult result = await System.Threading.Tasks.Task.Run(() => {
                return GoogleAnalyticsDatabaseEdit(stiGoogleAnalyticsDatabase, dictionary, isNewDatabase);
            });

            return result;
        }

        public System.Windows.Forms.DialogResult FirebaseDatabaseEdit(Stimulsoft.Report.Dictionary.StiFirebaseDatabase firebaseDatabase, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Goes through EditConnection instead of calling an editor directly. This gives the
            // custom-connection event the first chance, and the type chain then picks the window.
            // No designer is passed, so the window is unowned.
            return EditConnection(firebaseDatabase, dictionary, null, dictionary.Report, newDatabase);
        }

        public async System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> FirebaseDatabaseEditAsync(Stimulsoft.Report.Dictionary.StiFirebaseDatabase firebaseDatabase, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            System.Windows.Forms.DialogResult result = await System.Threading.Tasks.Task.Run(() => {
                return FirebaseDatabaseEdit(firebaseDatabase, dictionary, newDatabase);
            });

            return result;
        }

        public System.Windows.Forms.DialogResult BigQueryDatabaseEdit(Stimulsoft.Report.Dictionary.StiBigQueryDatabase bigQueryDatabase, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Same path as Firebase: event first, then the type dispatch in EditConnection.
            return EditConnection(bigQueryDatabase, dictionary, null, dictionary.Report, newDatabase);
        }

        public async System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> BigQueryDatabaseEditAsync(Stimulsoft.Report.Dictionary.StiBigQueryDatabase bigQueryDatabase, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            System.Windows.Forms.DialogResult result = await System.Threading.Tasks.Task.Run(() => {
                return BigQueryDatabaseEdit(bigQueryDatabase, dictionary, newDatabase);
            });

            return result;
        }

        public System.Windows.Forms.DialogResult AzureBlobStorageDatabaseEdit(Stimulsoft.Report.Dictionary.StiAzureBlobStorageDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Uses the three-argument EditConnection, which also passes no designer and no owner
            // window.
            return EditConnection(database, dictionary, newDatabase);
        }

        public async System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> AzureBlobStorageDatabaseEditAsync(Stimulsoft.Report.Dictionary.StiAzureBlobStorageDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            System.Windows.Forms.DialogResult result = await System.Threading.Tasks.Task.Run(() => {
                return AzureBlobStorageDatabaseEdit(database, dictionary, newDatabase);
            });

            return result;
        }

        public System.Windows.Forms.DialogResult CsvDatabaseEdit(Stimulsoft.Report.Dictionary.StiCsvDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Designer-free overload. The report comes from dictionary.Report and the window gets
            // no owner.
            return CsvDatabaseEdit(database, dictionary, newDatabase, null, dictionary.Report);
        }

        public System.Windows.Forms.DialogResult CsvDatabaseEdit(Stimulsoft.Report.Dictionary.StiCsvDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase, StiWpfDesignerControl designer, Stimulsoft.Report.StiReport report, System.Windows.Window ownerWindow = null) {
            // The window receives the report and the connection's current name. A new connection
            // passes null instead of its name.
            var editForm = new StiCsvDatabaseEditWindow(report, newDatabase ? null : database.Name);

            // Owner priority: the window holding the designer control comes first, then the
            // explicit ownerWindow. With neither, the dialog has no owner.
            if (designer != null) editForm.Owner = (designer.DesignerControl as System.Windows.FrameworkElement).FindWindow();
            else if (ownerWindow != null) editForm.Owner = ownerWindow;

            // The localized NewConnection or EditConnection text is used as a format string, and
            // the type label is inserted as its first argument.
            editForm.Title = newDatabase ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), "CSV") : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), "CSV");

            // Pre-fills the fields from the connection. Nothing is written back unless the user
            // confirms, so cancelling leaves the connection untouched.
            editForm.tbName.Text = database.Name;
            editForm.tbAlias.Text = database.Alias;
            editForm.bePathData.Text = database.PathData;
            editForm.Separator = database.Separator;
            editForm.CodePage = database.CodePage;

            // ShowDialog blocks until the window closes. Only a DialogResult of true counts as
            // confirmation; false and null both lead to Cancel.
            editForm.ShowDialog();
            if (editForm.DialogResult == true) {
                // When the window produced an XmlDatabase, none of the CSV fields are copied and
                // the connection is not renamed. Instead the XmlDatabase is handed to the
                // dictionary panel service.
                if (editForm.XmlDatabase != null) {
                    // The designer is found through the report's own Designer, not the designer
                    // parameter. With no WPF designer attached, `?.` and the type test skip the
                    // hand-off silently.
                    if (dictionary.Report.Designer?.DesignerControl is StiWpfDesignerControl) {
                        // Picks the first registered panel service that is a
                        // StiWpfDictionaryPanelService. If there is none, the result is null and
                        // nothing is set.
                        var dictionaryPanelService = StiWpfPanelService.GetPanelServices((StiWpfDesignerControl)dictionary.Report.Designer.DesignerControl).FirstOrDefault(x => x is StiWpfDictionaryPanelService) as StiWpfDictionaryPanelService;
                        if (dictionaryPanelService != null) {
                            dictionaryPanelService.MoveToResourceXmlDatabase = editForm.XmlDatabase;
                        }
                    }

                }
                else {
                    // Copies the confirmed values in the same order they were pre-filled.
                    // Separator and CodePage travel through the window's own properties rather
                    // than its controls.
                    database.Alias = editForm.tbAlias.Text;
                    database.PathData = editForm.bePathData.Text;
                    database.Separator = editForm.Separator;
                    database.CodePage = editForm.CodePage;

                    // The name is changed through the dictionary rather than by setting the
                    // property directly. It comes after the other fields, so everything is updated
                    // before the rename.
                    dictionary.RenameDatabase(database, editForm.tbName.Text);

                    // `?.` skips saving when there is no recent-connections list. Afterwards the
                    // static reference is cleared either way.
                    Stimulsoft.Report.StiRecentConnections.RecentConnections?.AddAndSave(database);
                    Stimulsoft.Report.StiRecentConnections.RecentConnections = null;
                }
            }
            // Maps the WPF result onto the Forms enum: true becomes OK; false or null becomes
            // Cancel.
            return editForm.DialogResult == true ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
        }

        public System.Windows.Forms.DialogResult DBaseDatabaseEdit(Stimulsoft.Report.Dictionary.StiDBaseDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Designer-free overload. Unlike CSV, it receives only dictionary.Report and not the
            // dictionary.
            return DBaseDatabaseEdit(database, newDatabase, null, dictionary.Report);
        }

        public System.Windows.Forms.DialogResult DBaseDatabaseEdit(Stimulsoft.Report.Dictionary.StiDBaseDatabase database, bool newDatabase, StiWpfDesignerControl designer, Stimulsoft.Report.StiReport report, System.Windows.Window ownerWindow = null) {
            // Same window pattern as CSV: the name is passed only when editing, and the owner is
            // the designer window, then ownerWindow, then none.
            var editForm = new StiDBaseDatabaseEditWindow(report, newDatabase ? null : database.Name);

            if (designer != null) editForm.Owner = (designer.DesignerControl as System.Windows.FrameworkElement).FindWindow();
            else if (ownerWindow != null) editForm.Owner = ownerWindow;

            editForm.Title = newDatabase ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), "DBase") : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), "DBase");

            editForm.tbName.Text = database.Name;
            editForm.tbAlias.Text = database.Alias;
            editForm.bePathData.Text = database.PathData;
            // Pre-selects the code page by matching the stored value as an item of the combo box.
            editForm.comboBoxCodePage.SelectedItem = database.CodePage;

            editForm.ShowDialog();
            if (editForm.DialogResult == true) {
                if (editForm.XmlDatabase != null) {
                    // Unlike the CSV editor, this uses the designer parameter. When it is null,
                    // for example through the designer-free overload, the XmlDatabase is not
                    // passed to any panel.
                    if (designer != null) {
                        var dictionaryPanelService = StiWpfPanelService.GetPanelServices(designer).FirstOrDefault(x => x is StiWpfDictionaryPanelService) as StiWpfDictionaryPanelService;
                        if (dictionaryPanelService != null) {
                            dictionaryPanelService.MoveToResourceXmlDatabase = editForm.XmlDatabase;
                        }
                    }

                }
                else {
                    database.Alias = editForm.tbAlias.Text;
                    database.PathData = editForm.bePathData.Text;
                    // Reads the code page back from a two-column table: the row is the combo's
                    // selected index and column 1 holds the stored value. The combo order and the
                    // table rows must therefore stay aligned.
                    database.CodePage = Stimulsoft.Base.StiDBaseHelper.CodePageCodes[editForm.comboBoxCodePage.SelectedIndex, 1];
                    // Renames through report.Dictionary rather than a dictionary argument, which
                    // this overload does not take.
                    report.Dictionary.RenameDatabase(database, editForm.tbName.Text);

                    Stimulsoft.Report.StiRecentConnections.RecentConnections?.AddAndSave(database);
                    Stimulsoft.Report.StiRecentConnections.RecentConnections = null;
                }
            }
            return editForm.DialogResult == true ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
        }

        public System.Windows.Forms.DialogResult ExcelDatabaseEdit(Stimulsoft.Report.Dictionary.StiExcelDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Designer-free overload taking the report from dictionary.Report.
            return ExcelDatabaseEdit(database, newDatabase, null, dictionary.Report);
        }

        public System.Windows.Forms.DialogResult ExcelDatabaseEdit(Stimulsoft.Report.Dictionary.StiExcelDatabase database, bool newDatabase, StiWpfDesignerControl designer, Stimulsoft.Report.StiReport report, System.Windows.Window ownerWindow = null) {
            // Excel has no XmlDatabase branch: a confirmed edit always copies the fields back.
            var editForm = new StiExcelDatabaseEditWindow(report, newDatabase ? null : database.Name);

            if (designer != null) editForm.Owner = (designer.DesignerControl as System.Windows.FrameworkElement).FindWindow();
            else if (ownerWindow != null) editForm.Owner = ownerWindow;

            editForm.Title = newDatabase ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), "Excel") : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), "Excel");

            editForm.tbName.Text = database.Name;
            editForm.tbAlias.Text = database.Alias;
            editForm.bePathData.Text = database.PathData;
            // The stored bool becomes the checkbox state for editing.
            editForm.checkBoxFirstRowIsHeader.IsChecked = database.FirstRowIsHeader;

            editForm.ShowDialog();
            if (editForm.DialogResult == true) {
                database.Alias = editForm.tbAlias.Text;
                database.PathData = editForm.bePathData.Text;
                // IsChecked is a nullable bool. `== true` turns both false and an indeterminate
                // null into false.
                database.FirstRowIsHeader = editForm.checkBoxFirstRowIsHeader.IsChecked == true;

                report.Dictionary.RenameDatabase(database, editForm.tbName.Text);

                // Recorded in the recent-connections list, as in the other file editors.
                Stimulsoft.Report.StiRecentConnections.RecentConnections?.AddAndSave(database);
                Stimulsoft.Report.StiRecentConnections.RecentConnections = null;
            }

            return editForm.DialogResult == true ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
        }

        public System.Windows.Forms.DialogResult JsonDatabaseEdit(Stimulsoft.Report.Dictionary.StiJsonDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Designer-free overload taking the report from dictionary.Report.
            return JsonDatabaseEdit(database, newDatabase, null, dictionary.Report);
        }

        public System.Windows.Forms.DialogResult JsonDatabaseEdit(Stimulsoft.Report.Dictionary.StiJsonDatabase database, bool newDatabase, StiWpfDesignerControl designer, Stimulsoft.Report.StiReport report, System.Windows.Window ownerWindow = null) {
            // The JSON window edits only the name, alias and data path.
            var editForm = new StiJsonDatabaseEditWindow(report, newDatabase ? null : database.Name);

            if (designer != null) editForm.Owner = (designer.DesignerControl as System.Windows.FrameworkElement).FindWindow();
            else if (ownerWindow != null) editForm.Owner = ownerWindow;

            //title
            if (newDatabase) editForm.Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "JsonNew");
            else editForm.Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "JsonEdit");

            // Pre-fills the three edited fields. The title above uses its own JsonNew and JsonEdit
            // keys instead of a formatted string.
            editForm.tbName.Text = database.Name;
            editForm.tbAlias.Text = database.Alias;
            editForm.bePathData.Text = database.PathData;

            editForm.ShowDialog();
            if (editForm.DialogResult == true) {
                // Confirmed values go back to the connection before the rename.
                database.Alias = editForm.tbAlias.Text;
                database.PathData = editForm.bePathData.Text;
                report.Dictionary.RenameDatabase(database, editForm.tbName.Text);

                Stimulsoft.Report.StiRecentConnections.RecentConnections?.AddAndSave(database);
                Stimulsoft.Report.StiRecentConnections.RecentConnections = null;
            }

            return editForm.DialogResult == true ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
        }

        public System.Windows.Forms.DialogResult GisDatabaseEdit(Stimulsoft.Report.Dictionary.StiGisDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Designer-free overload taking the report from dictionary.Report.
            return GisDatabaseEdit(database, newDatabase, null, dictionary.Report);
        }

        public System.Windows.Forms.DialogResult GisDatabaseEdit(Stimulsoft.Report.Dictionary.StiGisDatabase database, bool newDatabase, StiWpfDesignerControl designer, Stimulsoft.Report.StiReport report, System.Windows.Window ownerWindow = null) {
            // Same owner and title pattern, with its own GisNew and GisEdit keys.
            var editForm = new StiGisDatabaseEditWindow(report, newDatabase ? null : database.Name);

            if (designer != null) editForm.Owner = (designer.DesignerControl as System.Windows.FrameworkElement).FindWindow();
            else if (ownerWindow != null) editForm.Owner = ownerWindow;

            //title
            if (newDatabase)
                editForm.Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "GisNew");
            else
                editForm.Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "GisEdit");

            editForm.tbName.Text = database.Name;
            editForm.tbAlias.Text = database.Alias;
            editForm.bePathData.Text = database.PathData;
            // Separator and DataType go through window properties, so the window's own controls
            // decide how they are shown.
            editForm.Separator = database.Separator;
            editForm.DataType = database.DataType;

            editForm.ShowDialog();
            if (editForm.DialogResult == true) {
                database.Alias = editForm.tbAlias.Text;
                database.PathData = editForm.bePathData.Text;
                database.Separator = editForm.Separator;
                database.DataType = editForm.DataType;

                // Unlike most other editors, a confirmed GIS edit is not added to the
                // recent-connections list.
                report.Dictionary.RenameDatabase(database, editForm.tbName.Text);
            }

            return editForm.DialogResult == true ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
        }

        public System.Windows.Forms.DialogResult SqlDatabaseEdit(Stimulsoft.Report.Dictionary.StiSqlDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Designer-free overload taking the report from dictionary.Report.
            return SqlDatabaseEdit(database, newDatabase, null, dictionary.Report);
        }

        public System.Windows.Forms.DialogResult SqlDatabaseEdit(Stimulsoft.Report.Dictionary.StiSqlDatabase database, bool newDatabase, StiWpfDesignerControl designer, Stimulsoft.Report.StiReport report, System.Windows.Window ownerWindow = null) {
            // The connector is built from the current connection string. It supplies the
            // availability check, the related family connectors and the name used in the title.
            var sqlConnector = database.CreateSqlConnector(database.ConnectionString);
            var familyConnectors = sqlConnector.GetFamilyConnectors();

            // The NuGet offer appears only when all three hold: this connector is not available, a
            // family list exists, and an account is signed in. Otherwise the editor opens
            // directly.
            if (!sqlConnector.IsAvailable && familyConnectors != null && Stimulsoft.Base.Server.StiAccountSettings.CurrentAccount != null) {
                // True if at least one connector in the family declares NuGet packages.
                bool nugetAvailable = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                if (nugetAvailable) {
                    // The package window comes from the current account's AccountCreater for this
                    // connector.
                    var nugetWindow = Stimulsoft.Base.Server.StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(sqlConnector);

                    // The NuGet window is owned by a native handle. It comes from the designer's
                    // window or from ownerWindow, and is shown without an owner when neither
                    // exists.
                    if (designer != null) {
                        var windowHandler = (designer.DesignerControl as System.Windows.FrameworkElement).FindWindowHandler();
                        nugetWindow.ShowDialog(windowHandler);
                    }
                    else if (ownerWindow != null) {
                        var windowHandler = ownerWindow.FindWindowHandler();
                        nugetWindow.ShowDialog(windowHandler);
                    }
                    else nugetWindow.ShowDialog();

                    // After a successful download, the connector's settings are reset and a
                    // connector is created again from the connection string. If nothing was
                    // downloaded, editing continues with the unavailable connector.
                    if (nugetWindow.IsDownloaded) {
                        sqlConnector.ResetSettings();
                        // The connector returned here is not kept. The title below still reads the
                        // Name of the sqlConnector created earlier.
                        database.CreateSqlConnector(database.ConnectionString);
                    }
                }
            }

            // Unlike the file editors, this window receives the designer and the connection object
            // itself, not the report and a name.
            var editForm = new StiSqlDatabaseEditWindow(designer, database);

            if (designer != null) editForm.Owner = (designer.DesignerControl as System.Windows.FrameworkElement).FindWindow();
            else if (ownerWindow != null) editForm.Owner = ownerWindow;

            // The title inserts the connector's Name into the localized NewConnection or
            // EditConnection format.
            if (newDatabase)
                editForm.Title = string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), sqlConnector.Name);
            else
                editForm.Title = string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), sqlConnector.Name);

            editForm.tbName.Text = database.Name;
            editForm.tbAlias.Text = database.Alias;
            // The whole connection lives in one connection string, shown as raw text.
            editForm.tbConnectionString.Text = database.ConnectionString;
            editForm.checkBoxPromptUserNameAndPassword.IsChecked = database.PromptUserNameAndPassword;

            editForm.ShowDialog();
            if (editForm.DialogResult == true) {
                database.Alias = editForm.tbAlias.Text;
                database.ConnectionString = editForm.tbConnectionString.Text;
                // An indeterminate checkbox is stored as false.
                database.PromptUserNameAndPassword = editForm.checkBoxPromptUserNameAndPassword.IsChecked == true;
                report.Dictionary.RenameDatabase(database, editForm.tbName.Text);

                // A confirmed SQL connection is added to the recent-connections list, and the
                // static reference is then cleared.
                Stimulsoft.Report.StiRecentConnections.RecentConnections?.AddAndSave(database);
                Stimulsoft.Report.StiRecentConnections.RecentConnections = null;
            }

            return editForm.DialogResult == true ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
        }


        public System.Windows.Forms.DialogResult NoSqlDatabaseEdit(Stimulsoft.Report.Dictionary.StiNoSqlDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Designer-free overload taking the report from dictionary.Report. The DataWorld,
            // GraphQL, Http and Noco editors also end here.
            return NoSqlDatabaseEdit(database, newDatabase, null, dictionary.Report);
        }

        public System.Windows.Forms.DialogResult NoSqlDatabaseEdit(Stimulsoft.Report.Dictionary.StiNoSqlDatabase database, bool newDatabase, StiWpfDesignerControl designer, Stimulsoft.Report.StiReport report, System.Windows.Window ownerWindow = null) {
            // Mirrors the SQL editor: it builds a NoSQL connector from the connection string for
            // the availability, family and name checks.
            var noSqlConnector = database.CreateNoSqlConnector(database.ConnectionString);
            var familyConnectors = noSqlConnector.GetFamilyConnectors();

            // The NuGet offer appears under the same three conditions as in the SQL editor.
            if (!noSqlConnector.IsAvailable && familyConnectors != null && Stimulsoft.Base.Server.StiAccountSettings.CurrentAccount != null) {
                bool nugetAvailable = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                if (nugetAvailable) {
                    var nugetWindow = Stimulsoft.Base.Server.StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(noSqlConnector);

                    if (designer != null) {
                        var windowHandler = (designer.DesignerControl as System.Windows.FrameworkElement).FindWindowHandler();
                        nugetWindow.ShowDialog(windowHandler);
                    }
                    else if (ownerWindow != null) {
                        var windowHandler = ownerWindow.FindWindowHandler();
                        nugetWindow.ShowDialog(windowHandler);
                    }
                    else nugetWindow.ShowDialog();

                    // Same recovery after a download as in the SQL editor. The recreated connector
                    // is not kept, and the title uses the earlier noSqlConnector.
                    if (nugetWindow.IsDownloaded) {
                        noSqlConnector.ResetSettings();
                        database.CreateNoSqlConnector(database.ConnectionString);
                    }
                }
            }

            // The window takes the designer and the NoSQL connection directly.
            var editForm = new StiNoSqlDatabaseEditWindow(designer, database);

            if (designer != null) editForm.Owner = (designer.DesignerControl as System.Windows.FrameworkElement).FindWindow();
            else if (ownerWindow != null) editForm.Owner = ownerWindow;

            editForm.Title = newDatabase ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), noSqlConnector.Name) : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), noSqlConnector.Name);

            editForm.tbName.Text = database.Name;
            editForm.tbAlias.Text = database.Alias;
            editForm.tbConnectionString.Text = database.ConnectionString;
            editForm.checkBoxPromptUserNameAndPassword.IsChecked = database.PromptUserNameAndPassword;

            editForm.ShowDialog();
            if (editForm.DialogResult == true) {
                database.Alias = editForm.tbAlias.Text;
                // Confirmed values replace the connection string and the prompt flag, then the
                // name changes through the dictionary.
                database.ConnectionString = editForm.tbConnectionString.Text;
                database.PromptUserNameAndPassword = editForm.checkBoxPromptUserNameAndPassword.IsChecked == true;
                report.Dictionary.RenameDatabase(database, editForm.tbName.Text);

                Stimulsoft.Report.StiRecentConnections.RecentConnections?.AddAndSave(database);
                Stimulsoft.Report.StiRecentConnections.RecentConnections = null;
            }
            return editForm.DialogResult == true ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
        }

        public System.Windows.Forms.DialogResult XmlDatabaseEdit(Stimulsoft.Report.Dictionary.StiXmlDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Designer-free overload taking the report from dictionary.Report.
            return XmlDatabaseEdit(database, newDatabase, null, dictionary.Report);
        }

        public System.Windows.Forms.DialogResult XmlDatabaseEdit(Stimulsoft.Report.Dictionary.StiXmlDatabase database, bool newDatabase, StiWpfDesignerControl designer, Stimulsoft.Report.StiReport report, System.Windows.Window ownerWindow = null) {
            // The name is passed only when editing an existing connection.
            var editForm = new StiXmlDatabaseEditWindow(report, newDatabase ? null : database.Name);

            if (designer != null) editForm.Owner = (designer.DesignerControl as System.Windows.FrameworkElement).FindWindow();
            else if (ownerWindow != null) editForm.Owner = ownerWindow;

            //title
            if (newDatabase)
                editForm.Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "XmlNew");
            else
                editForm.Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "XmlEdit");

            editForm.tbName.Text = database.Name;
            editForm.tbAlias.Text = database.Alias;
            // XML keeps both a schema path and a data path. Both are pre-filled and both are
            // copied back.
            editForm.bePathSchema.Text = database.PathSchema;
            editForm.bePathData.Text = database.PathData;
            // Combo index 0 stands for AdoNetXml; every other XmlType shows as index 1.
            editForm.comboBoxXmlType.SelectedIndex = database.XmlType == Stimulsoft.Report.StiXmlType.AdoNetXml ? 0 : 1;

            editForm.ShowDialog();
            if (editForm.DialogResult == true) {
                database.Alias = editForm.tbAlias.Text;
                database.PathSchema = editForm.bePathSchema.Text;
                database.PathData = editForm.bePathData.Text;
                // Reverse of the pre-fill: index 0 gives AdoNetXml and any other index gives Xml.
                // For example, a stored Xml shows as index 1 and is saved back as Xml.
                database.XmlType = editForm.comboBoxXmlType.SelectedIndex == 0
                            ? Stimulsoft.Report.StiXmlType.AdoNetXml
                            : Stimulsoft.Report.StiXmlType.Xml;

                report.Dictionary.RenameDatabase(database, editForm.tbName.Text);

                Stimulsoft.Report.StiRecentConnections.RecentConnections?.AddAndSave(database);
                Stimulsoft.Report.StiRecentConnections.RecentConnections = null;
            }

            return editForm.DialogResult == true ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
        }

        public System.Windows.Forms.DialogResult ShowGoogleSheetsDatabseEditForm(Stimulsoft.Report.Dictionary.StiGoogleSheetsDatabase database, StiWpfDesignerControl designer, Stimulsoft.Report.Dictionary.StiDictionary dictionary, Stimulsoft.Report.StiReport report, bool newDatabase) {
            // Passes null for ownerWindow, so only the designer can own the window.
            return ShowGoogleSheetsDatabseEditForm(database, designer, dictionary, report, newDatabase, null);
        }

        public System.Windows.Forms.DialogResult ShowGoogleSheetsDatabseEditForm(Stimulsoft.Report.Dictionary.StiGoogleSheetsDatabase database, StiWpfDesignerControl designer, Stimulsoft.Report.Dictionary.StiDictionary dictionary, Stimulsoft.Report.StiReport report, bool newDatabase, System.Windows.Window ownerWindow = null) {
            // The connector is created with a null argument. It is used only for the NuGet check
            // and the title name.
            var googleSheetsConnector = database.CreateConnector(null);
            var familyConnectors = googleSheetsConnector.GetFamilyConnectors();

            if (!googleSheetsConnector.IsAvailable && familyConnectors != null && Stimulsoft.Base.Server.StiAccountSettings.CurrentAccount != null) {
                bool nugetAvailable = familyConnectors.FirstOrDefault(x => x.NuGetPackages != null) != null;
                if (nugetAvailable) {
                    var nugetWindow = Stimulsoft.Base.Server.StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetWindow(googleSheetsConnector);
                    if (designer != null) {
                        var windowHandler = (designer.DesignerControl as System.Windows.FrameworkElement).FindWindowHandler();
                        nugetWindow.ShowDialog(windowHandler);
                    }
                    else if (ownerWindow != null) {
                        var windowHandler = ownerWindow.FindWindowHandler();
                        nugetWindow.ShowDialog(windowHandler);
                    }
                    else nugetWindow.ShowDialog();

                    // After a download only ResetSettings runs. Unlike the SQL and NoSQL editors,
                    // no connector is created again.
                    if (nugetWindow.IsDownloaded) {
                        googleSheetsConnector.ResetSettings();
                    }
                }
            }

            // The name is passed only when editing an existing connection.
            var editWindow = new StiGoogleSheetsDatabaseEditWindow(report, newDatabase ? null : database.Name);

            if (designer != null) editWindow.Owner = (designer.DesignerControl as System.Windows.FrameworkElement).FindWindow();
            else if (ownerWindow != null) editWindow.Owner = ownerWindow;

            // `?.Name` inserts null into the format when there is no connector.
            editWindow.Title = newDatabase ? string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "NewConnection"), googleSheetsConnector?.Name) : string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "EditConnection"), googleSheetsConnector?.Name);

            // The window's fields use textBox names rather than the tb prefix used by the other
            // editors.
            editWindow.textBoxName.Text = database.Name;
            editWindow.textBoxAlias.Text = database.Alias;
            editWindow.textBoxClientId.Text = database.ClientId;
            editWindow.textBoxClientSecret.Text = database.ClientSecret;
            editWindow.textBoxSpreadsheetId.Text = database.SpreadsheetId;

            editWindow.ShowDialog();
            if (editWindow.DialogResult == true) {
                // Compares the stored credentials and spreadsheet id with the edited ones before
                // they are overwritten. If any of the three changed, the dictionary's cache is
                // cleaned. Moving this test below the assignments would make it always false.
                if ((database.ClientId != editWindow.textBoxClientId.Text) || (database.ClientSecret != editWindow.textBoxClientSecret.Text) || (database.SpreadsheetId != editWindow.textBoxSpreadsheetId.Text)) {
                    Stimulsoft.Report.StiCacheCleaner.Clean(dictionary);
                }

                // Copies the alias, client id, client secret and spreadsheet id back, then renames
                // through the dictionary.
                database.Alias = editWindow.textBoxAlias.Text;
                database.ClientId = editWindow.textBoxClientId.Text;
                database.ClientSecret = editWindow.textBoxClientSecret.Text;
                database.SpreadsheetId = editWindow.textBoxSpreadsheetId.Text;
                report.Dictionary.RenameDatabase(database, editWindow.textBoxName.Text);

                // A confirmed edit is recorded in the recent-connections list, as in the SQL
                // editor.
                Stimulsoft.Report.StiRecentConnections.RecentConnections?.AddAndSave(database);
                Stimulsoft.Report.StiRecentConnections.RecentConnections = null;
            }
            return editWindow.DialogResult == true ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
        }

        public System.Windows.Forms.DialogResult UniversalDatabaseEdit(Stimulsoft.Report.Dictionary.StiSqlDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Designer-free overload taking the report from dictionary.Report.
            return UniversalDatabaseEdit(database, newDatabase, null, dictionary.Report);
        }

        public System.Windows.Forms.DialogResult UniversalDatabaseEdit(Stimulsoft.Report.Dictionary.StiSqlDatabase database, bool newDatabase, StiWpfDesignerControl designer, Stimulsoft.Report.StiReport report, System.Windows.Window ownerWindow = null) {
            // A database that is no SQL one (e.g. an undefined database) has nothing this window
            // edits, so nothing opens and the edit is cancelled.
            if (database == null) return System.Windows.Forms.DialogResult.Cancel;

            // Reuses the SQL edit window. No connector or NuGet check runs first.
            var editForm = new StiSqlDatabaseEditWindow(designer, database);

            if (designer != null) editForm.Owner = (designer.DesignerControl as System.Windows.DependencyObject).FindWindow();
            else if (ownerWindow != null) editForm.Owner = ownerWindow;

            string newDatabaseStr = null;
            string editDatabaseStr = null;

            // Chooses the title keys by the runtime type's full name as a string. A type with the
            // same short name in another namespace matches no case.
            switch (database.GetType().ToString()) {
                // For example, a type whose full name is exactly this string gets the DB2New and
                // DB2Edit localized titles.
                case "Stimulsoft.Report.DB2Database":
                    editDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "DB2Edit");
                    newDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "DB2New");
                    break;

                case "Stimulsoft.Report.FirebirdDatabase":
                    editDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "FirebirdEdit");
                    newDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "FirebirdNew");
                    break;

                case "Stimulsoft.Report.InformixDatabase":
                    editDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "InformixEdit");
                    newDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "InformixNew");
                    break;

                case "Stimulsoft.Report.MySqlDatabase":
                    editDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "MySQLEdit");
                    newDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "MySQLNew");
                    break;

                case "Stimulsoft.Report.OracleClient":
                    editDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "OracleEdit");
                    newDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "OracleNew");
                    break;

                case "Stimulsoft.Report.OracleODP":
                    editDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "OracleODPEdit");
                    newDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "OracleODPNew");
                    break;

                case "Stimulsoft.Report.PostgreSQL":
                    editDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "PostgreSQLEdit");
                    newDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "PostgreSQLNew");
                    break;

                case "Stimulsoft.Report.SqlCeDatabase":
                    editDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "SqlCeEdit");
                    newDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "SqlCeNew");
                    break;

                case "Stimulsoft.Report.SQLiteDatabase":
                    editDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "SQLiteEdit");
                    newDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "SQLiteNew");
                    break;

                case "Stimulsoft.Report.UniDirectDatabase":
                    editDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "UniDirectEdit");
                    newDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "UniDirectNew");
                    break;

                case "Stimulsoft.Report.VistaDBDatabase":
                    editDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "VistaDBEdit");
                    newDatabaseStr = Stimulsoft.Base.Localization.StiLocalization.Get("FormDatabaseEdit", "VistaDBNew");
                    break;
            }

            // Unmatched type names fall back to fixed English titles, not to localized text.
            if (editDatabaseStr == null)
                editDatabaseStr = "Edit Database";

            if (newDatabaseStr == null)
                newDatabaseStr = "New Database";



            // newDatabase selects between the two strings resolved above.
            editForm.Title = newDatabase ? newDatabaseStr : editDatabaseStr;


            // Pre-fills the same four fields as the SQL editor.
            editForm.tbName.Text = database.Name;
            editForm.tbAlias.Text = database.Alias;
            editForm.tbConnectionString.Text = database.ConnectionString;
            editForm.checkBoxPromptUserNameAndPassword.IsChecked = database.PromptUserNameAndPassword;

            editForm.ShowDialog();
            if (editForm.DialogResult == true) {
                database.Alias = editForm.tbAlias.Text;
                database.ConnectionString = editForm.tbConnectionString.Text;
                database.PromptUserNameAndPassword = editForm.checkBoxPromptUserNameAndPassword.IsChecked == true;
                // A confirmed edit is copied back and renamed, but not added to the
                // recent-connections list.
                report.Dictionary.RenameDatabase(database, editForm.tbName.Text);
            }

            return editForm.DialogResult == true ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
        }

        public Stimulsoft.Report.Dictionary.StiUserNameAndPassword PromptUserNameAndPassword() {
            // Delegates with no designer.
            return PromptUserNameAndPassword(null);
        }

        public Stimulsoft.Report.Dictionary.StiUserNameAndPassword PromptUserNameAndPassword(StiWpfDesignerControl designer) {
            // Returns null for any designer: no credentials prompt is shown.
            return null;
        }

        /// <summary>
        /// Dereferences dictionary.Report.Designer.DesignerControl to build the event args, so a
        /// report without a designer fails here. DataStoreAdapterNew checks for that case first.
        /// </summary>
        public bool DataStoreAdapterEdit(Stimulsoft.Report.Dictionary.StiDataAdapterService adapter, Stimulsoft.Report.Dictionary.StiDictionary dictionary, Stimulsoft.Report.Dictionary.StiDataSource dataSource) {
            var args = new Stimulsoft.Report.Events.StiEditDataStoreAdapterEventArgs((StiWpfDesignerControl)dictionary.Report.Designer.DesignerControl, adapter, dictionary, dataSource);
            // A handler that sets DialogResult decides the outcome and no window opens.
            Stimulsoft.Report.StiOptions.Designer.Editors.InvokeEditDataStoreAdapter(args);
            if (args.DialogResult != null) return args.DialogResult.Value;

            // The final false opens the window for an existing source. The source is passed
            // through `as`, so a source that is not a StiDataStoreSource arrives as null.
            var form = new StiDataStoreSourceEditWindow((StiWpfDesignerControl)dictionary.Report.Designer.DesignerControl, dictionary, adapter, dataSource as Stimulsoft.Report.Dictionary.StiDataStoreSource, false);
            // The owner is set only when the report and its designer exist.
            if (dictionary.Report != null && dictionary.Report.Designer != null)
                form.Owner = (dictionary.Report.Designer.DesignerControl as StiWpfDesignerControl).FindWindow();
            form.Title = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit"));
            form.ShowDialog();

            // True only when the user confirmed; false and null both return false.
            return form.DialogResult == true;
        }

        public bool DataStoreAdapterNew(Stimulsoft.Report.Dictionary.StiDataAdapterService adapter, Stimulsoft.Report.Dictionary.StiDictionary dictionary, Stimulsoft.Report.Dictionary.StiDataSource dataSource) {
            // Null-safe: without a designer the event args and the window get null, and the window
            // has no owner.
            StiWpfDesignerControl wpfDesigner = dictionary.Report.Designer != null ? (StiWpfDesignerControl)dictionary.Report.Designer.DesignerControl : null;
            var editArgs = new Stimulsoft.Report.Events.StiEditDataStoreAdapterEventArgs(wpfDesigner, adapter, dictionary, dataSource);
            Stimulsoft.Report.StiOptions.Designer.Editors.InvokeEditDataStoreAdapter(editArgs);
            if (editArgs.DialogResult != null) return editArgs.DialogResult.Value;

            // The final true opens the window for a new source.
            var form = new StiDataStoreSourceEditWindow(wpfDesigner, dictionary, adapter, dataSource as Stimulsoft.Report.Dictionary.StiDataStoreSource, true);
            if (wpfDesigner != null) form.Owner = wpfDesigner.FindWindow();
            form.Title = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew"));
            form.ShowDialog();

            return form.DialogResult == true;
        }

        public bool VirtualAdapterEdit(Stimulsoft.Report.Dictionary.StiVirtualAdapterService adapter, Stimulsoft.Report.Dictionary.StiDictionary dictionary, Stimulsoft.Report.Dictionary.StiDataSource dataSource) {
            // No event is raised here. The window gets the dictionary and the source cast to
            // StiVirtualSource, which is null for other source types.
            var form = new Stimulsoft.Report.WpfDesign.Dictionary.StiVirtualSourceEditWindow(dictionary, dataSource as Stimulsoft.Report.Dictionary.StiVirtualSource);
            if (dictionary != null && dictionary.Report != null && dictionary.Report.Designer != null)
                form.Owner = (dictionary.Report.Designer.DesignerControl as StiWpfDesignerControl).FindWindow();
            // Edit and New differ only in the title key here; both build the same window from the
            // same arguments.
            form.Title = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceEdit"));
            form.ShowDialog();

            return form.DialogResult == true;
        }

        public bool VirtualAdapterNew(Stimulsoft.Report.Dictionary.StiVirtualAdapterService adapter, Stimulsoft.Report.Dictionary.StiDictionary dictionary, Stimulsoft.Report.Dictionary.StiDataSource dataSource) {
            // Same window and owner logic as VirtualAdapterEdit; only the DataSourceNew title
            // differs.
            var form = new Stimulsoft.Report.WpfDesign.Dictionary.StiVirtualSourceEditWindow(dictionary, dataSource as Stimulsoft.Report.Dictionary.StiVirtualSource);
            if (dictionary != null && dictionary.Report != null && dictionary.Report.Designer != null)
                form.Owner = (dictionary.Report.Designer.DesignerControl as StiWpfDesignerControl).FindWindow();
            form.Title = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew"));
            form.ShowDialog();

            return form.DialogResult == true;
        }

        public bool DataTransformationAdapterEdit(Stimulsoft.Report.Dictionary.StiDataTransformationAdapterService adapter, Stimulsoft.Report.Dictionary.StiDictionary dictionary, Stimulsoft.Report.Dictionary.StiDataSource dataSource) {
            // Always false: no editor opens for a data transformation source.
            return false;
        }

        public bool DataTransformationAdapterNew(Stimulsoft.Report.Dictionary.StiDataTransformationAdapterService adapter, Stimulsoft.Report.Dictionary.StiDictionary dictionary, Stimulsoft.Report.Dictionary.StiDataSource dataSource) {
            // Always false, as for editing.
            return false;
        }

        public bool CrossTabAdapterNew(Stimulsoft.Report.Dictionary.StiCrossTabAdapterService adapter, Stimulsoft.Report.Dictionary.StiDictionary dictionary, Stimulsoft.Report.Dictionary.StiDataSource dataSource) {
            // The final true marks a new cross-tab source. The owner is set only when a designer
            // is attached to the report.
            var form = new StiCrossTabDataSourceEditWindow(dictionary, dataSource as Stimulsoft.Report.Dictionary.StiCrossTabDataSource, true);
            if (dictionary != null && dictionary.Report != null && dictionary.Report.Designer != null)
                form.Owner = (dictionary.Report.Designer.DesignerControl as StiWpfDesignerControl).FindWindow();
            form.Title = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew"));
            form.ShowDialog();

            return form.DialogResult == true;
        }

        public bool CrossTabAdapterEdit(Stimulsoft.Report.Dictionary.StiCrossTabAdapterService adapter, Stimulsoft.Report.Dictionary.StiDictionary dictionary, Stimulsoft.Report.Dictionary.StiDataSource dataSource) {
            // The final false marks an existing cross-tab source; the rest matches
            // CrossTabAdapterNew.
            var form = new StiCrossTabDataSourceEditWindow(dictionary, dataSource as Stimulsoft.Report.Dictionary.StiCrossTabDataSource, false);
            if (dictionary != null && dictionary.Report != null && dictionary.Report.Designer != null)
                form.Owner = (dictionary.Report.Designer.DesignerControl as StiWpfDesignerControl).FindWindow();
            form.Title = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew"));
            form.ShowDialog();

            return form.DialogResult == true;
        }

        public System.Windows.Forms.DialogResult GoogleSheetsDatabaseEdit(Stimulsoft.Report.Dictionary.StiGoogleSheetsDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Reports OK without showing a window. The window-based Google Sheets editor is
            // reached through EditConnection instead.
            return System.Windows.Forms.DialogResult.OK;
        }

        public System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> GoogleSheetsDatabaseEditAsync(Stimulsoft.Report.Dictionary.StiGoogleSheetsDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Returns a Task.Run task that yields OK, with no window and no change to the
            // connection.
            return System.Threading.Tasks.Task.Run(() => {
                return System.Windows.Forms.DialogResult.OK;
            });
        }
        /// <summary>
        /// Runs the designer-free SQL editor on a thread-pool thread through Task.Run and awaits
        /// its result. The NoSQL wrapper below works the same way.
        /// </summary>
        public async System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> SqlDatabaseEditAsync(Stimulsoft.Report.Dictionary.StiSqlDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            System.Windows.Forms.DialogResult result = await System.Threading.Tasks.Task.Run(() => {
                return SqlDatabaseEdit(database, dictionary, newDatabase);
            });

            return result;
        }

        public async System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> NoSqlDatabaseEditAsync(Stimulsoft.Report.Dictionary.StiNoSqlDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            System.Windows.Forms.DialogResult result = await System.Threading.Tasks.Task.Run(() => {
                return NoSqlDatabaseEdit(database, dictionary, newDatabase);
            });

            return result;
        }

        public System.Windows.Forms.DialogResult DataWorldDatabaseEdit(Stimulsoft.Report.Dictionary.StiDataWorldDatabase dataWorldDatabase, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Calls the NoSQL editor directly, so the custom-connection event in EditConnection is
            // not raised for this type.
            return NoSqlDatabaseEdit(dataWorldDatabase, newDatabase, null, dictionary.Report);
        }

        public async System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> DataWorldDatabaseEditAsync(Stimulsoft.Report.Dictionary.StiDataWorldDatabase dataWorldDatabase, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Async form of the same NoSQL path, run through Task.Run.
            System.Windows.Forms.DialogResult result = await System.Threading.Tasks.Task.Run(() => {
                return NoSqlDatabaseEdit(dataWorldDatabase, dictionary, newDatabase);
            });

            return result;
        }

        public System.Windows.Forms.DialogResult QuickBooksDatabaseEdit(Stimulsoft.Report.Dictionary.StiQuickBooksDatabase quickBooksDatabase, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // QuickBooks is edited in the SQL window, again without the custom-connection event.
            return SqlDatabaseEdit(quickBooksDatabase, newDatabase, null, dictionary.Report);
        }

        public async System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> QuickBooksDatabaseEditAsync(Stimulsoft.Report.Dictionary.StiQuickBooksDatabase quickBooksDatabase, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Async form running the designer-free SQL editor through Task.Run.
            System.Windows.Forms.DialogResult result = await System.Threading.Tasks.Task.Run(() => {
                return SqlDatabaseEdit(quickBooksDatabase, dictionary, newDatabase);
            });

            return result;
        }

        public System.Windows.Forms.DialogResult GraphQLDatabaseEdit(Stimulsoft.Report.Dictionary.StiGraphQLDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // GraphQL uses the NoSQL editor directly, so no custom-connection event is raised.
            return NoSqlDatabaseEdit(database, newDatabase, null, dictionary.Report);
        }

        public async System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> GraphQLDatabaseEditAsync(Stimulsoft.Report.Dictionary.StiGraphQLDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Async form running the NoSQL editor through Task.Run.
            System.Windows.Forms.DialogResult result = await System.Threading.Tasks.Task.Run(() => {
                return NoSqlDatabaseEdit(database, dictionary, newDatabase);
            });

            return result;
        }
            // An HTTP or NocoDB connection keeps its settings in its connection string: edited in the NoSQL window.
        public System.Windows.Forms.DialogResult HttpDatabaseEdit(Stimulsoft.Report.Dictionary.ZenmezaHttpDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Uses the designer-free NoSQL overload, so the report comes from dictionary.Report
            // and the window is unowned.
            return NoSqlDatabaseEdit(database, dictionary, newDatabase);
        }

        public System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> HttpDatabaseEditAsync(Stimulsoft.Report.Dictionary.ZenmezaHttpDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Returns the NoSQL async task as it is, without awaiting it here.
            return NoSqlDatabaseEditAsync(database, dictionary, newDatabase);
        }

        public System.Windows.Forms.DialogResult NocoDatabaseEdit(Stimulsoft.Report.Dictionary.ZenmezaNocoDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Same path as the HTTP editor: the designer-free NoSQL overload.
            return NoSqlDatabaseEdit(database, dictionary, newDatabase);
        }

        public System.Threading.Tasks.Task<System.Windows.Forms.DialogResult> NocoDatabaseEditAsync(Stimulsoft.Report.Dictionary.ZenmezaNocoDatabase database, Stimulsoft.Report.Dictionary.StiDictionary dictionary, bool newDatabase) {
            // Returns the NoSQL async task directly.
            return NoSqlDatabaseEditAsync(database, dictionary, newDatabase);
        }

        // A user source is a data store source: edited in the data store window.
        public bool DbUserAdapterEdit(Stimulsoft.Report.Dictionary.StiDbUserAdapterService adapter, Stimulsoft.Report.Dictionary.StiDictionary dictionary, Stimulsoft.Report.Dictionary.StiDataSource dataSource) {
            // The user adapter is passed on as a data store adapter, so the editor event and the
            // precondition of a non-null designer apply here too.
            return DataStoreAdapterEdit(adapter, dictionary, dataSource);
        }

        public bool DbUserAdapterNew(Stimulsoft.Report.Dictionary.StiDbUserAdapterService adapter, Stimulsoft.Report.Dictionary.StiDictionary dictionary, Stimulsoft.Report.Dictionary.StiDataSource dataSource) {
            // Same for a new source: the designer may be absent, as DataStoreAdapterNew allows.
            return DataStoreAdapterNew(adapter, dictionary, dataSource);
        }
    }
}
