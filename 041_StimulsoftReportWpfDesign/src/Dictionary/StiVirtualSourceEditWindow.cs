/*
 * A WPF dialog that edits a virtual data source, one that reads from another data source of the
 * report, covering its name, alias, source, filters, sort, grouping and aggregate results. The
 * constructor copies the source's settings into the editors through the Build methods. Picking a
 * tree item gives the chosen source to the sort, filter, group and results editors. OK checks the
 * alias, the name and name uniqueness, then SaveParam writes everything back into the same object
 * and rebuilds its column list. Window size and position are loaded on construction and saved on
 * close.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.WpfDesign.Wizards;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.Report.WpfDesign.Dictionary
{
	[ToolboxItem(false)]
	public partial class StiVirtualSourceEditWindow : StiWindow
	{
		#region Fields
		/// <summary>
		/// Report that owns the dictionary; its data sources fill the source picker.
		/// </summary>
		private StiReport report;
		private StiDictionary dictionary;
		/// <summary>
		/// The object being edited; SaveParam writes straight into this instance.
		/// </summary>
		private StiVirtualSource dataSource;
		private StiDataSourcesCollection availableDataSources;
		#endregion

		#region Methods
		private void Localize()
		{
			this.lbName.Text = StiLocalization.Get("Report", "LabelName");
			this.lbAlias.Text = StiLocalization.Get("Report", "LabelAlias");

			this.tabDataSource.Text = StiLocalization.Get("PropertyMain", "DataSource");
			this.tabSort.Text = StiLocalization.Get("PropertyMain", "Sort");
			this.tabFilter.Text = StiLocalization.Get("PropertyMain", "Filters");
			this.tabGroup.Text = StiLocalization.Get("Wizards", "Groups");

			this.btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
			this.btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
		}

		private void DoScaling()
		{
			StiControlsWpfImages.InitImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Tasks.DataDataSource(StiImageSize.Size16), this.wpDataSourceImage);
			StiControlsWpfImages.InitImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Tasks.DataSort(StiImageSize.Size16), this.wpSortImage);
			StiControlsWpfImages.InitImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Tasks.DataFilters(StiImageSize.Size16), this.wpFilterImage);
			StiControlsWpfImages.InitImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Tasks.DataGroups(StiImageSize.Size16), this.wpGroupImage);
			StiControlsWpfImages.InitImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Tasks.DataSummary(StiImageSize.Size16), this.wpResultsImage);
		}

		/// <summary>
		/// Also passes the name of the source currently read from, so the panel can match it among
		/// the report's data sources.
		/// </summary>
		private void BuildDataSources()
		{
			this.pnAvailableDataSources.Build(
				this.availableDataSources, 
				this.report, 
				this.dataSource, this.dataSource.NameInSource);
		}

		private void BuildFilters()
		{
			this.columnsFilters.BuildFilters(dataSource.Filters);

			// Only And checks the first radio button; every other mode checks neither, and only Or
			// checks the second.
			columnsFilters.radioButtonAnd.IsChecked = dataSource.FilterMode == StiFilterMode.And;
			columnsFilters.radioButtonOr.IsChecked = dataSource.FilterMode == StiFilterMode.Or;
		}

		private void BuildSort()
		{
			this.columnsSort.Sort = this.dataSource.Sort;
		}

		private void BuildGroups()
		{
			this.columnsGroup.SetResults(dataSource.GroupColumns);
		}

		private void BuildResults()
		{
			this.columnsResults.SetResults(dataSource.Results);
		}

		/// <summary>
		/// Rebuilds the column list in a fixed order: group columns first, then result columns,
		/// then calculated columns re-appended. A regenerated column keeps its earlier type when
		/// its name matches an old column.
		/// </summary>
		private void SaveParam(ref StiVirtualSource dataSourceWithParam)
		{

			// Calculated columns are kept aside before the list is cleared, since they are not
			// produced from groups or results.
			StiDataColumnsCollection calcColumns = new StiDataColumnsCollection(dataSourceWithParam);
			foreach (StiDataColumn column in dataSourceWithParam.Columns)
			{
				if (column is StiCalcDataColumn) calcColumns.Add(column);
			}

			// create hashtable with <column name, type>
			Hashtable types = new Hashtable();
			// Name to type map of the old columns; with duplicate names the later column wins.
			foreach (StiDataColumn column in dataSourceWithParam.Columns)
			{
				types[column.Name] = column.Type;
			}

			dataSourceWithParam.Columns.Clear();
			if (dataSourceWithParam == null)
				dataSourceWithParam = StiActivator.CreateObject(this.dataSource.GetType()) as StiVirtualSource;
            
			dataSourceWithParam.Name = tbName.Text;
			dataSourceWithParam.Alias = tbAlias.Text;
			// Stored as an empty string when nothing is selected in the panel.
			dataSourceWithParam.NameInSource = this.pnAvailableDataSources.SelectedDataSource == null ? string.Empty :
				this.pnAvailableDataSources.SelectedDataSource.Name;

			// save filters

			dataSourceWithParam.FilterMode = columnsFilters.radioButtonAnd.IsChecked == true ? StiFilterMode.And : StiFilterMode.Or;
			// Filters are written into the existing Filters collection rather than a new one.
			columnsFilters.FillFilters(dataSourceWithParam.Filters);

			// save sort

			dataSourceWithParam.Sort = columnsSort.Sort;

			// save group by columns

			dataSourceWithParam.GroupColumns = columnsGroup.GetResults();

			Hashtable groupColumns = new Hashtable();
			// Group entries may start with a four-letter DESC or NONE marker, so "DESCCategory"
			// becomes column "Category". The type comes from the old column of that name, else
			// from the group editor's source, else Object.
			foreach (string pair in dataSourceWithParam.GroupColumns)
			{
				string pair1 = pair;
                if (pair1.StartsWith("DESC", StringComparison.InvariantCulture)) pair1 = pair1.Substring(4);
                else if (pair1.StartsWith("NONE", StringComparison.InvariantCulture)) pair1 = pair1.Substring(4);
                StiDataColumn dataColumn = new StiDataColumn(pair1);
				dataColumn.Type = types[dataColumn.Name] as Type;
				if (dataColumn.Type == null)
				{
					dataColumn.Type = typeof(Object);
					if (this.columnsGroup.DataSource != null)
					{
						StiDataColumn column1 = this.columnsGroup.DataSource.Columns[pair1];
						if (column1 != null)
						{
							dataColumn.Type = column1.Type;							
						}
					}
				}

				dataSourceWithParam.Columns.Add(dataColumn);

				// These group names are handed to the results editor when its results are read.
				groupColumns[pair1] = pair1;
			}
            
			// save results

			dataSourceWithParam.Results = this.columnsResults.GetResults(groupColumns);

			// Results is a flat array read in threes: source column, function, output name. For
			// {"Price","Sum","Total"}, Sum reaches the final branch, so "Total" gets its old type
			// or else decimal.
			int count = 0;
			// add results
			while (count < dataSourceWithParam.Results.Length)
			{
				string dataSourceColumnName = dataSourceWithParam.Results[count++];
				string dataSourceFunctionName = dataSourceWithParam.Results[count++];
				string dataSourceName = dataSourceWithParam.Results[count++];

				StiDataColumn dataColumn = new StiDataColumn(dataSourceName);
				
				// First, Last and no function keep the source value's type. The lookup is by
				// output name among the old columns, then by source column name in the results
				// editor's source, else Object.
				if (
					dataSourceFunctionName == "First" || 
					dataSourceFunctionName == "Last" || 
					dataSourceFunctionName.Length == 0)
				{
					dataColumn.Type = types[dataColumn.Name] as Type;
					if (dataColumn.Type == null)
					{
						dataColumn.Type = typeof(Object);
						if (this.columnsResults.DataSource != null)
						{
							StiDataColumn c1 = this.columnsResults.DataSource.Columns[dataSourceColumnName];
							if (c1 != null) dataColumn.Type = c1.Type;							
						}
					}
				}
				
				else if (dataSourceFunctionName == "Count" || dataSourceFunctionName == "CountDistinct")
					dataColumn.Type = typeof(long);
				
				else if (dataSourceFunctionName == "MinDate" || dataSourceFunctionName == "MaxDate")
					dataColumn.Type = typeof(DateTime);
				
				else if (dataSourceFunctionName == "MinTime" || dataSourceFunctionName == "MaxTime")
					dataColumn.Type = typeof(TimeSpan);
				
				else if (dataSourceFunctionName == "MinStr" || dataSourceFunctionName == "MaxStr")
					dataColumn.Type = typeof(string);
                
				else
				{
					dataColumn.Type = types[dataColumn.Name] as Type;
					if (dataColumn.Type == null)
						dataColumn.Type = typeof(decimal);
				}

				dataSourceWithParam.Columns.Add(dataColumn);
			}

			// restore calc columns
			if (calcColumns.Count > 0)
			{
				foreach (StiDataColumn column in calcColumns)
				{
					dataSourceWithParam.Columns.Add(column);
				}
			}
		}
		#endregion

		#region Handlers
		/// <summary>
		/// LostFocus bubbles from child controls, so the original source is checked. Leaving the
		/// name box always overwrites the alias with the name.
		/// </summary>
		private void WindowLostFocus(object sender, RoutedEventArgs e)
		{
			if (e.OriginalSource == this.tbName)
			{
				this.tbAlias.Text = this.tbName.Text;
			}
		}

		
		/// <summary>
		/// A double-click in the source tree moves on to the next tab.
		/// </summary>
		void tvDataSourcesMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			var tabControl = this.TabControl;
			tabControl.SelectedIndex = tabControl.SelectedIndex + 1;
		}

		private void tvDataSourcesSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			// All four editors get the same source, so their column lists match the selection.
			this.columnsSort.DataSource = this.pnAvailableDataSources.SelectedDataSource;
			this.columnsFilters.DataSource = this.pnAvailableDataSources.SelectedDataSource;
			this.columnsResults.DataSource = this.pnAvailableDataSources.SelectedDataSource;
			this.columnsGroup.DataSource = this.pnAvailableDataSources.SelectedDataSource;
		}

		private void WindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}

		private void WindowClosed(object sender, EventArgs e)
		{
			// Uses the same 658 by 410 default as the load in the constructor.
			StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(658, 410));
		}

		private void btOkClick(object sender, RoutedEventArgs e)
		{
			// Alias is checked before name, and only the first failure is shown before returning.
			if (this.tbAlias.Text.Trim().Length == 0)
			{
				this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
				this.tbAlias.Focus();
				this.error.Visibility = Visibility.Visible;
				return;
			}

			else if (this.tbName.Text.Trim().Length == 0)
			{
				this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
				this.tbName.Focus();
				this.error.Visibility = Visibility.Visible;
				return;
			}

			// Shows the name-exists error when this check fails; focus goes to the source panel,
			// not the name box.
			if (!StiNameCreation.CheckName(this.dataSource, this.dictionary.Report, this.tbName.Text, StiLocalization.Get("PropertyMain", "DataSource"), false))
			{
				this.error.Text = string.Format(StiLocalization.Get("Errors", "NameExists"), StiLocalization.Get("PropertyMain", "DataSource"));
				this.pnAvailableDataSources.Focus();
				this.error.Visibility = Visibility.Visible;
				return;
			}

			// The field still holds the caller's object, so the caller sees the changes. Setting
			// DialogResult closes the dialog.
			this.SaveParam(ref this.dataSource);
			this.DialogResult = true;
		}
		#endregion

		#region Constructors
		public StiVirtualSourceEditWindow(StiDictionary dictionary, StiVirtualSource dataSource)
		{
			InitializeComponent();

			// In the designer the constructor stops here, leaving every field null.
			if (DesignerProperties.GetIsInDesignMode(this))
				return;

			this.HelpUrl = StiHelpProvider.Designer.DictionaryDataSourceFromOtherDataSource;
			StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(658, 410), true);

			this.report = dictionary.Report;
			this.dictionary = dictionary;
			this.dataSource = dataSource;
			this.availableDataSources = this.report.DataSources;

			this.tbName.Text = dataSource.Name;
			this.tbAlias.Text = dataSource.Alias;

			Localize();
			DoScaling();

			// Attached before BuildDataSources, so any selection the panel makes while building
			// also reaches the four editors.
			this.pnAvailableDataSources.tvDataSources.SelectedItemChanged += tvDataSourcesSelectedItemChanged;

			BuildDataSources();
			BuildFilters();
			BuildSort();
			BuildResults();
			BuildGroups();

			// Attached only after building, so building the tree does not fire this handler.
			this.pnAvailableDataSources.tvDataSources.MouseDoubleClick += tvDataSourcesMouseDoubleClick;

			this.tbName.Focus();
		}
		#endregion
	}
}
