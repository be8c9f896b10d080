/*
 * Shows the schema of one chosen database connection so the user can pick which tables, columns,
 * relations, views and stored procedures to bring into a report's dictionary. When the window
 * loads, the schema is fetched into the `information` field, either on a BackgroundWorker or
 * inline. The completion handler then binds the window to itself, and the item properties wrap
 * that schema for the tree. SQL sources created through the New Query button go into the report
 * dictionary and into `dataSources`, and Cancel takes them out again. OK turns the checked items
 * into a PriviVelInformation and passes it, with a second one holding every column of each checked
 * table, to ApplyDatabaseInformation.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Wpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Интерактивная логика для StiSelectDataWindow.xaml
    /// </summary>
    public partial class StiSelectDataWindow : StiWindow, IComponentConnector
    {
        #region Fields

        /// <summary>
        /// Designer control, passed on to the edit window that the New Query button opens.
        /// </summary>
        private StiDesignerControl designer;

        /// <summary>
        /// Report whose dictionary gets new query sources and, on OK, the applied schema selection.
        /// </summary>
        private StiReport report;

        /// <summary>
        /// SQL sources accepted from the New Query window while this dialog is open. ItemsQueries
        /// lists them, and ButtonCancel_Click removes them from the report dictionary again.
        /// </summary>
        private List<StiDataSource> dataSources = new List<StiDataSource>();

        /// <summary>
        /// Schema filled by WorkerView_DoWork. It stays null until loading succeeds, and while it
        /// is null the tables, views and procedures lists yield nothing.
        /// </summary>
        private PriviVelInformation information;

        /// <summary>
        /// Set by This_Closing so that a load finishing late does not rebind or reveal controls on
        /// a window that is closing.
        /// </summary>
        private bool isFormClosing;

        /// <summary>
        /// Value of AllowException on the connection before loading, restored in the finally block
        /// of WorkerView_DoWork.
        /// </summary>
        private bool allowExceptionRes;

        /// <summary>
        /// New-query edit window while it exists, otherwise null. This_Closed closes it together
        /// with this window.
        /// </summary>
        private StiDataStoreSourceEditWindow dataStoreSourceEditWindow;
        #endregion

        #region Properties
        /// <summary>
        /// Set once in the constructor and never changed afterwards.
        /// </summary>
        public PriviVel SelectedDatabase { get; private set; }

        /// <summary>
        /// Filled only by ButtonOk_Click.
        /// </summary>
        public PriviVelInformation InformationSelected { get; private set; }

        /// <summary>
        /// Becomes true only after ButtonOk_Click has applied the selection. Cancel and other ways
        /// of closing leave it false.
        /// </summary>
        public bool ResDialogResult { get; private set; }

        /// <summary>
        /// Each enumeration builds new wrappers over `dataSources`. Resetting DataContext to null
        /// and back to this makes bindings read the property again and get a fresh list.
        /// </summary>
        public IEnumerable<StiQuerieItem> ItemsQueries
        {
            get
            {
                if (dataSources == null) yield break;
                foreach (var tableInfo in dataSources)
                {
                    yield return new StiQuerieItem(tableInfo);
                }
            }
        }

        public IEnumerable<StiTableItemBase> ItemsTables
        {
            get
            {
                if (information == null) yield break;
                // Tables start checked or unchecked from the saved "CheckTables" setting keyed by
                // this window's Name, true if none is saved. ItemTables_CheckedUnchecked writes
                // the same key.
                var checkStateForIsChecked = Stimulsoft.Report.StiSettings.GetBool("CheckTables", this.Name, true);
                // Sorts the schema list in place on every enumeration, so information.Tables
                // itself stays reordered. The order is ordinal: "Orders" comes before "customers"
                // because 'O' (79) is less than 'c' (99).
                information.Tables.Sort(new StiSortDataTableComparer());
                foreach (var tableInfo in information.Tables)
                {
                    yield return new StiTableItem(tableInfo, information.Relations, checkStateForIsChecked);
                }
            }
        }

        public IEnumerable<StiViewItemBase> ViewsTables
        {
            get
            {
                if (information == null) yield break;
                // Same in-place ordinal sort as for tables.
                information.Views.Sort(new StiSortDataTableComparer());
                foreach (var viewInfo in information.Views)
                {
                    yield return new StiViewItem(viewInfo);
                }
            }
        }

        public IEnumerable<StiStoredProceduresItemBase> StoredProceduresTables
        {
            get
            {
                if (information == null) yield break;
                // Same in-place ordinal sort as for tables.
                information.StoredProcedures.Sort(new StiSortDataTableComparer());
                foreach (var tableInfo in information.StoredProcedures)
                {
                    yield return new StiStoredProceduresItem(tableInfo);
                }
            }
        }
        #endregion

        #region Methods
        public StiSelectDataWindow(StiDesignerControl designer, StiReport report, PriviVel selectedDatabase)
        {
            this.InitializeComponent();
            // In a XAML design surface there is no real designer or report, so runtime setup is
            // skipped.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = (System.Windows.Media.ImageSource)StiDesignerIconHelper.Get();
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewObjects);
            this.HelpUrl = StiHelpProvider.Designer.DictionaryCreatingDataSource;
            // Name is set before anything reads the "CheckTables" setting, because that setting is
            // keyed by this.Name.
            this.Name = StiWindowHelper.GetName(this);

            this.designer = designer;
            this.report = report;
            this.SelectedDatabase = selectedDatabase;
            // Only SQL connections show views, queries and stored procedures. Other connections
            // list tables alone.
            if (!(selectedDatabase is StiSqlDatabase))
            {
                this.itemViews.Visibility = Visibility.Collapsed;
                this.itemQueries.Visibility = Visibility.Collapsed;
                this.itemStoredProcedures.Visibility = Visibility.Collapsed;
            }
            // Nothing is selected in the tree yet, so the edit button starts disabled. New Query
            // is enabled only for SQL connections.
            this.CheckState();
            // Restores the window placement saved by This_Closed.
            StiWindowHelper.LoadStateWindow(this, System.Drawing.Size.Empty, false);
            this.Localize();
            this.DoScaling();
        }

        public void Localize()
        {
            // The localized text marks access keys with '&' in WinForms style, and WPF uses '_'
            // for the same purpose.
            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            // Strips the trailing colon that these localized strings carry, since they are used
            // here as plain headers.
            this.labelItemQueries.Text = StiLocalization.Get("FormDictionaryDesigner", "Queries").Replace(":", "");
            // MongoDB connections label the tables group as collections.
            this.labelItemTables.Text = SelectedDatabase is StiMongoDbDatabase
                ? StiLocalization.Get("QueryBuilder", "Collections").Replace(":", "")
                : StiLocalization.Get("QueryBuilder", "Tables").Replace(":", "");
            this.labelItemViews.Text = StiLocalization.Get("QueryBuilder", "Views");
            this.labelItemStoredProcedures.Text = StiLocalization.Get("QueryBuilder", "Procedures").Replace(":", "");
            this.buttonNewQuery.Content = StiLocalization.Get("FormDictionaryDesigner", "QueryNew").Replace(":", "");
            this.buttonEditObject.Content = StiLocalization.Get("FormDictionaryDesigner", "EditQuery").Replace(":", "");
            this.label1.Text = StiLocalization.Get("FormDictionaryDesigner", "RetrievingDatabaseInformation").Replace(":", "");
        }

        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Dictionary.Queries(), imageQueries, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Dictionary.DataTables(), imageDataTables, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Dictionary.DataViews(), imageViews, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Dictionary.StoredProcedures(), imageStoredProcedures, StiScaleImageMode.Default, false);
        }

        private void CheckState()
        {
            this.buttonNewQuery.IsEnabled = this.SelectedDatabase is StiSqlDatabase;
            this.buttonEditObject.IsEnabled =
                this.treeViewObjects.SelectedItem != null &&
                ((StiTreeViewItem)this.treeViewObjects.SelectedItem).Tag is StiDataSource;
        }

        /// <summary>
        /// Clears the binding and shows the progress indicator in place of the toolbar and tree,
        /// then loads the schema. If there is no connection it returns with DataContext null, so
        /// the lists stay empty.
        /// </summary>
        private void RefreshObjects()
        {
            this.DataContext = null;
            if (this.SelectedDatabase == null) return;

            this.progressControl.IsActive = true;
            this.toolBar.Visibility = Visibility.Collapsed;
            this.treeViewObjects.Visibility = Visibility.Collapsed;

            // Without async data commands, both handlers run inline on the UI thread. Their null
            // arguments are never read.
            if (StiOptions.Designer.AllowAsyncDataCommands)
            {
                var worker = new BackgroundWorker
                {
                    WorkerSupportsCancellation = true
                };
                worker.DoWork += this.WorkerView_DoWork;
                worker.RunWorkerCompleted += this.WorkerView_RunWorkerCompleted;
                worker.RunWorkerAsync();
            }
            else
            {
                this.WorkerView_DoWork(null, null);
                this.WorkerView_RunWorkerCompleted(null, null);
            }
        }

        private void HideErrorMessage()
        {
            // Invoked through the label's dispatcher, because WorkerView_DoWork may run on a
            // worker thread.
            this.labelErrorMessage.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new RoutedEventHandler((a, b) =>
            {
                this.labelErrorMessage.Visibility = Visibility.Collapsed;
            }), this, new RoutedEventArgs());
        }

        private void ShowErrorMessage(string message)
        {
            // Marshalled to the UI thread the same way as HideErrorMessage.
            this.labelErrorMessage.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new RoutedEventHandler((a, b) =>
            {
                this.labelErrorMessage.Text = message;
                this.labelErrorMessage.Visibility = Visibility.Visible;
            }), this, new RoutedEventArgs());
        }

        private void WorkerView_DoWork(object sender, DoWorkEventArgs e)
        {
            this.HideErrorMessage();

            // AllowException is forced to true only for the duration of GetDatabaseInformation.
            // The finally block restores the saved value even when the call throws.
            allowExceptionRes = this.SelectedDatabase.AllowException;
            try
            {
                this.SelectedDatabase.AllowException = true;
                this.information = this.SelectedDatabase.GetDatabaseInformation(this.report);
            }
            catch (Exception ex)
            {
                // On failure `information` keeps its previous value (null on a first load), and
                // the message appears above the empty lists.
                this.ShowErrorMessage(ex.Message);
            }
            finally
            {
                this.SelectedDatabase.AllowException = allowExceptionRes;
            }
        }

        /// <summary>
        /// Runs on the UI thread, either as the BackgroundWorker completion or inline. Binding the
        /// window to itself makes the item properties enumerate the loaded schema.
        /// </summary>
        private void WorkerView_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!this.isFormClosing)
            {
                this.DataContext = this;
                this.progressControl.IsActive = false;
                this.toolBar.Visibility = Visibility.Visible;
                this.treeViewObjects.Visibility = Visibility.Visible;
                // Settings are reloaded before reading so that the header checkbox reflects the
                // last saved "CheckTables" value.
                Stimulsoft.Report.StiSettings.Load();
                this.checkBoxTables.IsChecked = Stimulsoft.Report.StiSettings.GetBool("CheckTables", this.Name, true);
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes so the schema loads only on the first Loaded event.
            this.Loaded -= this.This_Loaded;
            RefreshObjects();
        }

        /// <summary>
        /// Hides this window while a modal editor creates a new SQL source for the same connection,
        /// then shows this window again.
        /// </summary>
        private async void ButtonNewQuery_Click(object sender, RoutedEventArgs e)
        {
            if (!(this.SelectedDatabase is StiSqlDatabase database)) return;

            var adapter = database.GetDataAdapter();
            if (adapter == null) return;

            this.Hide();

            var dictionary = this.report.Dictionary;
            var dataSource = adapter.Create(dictionary) as StiSqlSource;
            // The new source's NameInSource is the connection's name.
            dataSource.NameInSource = database.Name;

            this.dataStoreSourceEditWindow = new StiDataStoreSourceEditWindow(designer, dictionary, adapter, dataSource, true)
            {
                Owner = this,
                Title = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew")
            };
            // Subscribed before showing, so the result is handled when the editor closes.
            this.dataStoreSourceEditWindow.Closed += this.DataStoreSourceEditWindow_Closed;

            await StiModalDialogLauncher.ShowAsync(this.dataStoreSourceEditWindow);
            this.Show();
        }

        /// <summary>
        /// A cancelled editor has its source removed from the report dictionary. An accepted source
        /// is added to `dataSources`, and the DataContext reset rebuilds the Queries list with it.
        /// </summary>
        private void DataStoreSourceEditWindow_Closed(object sender, EventArgs e)
        {
            if (!this.dataStoreSourceEditWindow.ResDialogResult)
            {
                this.report.Dictionary.DataSources.Remove(this.dataStoreSourceEditWindow.DataSource);
            }
            else
            {
                this.DataContext = null;
                this.dataSources.Add(this.dataStoreSourceEditWindow.DataSource);
                this.DataContext = this;
            }

            // Cleared so that This_Closed does not try to close an editor that is already gone.
            this.dataStoreSourceEditWindow = null;
        }

        /// <summary>
        /// Only tree nodes tagged with a data source can be edited, and only through the SQL
        /// connection's adapter.
        /// </summary>
        private void ButtonEditObject_Click(object sender, RoutedEventArgs e)
        {
            var dataSource = ((StiTreeViewItem)this.treeViewObjects.SelectedItem).Tag as StiDataSource;
            if (!(this.SelectedDatabase is StiSqlDatabase database) || dataSource == null) return;

            var adapter = database.GetDataAdapter();
            if (adapter == null) return;

            // When the edit is accepted, rebinding recreates the tree items, so the edited node is
            // found again by its tag and reselected.
            if (adapter.Edit(this.report.Dictionary, dataSource))
            {
                this.DataContext = null;
                this.DataContext = this;
                StiTreeViewHelper.SelectNodeByTag(this.treeViewObjects, dataSource);
            }
        }

        /// <summary>
        /// Builds two schema descriptions from the checked tables. InformationSelected holds only
        /// the checked columns and relations. queriesInformation holds every column of each checked
        /// table. For a table with Id (checked, key) and Name (unchecked), newTable gets Id with
        /// PrimaryKey [Id], and queryTable gets both Id and Name.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            #region Create data information
            this.InformationSelected = new PriviVelInformation();
            var queriesInformation = new PriviVelInformation();
            foreach (StiTableItem tableItem in this.itemTables.Items)
            {
                if (tableItem.IsChecked)
                {
                    var newTable = new DataTable(tableItem.Name);
                    var queryTable = new DataTable(tableItem.Name);
                    // A query text stored on the schema table is copied to both new tables.
                    var queryText = tableItem.table.ExtendedProperties["Query"] as string;
                    if (!string.IsNullOrEmpty(queryText))
                    {
                        newTable.ExtendedProperties["Query"] = queryText;
                        queryTable.ExtendedProperties["Query"] = queryText;
                    }
                    var primaryKey = new List<DataColumn>();

                    foreach (var columnInfoItemBase in tableItem.Items)
                    {
                        var columnInfo = columnInfoItemBase as StiSystemDataColumnItem;
                        if (columnInfo != null)
                        {
                            var newColumn = new DataColumn(columnInfo.Name, columnInfo.DateType);
                            // A separate DataColumn is needed because a DataColumn can belong to
                            // only one DataTable.
                            queryTable.Columns.Add(new DataColumn(columnInfo.Name, columnInfo.DateType));
                            if (columnInfo.IsChecked)
                            {
                                newTable.Columns.Add(newColumn);
                                if (columnInfo.IsPrimaryKey)
                                    primaryKey.Add(newColumn);
                            }
                            // A column item is never also a relation item, so the relation check
                            // is skipped.
                            continue;
                        }

                        var relationInfo = columnInfoItemBase as StiSystemDataRelationItem;
                        if (relationInfo != null && relationInfo.IsChecked)
                        {
                            // Built from the original relation's parent and child columns, which
                            // are columns of the loaded schema tables, not of newTable. Relations
                            // are gathered only from checked tables.
                            var relation = new DataRelation(relationInfo.DataRelation.RelationName,
                                relationInfo.DataRelation.ParentColumns,
                                relationInfo.DataRelation.ChildColumns);

                            this.InformationSelected.Relations.Add(relation);
                        }
                    }

                    // PrimaryKey is set only when at least one checked column is a key. Unchecked
                    // key columns are left out of it.
                    if (primaryKey.Count > 0)
                        newTable.PrimaryKey = primaryKey.ToArray();

                    this.InformationSelected.Tables.Add(newTable);
                    queriesInformation.Tables.Add(queryTable);
                }
            }
            // Views and stored procedures keep only their checked columns and have no keys,
            // relations or query table.
            foreach (StiViewItemBase viewItem in this.itemViews.Items)
            {
                if (viewItem.IsChecked)
                {
                    var newTable = new DataTable(viewItem.Name);

                    foreach (StiSystemDataColumnItemBase columnInfoItemBase in viewItem.Items)
                    {
                        if (columnInfoItemBase.IsChecked)
                        {
                            var newColumn = new DataColumn(columnInfoItemBase.Name, columnInfoItemBase.DateType);
                            newTable.Columns.Add(newColumn);
                        }
                    }

                    this.InformationSelected.Views.Add(newTable);
                }
            }
            foreach (StiStoredProceduresItemBase storedProceduresItemBase in this.itemStoredProcedures.Items)
            {
                if (storedProceduresItemBase.IsChecked)
                {
                    var newTable = new DataTable(storedProceduresItemBase.Name);

                    foreach (StiSystemDataColumnItemBase columnInfoItemBase in storedProceduresItemBase.Items)
                    {
                        if (columnInfoItemBase.IsChecked)
                        {
                            var newColumn = new DataColumn(columnInfoItemBase.Name, columnInfoItemBase.DateType);
                            newTable.Columns.Add(newColumn);
                        }
                    }

                    this.InformationSelected.StoredProcedures.Add(newTable);
                }
            }
            #endregion

            // queriesInformation carries tables only.
            this.SelectedDatabase.ApplyDatabaseInformation(this.InformationSelected, this.report, queriesInformation);
            this.ResDialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Takes the sources created during this session back out of the dictionary.
        /// ResDialogResult stays false.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            foreach (var dataSource in dataSources)
            {
                report.Dictionary.DataSources.Remove(dataSource);
            }
            this.Close();
        }

        /// <summary>
        /// Closes a still-open new-query editor, then saves the placement that the constructor
        /// restores.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            this.dataStoreSourceEditWindow?.Close();
            StiWindowHelper.SaveStateWindow(this, System.Drawing.Size.Empty);
        }

        private void This_Closing(object sender, CancelEventArgs e)
        {
            this.isFormClosing = true;
        }

        /// <summary>
        /// The group checkbox sets every query item to its state. InvokePropertyChanged makes each
        /// item's row show the new value.
        /// </summary>
        private void ItemQueries_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var isChecked = ((StiCheckBox)sender).IsChecked.GetValueOrDefault();

            foreach (StiQuerieItem queriItem in this.itemQueries.Items)
            {
                queriItem.IsChecked = isChecked;
                queriItem.InvokePropertyChanged();
            }
        }

        private void ItemTables_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var isChecked = ((StiCheckBox)sender).IsChecked.GetValueOrDefault();

            foreach (StiTableItemBase tableItem in this.itemTables.Items)
            {
                tableItem.IsChecked = isChecked;
                tableItem.InvokePropertyChanged();
            }
            // Reloads, sets this one key and saves, so the next ItemsTables enumeration and the
            // next session start with this choice.
            Stimulsoft.Report.StiSettings.Load();
            Stimulsoft.Report.StiSettings.Set("CheckTables", this.Name, isChecked);
            Stimulsoft.Report.StiSettings.Save();
        }

        private void ItemViews_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var isChecked = ((StiCheckBox)sender).IsChecked.GetValueOrDefault();

            foreach (StiViewItemBase viewItem in this.itemViews.Items)
            {
                viewItem.IsChecked = isChecked;
                viewItem.InvokePropertyChanged();
            }
        }

        private void ItemStoredProcedures_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var isChecked = ((StiCheckBox)sender).IsChecked.GetValueOrDefault();

            foreach (StiStoredProceduresItemBase storedProceduresItemBase in this.itemStoredProcedures.Items)
            {
                storedProceduresItemBase.IsChecked = isChecked;
                storedProceduresItemBase.InvokePropertyChanged();
            }
        }
        #endregion

        #region Sort
        /// <summary>
        /// Allows to sort tables.
        /// </summary>
        public class StiSortDataTableComparer : IComparer<DataTable>
        {
            /// <summary>
            /// Null table names sort first and two null names compare equal. Otherwise the order is
            /// ordinal: "B" (66) comes before "a" (97).
            /// </summary>
            public int Compare(DataTable x, DataTable y)
            {
                if (x.TableName == null)
                {
                    if (y.TableName == null)
                        return 0;

                    return -1;
                }

                if (y.TableName == null) return 1;

                return string.CompareOrdinal(x.TableName, y.TableName);
            }
        }
        #endregion
    }
}
