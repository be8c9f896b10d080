/*
 * Shows a preview grid of rows from either a report data source or a business object, and lets the
 * user edit and rerun an SQL query when the source is SQL. Loading the window or clicking Run
 * calls RefreshViewAsync. It writes the editor text into the SQL source and asks for parameter
 * values. It then builds a DataTable on a worker thread through BuildTask and displays it in
 * BuildCompleted. The source's own SqlCommand is replaced only for the duration of a run and is
 * put back from storedSqlCommand afterwards, and gridDataSource carries the built table from the
 * worker thread to the UI code.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;
using System.Data;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Images;
using Loc = Stimulsoft.Base.Localization.StiLocalization;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiViewDataWindow.xaml
    /// </summary>
    public partial class StiViewDataWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// When businessObject is non-null it wins in BuildTask; otherwise dataSource is built. The
        /// title, SQL editor setup and the Edit SQL button read dataSource.
        /// </summary>
        private StiDataSource dataSource;
        private StiBusinessObject businessObject;
        /// <summary>
        /// The dataSource cast to StiSqlSource, or null. GraphQL sources are kept here too, but
        /// their command is never overwritten from the editor.
        /// </summary>
        private StiSqlSource sqlSource;
        private bool isFormClosing;
        /// <summary>
        /// Holds the query captured by SaveSqlCommand before the editor text replaces it, so
        /// RestoreSqlCommand can write it back.
        /// </summary>
        private string storedSqlCommand;
        /// <summary>
        /// Makes the dictionary-wide connect happen once per window rather than on every refresh.
        /// </summary>
        private bool isDataSourceConnected;
        /// <summary>
        /// Written on the worker thread by the build methods and read on the UI thread by
        /// BuildCompleted. It is never reset, so a build that assigns nothing leaves the previous
        /// table in place.
        /// </summary>
        private DataTable gridDataSource;
        #endregion

        #region Properties
        /// <summary>
        /// Set to true when the SQL parameter dialog returns anything but true; nothing in this
        /// class sets it back to false.
        /// </summary>
        internal bool IsCancelSqlExpressionsForm { get; set; }
        #endregion

        #region ctor
        public StiViewDataWindow(StiBusinessObject businessObject)
            : this(null, businessObject)
        {                                    
        }

        public StiViewDataWindow(StiDataSource dataSource)
            : this(dataSource, null)
        {            
        }

        /// <summary>
        /// InitializeComponent must run before any control is touched, and the fields are assigned
        /// before Localize because the title reads them. With both arguments null, Localize
        /// dereferences a null businessObject. The SQL panel stays visible only for non-GraphQL SQL
        /// sources, while the toolbar and both group boxes start hidden until the first build
        /// completes.
        /// </summary>
        public StiViewDataWindow(StiDataSource dataSource, StiBusinessObject businessObject)
        {
            this.Name = StiWindowHelper.GetName(this);
            this.InitializeComponent();
            this.dataSource = dataSource;
            this.businessObject = businessObject;
            
            this.codeEditorSqlCommand.HideDictionary();

            this.Localize();
            this.DoScaling();

            // Restores saved window placement; the same 504 by 507 size is passed to
            // SaveStateWindow when the window closes.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(504, 507), true);

            //Init SQL editor
            if (dataSource != null)
                this.codeEditorSqlCommand.Init(dataSource.Dictionary.Report, StiCodeEditorMode.EditorSQL);

            //SQL source
            this.sqlSource = dataSource as StiSqlSource;
            if ((this.sqlSource != null) && !(this.sqlSource is StiGraphQLSource))
            {                
                this.codeEditorSqlCommand.Text = this.sqlSource.SqlCommand;
            }
            else
            {
                this.panelSQL.Visibility = Visibility.Collapsed;                
            }

            this.ShowIcon = true;

            this.toolBarSql.Visibility = Visibility.Collapsed;
            this.groupBoxSqlCommand.Visibility = Visibility.Collapsed;
            this.groupBoxData.Visibility = Visibility.Collapsed;
            this.labelDataNotFound.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = (this.dataSource != null) ?
                string.Format("{0} - {1}", this.dataSource.Name, Loc.Get("FormTitles", "ViewDataForm")) :
                string.Format("{0} - {1}", this.businessObject.Name, Loc.Get("FormTitles", "ViewDataForm"));

            this.groupBoxSqlCommand.Header = Loc.Get("FormDictionaryDesigner", "QueryText");
            this.groupBoxData.Header = Loc.Get("PropertyMain", "Data");

            this.buttonRunScript.ToolTip = StiToolTipHelper.Get(Loc.Get("FormDictionaryDesigner", "Run"), System.Windows.Controls.Primitives.PlacementMode.Right);
            this.buttonEditSql.ToolTip = StiToolTipHelper.Get(Loc.Get("FormDictionaryDesigner", "EditQuery"), System.Windows.Controls.Primitives.PlacementMode.Right);

            this.labelDataNotFound.Text = Loc.Get("Errors", "DataNotFound");
        }

        private void DoScaling()
        {
            this.buttonRunScript.Content = StiDesignerWpfImages.Actions.RunQuery().ToImage();
            this.buttonEditSql.Content = StiDesignerWpfImages.Actions.EditData().ToImage();
        }

        /// <summary>
        /// Reads every remaining row of the business object at its current parent position into the
        /// table, matching table columns by Name to object values by NameInSource. Null values
        /// become DBNull. A value that fails to read or convert leaves that cell at its default,
        /// and the row is still added.
        /// </summary>
        private void FillLevel(StiBusinessObject businessObject, DataTable tempTable)
        {
            businessObject.Connect();
            businessObject.First();
            while (!businessObject.IsEof)
            {
                var dataRow = tempTable.NewRow();
                foreach (StiDataColumn column in businessObject.Columns)
                {
                    try
                    {
                        dataRow[column.Name] = businessObject[column.NameInSource] ?? DBNull.Value;
                    }
                    catch { }
                }
                tempTable.Rows.Add(dataRow);

                businessObject.Next();
            }
        }

        /// <summary>
        /// The list holds the ancestors ordered from root to direct parent. Each row of list[index]
        /// recurses one level deeper, so leaf rows are gathered under every combination of parent
        /// positions. For example, a root with 2 rows and a child with 3 rows under each gives 6
        /// rows, appended in parent order. With an empty list it goes straight to the leaf.
        /// </summary>
        private void FillLevel(int index, List<StiBusinessObject> list, StiBusinessObject businessObject, DataTable tempTable)
        {            
            if (index >= list.Count)
            {
                FillLevel(businessObject, tempTable);

                return;
            }
            
            var parentObject = list[index];
            parentObject.Connect();
            parentObject.First();
            while (!parentObject.IsEof)
            {
                FillLevel(index + 1, list, businessObject, tempTable);

                parentObject.Next();
            }
        }

        /// <summary>
        /// A window opened for a business object only has a null dataSource and skips this connect.
        /// </summary>
        private void ConnectDataSourceFirstTime()
        {
            if (dataSource != null && !this.isDataSourceConnected)
            {
                dataSource.Dictionary.Connect(false, null, true);                
                this.isDataSourceConnected = true;
            }
        }

        /// <summary>
        /// BuildTask runs on the thread pool. After the await, RefreshViewAsync resumes on the WPF
        /// UI thread, and exceptions from the build surface at that await.
        /// </summary>
        private Task<bool> BuildAsync()
        {
            return Task.Run(() =>
            {
                return this.BuildTask();
            });
        }

        private bool BuildTask()
        {
            // The static designer row-limit option is cleared while building and restored in
            // finally even when the build throws. Other code reading it during that time sees
            // null.
            var initialMaxRows = StiOptions.Designer.MaxDataRowsOfDashboardElementInDesigner;
            
            try
            {
                StiOptions.Designer.MaxDataRowsOfDashboardElementInDesigner = null;
                this.ConnectDataSourceFirstTime();

                if (this.businessObject != null)
                    this.BuildBusinessObject();
                else
                    this.BuildDataSource();
            }
            finally
            {
                StiOptions.Designer.MaxDataRowsOfDashboardElementInDesigner = initialMaxRows;
            }

            // Always true; failures reach the caller only as exceptions.
            return true;
        }

        /// <summary>
        /// Nullable column types are unwrapped because DataColumn does not accept
        /// Nullable&lt;T&gt;; missing values are stored as DBNull instead.
        /// </summary>
        private void BuildBusinessObject()
        {
            #region DataTable
            var tempTable = new DataTable { TableName = this.businessObject.Name };
            foreach (StiDataColumn column in this.businessObject.Columns)
            {
                var type = Nullable.GetUnderlyingType(column.Type) != null ?
                    new DataColumn(column.Name, Nullable.GetUnderlyingType(column.Type)) :
                    new DataColumn(column.Name, column.Type);

                tempTable.Columns.Add(type);
            }
            #endregion

            #region Fill data
            var parentObject = this.businessObject.ParentBusinessObject;
            var list = new List<StiBusinessObject>();
            // Inserting at index 0 while walking upward leaves the list ordered root first, as
            // FillLevel expects.
            while (parentObject != null)
            {
                list.Insert(0, parentObject);
                parentObject = parentObject.ParentBusinessObject;
            }

            this.FillLevel(0, list, this.businessObject, tempTable);

            this.gridDataSource = tempTable;
            #endregion

            // Both build paths end by clearing the report's ModifiedVariables and Variables
            // collections when they exist.
            this.businessObject.Dictionary.Report.ModifiedVariables?.Clear();
            this.businessObject.Dictionary.Report.Variables?.Clear();
        }

        private void BuildDataSource()
        {
            var databaseDataSource = this.dataSource as StiDataTableSource;
            if (databaseDataSource != null)
            {
                // A file database is registered and the source connected only when the source's
                // NameInSource contains that database's name. For example, NameInSource
                // "Demo.Customers" matches a database named "Demo".
                foreach (PriviVel database in this.dataSource.Dictionary.Databases)
                {
                    if (database is StiFileDatabase && databaseDataSource.NameInSource !=null && databaseDataSource.NameInSource.IndexOfInvariant(database.Name) != -1)
                    {
                        StiDataLeader.RegData(database, this.dataSource.Dictionary, true);
                        StiDataLeader.Connect(this.dataSource, true, true);
                    }
                }                
            }

            var tableSource = this.dataSource as StiDataTableSource;
            // Plain table sources show their DataTable only if already connected; otherwise
            // gridDataSource is left as it was. SQL sources and every other kind take the else
            // branch, which connects according to the source kind.
            if (tableSource != null && !(tableSource is StiSqlSource))
            {                                
                if (this.dataSource.IsConnected)
                {
                    if (tableSource.DataTable.TableName.IndexOf(".", StringComparison.Ordinal) != -1)
                        this.gridDataSource = tableSource.DataTable.DataSet.Tables[tableSource.DataTable.TableName];
                    else
                        this.gridDataSource = tableSource.DataTable.DataSet.Tables[tableSource.DataTable.TableName];
                }
            }
            else
            {
                #region StiVirtualSource
                try
                {
                    if (this.dataSource is StiVirtualSource)
                        this.dataSource.Dictionary.ConnectVirtualDataSources(false);
                    else if (this.dataSource is StiDataTransformation dataTransformation)
                        dataTransformation.ConnectToData(Stimulsoft.Data.Engine.StiDataRequestOption.Designer);
                    else
                        StiDataLeader.Connect(this.dataSource, true, true);

                    // The table is read while connected, and the next call disconnects. Errors are
                    // reported in the error panel instead of being rethrown, so the build still
                    // returns and BuildCompleted runs.
                    this.gridDataSource = this.dataSource.GetDataTable();

                    StiDataLeader.Connect(this.dataSource, false, true);
                }
                catch (Exception exception)
                {
                    StiExceptionProvider.Show(exception, false, null);
                    this.ShowErrorMessage(exception.Message);
                }
                #endregion
            }

            this.dataSource.Dictionary.Report.ModifiedVariables?.Clear();
            this.dataSource.Dictionary.Report.Variables?.Clear();
        }

        /// <summary>
        /// The current command is stored even for GraphQL sources, so the later restore changes
        /// nothing for them.
        /// </summary>
        private void SaveSqlCommand()
        {
            if (this.sqlSource == null)
                return;

            this.storedSqlCommand = this.sqlSource.SqlCommand;
            if (!(this.sqlSource is StiGraphQLSource))
                this.sqlSource.SqlCommand = this.codeEditorSqlCommand.Text;
        }

        /// <summary>
        /// Every Save is matched by one Restore: in BuildCompleted, after a build exception, or
        /// after a cancelled parameter dialog.
        /// </summary>
        private void RestoreSqlCommand()
        {
            if (this.sqlSource == null)
                return;

            this.sqlSource.SqlCommand = this.storedSqlCommand;
        }

        /// <summary>
        /// Lexems are parsed only when the source allows expressions. The window's CheckResult
        /// decides whether a dialog is shown; if not, the result is true with no dialog. After the
        /// dialog closes, SqlCommand is set to win.Value whatever the result. Any exception counts
        /// as true, so the run proceeds.
        /// </summary>
        private bool? RequestParameters(StiSqlSource source)
        {
            try
            {
                var lexems = source.AllowExpressions ? Stimulsoft.Report.Components.StiExpression.GetLexem(source.SqlCommand) : new List<string>();
                bool? dialogResult = true;

                var win = new StiSqlExpressionsWindow(source, lexems, source.Dictionary.Report);
                if (win.CheckResult)
                {
                    win.Owner = this;
                    dialogResult = win.ShowDialog();
                    source.SqlCommand = win.Value;
                }

                return dialogResult;
            }
            catch
            {
                return true;
            }
        }

        private async Task RefreshViewAsync()
        {
            SaveSqlCommand();

            // Business objects and non-SQL sources skip the parameter dialog.
            bool? dialogResult = (this.sqlSource != null) ? RequestParameters(this.sqlSource) : true;
            if (dialogResult == true)
            {
                this.progressView.Show();
                this.dataGrid.Visibility = Visibility.Collapsed;

                this.toolBarSql.Visibility = Visibility.Collapsed;
                this.groupBoxSqlCommand.Visibility = Visibility.Collapsed;
                this.groupBoxData.Visibility = Visibility.Collapsed;

                this.panelError.Visibility = Visibility.Collapsed;

                try
                {
                    await this.BuildAsync();
                    this.BuildCompleted();
                }
                catch (Exception e)
                {
                    // BuildCompleted was not reached, so the command must be restored here.
                    this.RestoreSqlCommand();
                    this.ShowErrorMessage(e.Message);
                }
            }
            else
            {
                RestoreSqlCommand();
                this.IsCancelSqlExpressionsForm = true;
            }
        }

        private void BuildCompleted()
        {
            // The build can finish after the window has closed. The stored command is still
            // restored, but touching controls past that point is skipped.
            if (this.isFormClosing) { this.RestoreSqlCommand(); return; }

            try
            {
                this.RestoreSqlCommand();
                
                // Clearing ItemsSource first makes the grid bind to the new view on each run.
                this.dataGrid.ItemsSource = null;

                this.progressView.Hide();

                // True only when at least one row exists; a null or empty table shows
                // labelDataNotFound instead of the grid.
                bool flag = this.gridDataSource != null && this.gridDataSource.Rows.Count > 0;
                this.dataGrid.Visibility = flag.ToVisibility();

                this.toolBarSql.Visibility = Visibility.Visible;
                this.groupBoxSqlCommand.Visibility = Visibility.Visible;

                this.labelDataNotFound.Visibility = (!flag).ToVisibility();                
                this.groupBoxData.Visibility = Visibility.Visible;

                if (flag)
                {
                    this.dataGrid.ItemsSource = this.gridDataSource.DefaultView;
                }
            }
            catch { }
        }

        /// <summary>
        /// BuildDataSource calls this from the worker thread, so the update is marshalled to the UI
        /// thread. Invoke is synchronous and blocks the caller until the text is set.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            this.panelError.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new RoutedEventHandler(delegate (object s, RoutedEventArgs args)
            {
                labelErrorMessage.Text = message;
                panelError.Visibility = Visibility.Visible;
            }), this, new RoutedEventArgs());
        }
        #endregion

        #region Handlers
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.progressView.Show();
            await this.RefreshViewAsync();
        }

        /// <summary>
        /// BuildCompleted checks this flag so that a build finishing late does not update the
        /// controls.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            this.isFormClosing = true;    
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(504, 507));
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private async void ButtonRunScript_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            await this.RefreshViewAsync();
        }

        /// <summary>
        /// The query is edited in a separate editor and copied back only when the edit is
        /// confirmed. The source's SqlCommand changes only on the next run. dataSource must be
        /// non-null here.
        /// </summary>
        private void ButtonEditSql_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            string text = this.codeEditorSqlCommand.Text;
            var result = StiWpfTextEditor.EditText(this.dataSource.Dictionary.Report, ref text, StiCodeEditorMode.EditorSQL, null, true, null);
            if (result)
                this.codeEditorSqlCommand.Text = text;
        }

        private void DataGrid_AutoGeneratingColumn(object sender, System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs e)
        {
            e.Column.MinWidth = 100;
            e.Column.Width = new DataGridLength(1, DataGridLengthUnitType.SizeToHeader);            
        }
        #endregion
    }
}
