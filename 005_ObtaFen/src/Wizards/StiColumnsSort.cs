/*
 * Edits a sort definition for a data source or business object as a list of level rows, each a
 * StiSortZoneControl with a column button, an order combo box and, when there is no business
 * object, an expression button. The definition is a flat string array: an "ASC" or "DESC" token
 * followed by either relation/column path segments or one braced expression. BuildSort parses that
 * array into rows and always appends an empty NoSort row at the end. SetSorts writes the rows back
 * into the field. Assigning Sort or a new source rebuilds the rows, while row events
 * (double-click, order change, expression edit, add, remove) only rewrite the array. A row's
 * column tree is built lazily on the first click of its column button.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xaml;
using ObtaFen.Dictionary;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System.Windows.Markup;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.Helpers;
using ObtaFen.Editors;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Wpf;
using System.Reflection;
using DropDownButton = Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton;

namespace ObtaFen.Wizards
{
	[DesignTimeVisible(false)]
	public sealed partial class StiColumnsSort : UserControl, IComponentConnector
	{
        #region Properties
        /// <summary>
        /// Owner designer; its Report is passed to node selection in BuildTreeView and it is the
        /// host of the expression editor. It stays null when constructed through the parameterless
        /// constructor.
        /// </summary>
        internal StiDesignerControl designerControl;

        /// <summary>
        /// Fills each row's column tree with data source or business object nodes and expands nodes
        /// lazily.
        /// </summary>
        private StiWpfDataBuilderEx dataBuilder;

		[Browsable(false)]
        public StiDataSource DataSource
		{
			get
			{
				return this.dataSource;
			}
			set
			{
				// The sort is reset only when a different source is assigned, so Sort must be set
				// after DataSource; otherwise the new sort is wiped.
				if (this.dataSource != value)
				{
					this.dataSource = value;
					this.sort = new string[0];
                    BuildSort();
				}
			}
		}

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
					this.sort = new string[0];
                    BuildSort();
				}
			}
		}

		[Browsable(false)]
		public string[] Sort
		{
			get
			{
				return this.sort;
			}
			set
			{
				// Unlike SetSorts, which writes the field directly, assigning here recreates every
				// row from the array.
				this.sort = value;
                BuildSort();
			}
		}

        #endregion

        #region Methods
        /// <summary>
        /// Bracketed so the placeholder header cannot be mistaken for a column name; SetSorts and
        /// BuildTreeView compare headers against this exact text.
        /// </summary>
        private static string NoSort
        {
            get
            {
                return "[" + StiLocalization.Get("FormBand", "NoSort") + "]";
            }
        }

        /// <summary>
        /// Shown in the order combo box and also compared against the selected item in SetSorts, so
        /// the order is detected through the localized display text.
        /// </summary>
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

        private void Localize()
        {
            this.labelSortEmptyData.Text = StiLocalization.Get("FormBand", "NoSort");
            // The "&" and ":" characters are stripped from the localized text so it reads as plain
            // button content.
            this.buttonAddLevel.Content = StiLocalization.Get("FormBand", "AddSort")
                .Replace("&", null)
                .Replace(":", null);
        }

        private void DoScaling()
        {
            imageSortEmptyData.Source = StiGrayScaleImageHelper.Convert(StiDesignerWpfImages.Actions.SortAZ(StiImageSize.Large));
        }

        /// <summary>
        /// Removes a level row, rewrites the sort array from the remaining rows and relabels the
        /// first remaining row as "sort by". If the list ends up empty, the empty-data panel is
        /// shown instead.
        /// </summary>
        internal void RemoveFilter(StiListBoxItemWithDelete item)
        {
            var ind = this.listBoxSorts.Items.IndexOf(item);
            if (ind != -1)
            {
                this.listBoxSorts.Items.RemoveAt(ind);
            }

            SetSorts();
            CheckSortBy();

            this.panelSortEmptyData.Visibility = (this.listBoxSorts.Items.Count == 0).ToVisibility();
            this.listBoxSorts.Visibility = (this.listBoxSorts.Items.Count != 0).ToVisibility();
        }

		/// <summary>
		/// Sets both sources without the change checks the property setters make, so the sort is
		/// always cleared and rows rebuilt.
		/// </summary>
		public void SetDataSourceOrBusinessObject(StiDataSource ds, StiBusinessObject bi)
		{
			this.dataSource = ds;
			this.businessObject = bi;
			this.sort = new string[0];
            BuildSort();
		}

        /// <summary>
        /// Turns one row header into sort tokens: a direction token, then either the braced
        /// expression as a single token or the dot-split path. In a path, every segment except the
        /// last is treated as a relation alias and replaced with that relation's NameInSource,
        /// walking to the relation's parent source at each step. Example: "Cat.Name" with parent
        /// relation alias "Cat" and NameInSource "Categories" gives ["ASC","Categories","Name"].
        /// Single-segment names and paths without a DataSource are kept as typed.
        /// </summary>
        private string[] GetSort(string str, bool ascend)
        {
            var arr = new List<string>();

            if (ascend)
            {
                arr.Add("ASC");
            }
            else
            {
                arr.Add("DESC");
            }

            if (str.StartsWith("{") && str.EndsWith("}"))
            {
                arr.Add(str);
            }
            else
            {
                var fieldArr = str.Split('.');
                if (fieldArr.Length >= 2)
                {
                    var ds = this.DataSource;

                    if (ds != null)
                    {
                        for (int index = 0; index < fieldArr.Length - 1; index++)
                        {
                            StiDataRelationsCollection pr = ds.GetParentRelations();
                            foreach (StiDataRelation dr in pr)
                            {
                                if (dr.Alias == fieldArr[index])
                                {
                                    fieldArr[index] = dr.NameInSource;
                                    ds = dr.ParentSource;
                                    break;
                                }
                            }
                        }
                    }
                }

                arr.AddRange(fieldArr);
            }

            return arr.ToArray();
        }

        /// <summary>
        /// Rows whose header is still NoSort contribute nothing, so the trailing empty row never
        /// reaches the array. The field is written directly to avoid BuildSort recreating the rows
        /// being edited.
        /// </summary>
        private void SetSorts()
        {
            var res = new List<string>();
            foreach (StiListBoxItemWithDelete it in this.listBoxSorts.Items)
            {
                var view = (StiSortZoneControl)it.Tag;

                var column = (string)view.buttonColumn.Header;
                if (column != NoSort)
                {
                    var ascend = view.comboBoxOrder.SelectedItem.ToString() == Asc;
                    res.AddRange(GetSort(column, ascend));
                }
            }
            this.sort = res.ToArray();
        }

        private void BuildSort()
        {
            this.listBoxSorts.Items.Clear();
            // The array is cloned because relation names are rewritten to aliases in place below,
            // and Sort itself must keep NameInSource values.
            var localSort = this.Sort != null ? this.Sort.Clone() as string[] : new string[0];

            if (localSort.Length != 0)
            {
                int index = 0;
                while (index < localSort.Length)
                {
                    // Each level starts with a direction token; index then points at the first
                    // path segment.
                    bool asc = (localSort[index++] == "ASC");
                    StiDataSource dataSourceTemp = dataSource;

                    var startIndex = index;

                    // With neither a DataSource nor a BusinessObject the parse stops, so no levels
                    // are built from the array.
                    if (this.DataSource != null || this.BusinessObject != null)
                    {
                        while (true)
                        {
                            // Stops on the last segment of this level: the next token is a
                            // direction token, or the array ends. This is the reverse of GetSort's
                            // alias mapping. Trace for ["ASC","Categories","Name","DESC","Price"]:
                            // "Categories" maps to its alias, index stops at "Name", the level
                            // becomes "Cat.Name", then "DESC" yields level "Price".
                            if (index >= localSort.Length - 1 || localSort[index + 1] == "ASC" || localSort[index + 1] == "DESC")
                                break;

                            if (dataSourceTemp != null)
                            {
                                if (!localSort[index].StartsWith("{") || !localSort[index].EndsWith("{"))
                                {
                                    var pr = dataSourceTemp.GetParentRelations();
                                    foreach (StiDataRelation dr in pr)
                                    {
                                        if (dr.NameInSource == localSort[index])
                                        {
                                            localSort[index] = dr.Alias;
                                            dataSourceTemp = dr.ParentSource;
                                            break;
                                        }
                                    }
                                }
                            }

                            index++;
                        }
                    }
                    else
                    {
                        break;
                    }

                    string dataSort = string.Empty;
                    // A trailing direction token with no segments leaves startIndex past the end,
                    // giving a level with an empty header.
                    if (startIndex < localSort.Length)
                    {
                        for (int i = startIndex; i <= index; i++)
                        {
                            if (dataSort.Length > 0)
                                dataSort += ".";

                            dataSort += localSort[i];
                        }
                    }
                    // Skips past this level's last segment to the next direction token.
                    index++;

                    if (asc)
                        AddLevel(dataSort, Asc);

                    else
                        AddLevel(dataSort, Desc);
                }
			}
            this.panelSortEmptyData.Visibility = (this.listBoxSorts.Items.Count == 0).ToVisibility();
            this.listBoxSorts.Visibility = (this.listBoxSorts.Items.Count != 0).ToVisibility();
            // Always appends an empty NoSort row so the user can start a new level without
            // pressing the add button.
            AddLevel();
            CheckSortBy();
		}

        private void AddLevel()
        {
            AddLevel(NoSort, Asc);
        }

        /// <summary>
        /// Swaps the sources without rebuilding rows or clearing the sort. Each column button is
        /// unhooked and rehooked so it has exactly one Click handler again, which makes its next
        /// click rebuild the tree from the new source.
        /// </summary>
        internal void UpdateDSBOInSortZoneControls(StiDataSource dataSource, StiBusinessObject businessObject)
        {
            this.dataSource = dataSource;
            this.businessObject = businessObject;

            foreach (StiListBoxItemWithDelete it in this.listBoxSorts.Items)
            {
                var view = (StiSortZoneControl)it.Tag;
                view.buttonColumn.Click -= ButtonColumn_Click;
                view.buttonColumn.Click += ButtonColumn_Click;
            }
        }

        private void AddLevel(string column, string order)
        {
            var levelView = new StiSortZoneControl(this);
            levelView.treeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(TreeView_Expanded));
            levelView.treeView.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(TreeView_Collapsed));
            // Expressions are offered only when no business object is set.
            levelView.buttonExpression.Visibility = (this.BusinessObject == null).ToVisibility();

            levelView.buttonColumn.Click += ButtonColumn_Click;
            // The button's Tag leads handlers back to their row, and each row is stored as its
            // list item's Tag, as SetSorts reads it.
            levelView.buttonColumn.Tag = levelView;
            levelView.comboBoxOrder.Items.Add(Asc);
            levelView.comboBoxOrder.Items.Add(Desc);
            levelView.buttonColumn.Header = column;
            levelView.comboBoxOrder.Text = order;
            // Attached only after the initial order is set, so populating a row does not itself
            // call SetSorts.
            levelView.comboBoxOrder.SelectionChanged += ComboBoxOrder_SelectionChanged;
            levelView.buttonExpression.Click += ButtonExpression_Click;
            levelView.buttonExpression.Tag = levelView;

            this.listBoxSorts.Items.Add(levelView.itemView);
            levelView.itemView.IsSelected = true;
            this.listBoxSorts.InitDragDrop(levelView.itemView);

            this.panelSortEmptyData.Visibility = (this.listBoxSorts.Items.Count == 0).ToVisibility();
            this.listBoxSorts.Visibility = (this.listBoxSorts.Items.Count != 0).ToVisibility();
        }

        /// <summary>
        /// Labels the first row "sort by" and every later row "then by". It is rerun after each
        /// change because adding or removing rows shifts which row comes first.
        /// </summary>
        private void CheckSortBy()
        {
            for (int index = this.listBoxSorts.Items.Count - 1; index >= 0; index--)
            {
                var it = (StiListBoxItemWithDelete)this.listBoxSorts.Items[index];
                var view = (StiSortZoneControl)it.Tag;

                view.labelSortType.Text = index == 0 ?
                    StiLocalization.Get("FormBand", "SortBy") : StiLocalization.Get("FormBand", "ThenBy");
            }
        }

        private void BuildTreeView(StiSortZoneControl sortZoneControl)
        {
            sortZoneControl.treeView.Items.Clear();
            sortZoneControl.treeView.BeginInit();

            // The first node always clears the level back to NoSort when chosen, and it is the
            // fallback selection.
            var soretBy = new StiTreeViewItem()
            {
                Header = StiCloudDataBuilderEx.GetNodeContent(NoSort, StiControlsWpfImages.Dictionary.Close().ToImage()),
            };
            sortZoneControl.treeView.Items.Add(soretBy);

            if (this.DataSource != null)
            {
                dataBuilder.BuildDataSource(this.DataSource, sortZoneControl.treeView.Items, false);
            }
            else if (this.BusinessObject != null)
            {
                this.dataBuilder.BuildBusinessObject(this.BusinessObject, sortZoneControl.treeView.Items, this.BusinessObject.Dictionary, true, true);
            }

            bool selectNode = false;
            // Tries to select the node matching the current header; if there is no match, or the
            // header is NoSort, the NoSort node is selected.
            if (sortZoneControl.buttonColumn.Header as string != NoSort)
            {
                selectNode = StiTreeViewHelper.SelectNode((string)sortZoneControl.buttonColumn.Header, (StiTreeViewItem)sortZoneControl.treeView.Items[0],
                    this.designerControl.Report);
            }

            if (!selectNode)
			{
                ((StiTreeViewItem)sortZoneControl.treeView.Items[0]).IsSelected = true;
			}

            // Unhooked first so rebuilding the same tree after a source update does not stack
            // double-click handlers.
            sortZoneControl.treeView.MouseDoubleClick -= new MouseButtonEventHandler(TreeView_MouseDoubleClick);
            sortZoneControl.treeView.MouseDoubleClick += new MouseButtonEventHandler(TreeView_MouseDoubleClick);

            sortZoneControl.treeView.EndInit();
        }

        private void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            var buttonExpression = sender as Button;
            var sortZoneControl = buttonExpression.Tag as StiSortZoneControl;
            var text = sortZoneControl.buttonColumn.Header as string;

            if (text == NoSort) text = string.Empty;

            // Business-object levels pass a null report to the editor.
            var report = dataSource == null ? null : dataSource.Dictionary.Report;

            StiModalDialogLauncher.RunTextEditorWindow(designerControl, report, text, StiCodeEditorMode.EditorCode,
                null, TextBoxColumn_WindowClosed, sortZoneControl, Visibility.Collapsed);
        }

        private void TextBoxColumn_WindowClosed(object sender, EventArgs e)
        {
            var expressionEditorForm = (StiTextEditorWindow)sender;

            if (expressionEditorForm.ResDialogResult)
            {
                var sortZoneControl = (StiSortZoneControl)expressionEditorForm.Tag;
                var str = expressionEditorForm.TextValue;
                // Blank input clears the level. Other text is wrapped in braces so GetSort and
                // BuildSort treat it as one expression token: "Price * 2" becomes "{Price * 2}",
                // and "{a" becomes "{a}".
                if (str.Trim().Length == 0)
                {
                    sortZoneControl.buttonColumn.Header = NoSort;
                }
                else
                {
                    if (!str.StartsWith("{"))
                        str = "{" + str;

                    if (!str.EndsWith("}"))
                        str = str + "}";

                    sortZoneControl.buttonColumn.Header = str;
                }
                SetSorts();
                CheckSortBy();
            }
        }

        private void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Marked handled so the double-click does not also expand or collapse the node.
            e.Handled = true;

            var treeView = sender as StiTreeView;
            var selectedItem = treeView.SelectedItem as StiTreeViewItem;

            // Double-clicking any node that is not a column, including the NoSort node, clears the
            // level.
            var name = NoSort;

            if (selectedItem.Tag is StiDataColumn)
            {
                var nameComplete = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(selectedItem);
                var columnName = (selectedItem.Tag as StiDataColumn);

                int startIndex;
                // For data source columns the first path segment, the data source name, is
                // dropped. For example, "Orders.Cat.Name" becomes "Cat.Name".
                if (columnName.BusinessObject == null)
                    startIndex = nameComplete.IndexOf(".");

                else
                {
                    startIndex = nameComplete.Length;

                    // For business-object columns, one trailing segment is kept per ancestor tree
                    // node, found by stepping back that many dots. Example: "Root.Orders.Price"
                    // with two ancestors finds the dot at 11 and then the one at 4, leaving
                    // "Orders.Price".
                    var numberDots = 0;
                    var item = selectedItem.Parent as StiTreeViewItem;
                    while (item != null)
                    {
                        numberDots++;
                        item = item.Parent as StiTreeViewItem;
                    }

                    while (numberDots > 0)
                    {
                        startIndex = nameComplete.LastIndexOf(".", startIndex - 1, startIndex);
                        numberDots--;
                    }
                }

                name = nameComplete.Substring(startIndex + 1);
            }

            var sortZoneControl = treeView.Tag as StiSortZoneControl;
            sortZoneControl.buttonColumn.Header = name;
            // Unchecking the drop-down button closes it once a choice is made.
            sortZoneControl.buttonColumn.IsChecked = false;

            SetSorts();
            CheckSortBy();
        }

        private void ComboBoxOrder_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SetSorts();
            CheckSortBy();
        }

        private void ButtonAddLevel_Click(object sender, RoutedEventArgs e)
        {
            AddLevel();
            SetSorts();
            CheckSortBy();
        }

        private void ButtonColumn_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as DropDownButton;
            // Unsubscribes itself so the tree is built only on a row's first click.
            // UpdateDSBOInSortZoneControls rehooks it when the source changes.
            button.Click -= ButtonColumn_Click;

	        BuildTreeView(button.Tag as StiSortZoneControl);
        }

		private void TreeView_Expanded(object sender, RoutedEventArgs e)
        {
			var item = e.OriginalSource as StiTreeViewItem;
			var tag = item.Tag;
            if (tag != null)
            {	               
				// Children of data objects are filled in by the builder only when the node is
				// expanded.
				if ((tag is StiDataSource) || (tag is StiBusinessObject) || (tag is StiDataRelation) || (tag is StiDataColumn) || (tag is PropertyInfo))
				{
					this.dataBuilder.ExpandedDataObject(item, true, true);
				}
            }
        }

		private void TreeView_Collapsed(object sender, RoutedEventArgs e)
        {
            // On collapse, data source, business object and relation nodes (or their top-level
            // group nodes) drop their children for a single placeholder item. This keeps the node
            // expandable so TreeView_Expanded refills it fresh next time. Any other InternalTag
            // value skips the Tag check entirely.
            bool flag = false;
            var item = e.OriginalSource as StiTreeViewItem;
            var internalTag = item.InternalTag;
            if (internalTag != null)
            {
                var strTag = internalTag as string;
                if (strTag != null && (strTag == "DataSources" || strTag == "BusinessObjects"))
                {
                    flag = true;
                }
            }
            else
            {
                var tag = item.Tag;
                if (tag != null)
                {
                    if ((tag is StiDataSource) || (tag is StiBusinessObject) || (tag is StiDataRelation))
                    {
                        flag = true;
                    }
                }
            }
            if (flag)
            {
                item.Items.Clear();
                var it = new StiEmptyTreeViewItem();
                item.Items.Add(it);
            }
        }
		#endregion

		#region Fields
		private StiDataSource dataSource;

		private StiBusinessObject businessObject;

        private string[] sort;

		#endregion
		#region Constructor
		public StiColumnsSort() : this(null)
		{
        }

        public StiColumnsSort(StiDesignerControl designerControl)
		{
            this.InitializeComponent();
            // In the XAML designer the builder, localization and rows are skipped, leaving only
            // the markup-defined content.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.designerControl = designerControl;

            this.dataBuilder = new StiWpfDataBuilderEx();

			DoScaling();
            Localize();
            // With no sort yet, this produces just the single empty NoSort row.
            BuildSort();
		}
        #endregion
    }
}
