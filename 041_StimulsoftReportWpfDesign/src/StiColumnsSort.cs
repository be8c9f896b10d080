#if WPF

using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Localization;
using DropDownButton = Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public partial class StiColumnsSort : UserControl
    {
        #region Properties
        [Browsable(false)]
        public StiDataSource DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                if (this.dataSource != value)
                {
                    this.dataSource = value;
                    this.sort = [];

                    BuildSort();
                }
            }
        }
        private StiDataSource dataSource;

        [Browsable(false)]
        public StiBusinessObject BusinessObject
        {
            get
            {
                return this.businessObject;
            }
            set
            {
                if (this.businessObject != value)
                {
                    this.businessObject = value;
                    this.sort = [];

                    BuildSort();
                }
            }
        }
        private StiBusinessObject businessObject;

        [Browsable(false)]
        public string[] Sort
        {
            get
            {
                return this.sort;
            }
            set
            {
                this.sort = value;

                BuildSort();
            }
        }
        private string[] sort;

        private static string NoSort
        {
            get
            {
                return "[" + StiLocalization.Get("FormBand", "NoSort") + "]";
            }
        }

        private static string Asc
        {
            get
            {
                return StiLocalization.Get("FormBand", "Ascending");
            }
        }

        private static string Desc
        {
            get
            {
                return StiLocalization.Get("FormBand", "Descending");
            }
        }
        #endregion

        private void DoScaling()
        {
            this.buttonMoveUp.Content = StiControlsWpfImages.Actions.MoveUp().ToInteractiveImage();
            this.buttonMoveDown.Content = StiControlsWpfImages.Actions.MoveDown().ToInteractiveImage();
        }

        private StiWpfDataBuilderEx dataBuilder = new StiWpfDataBuilderEx();

        public StiColumnsSort()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            Localize();
            DoScaling();

            BuildSort();
        }

        public void UpdateDSBOInSortZoneControls(StiDataSource ds, StiBusinessObject bi)
        {
            this.dataSource = ds;
            this.sort = [];

            this.businessObject = bi;
            this.sort = [];

            this.BuildSort();
        }

        internal void RemoveFilter(StiListBoxItemWithDelete item)
        {
            var index = this.listBoxSorts.Items.IndexOf(item);

            if (index != -1)
                this.listBoxSorts.Items.RemoveAt(index);

            RefreshButtonStates();
            SetSorts();
            CheckSortBy();
        }

        private void RefreshButtonStates()
        {
            var index = this.listBoxSorts.SelectedIndex;
            if (index == -1 || this.listBoxSorts.Items.Count == 0)
            {
                this.buttonMoveUp.IsEnabled = false;
                this.buttonMoveDown.IsEnabled = false;
            }
            else
            {
                this.buttonMoveUp.IsEnabled = index > 0;
                this.buttonMoveDown.IsEnabled = index < this.listBoxSorts.Items.Count - 1;
            }
        }

        public void SetDataSourceOrBusinessObject(StiDataSource ds, StiBusinessObject bi)
        {
            this.dataSource = ds;
            this.businessObject = bi;
            this.sort = [];

            BuildSort();
        }

        private string[] GetSort(string str, bool ascend)
        {
            var result = new List<string>();
            if (ascend)
                result.Add("ASC");
            else
                result.Add("DESC");

            if (str.StartsWith("{", StringComparison.InvariantCulture) && str.EndsWith("}", StringComparison.InvariantCulture))
            {
                result.Add(str);
            }
            else
            {
                var strs = str.Split('.');

                if (strs.Length >= 2)
                {
                    var source = this.DataSource;

                    if (source != null)
                    {
                        for (var index = 0; index < strs.Length - 1; index++)
                        {
                            var relations = source.GetParentRelations();
                            foreach (StiDataRelation relation in relations)
                            {
                                if (relation.Alias == strs[index])
                                {
                                    strs[index] = relation.NameInSource;
                                    source = relation.ParentSource;
                                    break;
                                }
                            }
                        }
                    }
                }
                result.AddRange(strs);
            }

            return result.ToArray();
        }

        private void SetSorts()
        {
            var strs = new List<string>();
            foreach (StiListBoxItemWithDelete item in this.listBoxSorts.Items)
            {
                var szc = item.Tag as StiSortZoneControl;
                var column = szc.textBoxColumn.Text;
                if (column != NoSort)
                {
                    strs.AddRange(
                        GetSort(column, szc.comboBoxOrder.SelectedItem.ToString() == Asc));
                }
            }
            this.sort = strs.ToArray();
        }

        private void BuildSort()
        {
            this.listBoxSorts.Items.Clear();
            var strs = null as string[];
            if (this.Sort != null)
                strs = this.Sort.Clone() as string[];
            else
                strs = [];

            if (strs.Length > 0)
            {
                for (var index = 0; index < strs.Length; )
                {
                    var ascend = strs[index++] == "ASC";
                    var startIndex = index;
                    var source = this.DataSource;

                    if ((this.DataSource != null) || (this.BusinessObject != null))
                    {
                        while ((index < strs.Length - 1) && (strs[index + 1] != "ASC") && (strs[index + 1] != "DESC"))
                        {
                            if (source != null)
                            {
                                if (!strs[index].StartsWith("{", StringComparison.InvariantCulture) ||
                                        !strs[index].EndsWith("{", StringComparison.InvariantCulture))
                                {
                                    var relations = source.GetParentRelations();

                                    foreach (StiDataRelation relation in relations)
                                    {
                                        if (relation.NameInSource == strs[index])
                                        {
                                            strs[index] = relation.Alias;
                                            source = relation.ParentSource;
                                            break;
                                        }
                                    }
                                }
                            }
                            index++;
                        }
                    }
                    else
                        break;

                    var column = string.Empty;
                    if (startIndex < strs.Length)
                    {
                        for (var n = startIndex; n <= index; n++)
                        {
                            if (column.Length > 0) column += ".";
                            column += strs[n];
                        }
                    }

                    index++;
                    if (ascend)
                        AddLevel(column, Asc);
                    else
                        AddLevel(column, Desc);
                }
            }

            if (this.listBoxSorts.Items.Count == 0)
                AddLevel();

            CheckSortBy();
        }
              
        private void AddLevel()
        {
            AddLevel(NoSort, Asc);
        }

        private void AddLevel(string column, string order)
        {
            var szc = new StiSortZoneControl(this);

            szc.buttonExpression.Visibility = this.BusinessObject == null ? Visibility.Visible : Visibility.Collapsed;

            szc.buttonColumn.Click += this.ButtonColumnClick;
            szc.buttonColumn.Tag = szc;

            szc.comboBoxOrder.Items.Add(Asc);
            szc.comboBoxOrder.Items.Add(Desc);
            szc.textBoxColumn.Text = column;
            szc.comboBoxOrder.Text = order;
            szc.comboBoxOrder.SelectionChanged += this.ComboBoxOrderSelectionChanged;

            szc.buttonExpression.Click += this.ButtonExpressionClick;
            szc.buttonExpression.Tag = szc;

            this.listBoxSorts.Items.Add(szc.itemView);

            RefreshButtonStates();
        }

        private void CheckSortBy()
        {
            for (var index = this.listBoxSorts.Items.Count - 1; index >= 0; index--)
            {
                var item = this.listBoxSorts.Items[index] as StiListBoxItemWithDelete;
                var szc = item.Tag as StiSortZoneControl;

                if (index == 0)
                    szc.labelSortType.Text = StiLocalization.Get("FormBand", "SortBy");
                else
                    szc.labelSortType.Text = StiLocalization.Get("FormBand", "ThenBy");
            }
        }
               
        private void BuildTreeView(StiSortZoneControl sortZoneControl)
        {
            sortZoneControl.TreeView.BeginInit();
            sortZoneControl.TreeView.AddHandler(StiTreeViewItem.ExpandedEvent, new RoutedEventHandler(TreeViewExpanded));
            sortZoneControl.TreeView.AddHandler(StiTreeViewItem.CollapsedEvent, new RoutedEventHandler(TreeViewCollapsed));

            var item = new StiTreeViewItem
            {
                Header = StiWpfDataBuilderEx.GetNodeContent(NoSort, StiControlsWpfImages.Dictionary.Close())
            };

            sortZoneControl.TreeView.Items.Add(item);

            if (this.DataSource != null)
                this.dataBuilder.BuildDataSource(this.DataSource, sortZoneControl.TreeView.Items, false);
            else if (this.BusinessObject != null)
                this.dataBuilder.BuildBusinessObject(this.BusinessObject, sortZoneControl.TreeView.Items, this.BusinessObject.Dictionary, true, true);

            var selectResult = false;
            if (sortZoneControl.textBoxColumn.Text != NoSort)
                selectResult = StiTreeViewHelper.SelectNode(sortZoneControl.textBoxColumn.Text, (StiTreeViewItem)sortZoneControl.TreeView.Items[0], null);

            if (!selectResult)
                ((StiTreeViewItem)sortZoneControl.TreeView.Items[0]).IsSelected = true;

            sortZoneControl.TreeView.MouseDoubleClick += this.TreeViewMouseDoubleClick;

            sortZoneControl.TreeView.EndInit();
        }

        private void Localize()
        {
            this.buttonAddLevel.Content = StiLocalization.Get("FormBand", "AddSort").Replace("&", "");
        }

        private void listBoxSorts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshButtonStates();
        }

        private void ButtonExpressionClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var szc = button.Tag as StiSortZoneControl;

            var str = szc.textBoxColumn.Text;
            if (str == NoSort)
                str = string.Empty;
            else
            {
                if (str.StartsWith("{", StringComparison.InvariantCulture))
                    str = str.Substring(1);

                if (str.EndsWith("}", StringComparison.InvariantCulture))
                    str = str.Substring(0, str.Length - 1);
            }

            var report = this.dataSource == null ? null : this.dataSource.Dictionary.Report;
            var result = StiWpfTextEditor.EditText(report, ref str, StiCodeEditorMode.EditorCode, null, true, null);
            if (result)
            {
                var isEmpty = str == null || str.Trim().Length == 0;

                if (!str.StartsWith("{", StringComparison.InvariantCulture))
                    str = "{" + str;

                if (!str.EndsWith("}", StringComparison.InvariantCulture))
                    str += "}";

                if (isEmpty)
                    szc.textBoxColumn.Text = NoSort;
                else
                    szc.textBoxColumn.Text = str;

                SetSorts();
                CheckSortBy();
            }
        }

        private void TreeViewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var treeView = sender as StiTreeView;
            var selectedItem = treeView.SelectedItem as StiTreeViewItem;
            var column = NoSort;
            if (selectedItem.Tag is StiDataColumn)
            {
                var columnPath = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(selectedItem);
                var startIndex = 0;
                if ((selectedItem.Tag as StiDataColumn).BusinessObject == null)
                {
                    startIndex = columnPath.IndexOf(".", StringComparison.InvariantCulture);
                }
                else
                {
                    startIndex = columnPath.Length;
                    var level = 0;

                    for (StiTreeViewItem parent = selectedItem.Parent as StiTreeViewItem; parent != null; parent = parent.Parent as StiTreeViewItem)
                    {
                        level++;
                    }
                    for (; level > 0; level--)
                    {
                        startIndex = columnPath.LastIndexOf(".", startIndex - 1, startIndex, StringComparison.InvariantCulture);
                    }
                }
                column = columnPath.Substring(startIndex + 1);
            }
            else if (selectedItem.Tag is PropertyInfo)
            {
                column = "{" + StiWpfDataBuilderEx.GetPropertyInfoPathFromNode(selectedItem) + "}";
            }

            var szc = treeView.Tag as StiSortZoneControl;
            szc.textBoxColumn.Text = column;
            szc.buttonColumn.IsChecked = false;
            SetSorts();
            CheckSortBy();
        }

        private void ComboBoxOrderSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetSorts();
            CheckSortBy();
            this.RefreshButtonStates();
        }

        #region StiTreeView
        private void TreeViewExpanded(object sender, RoutedEventArgs e)
        {
            var treeViewItem = e.OriginalSource as StiTreeViewItem;
            var tag = treeViewItem.Tag;

            if (tag != null)
            {
                if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo)
                {
                    this.dataBuilder.ExpandedDataObject(treeViewItem, true, true);
                }
            }
        }

        private void TreeViewCollapsed(object sender, RoutedEventArgs e)
        {
            var clearItems = false;
            var item = e.OriginalSource as StiTreeViewItem;
            var internalTag = item.InternalTag;
            if (internalTag != null)
            {
                var internalTagStr = internalTag as string;
                if (internalTagStr != null && (internalTagStr == "DataSources" || internalTagStr == "BusinessObjects"))
                {
                    clearItems = true;
                }
            }
            else
            {
                var tag = item.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                    {
                        clearItems = true;
                    }
                }
            }

            if (clearItems)
            {
                item.Items.Clear();
                var item2 = new StiEmptyTreeViewItem();
                item.Items.Add(item2);
            }
        }
        #endregion

        #region Event's handlers

        private void ButtonAddLevelClick(object sender, RoutedEventArgs e)
        {
            AddLevel();
            SetSorts();
            CheckSortBy();
        }

        private void ButtonMoveUpClick(object sender, RoutedEventArgs e)
        {
            var index = this.listBoxSorts.SelectedIndex;
            if (index > 0)
            {
                var item = this.listBoxSorts.Items[index] as StiListBoxItemWithDelete;
                this.listBoxSorts.Items.RemoveAt(index);
                index--;
                this.listBoxSorts.Items.Insert(index, item);
                this.listBoxSorts.SelectedIndex = index;
            }
            SetSorts();
            CheckSortBy();
        }

        private void ButtonMoveDownClick(object sender, RoutedEventArgs e)
        {
            var index = this.listBoxSorts.SelectedIndex;
            if (index >= 0 && index < this.listBoxSorts.Items.Count - 1 && this.listBoxSorts.Items.Count > 1)
            {
                var item = this.listBoxSorts.Items[index] as StiListBoxItemWithDelete;
                this.listBoxSorts.Items.RemoveAt(index);
                index++;
                this.listBoxSorts.Items.Insert(index, item);
                this.listBoxSorts.SelectedIndex = index;
            }
            SetSorts();
            CheckSortBy();
        }

        private void ButtonColumnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as DropDownButton;
            button.Click -= this.ButtonColumnClick;

            BuildTreeView(button.Tag as StiSortZoneControl);
        }
        #endregion
    }
}

#endif
