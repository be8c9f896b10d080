/*
 * Edits how a report component in the designer gets its data: the data source or business object
 * that feeds it, the CountData value of data bands, the parent relation, the master component, the
 * sort order and the filters. Setting Component builds a tree or child control for each tab and
 * hides any tab that the component's interfaces or the designer options rule out. The selection in
 * the data source tree then decides whether the data source or the business object sort and filter
 * tabs are shown. SaveData records an undo step and then writes the selections back into the
 * component. A 500 ms dispatcher timer keeps the tab markers in step with the current choices and
 * stops when the control unloads.
 */
using Stimulsoft.Base;
using ObtaFen.Images;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using ObtaFen.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report;
using ObtaFen.Components;
using ObtaFen.Helpers;

namespace ObtaFen.Components
{
	/// <summary>
	/// Interaction logic for StiDataSelectionControl.xaml.
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class StiDataSelectionControl : UserControl
	{
		#region enum StartTab
		public enum StartTab
		{
			DataSource,
			DataRelation,
			MasterComponent,
			Sort,
			Filters
		}
		#endregion

		#region Fields
		/// <summary>
		/// Fires every 500 ms from construction until Unloaded and refreshes the tab markers from
		/// the current selections.
		/// </summary>
		DispatcherTimer timerCheckMarkers;

		/// <summary>
		/// Designer host that opens the new data source, business object and relation dialogs. It
		/// is also handed to the four sort and filter child controls.
		/// </summary>
		private StiDesignerControl designerControl;
		/// <summary>
		/// Relation the component held when Build ran. BuildDataRelations reselects it each time it
		/// refills the relation tree.
		/// </summary>
		private StiDataRelation selectedRelation;
		/// <summary>
		/// Relations listed in the relation tree. It is replaced on every BuildDataRelations call.
		/// </summary>
		private StiDataRelationsCollection relations;
		/// <summary>
		/// Builds the business object nodes and fills data nodes lazily when they are expanded.
		/// </summary>
		private StiWpfDataBuilderEx builder;
		/// <summary>
		/// Component being edited. All typed views below are casts of it and are null when it lacks
		/// that interface.
		/// </summary>
		private StiComponent component;
		#endregion

		#region Properties

        /// <summary>
        /// Assigning a non-null component builds every tab, relocalizes and hands the report to
        /// both filter controls. Assigning null only clears the field and leaves the UI as it was.
        /// </summary>
        public StiComponent Component
        {
            get
            {
                return this.component;
            }
            set
            {
                this.component = value;

				if (value != null)
				{
					this.Build();
					this.Localize();

					this.filtersDataSourceControl.Report = this.Report;
					this.filtersBusinessObjectControl.Report = this.Report;
				}
			}
        }

		/// <summary>
		/// Reached through the component's page, so it needs a component that sits on a page.
		/// </summary>
		StiReport Report => this.component.Page.Report;

		/// <summary>
		/// Gets an object of IBusinessObject type.
		/// </summary>
		IStiBusinessObject BusinessObject => this.component as IStiBusinessObject;

		/// <summary>
		/// Gets an object of IDataSource type.
		/// </summary>
		IStiDataSource DataSource => this.component as IStiDataSource;

		/// <summary>
		/// Gets a value which indicates an object of IFilter type.
		/// </summary>
		IStiFilter Filter => this.component as IStiFilter;

		/// <summary>
		/// Gets a value which indicates an object of IDataRelation type.
		/// </summary>
		IStiDataRelation DataRelation => this.component as IStiDataRelation;

		/// <summary>
		/// Gets a value which indicates an object of IMasterComponent type.
		/// </summary>
		IStiMasterComponent MasterComponent => this.component as IStiMasterComponent;

		/// <summary>
		/// Gets a value which indicates an object of IStiSort type.
		/// </summary>
		IStiSort Sort => this.component as IStiSort;
    #endregion

		/// <summary>
		/// Sets tab and button captions from the localization tables. Colons and a trailing "..."
		/// are stripped from strings that were written as menu or label text, so they read as
		/// button captions.
		/// </summary>
		public void Localize()
		{
			this.pageDataSourceLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "DataSource");
			this.pageDataSourceDataRelationLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Relation");
			this.pageDataSourceMasterComponentLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "MasterComponent");
			this.pageDataSourceSortLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Sort");
			this.pageDataSourceFiltersLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Filters");
			this.pageBusinessObjectSortLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Sort");
			this.pageBusinessObjectFiltersLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Filters");

			this.labelCountData.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "LabelCountData").Replace(":", "");
			this.buttonNewDataSource.Content = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew").Replace(":", "");
			this.buttonNewBusinessObject.Content = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew").Replace("...", string.Empty).Replace(":", "");
			this.buttonNewDataRelation.Content = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "RelationNew").Replace(":", "");

			this.labelDataSourceEmptyData.Text = Stimulsoft.Base.Localization.Loc.GetMain("NoElements");
			this.labelDataRelationEmptyData.Text = Stimulsoft.Base.Localization.Loc.GetMain("NoElements");
			this.labelMasterComponentEmptyData.Text = Stimulsoft.Base.Localization.Loc.GetMain("NoElements");
		}

		/// <summary>
		/// The empty-state panels get grayscale medium icons, and each tab header gets a small task
		/// icon.
		/// </summary>
		private void DoScaling()
		{
			this.imageDataSourceEmptyData.Source = Stimulsoft.Controls.Wpf.Helpers.StiGrayScaleImageHelper.Convert(StiDesignerWpfImages.Actions.Dictionary(StiImageSize.Medium));
			this.imageDataRelationEmptyData.Source = Stimulsoft.Controls.Wpf.Helpers.StiGrayScaleImageHelper.Convert(StiDesignerWpfImages.Actions.Dictionary(StiImageSize.Medium));
			this.imageMasterComponentEmptyData.Source = Stimulsoft.Controls.Wpf.Helpers.StiGrayScaleImageHelper.Convert(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Toolbox.DataBand(StiImageSize.Medium));

			Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.DataFilters(StiImageSize.Small), this.pageBusinessObjectFiltersImage);
			Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.DataDataSource(StiImageSize.Small), this.pageDataSourceImage);
			Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.DataMasterComponent(StiImageSize.Small), this.pageDataSourceMasterComponentImage);
			Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.DataRelation(StiImageSize.Small), this.pageDataSourceDataRelationImage);
			Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.DataSort(StiImageSize.Small), this.pageDataSourceSortImage);
			Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.DataFilters(StiImageSize.Small), this.pageDataSourceFiltersImage);
			Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.DataFilters(StiImageSize.Small), this.pageBusinessObjectSortImage);
		}

		/// <summary>
		/// Fills the data source tree with a "not assigned" node, data sources grouped by category,
		/// and business objects. It then syncs the dependent tabs and shows the empty-state panel
		/// when the dictionary has neither kind.
		/// </summary>
		private void BuildSources()
		{
			// The count panel is enabled only for data bands, and the field shows the band's
			// current CountData.
			var dataBand = this.DataSource as StiDataBand;
			if (dataBand != null)
			{
				this.numericCountData.Value = dataBand.CountData;
				this.panelCountData.IsEnabled = true;
			}
			else
			{
                this.panelCountData.IsEnabled = false;
			}

			// The tree is rebuilt from scratch each time, so a later Build after a new source is
			// added shows it.
			this.treeViewDataSources.Items.Clear();

			// This node has no Tag, so selecting it means no source. It is selected first so that
			// a later match can take over the selection.
			var noneNode = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem()
            {
				Header = StiCloudDataBuilderEx.GetNodeContent(StiCloudDataBuilderEx.NotAssigned, Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Close()))
			};
			this.treeViewDataSources.Items.Add(noneNode);
			noneNode.IsSelected = true;

			if (this.Report.Dictionary.DataSources.Count > 0)
			{
				var dataSourcesNode = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem()
				{
					Header = StiCloudDataBuilderEx.GetNodeContent(Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "DataSources"), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.DataSources())),
					IsExpanded = true
				};
				this.treeViewDataSources.Items.Add(dataSourcesNode);

				foreach (StiDataSource dataSource in this.Report.Dictionary.DataSources)
				{
					var nodeDataSource = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem()
					{
						Header = StiCloudDataBuilderEx.GetNodeContent(dataSource.ToString(), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.DataSource())),
						Tag = dataSource
					};

					// Sources with the same category name share one category node. For example,
					// two sources in category "A" end up under a single "A" node, matched by its
					// header text.
					string categoryName = dataSource.GetCategoryName();

					//Create Node With CatergoryName
					Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem categoryNode = null;
					foreach (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem node in dataSourcesNode.Items)
					{
						if (StiTreeViewHelper.GetTextFromNode(node) == categoryName)
						{
							categoryNode = node;
							break;
						}
					}
					if (categoryNode == null)
					{
						categoryNode = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem()
						{
							Header = StiCloudDataBuilderEx.GetNodeContent(categoryName, Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Database())),
                            IsExpanded = true
                        };
						dataSourcesNode.Items.Add(categoryNode);
					}

					//Add DataSourceNode
					categoryNode.Items.Add(nodeDataSource);

					// The source the component is bound to is selected and scrolled into view, and
					// the "not assigned" node loses its selection.
					if (dataSource == this.DataSource.DataSource)
					{
						nodeDataSource.IsSelected = true;
						nodeDataSource.BringIntoView();
					}
				}
            }

            if (this.Report.Dictionary.BusinessObjects.Count > 0)
            {
                var businessObjecstNode = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem()
                {
                    IsExpanded = true
                };
                businessObjecstNode.Header = StiCloudDataBuilderEx.GetNodeContent(Stimulsoft.Base.Localization.StiLocalization.Get("Report", "BusinessObjects"), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.BusinessObject()));
                this.treeViewDataSources.Items.Add(businessObjecstNode);

                // Business object nodes are built without their columns, and expanding a node
                // fills in its children through tvDataExpanded.
                this.builder.ShowColumns = false;
                this.builder.BuildBusinessObjects(this.Report.Dictionary.BusinessObjects, businessObjecstNode.Items, this.Report.Dictionary, false, false);

                this.treeViewDataSources.ExpandAll();

                // A business object node is looked up only when no data source matched, so a bound
                // data source wins over a business object.
                if (noneNode.IsSelected)
                {
                    StiTreeViewHelper.SelectBusinessObjectNode(this.BusinessObject, businessObjecstNode.Items);
                }
            }

			((TreeView)this.treeViewDataSources).SelectedItemChanged += this.tvDataSourcesSelectedItemChanged;
			// Called once with null arguments so the tab visibility matches the selection made
			// above.
			this.tvDataSourcesSelectedItemChanged(null, null);

			// When both the data source and business object counts are zero, the tree is replaced
			// by the empty-state panel.
			this.treeViewDataSources.Visibility = ((this.Report.Dictionary.DataSources.Count != 0) || (this.Report.Dictionary.BusinessObjects.Count != 0)).ToVisibility();
			this.panelDataSourceEmptyData.Visibility = ((this.Report.Dictionary.DataSources.Count == 0) && (this.Report.Dictionary.BusinessObjects.Count == 0)).ToVisibility();
		}

		/// <summary>
		/// Fills the relation tree for the data source now selected in the source tree, grouped by
		/// the category of each relation's child source, or of its parent source when there is no
		/// child.
		/// </summary>
		private void BuildDataRelations()
		{
			// GetSelectedDataSource also writes the count field into a data band, so this call has
			// that side effect as well.
			var selectedDataSource = this.GetSelectedDataSource();
			// With a data source selected, the list holds that source's parent relations.
			// Otherwise relations is left as a newly created collection tied to the report
			// dictionary.
			if (selectedDataSource != null)
				this.relations = selectedDataSource.GetParentRelations();

			else
			{
				this.relations = new StiDataRelationsCollection(this.Report.Dictionary);
				if (this.MasterComponent != null && this.MasterComponent.MasterComponent != null && ((IStiDataSource)this.MasterComponent.MasterComponent).DataSource != null)
					this.relations = ((IStiDataSource)this.MasterComponent.MasterComponent).DataSource.GetChildRelations();

				this.relations = new StiDataRelationsCollection(this.Report.Dictionary);
			}

			this.treeViewRelations.Items.Clear();

			// The untagged "not assigned" node is selected first, and SaveData turns that choice
			// into a null relation name.
			var nodeNone = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem()
            {
				Header = StiTreeViewContentCreator.GetNodeBoldContent("[" + Stimulsoft.Base.Localization.StiLocalization.Get("Report", "NotAssigned") + "]", Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Close()))
			};
			this.treeViewRelations.Items.Add(nodeNone);
			nodeNone.IsSelected = true;

			foreach (StiDataRelation relation in this.relations)
			{
				var nodeRelation = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem()
				{
					Header = StiTreeViewContentCreator.GetNodeBoldContent(relation.ToString(), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.DataRelation())),
					Tag = relation
				};

				// The child source is preferred for grouping and the parent source is the
				// fallback.
				StiDataSource lastDataSource = relation.ChildSource;
				if (lastDataSource == null)
					lastDataSource = relation.ParentSource;

				if (lastDataSource != null)
				{
					string categoryName = lastDataSource.GetCategoryName();

					//Create Node With CatergoryName
					Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem categoryNode = null;
					// Category nodes are searched only at the top level of the tree, next to the
					// "not assigned" node.
					foreach (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem node in this.treeViewRelations.Items)
					{
						if (StiTreeViewHelper.GetTextFromNode(node) == categoryName)
						{
							categoryNode = node;
							break;
						}
					}
					if (categoryNode == null)
					{
						categoryNode = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem()
						{
							Header = StiTreeViewContentCreator.GetNodeBoldContent(categoryName, Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Database()))
						};
						this.treeViewRelations.Items.Add(categoryNode);
					}

					//Add Relation
					categoryNode.Items.Add(nodeRelation);
				}
				else
				{
					// A relation with neither a child nor a parent source goes straight to the top
					// level without a category.
					this.treeViewRelations.Items.Add(nodeRelation);
				}

				// Restores the relation stored by Build, so the current binding stays selected
				// after a rebuild.
				if (relation == this.selectedRelation)
					nodeRelation.IsSelected = true;
			}

            // The empty-state panel and the tree swap visibility on whether the collection has any
            // relations.
            this.panelDataRelationEmptyData.Visibility = (this.relations.Count == 0).ToVisibility();
            this.treeViewRelations.Visibility = (this.relations.Count != 0).ToVisibility();
            this.treeViewRelations.ExpandAll();
        }

        /// <summary>
        /// Lists the components that can act as master for this one. It gathers the page components
        /// plus a few owners from outside the page, then keeps master-capable ones in a flat tree
        /// with the current master selected.
        /// </summary>
        private void BuildMasterComponent()
        {
            #region Get components
            StiComponentsCollection components = new StiComponentsCollection();

            components.AddRange(this.component.Page.GetComponents());

            // When this page belongs to a subreport, the subreport's container is offered as well,
            // because it lives on another page.
            StiSubReport subReport = StiSubReport.GetSubReportForPage(this.component.Page);
            if (subReport != null && subReport.Parent != null)
            {
                StiComponent parent = subReport.Parent;
                // For a child band, its master band is offered in place of the child band when one
                // exists.
                if (parent is StiChildBand)
                {
                    var master = (parent as StiChildBand).GetMaster();
                    if (master != null)
                        parent = master;
                }
                else if (parent is StiPanel)
                {
                    // Climbs while the current component is a panel that has a parent, so it stops
                    // at the first non-panel ancestor or at a panel with no parent.
                    while (parent is StiPanel && parent.Parent != null)
                        parent = parent.Parent;

                }

                components.Add(parent);
            }

            // Cross data bands and charts can take their direct container as master, so the parent
            // is added.
            if (this.component is StiCrossDataBand)
            {
                components.Add(this.component.Parent);
            }

            if (this.component is IStiChartComponent)
            {
                components.Add(this.component.Parent);
            }
            #endregion

            this.treeViewMasterComponent.Items.Clear();
            
            var noneNode = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem
            {
                Header = StiTreeViewContentCreator.GetNodeBoldContent("[" + Stimulsoft.Base.Localization.StiLocalization.Get("Report", "NotAssigned") + "]", Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Close()))
            };
            this.treeViewMasterComponent.Items.Add(noneNode);
			noneNode.IsSelected = true;

			// The same component can be added twice, for example as a page component and again as
			// a parent, so the hashtable keeps one node each.
			var hashtable = new Hashtable();
			bool added = false;
			foreach (StiComponent comp in components)
			{
				// Skips the component itself, any component whose master is already this one so
				// that two components never point at each other, components that cannot be
				// masters, and empty bands.
				if (comp is IStiMasterComponent && comp != this.component && (comp as IStiMasterComponent).MasterComponent != this.component && !(comp is StiEmptyBand))
				{
					if (hashtable[comp] == null)
					{
						var node = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem
						{
							Header = this.GetNodeContent(comp.Name, comp.GetType().Name),
							Tag = comp
						};
						this.treeViewMasterComponent.Items.Add(node);
						// The current master's node is selected and replaces the default "not
						// assigned" selection.
						if (comp == this.MasterComponent.MasterComponent)
							node.IsSelected = true;

						hashtable[comp] = comp;
						added = true;
					}
				}
			}
			hashtable.Clear();

			// If no candidate was added, only the "not assigned" node remains and the empty-state
			// panel is shown in place of the tree.
			this.panelMasterComponentEmptyData.Visibility = (!added).ToVisibility();
			this.treeViewMasterComponent.Visibility = (added).ToVisibility();
			this.treeViewMasterComponent.ExpandAll();
		}

		/// <summary>
		/// Builds a horizontal header of a toolbox icon found by the type name, followed by the
		/// text. Hit testing is turned off so clicks reach the tree item beneath.
		/// </summary>
		public StackPanel GetNodeContent(string text, string imageName)
		{
			var txt = new TextBlock
			{
				Margin = new Thickness(2, 0, 0, 0),
				VerticalAlignment = VerticalAlignment.Center,
				Text = text
			};

			var stackPanel = new StackPanel() { IsHitTestVisible = false, Orientation = Orientation.Horizontal };
			stackPanel.Children.Add(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Toolbox.GetByName(imageName)));
			stackPanel.Children.Add(txt);
			return stackPanel;
		}

		/// <summary>
		/// Gives the data source sort control the bound data source and the current sort order to
		/// edit.
		/// </summary>
		private void BuildSort()
		{
			this.columnsDataSourceSort.DataSource = this.DataSource.DataSource;
			this.columnsDataSourceSort.Sort = this.Sort.Sort;
		}

		/// <summary>
		/// Loads the filter list into the control. FilterMode And maps to index 0 and any other
		/// mode maps to index 1, which is the order SaveData reads back.
		/// </summary>
		private void BuildFilters()
		{
			this.filtersDataSourceControl.DataSource = this.DataSource.DataSource;
			this.filtersDataSourceControl.BuildFilters(this.Filter.Filters);

			if (this.Filter.FilterMode == StiFilterMode.And)
				this.filtersDataSourceControl.comboBoxFilterMode.SelectedIndex = 0;
			else
				this.filtersDataSourceControl.comboBoxFilterMode.SelectedIndex = 1;

			this.filtersDataSourceControl.checkBoxFilterOn.IsChecked = this.Filter.FilterOn;
		}

		/// <summary>
		/// Builds each tab only when the component has the matching interface. Empty bands are
		/// excluded from every tab except the master component tab. A designer option can then hide
		/// any tab even if it was built.
		/// </summary>
		private void Build()
		{
			// The data source tab serves both data sources and business objects, and the count
			// panel stays visible only for data bands.
			if ((this.component is IStiDataSource || this.component is IStiBusinessObject) && !(this.component is StiEmptyBand))
			{
				if (!(this.component is StiDataBand))
					this.panelCountData.Visibility = Visibility.Collapsed;

				this.BuildSources();
			}
			else
			{
                this.pageDataSource.Visibility = Visibility.Collapsed;
            }

            if (!StiOptions.Designer.DataBandEditor.DataSourceVisible)
                this.pageDataSource.Visibility = Visibility.Collapsed;


			// The stored relation is captured before the tree is built so BuildDataRelations can
			// reselect it.
			if ((this.component is IStiDataRelation) && !(this.component is StiEmptyBand))
			{
				this.selectedRelation = ((IStiDataRelation)this.component).DataRelation;
				this.BuildDataRelations();
			}
			else
			{
                this.pageDataSourceDataRelation.Visibility = Visibility.Collapsed;
            }

            if (!StiOptions.Designer.DataBandEditor.DataRelationVisible)
                this.pageDataSourceDataRelation.Visibility = Visibility.Collapsed;


			if ((this.component is IStiMasterComponent))
			{
				this.BuildMasterComponent();
			}
			else
			{
                this.pageDataSourceMasterComponent.Visibility = Visibility.Collapsed;
            }

            if (!StiOptions.Designer.DataBandEditor.MasterComponentVisible)
                this.pageDataSourceMasterComponent.Visibility = Visibility.Collapsed;


			if ((this.component is IStiSort) && !(this.component is StiEmptyBand))
			{
				this.BuildSort();
			}
			else
			{
                this.pageDataSourceSort.Visibility = Visibility.Collapsed;
            }

            if (!StiOptions.Designer.DataBandEditor.SortVisible)
                this.pageDataSourceSort.Visibility = Visibility.Collapsed;


			if ((this.component is IStiFilter) && !(this.component is StiEmptyBand))
			{
				this.BuildFilters();
			}
			else
			{
                this.pageDataSourceFilters.Visibility = Visibility.Collapsed;
            }

            if (!StiOptions.Designer.DataBandEditor.FiltersVisible)
                this.pageDataSourceFilters.Visibility = Visibility.Collapsed;



            // Business object sort and filter tabs share the sort and filter conditions and
            // options with the data source tabs. tvDataSourcesSelectedItemChanged later picks
            // which of the two sets stays shown.
            if ((this.component is IStiSort) && !(this.component is StiEmptyBand))
            {
                this.BuildBusinessObjectSort();
            }
            else
            {
                this.pageBusinessObjectSort.Visibility = Visibility.Collapsed;
            }

            if (!StiOptions.Designer.DataBandEditor.SortVisible)
                this.pageBusinessObjectSort.Visibility = Visibility.Collapsed;


            if ((this.component is IStiFilter) && !(this.component is StiEmptyBand))
            {
                this.BuildBusinessObjectFilters();
            }
            else
            {
                this.pageBusinessObjectFilters.Visibility = Visibility.Collapsed;
            }

            if (!StiOptions.Designer.DataBandEditor.FiltersVisible)
                this.pageBusinessObjectFilters.Visibility = Visibility.Collapsed;
        }

		/// <summary>
		/// Returns the data source tagged on the selected tree node. It returns null when the tab
		/// is hidden, when nothing is selected, or when the node is the untagged "not assigned" or
		/// category node, or a business object.
		/// </summary>
		private StiDataSource GetSelectedDataSource()
		{
			if (this.pageDataSource.Visibility != Visibility.Visible)
				return null;

			// Side effect: every call copies the count field into the data band before the
			// selection is read.
			if (this.component is StiDataBand)
				(this.component as StiDataBand).CountData = this.numericCountData.Value;

			if (this.treeViewDataSources.SelectedItem == null || ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewDataSources.SelectedItem).Tag == null)
				return null;

			if (((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewDataSources.SelectedItem).Tag != null)
				return ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewDataSources.SelectedItem).Tag as StiDataSource;

			return null;
		}

        /// <summary>
        /// Gives the business object sort control the bound business object and the current sort
        /// order.
        /// </summary>
        private void BuildBusinessObjectSort()
        {
            this.columnsBusinessObjectSort.BusinessObject = this.BusinessObject.BusinessObject;
            this.columnsBusinessObjectSort.Sort = this.Sort.Sort;
        }

        /// <summary>
        /// Unlike BuildFilters, a mode other than And or Or leaves the combo box index unchanged.
        /// </summary>
        private void BuildBusinessObjectFilters()
        {
            this.filtersBusinessObjectControl.BusinessObject = this.BusinessObject.BusinessObject;
            this.filtersBusinessObjectControl.BuildFilters(this.Filter.Filters);

            if (this.Filter.FilterMode == StiFilterMode.And)
                this.filtersBusinessObjectControl.comboBoxFilterMode.SelectedIndex = 0;

            else if (this.Filter.FilterMode == StiFilterMode.Or)
                this.filtersBusinessObjectControl.comboBoxFilterMode.SelectedIndex = 1;

            this.filtersBusinessObjectControl.checkBoxFilterOn.IsChecked = this.Filter.FilterOn;
        }
        /// <summary>
        /// Returns the business object tagged on the selected node, or null when the tab is hidden,
        /// nothing is selected, or the node is not a business object.
        /// </summary>
        private StiBusinessObject GetSelectedBusinessObject()
        {
            if (this.pageDataSource.Visibility == Visibility.Visible)
            {
                if (this.treeViewDataSources.SelectedItem == null)
                    return null;

                return ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewDataSources.SelectedItem).Tag as StiBusinessObject;
            }

            return null;
        }

        /// <summary>
        /// Writes every visible tab's selection back into the component. Hidden tabs leave their
        /// properties untouched.
        /// </summary>
        public void SaveData()
		{
			// The undo step is recorded before any property changes, so undo restores the previous
			// binding.
			if (this.component != null && this.component.Report != null && this.component.Report.Designer != null)
			{
				this.component.Report.Designer.UndoRedoSave(Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiDataBand"), true);
			}

			var dataSource = this.GetSelectedDataSource();
            var businessObject = this.GetSelectedBusinessObject();

            // Both bindings are cleared first, and only the selected kind is set again, so the
            // component ends up bound to at most one of them.
            this.BusinessObject.BusinessObjectGuid = string.Empty;
			this.DataSource.DataSourceName = string.Empty;
			var dataBand = this.component as StiDataBand;
			if (dataBand != null)
				dataBand.CountData = this.numericCountData.Value;

			if (dataSource != null)
				this.DataSource.DataSourceName = dataSource.Name;

            if (businessObject != null)
                this.BusinessObject.BusinessObjectGuid = businessObject.Guid;

            // A positive count takes precedence over a chosen data source. For example, a count of
            // 5 with a source selected saves an empty source name and CountData 5.
            if (this.numericCountData.Value > 0 && dataBand != null)
			{
				this.DataSource.DataSourceName = string.Empty;
				dataBand.CountData = this.numericCountData.Value;
			}

			if (this.pageDataSourceDataRelation.Visibility == Visibility.Visible)
			{
				// Stores the relation by NameInSource. The untagged "not assigned" node clears it
				// to null.
				if (((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewRelations.SelectedItem).Tag != null)
					this.DataRelation.DataRelationName = ((StiDataRelation)((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewRelations.SelectedItem).Tag).NameInSource;
				else
					this.DataRelation.DataRelationName = null;
			}

			if (this.pageDataSourceMasterComponent.Visibility == Visibility.Visible)
			{
				// The untagged node clears the master; otherwise the tagged component becomes the
				// master.
				if (((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewMasterComponent.SelectedItem).Tag != null)
					this.MasterComponent.MasterComponent = (StiComponent)((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.treeViewMasterComponent.SelectedItem).Tag;
				else
					this.MasterComponent.MasterComponent = null;
			}

			if (this.pageDataSourceSort.Visibility == Visibility.Visible)
			{
				this.Sort.Sort = this.columnsDataSourceSort.Sort;
			}

			if (this.pageDataSourceFilters.Visibility == Visibility.Visible)
			{
				// Index 0 maps to And and index 1 maps to Or, mirroring BuildFilters. Any other
				// index keeps the previous mode.
				if (this.filtersDataSourceControl.comboBoxFilterMode.SelectedIndex == 0)
					this.Filter.FilterMode = StiFilterMode.And;

				else if (this.filtersDataSourceControl.comboBoxFilterMode.SelectedIndex == 1)
					this.Filter.FilterMode = StiFilterMode.Or;

				this.filtersDataSourceControl.FillFilters(this.Filter.Filters);
				this.Filter.FilterOn = this.filtersDataSourceControl.checkBoxFilterOn.IsChecked.GetValueOrDefault();
			}

            // The business object sort and filter pages are saved after the data source ones, so
            // when both are visible, their values are the ones that remain.
            if (this.pageBusinessObjectSort.Visibility == Visibility.Visible)
            {
                this.Sort.Sort = this.columnsBusinessObjectSort.Sort;
            }

            if (this.pageBusinessObjectFilters.Visibility == Visibility.Visible)
            {
                if (this.filtersBusinessObjectControl.comboBoxFilterMode.SelectedIndex == 0)
                    this.Filter.FilterMode = StiFilterMode.And;

                else if (this.filtersBusinessObjectControl.comboBoxFilterMode.SelectedIndex == 1)
                    this.Filter.FilterMode = StiFilterMode.Or;

                this.filtersBusinessObjectControl.FillFilters(this.Filter.Filters);
                this.Filter.FilterOn = this.filtersBusinessObjectControl.checkBoxFilterOn.IsChecked.GetValueOrDefault();
            }
        }

        #region Events
        /// <summary>
        /// Raised by InvokeClose for whoever hosts this control.
        /// </summary>
        public event EventHandler Close;

		/// <summary>
		/// Hook for subclasses, called after the Close event handlers have run. It does nothing
		/// here.
		/// </summary>
		protected virtual void OnClose(object sender)
		{
		}

		public void InvokeClose()
		{
			this.Close?.Invoke(this, EventArgs.Empty);
			this.OnClose(this);
		}
        #endregion


		/// <summary>
		/// Constructor.
		/// </summary>
		public StiDataSelectionControl(StiDesignerControl designerControl, Stimulsoft.Controls.Wpf.ControlsV3.StiWindow ownerWindow) : base()
		{
			// In the WPF designer only the XAML is loaded, and none of the runtime wiring below
			// happens.
			this.InitializeComponent();

			if (DesignerProperties.GetIsInDesignMode(this))
				return;

			this.designerControl = designerControl;

			// Designer options can hide each "new" button, and the toolbar is collapsed only when
			// both are hidden.
			if (!StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem)
			{
				this.buttonNewDataSource.Visibility = Visibility.Collapsed;
			}

			if (!StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem)
			{
				this.buttonNewBusinessObject.Visibility = Visibility.Collapsed;
			}

            if (!StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem && !StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem)
			{
				this.roolBarDataSource.Visibility = Visibility.Collapsed;
			}

			// The four sort and filter child controls need the designer host for their own
			// dialogs.
			this.columnsDataSourceSort.designerControl = designerControl;
			this.filtersDataSourceControl.designerControl = designerControl;
			this.columnsBusinessObjectSort.designerControl = designerControl;
			this.filtersBusinessObjectControl.designerControl = designerControl;

			this.treeViewDataSources.InitSelectionElementsOnRightButton();
			this.treeViewRelations.InitSelectionElementsOnRightButton();
			this.treeViewMasterComponent.InitSelectionElementsOnRightButton();

			// One builder serves the business object tree and every later lazy expansion.
			this.builder = new StiWpfDataBuilderEx();
			this.filtersDataSourceControl.OwnerWindow = ownerWindow;
			this.filtersBusinessObjectControl.OwnerWindow = ownerWindow;

			// Captions and icons are set here even before a component is assigned. Assigning one
			// localizes again.
			this.Localize();
			this.DoScaling();

			this.timerCheckMarkers = new DispatcherTimer
			{
				Interval = TimeSpan.FromMilliseconds(500)
			};
			this.timerCheckMarkers.Tick += this.TimerCheckMarkers_Tick;
			this.timerCheckMarkers.Start();

			this.treeViewDataSources.Focus();
			// Expand and collapse are handled as routed events at the tree, so one handler covers
			// every nested item.
			this.treeViewDataSources.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.tvDataExpanded));
			this.treeViewDataSources.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.tvDataCollapsed));
			// Stopping the timer on unload ends the ticks that would otherwise keep touching this
			// control.
			this.Unloaded += this.This_Unloaded;
		}

		/// <summary>
		/// Each marker reflects whether its tab currently holds a setting. Any exception during a
		/// tick is swallowed so the timer keeps running.
		/// </summary>
		private void TimerCheckMarkers_Tick(object sender, EventArgs e)
		{
			try
			{
				// The data source tab is marked when the count is non-zero or when a node tagged
				// with a data source is selected.
				this.pageDataSource.ShowMarker = this.numericCountData.Value != 0 ||                //is DataBand
                                                (this.treeViewDataSources.SelectedItem != null &&   //is Data Component
                                                (this.treeViewDataSources.SelectedItem as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem).Tag is StiDataSource);

                this.pageDataSourceDataRelation.ShowMarker = this.treeViewRelations.SelectedItem != null && (this.treeViewRelations.SelectedItem as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem).Tag is StiDataRelation;
                this.pageDataSourceFilters.ShowMarker = this.filtersDataSourceControl.listBoxFilters.Items.Count > 0;
                this.pageDataSourceMasterComponent.ShowMarker = this.treeViewMasterComponent.SelectedItem != null && (this.treeViewMasterComponent.SelectedItem as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem).Tag != null;
                // Sort markers need a non-null, non-empty sort array.
                this.pageDataSourceSort.ShowMarker = this.columnsDataSourceSort.Sort != null && this.columnsDataSourceSort.Sort.Length > 0;
                this.pageBusinessObjectFilters.ShowMarker = this.filtersBusinessObjectControl.listBoxFilters.Items.Count > 0;
                this.pageBusinessObjectSort.ShowMarker = this.columnsBusinessObjectSort.Sort != null && this.columnsBusinessObjectSort.Sort.Length > 0;
            }
			catch
			{
			}
		}

		private void This_Unloaded(object sender, RoutedEventArgs e)
		{
			timerCheckMarkers.Stop();
		}

		#region Handlers
		/// <summary>
		/// Awaits the new data source dialog and then rebuilds every tab so the new source appears
		/// in the tree.
		/// </summary>
		private async void buttonNewDataSourceClick(object sender, RoutedEventArgs e)
		{
			if (this.designerControl != null && this.designerControl.DictionaryPanelService != null)
			{
				await this.designerControl.DictionaryPanelService.InvokeDataSourceNewAsync();
				this.Build();
			}
		}

        private void buttonNewBusinessObjectClick(object sender, RoutedEventArgs e)
        {
            if (this.designerControl != null && this.designerControl.DictionaryPanelService != null)
            {
                this.designerControl.DictionaryPanelService.InvokeBusinessObjectNew();
                this.Build();
            }
        }

        /// <summary>
        /// A non-zero count disables the source tree, so the count and a chosen source cannot be
        /// edited at the same time. Marking the event handled stops it from bubbling further.
        /// </summary>
        private void NumericCountData_SelectionChanged(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			this.treeViewDataSources.IsEnabled = this.numericCountData.Value == 0;
		}

		/// <summary>
		/// Relations depend on the data source selected in the other tab, so the relation tree is
		/// rebuilt each time its tab is opened.
		/// </summary>
		private void TabControl_SelectionChanged(object sender, RoutedEventArgs e)
		{
			e.Handled = true;

			if (this.pageDataSourceDataRelation.IsSelected)
				this.BuildDataRelations();
		}

        /// <summary>
        /// Opens the new relation dialog and rebuilds every tab so the new relation can be listed.
        /// </summary>
        private void ButtonNewDataRelation_Click(object sender, RoutedEventArgs e)
        {
            if (this.designerControl != null && this.designerControl.DictionaryPanelService != null)
            {
                this.designerControl.DictionaryPanelService.InvokeRelationNew();
                this.Build();
            }
        }

		/// <summary>
		/// With a business object selected, the relation tab and the data source sort/filter tabs
		/// are hidden and the business object tabs are shown. Otherwise the reverse happens. A tab
		/// that the component lacks or the designer options hide stays hidden.
		/// </summary>
		private void tvDataSourcesSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			#region Send notification
			// Both lookups are made because the selected node can be either kind, and each returns
			// null for the other kind.
			var selectedDataSource = this.GetSelectedDataSource();
            var selectedBusinessObject = this.GetSelectedBusinessObject();

            if (selectedBusinessObject != null)
			{
				this.pageDataSourceDataRelation.Visibility = Visibility.Collapsed;
                this.pageDataSourceMasterComponent.Visibility = GetPageVisibility(this.component is IStiMasterComponent, StiOptions.Designer.DataBandEditor.MasterComponentVisible);
                this.pageDataSourceSort.Visibility = Visibility.Collapsed;
                this.pageDataSourceFilters.Visibility = Visibility.Collapsed;
                this.pageBusinessObjectSort.Visibility = GetPageVisibility(this.component is IStiSort && !(this.component is StiEmptyBand), StiOptions.Designer.DataBandEditor.SortVisible);
                this.pageBusinessObjectFilters.Visibility = GetPageVisibility(this.component is IStiFilter && !(this.component is StiEmptyBand), StiOptions.Designer.DataBandEditor.FiltersVisible);
                // Hands the new business object to the sort and filter controls, with null in
                // place of a data source.
                this.columnsBusinessObjectSort.UpdateDSBOInSortZoneControls(null, selectedBusinessObject);
                this.filtersBusinessObjectControl.UpdateDSBOInSortZoneControls(null, selectedBusinessObject);
			}
			else
			{
				this.pageDataSourceDataRelation.Visibility = GetPageVisibility(this.component is IStiDataRelation && !(this.component is StiEmptyBand), StiOptions.Designer.DataBandEditor.DataRelationVisible);
                this.pageDataSourceMasterComponent.Visibility = GetPageVisibility(this.component is IStiMasterComponent, StiOptions.Designer.DataBandEditor.MasterComponentVisible);
                this.pageDataSourceSort.Visibility = GetPageVisibility(this.component is IStiSort && !(this.component is StiEmptyBand), StiOptions.Designer.DataBandEditor.SortVisible);
                this.pageDataSourceFilters.Visibility = GetPageVisibility(this.component is IStiFilter && !(this.component is StiEmptyBand), StiOptions.Designer.DataBandEditor.FiltersVisible);
                this.pageBusinessObjectSort.Visibility = Visibility.Collapsed;
                this.pageBusinessObjectFilters.Visibility = Visibility.Collapsed;
                // Hands the new data source to the sort and filter controls, with null in place of
                // a business object.
                this.columnsDataSourceSort.UpdateDSBOInSortZoneControls(selectedDataSource, null);
                this.filtersDataSourceControl.UpdateDSBOInSortZoneControls(selectedDataSource, null);
			}
			#endregion
        }

        /// <summary>
        /// Shows a page only when the component allows it and the designer option permits it. For
        /// example, allowed true with the option false gives Collapsed.
        /// </summary>
        private static Visibility GetPageVisibility(bool allowed, bool optionVisible)
        {
            return allowed && optionVisible ? Visibility.Visible : Visibility.Collapsed;
        }


        /// <summary>
        /// Fills in children lazily: only nodes tagged with a data object, a column or a business
        /// object property are expanded through the builder.
        /// </summary>
        private void tvDataExpanded(object sender, RoutedEventArgs e)
        {
            var node = e.OriginalSource as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
            var tag = node.Tag;

            if (tag != null)
            {
                if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo)
                {
                    #region Expand Nodes
                    this.builder.ExpandedDataObject(node, false, false);
                    #endregion
                }
            }
        }

        /// <summary>
        /// Collapsing a group node or a data node drops its loaded children, which are rebuilt on
        /// the next expand.
        /// </summary>
        private void tvDataCollapsed(object sender, RoutedEventArgs e)
        {
            bool isCollapsed = false;

            var node = e.OriginalSource as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
            var internalTag = node.InternalTag;

            // Group nodes are recognised by their InternalTag text, while data nodes are
            // recognised by their Tag type. Category nodes have neither and keep their children.
            if (internalTag != null)
            {
                string itString = internalTag as string;
                if (itString != null && (itString == "DataSources" || itString == "BusinessObjects"))
                {
                    isCollapsed = true;
                }
            }
            else
            {
                var tag = node.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                    {
                        isCollapsed = true;
                    }
                }
            }

            if (isCollapsed)
            {
                // A single empty item takes the place of the children so the node still has a
                // child to expand, and expanding it again goes back through tvDataExpanded.
                node.Items.Clear();
                node.Items.Add(new Stimulsoft.Controls.Wpf.ControlsV3.StiEmptyTreeViewItem());
            }
        }
        #endregion
    }
}
