/*
 * Runs a WPF dialog that edits a data source built from another data source of the report: its
 * name, alias, source, sort, filters, groups and results. The constructor stores the window's
 * collaborators and fills the name and alias. The Loaded handler fills each tab from the edited
 * source and wires the tree of available sources so that picking a source hands it to the sort,
 * filter, group and result panels. The OK button validates the input and then writes everything
 * back through SaveParam, which rebuilds the source's column list from its group columns and
 * result definitions.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Wizards;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

#endregion Using directives

namespace ObtaFen.Dictionary
{
    [ToolboxItem(false)]
    public sealed partial class StiVirtualSourceEditWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiReport report;
        /// <summary>
        /// The data source being edited; SaveParam writes the dialog's values back into this same
        /// instance.
        /// </summary>
        private StiVirtualSource dataSource;
        /// <summary>
        /// All data sources of the report, offered in the tree as possible sources for the edited
        /// one.
        /// </summary>
        private StiDataSourcesCollection availableDataSources;
        /// <summary>
        /// Set when the name box gains focus, true if name and alias matched then; it tells the
        /// lost-focus handler whether the alias should follow the name.
        /// </summary>
        private bool isEqualNameAlias;
        #endregion Fields

        #region Constructors
        public StiVirtualSourceEditWindow(StiDesignerControl designerControl, StiDictionary dictionary, StiVirtualSource dataSource)
        {
            InitializeComponent();
            // In the visual designer no report or dictionary is available, so everything after
            // building the XAML is skipped there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Designer.DictionaryDataSourceFromOtherDataSource;
            this.report = dictionary.Report;

            this.designerControl = designerControl;
            this.dataSource = dataSource;

            // The sort and filter panels get the designer control before any data is loaded.
            this.columnsSort.designerControl = this.designerControl;
            this.columnsFilters.designerControl = this.designerControl;

            availableDataSources = report.DataSources;

            this.textBoxName.Text = dataSource.Name;
            this.textBoxAlias.Text = dataSource.Alias;

            DoScaling();

            this.Localize();
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// The tab captions and button labels are filled from the localization tables, so they
        /// follow the current UI language.
        /// </summary>
        public void Localize()
        {
            // Any '&' is removed from the button captions and any ':' from the label captions, so
            // the localized strings show as plain text.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");

            pageDataSourceLabel.Text = StiLocalization.Get("PropertyMain", "DataSource");
            pageSortLabel.Text = StiLocalization.Get("PropertyMain", "Sort");
            pageFilterLabel.Text = StiLocalization.Get("PropertyMain", "Filters");
            pageGroupLabel.Text = StiLocalization.Get("Wizards", "Groups");
            pageResultsLabel.Text = StiLocalization.Get("Wizards", "Results");
        }

        /// <summary>
        /// Loads the large icon for each tab header, with no scaling mode applied.
        /// </summary>
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.DataDataSource(StiImageSize.Large), imageDataSource, StiScaleImageMode.None, false);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.DataSort(StiImageSize.Large), imageSort, StiScaleImageMode.None, false);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.DataFilters(StiImageSize.Large), imageFilter, StiScaleImageMode.None, false);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.DataGroups(StiImageSize.Large), imageGroup, StiScaleImageMode.None, false);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.DataSummary(StiImageSize.Large), imageResults, StiScaleImageMode.None, false);
        }

        private void BuildDataSources()
        {
            // Fills the tree with the report's sources; the edited source and its current
            // NameInSource are passed in as well.
            panelAvailableDataSources.Build(availableDataSources, report, dataSource, dataSource.NameInSource);
        }

        private void BuildFilters()
        {
            columnsFilters.BuildFilters(dataSource.Filters);

            // Combo index 0 stands for And and index 1 for Or; any other filter mode leaves the
            // combo selection as it is.
            if (dataSource.FilterMode == StiFilterMode.And)
            {
                this.columnsFilters.comboBoxFilterMode.SelectedIndex = 0;
            }

            else if (dataSource.FilterMode == StiFilterMode.Or)
            {
                this.columnsFilters.comboBoxFilterMode.SelectedIndex = 1;
            }
        }

        private void BuildSort()
        {
            columnsSort.Sort = dataSource.Sort;
        }

        private void BuildGroups()
        {
            columnsGroup.SetResults(dataSource.GroupColumns);
        }

        private void BuildResults()
        {
            columnsResults.SetResults(dataSource.Results);
        }

        /// <summary>
        /// The column types already on the source are captured by name before its column list is
        /// cleared, so that rebuilt columns keep types chosen earlier. Columns are then added for
        /// each group column first and for each result after that.
        /// </summary>
        private void SaveParam(ref StiVirtualSource dataSourceWithParam)
        {
            #region Save column's type
            var hash = new Hashtable();
            foreach (StiDataColumn column in dataSourceWithParam.Columns)
            {
                hash[column.Name] = column.Type;
            }
            dataSourceWithParam.Columns.Clear();
            #endregion

            if (dataSourceWithParam == null)
                dataSourceWithParam = StiActivator.CreateObject(dataSource.GetType()) as StiVirtualSource;
            dataSourceWithParam.Name = textBoxName.Text;
            dataSourceWithParam.Alias = textBoxAlias.Text;
            // With no source selected in the tree, NameInSource is stored as an empty string.
            dataSourceWithParam.NameInSource = panelAvailableDataSources.SelectedDataSource == null ? string.Empty : panelAvailableDataSources.SelectedDataSource.Name;

            // Save FilterMode
            if (this.columnsFilters.comboBoxFilterMode.SelectedIndex == 0)
            {
                dataSourceWithParam.FilterMode = StiFilterMode.And;
            }

            else if (this.columnsFilters.comboBoxFilterMode.SelectedIndex == 1)
            {
                dataSourceWithParam.FilterMode = StiFilterMode.Or;
            }
            columnsFilters.FillFilters(dataSourceWithParam.Filters);

            dataSourceWithParam.Sort = columnsSort.Sort;
            dataSourceWithParam.GroupColumns = columnsGroup.GetResults();

            #region Save StiDataColumn for GroupColumns
            Hashtable hashGroup = new Hashtable();
            foreach (string s in dataSourceWithParam.GroupColumns)
            {
                string ss = s;
                // Group entries can carry a four-character DESC or NONE prefix before the column
                // name; it is stripped, so "DESCCategory" yields a column named "Category".
                if (ss.StartsWith("DESC", StringComparison.InvariantCulture))
                    ss = ss.Substring(4);
                else if (ss.StartsWith("NONE", StringComparison.InvariantCulture))
                    ss = ss.Substring(4);

                var dataColumn = new StiDataColumn(ss);
                dataColumn.Type = hash[dataColumn.Name] as Type;
                // When no earlier type exists for this name, the type falls back to Object unless
                // the selected source has a column with that name.
                if (dataColumn.Type == null)
                {
                    dataColumn.Type = typeof(System.Object);

                    //get ColumnTypes from DataSource
                    if (columnsGroup.DataSource != null)
                    {
                        var column = columnsGroup.DataSource.Columns[ss];
                        if (column != null)
                            dataColumn.Type = column.Type;
                    }
                }
                dataSourceWithParam.Columns.Add(dataColumn);
                // Collects the stripped group names, which are handed to the results panel when
                // the results are read back.
                hashGroup[ss] = ss;
            }
            #endregion

            dataSourceWithParam.Results = columnsResults.GetResults(hashGroup);

            #region Save StiDataColumn for Results
            // Results is a flat array of triples: source column, aggregate function and alias. For
            // example {"Price","Sum","Total"} adds a column "Total" that takes its earlier type,
            // or decimal if it had none.
            int i = 0;
            while (i < dataSourceWithParam.Results.Length)
            {
                string column = dataSourceWithParam.Results[i++];
                string func = dataSourceWithParam.Results[i++];
                string alias = dataSourceWithParam.Results[i++];

                var dataColumn = new StiDataColumn(alias);

                // First, Last and an empty function pass the value through unchanged, so the type
                // is looked up by alias among the earlier columns and then by source column name
                // in the selected source.
                if (func == "First" || func == "Last" || func.Length == 0)
                {
                    dataColumn.Type = hash[dataColumn.Name] as Type;
                    if (dataColumn.Type == null)
                    {
                        dataColumn.Type = typeof(System.Object);

                        //get ColumnTypes from DataSource
                        if (columnsResults.DataSource != null)
                        {
                            var col = columnsResults.DataSource.Columns[column];
                            if (col != null)
                                dataColumn.Type = col.Type;
                        }
                    }
                }
                else if (func == "Count" || func == "CountDistinct")
                    dataColumn.Type = typeof(long);

                else if (func == "MinDate" || func == "MaxDate")
                    dataColumn.Type = typeof(DateTime);

                else if (func == "MinTime" || func == "MaxTime")
                    dataColumn.Type = typeof(TimeSpan);

                else if (func == "MinStr" || func == "MaxStr")
                    dataColumn.Type = typeof(string);

                else
                {
                    dataColumn.Type = hash[dataColumn.Name] as Type;
                    if (dataColumn.Type == null)
                        dataColumn.Type = typeof(decimal);
                }

                dataSourceWithParam.Columns.Add(dataColumn);
            }
            #endregion
        }
        #endregion Methods

        #region Handlers
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking Escape as handled stops it from reaching other handlers once the window
                // closes.
                e.Handled = true;
                Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Name and alias must not be blank once trimmed; the first failure shows the error,
            // focuses the box concerned and leaves the dialog open.
            if (textBoxName.Text.Trim().Length == 0)
            {
                error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
                error.Visibility = Visibility.Visible;
                textBoxName.Focus();
                return;
            }

            if (textBoxAlias.Text.Trim().Length == 0)
            {
                error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
                error.Visibility = Visibility.Visible;
                textBoxAlias.Focus();
                return;
            }

            // The name is checked against the report only when it has changed, so keeping the
            // source's own name never counts as a clash.
            if (textBoxName.Text != dataSource.Name && StiNameCreation.Exists(report, textBoxName.Text))
            {
                error.Text = string.Format(StiLocalization.Get("Errors", "NameExists"), textBoxName.Text);
                error.Visibility = Visibility.Visible;
                panelAvailableDataSources.Focus();
                return;
            }

            error.Visibility = Visibility.Collapsed;

            // The report is marked as modified before the values are written back, and
            // DialogResult true then closes the dialog.
            if (designerControl.Report != null) designerControl.Report.IsModified = true;

            SaveParam(ref dataSource);
            this.DialogResult = true;
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = textBoxName.Text == textBoxAlias.Text;
        }

        /// <summary>
        /// Keeps the alias in step with the name: if both read "Orders" when editing began and the
        /// name becomes "Orders2", the alias becomes "Orders2" too.
        /// </summary>
        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (isEqualNameAlias)
            {
                this.textBoxAlias.Text = textBoxName.Text;
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself, so the tabs are filled only the first time the window
            // loads.
            Loaded -= This_Loaded;
            // The selection handler is attached before the tree is built, so any selection made
            // while building already reaches the column panels.
            this.panelAvailableDataSources.treeViewDataSources.SelectedItemChanged += TreeViewDataSources_SelectedItemChanged;

            BuildDataSources();
            BuildFilters();
            BuildSort();
            BuildResults();
            BuildGroups();

            this.panelAvailableDataSources.treeViewDataSources.MouseDoubleClick += TreeViewDataSources_MouseDoubleClick;
            textBoxName.Focus();
        }

        private void TreeViewDataSources_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click on a source moves the dialog on to the next tab.
            tabControl.SelectedIndex = tabControl.SelectedIndex + 1;
        }

        /// <summary>
        /// All four column panels are given the selected source, so their column lists and the type
        /// lookups in SaveParam come from the same source.
        /// </summary>
        private void TreeViewDataSources_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.columnsSort.DataSource = this.panelAvailableDataSources.SelectedDataSource;
            this.columnsFilters.DataSource = this.panelAvailableDataSources.SelectedDataSource;
            this.columnsResults.DataSource = this.panelAvailableDataSources.SelectedDataSource;
            this.columnsGroup.DataSource = this.panelAvailableDataSources.SelectedDataSource;
        }
        #endregion Handlers
    }
}
