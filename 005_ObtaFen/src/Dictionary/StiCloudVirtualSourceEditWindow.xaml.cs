/*
 * A dialog for editing a virtual data source: its name, alias, underlying source, filters, sort,
 * groups and results. The constructor fills in the name and alias. The Loaded handler builds each
 * tab from the source once. After that, each selection in the source tree is pushed to the sort,
 * filter, group and result panels. OK validates the name and alias, marks the report modified and
 * calls SaveParam. SaveParam writes the settings back and rebuilds the source's Columns from the
 * group columns and result triples, choosing a type for each.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.Dictionary
{
	[ToolboxItem(false)]
	public sealed partial class StiCloudVirtualSourceEditWindow
    {
		#region Fields
        private StiDesignerControl designerControl;
		private StiReport report;
		private StiVirtualSource dataSource;
		/// <summary>
		/// Every data source of the report, offered in the tree as candidates for the underlying
		/// source.
		/// </summary>
		private StiDataSourcesCollection availableDataSources;
		/// <summary>
		/// Captured when the name box gets focus. If the alias matched the name at that moment, the
		/// alias follows the name when focus leaves.
		/// </summary>
		private bool isEqualNameAlias;
		#endregion

		/// <summary>
		/// Creates new instance of the StiCloudVirtualSourceEditWindow class.
		/// </summary>
		public StiCloudVirtualSourceEditWindow(StiDesignerControl designerControl, StiDictionary dictionary, StiVirtualSource dataSource)
		{
			this.InitializeComponent();

			// Returns before any argument is read, so the XAML designer can render the window
			// without a dictionary or data source.
			if (DesignerProperties.GetIsInDesignMode(this)) return;

			this.HelpUrl = "user-manual/data_data_dictionary_datasources_data_from_other_data_source.htm";
			this.report = dictionary.Report;
            this.designerControl = designerControl;
			this.dataSource = dataSource;

			// The sort and filter panels get the designer control here, before This_Loaded builds
			// their contents.
			columnsSort.designerControl = this.designerControl;
			columnsFilters.designerControl = this.designerControl;

			this.availableDataSources = this.report.DataSources;

			this.textBoxName.Text = dataSource.Name;
			this.textBoxAlias.Text = dataSource.Alias;

			DoScale();
			Localize();
		}

		#region IStiLocalization
		public void Localize()
		{
			// Removes the '&' access-key markers from the button captions. The name and alias
			// labels drop their ':' because they appear without it.
			this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

			this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
			this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");

			this.pageDataSourceLabel.Text = StiLocalization.Get("PropertyMain", "DataSource");
			this.pageSortLabel.Text = StiLocalization.Get("PropertyMain", "Sort");
			this.pageFilterLabel.Text = StiLocalization.Get("PropertyMain", "Filters");
			this.pageGroupLabel.Text = StiLocalization.Get("Wizards", "Groups");
			this.pageResultsLabel.Text = StiLocalization.Get("Wizards", "Results");
		}
		#endregion

		private void DoScale()
		{
			StiDesignerWpfImages.InitImage(this.imageDataSource, StiDesignerWpfImages.Tasks.VirtualSource(), false);
			StiDesignerWpfImages.InitImage(this.imageSort, StiDesignerWpfImages.Tasks.VirtualSourceSort(), false);
			StiDesignerWpfImages.InitImage(this.imageFilter, StiDesignerWpfImages.Tasks.VirtualSourceFilter(), false);
			StiDesignerWpfImages.InitImage(this.imageGroup, StiDesignerWpfImages.Tasks.VirtualSourceGroup(), false);
			StiDesignerWpfImages.InitImage(this.imageResults, StiDesignerWpfImages.Tasks.VirtualSource(), false);
		}

		#region Methods
		private void BuildDataSources()
		{
			// Passes all report sources, the source being edited and its current NameInSource to
			// the tree panel.
			this.pnAvailableDataSources.Build(this.availableDataSources, this.report, this.dataSource, this.dataSource.NameInSource);
		}

		private void BuildFilters()
		{
			this.columnsFilters.BuildFilters(this.dataSource.Filters);

			// Maps And to combo index 0 and Or to index 1; any other mode leaves the combo as it
			// is. SaveParam maps the same indices back.
			if (this.dataSource.FilterMode == StiFilterMode.And)
			    this.columnsFilters.comboBoxFilterMode.SelectedIndex = 0;

			else if (this.dataSource.FilterMode == StiFilterMode.Or)
			    this.columnsFilters.comboBoxFilterMode.SelectedIndex = 1;
		}

		private void BuildSort()
		{
			this.columnsSort.Sort = this.dataSource.Sort;
		}

		private void BuildGroups()
		{
			this.columnsGroup.SetResults(this.dataSource.GroupColumns);
		}

		private void BuildResults()
		{
		    this.columnsResults.SetResults(this.dataSource.Results);
		}

        private void SaveParam(ref StiVirtualSource dataSourceWithParam)
		{
			// Keeps each old column's type by name before Columns is cleared. A rebuilt column
			// with the same name then keeps its type instead of falling back to a default.
			Hashtable hashColumnsType = new Hashtable();

			foreach (StiDataColumn column in dataSourceWithParam.Columns)
			{
				hashColumnsType[column.Name] = column.Type;
			}

			dataSourceWithParam.Columns.Clear();

			if (dataSourceWithParam == null)
				dataSourceWithParam = StiActivator.CreateObject(this.dataSource.GetType()) as StiVirtualSource;

			dataSourceWithParam.Name = this.textBoxName.Text;
			dataSourceWithParam.Alias = this.textBoxAlias.Text;
			// NameInSource becomes an empty string when no source is selected in the tree.
			dataSourceWithParam.NameInSource = this.pnAvailableDataSources.SelectedDataSource == null ? string.Empty : this.pnAvailableDataSources.SelectedDataSource.Name;

			if (this.columnsFilters.comboBoxFilterMode.SelectedIndex == 0)
			    dataSourceWithParam.FilterMode = StiFilterMode.And;

			else if (this.columnsFilters.comboBoxFilterMode.SelectedIndex == 1)
			    dataSourceWithParam.FilterMode = StiFilterMode.Or;

			this.columnsFilters.FillFilters(dataSourceWithParam.Filters);
			dataSourceWithParam.Sort = this.columnsSort.Sort;
			dataSourceWithParam.GroupColumns = this.columnsGroup.GetResults();

			Hashtable groupColumnsHash = new Hashtable();

			// Group entries can carry a four-character DESC or NONE prefix, which is removed to
			// get the column name. For example, "DESCCategory" becomes "Category".
			foreach (var name in dataSourceWithParam.GroupColumns)
			{
				var columnName = name;

				if (columnName.StartsWith("DESC", StringComparison.InvariantCulture))
					columnName = columnName.Substring(4);

				else if (columnName.StartsWith("NONE", StringComparison.InvariantCulture))
					columnName = columnName.Substring(4);

				StiDataColumn column = new StiDataColumn(columnName);
				// The type comes from the old column of the same name. If there is none, it comes
				// from the matching column of the group panel's source, and otherwise it is
				// object.
				column.Type = (Type)hashColumnsType[column.Name];

				if (column.Type == null)
				{
					column.Type = typeof(object);

					if (this.columnsGroup.DataSource != null)
					{
						StiDataColumn col = this.columnsGroup.DataSource.Columns[columnName];
						if (col != null) column.Type = col.Type;
					}
				}

				dataSourceWithParam.Columns.Add(column);
				// Maps each stripped group name to its column name, so that GetResults receives
				// the grouping columns.
				groupColumnsHash[columnName] = column.Name;
			}

			dataSourceWithParam.Results = this.columnsResults.GetResults(groupColumnsHash);

			// Results is a flat array of triples: source column, aggregate name, alias. The loop
			// advances j three times per pass. For example, ["Price","Sum","Total"] adds one
			// column named "Total".
			int j = 0;
			while (j < dataSourceWithParam.Results.Length)
			{
				string columnName = dataSourceWithParam.Results[j++];
				string items = dataSourceWithParam.Results[j++];
				string alias = dataSourceWithParam.Results[j++];

                var column = new StiDataColumn(alias);

				// First, Last and an empty aggregate keep the source column's type: first the old
				// column with the alias name, then the results source's column, otherwise object.
				// Count and CountDistinct give long, MinDate and MaxDate give DateTime, MinTime
				// and MaxTime give TimeSpan, and MinStr and MaxStr give string.
				if (items == "First" || items == "Last" || items.Length == 0)
				{
					column.Type = (Type)hashColumnsType[column.Name];
					if (column.Type == null)
					{
						column.Type = typeof(object);

						if (this.columnsResults.DataSource != null)
						{
							StiDataColumn col = this.columnsResults.DataSource.Columns[columnName];
							if (col != null) column.Type = col.Type;
						}
					}
				}
				else if (items == "Count" || items == "CountDistinct")
                    column.Type = typeof(long);

				else if (items == "MinDate" || items == "MaxDate")
                    column.Type = typeof(DateTime);

				else if (items == "MinTime" || items == "MaxTime")
                    column.Type = typeof(TimeSpan);

				else if (items == "MinStr" || items == "MaxStr")
                    column.Type = typeof(string);
					
				else
				{
                    // Any other aggregate name keeps the old type of a column with the same alias,
                    // or otherwise becomes decimal.
                    column.Type = (Type)hashColumnsType[column.Name];
					if (column.Type == null) column.Type = typeof(decimal);
				}

				dataSourceWithParam.Columns.Add(column);
			}
		}
		#endregion

		#region Handlers
		private void This_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				// Escape closes without setting DialogResult, so no changes are saved.
				this.Close();
			}
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			//Verify name
			if (this.textBoxName.Text.Trim().Length == 0)
			{
				this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
				this.error.Visibility = Visibility.Visible;
				this.textBoxName.Focus();
				return;
			}

			if (this.textBoxAlias.Text.Trim().Length == 0)
			{
				this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
				this.error.Visibility = Visibility.Visible;
				this.textBoxAlias.Focus();
				return;
			}

			// The duplicate check runs only when the name differs from the source's current name,
			// so keeping the same name never counts as a clash with itself.
			if (this.textBoxName.Text != dataSource.Name && StiNameCreation.Exists(this.report, this.textBoxName.Text))
			{
				this.error.Text = string.Format(StiLocalization.Get("Errors", "NameExists"), this.textBoxName.Text);
				this.error.Visibility = Visibility.Visible;
				this.pnAvailableDataSources.Focus();
				return;
			}
            
            // Hides any error left from an earlier failed attempt.
            this.error.Visibility = Visibility.Collapsed;

			//Save
			if (this.designerControl.Report != null) this.designerControl.Report.IsModified = true;
			// Saving happens only after all checks pass. Setting DialogResult to true then closes
			// the dialog.
			SaveParam(ref this.dataSource);
			this.DialogResult = true;
		}

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void TreeViewDataSources_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click in the source tree moves to the next tab.
            this.tabControl.SelectedIndex++;
        }

        private void TreeViewDataSources_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // All four panels get the same selected source, so their column lists come from one
            // source.
            this.columnsSort.DataSource = this.pnAvailableDataSources.SelectedDataSource;
            this.columnsFilters.DataSource = this.pnAvailableDataSources.SelectedDataSource;
            this.columnsResults.DataSource = this.pnAvailableDataSources.SelectedDataSource;
            this.columnsGroup.DataSource = this.pnAvailableDataSources.SelectedDataSource;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing means the tabs are built only once, even if Loaded is raised again.
            this.Loaded -= this.This_Loaded;

            // The selection handler is attached before BuildDataSources, so if building selects a
            // tree item, the four panels get that source before the filter, sort, result and group
            // tabs are built.
            this.pnAvailableDataSources.treeViewDataSources.SelectedItemChanged += this.TreeViewDataSources_SelectedItemChanged;

            BuildDataSources();
            BuildFilters();
            BuildSort();
            BuildResults();
            BuildGroups();

            // The double-click handler is attached only after the tabs are built.
            this.pnAvailableDataSources.treeViewDataSources.MouseDoubleClick += this.TreeViewDataSources_MouseDoubleClick;
            this.textBoxName.Focus();
        }
        #endregion
    }
}
