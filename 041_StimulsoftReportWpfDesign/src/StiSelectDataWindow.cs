/*
 * A WPF dialog that loads schema information for SelectedDatabase and lets the user pick tables,
 * views, stored procedures and their columns, plus create or edit SQL queries. On Loaded,
 * RefreshObjects calls GetDatabaseInformation either on a BackgroundWorker or inline, and stores
 * the result in information. A second path fills wcfInformation instead, from a byte result passed
 * to ApplyResultAfterBuildObjects. The tree binds to the ItemsQueries, ItemsTables, ViewsTables
 * and StoredProceduresTables properties, so setting DataContext to null and then back to this
 * forces them to be enumerated again. On OK, the checked items are turned into DataTables holding
 * only their checked columns, and these are applied to the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.WpfDesign.WCFService;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using StiParseResultsHelper = Stimulsoft.Report.WCFService.StiParseResultsHelper;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiSelectDataWindow : StiWindow
    {
        #region Classes

        /// <summary>
        /// Orders DataTables by TableName, with null names first. The comparison is ordinal, so
        /// "Zeta" sorts before "alpha" because uppercase letters have lower code points. Two null
        /// names compare as equal (0), and a null name against "A" gives -1.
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

        /// <summary>
        /// Orders TableInfo entries ordinally by tableName. One shared instance, created in the
        /// static constructor, is reused for every sort.
        /// </summary>
        private class TableHelperComparer : IComparer<PriviVelBuildHelper.TableInfo>
        {
            #region Fields
            public static readonly TableHelperComparer comparer;

            #endregion

            #region Methods
            public int Compare(PriviVelBuildHelper.TableInfo x, PriviVelBuildHelper.TableInfo y)
            {
                return string.Compare(x.tableName, y.tableName, StringComparison.Ordinal);
            }
            #endregion

            #region Constructors
            static TableHelperComparer()
            {
                TableHelperComparer.comparer = new TableHelperComparer();
            }

            #endregion
        }
        #endregion

        #region Fields
        /// <summary>
        /// Queries created through the new-query button in this dialog. Each one is already in the
        /// report dictionary, so Cancel walks this list to remove them again. ItemsQueries reads
        /// this list.
        /// </summary>
        private readonly List<StiDataSource> dataSources = new List<StiDataSource>();

        private StiWpfDesignerControl designer;
        private StiReport report;
        /// <summary>
        /// Schema received through the WCF path, keyed by "Tables", "Views" and "StoredProcedures".
        /// The item properties read it only while information is null.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, List<PriviVelBuildHelper.TableInfo>> wcfInformation;
        /// <summary>
        /// Schema returned by GetDatabaseInformation. When it is set, it takes precedence over
        /// wcfInformation in every item property.
        /// </summary>
        private PriviVelInformation information;
        /// <summary>
        /// Set by the Closing handler so that a background load finishing after close does not
        /// touch the window.
        /// </summary>
        private bool isFormClosing;
        /// <summary>
        /// Holds the database's own AllowException value while the load temporarily forces it to
        /// true.
        /// </summary>
        private bool allowExceptionRes;
        #endregion

        #region Methods.Realization
        /// <summary>
        /// Sets caption texts from localization. The Replace turns '&amp;' access-key markers into
        /// the underscore that WPF content uses for access keys. MongoDB and Cassandra databases
        /// get the "Collections" caption instead of "Tables".
        /// </summary>
        public void Localize()
        {
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            this.labelItemQueries.Text = StiLocalization.Get("FormDictionaryDesigner", "Queries");
            this.labelItemTables.Text = (this.SelectedDatabase is StiMongoDbDatabase) || (this.SelectedDatabase is StiCassandraDatabase) ? StiLocalization.Get("QueryBuilder", "Collections") : StiLocalization.Get("QueryBuilder", "Tables");
            this.labelItemViews.Text = StiLocalization.Get("QueryBuilder", "Views");
            this.labelItemStoredProcedures.Text = StiLocalization.Get("QueryBuilder", "Procedures");
            this.tbNewQuery.Content = StiLocalization.Get("FormDictionaryDesigner", "QueryNew");
            this.textBlockEditObject.Text = StiLocalization.Get("FormDictionaryDesigner", "EditQuery");
            this.label1.Text = StiLocalization.Get("FormDictionaryDesigner", "RetrievingDatabaseInformation");
        }

        /// <summary>
        /// Loads the edit, queries, tables, views and stored-procedure icons into their image
        /// controls.
        /// </summary>
        private void DoScaling()
        {
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.Edit(), this.imageEdit);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Queries(), this.imageQueries);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.DataTables(), this.imageDataTables);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.DataViews(), this.imageViews);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.StoredProcedures(), this.imageStoredProcedures);
        }

        /// <summary>
        /// New query is enabled only for SQL databases. Edit is enabled only when the selected tree
        /// node's Tag is a StiDataSource, which holds for query nodes.
        /// </summary>
        private void CheckState()
        {
            this.tbNewQuery.IsEnabled = this.SelectedDatabase is StiSqlDatabase;
            this.tbEditObject.IsEnabled = this.treeViewObjects.SelectedItem != null && ((StiTreeViewItem)this.treeViewObjects.SelectedItem).Tag is StiDataSource;
        }

        /// <summary>
        /// Clears DataContext first so the tree shows nothing stale. With no database it returns
        /// there, and the view stays empty.
        /// </summary>
        private void RefreshObjects()
        {
            this.DataContext = null;

            if (this.SelectedDatabase == null) return;

            // Shows the progress indicator and hides the toolbar and tree until
            // WorkerView_RunWorkerCompleted restores them.
            this.progressControl.IsActive = true;
            this.toolBar.Visibility = Visibility.Collapsed;
            this.treeViewObjects.Visibility = Visibility.Collapsed;

            if (StiOptions.Designer.AllowAsyncDataCommands)
            {
                var worker = new System.ComponentModel.BackgroundWorker { WorkerSupportsCancellation = true };
                worker.DoWork += this.WorkerView_DoWork;
                worker.RunWorkerCompleted += this.WorkerView_RunWorkerCompleted;
                worker.RunWorkerAsync();
            }
            else
            {
                // Without async commands the same two handlers run inline, in order, on the UI
                // thread. They ignore their sender and args, so passing null is accepted.
                this.WorkerView_DoWork(null, null);
                this.WorkerView_RunWorkerCompleted(null, null);
            }
        }

        /// <summary>
        /// Marshals the change through the label's Dispatcher because WorkerView_DoWork may run on
        /// a background thread.
        /// </summary>
        private void HideErrorMessage()
        {
            this.labelErrorMessage.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new RoutedEventHandler((a, b) =>
            {
                this.labelErrorMessage.Visibility = Visibility.Collapsed;
            }), this, new RoutedEventArgs());
        }

        private void ShowErrorMessage(string message)
        {
            this.labelErrorMessage.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new RoutedEventHandler((a, b) =>
            {
                this.labelErrorMessage.Text = message;
                this.labelErrorMessage.Visibility = Visibility.Visible;
            }), this, new RoutedEventArgs());
        }

        /// <summary>
        /// Runs on the worker thread when async is enabled. It forces AllowException to true so
        /// that a failure surfaces as an exception, and the message then appears in
        /// labelErrorMessage. If the call throws, information keeps its previous value (null on
        /// first load), and the tree ends up empty after completion.
        /// </summary>
        private void WorkerView_DoWork(object sender, DoWorkEventArgs e)
        {
            HideErrorMessage();

            try
            {
                this.allowExceptionRes = this.SelectedDatabase.AllowException;
                this.SelectedDatabase.AllowException = true;
                try
                {
                    this.information = this.SelectedDatabase.GetDatabaseInformation(report);
                }
                finally
                {
                    // Restores the database's original setting even when GetDatabaseInformation
                    // throws.
                    this.SelectedDatabase.AllowException = this.allowExceptionRes;
                }
            }
            catch (Exception exc)
            {
                ShowErrorMessage(exc.Message);
            }
        }

        private void WorkerView_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The window is already closing, so the result is dropped and no controls are updated.
            if (this.isFormClosing) return;

            // Binding DataContext makes the tree enumerate the item properties over the freshly
            // loaded information.
            this.DataContext = this;
            this.progressControl.IsActive = false;
            this.toolBar.Visibility = Visibility.Visible;
            this.treeViewObjects.Visibility = Visibility.Visible;

            // Reloads settings before reading so the tables check box reflects the stored
            // "CheckTables" value for this window's Name, defaulting to true.
            StiSettings.Load();
            this.checkBoxTables.IsChecked = StiSettings.GetBool("CheckTables", Name, true);
        }

        /// <summary>
        /// When the WCF build-objects event is in use, it serializes the build settings and hands
        /// them to that event. A null payload stops here. Otherwise it loads schema synchronously
        /// through BuildObjects.
        /// </summary>
        private void PreBuildObjects()
        {
            this.DataContext = null;

            if (this.SelectedDatabase == null) return;

            if (StiOptions.WCFService.WCFBuildObjectsEventIsUsed)
            {
                byte[] data = StiParseResultsHelper.ToServer.GetBuildObjectsSettings(SelectedDatabase);
                if (data == null) return;
                StiOptions.WCFService.InvokeWCFBuildObjects(this, this.designer, data);
            }
            else BuildObjects();
        }

        /// <summary>
        /// Loads schema synchronously while label1 shows the retrieving message. The finally block
        /// hides the label even when the load throws or the database is null.
        /// </summary>
        private void BuildObjects()
        {
            this.label1.Visibility = Visibility.Visible;
            try
            {
                if (this.SelectedDatabase == null) return;

                information = this.SelectedDatabase.GetDatabaseInformation(report);
                this.DataContext = this;
            }
            finally
            {
                this.label1.Visibility = Visibility.Collapsed;
            }

            StiSettings.Load();
            this.checkBoxTables.IsChecked = StiSettings.GetBool("CheckTables", Name, true);
        }

        /// <summary>
        /// Entry point for the WCF result. It parses the bytes into the keyed TableInfo lists and
        /// binds them. A null payload is ignored.
        /// </summary>
        public void ApplyResultAfterBuildObjects(byte[] data)
        {
            if (data == null) return;

            System.Collections.Generic.Dictionary<string, List<PriviVelBuildHelper.TableInfo>> dict = PriviVelBuildHelper.Input.ParseBuildObjectsResult(data);

            BuildObjects(dict);
        }

        /// <summary>
        /// Stores the parsed lists in wcfInformation and binds the window. Any exception raised
        /// here is shown through the exception provider and not rethrown.
        /// </summary>
        private void BuildObjects(System.Collections.Generic.Dictionary<string, List<PriviVelBuildHelper.TableInfo>> dict)
        {
            if (dict == null) return;

            this.label1.Visibility = Visibility.Visible;
            try
            {
                if (this.SelectedDatabase == null) return;

                wcfInformation = dict;
                this.DataContext = this;
            }
            catch (Exception e)
            {
                StiWpfExceptionProvider.Show(e);
            }
            finally
            {
                this.label1.Visibility = Visibility.Collapsed;
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first, so the schema load runs only once even though WPF can raise
            // Loaded again.
            this.Loaded -= this.This_Loaded;
            RefreshObjects();
        }

        /// <summary>
        /// Creates a new SQL source through the database's adapter and names it after the database.
        /// It then opens the editor for it.
        /// </summary>
        private void tbNewQueryClick(object sender, RoutedEventArgs e)
        {
            var database = this.SelectedDatabase as StiSqlDatabase;
            if (database == null) return;

            var adapter = database.GetDataAdapter();
            if (adapter == null) return;

            var dictionary = this.report.Dictionary;
            var item = adapter.Create(dictionary) as StiSqlSource;
            item.NameInSource = database.Name;

            StiWpfDataEditors dataEditors = new StiWpfDataEditors();
            // If the editor is cancelled, the source created by adapter.Create is taken back out
            // of the dictionary.
            if (!dataEditors.DataStoreAdapterNew(adapter, dictionary, item))
            {
                dictionary.DataSources.Remove(item);
                return;
            }

            this.dataSources.Add(item);

            // Resetting DataContext to null and back forces ItemsQueries to be enumerated again,
            // so the new query appears.
            this.DataContext = null;
            this.DataContext = this;
        }

        /// <summary>
        /// Opens the adapter editor for the selected query. Only SQL databases with a data-source
        /// node selected get this far.
        /// </summary>
        private void tbEditObjectClick(object sender, RoutedEventArgs e)
        {
            var dataSource = ((StiTreeViewItem)this.treeViewObjects.SelectedItem).Tag as StiDataSource;
            var database = SelectedDatabase as StiSqlDatabase;

            if ((database == null) || (dataSource == null)) return;

            var adapter = database.GetDataAdapter();
            if (adapter == null) return;

            if (adapter.Edit(report.Dictionary, dataSource))
            {
                // After a confirmed edit, the tree is rebound and the edited source is reselected
                // by its Tag, because rebinding rebuilds all nodes.
                this.DataContext = null;
                this.DataContext = this;
                Wpf.StiTreeViewHelper.SelectNodeByTag(this.treeViewObjects, dataSource);
            }
        }

        /// <summary>
        /// Builds the selection from the tree. Each checked table, view or procedure becomes a
        /// DataTable with only its checked columns. A checked entry with no checked columns is
        /// still added, with zero columns.
        /// </summary>
        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            this.InformationSelected = new PriviVelInformation();

            foreach (StiTableItemBase itemTable in this.itemTables.Items.Cast<StiTableItemBase>())
            {
                if (itemTable.IsChecked)
                {
                    DataTable table = new DataTable(itemTable.Name);

                    foreach (StiSystemDataColumnItemBase itemDataItem in itemTable.Items.Cast<StiSystemDataColumnItemBase>())
                    {
                        if (itemDataItem.IsChecked)
                        {
                            DataColumn column = new DataColumn(itemDataItem.Name, itemDataItem.DateType);
                            table.Columns.Add(column);
                        }
                    }

                    this.InformationSelected.Tables.Add(table);
                }
            }

            foreach (StiViewItemBase itemTable in this.itemViews.Items.Cast<StiViewItemBase>())
            {
                if (itemTable.IsChecked)
                {
                    DataTable table = new DataTable(itemTable.Name);

                    foreach (StiSystemDataColumnItemBase itemDataItem in itemTable.Items.Cast<StiSystemDataColumnItemBase>())
                    {
                        if (itemDataItem.IsChecked)
                        {
                            DataColumn column = new DataColumn(itemDataItem.Name, itemDataItem.DateType);
                            table.Columns.Add(column);
                        }
                    }

                    this.InformationSelected.Views.Add(table);
                }
            }

            foreach (StiStoredProceduresItemBase itemTable in this.itemStoredProcedures.Items.Cast<StiStoredProceduresItemBase>())
            {
                if (itemTable.IsChecked)
                {
                    DataTable table = new DataTable(itemTable.Name);

                    foreach (StiSystemDataColumnItemBase itemDataItem in itemTable.Items.Cast<StiSystemDataColumnItemBase>())
                    {
                        if (itemDataItem.IsChecked)
                        {
                            DataColumn column = new DataColumn(itemDataItem.Name, itemDataItem.DateType);
                            table.Columns.Add(column);
                        }
                    }

                    this.InformationSelected.StoredProcedures.Add(table);
                }
            }

            // Hands the selection to the database, which applies it to the report. Setting
            // DialogResult then closes a dialog shown modally.
            this.SelectedDatabase.ApplyDatabaseInformation(this.InformationSelected, report);

            this.DialogResult = true;
        }

        /// <summary>
        /// Removes every query created in this session from the report dictionary before closing,
        /// so a cancelled dialog leaves the dictionary as it was for these queries.
        /// </summary>
        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            foreach (var source in this.dataSources)
            {
                report.Dictionary.DataSources.Remove(source);
            }

            this.Close();
        }

        private void ThisClosed(object sender, EventArgs e)
        {
            // Persists the window's size and position under its Name.
            StiWindowHelper.SaveStateWindow(this, System.Drawing.Size.Empty);
        }

        private void StiWindow_Closing(object sender, CancelEventArgs e)
        {
            this.isFormClosing = true;
        }

        /// <summary>
        /// The header check box toggles every query item. InvokePropertyChanged lets bound check
        /// boxes show the new state.
        /// </summary>
        private void itemQueriesCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var isChecked = ((StiCheckBox)sender).IsChecked.GetValueOrDefault();

            foreach (var item in this.itemQueries.Items.Cast<StiQuerieItem>())
            {
                item.IsChecked = isChecked;
                item.InvokePropertyChanged();
            }
        }

        /// <summary>
        /// Besides toggling all tables, this stores the choice as "CheckTables" for this window's
        /// Name. ItemsTables and later loads use it as the initial check state. Settings are loaded
        /// before Set so the save starts from the current stored values.
        /// </summary>
        private void itemTablesCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var isChecked = ((StiCheckBox)sender).IsChecked.GetValueOrDefault();

            foreach (var item in this.itemTables.Items.Cast<StiTableItemBase>())
            {
                item.IsChecked = isChecked;
                item.InvokePropertyChanged();
            }

            StiSettings.Load();
            StiSettings.Set("CheckTables", Name, isChecked);
            StiSettings.Save();
        }

        private void itemViewsCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var isChecked = ((StiCheckBox)sender).IsChecked.GetValueOrDefault();

            foreach (var item in this.itemViews.Items.Cast<StiViewItemBase>())
            {
                item.IsChecked = isChecked;
                item.InvokePropertyChanged();
            }
        }

        private void itemStoredProceduresCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var isChecked = ((StiCheckBox)sender).IsChecked.GetValueOrDefault();

            foreach (var item in this.itemStoredProcedures.Items.Cast<StiStoredProceduresItemBase>())
            {
                item.IsChecked = isChecked;
                item.InvokePropertyChanged();
            }
        }

        /// <summary>
        /// A new StiQuerieItem is created per data source on each enumeration, so rebinding
        /// rebuilds these items from scratch.
        /// </summary>
        public IEnumerable<StiQuerieItem> ItemsQueries
        {
            get
            {
                if (this.dataSources != null)
                {
                    for (int index = 0; index < this.dataSources.Count; ++index)
                    {
                        yield return new StiQuerieItem(this.dataSources[index]);
                    }
                }
            }
        }

        /// <summary>
        /// Sorts the source list in place on each enumeration and yields new wrappers. For the
        /// loaded schema, each table's initial check state comes from the stored "CheckTables"
        /// setting. Otherwise the "Tables" list from wcfInformation is used if present. If neither
        /// is available, nothing is yielded.
        /// </summary>
        public IEnumerable<StiTableItemBase> ItemsTables
        {
            get
            {
                if (this.information != null)
                {
                    bool flag = StiSettings.GetBool("CheckTables", this.Name, true);
                    this.information.Tables.Sort(new StiSortDataTableComparer());
                    for (int i = 0; i < this.information.Tables.Count; i++)
                    {
                        yield return new StiTableItem(this.information.Tables[i], flag);
                    }
                }
                else if (this.wcfInformation != null && this.wcfInformation.ContainsKey("Tables"))
                {
                    this.wcfInformation["Tables"].Sort(TableHelperComparer.comparer);
                    for (int i = 0; i < this.wcfInformation["Tables"].Count; i++)
                    {
                        yield return new StiWcfTableItem(this.wcfInformation["Tables"][i]);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as ItemsTables for views, without the stored check setting. It uses
        /// information first, then wcfInformation["Views"].
        /// </summary>
        public IEnumerable<StiViewItemBase> ViewsTables
        {
            get
            {
                if (this.information != null)
                {
                    this.information.Views.Sort(new StiSortDataTableComparer());
                    for (int i = 0; i < this.information.Views.Count; i++)
                    {
                        yield return new StiViewItem(this.information.Views[i]);
                    }
                }
                else if (this.wcfInformation != null && this.wcfInformation.ContainsKey("Views"))
                {
                    this.wcfInformation["Views"].Sort(TableHelperComparer.comparer);
                    for (int i = 0; i < this.wcfInformation["Views"].Count; i++)
                    {
                        yield return new StiWcfViewItem(this.wcfInformation["Views"][i]);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for stored procedures. It uses information first, then
        /// wcfInformation["StoredProcedures"].
        /// </summary>
        public IEnumerable<StiStoredProceduresItemBase> StoredProceduresTables
        {
            get
            {
                if (this.information != null)
                {
                    this.information.StoredProcedures.Sort(new StiSortDataTableComparer());
                    for (int i = 0; i < this.information.StoredProcedures.Count; i++)
                    {
                        yield return new StiStoredProceduresItem(this.information.StoredProcedures[i]);
                    }
                }
                else if (this.wcfInformation != null && this.wcfInformation.ContainsKey("StoredProcedures"))
                {
                    this.wcfInformation["StoredProcedures"].Sort(TableHelperComparer.comparer);
                    for (int i = 0; i < this.wcfInformation["StoredProcedures"].Count; i++)
                    {
                        yield return new StiWcfStoredProceduresItem(this.wcfInformation["StoredProcedures"][i]);
                    }
                }
            }
        }

        /// <summary>
        /// The database whose schema is browsed. It is set once in the constructor, and every load,
        /// new query and OK action goes through it.
        /// </summary>
        public PriviVel SelectedDatabase { get; private set; }

        /// <summary>
        /// The selection built by buttonOkClick, and null until OK is pressed.
        /// </summary>
        public PriviVelInformation InformationSelected { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// In design mode, initialization stops right after InitializeComponent. Otherwise the
        /// window Name from StiWindowHelper.GetName becomes the key for saved window state and the
        /// "CheckTables" setting.
        /// </summary>
        public StiSelectDataWindow(StiWpfDesignerControl designer, StiReport report, PriviVel selectedDatabase)
        {
            #region Init
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewObjects);
            HelpUrl = StiHelpProvider.Designer.DictionaryCreatingDataSource;

            Name = StiWindowHelper.GetName(this);
            StiWindowHelper.LoadStateWindow(this, System.Drawing.Size.Empty, false);

            this.designer = designer;
            this.report = report;
            this.SelectedDatabase = selectedDatabase;

            // Only SQL databases show views, queries and stored procedures. MongoDB and Cassandra
            // also lose the new-query and edit buttons.
            if (!(selectedDatabase is StiSqlDatabase))
            {
                this.itemViews.Visibility = Visibility.Collapsed;
                this.itemQueries.Visibility = Visibility.Collapsed;
                this.itemStoredProcedures.Visibility = Visibility.Collapsed;
            }
            if (selectedDatabase is StiMongoDbDatabase || selectedDatabase is StiCassandraDatabase)
            {
                this.tbNewQuery.Visibility = Visibility.Collapsed;
                this.tbEditObject.Visibility = Visibility.Collapsed;
            }

            // Sets the toolbar buttons' initial enabled state. Nothing is selected yet, so edit
            // starts disabled.
            CheckState();
            #endregion

            StiWindowHelper.LoadStateWindow(this, System.Drawing.Size.Empty, false);

            Localize();
            DoScaling();
        }
        #endregion
    }
}
