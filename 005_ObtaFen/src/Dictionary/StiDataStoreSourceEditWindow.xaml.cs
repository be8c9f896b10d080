/*
 * Code-behind for a designer window that edits a data store source: its name, alias, name in
 * source, SQL command, and its columns and parameters. Build renders DataSource.Columns and, for
 * SQL sources, Parameters into a two-root tree view, and most editing handlers change those
 * collections, then call Build and reselect a node by its tag. Selecting a node shows its tag in
 * the designer's shared property grid. This_Loaded subscribes to that grid's ValueChanged and
 * This_Closed unsubscribes, restores the grid and unlocks the designer. Handlers that query the
 * database wrap their work between Dictionary.Connect and Disconnect, and OK or Save Copy write
 * the form back through SaveParam.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using System.Reflection;
using ObtaFen.PropertyGrid;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Data;
using Stimulsoft.Report.Wpf;
using System.Windows.Threading;
using System.Data;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using TreeView = System.Windows.Controls.TreeView;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;

namespace ObtaFen.Dictionary
{
	public sealed partial class StiDataStoreSourceEditWindow : StiWindow
	{
		#region Properties

		/// <summary>
		/// The source being edited. Its backing field dataSource is passed by reference to
		/// SaveParam by OK and by the retrieve handlers, so those calls act on this object.
		/// </summary>
		public StiDataStoreSource DataSource
		{
			get { return dataSource; }
			private set { dataSource = value; }
		}
		
        /// <summary>
        /// State passed back to designerControl.Unlock when the window closes.
        /// </summary>
        private StiPanelsState windowState;
        /// <summary>
        /// Designer host that supplies the shared property grid, the owner window for message
        /// boxes, the report and the designer parameters.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// Dictionary used for Connect/Disconnect, for DataStore lookups in the retrieve handlers
        /// and for the report passed to the SQL text editor.
        /// </summary>
        private StiDictionary dictionary;
        /// <summary>
        /// Adapter used by the SQL retrieve handlers and the data selection window.
        /// ButtonRetrieveColumns_Click and ButtonRunQueryBuilder_Click declare a local named
        /// adapter that hides this field inside their own blocks.
        /// </summary>
        private StiDataAdapterService adapter;

        private StiDataColumnsCollection Columns;
        /// <summary>
        /// Set to true in TreeViewDataSource_SelectedItemChanged the first time a node that carries
        /// a tag is selected.
        /// </summary>
        private bool selectPropertyGrid;

        /// <summary>
        /// Editor opened by ButtonEditSql_Click. It is closed together with this window and set
        /// back to null when it closes.
        /// </summary>
        private Window textEditorWindow;//SQL Command Editor
        /// <summary>
        /// Set first in This_Closed so that ButtonSqlCommandWindow_Closed does not show a window
        /// that has already been closed.
        /// </summary>
        private bool isClosed;
        /// <summary>
        /// Records, on name focus, whether name and alias matched, so the alias keeps following the
        /// name when focus leaves the name box.
        /// </summary>
        private bool isEqualNameAlias;
        private StiDataStoreSource dataSource;

        /// <summary>
        /// Set by Save Copy before it runs the OK path, so the caller can tell a copy from a normal
        /// save.
        /// </summary>
        public bool CopyModeActivated { get; private set; }
                    		
        /// <summary>
        /// Set to true by ButtonOK_Click only after validation passes and SaveParam has run. Cancel
        /// and Escape close the window without setting it.
        /// </summary>
        public bool ResDialogResult { get; private set; }
		#endregion

		#region Methods
		/// <summary>
		/// Fills every caption and tooltip from StiLocalization. "&amp;" accelerator markers are
		/// removed from button texts, and trailing ":" is removed from labels because the layout
		/// supplies its own.
		/// </summary>
		public void Localize()
		{
            this.buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
			this.labelEncoding.Text = StiLocalization.Get("Export", "Encoding").Replace(":", "");
			this.labelDelimiter.Text = StiLocalization.Get("FormDictionaryDesigner", "LabelSeparator").Replace(":", "");
			this.labelNameInSource.Text = StiLocalization.Get("Report", "LabelNameInSource").Replace(":", "");
			this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
			this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelQueryTimeout.Text = StiLocalization.Get("Report", "LabelQueryTimeout").Replace(":", "");
            // SQL sources carry both columns and parameters, so their group header names both.
            // MongoDB and OData sources derive from StiSqlSource here but are shown as columns
            // only.
            this.groupBoxColumns.Header = dataSource is StiSqlSource && !(dataSource is StiMongoDbSource) && !(dataSource is StiODataSource) 
                ? string.Format("{0} & {1}", StiLocalization.Get("PropertyMain", "Columns"), StiLocalization.Get("PropertyMain", "Parameters")) 
                : StiLocalization.Get("PropertyMain", "Columns");
			this.tbSQL.Header = StiLocalization.Get("QueryBuilder", "Query");
            this.labelQueryTimeout.Text = StiLocalization.Get("Report", "LabelQueryTimeout").Replace(":", "");

			this.tbRetrieveColumnsLabel.Text = StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns");
			this.buttonGetColumnsFromAssembly.Content = StiLocalization.Get("FormDictionaryDesigner", "GetColumnsFromAssembly");
			
            this.labelSqlSourceType.Text = StiLocalization.Get("Report", "LabelType").Replace(":", "");
            // Items are cleared first so repeated calls do not duplicate them. The order matters:
            // index 0 is table and index 1 is stored procedure, which
            // ComboBoxSqlSourceType_SelectionChanged tests by index.
            this.comboBoxSqlSourceType.Items.Clear();
            this.comboBoxSqlSourceType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSqlSourceTypeTable"));
            this.comboBoxSqlSourceType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSqlSourceTypeStoredProcedure"));

			this.buttonRunScript.ToolTip = StiLocalization.Get("FormDictionaryDesigner", "Run");
			this.buttonEditSql.ToolTip = StiLocalization.Get("FormDictionaryDesigner", "EditQuery");
			this.buttonViewData.ToolTip = StiLocalization.Get("FormDictionaryDesigner", "ViewData");

			this.ciRetrieveColumnsAndParameters.Header = StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumnsAndParameters");
			this.ciRetrieveParameters.Header = StiLocalization.Get("FormDictionaryDesigner", "RetrieveParameters");
			this.ciRetrieveColumnsAllowRun.Header = StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumnsAllowRun");

			this.buttonColumnNew.ToolTip = StiLocalization.Get("FormDictionaryDesigner", "ColumnNew");
			this.buttonCalcColumnNew.ToolTip = StiLocalization.Get("FormDictionaryDesigner", "CalcColumnNew");
			this.buttonParameterNew.ToolTip = StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew");
			this.buttonDelete.ToolTip = StiLocalization.Get("FormDictionaryDesigner", "Delete");
		}

		/// <summary>
		/// Keeps a tree node's label in step when its Name is edited in the property grid, without
		/// rebuilding the tree. Any other property, no selection, or a root node (no column or
		/// parameter tag) changes nothing.
		/// </summary>
		private void PropertyGrid_ChangeValue(object sender, PropertyGridValueArgs e)
		{
			if (e.PropertyName != "Name")
				return;

			var item = this.treeViewDataSource.SelectedItem as StiTreeViewItem;
			if (item == null)
				return;

			// Relies on the node header being a StackPanel whose second child is the label
			// TextBlock.
			var panel = (StackPanel)item.Header;
			var label = (TextBlock)panel.Children[1];
			
			var dataColumn = item.Tag as StiDataColumn;
			if (dataColumn != null)
			{
				label.Text = dataColumn.Name;
				return;
			}

			var dataParameter = item.Tag as StiDataParameter;
			if (dataParameter != null)
			{
				label.Text = dataParameter.Name;
				return;
			}
		}

        #region method DoScaling
        /// <summary>
        /// Puts scaled images on the toolbar and tree buttons; the two retrieve images are loaded
        /// into existing Image elements instead of replacing content.
        /// </summary>
        private void DoScaling()
        {
            this.buttonRunQueryBuilder.Content = StiDesignerWpfImages.Actions.RunQueryBuilder().ToImage();
            this.buttonRunScript.Content = StiDesignerWpfImages.Actions.RunQuery().ToImage();
            this.buttonEditSql.Content = StiDesignerWpfImages.Actions.EditData().ToImage();
            this.buttonViewData.Content = StiDesignerWpfImages.Actions.ViewData().ToImage();

            this.buttonColumnNew.Content = StiDesignerWpfImages.Actions.NewDataColumn().ToImage();
            this.buttonCalcColumnNew.Content = StiDesignerWpfImages.Actions.NewCalculatedColumn().ToImage();
            this.buttonParameterNew.Content = StiDesignerWpfImages.Actions.NewDataParameter().ToImage();
            this.buttonDelete.Content = StiDesignerWpfImages.Actions.Remove().ToImage();

            this.toolButtonViewData.Content = StiDesignerWpfImages.Actions.ViewData().ToImage();

            StiDesignerWpfImages.Actions.RetrieveColumnsDown().InitImage(this.tbRetrieveColumnsImage, StiScaleImageMode.Default);
            StiDesignerWpfImages.Actions.RetrieveColumnsPlus().InitImage(this.tbRetrieveParametersImage, StiScaleImageMode.Default);
        }
        #endregion

        /// <summary>
        /// Rebuilds the whole tree from DataSource. The Columns root is always Items[0] and the
        /// Parameters root is Items[1], added only for StiSqlSource; the retrieve handlers index
        /// these positions. The previous selection is restored by matching tags by reference. For
        /// example, after a column is deleted its object is no longer in the collection, nothing
        /// matches, and the Columns root is selected instead.
        /// </summary>
        private void Build()
        {
            object currentTag = null;
            
            // The tag has to be captured before Items.Clear, because clearing the items drops the
            // selection.
            if (this.treeViewDataSource.SelectedItem != null)
            {
                currentTag = (this.treeViewDataSource.SelectedItem as StiTreeViewItem).Tag;
            }

            this.treeViewDataSource.Items.Clear();

            var columnsItem = new StiTreeViewItem
            {
                Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Columns"), StiControlsWpfImages.Dictionary.DataColumn().ToImage())
            };
            StiTreeViewItem columnsItemRes = columnsItem;
            this.treeViewDataSource.Items.Add(columnsItemRes);

            foreach (StiDataColumn column in DataSource.Columns)
            {
                var isCalcColumn = column is StiCalcDataColumn;
                var image = StiCloudDataBuilderEx.GetCloudDataColumnImage(column.Type, isCalcColumn);

                var item = new StiTreeViewItem
                {
                    Header = StiCloudDataBuilderEx.GetNodeContent(column.Name, image),
                    Tag = column
                };
                StiTreeViewItem itemRes = item;
                
                // Reference comparison: only the same column object regains selection, not one
                // with an equal name.
                if (currentTag == column)
                {
                    itemRes.IsSelected = true;
                }
                
                columnsItemRes.Items.Add(itemRes);
            }

            // Makes sure something is selected, so the property grid and the Delete button have a
            // target.
            if (this.treeViewDataSource.SelectedItem == null)
            {
                columnsItemRes.IsSelected = true;
            }

            var sqlSource = DataSource as StiSqlSource;
            if (sqlSource != null)
            {
                var parametersItem = new StiTreeViewItem
                {
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "Parameters"), StiControlsWpfImages.Dictionary.DataParameter().ToImage())
                };
                StiTreeViewItem parametersItemRes = parametersItem;
                this.treeViewDataSource.Items.Add(parametersItemRes);

                foreach (StiDataParameter parameter in sqlSource.Parameters)
                {
                    var itemRes = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(parameter.Name, StiControlsWpfImages.Dictionary.DataParameter().ToImage()),
                        Tag = parameter
                    };
                    StiTreeViewItem item = itemRes;

                    if (currentTag == parameter)
                    {
                        itemRes.IsSelected = true;
                    }

                    parametersItemRes.Items.Add(item);
                }
                
                // Even in the parameters section, the fallback selects the Columns root.
                if (this.treeViewDataSource.SelectedItem == null)
                {
                    columnsItemRes.IsSelected = true;
                }
            }

            // Expanding everything keeps each column and parameter node visible after every
            // rebuild.
            StiTreeViewHelper.ExpandAll(this.treeViewDataSource);
        }
	
        /// <summary>
        /// Finds the live database connection for a SQL source by matching each StiData name to the
        /// name-in-source text, ignoring case with the invariant culture. If several entries match,
        /// the last one wins. It returns null for non-SQL sources or when nothing matches. Every
        /// caller connects the dictionary first, so DataStore holds its connection objects.
        /// </summary>
        private IDbConnection GetConnection()
        {
            IDbConnection connection = null;

            if (DataSource is StiSqlSource)
            {
                foreach (StiData data in DataSource.Dictionary.DataStore)
                {
                    if (data.Name.ToLower(CultureInfo.InvariantCulture) == this.buttonEditNameInSource.Text.ToLower(CultureInfo.InvariantCulture) && data.Data is IDbConnection)
                    {
                        connection = data.Data as IDbConnection;
                    }
                }
            }

            return connection;
        }

        /// <summary>
        /// Picks the tag to select after the given node is deleted: the next sibling, else the
        /// previous one, else the node's own tag. For siblings A, B and C, deleting B gives C, and
        /// deleting C gives B. It is called before Build while the old node is still in the tree.
        /// </summary>
        private object GetNextNodeTag(StiTreeViewItem node)
        {
            if (node.Parent != null)
            {
                var index = (node.Parent as StiTreeViewItem).Items.IndexOf(node);
                if (index < (node.Parent as StiTreeViewItem).Items.Count - 1)
                {
                    node = (node.Parent as StiTreeViewItem).Items[index + 1] as StiTreeViewItem;
                }
                else if (index > 0)
                {
                    node = (node.Parent as StiTreeViewItem).Items[index - 1] as StiTreeViewItem; 
                }
            }

            return node.Tag;
        }

        /// <summary>
        /// Makes a column name unique within dataSource by appending a counter starting at 1. For
        /// example, if "Name" and "Name1" exist, the loop tries "Name1" and then returns "Name2".
        /// If baseName is free, it comes back unchanged.
        /// </summary>
        private string GetColumnName(StiDataSource dataSource, string baseName)
        {
            var curName = baseName;
            var ind = 1;
            while (dataSource.Columns.Contains(curName))
            {
                curName = string.Format("{0}{1}", baseName, ind++);
            }

            return curName;
        }

        /// <summary>
        /// False when there is no source or GetDatabase returns null; otherwise StiOptions decides
        /// for that database.
        /// </summary>
        private bool CurrentDataSourceSupportsQueryBuilder()
        {
            if (dataSource == null) return false;

            var database = this.GetDatabase();
            if (database == null) return false;

            return StiOptions.Designer.DataSourceEditor.IsQueryBuilderSupported(database);
        }

        /// <summary>
        /// True only for the DuckDB adapter.
        /// </summary>
        private static bool AdapterDoesNotSupportStoredProcedures(StiDataAdapterService adapter)
        {
            return adapter is StiDuckDbAdapterService;
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Runs once: the handler removes itself so the subscription below is not repeated if
        /// Loaded fires again.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
		{
			this.Loaded -= new RoutedEventHandler(this.This_Loaded);
			// Clears whatever the designer had selected, so the grid starts empty until a tree
			// node is chosen.
			designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = null;
			designerControl.PropertiesPanelService.PropertyGridShell.ValueChanged += new PropertyGridValueChanged(this.PropertyGrid_ChangeValue);
            
            // Focus goes to the SQL command when that panel is shown, otherwise to the
            // name-in-source field.
            if (this.panelSqlCommands.Visibility == Visibility.Visible)
            {
                this.tbSqlCommand.Focus();
            }
            else
            {
                this.buttonEditNameInSource.Focus();
            }
		}

		/// <summary>
		/// Restores the shared designer state taken over by this window. isClosed is set first so a
		/// still-open SQL editor, closed here, does not show this window again from its callback.
		/// </summary>
		private void This_Closed(object sender, EventArgs e)
		{
            this.isClosed = true;

		    this.textEditorWindow?.Close();

            // Removing a new delegate instance works because delegates compare equal by target and
            // method.
            designerControl.PropertiesPanelService.PropertyGridShell.ValueChanged -= new PropertyGridValueChanged(this.PropertyGrid_ChangeValue);

            designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = true;
            designerControl.Unlock(this.windowState);
        }

        /// <summary>
        /// Escape closes the window like Cancel and does not save.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

		/// <summary>
		/// Checks name first, then alias, and stops at the first empty field (whitespace counts as
		/// empty). On failure it focuses the name box and returns without saving. It does not read
		/// sender or e, so ButtonSaveCopy_Click can call it with nulls.
		/// </summary>
		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			var hasError = false;

            string errorMessage;

			if (this.textBoxName.Text.Trim().Length == 0)
			{
				errorMessage = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
                hasError = true;
			}
			else if (this.textBoxAlias.Text.Trim().Length == 0)
			{
				errorMessage = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
                hasError = true;
			}

			if (hasError)
			{
				this.textBoxName.Focus();
				return;
			}

            // The report is marked modified before the form is written into dataSource.
            if (designerControl.Report != null)
            {
                designerControl.Report.IsModified = true;
            }

            SaveParam(ref this.dataSource);
            
            ResDialogResult = true;
			this.Close();
		}
		
		/// <summary>
		/// Enables the query builder only when, after connecting, a connection object exists for
		/// the typed name in source; the dictionary is disconnected again right away.
		/// </summary>
		private void ButtonEditNameInSource_LostFocus(object sender, RoutedEventArgs e)
		{
		    DataSource.Dictionary.Connect(false, null, true);
		    
		    IDbConnection connection = GetConnection();
		    this.buttonRunQueryBuilder.IsEnabled = connection != null;

		    DataSource.Dictionary.Disconnect();
		}

		/// <summary>
		/// Runs the SQL command to test it. SaveParam is given a null reference and the code after
		/// it reads the resulting object, not the edited dataSource. Any failure, including the
		/// name-in-source check, is shown through the exception provider or a message box.
		/// </summary>
		private void ButtonRunScript_Click(object sender, RoutedEventArgs e)
		{
            StiDataStoreSource dataStore = null;

            try
            {
                SaveParam(ref dataStore);

                if (dataStore.NameInSource == null || dataStore.NameInSource.Trim().Length == 0)
                {
                    StiMessageBox.Show(designerControl.Parameters.OwnerWindow, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("Report", "LabelNameInSource")), this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                var sqlSource = dataStore as StiSqlSource;

                // When the command contains expressions (CheckResult), the expressions window is
                // shown modally while this window is hidden; cancelling it ends the run.
                var lexem = Stimulsoft.Report.Components.StiExpression.GetLexem(sqlSource.SqlCommand);
                var window = new StiCloudSqlExpressionsWindow(this.designerControl, sqlSource, lexem, DataSource.Dictionary.Report) { Tag = dataStore};

                if (window.CheckResult)
                {
                    this.Hide();
                    window.ShowDialog();
                    this.Show();
                    if (window.DialogResult == false) return;
                }

                try
                {
                    // The temporary store borrows the real dictionary so it can reach the
                    // connected databases.
                    dataStore.Dictionary = DataSource.Dictionary;
                    dataStore.Dictionary.ConnectToDatabases(dataStore.Dictionary.Databases.ToList(), true);

                    dataStore.Connect(true);

                    // Build refreshes the tree from DataSource, not from the temporary store.
                    Build();

                    StiMessageBox.Show(designerControl.Parameters.OwnerWindow, StiLocalization.Get("FormDictionaryDesigner", "ExecutedSQLStatementSuccessfully"), this.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                finally
                {
                    // Both disconnects run on success or failure of the execute step, so no
                    // connection is left open.
                    dataStore.Disconnect();
                    DataSource.Dictionary.Disconnect();
                }

            }
            catch (Exception ex)
            {
                Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(ex);
            }
		}

		/// <summary>
		/// Hides this window while the SQL text editor is open. The editor reports back through
		/// ButtonSqlCommandWindow_Closed instead of this method waiting for it.
		/// </summary>
		private void ButtonEditSql_Click(object sender, RoutedEventArgs e)
		{
            this.Hide();

            this.textEditorWindow = StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.dictionary.Report, this.tbSqlCommand.Text, StiCodeEditorMode.EditorSQL, null, ButtonSqlCommandWindow_Closed);
		}
			
        /// <summary>
        /// The edited text is copied only when the editor was confirmed, and this window is shown
        /// again unless it was closed while the editor was open.
        /// </summary>
        private void ButtonSqlCommandWindow_Closed(object sender, EventArgs e)
        {
            this.textEditorWindow = null;
            var window = (Editors.StiTextEditorWindow)sender;
            
            if (window.ResDialogResult)
            {
                this.tbSqlCommand.Text = window.TextValue;
            }

            if (!this.isClosed)
            {
                this.Show();
            }
        }
		
        /// <summary>
        /// For dBase and CSV sources the name in source is a file path chosen in a file dialog. For
        /// other sources a data window lists the names available from the connected dictionary.
        /// </summary>
        private void ButtonEditNameInSourceRun_Click(object sender, RoutedEventArgs e)
		{
            if (DataSource is StiDBaseSource)
            {
                using (var ofd = new OpenFileDialog())
                {
                    ofd.DefaultExt = "dbf";
                    ofd.Filter = "dBase files|*.dbf";
                    
                    if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        this.buttonEditNameInSource.Text = ofd.FileName;
                    }
                }
            }

            else if (DataSource is StiCsvSource)
            {
                using (var ofd = new OpenFileDialog())
                {
                    ofd.DefaultExt = "csv";
                    ofd.Filter = "Csv files|*.csv";

                    if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        this.buttonEditNameInSource.Text = ofd.FileName;
                    }
                }
            }

            else
            {
                DataSource.Dictionary.Connect(false, null, true);
            
                // The current text is passed in, and NameInSource replaces it only when the dialog
                // returns true.
                var dataWindow = new StiDataControlWindow(this.designerControl, this.dictionary, this.adapter, this.buttonEditNameInSource.Text) { Owner = this };
            
                if (dataWindow.ShowDialog().GetValueOrDefault())
                {
                    this.buttonEditNameInSource.Text = dataWindow.NameInSource;
                }

                DataSource.Dictionary.Disconnect();
            }
		}
		
        /// <summary>
        /// The default column name is made unique, the tree is rebuilt, and the new node is
        /// selected so the grid shows it.
        /// </summary>
        private void ButtonColumnNew_Click(object sender, RoutedEventArgs e)
		{
            var column = new StiDataColumn();
            column.Name = StiNameCreation.CreateColumnName(this.dataSource, column.Name);
			DataSource.Columns.Add(column);
			Build();
			StiTreeViewHelper.SelectNodeByTag(this.treeViewDataSource, column);
		}

		/// <summary>
		/// Same as a new column, but adds a calculated column.
		/// </summary>
		private void ButtonCalcColumnNew_Click(object sender, RoutedEventArgs e)
		{
			var column = new StiCalcDataColumn();
            column.Name = StiNameCreation.CreateColumnName(this.dataSource, column.Name);
			DataSource.Columns.Add(column);
			Build();
			StiTreeViewHelper.SelectNodeByTag(this.treeViewDataSource, column);
		}

		/// <summary>
		/// Adds a parameter to the SQL source with a unique name built from the localized
		/// "Parameter" text, then selects it.
		/// </summary>
		private void ButtonParameterNew_Click(object sender, RoutedEventArgs e)
		{
			var sqlSource = this.dataSource as StiSqlSource;
			var parameter = ((StiSqlSource)DataSource).AddParameter();
            parameter.Name = StiNameCreation.CreateParameterName(sqlSource, Stimulsoft.Base.Localization.Loc.GetMain("Parameter"));
			Build();
			StiTreeViewHelper.SelectNodeByTag(this.treeViewDataSource, parameter);
		}

		/// <summary>
		/// A root node is recognised by its null tag and its localized label: deleting the Columns
		/// or Parameters root clears the whole collection. Deleting a single column or parameter
		/// removes it, takes the neighbour's tag from the old tree, rebuilds, and reselects that
		/// neighbour.
		/// </summary>
		private void ButtonDelete_Click(object sender, RoutedEventArgs e)
		{
			if (this.treeViewDataSource.SelectedItem == null)
				return;

			var currentTag = (this.treeViewDataSource.SelectedItem as StiTreeViewItem).Tag;
			if (currentTag == null && StiTreeViewHelper.GetTextFromNode(this.treeViewDataSource.SelectedItem as StiTreeViewItem) == StiLocalization.Get("PropertyMain", "Columns"))
			{
				DataSource.Columns.Clear();
				Build();
			    return;
			}

			else if (currentTag == null && StiTreeViewHelper.GetTextFromNode(this.treeViewDataSource.SelectedItem as StiTreeViewItem) == StiLocalization.Get("PropertyMain", "Parameters"))
			{
				DataSource.Parameters.Clear();
				Build();
			    return;
			}
			
            else if (currentTag is StiDataColumn)
			{
				DataSource.Columns.Remove(currentTag as StiDataColumn);
				var tag = GetNextNodeTag(this.treeViewDataSource.SelectedItem as StiTreeViewItem);
				Build();
				StiTreeViewHelper.SelectNodeByTag(this.treeViewDataSource, tag);
			    return;
			}

			else if (currentTag is StiDataParameter)
			{
				DataSource.Parameters.Remove(currentTag as StiDataParameter);
                var tag = GetNextNodeTag(this.treeViewDataSource.SelectedItem as StiTreeViewItem);
				Build();
				StiTreeViewHelper.SelectNodeByTag(this.treeViewDataSource, tag);
			}
		}

		/// <summary>
		/// Builds a temporary source from the form fields and shows its data without changing the
		/// edited source. The null-conditional disconnect covers the case where SaveParam throws
		/// before assigning newDataStoreSource.
		/// </summary>
		private void ToolButtonViewData_Click(object sender, RoutedEventArgs e)
		{
			DataSource.Dictionary.Connect(false, null, true);

		    StiDataStoreSource newDataStoreSource = null;
			try
			{
                SaveParam(ref newDataStoreSource);
                
                newDataStoreSource.Dictionary = DataSource.Dictionary;
                newDataStoreSource.Connect(false);
                Build();

			    var window = new StiCloudViewDataWindow(this.designerControl, newDataStoreSource) {Owner = this, Title = StiLocalization.Get("FormDictionaryDesigner", "ViewQuery")};
			    window.ShowDialog();
			}
			catch (Exception ex)
			{
                Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(ex);
			}
            finally
            {
                newDataStoreSource?.Disconnect();
                DataSource.Dictionary.Disconnect();
            }
		}

		/// <summary>
		/// Lets the user pick an assembly and then choose properties in it. Each chosen node
		/// becomes a column whose name and alias are the node's text and whose type is the node's
		/// Type tag.
		/// </summary>
		private void ButtonGetColumnsFromAssembly_Click(object sender, RoutedEventArgs e)
		{
			using (var ofd = new OpenFileDialog())
			{
                ofd.Filter = "Assembly files (*.exe;*.dll)|*.exe;*.dll";
                ofd.Title = StiLocalization.Get("FormDictionaryDesigner", "OpenAssembly");
                ofd.RestoreDirectory = true;

			    if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(ofd.FileName))
			    {
			        Assembly assembly = null;
			        try
			        {
                        // A load failure is reported here; the code still goes on to open the
                        // selection window.
                        assembly = Assembly.LoadFrom(ofd.FileName);
			        }
			        catch (Exception e1)
			        {
                        Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e1);
			        }
			        var window = new StiSelectPropertiesInAssemblyWindow(designerControl, assembly) {Owner = this};
					if (window.ShowDialog().GetValueOrDefault())
					{
					    List<StiTreeViewItem> columns = window.SelectColumns;
						foreach (var column in columns)
						{
							string columnName = column.GetTextFromNode();
							DataSource.Columns.Add(new StiDataColumn(columnName, columnName, column.Tag as Type));
						}
						Build();
					}
				}
			}
		}
		
        /// <summary>
        /// Opens the external query builder, which is reached only by reflection: the
        /// Stimulsoft.Database.dll assembly and its activator type are looked up at run time. An
        /// empty name in source is rejected first.
        /// </summary>
        private void ButtonRunQueryBuilder_Click(object sender, RoutedEventArgs e)
		{
			if (this.buttonEditNameInSource.Text.Trim().Length == 0)
			{
				StiMessageBox.Show(designerControl.Parameters.OwnerWindow, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("Report", "LabelNameInSource")), this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
			}

			try
            {
                var databaseAsm = StiAssemblyFinder.GetAssembly("Stimulsoft.Database.dll");
                if (databaseAsm != null)
                {
                    var runQueryBuilderActivatorType = StiTypeFinder.GetType("Stimulsoft.Database.StiQueryBuilderActivator", false);
                    if (runQueryBuilderActivatorType != null)
                    {
                        try
                        {
                            DataSource.Dictionary.Connect(false, null, true);
                            
                            IDbConnection connection = GetConnection();
                            // The early return still runs the finally block, so the dictionary is
                            // disconnected.
                            if (connection == null)
                            {
                                StiMessageBox.Show(designerControl.Parameters.OwnerWindow, "Error: Unknown connection!", this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }

                            object syntaxProvider = null;
                            object metaProvider = null;
                            // Syntax and metadata providers come from the adapter that matches
                            // DataSource; without an adapter both are passed as null.
                            var adapter = StiDataAdapterService.GetDataAdapter(DataSource);
                            if (adapter != null)
                            {
                                syntaxProvider = adapter.GetSyntaxProvider();
                                metaProvider = adapter.GetMetadataProvider(connection);
                            }


                            // RunQueryBuilder is a static method called with the connection, the
                            // current SQL, OnSaveQuery as a save callback, null, and the two
                            // providers. A non-null string result replaces the SQL text.
                            var queryText = runQueryBuilderActivatorType.GetMethod("RunQueryBuilder").Invoke(null, new object[] { connection, this.tbSqlCommand.Text, new EventHandler(OnSaveQuery), null, syntaxProvider, metaProvider }) as string;
                            if (queryText != null)
                            {
                                this.tbSqlCommand.Text = queryText;
                            }
                        }
                        finally
                        {
                            DataSource.Dictionary.Disconnect();
                        }
                    }
                    else
                    {
                        StiMessageBox.Show(designerControl.Parameters.OwnerWindow, "Type \"Stimulsoft.Database.StiQueryBuilderActivator\" not founded in assembly \"Stimulsoft.Database.Wpf.dll\"", this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    StiMessageBox.Show(designerControl.Parameters.OwnerWindow, "Assembly \"Stimulsoft.Database.Wpf.dll\" not founded.", this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                }
			}
			catch (Exception ex)
			{
                Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(ex);
			}
		}

        /// <summary>
        /// The query builder passes the query text as the sender, so it is cast back to a string
        /// here.
        /// </summary>
        private void OnSaveQuery(object sender, EventArgs e)
        {
            this.tbSqlCommand.Text = sender as string;
        }

		/// <summary>
		/// The Delete key acts only while the Delete button is enabled, so it follows the same
		/// rules as the button.
		/// </summary>
		private void TreeViewDataSource_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Delete && this.buttonDelete.IsEnabled)
			{
				e.Handled = true;
				this.ButtonDelete_Click(sender, e);
			}
		}

		/// <summary>
		/// Root nodes have a null tag, so choosing one empties the property grid.
		/// </summary>
		private void TreeViewDataSource_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
		    var treeView = this.treeViewDataSource as TreeView;
            if (treeView.SelectedItem != null)
			{
				if (!this.selectPropertyGrid && (treeView.SelectedItem as StiTreeViewItem).Tag != null)
				{
					this.selectPropertyGrid = true;
				}

                designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = (treeView.SelectedItem as StiTreeViewItem).Tag;
			}
			else
			{
                designerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = null;
			}

		}

        /// <summary>
        /// Runs the full OK path, including validation, with the copy flag already set.
        /// </summary>
        private void ButtonSaveCopy_Click(object sender, RoutedEventArgs e)
        {
            this.CopyModeActivated = true;
            this.ButtonOK_Click(null, null);
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        /// <summary>
        /// The custom delimiter box appears only when the selected item's text equals the localized
        /// "other separator" entry.
        /// </summary>
        private void ComboBoxDelimiter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
			this.textBoxCustomDelimeter.Visibility = ((object)this.comboBoxDelimiter.SelectedItem).ToString().Equals(StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorOther")) ? Visibility.Visible : Visibility.Collapsed;
        }

		/// <summary>
		/// Retrieves columns and adds those not already listed. The finally block rebuilds the tree
		/// however the method exits. For non-SQL sources the columns are synchronized from the
		/// matching DataStore entry. For SQL sources the command is resolved, columns are read, and
		/// the original command is restored.
		/// </summary>
		private void ButtonRetrieveColumns_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			try
			{
				dictionary.Connect(false, null, true);
				// Writes the form into the edited source first, so NameInSource and SqlCommand
				// reflect what was typed.
				SaveParam(ref this.dataSource);

                if (!(DataSource is StiSqlSource))
				{
					var dataStore = DataSource as StiDataStoreSource;
					if (string.IsNullOrWhiteSpace(dataStore?.NameInSource))
						return;

                    var adapter = StiDataAdapterService.GetDataAdapter(DataSource);
					if (adapter != null)
					{
					    StiData data = null;
						// The entry is matched to NameInSource ignoring case; if nothing matches,
						// data stays null and is still passed to SynchronizeColumns.
						foreach (StiData dataObj in DataSource.Dictionary.DataStore)
						{
							if (dataObj.Name.ToLowerInvariant() == dataStore.NameInSource.ToLowerInvariant())
							{
								data = dataObj;
								break;
							}
						}
						try
						{
							DataSource.Dictionary.SynchronizeColumns(data, DataSource);
						}
						catch (Exception e1)
						{
							StiExceptionProvider.Show(e1, false, null);
						}
					}
					return;
				}

			    var runWizard = true;

                var sqlSource = this.DataSource as StiSqlSource;
                var oldCommand = string.Empty;

                if (sqlSource != null)
                {
                    // The command is saved because the expressions window may replace it with a
                    // resolved value; it is put back after retrieval.
                    oldCommand = sqlSource.SqlCommand;
                    if (sqlSource.NameInSource == null || sqlSource.NameInSource.Trim().Length == 0)
                    {
                        System.Windows.MessageBox.Show(string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("Report", "LabelNameInSource")));
                        return;
                    }

                    var lexem = Stimulsoft.Report.Components.StiExpression.GetLexem(sqlSource.SqlCommand);
                    var window = new StiCloudSqlExpressionsWindow(this.designerControl, sqlSource, lexem, DataSource.Dictionary.Report);
                    
                    if (window.CheckResult)
                    {
	                    // Cancelling the expressions window skips retrieval, but the command is
	                    // still restored below.
	                    runWizard = window.ShowDialog().GetValueOrDefault();
                        sqlSource.SqlCommand = window.Value;
                    }
                }

				if (runWizard)
				{
					StiDataColumnsCollection columns = null;

                    foreach (StiData dataObj in dictionary.DataStore)
					{
						if (dataObj.Name.ToLowerInvariant() == this.buttonEditNameInSource.Text.ToLowerInvariant())
						{
							// With "allow run" checked, the schema is read with KeyInfo; otherwise
							// SchemaOnly is used.
							columns = StiDataLeader.GetColumnsFromData(adapter, dataObj, this.dataSource, ciRetrieveColumnsAllowRun.IsChecked ? CommandBehavior.KeyInfo : CommandBehavior.SchemaOnly);
							break;
						}
					}

                    // A dictionary source with the same name in source and name, backed by an
                    // OData database, gets its columns from the OData connector instead. If that
                    // database is not OData, the loop stops and the adapter result is kept.
                    foreach (StiDataStoreSource dataStore in dictionary.DataSources)
                    {
                        if (dataStore.NameInSource.ToLowerInvariant() == this.buttonEditNameInSource.Text.ToLowerInvariant() && this.textBoxName.Text.ToLowerInvariant() == dataStore.Name.ToLowerInvariant())
                        {
                            var odata = dataStore.GetDatabase() as StiODataDatabase;
                            if (odata == null) break;

                            columns = new StiDataColumnsCollection();

                            var conn = odata.CreateConnector(odata.ConnectionString) as StiODataConnector;
                            foreach (var dataColumn in conn.GetColumns(dataStore.Name))
                            {
                                columns.Add(new StiDataColumn(dataColumn.Name, dataColumn.Name, dataColumn.Type));
                            }
                            
                            break;
                        }
                    }

				    try
				    {
                        if (columns != null)
                        {
                            // When any retrieved column has no NameInSource and this is a SQL
                            // source, the columns are read again from the connected DataTable.
                            // Those replace the list only if at least one was found.
                            var bug = (columns.ToList().Any(c => string.IsNullOrWhiteSpace(c.NameInSource)));
                            if (bug && this.dataSource is StiSqlSource)
                            {
                                try
                                {
                                    this.dataSource.Dictionary.Connect(false, new List<StiDataSource> { this.dataSource });
                                    StiDataLeader.Connect(this.dataSource, true);
                                    var columnsList = this.dataSource.DataTable.Columns.Cast<DataColumn>().Select(c => new StiDataColumn(c.ColumnName, c.Caption, c.DataType)).ToList();
                                    var columns2 = new StiDataColumnsCollection();
                                    columns2.AddRange(columnsList.ToArray());
                                    if (columns2.Count > 0)
                                        columns = columns2;
                                }
                                finally
                                {
                                    this.dataSource.Dictionary.Disconnect();
                                }
                            }

                            // A column is new when no node under the Columns root has the same
                            // Name; ind reaching the child count means nothing matched.
                            foreach (StiDataColumn column in columns)
                            {
                                var ind = 0;
                                foreach (StiTreeViewItem item in (treeViewDataSource.Items[0] as StiTreeViewItem).Items)
                                {
                                    var tag = item.Tag as StiDataColumn;
                                    if (column.Name == tag.Name)
                                        break;
                                    ind++;
                                }

                                if (ind == (treeViewDataSource.Items[0] as StiTreeViewItem).Items.Count)
                                {
                                    // A blank name falls back to the localized "Column" text and
                                    // is made unique. For example, if that text is already taken,
                                    // "1" is appended. A blank NameInSource then takes the final
                                    // name.
                                    var name = column.Name;
                                    if (string.IsNullOrWhiteSpace(name))
                                        name = Stimulsoft.Base.Localization.Loc.GetMain("Column");

                                    name = this.GetColumnName(DataSource, name);
                                    if (string.IsNullOrWhiteSpace(column.NameInSource))
                                        column.NameInSource = name;
                                    DataSource.Columns.Add(new StiDataColumn(column.NameInSource, name, name, column.Type, null, column.PrimaryKey));
                                }
                            }
                        }
				    }
                    catch (Exception e1)
                    {
                        Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(e1);
                    }
				}

                if (sqlSource != null)
                {
                    sqlSource.SqlCommand = oldCommand;
                }

                dictionary.Disconnect();
			}
			finally
			{
                Build();
			}
		}

	    /// <summary>
	    /// Same flow as ButtonRetrieveColumns_Click, but for SQL sources it uses the adapter
	    /// field's GetColumnsFromData directly, with no OData branch and no DataTable fallback.
	    /// Columns new by Name are added under their retrieved name, not renamed.
	    /// </summary>
	    private void CiRetrieveColumnsAndParameters_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            dictionary.Connect(false, null, true);
            SaveParam(ref this.dataSource);
			
			if (!(DataSource is StiSqlSource))
			{
				var dataStore = DataSource as StiDataStoreSource;
				if (dataStore == null || dataStore.NameInSource == null || dataStore.NameInSource.Trim().Length == 0)
				    return;

                var adapter = StiDataAdapterService.GetDataAdapter(DataSource);
				if (adapter != null)
				{
				    StiData data = null;
					foreach (StiData dataObj in DataSource.Dictionary.DataStore)
					{
						if (dataObj.Name.ToLower(CultureInfo.InvariantCulture) == dataStore.NameInSource.ToLower(CultureInfo.InvariantCulture))
						{
							data = dataObj;
							break;
						}
					}
					try
					{
						DataSource.Dictionary.SynchronizeColumns(data, DataSource);
					}
					catch (Exception e1)
					{
						StiExceptionProvider.Show(e1, false, null);
					}					
				}
				Build();
				return;
			}

			var sqlSource = DataSource as StiSqlSource;
			var commandStr = sqlSource.SqlCommand;

			if (sqlSource.NameInSource == null || sqlSource.NameInSource.Trim().Length == 0)
			{
				StiMessageBox.Show(string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("Report", "LabelNameInSource")));
				return;
			}

			var lexem = Stimulsoft.Report.Components.StiExpression.GetLexem(sqlSource.SqlCommand);
			var window = new StiCloudSqlExpressionsWindow(this.designerControl, sqlSource, lexem, DataSource.Dictionary.Report) { Owner = this };
		    
            // DialogResult.Value is read after ShowDialog, so the wizard runs only if the
            // expressions window was confirmed.
            bool? runWizard = true;
			if (window.CheckResult)
			{
                window.ShowDialog();
                runWizard = window.DialogResult.Value;
                sqlSource.SqlCommand = window.Value;
            }
			
			if (runWizard.GetValueOrDefault())
			{
			    StiData data = null;
                foreach (StiData dataObj in dictionary.DataStore)
				{
					if (dataObj.Name.ToLower(CultureInfo.InvariantCulture) == this.buttonEditNameInSource.Text.ToLower(CultureInfo.InvariantCulture))
					{
						data = dataObj;
						break;
					}
				}
				try
				{
					if (data != null)
					{
						// The schema mode follows the "allow run" option, as in
						// ButtonRetrieveColumns_Click.
						var columns = adapter.GetColumnsFromData(data, DataSource, this.ciRetrieveColumnsAllowRun.IsChecked ? CommandBehavior.KeyInfo : CommandBehavior.SchemaOnly);
						foreach (StiDataColumn column in columns)
						{
							var ind = 0;
							foreach (StiTreeViewItem item in (treeViewDataSource.Items[0] as StiTreeViewItem).Items)
							{
								var tag = item.Tag as StiDataColumn;
								if (column.Name == tag.Name)
									break;
								ind++;
							}

                            if (ind == (treeViewDataSource.Items[0] as StiTreeViewItem).Items.Count)
                            {
                                DataSource.Columns.Add(new StiDataColumn(column.NameInSource, column.Name, column.Name, column.Type));
                            }
						}
						Build();
					}
				}
				catch (Exception e1)
				{
					StiExceptionProvider.Show(e1, false, null);
				}
			}
            
            // Restores the command the user typed, replacing the resolved value used for
            // retrieval.
            sqlSource.SqlCommand = commandStr;

		    dictionary.Disconnect();
		}

		/// <summary>
		/// Retrieves stored-procedure parameters and adds those whose Name is not already under the
		/// Parameters root (Items[1]). The menu item is enabled only for a plain StiSqlSource set
		/// to stored procedure, which is why the cast below is not checked.
		/// </summary>
		private void CiRetrieveParameters_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			dictionary.Connect(false, null, true);
			SaveParam(ref this.dataSource);

            var sqlSource = DataSource as StiSqlSource;
            var commandStr = sqlSource.SqlCommand;

            if (sqlSource.NameInSource == null || sqlSource.NameInSource.Trim().Length == 0)
            {
                StiMessageBox.Show(string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("Report", "LabelNameInSource")));
                return;
            }

			StiData data = null;
            
            foreach (StiData dataObj in dictionary.DataStore)
            {
                if (dataObj.Name.ToLower(CultureInfo.InvariantCulture) == this.buttonEditNameInSource.Text.ToLower(CultureInfo.InvariantCulture))
                {
                    data = dataObj;
                    break;
                }
            }

			try
			{
				if (data != null)
				{
					var parameters = adapter.GetParametersFromData(data, DataSource);
					foreach (StiDataParameter parameter in parameters)
					{
						var ind = 0;
                        foreach (StiTreeViewItem item in (treeViewDataSource.Items[1] as StiTreeViewItem).Items)
						{
							var tag = item.Tag as StiDataParameter;
							if (parameter.Name == tag.Name)
								break;
							ind++;
						}

                        if (ind == (treeViewDataSource.Items[1] as StiTreeViewItem).Items.Count)
                        {
                            // A fresh parameter is created from the retrieved name, type and size,
                            // not the retrieved object itself.
                            DataSource.Parameters.Add(new StiDataParameter(parameter.Name, parameter.Type, parameter.Size));
                        }
					}
					Build();
				}
			}
			catch (Exception e1)
			{
				StiExceptionProvider.Show(e1, false, null);
			}
            
            sqlSource.SqlCommand = commandStr;

		    dictionary.Disconnect();
		}

		/// <summary>
		/// With "allow run" checked, the combined columns-and-parameters item is disabled.
		/// </summary>
		private void CiRetrieveColumnsAllowRun_Click(object sender, RoutedEventArgs e)
		{
			this.ciRetrieveColumnsAndParameters.IsEnabled = (!this.ciRetrieveColumnsAllowRun.IsChecked);
		}

        /// <summary>
        /// Index 1 is stored procedure (see Localize). The exact type check excludes subclasses of
        /// StiSqlSource, so only plain SQL sources offer parameter retrieval. The query builder is
        /// shown only when supported and not in stored-procedure mode.
        /// </summary>
        private void ComboBoxSqlSourceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var isStoredProcedure = this.DataSource.GetType() == typeof(StiSqlSource) && (this.comboBoxSqlSourceType.SelectedIndex == 1);
            this.ciRetrieveParameters.IsEnabled = isStoredProcedure;

            bool isQueryBuilderVisible = CurrentDataSourceSupportsQueryBuilder() && !isStoredProcedure;
            this.buttonRunQueryBuilder.Visibility = isQueryBuilderVisible ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion
    }
}
