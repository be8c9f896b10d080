/*
 * Shows a grid preview of the rows behind one report data source or business object. The
 * constructor hides the result panels and creates a timer and a background worker. On first load,
 * an SQL source waits for the timer before running and any other source runs at once. Each run
 * copies the editor text into the SQL source, asks for any parameter values, then lets the worker
 * fill gridDataSource and gridDataMember. The completion handler puts the saved command back and
 * binds the grid. The SQL command held on the source is therefore only the edited one while the
 * worker runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Dictionary;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiCloudViewDataWindow.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudViewDataWindow : Stimulsoft.Report.Wpf.ControlsV2.StiWindow
    {
        /// <summary>
        /// The source's command as it was before SaveSqlCommand swapped in the editor text, so
        /// RestoreSqlCommand can put it back.
        /// </summary>
        private string storedSqlCommand;
        /// <summary>
        /// Makes sure the dictionary Connect call in ConnectDataSourceFirstTime runs once per
        /// window, not on every refresh.
        /// </summary>
        private bool isDataSourceConnected;
        private readonly StiDataSource dataSource;
        private readonly StiBusinessObject businessObject;
        /// <summary>
        /// Either a DataTable to bind directly or a DataSet paired with gridDataMember as the table
        /// name; null means nothing was built, which shows labelDataNotFound.
        /// </summary>
        private object gridDataSource;
        private string gridDataMember;
        private StiSqlSource sqlSource;
        /// <summary>
        /// Delays the first run of an SQL source by 500 ms after load; the Tick handler stops it,
        /// so it fires once.
        /// </summary>
        private DispatcherTimer timerView;
        private StiDesignerControl designerControl;
        private BackgroundWorker workerView;


        public StiCloudViewDataWindow(StiDesignerControl designerControl, StiBusinessObject businessObject)
            : this(designerControl, null, businessObject)
        {
        }

        public StiCloudViewDataWindow(StiDesignerControl designerControl, StiDataSource dataSource)
            : this(designerControl, dataSource, null)
        {
        }

        /// <summary>
        /// At least one of dataSource and businessObject must be non-null, because the title
        /// dereferences businessObject when dataSource is null.
        /// </summary>
        public StiCloudViewDataWindow(StiDesignerControl designerControl, StiDataSource dataSource, StiBusinessObject businessObject)
        {
            InitializeComponent();

            // In the designer the method stops after the visual tree is built, leaving every field
            // unset.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.designerControl = designerControl;
            this.dataSource = dataSource;
            this.businessObject = businessObject;

            DoScale();

            this.Localize();
            this.Title = dataSource != null ? dataSource.Name + " - " + this.Title : businessObject.Name + " - " + this.Title;

            if (dataSource != null)
            {
                this.codeEditorSqlCommand.OnOpened(StiCodeEditorMode.SQL);
            }

            // Only SQL sources get the editable command panel; for any other data source or a
            // business object, sqlSource stays null and the SQL steps become no-ops.
            this.sqlSource = this.dataSource as StiSqlSource;
            if (this.sqlSource != null)
            {
                this.codeEditorSqlCommand.Editor.Text = this.sqlSource.SqlCommand;
            }
            else
            {
                this.pnSQL.Visibility = Visibility.Collapsed;
            }

            this.ShowIcon = true;
            this.dataView.Visibility = System.Windows.Visibility.Collapsed;
            this.toolBarSql.Visibility = System.Windows.Visibility.Collapsed;
            this.groupBoxSqlCommand.Visibility = System.Windows.Visibility.Collapsed;
            this.groupBoxData.Visibility = System.Windows.Visibility.Collapsed;
            this.labelDataNotFound.Visibility = System.Windows.Visibility.Collapsed;

            this.timerView = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            this.timerView.Tick += TimerView_Tick;

            this.workerView = new BackgroundWorker { WorkerSupportsCancellation = true };
            this.workerView.DoWork += WorkerView_DoWork;
            this.workerView.RunWorkerCompleted += WorkerView_RunWorkerCompleted;
        }

        /// <summary>
        /// Becomes true when a run is abandoned because the parameter window was declined.
        /// </summary>
        internal bool IsCancelSqlExpressionsForm { get; set; }

        #region Methods.Override
        public void Localize()
        {
            this.Title = this.dataSource != null
                ? $"{this.dataSource.Name} - {StiLocalization.Get("FormTitles", "ViewDataForm")}"
                : $"{this.businessObject.Name} - {StiLocalization.Get("FormTitles", "ViewDataForm")}";
        }
        #endregion

        private void DoScale()
        {
            this.tbRunScript.Content = StiDesignerWpfImages.Actions.RunQuery().ToDesignerImage();
            this.tbEditSql.Content = StiDesignerWpfImages.Actions.SQL().ToDesignerImage();
        }

        /// <summary>
        /// Runs on the UI thread: hides the result panels and progress-marks the window before
        /// handing the work to the worker thread.
        /// </summary>
        private void RefreshView()
        {
            this.SaveSqlCommand();
            // Non-SQL sources have no parameters, so they always proceed.
            var result = this.sqlSource != null ? RequestParameters(this.sqlSource) : true;
            if (result)
            {
                this.progressView.IsActive = true;
                this.progressView.Visibility = Visibility.Visible;
                this.dataView.Visibility = System.Windows.Visibility.Collapsed;
                this.toolBarSql.Visibility = System.Windows.Visibility.Collapsed;
                this.groupBoxSqlCommand.Visibility = System.Windows.Visibility.Collapsed;
                this.groupBoxData.Visibility = System.Windows.Visibility.Collapsed;

                this.workerView.RunWorkerAsync();
            }
            else
            {
                // A declined parameter window must not leave the edited or parameterized text on
                // the source.
                this.RestoreSqlCommand();
                this.IsCancelSqlExpressionsForm = true;
            }
        }

        /// <summary>
        /// Must be paired with RestoreSqlCommand; the run sees the unsaved editor text without the
        /// source keeping it afterwards.
        /// </summary>
        private void SaveSqlCommand()
        {
            if (this.sqlSource == null)
                return;

            this.storedSqlCommand = this.sqlSource.SqlCommand;
            this.sqlSource.SqlCommand = this.codeEditorSqlCommand.Editor.Text;
        }

        /// <summary>
        /// Returns false only when the parameter window was shown and not accepted; otherwise it
        /// returns true and the run goes ahead.
        /// </summary>
        private bool RequestParameters(StiSqlSource source)
        {
            try
            {
                // With expressions turned off, an empty list is passed, so no expression lexemes
                // are collected from the command.
                var parameters = source.AllowExpressions ? Stimulsoft.Report.Components.StiExpression.GetLexem(source.SqlCommand) : new List<string>();
                bool? result = true;

                // The window itself decides through CheckResult whether it needs to be shown at
                // all.
                var windoExpressions = new StiCloudSqlExpressionsWindow(this.designerControl, source, parameters, source.Dictionary.Report);
                if (windoExpressions.CheckResult)
                {
                    windoExpressions.Owner = this;
                    result = windoExpressions.ShowDialog();

                    // Overwrites the command even after a cancel; RefreshView's restore handles
                    // that case.
                    source.SqlCommand = windoExpressions.Value;
                }

                // False only when the parameter window was shown and not accepted. When CheckResult
                // is false nothing is shown and the run starts.
                return result.GetValueOrDefault();
            }
            catch
            {
                // Any failure while preparing parameters is ignored and the run goes ahead with
                // the command as it stands.
                return true;
            }
        }

        private void HideErrorMessage()
        {
            // Dispatcher.Invoke lets the worker thread change the error text block safely on the
            // UI thread.
            this.error.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new RoutedEventHandler((s, e) =>
            {
                this.error.Visibility = System.Windows.Visibility.Collapsed;
            }), this, new RoutedEventArgs());
        }

        private void ShowErrorMessage(string message)
        {
            this.error.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new RoutedEventHandler((s, e) =>
            {
                this.error.Text = message;
                this.error.Visibility = System.Windows.Visibility.Visible;
            }), this, new RoutedEventArgs());
        }

        private void RestoreSqlCommand()
        {
            if (this.sqlSource == null)
                return;

            this.sqlSource.SqlCommand = this.storedSqlCommand;
        }

        #region DataSource/BusinessObject

        /// <summary>
        /// Runs on the worker thread; a business object takes precedence when both fields are set.
        /// </summary>
        private void Build()
        {
            ConnectDataSourceFirstTime();
            if (businessObject != null)
                BuildBusinessObject();
            else
                BuildDataSource();
        }

        private void ConnectDataSourceFirstTime()
        {
            if (dataSource != null && !isDataSourceConnected)
            {
                dataSource.Dictionary.Connect(false, null);
                isDataSourceConnected = true;
            }
        }

        /// <summary>
        /// Flattens the business object and all of its ancestors into one table whose columns are
        /// the object's own columns.
        /// </summary>
        private void BuildBusinessObject()
        {
            DataTable tempTable = new DataTable
            {
                TableName = businessObject.Name
            };

            //create columns
            foreach (StiDataColumn column in businessObject.Columns)
            {
                // DataColumn does not accept Nullable<T> types, so an int? column is created as
                // Int32.
                DataColumn newColumn = Nullable.GetUnderlyingType(column.Type) != null
                    ? new DataColumn(column.Name, Nullable.GetUnderlyingType(column.Type))
                    : new DataColumn(column.Name, column.Type);
                tempTable.Columns.Add(newColumn);
            }

            // Builds the ancestor chain root-first, so index 0 of parentsList is the outermost
            // parent.
            StiBusinessObject parent = businessObject.ParentBusinessObject;
            List<StiBusinessObject> parentsList = new List<StiBusinessObject>();
            while (parent != null)
            {
                parentsList.Insert(0, parent);
                parent = parent.ParentBusinessObject;
            }
            // Example: a root with 2 rows whose child has 3 rows per root row yields the target's
            // rows appended once for each of the 6 root and child combinations.
            FillLevel(0, parentsList, businessObject, tempTable);
            gridDataSource = tempTable;
        }

        private void BuildDataSource()
        {
            // XML or CSV databases whose name appears in NameInSource are registered and connected
            // before the table is read.
            if (dataSource is StiDataTableSource)
            {
                foreach (PriviVel database in dataSource.Dictionary.Databases)
                {
                    if (database is StiXmlDatabase || database is StiCsvDatabase)
                    {
                        // IndexOfInvariant is a substring test, so any database name contained in
                        // NameInSource matches.
                        if (((StiDataTableSource)dataSource).NameInSource != null &&
                            ((StiDataTableSource)dataSource).NameInSource.IndexOfInvariant(database.Name) != -1)
                        {
                            StiDataLeader.RegData(database, dataSource.Dictionary, true);
                            StiDataLeader.Connect(dataSource, true, true);
                        }
                    }
                }
            }

            // Already-loaded, non-SQL table sources are read from their existing DataTable; SQL,
            // virtual and other sources are connected and queried below.
            if (dataSource is StiDataTableSource source && !(source is StiSqlSource))
            {
                if (dataSource.IsConnected)
                {
                    // A table name containing a dot is looked up and bound directly; otherwise the
                    // DataSet is bound with the table name as member.
                    if (source.DataTable.TableName.IndexOf(".", StringComparison.Ordinal) != -1)
                    {
                        gridDataSource = source.DataTable.DataSet.Tables[source.DataTable.TableName];
                    }
                    else
                    {
                        gridDataSource = source.DataTable.DataSet;
                        gridDataMember = source.DataTable.TableName;
                    }
                }
            }
            else
            {
                try
                {
                    // Virtual sources and data transformations are connected through the
                    // dictionary; every other source is connected through StiDataLeader.
                    if (dataSource is StiVirtualSource)
                        dataSource.Dictionary.ConnectVirtualDataSources();
                    else if (dataSource is StiDataTransformation)
                        dataSource.Dictionary.ConnectDataTransformations();
                    else
                        StiDataLeader.Connect(dataSource, true, true);

                    // The fetched table is wrapped in a fresh DataSet so it can use the same
                    // DataSet-plus-member binding as the branch above.
                    DataTable tempTable = dataSource.GetDataTable();

                    DataSet res = new DataSet();
                    res.Tables.Add(tempTable);

                    if (tempTable.TableName.IndexOf(".", StringComparison.Ordinal) != -1)
                    {
                        gridDataSource = res.Tables[tempTable.TableName];
                    }
                    else
                    {
                        gridDataSource = res;
                        gridDataMember = tempTable.TableName;
                    }

                    // Connect is called again with false once the table has been captured.
                    StiDataLeader.Connect(dataSource, false, true);
                }
                catch (Exception ex)
                {
                    // Errors here are shown in the window and leave gridDataSource as it was.
                    ShowErrorMessage(ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads every row of the innermost business object from its current position in the chain
        /// and appends one DataRow per row.
        /// </summary>
        private void FillLevel(StiBusinessObject businessObject, DataTable tempTable)
        {
            businessObject.Connect();
            businessObject.First();
            while (!businessObject.IsEof)
            {
                DataRow dataRow = tempTable.NewRow();
                foreach (StiDataColumn column in businessObject.Columns)
                {
                    // A value that cannot be stored in its column is skipped and left as DBNull,
                    // but the row is still added.
                    try
                    {
                        dataRow[column.Name] = businessObject[column.Name];
                    }
                    catch
                    {
                    }
                }
                tempTable.Rows.Add(dataRow);
                businessObject.Next();
            }
        }

        /// <summary>
        /// Recurses down the ancestor list; once index passes the last ancestor, it reads the
        /// target object's rows for the current combination of ancestor rows.
        /// </summary>
        private void FillLevel(int index, List<StiBusinessObject> list, StiBusinessObject businessObject, DataTable tempTable)
        {
            if (index >= list.Count)
            {
                FillLevel(businessObject, tempTable);
                return;
            }

            StiBusinessObject fill = list[index];
            fill.Connect();
            fill.First();
            while (!fill.IsEof)
            {
                // The nested pass can move this object, so its position is saved and restored
                // before Next advances to the following row.
                int position = fill.Position;
                FillLevel(index + 1, list, businessObject, tempTable);
                fill.Position = position;
                fill.Next();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Unsubscribes at once so that a later Loaded event does not start another run.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            if (this.sqlSource != null)
            {
                this.timerView.Start();
            }
            else
            {
                this.RefreshView();
            }
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void TimerView_Tick(object sender, EventArgs e)
        {
            this.timerView.Stop();
            this.RefreshView();
        }

        /// <summary>
        /// Catches errors from the business object path and the dictionary connect, which
        /// BuildDataSource does not handle itself.
        /// </summary>
        private void WorkerView_DoWork(object sender, DoWorkEventArgs e)
        {
            this.HideErrorMessage();

            try
            {
                Build();
            }
            catch (Exception ex)
            {
                this.ShowErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Runs on the UI thread; restoring first means the source keeps its original command even
        /// when binding fails.
        /// </summary>
        private void WorkerView_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.RestoreSqlCommand();

                this.progressView.IsActive = false;
                this.progressView.Visibility = Visibility.Collapsed;

                // A DataTable result is bound directly, while a DataSet result is bound through
                // its table named by gridDataMember.
                if (gridDataSource is DataTable)
                {
                    this.dataView.SetData(gridDataSource as DataTable);
                }

                if (gridDataSource is DataSet)
                {
                    DataSet dataSet = gridDataSource as DataSet;
                    this.dataView.SetData(dataSet.Tables[gridDataMember]);
                }

                this.dataView.Visibility = System.Windows.Visibility.Visible;
                this.toolBarSql.Visibility = System.Windows.Visibility.Visible;
                this.groupBoxSqlCommand.Visibility = System.Windows.Visibility.Visible;
                // Marks empty only when nothing was built at all; a table with no rows still
                // counts as data.
                this.labelDataNotFound.Visibility = gridDataSource == null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                this.groupBoxData.Visibility = System.Windows.Visibility.Visible;
            }
            catch
            {
            }
        }

        private void ButtonRunScript_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.RefreshView();
        }

        private void ButtonEditSql_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion
    }
}
