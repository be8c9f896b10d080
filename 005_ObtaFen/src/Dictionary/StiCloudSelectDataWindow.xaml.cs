/*
 * A WPF dialog that reads the tables, views and stored procedures of a database object, shows them
 * as a checkable tree, and writes the checked items back into the report's dictionary. On load,
 * RefreshObjects hides the tree and runs WorkerView_DoWork, either on a BackgroundWorker or inline
 * depending on a designer option, to fill the information field. The completion step then sets
 * DataContext to the window, so the bound ItemsTables, ViewsTables, StoredProceduresTables and
 * ItemsQueries properties enumerate. Queries created through the nested editor are tracked in
 * dataSources so that Cancel can remove them again. OK builds one PriviVelInformation holding only
 * checked items and columns, plus a full copy of checked tables, and passes both to
 * ApplyDatabaseInformation.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiCloudSelectDataWindow.xaml
    /// </summary>
    public partial class StiCloudSelectDataWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designer;
        private StiReport report;
        /// <summary>
        /// Filled by WorkerView_DoWork. It stays null until a fetch succeeds, and while it is null
        /// the table, view and procedure properties yield nothing.
        /// </summary>
        private PriviVelInformation information;
        /// <summary>
        /// Data sources created in the new-query editor and accepted during this session.
        /// ItemsQueries exposes them, and Cancel removes each of them from the report dictionary.
        /// </summary>
        private List<StiDataSource> dataSources = new List<StiDataSource>();
		/// <summary>
		/// Set by the Closing handler so that a background fetch finishing after the window starts
		/// closing does not touch its controls.
		/// </summary>
		private bool isFormClosing = false;
        /// <summary>
        /// Holds the database's own AllowException value while it is temporarily forced to true
        /// during the fetch.
        /// </summary>
        private bool allowExceptionRes = false;
        /// <summary>
        /// The nested editor opened by the new-query button. It is non-null only while that editor
        /// is open, so ThisClosed can close it together with this window.
        /// </summary>
        private StiDataStoreSourceEditWindow dataStoreSourceEditWindow = null;
        #endregion

        #region Properties
        /// <summary>
        /// Set once in the constructor. If it is null, RefreshObjects only clears DataContext and
        /// loads nothing.
        /// </summary>
        public PriviVel SelectedDatabase { get; private set; }
        /// <summary>
        /// Built by the OK handler from the checked tree items only.
        /// </summary>
        public PriviVelInformation InformationSelected { get; private set; }

        /// <summary>
        /// Becomes true only after OK has applied the selection. Cancel or closing the window
        /// leaves it false.
        /// </summary>
        public bool ResDialogResult { get; private set; }

        /// <summary>
        /// A lazy iterator that creates fresh wrappers on each enumeration, so resetting
        /// DataContext makes the tree pick up newly added queries.
        /// </summary>
        public IEnumerable<StiQuerieItem> ItemsQueries
        {
            get
            {
                if (this.dataSources != null)
                {
                    for (int index = 0; index < this.dataSources.Count; index++)
                    {
                        yield return new StiQuerieItem(this.dataSources[index]);
                    }
                }
            }
        }

        public IEnumerable<StiTableItemBase> ItemsTables
        {
            get
            {
                if (this.information != null)
                {
                    // The initial check state of every table item comes from the stored
                    // "CheckTables" setting, scoped by this window's Name, and defaults to true.
                    bool check = StiSettings.GetBool("CheckTables", this.Name, true);

                    if (this.information != null)
                    {
                        // Sorting reorders the underlying list in place by table name, and it is
                        // repeated on every enumeration.
                        this.information.Tables.Sort(new StiSortDataTableComparer());
                    }

                    for (int index = 0; (index < (this.information?.Tables.Count).GetValueOrDefault()); index++)
                    {
                        yield return new StiTableItem((this.information?.Tables[index]), null, check);
                    }
                }
            }
        }

        public IEnumerable<StiViewItemBase> ViewsTables
        {
            get
            {
                if (this.information != null)
                {
                    if (this.information != null)
                    {
                        // Views are ordered with the same name comparer as tables before they are
                        // wrapped.
                        this.information.Views.Sort(new StiSortDataTableComparer());
                    }

                    for (int index = 0; index < (this.information?.Views.Count); index++)
                    {
                        yield return new StiViewItem(this.information?.Views[index]);
                    }
                }
            }
        }

        public IEnumerable<StiStoredProceduresItemBase> StoredProceduresTables
        {
            get
            {
                if (this.information != null)
                {
                    if (this.information != null)
                    {
                        // Stored procedures are sorted in place like tables and views, then
                        // wrapped one item per procedure.
                        this.information.StoredProcedures.Sort(new StiSortDataTableComparer());
                    }

                    for (int index = 0; index < this.information.StoredProcedures.Count; index++)
                    {
                        yield return new StiStoredProceduresItem(this.information.StoredProcedures[index]);
                    }
                }
            }
        }
        #endregion

        #region Methods.Localize
        /// <summary>
        /// Localize visual elements of the form.
        /// </summary>
        public void Localize()
        {
            // WPF marks access keys with an underscore, so the ampersand marker in the localized
            // button text is converted.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            // Localized captions may end with a colon, which is stripped for these group labels.
            this.labelItemQueries.Text = StiLocalization.Get("FormDictionaryDesigner", "Queries").Replace(":", "");
            // MongoDB databases get the "Collections" caption for the table group instead of
            // "Tables".
            this.labelItemTables.Text = (this.SelectedDatabase is StiMongoDbDatabase) ? StiLocalization.Get("QueryBuilder", "Collections").Replace(":", "") : StiLocalization.Get("QueryBuilder", "Tables").Replace(":", "");
            this.labelItemViews.Text = StiLocalization.Get("QueryBuilder", "Views");
            this.labelItemStoredProcedures.Text = StiLocalization.Get("QueryBuilder", "Procedures").Replace(":", "");
            this.textBlockNewQuery.Text = StiLocalization.Get("FormDictionaryDesigner", "QueryNew").Replace(":", "");
            this.textBlockEditObject.Text = StiLocalization.Get("FormDictionaryDesigner", "EditQuery").Replace(":", "");
            this.label1.Text = StiLocalization.Get("FormDictionaryDesigner", "RetrievingDatabaseInformation").Replace(":", "");
        }
        #endregion

        #region Methods.Image
        private void InitImage()
        {
            ObtaFen.Images.StiDesignerWpfImages.InitImage(this.imageQueryNew, ObtaFen.Images.StiDesignerWpfImages.Actions.NewQuery(), false);
            ObtaFen.Images.StiDesignerWpfImages.InitImage(this.imageEdit, ObtaFen.Images.StiDesignerWpfImages.Actions.EditData(), false);

            ObtaFen.Images.StiDesignerWpfImages.InitImage(this.imageQueries, ObtaFen.Images.StiDesignerWpfImages.Dictionary16.Queries(), false);
            ObtaFen.Images.StiDesignerWpfImages.InitImage(this.imageDataTables, ObtaFen.Images.StiDesignerWpfImages.Dictionary16.DataTables(), false);
            ObtaFen.Images.StiDesignerWpfImages.InitImage(this.imageViews, ObtaFen.Images.StiDesignerWpfImages.Dictionary16.Views(), false);
            ObtaFen.Images.StiDesignerWpfImages.InitImage(this.imageStoredProcedures, ObtaFen.Images.StiDesignerWpfImages.Dictionary16.StoredProcedures(), false);
        }
        #endregion

        #region Methods
        private void CheckState()
        {
            // New queries are only possible for SQL databases. Editing additionally needs a
            // selected tree node whose Tag is a data source, which means a query node.
            this.tbNewQuery.IsEnabled = this.SelectedDatabase is StiSqlDatabase;

            this.tbEditObject.IsEnabled =
                this.treeViewObjects.SelectedItem != null &&
                (this.treeViewObjects.SelectedItem as StiTreeViewItem).Tag is StiDataSource;
        }

        private void RefreshObjects()
        {
            // Unbinding first empties the tree while the database information is being fetched.
            this.DataContext = null;

            if (this.SelectedDatabase == null) return;

            this.progressControl.IsActive = true;
            this.toolBar.Visibility = Visibility.Collapsed;
            this.separator.Visibility = Visibility.Collapsed;
            this.treeViewObjects.Visibility = Visibility.Collapsed;

            // When async commands are off, both steps run inline on the UI thread with null
            // arguments, which neither handler reads.
            if (StiOptions.Designer.AllowAsyncDataCommands)
            {
                var worker = new BackgroundWorker { WorkerSupportsCancellation = true };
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
            // DoWork may run on a worker thread, so the label change is marshalled synchronously
            // to the UI dispatcher at the highest priority.
            this.labelErrorMessage.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new RoutedEventHandler(delegate
            {
                this.labelErrorMessage.Visibility = Visibility.Collapsed;
            }), this, new RoutedEventArgs());
        }

        private void ShowErrorMessage(string message)
        {
            this.labelErrorMessage.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new RoutedEventHandler(delegate
            {
                this.labelErrorMessage.Text = message;
                this.labelErrorMessage.Visibility = Visibility.Visible;
            }), this, new RoutedEventArgs());
        }

        private void WorkerView_DoWork(object sender, DoWorkEventArgs e)
        {
            this.HideErrorMessage();

            try
            {
                // AllowException is forced on so that a failing fetch throws into the catch below,
                // where its message is shown. The previous value is restored after a successful
                // fetch.
                this.allowExceptionRes = this.SelectedDatabase.AllowException;
                this.SelectedDatabase.AllowException = true;
                this.information = this.SelectedDatabase.GetDatabaseInformation(this.report);
                this.SelectedDatabase.AllowException = this.allowExceptionRes;
            }
            catch (Exception st)
            {
                // After a failure, information keeps its earlier value, which is null on the first
                // load, so the tree shows no tables.
                this.ShowErrorMessage(st.Message);
            }
        }

        private void WorkerView_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Skips re-showing the tree if the window began closing while the fetch ran.
            if (this.isFormClosing) return;

            // Binding to the window now makes the tree enumerate the freshly filled information.
            this.DataContext = this;
            this.progressControl.IsActive = false;
            this.toolBar.Visibility = Visibility.Visible;
            this.separator.Visibility = Visibility.Visible;
            this.treeViewObjects.Visibility = Visibility.Visible;

            // Settings are reloaded so the table header checkbox reflects the stored CheckTables
            // value.
            StiSettings.Load();
            this.checkBoxTables.IsChecked = StiSettings.GetBool("CheckTables", this.Name, true);
        }
        #endregion

        #region Handlers.Event
        void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the fetch run only once, even if Loaded is raised again.
            this.Loaded -= this.This_Loaded;
            this.RefreshObjects();
        }

        private async void tbNewQueryClick(object sender, RoutedEventArgs e)
        {
            // Only SQL databases with a data adapter can create a query. Otherwise the button does
            // nothing.
            var sqlDatabase = this.SelectedDatabase as StiSqlDatabase;
            if (sqlDatabase == null) return;

            var serviceBase = sqlDatabase.GetDataAdapter();
            if (serviceBase == null) return;

            // This window is hidden while the modal editor is shown and is shown again once the
            // awaited dialog finishes.
            Hide();


            var dictionary = this.report.Dictionary;
            var dataSource = serviceBase.Create(dictionary) as StiSqlSource;

            // The new query's NameInSource is the database's Name, which ties it to this
            // connection.
            dataSource.NameInSource = sqlDatabase.Name;

            this.dataStoreSourceEditWindow = new StiDataStoreSourceEditWindow(this.designer, dictionary, serviceBase, dataSource, true)
            {
                Owner = this,
                Title = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew"),
            };

            // The Closed handler decides whether the new source is kept or removed from the
            // dictionary.
            this.dataStoreSourceEditWindow.Closed += DataStoreSourceEditWindow_Closed;

            await StiModalDialogLauncher.ShowAsync(this.dataStoreSourceEditWindow);
            Show();
        }

        private void DataStoreSourceEditWindow_Closed(object sender, EventArgs e)
        {
            // A rejected editor leaves an unwanted source in the dictionary, which is removed
            // here. An accepted one is recorded so that Cancel can still undo it.
            if (!this.dataStoreSourceEditWindow.ResDialogResult)
            {
                this.report.Dictionary.DataSources.Remove(this.dataStoreSourceEditWindow.DataSource);
            }
            else
            {
                // Resetting DataContext to null and back forces ItemsQueries to be re-enumerated,
                // so the new query appears in the tree.
                this.DataContext = null;
                this.dataSources.Add(this.dataStoreSourceEditWindow.DataSource);
                this.DataContext = this;
            }

            // Cleared so that ThisClosed does not try to close an editor that is already closed.
            this.dataStoreSourceEditWindow = null;
        }

        private void tbEditObjectClick(object sender, RoutedEventArgs e)
        {
            var dataSource = (this.treeViewObjects.SelectedItem as StiTreeViewItem).Tag as StiDataSource;
            var sqlDatabase = this.SelectedDatabase as StiSqlDatabase;
            if (sqlDatabase == null || dataSource == null) return;

            var serviceBase = sqlDatabase.GetDataAdapter();
            if (serviceBase == null) return;

            // Edit returns true when changes were accepted. Rebinding rebuilds the tree nodes, so
            // the edited source is selected again by its Tag.
            if (serviceBase.Edit(this.report.Dictionary, dataSource))
            {
                this.DataContext = null;
                this.DataContext = this;

                StiTreeViewHelper.SelectNodeByTag(this.treeViewObjects, dataSource);
            }
        }

        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            this.InformationSelected = new PriviVelInformation();
            // informationTemp receives full copies of the checked tables. For a table with columns
            // A, B and C where only B is checked, InformationSelected gets a table with B, and
            // informationTemp gets one with A, B and C.
            var informationTemp = new PriviVelInformation();

            #region Tables
            foreach (StiTableItem itemTable in this.itemTables.Items)
            {
                if (itemTable.IsChecked)
                {
                    var table = new DataTable(itemTable.Name);
                    var tableFull = new DataTable(itemTable.Name);
                    // A table's "Query" extended property, if any, is carried into both copies.
                    var query = itemTable.table.ExtendedProperties["Query"] as string;
                    if (!string.IsNullOrEmpty(query))
                    {
                        table.ExtendedProperties["Query"] = query;
                        tableFull.ExtendedProperties["Query"] = query;
                    }
                    foreach (StiSystemDataColumnItemBase itemColumn in itemTable.Items)
                    {
                        tableFull.Columns.Add(new DataColumn(itemColumn.Name, itemColumn.DateType));
                        if (itemColumn.IsChecked)
                        {
                            var column = new DataColumn(itemColumn.Name, itemColumn.DateType);
                            table.Columns.Add(column);
                        }
                    }
                    this.InformationSelected.Tables.Add(table);
                    informationTemp.Tables.Add(tableFull);
                }
            }
            #endregion

            #region Views
            // Views and stored procedures go only into the trimmed selection, with checked
            // columns, and get no full copy.
            foreach (StiViewItemBase itemView in this.itemViews.Items)
            {
                if (itemView.IsChecked)
                {
                    var table = new DataTable(itemView.Name);
                    foreach (StiSystemDataColumnItemBase itemColumn in itemView.Items)
                    {
                        if (itemColumn.IsChecked)
                        {
                            var column = new DataColumn(itemColumn.Name, itemColumn.DateType);
                            table.Columns.Add(column);
                        }
                    }
                    this.InformationSelected.Views.Add(table);
                }
            }
            #endregion

            #region StoredProcedures
            foreach (StiStoredProceduresItemBase itemStoredProcedures in this.itemStoredProcedures.Items)
            {
                if (itemStoredProcedures.IsChecked)
                {
                    var table = new DataTable(itemStoredProcedures.Name);
                    foreach (StiSystemDataColumnItemBase itemColumn in itemStoredProcedures.Items)
                    {
                        if (itemColumn.IsChecked)
                        {
                            var column = new DataColumn(itemColumn.Name, itemColumn.DateType);
                            table.Columns.Add(column);
                        }
                    }
                    this.InformationSelected.StoredProcedures.Add(table);
                }
            }
            #endregion

            // Both the trimmed selection and the full table copies are applied to the report
            // before the result flag is set and the window closes.
            this.SelectedDatabase.ApplyDatabaseInformation(this.InformationSelected, this.report, informationTemp);
            this.ResDialogResult = true;
            Close();
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            // Cancel undoes every query accepted during this session by removing it from the
            // report dictionary.
            foreach (var dataSource in this.dataSources)
            {
                this.report.Dictionary.DataSources.Remove(dataSource);
            }

            Close();
        }

        private void ThisClosed(object sender, EventArgs e)
        {
            // Closes a nested query editor that is still open when this window closes.
            this.dataStoreSourceEditWindow?.Close();

            // The window's size and position are stored for the next time it is opened.
            StiWindowHelper.SaveStateWindow(this, System.Drawing.Size.Empty);
        }

        private void This_Closing(object sender, CancelEventArgs e)
        {
            this.isFormClosing = true;
        }

        private void itemQueriesCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            // Each group's header checkbox pushes its state to every child. A null state counts as
            // unchecked, and InvokePropertyChanged refreshes each item's binding.
            bool check = (sender as StiCheckBox).IsChecked.GetValueOrDefault();
            foreach (StiQuerieItem itemQuerie in this.itemQueries.Items)
            {
                itemQuerie.IsChecked = check;
                itemQuerie.InvokePropertyChanged();
            }
        }

        private void itemTablesCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            bool check = (sender as StiCheckBox).IsChecked.GetValueOrDefault();
            foreach (StiTableItemBase itemTable in this.itemTables.Items)
            {
                itemTable.IsChecked = check;
                itemTable.InvokePropertyChanged();
            }

            // Only the table group persists its state. Load runs before Set so that Save writes
            // back the other stored settings unchanged.
            StiSettings.Load();
            StiSettings.Set("CheckTables", this.Name, check);
            StiSettings.Save();
        }

        private void itemViewsCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            bool check = (sender as StiCheckBox).IsChecked.GetValueOrDefault();
            foreach (StiViewItemBase itemView in this.itemViews.Items)
            {
                itemView.IsChecked = check;
                itemView.InvokePropertyChanged();
            }
        }

        private void itemStoredProceduresCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            bool check = (sender as StiCheckBox).IsChecked.GetValueOrDefault();
            foreach (StiStoredProceduresItemBase itemStoredProcedures in this.itemStoredProcedures.Items)
            {
                itemStoredProcedures.IsChecked = check;
                itemStoredProcedures.InvokePropertyChanged();
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Orders tables by name. Two null names are equal, and a null name sorts before any
        /// non-null name. Otherwise the comparison is ordinal, so "Zeta" sorts before "alpha".
        /// </summary>
        public class StiSortDataTableComparer : IComparer<DataTable>
        {
            public int Compare(DataTable x, DataTable y)
            {
                if (x.TableName == null)
                {
                    if (y.TableName == null)
                    {
                        return 0;
                    }
                    return -1;
                }

                if (y.TableName == null)
                {
                    return 1;
                }
                return string.CompareOrdinal(x.TableName, y.TableName);
            }
        }

        public StiCloudSelectDataWindow(StiDesignerControl designer, StiReport report, PriviVel selectedDatabase)
        {
            this.InitializeComponent();

            // In the XAML designer, nothing beyond the visual tree is set up.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = ObtaFen.Helpers.StiDesignerIconHelper.Get();
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewObjects);

            this.HelpUrl = "user-manual/data_data_dictionary_datasources_creating_data_source.htm";
            // This Name also scopes the CheckTables setting and the saved window state.
            this.Name = StiWindowHelper.GetName(this);

            this.designer = designer;
            this.report = report;
            this.SelectedDatabase = selectedDatabase;

            // Queries, views and stored procedures only apply to SQL databases, so these groups
            // are hidden for all other kinds.
            if (!(selectedDatabase is StiSqlDatabase))
            {
                this.itemViews.Visibility = Visibility.Collapsed;
                this.itemQueries.Visibility = Visibility.Collapsed;
                this.itemStoredProcedures.Visibility = Visibility.Collapsed;
            }

            // The toolbar state is set up before the window is shown, using the database kind and
            // the current tree selection.
            this.CheckState();
            StiWindowHelper.LoadStateWindow(this, System.Drawing.Size.Empty, false);
            this.Localize();
            this.InitImage();
        }
        #endregion
    }
}
