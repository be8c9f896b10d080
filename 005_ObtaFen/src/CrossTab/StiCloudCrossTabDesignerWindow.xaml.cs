/*
 * A modal editor for a single cross-tab component that works on a clone of it, so nothing is
 * written back until OK is pressed. The user picks a data source or business object in
 * tvDataSources, then drags its fields from tvDataSourceColumns into the rows, columns and summary
 * lists, and picks a style; each tree item carries its cross-tab field in Tag, so the order of the
 * lists decides the layout. Every change to the lists ends in UpdateCrossTab, which renames the
 * clone's fields, creates or drops totals, titles and summary headers, lays them out on a grid and
 * repaints the pnCrossGrid preview. The designer's property panel is locked in the constructor and
 * unlocked in OnWndClosed. Only SaveData and buttonOKClick write to the original cross-tab; Cancel
 * and Escape just close the window.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using ObtaFen.Helpers;
using ObtaFen.Images;
using ObtaFen.Panels;
using ObtaFen.Styles;
using Stimulsoft.Report;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DEV = System.Windows.Forms.Integration;
using Rect = System.Windows.Rect;
using StringAlignment = System.Drawing.StringAlignment;

#endregion

namespace ObtaFen.CrossTab
{
    /// <summary>
    /// Interaction logic for StiCloudCrossTabDesignerWindow.xaml
    /// </summary>
    public sealed partial class StiCloudCrossTabDesignerWindow : StiWindow
	{
		#region class CrossTabStyleValue
		/// <summary>
		/// Describes one built-in colour style: its colour, the name shown on its button and its
		/// position in StiOptions.Designer.CrossTab.StyleColors. It is used as the Tag of the
		/// colour buttons, so the style handlers can tell them apart from report style buttons,
		/// whose Tag is the StiCrossTabStyle itself, and can write Index into CrossTabStyleIndex.
		/// </summary>
		private class CrossTabStyleValue
		{
			public System.Drawing.Color Color;
			public string Name;
			/// <summary>
			/// Position in the colours array as it is stored, not in the reversed order the buttons
			/// are shown in; CreateStyles compares it with CrossTabStyleIndex.
			/// </summary>
			public int Index;

            public CrossTabStyleValue(System.Drawing.Color color, int index, string name)
			{
				this.Color = color;
				this.Name = name;
				this.Index = index;
			}
		}
		#endregion

		#region class StartTab
		/// <summary>
		/// Tells OnWindowLoaded which data page to open first; a null value in the constructor
		/// leaves the default page selected.
		/// </summary>
		public enum StartTab
		{
			DataSource,
			DataRelation,
			Sort,
			Filters
		}
		#endregion

		#region Fields
		/// <summary>
		/// Current binding chosen in tvDataSources. After a tree selection at most one of this and
		/// selectedBusinessObject is non-null, because a node's Tag can't be both types; the
		/// constructor seeds both from the original cross-tab.
		/// </summary>
		private StiDataSource selectedDataSource = null;
		private StiBusinessObject selectedBusinessObject = null;
		/// <summary>
		/// Parent relations of the selected data source, or an empty collection for the report
		/// dictionary when there is none; rebuilt by every BuildDataRelations call.
		/// </summary>
		private StiDataRelationsCollection relations = null;
		/// <summary>
		/// Relation bound to the clone, taken in BuildWizard so that BuildDataRelations can
		/// preselect its node.
		/// </summary>
		private StiDataRelation selectedRelation = null;
		/// <summary>
		/// Builds and lazily expands the business object part of tvDataSources; the columns tree
		/// uses the separate dataBuilder.
		/// </summary>
		private StiCloudDataBuilderEx builder;
		private StartTab? startTab = null;
		/// <summary>
		/// Panel state returned by designerControl.Lock; OnWndClosed must hand this same value to
		/// Unlock.
		/// </summary>
		private StiPanelsState windowState;
		private StiDesignerControl designerControl = null;
		/// <summary>
		/// Tree a drag started from, set in TreeViewMouseMove; TreeViewDrop uses it to take the
		/// dragged item out of its old list and to tell a move inside one list from a move between
		/// lists.
		/// </summary>
		private StiTreeView sourceTreeView = null;
		/// <summary>
		/// rowTotals and colTotals are cleared and refilled by each UpdateCrossTab in list order,
		/// only to give the totals position-based names.
		/// </summary>
		private List<StiCrossTotal> rowTotals = null;
		private List<StiCrossTotal> colTotals = null;
		/// <summary>
		/// Summary headers kept across UpdateCrossTab calls; seeded from the clone in the
		/// constructor and grown or shrunk to match the number of summaries.
		/// </summary>
		private List<StiCrossSummaryHeader> sumHeaders = null;
        /// <summary>
        /// Original component being edited; it is written only by SaveData and buttonOKClick.
        /// </summary>
        private StiCrossTab crossTab = null;
		/// <summary>
		/// Totals created for headers that had none, keyed by the header's Guid and shared by row
		/// and column totals, so a header that loses its total later gets the same object back.
		/// </summary>
		private Hashtable CreatedTotals = null;
		/// <summary>
		/// Left-button press point relative to the pressed tree, compared against system drag
		/// distances in TreeViewMouseMove.
		/// </summary>
		private System.Windows.Point lastMouseDown;
		/// <summary>
		/// Working clone that every list, style and layout change edits and that pnCrossGrid
		/// paints.
		/// </summary>
		private StiCrossTab selectedCrossTab = null;
		private StiCloudDataBuilderEx dataBuilder = null;
		/// <summary>
		/// Delays restoring the committed style for 80 ms after the mouse leaves a style button, so
		/// moving straight to another button keeps its hover preview instead of flashing back.
		/// </summary>
		private DispatcherTimer timerUpdateStyle;
		#endregion

		#region Constructors
		/// <summary>
		/// Locks the designer's property panel, clones the cross-tab, fills the rows, columns and
		/// summary lists from the clone's fields and renders a first preview; the data pages are
		/// filled later, in OnWindowLoaded.
		/// </summary>
		public StiCloudCrossTabDesignerWindow(StiDesignerControl designerControl, StiCrossTab crossTab, StartTab? startTab = null)
		{
			InitializeComponent();

			// In the XAML designer there is no designerControl to lock, so everything after
			// InitializeComponent is skipped.
			if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
				return;

			this.startTab = startTab;
			this.designerControl = designerControl;
			this.crossTab = crossTab;

			// Lock returns the state needed to undo it; OnWndClosed unlocks with it and also sets
			// IsMainPropertyGrid back to true.
			this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
			this.designerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = false;

			this.builder = new StiCloudDataBuilderEx();

			// The window opens in data-source mode; tvDataSourcesSelectedItemChanged switches to
			// the business object pages when such a node is picked, and SaveData writes only the
			// pages that are visible.
			this.pageDataSourceDataRelation.Visibility = System.Windows.Visibility.Visible;
			this.pageDataSourceSort.Visibility = System.Windows.Visibility.Visible;
			this.pageDataSourceFilters.Visibility = System.Windows.Visibility.Visible;

			this.pageBusinessObjectSort.Visibility = System.Windows.Visibility.Collapsed;
			this.pageBusinessObjectFilters.Visibility = System.Windows.Visibility.Collapsed;

			this.rowTotals = new List<StiCrossTotal>();
			this.colTotals = new List<StiCrossTotal>();
			this.sumHeaders = new List<StiCrossSummaryHeader>();
			this.CreatedTotals = new Hashtable();
			this.dataBuilder = new StiCloudDataBuilderEx();

			StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvDataSourceColumns);
			StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvColumns);
			StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvRows);
			StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvSummary);

			this.HelpUrl = "server-manual/index.html?reports_designer_cross_tab_editor.htm";
			this.Name = StiWindowHelper.GetName(this);

			// Column nodes are filled on demand: expanding replaces a placeholder child with real
			// children, and collapsing a source node puts the placeholder back.
			this.tvDataSourceColumns.AddHandler(StiTreeViewItem.ExpandedEvent, new RoutedEventHandler(this.tvData1_Expanded), false);
			this.tvDataSourceColumns.AddHandler(StiTreeViewItem.CollapsedEvent, new RoutedEventHandler(this.tvData_Collapsed), false);

			this.Localize();
			this.DoScale();

			// Work is done on a clone so Cancel needs no undo; moving it to 0,0 makes its field
			// rectangles start at the top left of the preview panel.
			this.selectedCrossTab = crossTab.Clone() as StiCrossTab;
			this.selectedCrossTab.Left = this.selectedCrossTab.Top = 0;

			this.SelectedDataSource = crossTab.DataSource;
			this.SelectedBusinessObject = crossTab.BusinessObject;

			// Index 1 is the cross-tab page, which tabControl1SelectionChanged shows with the
			// preview below it; a cross-tab with no binding stays on the first page, where the
			// preview is hidden.
			if (crossTab.DataSource != null || crossTab.BusinessObject != null)
			{
				this.tabControl1.SelectedIndex = 1;
			}

			// Each existing summary, column and row field becomes a list item with its Alias as
			// text and the field as Tag; UpdateCrossTab reads the fields back from these Tags.
			// Existing summary headers are kept so they can be reused rather than recreated.
			foreach (StiComponent component in this.selectedCrossTab.Components)
			{
				if (component is StiCrossSummary || component is StiCrossColumn || component is StiCrossRow)
				{
					var item = new StiTreeViewItem
					{
						Header = component.Alias,
						Tag = component
					};

					if (component is StiCrossSummary)
						this.tvSummary.Items.Add(item);

					if (component is StiCrossColumn)
						this.tvColumns.Items.Add(item);

					if (component is StiCrossRow)
						this.tvRows.Items.Add(item);
				}

				var header = component as StiCrossSummaryHeader;
				if (header != null)
					this.sumHeaders.Add(header);
			}

			this.pnCrossGrid.SelectedCrossTab = this.selectedCrossTab;

			// UpdateCrossTab must come after the lists are filled, because any clone component it
			// can't reach from the lists or the titles it finds is removed.
			this.UpdateCrossTab();
			this.CreateStyles();
			this.InvalidateCrossTab();

			// The timer is only created here; OnStyleButtonMouseLeave starts it and the tick
			// handler stops it again.
			this.timerUpdateStyle = new DispatcherTimer
			{
				Interval = TimeSpan.FromMilliseconds(80)
			};
			this.timerUpdateStyle.Tick += this.OnTimerUpdateStyleTick;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Called once from OnWindowLoaded; fills the source tree, then the relation, sort and
		/// filter pages of both modes from the clone's current settings. selectedRelation must be
		/// set before BuildDataRelations, which preselects it.
		/// </summary>
		private void BuildWizard()
		{
			BuildSources();
			this.selectedRelation = this.DataRelation.DataRelation;
            this.BuildDataRelations();				
			this.BuildSort();
			this.BuildFilters();
            this.BuildBusinessObjectSort();
            this.BuildBusinessObjectFilters();
		}

		private void BuildSources()
		{
			// The handler is detached while the tree is rebuilt, because the clearing and the
			// preselection below would otherwise run tvDataSourcesSelectedItemChanged, which
			// empties the rows, columns and summary lists. It is attached again at the end.
			this.tvDataSources.SelectedItemChanged -= new System.Windows.RoutedPropertyChangedEventHandler<object>(this.tvDataSourcesSelectedItemChanged);
			this.tvDataSources.Items.Clear();


            var nodeNone = new StiTreeViewItem
            {
                Header = StiCloudDataBuilderEx.GetNodeContent(StiCloudDataBuilderEx.NotAssigned, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Close()))
            };
            StiTreeViewItem itemNone = nodeNone;
			this.tvDataSources.Items.Add(itemNone);

			// The not-assigned node starts out selected; a later match on the bound source or
			// business object takes the selection over, and a node with no Tag makes both
			// selection getters return null.
			itemNone.IsSelected = true;

            // Expanding a node in this tree fills placeholder children through
            // OnDataSourcesExpanded.
            this.tvDataSources.AddHandler(StiTreeViewItem.ExpandedEvent, new RoutedEventHandler(this.OnDataSourcesExpanded));

            if (this.Report.Dictionary.DataSources.Count > 0)
            {
                var nodeDataSources = new StiTreeViewItem
                {
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "DataSources"), StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataSources())),
                    IsExpanded = true
                };

                StiTreeViewItem rootNodeDataSources = nodeDataSources;                
				this.tvDataSources.Items.Add(rootNodeDataSources);

                foreach (StiDataSource source in this.Report.Dictionary.DataSources)
                {
                    var nodeSource = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(source.ToString(), StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataSource())),
                        Tag = source
                    };                

                    // Sources are grouped under one node per category name, looked up by the
                    // node's text and created on first use; two sources of one category share a
                    // node.
                    StiTreeViewItem nodeCatDataSources = null;
					string strCatDataSources = source.GetCategoryName();
					foreach (StiTreeViewItem node1 in rootNodeDataSources.Items)
					{
						if (StiTreeViewHelper.GetTextFromNode(node1) == strCatDataSources)
						{
							nodeCatDataSources = node1;
							break;
						}
                    }

                    if (nodeCatDataSources == null)
                    {
                        var nodeCategory = new StiTreeViewItem
                        {
                            Header = StiCloudDataBuilderEx.GetNodeContent(strCatDataSources, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Connection())),
                            IsExpanded = true
                        };

                        nodeCatDataSources = nodeCategory;
						rootNodeDataSources.Items.Add(nodeCatDataSources);
					}

                    nodeCatDataSources.Items.Add(nodeSource);

					// Preselects and scrolls to the source the clone is bound to.
					if (source == this.DataSource.DataSource)
					{
						nodeSource.IsSelected = true;
						nodeSource.BringIntoView();
					}
				}				
			}

			if (this.Report.Dictionary.BusinessObjects.Count > 0)
			{
                var nodeBusObj = new StiTreeViewItem
                {
                    IsExpanded = true,
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("Report", "BusinessObjects"), StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.BusinessObject()))
                };

                StiTreeViewItem rootNodeBusObj = nodeBusObj;
				this.tvDataSources.Items.Add(rootNodeBusObj);

				this.builder.ShowColumns = false;
				this.builder.BuildBusinessObjects(this.Report.Dictionary.BusinessObjects, rootNodeBusObj.Items, this.Report.Dictionary, false, false);

				StiTreeViewHelper.ExpandAll(this.tvDataSources);

				// A business object is preselected only if no data source node took the selection
				// first.
				if (itemNone.IsSelected)
				{
					StiTreeViewHelper.SelectBusinessObjectNode(this.BusinessObject, rootNodeBusObj.Items);
				}
			}
			this.tvDataSources.SelectedItemChanged += new System.Windows.RoutedPropertyChangedEventHandler<object>(this.tvDataSourcesSelectedItemChanged);
        }

		/// <summary>
		/// Fills tvRelations with a not-assigned node followed by the selected source's parent
		/// relations, grouped by the category of each relation's child source, or of its parent
		/// source when the child is null. Relations with neither source go at top level.
		/// </summary>
		private void BuildDataRelations()
		{
			StiDataSource qSource = this.SelectedDataSource;
			if (qSource != null)
				this.relations = qSource.GetParentRelations();
			else
				this.relations = new StiDataRelationsCollection(this.Report.Dictionary);

			this.tvRelations.Items.Clear();

            var nodeNone = new StiTreeViewItem
            {
                Header = StiCloudTreeViewContentCreator.GetNodeBoldContent("[" + StiLocalization.Get("Report", "NotAssigned") + "]", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Close()))
            };
            StiTreeViewItem itemNone = nodeNone;
			this.tvRelations.Items.Add(itemNone);

			itemNone.IsSelected = true;

			foreach (StiDataRelation relation in this.relations)
			{
                var nodeRelation = new StiTreeViewItem
                {
                    Header = StiCloudTreeViewContentCreator.GetNodeBoldContent(relation.ToString(), StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Relation())),
                    Tag = relation
                };

                StiTreeViewItem rootNodeSource = null;				
				StiDataSource relationSource = relation.ChildSource;
				if (relationSource == null)
					relationSource = relation.ParentSource;

				if (relationSource != null)
				{
					string strCatSource = relationSource.GetCategoryName();

                    // Only top-level nodes are searched, so each category node appears once among
                    // the roots.
                    foreach (StiTreeViewItem node in this.tvRelations.Items)
                    {
                        if (StiTreeViewHelper.GetTextFromNode(node) == strCatSource)
                        {
                            rootNodeSource = node;
                            break;
                        }
                    }

                    if (rootNodeSource == null)
                    {
                        var nodeRoot = new StiTreeViewItem
                        {
                            Header = StiCloudTreeViewContentCreator.GetNodeBoldContent(strCatSource, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Connection()))
                        };

                        rootNodeSource = nodeRoot;
						this.tvRelations.Items.Add(rootNodeSource);
					}

					rootNodeSource.Items.Add(nodeRelation);
				}
				else
					this.tvRelations.Items.Add(nodeRelation);

				// Preselects the relation bound to the clone; if none matches, the not-assigned
				// node stays selected and SaveData writes a null relation name.
				if (relation == this.selectedRelation)
					nodeRelation.IsSelected = true;
			}

			StiTreeViewHelper.ExpandAll(this.tvRelations);

		}

		/// <summary>
		/// Sort and filter controls are filled from the clone through its IStiDataSource, IStiSort
		/// and IStiFilter views.
		/// </summary>
		private void BuildSort()
		{
			this.columnsDataSourceSort.DataSource = this.DataSource.DataSource;
			this.columnsDataSourceSort.Sort = this.Sort.Sort;
		}

		private void BuildFilters()
		{
			this.filtersDataSourceControl.DataSource = this.DataSource.DataSource;
			this.filtersDataSourceControl.BuildFilters(this.Filter.Filters);

			// FilterMode And maps to entry 0 and any other mode to entry 1; SaveData maps the two
			// entries back.
			if (this.Filter.FilterMode == StiFilterMode.And)
			{
				this.filtersDataSourceControl.comboBoxFilterMode.SelectedIndex = 0;
			}
			else
			{
				this.filtersDataSourceControl.comboBoxFilterMode.SelectedIndex = 1;
			}
			this.filtersDataSourceControl.comboBoxFilterEngine.IsEnabled = false;
			this.filtersDataSourceControl.checkBoxFilterOn.IsChecked = this.Filter.FilterOn;
        }

		private void BuildBusinessObjectSort()
		{
			this.columnsBusinessObjectSort.BusinessObject = this.BusinessObject.BusinessObject;
			this.columnsBusinessObjectSort.Sort = this.Sort.Sort;
		}

		/// <summary>
		/// Unlike the data-source version, only And and Or are mapped here, so any other mode
		/// leaves the combo box where it was.
		/// </summary>
		private void BuildBusinessObjectFilters()
		{
			this.filtersBusinessObjectControl.BusinessObject = this.BusinessObject.BusinessObject;
			this.filtersBusinessObjectControl.BuildFilters(this.Filter.Filters);

			if (this.Filter.FilterMode == StiFilterMode.And)
			{
				this.filtersBusinessObjectControl.comboBoxFilterMode.SelectedIndex = 0;
			}
			else if (this.Filter.FilterMode == StiFilterMode.Or)
			{
				this.filtersBusinessObjectControl.comboBoxFilterMode.SelectedIndex = 1;
			}
			this.filtersBusinessObjectControl.comboBoxFilterEngine.IsEnabled = false;
			this.filtersBusinessObjectControl.checkBoxFilterOn.IsChecked = this.Filter.FilterOn;
		}

		/// <summary>
		/// Copies the data settings from the pages into the original cross-tab. Name and Guid are
		/// cleared first, so with no source or business object selected the cross-tab ends up
		/// unbound. Only visible pages are read, and the data-source and business object page sets
		/// are never visible together, so Sort and Filters come from one set only.
		/// </summary>
		private void SaveData()
		{
			this.crossTab.BusinessObjectGuid = string.Empty;
			this.crossTab.DataSourceName = string.Empty;

            if (this.selectedDataSource != null)
            {
                this.crossTab.DataSourceName = this.selectedDataSource.Name;
            }

            if (this.selectedBusinessObject != null)
            {
                this.crossTab.BusinessObjectGuid = this.selectedBusinessObject.Guid;
            }

			if (this.pageDataSourceDataRelation.Visibility == System.Windows.Visibility.Visible)
			{
                var tag = (StiTreeViewItem)this.tvRelations.SelectedItem;
				// A Tag of null means the not-assigned node, which clears the relation; otherwise
				// the relation's NameInSource is stored.
				this.crossTab.DataRelationName = tag.Tag != null ? ((StiDataRelation)tag.Tag).NameInSource : null;
			}

			if (this.pageDataSourceSort.Visibility == System.Windows.Visibility.Visible)
			{
                this.crossTab.Sort = this.columnsDataSourceSort.Sort;
			}

			if (this.pageDataSourceFilters.Visibility == System.Windows.Visibility.Visible)
			{
				// Entry 0 means And and entry 1 means Or; any other index leaves FilterMode
				// unchanged.
				if (this.filtersDataSourceControl.comboBoxFilterMode.SelectedIndex == 0)
				{
					this.crossTab.FilterMode = StiFilterMode.And;
				}
				else if (this.filtersDataSourceControl.comboBoxFilterMode.SelectedIndex == 1)
				{
					this.crossTab.FilterMode = StiFilterMode.Or;
				}

				// FillFilters writes the page's filter rows into crossTab.Filters.
				this.filtersDataSourceControl.FillFilters(this.crossTab.Filters);
				this.crossTab.FilterOn = this.filtersDataSourceControl.checkBoxFilterOn.IsChecked.GetValueOrDefault();
            }

            if (this.pageBusinessObjectSort.Visibility == System.Windows.Visibility.Visible)
            {
                this.crossTab.Sort = this.columnsBusinessObjectSort.Sort;
            }

			if (this.pageBusinessObjectFilters.Visibility == System.Windows.Visibility.Visible)
			{
				if (this.filtersBusinessObjectControl.comboBoxFilterMode.SelectedIndex == 0)
				{
					this.crossTab.FilterMode = StiFilterMode.And;
				}
				else if (this.filtersBusinessObjectControl.comboBoxFilterMode.SelectedIndex == 1)
				{
					this.crossTab.FilterMode = StiFilterMode.Or;
				}

				this.filtersBusinessObjectControl.FillFilters(this.crossTab.Filters);
				this.crossTab.FilterOn = this.filtersBusinessObjectControl.checkBoxFilterOn.IsChecked.GetValueOrDefault();
			}
		}

        /// <summary>
        /// Returns null when the data page is hidden, nothing is selected, or the node has no Tag,
        /// as with the not-assigned and category nodes; a business object node also gives null
        /// through the as cast.
        /// </summary>
        private StiDataSource GetSelectedDataSource()
        {
            if (pageDataSource.Visibility != Visibility.Visible) return null;

            if (this.tvDataSources.SelectedItem == null || ((StiTreeViewItem)this.tvDataSources.SelectedItem).Tag == null)
            {
                return null;
            }
            return ((StiTreeViewItem)this.tvDataSources.SelectedItem).Tag as StiDataSource;
        }

        /// <summary>
        /// Same rules as GetSelectedDataSource, but keeps only business object Tags.
        /// </summary>
        private StiBusinessObject GetSelectedBusinessObject()
        {
            if (pageDataSource.Visibility == Visibility.Visible)
            {
                var selectedItem = this.tvDataSources.SelectedItem;

                if (selectedItem == null) return null;

                return ((StiTreeViewItem)this.tvDataSources.SelectedItem).Tag as StiBusinessObject;
            }

            return null;
        }

        /// <summary>
        /// A node whose only child is a StiEmptyTreeViewItem has not been filled yet; expanding it
        /// asks builder to build the real children in place of the placeholder.
        /// </summary>
        private void OnDataSourcesExpanded(object sender, System.Windows.RoutedEventArgs e)
        {
            var source = e.Source as StiTreeViewItem;
            if (source != null && source.Items.Count == 1 && source.Items[0] is StiEmptyTreeViewItem)
            {
                this.builder.ExpandedDataObject(source, false, false);
            }
        }

        /// <summary>
        /// This window is hidden while the style designer runs; styleDesignerClosed shows it again.
        /// </summary>
        private void buttonAddChartStyleClick(object sender, RoutedEventArgs e)
        {
            this.Hide();
            StiModalDialogLauncher.RunStyleDesignerWindow(designerControl, null, new EventHandler(this.styleDesignerClosed));
        }

        private void styleDesignerClosed(object sender, EventArgs e)
        {
            this.Show();

            var window = (StiCloudStyleDesignerWindow)sender;
            // The style buttons are rebuilt only when the style designer was confirmed and reports
            // a change, so new or edited cross-tab styles appear.
            if (window.ResDialogResult && window.Changed)
            {
                CreateStyles();
            }
        }

        /// <summary>
        /// Double-clicking a data source or business object node switches to the cross-tab page.
        /// Marking the event handled keeps the tree from handling the double-click itself.
        /// </summary>
        private void tvDataSourcesPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            #region If item is selected

            // Walks up from the clicked element to its StiTreeViewItem. Content elements such as
            // text runs are not visuals, so VisualTreeHelper.GetParent can't start from them;
            // their parent is used instead, and the search stops if that parent is not a
            // TextBlock.
            System.Windows.DependencyObject item = e.OriginalSource as DependencyObject;

            while ((item != null) && !(item is StiTreeViewItem))
            {
                if (item is System.Windows.FrameworkContentElement)
                {
                    item = ((System.Windows.FrameworkContentElement)item).Parent as System.Windows.Controls.TextBlock;

                    if (item == null)
                        return;
                }

                item = VisualTreeHelper.GetParent(item);
            }

            var selectedItem = item as StiTreeViewItem;
            if (selectedItem == null)
                return;

            #endregion

            var tag = selectedItem.Tag;
            if (tag is StiDataSource || tag is StiBusinessObject)
            {
                tabControl1.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Picking a new source switches the set of visible pages and points the sort and filter
        /// controls at the new object. The rows, columns and summary lists are then cleared because
        /// their fields belong to the old source, and UpdateCrossTab drops their components.
        /// Finally the columns tree is refilled from the new selection.
        /// </summary>
        private void tvDataSourcesSelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            this.SelectedDataSource = this.GetSelectedDataSource();
            this.SelectedBusinessObject = this.GetSelectedBusinessObject();

            if (this.SelectedBusinessObject != null)
			{
				#region Show BusinessObject Sort & Filters
				this.pageDataSourceDataRelation.Visibility = System.Windows.Visibility.Collapsed;
				this.pageDataSourceSort.Visibility = System.Windows.Visibility.Collapsed;
				this.pageDataSourceFilters.Visibility = System.Windows.Visibility.Collapsed;

				this.pageBusinessObjectSort.Visibility = System.Windows.Visibility.Visible;
				this.pageBusinessObjectFilters.Visibility = System.Windows.Visibility.Visible;

                this.columnsBusinessObjectSort.UpdateDSBOInSortZoneControls(null, this.SelectedBusinessObject);
                this.filtersBusinessObjectControl.UpdateDSBOInSortZoneControls(null, this.SelectedBusinessObject);
				#endregion
			}
            else
			{
				#region Show DataSource Sort & Filters
				this.pageDataSourceDataRelation.Visibility = System.Windows.Visibility.Visible;
				this.pageDataSourceSort.Visibility = System.Windows.Visibility.Visible;
				this.pageDataSourceFilters.Visibility = System.Windows.Visibility.Visible;

				this.pageBusinessObjectSort.Visibility = System.Windows.Visibility.Collapsed;
				this.pageBusinessObjectFilters.Visibility = System.Windows.Visibility.Collapsed;

                this.columnsDataSourceSort.UpdateDSBOInSortZoneControls(this.SelectedDataSource, null);
                this.filtersDataSourceControl.UpdateDSBOInSortZoneControls(this.SelectedDataSource, null);
				#endregion
			}

            this.tvColumns.Items.Clear();
            this.tvRows.Items.Clear();
            this.tvSummary.Items.Clear();
            this.UpdateCrossTab();
            this.UpdatePropertyGrid();

            this.BuildColumnsOfDataSourceOrBusinessObject();
        }

        /// <summary>
        /// The new-source dialog is awaited before the tree is rebuilt, so the new source is
        /// already in the dictionary when BuildSources reads it.
        /// </summary>
        private async void buttonNewDataSourceClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (designerControl != null && designerControl.DictionaryPanelService != null)
            {
                await designerControl.DictionaryPanelService.InvokeDataSourceNewAsync();
                this.BuildSources();
            }
        }

        private void buttonNewBusinessObjectClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (designerControl != null && designerControl.DictionaryPanelService != null)
            {
                designerControl.DictionaryPanelService.InvokeBusinessObjectNew();
                this.BuildSources();
            }
        }

        /// <summary>
        /// The first time the relation page is selected, the relations are rebuilt and this handler
        /// detaches itself, so later tab changes don't rebuild them again.
        /// </summary>
        private void tabControlSelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.pageDataSourceDataRelation.IsSelected)
            {
                this.tabControl.SelectionChanged -= new SelectionChangedEventHandler(this.tabControlSelectionChanged);
                this.BuildDataRelations();
            }
        }

        private void buttonNewDataRelationClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (designerControl != null && designerControl.DictionaryPanelService != null)
            {
                designerControl.DictionaryPanelService.InvokeRelationNew();
                BuildDataRelations();
            }
        }

        /// <summary>
        /// Index 0 hides the preview. Index 1 puts the preview under the editor across three
        /// columns with a horizontal separator. Index 2 puts it in the third column across all
        /// rows, with a vertical separator and a 20-unit top margin.
        /// </summary>
        private void tabControl1SelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            switch (this.tabControl1.SelectedIndex)
            {
                case 0:
                    this.panelSample.Visibility = System.Windows.Visibility.Collapsed;
                    this.separatorSample.Visibility = System.Windows.Visibility.Collapsed;
                    this.separatorVertSample.Visibility = System.Windows.Visibility.Collapsed;
                    break;

                case 1:
                    this.panelSample.Visibility = System.Windows.Visibility.Visible;
                    this.separatorSample.Visibility = System.Windows.Visibility.Visible;
                    this.separatorVertSample.Visibility = System.Windows.Visibility.Collapsed;

                    this.panelSample.Margin = new System.Windows.Thickness(0);
                    Grid.SetRow(this.separatorSample, 1);
                    Grid.SetColumnSpan(this.separatorSample, 3);
                    Grid.SetRow(this.panelSample, 2);
                    Grid.SetColumnSpan(this.panelSample, 3);
                    break;

                case 2:
                    this.panelSample.Visibility = System.Windows.Visibility.Visible;
                    this.separatorSample.Visibility = System.Windows.Visibility.Collapsed;
                    this.separatorVertSample.Visibility = System.Windows.Visibility.Visible;

                    this.panelSample.Margin = new System.Windows.Thickness(0, 20, 0, 0);
                    Grid.SetRow(this.panelSample, 0);
                    Grid.SetRowSpan(this.panelSample, 3);
                    Grid.SetColumn(this.panelSample, 2);
                    Grid.SetColumnSpan(this.panelSample, 1);
                    break;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Setting this property also closes the window, which is how buttonOKClick closes the
        /// dialog after saving.
        /// </summary>
        public bool ResDialogResult
		{
			get
			{
				return this.resDialogResult;
			}
			set
			{
				this.resDialogResult = value;
				this.Close();
			}
		}
		private bool resDialogResult;
		public StiDataSource SelectedDataSource
		{
			get
			{
				return selectedDataSource;
			}
			set
			{
				this.selectedDataSource = value;
			}
		}
		public StiBusinessObject SelectedBusinessObject
		{
			get
			{
				return selectedBusinessObject;
			}
			set
			{
				this.selectedBusinessObject = value;
			}
		}
		/// <summary>
		/// Assumes the clone is on a page that belongs to a report; BuildSources and
		/// BuildDataRelations read the dictionary through it.
		/// </summary>
		private StiReport Report
		{
			get
			{
				return this.selectedCrossTab.Page.Report;
			}
		}
		/// <summary>
		/// These views all return the clone, so the Build methods read its current binding, sort,
		/// filters and relation through the interface that each page control expects.
		/// </summary>
		private IStiBusinessObject BusinessObject
		{
			get
			{
				return selectedCrossTab;
			}
		}
		private IStiDataSource DataSource
		{
			get
			{
				return this.selectedCrossTab;
			}
		}
		private IStiFilter Filter
		{
			get
			{
				return this.selectedCrossTab;
			}
		}
		private IStiDataRelation DataRelation
		{
			get
			{
				return this.selectedCrossTab;
			}
		}
		private IStiSort Sort
		{
			get
			{
				return selectedCrossTab;
			}
		}
		#endregion

		#region Localization
		/// <summary>
		/// Called from the constructor and again in OnWindowLoaded. Button captions swap &amp; for
		/// _, which WPF uses to mark an access key, and labels drop a trailing colon or ellipsis.
		/// </summary>
		public void Localize()
		{
            this.Title = StiLocalization.Get("FormCrossTabDesigner", "title");

			this.pageData.Header = StiLocalization.Get("PropertyMain", "Data");
			this.pageCrossTab.Header = StiLocalization.Get("Components", "StiCrossTab");
			this.pageStyles.Header = StiLocalization.Get("PropertyMain", "Styles");

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

			this.infoColumns.Text = StiLocalization.Get("FormCrossTabDesigner", "Columns").Replace(":", "");
			this.infoRows.Text = StiLocalization.Get("FormCrossTabDesigner", "Rows").Replace(":", "");
			this.infoSummary.Text = StiLocalization.Get("FormCrossTabDesigner", "Summary").Replace(":", "");

			this.buttonSwap.ToolTip = StiLocalization.Get("FormCrossTabDesigner", "Swap");

			this.tbDownColumn.ToolTip = StiLocalization.Get("Buttons", "Down");
			this.tbDownRow.ToolTip = StiLocalization.Get("Buttons", "Down");
			this.tbDownSummary.ToolTip = StiLocalization.Get("Buttons", "Down");
			
			this.tbRemoveColumn.ToolTip = StiLocalization.Get("Buttons", "Remove");
			this.tbRemoveRow.ToolTip = StiLocalization.Get("Buttons", "Remove");
			this.tbRemoveSummary.ToolTip = StiLocalization.Get("Buttons", "Remove");

			this.tbUpColumn.ToolTip = StiLocalization.Get("Buttons", "Up");
			this.tbUpRow.ToolTip = StiLocalization.Get("Buttons", "Up");
			this.tbUpSummary.ToolTip = StiLocalization.Get("Buttons", "Up");

			this.labelStyleDesigner.Text = StiLocalization.Get("FormStyleDesigner", "title").Replace(":", "");

			this.pageDataSourceLabel.Text = StiLocalization.Get("PropertyMain", "DataSource");
			this.pageDataSourceDataRelationLabel.Text = StiLocalization.Get("PropertyMain", "Relation");
			this.pageDataSourceSortLabel.Text = StiLocalization.Get("PropertyMain", "Sort");
			this.pageDataSourceFiltersLabel.Text = StiLocalization.Get("PropertyMain", "Filters");

			this.pageBusinessObjectSortLabel.Text = StiLocalization.Get("PropertyMain", "Sort");
            this.pageBusinessObjectFiltersLabel.Text = StiLocalization.Get("PropertyMain", "Filters");            

            this.labelNewDataSource.Text = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
            this.labelNewBusinessObject.Text = StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew").Replace("...", string.Empty);
			this.labelNewDataRelation.Text = StiLocalization.Get("FormDictionaryDesigner", "RelationNew");
		}
		#endregion

		#region Methods.Scale
		/// <summary>
		/// Gives each icon and toolbar button its image; the summary direction images are shown or
		/// hidden by UpdateCrossTab.
		/// </summary>
		private void DoScale()
		{
			StiDesignerWpfImages.InitImage(this.imageStyleDesigner, StiDesignerWpfImages.Styles.StyleChart(), false);
			StiDesignerWpfImages.InitImage(this.pageDataSourceImage, StiDesignerWpfImages.Tasks.CrossTabDataSource(), false);
			StiDesignerWpfImages.InitImage(this.pageDataSourceDataRelationImage, StiDesignerWpfImages.Tasks.CrossTabDataRelation(), false);			
			StiDesignerWpfImages.InitImage(this.pageDataSourceSortImage, StiDesignerWpfImages.Tasks.CrossTabSort(), false);
			StiDesignerWpfImages.InitImage(this.pageDataSourceFiltersImage, StiDesignerWpfImages.Tasks.CrossTabFilters(), false);
	
			StiDesignerWpfImages.InitImage(this.pageBusinessObjectSortImage, StiDesignerWpfImages.Tasks.CrossTabSort(), false);
			StiDesignerWpfImages.InitImage(this.pageBusinessObjectFiltersImage, StiDesignerWpfImages.Tasks.CrossTabFilters(), false);

			StiDesignerWpfImages.InitImage(this.imageSummary, StiDesignerWpfImages.CrossTab.Summary(), false);
			StiDesignerWpfImages.InitImage(this.imageColumnGroups, StiDesignerWpfImages.CrossTab.ColumnGroups(), false);
			StiDesignerWpfImages.InitImage(this.imageRowGroups, StiDesignerWpfImages.CrossTab.RowGroups(), false);

			StiDesignerWpfImages.InitImage(this.imageSummaryDirectionHorizontal, StiDesignerWpfImages.CrossTab.HorizontalDirection(), false);
			StiDesignerWpfImages.InitImage(this.imageSummaryDirectionVertical, StiDesignerWpfImages.CrossTab.VerticalDirection(), false);

			this.buttonSwap.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.CrossTab.Rotate()); ;
			this.tbRemoveColumn.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Delete());
			this.tbDownColumn.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveDown());
			this.tbUpColumn.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveUp());

			this.tbRemoveSummary.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Delete());
			this.tbDownSummary.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveDown());
			this.tbUpSummary.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveUp());

			this.tbRemoveRow.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Delete());
			this.tbDownRow.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveDown());
            this.tbUpRow.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveUp());

            StiDesignerWpfImages.InitImage(this.imageNewDataSource, StiDesignerWpfImages.Actions.NewDataSource(), false);
            StiDesignerWpfImages.InitImage(this.imageNewBusinessObject, StiDesignerWpfImages.Actions.NewBusinessObject(), false);
            StiDesignerWpfImages.InitImage(this.imageNewDataRelation, StiDesignerWpfImages.Actions.NewRelation(), false);
        }
		#endregion

		/// <summary>
		/// Rebuilds the style button panel. Report cross-tab styles come first, with the style as
		/// Tag, followed by built-in colours with a CrossTabStyleValue as Tag. A report style whose
		/// name matches the clone's CrossTabStyle is checked first; a colour is checked only if no
		/// report style was.
		/// </summary>
		private void CreateStyles()
		{
			this.panelStyles.Children.Clear();
			bool selected = false;

            foreach (StiBaseStyle style in this.selectedCrossTab.Report.Styles)
			{
				StiCrossTabStyle ctStyle = style as StiCrossTabStyle;
				if (ctStyle != null)
				{
					StiCloudStyleCrossTabControl control = new StiCloudStyleCrossTabControl(ctStyle)
					{
						Tag = ctStyle
					};

                    var button = new CloudRadioButton
                    {
                        Width = 120,
                        Height = 83,
                        Content = control,
                        Tag = style
                    };

                    // Choosing a report style records index 0 as the committed index and the style
                    // name as the committed name; OnTimerUpdateStyleTick restores these values
                    // after a hover.
                    if (ctStyle.Name == selectedCrossTab.CrossTabStyle)
					{
						this.lastStyleName = ctStyle.Name;
						this.lastStylIndex = 0;
						selected = true;
                        button.IsChecked = true;
                    }

                    // Checked is subscribed after IsChecked is set, so the initial check doesn't
                    // run buttonStylesChecked; the colour buttons follow the same order.
                    button.Checked += new System.Windows.RoutedEventHandler(this.buttonStylesChecked);

                    button.MouseEnter += this.OnStyleButtonMouseEnter;
                    button.MouseLeave += this.OnStyleButtonMouseLeave;

                    this.panelStyles.Children.Add(button);
				}
			}

			string[] nameStandardColors = new string[]{
				StiLocalization.Get("Chart", "Style") + 21.ToString(), 
				StiLocalization.Get("Chart", "Style") + 24.ToString(), 
				StiLocalization.Get("Chart", "Style") + 25.ToString(), 
				StiLocalization.Get("Chart", "Style") + 26.ToString(),
				StiLocalization.Get("Chart", "Style") + 27.ToString()};

			List<CrossTabStyleValue> ctColors = new List<CrossTabStyleValue>();

            var colors = StiOptions.Designer.CrossTab.StyleColors;

			int nc = 0;
			// Colours are listed from last to first, and the first five listed get localized names
			// with the numbers 21 and 24 to 27. With eight colours, index 7 gets 21, index 3 gets
			// 27, and indexes 2 to 0 keep their colour names.
			for (int index = colors.Length - 1; index >= 0; index--)
			{
				string styleName = nc < 5 ? nameStandardColors[nc] : colors[index].Name;
				nc++;

                var ctv = new CrossTabStyleValue(colors[index], index, styleName);

				ctColors.Add(ctv);
			}

			for (int index = 0; index < ctColors.Count; index++)
			{
				CrossTabStyleValue ctv = ctColors[index];

                var ctStyle = new StiCrossTabStyle { Color = ctv.Color };

                ctStyle.Name = ctv.Name;

				StiCloudStyleCrossTabControl control = new StiCloudStyleCrossTabControl(ctStyle);
                var button = new CloudRadioButton
                {
                    Width = 120,
                    Height = 83,
                    Content = control,
                    Tag = ctv
                };

                this.panelStyles.Children.Add(button);

				// Compares the colour's stored index, not its place on the panel, with
				// CrossTabStyleIndex; a colour hidden behind Show More is never checked until the
				// full list is built.
				if (!selected && 
					ctv.Index == this.selectedCrossTab.CrossTabStyleIndex)
				{
					this.lastStyleName = null;
					lastStylIndex = ctv.Index;
                    button.IsChecked = true;
                    selected = true;
				}

                button.MouseEnter += this.OnStyleButtonMouseEnter;
                button.MouseLeave += this.OnStyleButtonMouseLeave;

                button.Checked += new System.Windows.RoutedEventHandler(this.buttonStylesChecked);

				// Before Show More is clicked only the first five colour buttons are added
				// (positions 0 to 4), followed by the Show More button.
				if (this.showMoreButton && index == 4)
				{
				    break;
				}
			}

			if (this.showMoreButton)
			{
                var buttonShowMore = new StiButton
                {
                    Margin = new Thickness(10),
                    Width = 100,
                    Height = 24,
                    Content = StiLocalization.Get("Buttons", "ShowMore")
                };
                buttonShowMore.Click += OnShowMoreButtonClick; 

                this.panelStyles.Children.Add(buttonShowMore);
			}
		}

        #region Handlers.Styles
        /// <summary>
        /// Restarting the timer on every leave means the committed style comes back only once the
        /// pointer has stayed off all style buttons for the full interval.
        /// </summary>
        private void OnStyleButtonMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            e.Handled = true;
            this.timerUpdateStyle.Stop();
            this.timerUpdateStyle.Start();
        }

        /// <summary>
        /// Hovering previews the style on the clone at once. A colour clears CrossTabStyle so that
        /// the index applies; a report style sets only the name. The pending restore is cancelled
        /// first.
        /// </summary>
        private void OnStyleButtonMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            e.Handled = true;

            this.timerUpdateStyle.Stop();
            var button = (CloudRadioButton)sender;

            if (button.Tag is CrossTabStyleValue)
            {
                this.selectedCrossTab.CrossTabStyle = null;
                this.selectedCrossTab.CrossTabStyleIndex = ((CrossTabStyleValue)button.Tag).Index;
            }
            else
            {
                this.selectedCrossTab.CrossTabStyle = ((StiCrossTabStyle)button.Tag).Name;
            }
            this.InvalidateCrossTab();
        }

        private bool showMoreButton = true;

        /// <summary>
        /// Turning the flag off and rebuilding shows every colour; the flag is never set back, so
        /// the full list stays for the life of the window.
        /// </summary>
        private void OnShowMoreButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            showMoreButton = false;
            this.CreateStyles();
        }

        /// <summary>
        /// Puts back the committed style from lastStyleName and lastStylIndex, undoing any hover
        /// preview.
        /// </summary>
        private void OnTimerUpdateStyleTick(object sender, EventArgs e)
        {
            this.timerUpdateStyle.Stop();
            this.selectedCrossTab.CrossTabStyle = this.lastStyleName;
            this.selectedCrossTab.CrossTabStyleIndex = this.lastStylIndex;
            this.InvalidateCrossTab();
        }

        /// <summary>
        /// Commits a style: it stores the choice as the value the timer restores, then applies it
        /// to the clone. For a report style, index 0 is stored but the clone's CrossTabStyleIndex
        /// is not changed here.
        /// </summary>
        private void buttonStylesChecked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var button = (CloudRadioButton)sender;

            if (button.Tag is CrossTabStyleValue)
            {
                this.lastStyleName = null;
                this.lastStylIndex = ((CrossTabStyleValue)button.Tag).Index;

                this.selectedCrossTab.CrossTabStyle = null;
                this.selectedCrossTab.CrossTabStyleIndex = lastStylIndex;
            }
            else
            {
                this.lastStyleName = ((StiCrossTabStyle)button.Tag).Name;
                this.lastStylIndex = 0;
                this.selectedCrossTab.CrossTabStyle = this.lastStyleName;
            }            
            this.InvalidateCrossTab();
        }
        #endregion
        /// <summary>
        /// Committed style; a null name means the colour at lastStylIndex applies.
        /// </summary>
        private string lastStyleName;
		private int lastStylIndex;

		private void UpdateButtons()
		{
            this.UpdateRowsButtons();
            this.UpdateColumnsButtons();
            this.UpdateSummaryButtons();
		}

        /// <summary>
        /// Up is enabled unless the selected item is first, Down unless it is last, and all three
        /// buttons are disabled with no selection. With three items and the last selected, Up is on
        /// and Down is off, because 2 is not less than 2. The column and summary versions follow
        /// the same rules.
        /// </summary>
        private void UpdateRowsButtons()
        {
            if (this.tvRows.SelectedItem != null)
            {
                this.tbUpRow.IsEnabled = this.tvRows.Items.IndexOf(this.tvRows.SelectedItem) > 0;
                this.tbDownRow.IsEnabled = this.tvRows.Items.IndexOf(this.tvRows.SelectedItem) < this.tvRows.Items.Count - 1;
                this.tbRemoveRow.IsEnabled = true;
            }
            else
            {
                this.tbUpRow.IsEnabled = false;
                this.tbDownRow.IsEnabled = false;
                this.tbRemoveRow.IsEnabled = false;
            }
        }

        private void UpdateColumnsButtons()
        {
            if (this.tvColumns.SelectedItem != null)
            {
                this.tbUpColumn.IsEnabled = this.tvColumns.Items.IndexOf(this.tvColumns.SelectedItem) > 0;
                this.tbDownColumn.IsEnabled = this.tvColumns.Items.IndexOf(this.tvColumns.SelectedItem) < this.tvColumns.Items.Count - 1;
                this.tbRemoveColumn.IsEnabled = true;
            }
            else
            {
                this.tbUpColumn.IsEnabled = false;
                this.tbDownColumn.IsEnabled = false;
                this.tbRemoveColumn.IsEnabled = false;
            }
        }

        private void UpdateSummaryButtons()
        {
            if (this.tvSummary.SelectedItem != null)
            {
                this.tbUpSummary.IsEnabled = this.tvSummary.Items.IndexOf(this.tvSummary.SelectedItem) > 0;
                this.tbDownSummary.IsEnabled = this.tvSummary.Items.IndexOf(this.tvSummary.SelectedItem) < this.tvSummary.Items.Count - 1;
                this.tbRemoveSummary.IsEnabled = true;
            }
            else
            {
                this.tbUpSummary.IsEnabled = false;
                this.tbDownSummary.IsEnabled = false;
                this.tbRemoveSummary.IsEnabled = false;
            }
        }

        /// <summary>
        /// Wraps the path of the node selected in tvDataSourceColumns in braces, so the new field's
        /// value is an expression; TreeViewDrop calls this while the dragged column is still
        /// selected.
        /// </summary>
        private string GetColumn()
		{
            return $"{{{StiCloudDataBuilderEx.GetColumnPathFromNode(this.tvDataSourceColumns.SelectedItem as StiTreeViewItem, false)}}}";
        }

		/// <summary>
		/// Copies the clone's selected components into an array and shows them in the designer's
		/// property panel.
		/// </summary>
		private void UpdatePropertyGrid()
		{
			StiComponentsCollection components = this.selectedCrossTab.GetSelectedComponents();
			StiComponent[] selectedObjects = new StiComponent[components.Count];
			components.CopyTo(selectedObjects, 0);

            designerControl.PropertiesPanelService.SetSelectedObjects(selectedObjects);
        }

		/// <summary>
		/// Returns the cached total for this row Guid, or creates one styled like the clone's
		/// fields, and stores it. Because both kinds of total share one table, a key holding a
		/// column total makes the as cast fail and is replaced by a new row total.
		/// </summary>
		private StiCrossRowTotal CreateRowTotal(string rowGuid)
		{
			StiCrossRowTotal newTotal = CreatedTotals[rowGuid] as StiCrossRowTotal;
			if (newTotal == null)
			{
				newTotal = new StiCrossRowTotal();

				this.selectedCrossTab.ApplyFieldStyle(newTotal, true);
			}

			CreatedTotals[rowGuid] = newTotal;

			return newTotal;
		}

		private StiCrossColumnTotal CreateColTotal(string colGuid)
		{
			StiCrossColumnTotal newTotal = CreatedTotals[colGuid] as StiCrossColumnTotal;
			if (newTotal == null)
			{
				newTotal = new StiCrossColumnTotal();

				this.selectedCrossTab.ApplyFieldStyle(newTotal, true);
			}

			CreatedTotals[colGuid] = newTotal;

			return newTotal;
		}

		/// <summary>
		/// Rebuilds the clone's component list and its layout from the three lists. Every field is
		/// renamed by its position, missing totals are added, and titles and summary headers are
		/// matched or created. Components not gathered in hashComponents are removed. The grid is
		/// then built and autosized, and each field's rectangle is set from its cell plus an offset
		/// for its kind.
		/// </summary>
		private void UpdateCrossTab()
		{
			// The designer's alias cache is cleared because the fields are renamed below.
			if (this.selectedCrossTab.Report.Designer != null)
			{
				this.selectedCrossTab.Report.Designer.TextAliasesHash.Clear();
			}

			this.rowTotals.Clear();
			this.colTotals.Clear();

			// hashComponents is the set of components to keep; the pass after the titles removes
			// any component of the clone that is not in it.
			List<StiCrossRow> nodesRows = new List<StiCrossRow>();
			List<StiCrossColumn> nodesColumns = new List<StiCrossColumn>();
			Hashtable hashComponents = new Hashtable();

			int index = 0;

            #region Rows
            // Names follow list position, for example Name_Row1 for the first row. Page is
            // detached while the name changes and reattached afterwards; every field kind below
            // follows this pattern.
            foreach (StiTreeViewItem node in this.tvRows.Items)
			{
                var row = (StiCrossRow)node.Tag;
                row.Page = null;
                row.Name = $"{this.selectedCrossTab.Name}_Row{index + 1}";
                row.Page = this.selectedCrossTab.Page;

				// Removing and then adding the row moves it to the end of Components, so after the
				// loop the rows sit in Components in list order; columns and summaries are handled
				// the same way.
				if (this.selectedCrossTab.Components.Contains(row))
				{
					this.selectedCrossTab.Components.Remove(row);
				}
				this.selectedCrossTab.Components.Add(row);

				hashComponents[row] = row;
				nodesRows.Add(row);

				// A row with no linked total gets a cached or new one, which is linked through
				// TotalGuid and added to the cross-tab.
				var total = row.Total;
				if (total == null)
				{
					total = this.CreateRowTotal(row.Guid);
					row.TotalGuid = total.Guid;
					this.selectedCrossTab.Components.Add(total);
				}

				hashComponents[total] = total;
				this.rowTotals.Add(total);

				index++;
			}
			#endregion

			#region Columns
			index = 0;
			foreach (StiTreeViewItem node in this.tvColumns.Items)
			{
				StiCrossColumn column = node.Tag as StiCrossColumn;
				column.Page = null;
				column.Name = this.selectedCrossTab.Name + "_Column" + (index + 1).ToString();
				column.Page = this.selectedCrossTab.Page;

				if (this.selectedCrossTab.Components.Contains(column))
				{
					this.selectedCrossTab.Components.Remove(column);
				}
				this.selectedCrossTab.Components.Add(column);

				hashComponents[column] = column;
				nodesColumns.Add(column);

				StiCrossTotal total = column.Total;
				if (total == null)
				{
					total = this.CreateColTotal(column.Guid);
					column.TotalGuid = total.Guid;
					this.selectedCrossTab.Components.Add(total);
				}

				hashComponents[total] = total;
				this.colTotals.Add(total);

				index++;
			}
			#endregion

			#region Summary
			index = 1;
			foreach (StiTreeViewItem node in this.tvSummary.Items)
			{
				StiCrossSummary summary = node.Tag as StiCrossSummary;
				summary.Page = null;
				summary.Name = this.selectedCrossTab.Name + "_Sum" + index.ToString();
				summary.Page = this.selectedCrossTab.Page;

				hashComponents[summary] = summary;

				if (this.selectedCrossTab.Components.Contains(summary))
				{
					this.selectedCrossTab.Components.Remove(summary);
				}

				this.selectedCrossTab.Components.Add(summary);
				index++;
			}

			index = 1;
			// With fewer than two summaries no headers are kept. Otherwise headers are dropped
			// from the end or added until there is one per summary. For example, three summaries
			// and one header add headers with text 2 and 3, named Name_SumHeader2 and
			// Name_SumHeader3.
			if (this.tvSummary.Items.Count < 2)
			{
				foreach (StiCrossSummaryHeader header in this.sumHeaders)
				{
					if (this.selectedCrossTab.Components.Contains(header))
					{
						this.selectedCrossTab.Components.Remove(header);
					}
				}
				this.sumHeaders.Clear();
			}
			else if (this.sumHeaders.Count > this.tvSummary.Items.Count)
			{
				while (this.sumHeaders.Count > this.tvSummary.Items.Count)
				{
					var header = this.sumHeaders[this.sumHeaders.Count - 1];
					if (this.selectedCrossTab.Components.Contains(header))
					{
						this.selectedCrossTab.Components.Remove(header);
					}
					this.sumHeaders.RemoveAt(this.sumHeaders.Count - 1);
				}
			}
			else if (this.sumHeaders.Count < this.tvSummary.Items.Count)
			{
				while (this.sumHeaders.Count < this.tvSummary.Items.Count)
				{
                    var header = new StiCrossSummaryHeader
                    {
                        Text = { Value = (this.sumHeaders.Count + 1).ToString() },
                        Page = null
                    };
                    header.Name = $"{this.selectedCrossTab.Name}_SumHeader{this.sumHeaders.Count + 1}";
                    var newHeader = header;
					newHeader.Page = this.selectedCrossTab.Page;
					this.selectedCrossTab.ApplyFieldStyle(newHeader, true);
					this.selectedCrossTab.Components.Add(newHeader);
					this.sumHeaders.Add(newHeader);
				}
			}

			foreach (StiCrossSummaryHeader header in this.sumHeaders)
			{
				hashComponents[header] = header;
			}
			#endregion

			// Totals are numbered in the order their headers appear, giving Name_RowTotal1 and so
			// on.
			index = 1;
			foreach (StiCrossTotal total in this.rowTotals)
			{
				total.Page = null;
				total.Name = this.selectedCrossTab.Name + "_RowTotal" + index++;
				total.Page = this.selectedCrossTab.Page;
			}

			index = 1;
			foreach (StiCrossTotal total in this.colTotals)
			{
				total.Page = null;
				total.Name = this.selectedCrossTab.Name + "_ColTotal" + index++;
				total.Page = this.selectedCrossTab.Page;
			}

			// The left and right titles exist only when there are both rows and columns; otherwise
			// they are not kept and are pruned below.
			bool withRows = this.tvColumns.Items.Count > 0 && this.tvRows.Items.Count > 0;

			#region Titles
			List<StiCrossTitle> nodesColumnTitles = new List<StiCrossTitle>();
			List<StiCrossTitle> nodesRowTitles = new List<StiCrossTitle>();

			StiCrossTitle leftTitle = null;
			StiCrossTitle rightTitle = null;
			StiCrossTitle summaryTitle = null;

			// Existing titles are sorted by the prefix of TypeOfComponent. The loop casts every
			// component to StiCrossField, so the clone is expected to hold only cross-tab fields.
			foreach (StiCrossField comp in this.selectedCrossTab.Components)
			{
				if (comp is StiCrossTitle)
				{
					StiCrossTitle title = comp as StiCrossTitle;
					if (title.TypeOfComponent.StartsWith("Col:"))
					{
						nodesColumnTitles.Add(title);
					}
					if (title.TypeOfComponent.StartsWith("Row:"))
					{
						nodesRowTitles.Add(title);
					}
					if (title.TypeOfComponent.StartsWith("LeftTitle"))
					{
						leftTitle = title;
					}
					if (title.TypeOfComponent.StartsWith("RightTitle"))
					{
						rightTitle = title;
					}
					if (title.TypeOfComponent.StartsWith("SummaryTitle"))
					{
						summaryTitle = title;
					}
				}
			}

			// Column titles are kept only when there are no rows. A title is matched by Col: plus
			// the column's position-based name and removed from the candidates once matched, so
			// each title serves one column; an unmatched column gets a new title with its list
			// text.
			if (this.tvRows.Items.Count == 0)
			{
				foreach (StiCrossColumn column in nodesColumns)
				{
					var title = "Col:" + column.Name;
					bool found = false;
					foreach (StiCrossTitle t in nodesColumnTitles)
					{
						if (t.TypeOfComponent == title)
						{
							nodesColumnTitles.Remove(t);
							found = true;
							hashComponents[t] = t;
							break;
						}
					}

					if (!found)
					{
						string nameCol = string.Empty;
						foreach (StiTreeViewItem node in this.tvColumns.Items)
						{
							if (node.Tag == column)
							{
								nameCol = node.Header as string;
							}
						}

                        var newTitle = new StiCrossTitle
                        {
                            Name = column.Name + "_Title",
                            Text = {Value = nameCol},
                            TypeOfComponent = "Col:" + column.Name
                        };
                        this.selectedCrossTab.ApplyFieldStyle(newTitle, true);
						this.selectedCrossTab.Components.Add(newTitle);
						hashComponents[newTitle] = newTitle;
					}
				}
			}

			// Every row gets a title, matched by Row: plus its position-based name; OrderRows
			// renames the titles after a removal so these matches still pair them with their rows.
			foreach (StiCrossRow row in nodesRows)
			{
				string type = "Row:" + row.Name;
				bool found = false;
				foreach (StiCrossTitle title in nodesRowTitles)
				{
					if (title.TypeOfComponent == type)
					{
						nodesRowTitles.Remove(title);
						found = true;
						hashComponents[title] = title;
						break;
					}
				}

				if (!found)
				{
					string rowNode = string.Empty;
					foreach (StiTreeViewItem node in this.tvRows.Items)
					{
						if (node.Tag == row)
						{
							rowNode = node.Header as string;
						}
					}

                    var title = new StiCrossTitle
                    {
                        Name = row.Name + "_Title",
                        Text = {Value = rowNode},
                        TypeOfComponent = "Row:" + row.Name
                    };
                    this.selectedCrossTab.ApplyFieldStyle(title, true);
					this.selectedCrossTab.Components.Add(title);
					hashComponents[title] = title;
				}
			}

			if (leftTitle == null)
			{
				if (withRows)
				{
					leftTitle = new StiCrossTitle
					{
						Name = this.selectedCrossTab.Name + "_LeftTitle"
					};

				    // A new left title shows the name of the selected source or business object,
				    // or is empty when neither is selected.
				    if (this.SelectedDataSource != null)
                    {
						leftTitle.Text.Value = this.SelectedDataSource.Name;
					}
					else if (this.SelectedBusinessObject != null)
					{
						leftTitle.Text.Value = this.SelectedBusinessObject.Name;
                    }
					else
					{
						leftTitle.Text.Value = string.Empty;
                    }

					leftTitle.TypeOfComponent = "LeftTitle";
					this.selectedCrossTab.ApplyFieldStyle(leftTitle, true);
					this.selectedCrossTab.Components.Add(leftTitle);				
					hashComponents[leftTitle] = leftTitle;
				}
			}
			else
			{
				if (withRows)
				{
					hashComponents[leftTitle] = leftTitle;
				}
			}

            // A new right title joins the column list texts, so columns Year and Month give Year,
            // Month. Code that changes the columns removes the right title through KillRightTitle
            // so it is rebuilt here with the current names.
            if (rightTitle == null)
            {
                if (withRows)
                {
                    string nameCol = string.Empty;
                    bool firstTime = true;

                    foreach (StiTreeViewItem node in this.tvColumns.Items)
                    {
                        if (!firstTime)
                        {
                            nameCol += ", ";
                        }
                        nameCol += node.Header as string;
                        firstTime = false;
                    }

                    var newTitle = new StiCrossTitle
                    {
                        Name = $"{this.selectedCrossTab.Name}_RightTitle",
                        Text = { Value = nameCol },
                        TypeOfComponent = "RightTitle"
                    };
                    rightTitle = newTitle;
                    this.selectedCrossTab.ApplyFieldStyle(rightTitle, true);
                    this.selectedCrossTab.Components.Add(rightTitle);
                    hashComponents[rightTitle] = rightTitle;
                }
            }
            else
            {
                if (withRows)
                {
                    hashComponents[rightTitle] = rightTitle;
                }
            }

            // The summary title is kept only when there are summaries and at least one axis has no
            // headers.
            bool withSummary = (((this.tvColumns.Items.Count == 0) ||
				(this.tvRows.Items.Count == 0)) &&
				(this.tvSummary.Items.Count > 0));

			if (summaryTitle == null)
			{
				if (withSummary)
				{
					string nameCol = string.Empty;
					bool firstTime = true;
					foreach (StiTreeViewItem node in this.tvSummary.Items)
					{
						if (!firstTime)
						{
							nameCol += ", ";
						}
						nameCol += node.Header as string;
						firstTime = false;
					}

					var newTitle = new StiCrossTitle
					{
						Name = $"{this.selectedCrossTab.Name}_SummaryTitle",
						Text = { Value = nameCol },
						TypeOfComponent = "SummaryTitle"
					};
					summaryTitle = newTitle;
					this.selectedCrossTab.ApplyFieldStyle(summaryTitle, true);
					this.selectedCrossTab.Components.Add(summaryTitle);
					hashComponents[summaryTitle] = summaryTitle;
				}
			}
			else
			{
				if (withSummary)
				{
					hashComponents[summaryTitle] = summaryTitle;
				}
			}
			#endregion

			// The index moves on only when the component is kept, because RemoveAt shifts the next
			// component into place j.
			int j = 0;
			while (j < this.selectedCrossTab.Components.Count)
			{
				StiComponent component = this.selectedCrossTab.Components[j];
				if (hashComponents[component] == null)
				{
					this.selectedCrossTab.Components.RemoveAt(j);
				}
				else
				{
					j++;
				}
			}
			RectangleM gridBounds = RectangleM.Empty;

			// BuildCross places each field on a grid and maps it to its cell in Cross.Fields;
			// cells then take the fields' text, and autosizing is limited to the page size.
			StiCrossTabHelper.BuildCross(this.selectedCrossTab, true);
			foreach (StiCrossField comp in this.selectedCrossTab.Components)
			{
				if (this.selectedCrossTab.CrossTabInfo.Cross.Fields[comp] is System.Drawing.Point)
				{
					System.Drawing.Point p = (System.Drawing.Point)this.selectedCrossTab.CrossTabInfo.Cross.Fields[comp];
					this.selectedCrossTab.CrossTabInfo.Cross.SetTextOfCell(p.X, p.Y, comp.CellText);
				}
			}

            this.selectedCrossTab.CrossTabInfo.Cross.MaxWidth = (decimal)this.selectedCrossTab.Page.Width;
			this.selectedCrossTab.CrossTabInfo.Cross.MaxHeight = (decimal)this.selectedCrossTab.Page.Height;

            this.selectedCrossTab.CrossTabInfo.Cross.DoAutoSize();

			// Totals of headers whose total is not visible are collected so their rectangles get
			// zero size below.
			Hashtable autosizeTotals = new Hashtable();
			foreach (StiCrossField comp in this.selectedCrossTab.Components)
			{
				var header = comp as StiCrossHeader;
				if (header != null &&
					!header.IsTotalVisible && header.Total != null)
				{
                    autosizeTotals[header.Total] = header.Total;
				}
			}

			decimal left;
            decimal top;
            // left and top are two HInch units converted into report units; fields are shifted by
            // multiples of them depending on their kind.
            left = this.selectedCrossTab.Report.Unit.ConvertFromHInches(2m);
			top = this.selectedCrossTab.Report.Unit.ConvertFromHInches(2m);

            foreach (StiCrossField comp in selectedCrossTab.Components)
			{
                if (selectedCrossTab.CrossTabInfo.Cross.Fields[comp] is System.Drawing.Point)
				{
                    System.Drawing.Point p = (System.Drawing.Point)this.selectedCrossTab.CrossTabInfo.Cross.Fields[comp];

                    RectangleM rect = this.selectedCrossTab.Report.Unit.ConvertToHInches(StiCrossTabHelper.GetCellRect(this.selectedCrossTab, p.X, p.Y));

					// gridBounds grows to the furthest cell edge in HInches, before the rectangle
					// is converted back to report units.
					gridBounds.Width = Math.Max(gridBounds.Width, rect.Right);
					gridBounds.Height = Math.Max(gridBounds.Height, rect.Bottom);
					rect = this.selectedCrossTab.Report.Unit.ConvertFromHInches(rect);

					if (autosizeTotals[comp] != null)
					{
						rect.Width = 0;
						rect.Height = 0;
					}

					decimal microLeft = 0;
					decimal microTop = 0;

					var title = comp as StiCrossTitle;

					if (title != null)
					{
						if (title.TypeOfComponent.StartsWith("LeftTitle"))
						{
							microLeft = 0;
							microTop = 0;
						}

						if (title.TypeOfComponent.StartsWith("RightTitle"))
						{
							microLeft = left;
							microTop = 0;
						}

                        // With neither rows nor columns, the column check runs second and wins,
                        // giving the summary title an offset of left and top.
                        if (title.TypeOfComponent.StartsWith("SummaryTitle"))
						{
							if (this.tvRows.Items.Count == 0)
							{
								microLeft = 0;
								microTop = top * 2;
							}
							if (this.tvColumns.Items.Count == 0)
							{
								microLeft = left;
								microTop = top;
							}
						}

						if (title.TypeOfComponent.StartsWith("Row:"))
						{
							microLeft = 0;
							microTop = top;
						}

						if (title.TypeOfComponent.StartsWith("Col:"))
						{
							microLeft = 0;
							microTop = top;
						}
					}

					var row = comp as StiCrossRow;
                    if (row != null)
                    {
                        microLeft = 0;
                        microTop = top * 2;
                    }

					var rowTotal = comp as StiCrossRowTotal;
                    if (rowTotal != null)
                    {
                        microLeft = 0;
                        microTop = top * 2;
                    }

					var column = comp as StiCrossColumn;
                    if (column != null)
                    {
                        microLeft = left;
                        microTop = top;
                    }

					var colTotal = comp as StiCrossColumnTotal;
                    if (colTotal != null)
                    {
                        microLeft = left;
                        microTop = top;
                    }

					var summary = comp as StiCrossSummary;
                    if (summary != null)
                    {
                        microLeft = left;
                        microTop = top * 2;
                    }

					var sumHeader = comp as StiCrossSummaryHeader;
                    if (sumHeader != null)
                    {
                        if (this.selectedCrossTab.SummaryDirection == StiSummaryDirection.LeftToRight)
                        {
                            microLeft = left;
                            microTop = top;
                        }
                        else
                        {
                            microLeft = 0;
                            microTop = top * 2;
                        }
                    }

                    rect.X += microLeft;
					rect.Y += microTop;

					comp.ClientRectangle = rect.ToRectangleD();
				}
			}

			// The summary direction button appears only with two or more summaries, and exactly
			// one direction image is shown, matching SummaryDirection.
			this.toolButtonSummaryDirection.Visibility = this.tvSummary.Items.Count > 1 ?
				System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

			this.imageSummaryDirectionHorizontal.Visibility = this.selectedCrossTab.SummaryDirection == StiSummaryDirection.LeftToRight ?
				System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

			this.imageSummaryDirectionVertical.Visibility = this.selectedCrossTab.SummaryDirection == StiSummaryDirection.UpToDown ?
				System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

			this.InvalidateCrossTab();
			this.UpdateButtons();
		}

		/// <summary>
		/// Removes the first right title so the next UpdateCrossTab creates it again from the
		/// current columns; the loop stops as soon as it removes one, so it doesn't keep
		/// enumerating a collection it has changed.
		/// </summary>
		private void KillRightTitle()
		{
			foreach (StiComponent c in this.selectedCrossTab.Components)
			{
				StiCrossTitle title = c as StiCrossTitle;
				if ((title != null) && title.TypeOfComponent.StartsWith("RightTitle"))
				{
					this.selectedCrossTab.Components.Remove(c);
					break;
				}
			}
		}

		/// <summary>
		/// Refills the columns tree for the current selection and expands its first root; BeginInit
		/// and EndInit group the changes into one update.
		/// </summary>
		private void BuildColumnsOfDataSourceOrBusinessObject()
		{
			this.tvDataSourceColumns.BeginInit();
			this.tvDataSourceColumns.Items.Clear();
			if (this.SelectedDataSource != null)
			{
				dataBuilder.BuildDataSource(this.SelectedDataSource, this.tvDataSourceColumns.Items, true);
				if (this.tvDataSourceColumns.Items.Count > 0)
				{
					((StiTreeViewItem)this.tvDataSourceColumns.Items[0]).IsExpanded = true;
				}
			}
			if (this.SelectedBusinessObject != null)
			{
                dataBuilder.BuildBusinessObject(this.SelectedBusinessObject, this.tvDataSourceColumns.Items, this.SelectedBusinessObject.Dictionary, true, true);
				if (this.tvDataSourceColumns.Items.Count > 0)
				{
					((StiTreeViewItem)this.tvDataSourceColumns.Items[0]).IsExpanded = true;
				}
			}
			this.tvDataSourceColumns.EndInit();
		}

		/// <summary>
		/// The copy methods below turn a field into another kind when it is dragged between lists
		/// or the axes are swapped. A summary turned into a row or column uses its Value as both
		/// Value and DisplayValue.
		/// </summary>
		private StiCrossHeader CopySummaryToRow(StiCrossSummary field)
		{
			var row = new StiCrossRow();

			this.CopyFieldToField(row, field);

			row.DisplayValue.Value = row.Value.Value = field.Value.Value;

			return row;
		}

		private StiCrossHeader CopySummaryToColumn(StiCrossSummary field)
		{
			var column = new StiCrossColumn();

			this.CopyFieldToField(column, field);

			column.DisplayValue.Value = column.Value.Value = field.Value.Value;

			return column;
		}

		/// <summary>
		/// A header becomes a summary that keeps only its Value; DisplayValue and the header's
		/// total are not carried over.
		/// </summary>
		private StiCrossSummary CopyHeaderToSummary(StiCrossHeader header)
		{
			var summary = new StiCrossSummary();

			this.CopyFieldToField(summary, header);

			summary.Value.Value = header.Value.Value;

			return summary;
		}

		private StiCrossColumn CopyRowToColumn(StiCrossRow row)
		{
			var column = new StiCrossColumn();
			
			this.CopyFieldToField(column, row);

			column.Value.Value = row.Value.Value;
			column.DisplayValue.Value = row.DisplayValue.Value;

			return column;
		}

		private StiCrossRow CopyColumnToRow(StiCrossColumn column)
		{
			var row = new StiCrossRow();

			this.CopyFieldToField(row, column);

			row.Value.Value = column.Value.Value;
			row.DisplayValue.Value = column.DisplayValue.Value;

			return row;
		}

		/// <summary>
		/// Totals keep their text when converted; CopyFieldToField also keeps their Guid.
		/// </summary>
		private StiCrossColumnTotal CopyRowTotalToColumnTotal(StiCrossRowTotal row)
		{
            var total = new StiCrossColumnTotal();

			this.CopyFieldToField(total, row);

			total.Text.Value = row.Text.Value;

			return total;
		}

		private StiCrossRowTotal CopyColumnTotalToRowTotal(StiCrossColumnTotal column)
		{
            var total = new StiCrossRowTotal();

			this.CopyFieldToField(total, column);
			total.Text.Value = column.Text.Value;
			return total;
		}

		/// <summary>
		/// Copies identity and look from one field to another. Name, Alias and Guid carry over, so
		/// totals and CreatedTotals entries keyed by the Guid still match. Style objects are
		/// cloned, so the two fields don't share a border, brush or font. Header settings are
		/// copied only when both fields are headers.
		/// </summary>
		private void CopyFieldToField(StiCrossField dest, StiCrossField source)
		{
			dest.Name = source.Name;
			dest.Alias = source.Alias;
			dest.Guid = source.Guid;

			dest.Border = (StiBorder)source.Border.Clone();
			dest.Brush = (StiBrush)source.Brush.Clone();
			dest.Font = (System.Drawing.Font)source.Font.Clone();
            dest.TextFormat = (StiFormatService)source.TextFormat.Clone();
			dest.TextBrush = (StiBrush)source.TextBrush.Clone();
			dest.TextOptions = (StiTextOptions)source.TextOptions.Clone();

			if (source is StiCrossHeader && dest is StiCrossHeader)
			{
				((StiCrossHeader)dest).ShowTotal = ((StiCrossHeader)source).ShowTotal;
				((StiCrossHeader)dest).SortDirection = ((StiCrossHeader)source).SortDirection;
				((StiCrossHeader)dest).SortType = ((StiCrossHeader)source).SortType;
				((StiCrossHeader)dest).PrintOnAllPages = ((StiCrossHeader)source).PrintOnAllPages;
			}
			dest.HorAlignment = source.HorAlignment;
			dest.VertAlignment = source.VertAlignment;
		}

		/// <summary>
		/// When the column has a total, it is replaced by a row total copy, and the new row is
		/// linked to it. The copy keeps the old Guid, so the row's TotalGuid ends up with the same
		/// value the column had.
		/// </summary>
		private void ConvertColumnTotal(StiCrossColumn sourceColumn, StiCrossRow destRow)
		{
			if (sourceColumn.TotalGuid != null)
			{
				StiCrossColumnTotal total = sourceColumn.Total as StiCrossColumnTotal;
				this.selectedCrossTab.Components.Remove(total);

				var rowTotal = this.CopyColumnTotalToRowTotal(total);
				this.selectedCrossTab.Components.Add(rowTotal);

				destRow.TotalGuid = rowTotal.Guid;
			}
		}

		private void ConvertRowTotal(StiCrossRow sourceRow, StiCrossColumn destColumn)
		{
			if (sourceRow.TotalGuid != null)
			{
				StiCrossRowTotal total = sourceRow.Total as StiCrossRowTotal;
				this.selectedCrossTab.Components.Remove(total);

				var colTotal = this.CopyRowTotalToColumnTotal(total);
				this.selectedCrossTab.Components.Add(colTotal);

				destColumn.TotalGuid = colTotal.Guid;
			}
		}

		/// <summary>
		/// Sizes the preview to the furthest paint rectangle edge plus 10 and asks it to lay out
		/// and redraw.
		/// </summary>
		private void InvalidateCrossTab()
		{
			double width = 0;
			double height = 0;
			foreach (StiComponent comp in this.selectedCrossTab.Components)
			{
                RectangleD paintRect = comp.GetPaintRectangle(true, false);
				width = Math.Max(paintRect.Right, width);
				height = Math.Max(paintRect.Bottom, height);
			}

			this.pnCrossGrid.Width = width + 10;
			this.pnCrossGrid.Height = height + 10;
            this.pnCrossGrid.InvalidateArrange();
			this.pnCrossGrid.InvalidateVisual();
		}

		/// <summary>
		/// Renames every row, its title and its total by list position after a removal, so the
		/// title names UpdateCrossTab matches on still fit. With rows 1 to 3, removing row 1 makes
		/// the old row 2 Name_Row1 and its title type Row:Name_Row1.
		/// </summary>
		private void OrderRows()
		{
			int index = 1;

			foreach (StiTreeViewItem node in this.tvRows.Items)
			{
                var crossRow = (StiCrossRow)node.Tag;

                var crossRowTitle = crossRow.GetCrossRowTitle();
                var crossRowTotal = crossRow.GetCrossRowTotal();

                crossRow.Name = $"{this.selectedCrossTab.Name}_Row{index}";

                if (crossRowTitle != null)
				{
                    crossRowTitle.Name = $"{crossRow.Name}_Title";
                    crossRowTitle.TypeOfComponent = $"Row:{crossRow.Name}";
				}

                if (crossRowTotal != null)
				{
					crossRowTotal.Name = $"{this.selectedCrossTab.Name}_RowTotal{index}";
				}

				index ++;
			}
		}

        #region Events
        /// <summary>
        /// Runs once, because it detaches itself. It fills the data pages, hands the report to both
        /// filter controls, builds the columns tree and opens the requested start page. For Sort
        /// and Filters, the business object page is used when the data-source page is hidden;
        /// DataRelation does nothing in business object mode.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
		{
			e.Handled = true;

			this.Loaded -= new RoutedEventHandler(this.OnWindowLoaded);

			this.BuildWizard();
			this.Localize();

			this.filtersDataSourceControl.Report = selectedCrossTab.Report;
			this.filtersBusinessObjectControl.Report = selectedCrossTab.Report;

            this.BuildColumnsOfDataSourceOrBusinessObject();

			if (startTab != null)
			{
				this.pageData.IsChecked = true;
                switch (startTab.Value)
                {
                    case StartTab.DataSource:
                        this.pageDataSource.IsSelected = true;
                        break;

                    case StartTab.DataRelation:
                        if (this.pageDataSourceDataRelation.Visibility == Visibility.Visible)
                        {
                            this.pageDataSourceDataRelation.IsSelected = true;
                        }
                        break;

                    case StartTab.Sort:
                        if (this.pageDataSourceSort.Visibility == Visibility.Visible)
                        {
                            this.pageDataSourceSort.IsSelected = true;
                        }
                        else
                        {
                            this.pageBusinessObjectSort.IsSelected = true;
                        }
                        break;

                    case StartTab.Filters:
                        if (this.pageDataSourceFilters.Visibility == Visibility.Visible)
                        {
                            this.pageDataSourceFilters.IsSelected = true;
                        }
                        else
                        {
                            this.pageBusinessObjectFilters.IsSelected = true;
                        }
                        break;
                }
			}

            designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = null;
        }

		/// <summary>
		/// Runs however the window closes, whether through OK, Cancel or Escape, and undoes what
		/// the constructor did to the designer's property panel.
		/// </summary>
		private void OnWndClosed(object sender, EventArgs e)
		{
            designerControl.PropertiesPanelService.propertyGridShell.IsMainPropertyGrid = true;
		    designerControl.Unlock(this.windowState);
		}

		private void OnWindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}

		/// <summary>
		/// Selecting in one list clears the selection in the other two; their handlers then see a
		/// null SelectedItem and return. Only this field is then marked selected in the clone and
		/// shown in the property panel. The row and summary handlers work the same way.
		/// </summary>
		private void tvColumnsSelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
		{
			if (this.tvColumns.SelectedItem == null) 
				return;

			if (this.tvRows.SelectedItem != null)
			{
                ((StiTreeViewItem)this.tvRows.SelectedItem).IsSelected = false; 
			}

			if (this.tvSummary.SelectedItem != null)
			{
				((StiTreeViewItem)this.tvSummary.SelectedItem).IsSelected = false;
			}

			this.selectedCrossTab.ResetSelection();

			this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = ((StiTreeViewItem)this.tvColumns.SelectedItem).Tag;
			StiComponent c = ((StiTreeViewItem)this.tvColumns.SelectedItem).Tag as StiComponent;
			c.IsSelected = true;

			this.InvalidateCrossTab();
			this.UpdateButtons();
		}

		private void tvRowsSelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
		{
			e.Handled = true;

			if (this.tvRows.SelectedItem == null) 
				return;

			if (this.tvColumns.SelectedItem != null)
			{
				((StiTreeViewItem)this.tvColumns.SelectedItem).IsSelected = false; 
			}

			if (this.tvSummary.SelectedItem != null)
			{
				((StiTreeViewItem)this.tvSummary.SelectedItem).IsSelected = false;
			}

			this.selectedCrossTab.ResetSelection();

			this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = ((StiTreeViewItem)this.tvRows.SelectedItem).Tag;
			StiComponent c = ((StiTreeViewItem)this.tvRows.SelectedItem).Tag as StiComponent;
			c.IsSelected = true;

			this.InvalidateCrossTab();
			this.UpdateButtons();
		}

		private void tvSummarySelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
		{
			if (this.tvSummary.SelectedItem == null)
				return;

			if (this.tvColumns.SelectedItem != null)
			{
                ((StiTreeViewItem)this.tvColumns.SelectedItem).IsSelected = false;
			}

			if (this.tvRows.SelectedItem != null)
			{
                ((StiTreeViewItem)this.tvRows.SelectedItem).IsSelected = false;
			}

			this.selectedCrossTab.ResetSelection();

			this.designerControl.PropertiesPanelService.propertyGridShell.SelectedObject = ((StiTreeViewItem)this.tvSummary.SelectedItem).Tag;
			StiComponent c = ((StiTreeViewItem)this.tvSummary.SelectedItem).Tag as StiComponent;
			c.IsSelected = true;

			this.InvalidateCrossTab();
			this.UpdateButtons();
		}

		/// <summary>
		/// Swaps the axes: columns become rows and rows become columns, each through a new field of
		/// the other kind with its total converted. The new rows are held aside until the old rows
		/// have been read and the list cleared. For example, columns A and B with row C give rows A
		/// and B and column C.
		/// </summary>
		private void buttonSwapClick(object sender, System.Windows.RoutedEventArgs e)
		{
            var rowNodes = new List<StiCrossRow>();

			#region Columns
			foreach (StiTreeViewItem node in this.tvColumns.Items)
			{
				StiCrossColumn column = node.Tag as StiCrossColumn;

				var row = this.CopyColumnToRow(column);
                rowNodes.Add(row);

				this.ConvertColumnTotal(column, row);
			}

            this.tvColumns.Items.Clear();
			#endregion

			#region Rows
			foreach (StiTreeViewItem node in this.tvRows.Items)
			{
                var row = (StiCrossRow)node.Tag;

				var column = this.CopyRowToColumn(row);
                var rowItem = new StiTreeViewItem
                {
                    Header = column.Alias,
                    Tag = column
                };

				this.tvColumns.Items.Add(rowItem);

				this.ConvertRowTotal(row, column);
			}

            this.tvRows.Items.Clear();
            this.KillRightTitle();
			#endregion

			#region Rows
			foreach (StiCrossRow row in rowNodes)
			{
                var rowItem = new StiTreeViewItem
                {
                    Header = row.Alias,
                    Tag = row
                };

				this.tvRows.Items.Add(rowItem);
			}
            #endregion

            this.UpdateCrossTab();
		}

		/// <summary>
		/// Moves the selected item up one place and keeps it selected. UpdateSummaryButtons enables
		/// Up only when a non-first item is selected; the other move handlers rely on the same
		/// checks.
		/// </summary>
		private void tbUpSummary_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            var rowItem = (StiTreeViewItem)this.tvSummary.SelectedItem;
            int index = this.tvSummary.Items.IndexOf(rowItem);
			this.tvSummary.Items.Remove(rowItem);

			this.tvSummary.Items.Insert(index - 1, rowItem);
			((StiTreeViewItem)this.tvSummary.Items[index - 1]).IsSelected = true;
			
			this.UpdateCrossTab();
		}

		private void tbUpRow_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            var rowItem = (StiTreeViewItem)this.tvRows.SelectedItem;
            int index = this.tvRows.Items.IndexOf(rowItem);
            this.tvRows.Items.Remove(rowItem);

			this.tvRows.Items.Insert(index - 1, rowItem);
			((StiTreeViewItem)this.tvRows.Items[index - 1]).IsSelected = true;

			UpdateCrossTab();
		}

		/// <summary>
		/// Removes the row together with its title and total, renumbers the remaining rows with
		/// OrderRows so their titles still match, and rebuilds.
		/// </summary>
		private void tbRemoveRow_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            if (this.tvRows.Items.Count > 0 && this.tvRows.SelectedItem != null)
			{
                var rowItem = (StiTreeViewItem)this.tvRows.SelectedItem;
				this.tvRows.Items.Remove(rowItem);

				StiCrossRow row = rowItem.Tag as StiCrossRow;
				StiCrossTitle title = row.GetCrossRowTitle();
				StiCrossRowTotal total = row.GetCrossRowTotal();

				if (this.selectedCrossTab.Components.Contains(row))
				{
					this.selectedCrossTab.Components.Remove(row);
				}

				if ((title != null) && this.selectedCrossTab.Components.Contains(title))
				{
					this.selectedCrossTab.Components.Remove(title);
				}

				if ((total != null) && this.selectedCrossTab.Components.Contains(total))
				{
					this.selectedCrossTab.Components.Remove(total);
				}

				this.OrderRows();
				this.UpdateCrossTab();
			}
		}

		private void tbDownRow_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            var rowItem = (StiTreeViewItem)this.tvRows.SelectedItem;
            int index = this.tvRows.Items.IndexOf(rowItem);
			this.tvRows.Items.Remove(rowItem);

			this.tvRows.Items.Insert(index + 1, rowItem);
			((StiTreeViewItem)this.tvRows.Items[index + 1]).IsSelected = true;

			this.UpdateCrossTab();
		}

		private void tbDownSummary_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            var rowItem = (StiTreeViewItem)this.tvSummary.SelectedItem;
            int index = this.tvSummary.Items.IndexOf(rowItem);
			this.tvSummary.Items.Remove(rowItem);

			this.tvSummary.Items.Insert(index + 1, rowItem);
			((StiTreeViewItem)this.tvSummary.Items[index + 1]).IsSelected = true;

			this.UpdateCrossTab();
		}

		/// <summary>
		/// Removing the node is enough here: UpdateCrossTab prunes the summary's component because
		/// it is no longer reached from the lists.
		/// </summary>
		private void tbRemoveSummary_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            if (this.tvSummary.Items.Count > 0)
			{
				this.tvSummary.Items.Remove(this.tvSummary.SelectedItem);

                this.UpdateCrossTab();
            }
		}

		private void tbUpColumn_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            var rowItem = (StiTreeViewItem)this.tvColumns.SelectedItem;
            int index = this.tvColumns.Items.IndexOf(rowItem);
			this.tvColumns.Items.Remove(rowItem);

			this.tvColumns.Items.Insert(index - 1, rowItem);
			((StiTreeViewItem)this.tvColumns.Items[index - 1]).IsSelected = true;

			this.UpdateCrossTab();
		}

		private void tbDownColumn_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            var rowItem = (StiTreeViewItem)this.tvColumns.SelectedItem;
            int index = this.tvColumns.Items.IndexOf(rowItem);
			this.tvColumns.Items.Remove(rowItem);

			this.tvColumns.Items.Insert(index + 1, rowItem);
			((StiTreeViewItem)this.tvColumns.Items[index + 1]).IsSelected = true;

			this.UpdateCrossTab();
		}

		/// <summary>
		/// The right title lists column names, so it is removed to be rebuilt from the remaining
		/// columns.
		/// </summary>
		private void tbRemoveColumn_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            if (this.tvColumns.Items.Count > 0)
			{
				this.tvColumns.Items.Remove(this.tvColumns.SelectedItem);

				this.KillRightTitle();
                this.UpdateCrossTab();
            }
		}

		/// <summary>
		/// Delete in each list goes through the matching remove button handler, which doesn't use
		/// its sender.
		/// </summary>
		private void tvRowsKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == Key.Delete)
			{
				e.Handled = true;
				this.tbRemoveRow_Click(null, new System.Windows.RoutedEventArgs());
			}
		}

		private void tvColumnsKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == Key.Delete)
			{
				e.Handled = true;
				this.tbRemoveColumn_Click(null, new System.Windows.RoutedEventArgs());
			}
		}

		private void tvSummaryKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == Key.Delete)
			{
				e.Handled = true;
				this.tbRemoveSummary_Click(null, new System.Windows.RoutedEventArgs());
			}
		}

		/// <summary>
		/// Flips between left-to-right and up-to-down; UpdateCrossTab repositions the summary
		/// headers and swaps the direction image.
		/// </summary>
		private void toolButtonSummaryDirectionClick(object sender, System.Windows.RoutedEventArgs e)
		{
			if (this.selectedCrossTab.SummaryDirection == StiSummaryDirection.LeftToRight)
			{
				this.selectedCrossTab.SummaryDirection = StiSummaryDirection.UpToDown;
			}
			else
			{
				this.selectedCrossTab.SummaryDirection = StiSummaryDirection.LeftToRight;
			}

			this.UpdateCrossTab();
		}

		private void buttonCancelClick(object sender, System.Windows.RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The undo state is saved before anything is written to the cross-tab. The data settings
		/// are then saved and the layout rebuilt once more. The clone's direction, style and
		/// components replace the original's, and the window closes through ResDialogResult before
		/// the original is selected and redrawn.
		/// </summary>
		private void buttonOKClick(object sender, System.Windows.RoutedEventArgs e)
		{
            if (designerControl.Report != null)
            {
                designerControl.Report.IsModified = true;
            }
			this.designerControl.UndoRedoSave(StiLocalization.Get("Components", "StiDataBand"), true);

			this.SaveData();
			this.UpdateCrossTab();

            this.crossTab.SummaryDirection = this.selectedCrossTab.SummaryDirection;
            this.crossTab.Components.Clear();
			this.crossTab.CrossTabStyleIndex = this.selectedCrossTab.CrossTabStyleIndex;
			this.crossTab.CrossTabStyle = this.selectedCrossTab.CrossTabStyle;
            this.crossTab.Components.AddRange(this.selectedCrossTab.Components);

			this.ResDialogResult = true;

            this.crossTab.SelectAll();
            designerControl.SimpleRedrawAddedComponents();
		}

        #region Events.DragDrop and Resize
        /// <summary>
        /// Records where a left-button press started so a drag can be detected.
        /// </summary>
        private void TreeViewMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.ChangedButton == MouseButton.Left)
			{
				StiTreeView tv = sender as StiTreeView;
				this.lastMouseDown = e.GetPosition(tv);
				this.UpdatePropertyGrid();
			}
		}

		/// <summary>
		/// A drag starts only once the pointer has moved past the system drag distance. Presses
		/// within a scroll bar button's width of the right edge are ignored, and from
		/// tvDataSourceColumns only data column nodes can be dragged. The dragged data is the
		/// tree's selected item.
		/// </summary>
		private void TreeViewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				System.Windows.Point currentPosition = e.GetPosition(sender as StiTreeView);
				if ((Math.Abs(currentPosition.X - this.lastMouseDown.X) > SystemParameters.MinimumHorizontalDragDistance) ||
					(Math.Abs(currentPosition.Y - this.lastMouseDown.Y) > SystemParameters.MinimumVerticalDragDistance))
				{
					StiTreeView tv = sender as StiTreeView;

					if (tv.ActualWidth - SystemParameters.HorizontalScrollBarButtonWidth - 2 < currentPosition.X)
					{
						return;
					}

					if (e.LeftButton == MouseButtonState.Pressed &&
						tv.SelectedItem != null && ((StiTreeViewItem)tv.SelectedItem).Tag != null)
					{					
						if (tv == this.tvDataSourceColumns)
						{
							StiDataColumn dataColumn = ((tv.SelectedItem as StiTreeViewItem).Tag as StiDataColumn);
							if (dataColumn == null) return;
						}

						sourceTreeView = tv;
						System.Windows.DragDrop.DoDragDrop(tv, tv.SelectedItem, System.Windows.DragDropEffects.Move);
					}
				}
			}
		}

		/// <summary>
		/// Every list accepts the drag as a move. Except in the columns tree, the item under the
		/// pointer is selected to show where the field will land.
		/// </summary>
		private void TreeViewCheckDropTarget(object sender, System.Windows.DragEventArgs e)
		{
			e.Effects = System.Windows.DragDropEffects.Move;

			StiTreeView tv = sender as StiTreeView;
			if (tv != this.tvDataSourceColumns)
			{
				var itemCont = e.Source as StiTreeViewItem;
				if (itemCont != null)
					itemCont.IsSelected = true;
			}
			e.Handled = true;
		}

		/// <summary>
		/// Handles a drop on any of the four trees. An item whose Tag is not a cross-tab field
		/// comes from the columns tree and becomes a new column, row or summary, with its node text
		/// as Alias and its path expression as value. A field moved between lists is converted to
		/// the target's kind; inside one list the same field object is reused, so the drop just
		/// reorders.
		/// </summary>
		private void TreeViewDrop(object sender, System.Windows.DragEventArgs e)
		{
			e.Effects = System.Windows.DragDropEffects.None;
			e.Handled = true;

			StiTreeView tv = sender as StiTreeView;

			bool dragFromList = false;
			StiTreeViewItem itemDrag = e.Data.GetData(typeof(NodeTreeViewItem)) as StiTreeViewItem;
			if (itemDrag == null)
			{
				itemDrag = e.Data.GetData(typeof(StiTreeViewItem)) as StiTreeViewItem;
			}
			if (itemDrag == null)
			{
				itemDrag = e.Data.GetData(typeof(StiTreeViewItem)) as StiTreeViewItem;
			}

			StiCrossField newField = itemDrag.Tag as StiCrossField;
			if (newField == null)
			{
				dragFromList = true;
                if (tv == this.tvColumns)
                {
                    var newColumn = new StiCrossColumn
                    {
                        Alias = StiTreeViewHelper.GetTextFromNode(itemDrag)
                    };
                    newColumn.DisplayValue.Value = newColumn.Value.Value = this.GetColumn();
                    newField = newColumn;
                }
                else if (tv == this.tvRows)
				{
					var newRow = new StiCrossRow
					{
						Alias = StiTreeViewHelper.GetTextFromNode(itemDrag)
					};
					newRow.DisplayValue.Value = newRow.Value.Value = this.GetColumn();
					newField = newRow;
				}
                else if (tv == this.tvSummary)
				{
					var newSummary = new StiCrossSummary
					{
						Alias = StiTreeViewHelper.GetTextFromNode(itemDrag)
					};
					newSummary.Value.Value = this.GetColumn();
					newField = newSummary;
				}
			}
			this.selectedCrossTab.ApplyFieldStyle(newField, true);

			// The dragged item leaves its old list. When the target is the columns tree nothing is
			// added back, so dropping a field there removes it after the final UpdateCrossTab.
			if (sourceTreeView != null && sourceTreeView != this.tvDataSourceColumns)
			{
				sourceTreeView.Items.Remove(itemDrag);
            }

			if (tv != this.tvDataSourceColumns)
			{
				if (!dragFromList)
				{
					if (sourceTreeView != tv)
					{
                        if (newField is StiCrossSummary && tv == this.tvRows)
						{
							newField = this.CopySummaryToRow(newField as StiCrossSummary);
						}
                        else if (newField is StiCrossSummary && tv == this.tvColumns)
						{
							newField = this.CopySummaryToColumn(newField as StiCrossSummary);
						}
						else if (newField is StiCrossHeader)
						{
                            if (tv == this.tvSummary)
							{
								newField = this.CopyHeaderToSummary(newField as StiCrossHeader);
							}
                            if (tv == this.tvRows)
							{
								var newRow = this.CopyColumnToRow(newField as StiCrossColumn);
                                this.ConvertColumnTotal(newField as StiCrossColumn, newRow);
                                newField = newRow;
							}
                            if (tv == this.tvColumns)
							{
								var newColumn = this.CopyRowToColumn(newField as StiCrossRow);
                                this.ConvertRowTotal(newField as StiCrossRow, newColumn);
                                newField = newColumn;
                            }
                        }
					}
				}

				this.selectedCrossTab.ResetSelection();
				newField.IsSelected = true;
				this.UpdatePropertyGrid();

				var item = e.Source as StiTreeViewItem;
				var newItem = new StiTreeViewItem
				{
					Header = StiTreeViewHelper.GetTextFromNode(itemDrag),
					Tag = newField
				};

				// Dropping on the upper half of an item inserts before it, on the lower half after
				// it. With a 20-unit-high item at index 2, a drop at Y 15 inserts at index 3; with
				// no item under the pointer the new item is appended.
				if (item != null)
				{
					var pos = e.GetPosition(item);
					int index = tv.Items.IndexOf(item);

					if (pos.Y < item.ActualHeight / 2)
					{
						if (index < 0)
							index = 0;
					}
					else
					{
						index++;
						if (index > tv.Items.Count)
							index = tv.Items.Count;
					}

					tv.Items.Insert(index, newItem);
				}
				else
					tv.Items.Add(newItem);

				newItem.IsSelected = true;
				this.KillRightTitle();
			}
            this.UpdateCrossTab();
        }
        #endregion

        /// <summary>
        /// Hit-tests the current cursor position, in preview coordinates shifted by 4, against each
        /// field's rectangle; the first hit wins. Shift toggles that field's selection, otherwise
        /// it becomes the only selected field. A click on empty space clears the selection unless
        /// Ctrl is held.
        /// </summary>
        private void pnCrossGrid_MouseDown(object sender, MouseButtonEventArgs e)
		{
			foreach (StiCrossField comp in this.selectedCrossTab.Components)
			{
				RectangleD rect = this.selectedCrossTab.Report.Unit.ConvertToHInches(comp.ClientRectangle);

				var compRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);
				var pt = new System.Windows.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
				pt = this.pnCrossGrid.PointFromScreen(pt);
				pt.X -= 4;
				pt.Y -= 4;

				if (compRect.Contains(pt.X, pt.Y)) // There is a point on the control
				{
					if ((Keyboard.Modifiers & ModifierKeys.Shift) > 0)
					{
						comp.Invert();
					}
					else
					{
						this.selectedCrossTab.ResetSelection();
						comp.IsSelected = true;
					}

					this.InvalidateCrossTab();
					this.UpdatePropertyGrid();
					return;
				}
			}
			if ((Keyboard.Modifiers & ModifierKeys.Control) == 0)
			{
                this.selectedCrossTab.ResetSelection();
			}
            this.InvalidateCrossTab();
            this.UpdatePropertyGrid();
		}
        #endregion

        /// <summary>
        /// Fills data nodes on expand, with the same body as tvData1_Expanded, which is the handler
        /// the constructor attaches to tvDataSourceColumns.
        /// </summary>
        private void tvData_Expanded(object sender, System.Windows.RoutedEventArgs e)
        {
            var item = e.OriginalSource as StiTreeViewItem;
            object tag = item.Tag;
            if (tag != null)
            {
                if (tag is StiDataSource || tag is StiBusinessObject || 
                    tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo)
                {
                    this.dataBuilder.ExpandedDataObject(item, true, true);
                }
            }
        }

		private void tvData1_Expanded(object sender, System.Windows.RoutedEventArgs e)
		{
			var item = e.OriginalSource as StiTreeViewItem;
			object tag = item.Tag;
			if (tag != null)
			{
				if (tag is StiDataSource || tag is StiBusinessObject ||
					tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo)
				{
					dataBuilder.ExpandedDataObject(item, true, true);
				}
			}
		}

		/// <summary>
		/// Collapsing a source, business object or relation node, or a DataSources or
		/// BusinessObjects root node (marked by InternalTag), swaps its children for a placeholder,
		/// so the next expand builds them again. When InternalTag holds anything else, Tag is not
		/// checked and the children stay.
		/// </summary>
		private void tvData_Collapsed(object sender, System.Windows.RoutedEventArgs e)
		{
			bool forCollapssed = false;
			var item = e.OriginalSource as StiTreeViewItem;
			object tag = item.InternalTag;
			if (tag != null)
			{
                var str = tag as string;
                if (str != null && (str == "DataSources" || str == "BusinessObjects"))
				{
					forCollapssed = true;
				}
			}
			else
			{
				tag = item.Tag;
				if (tag != null)
				{
					if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
					{
						forCollapssed = true;
					}
				}
			}
			if (forCollapssed)
			{
				item.Items.Clear();
				var child = new StiEmptyTreeViewItem();
				item.Items.Add(child);
			}
		}
    }
}
