/*
 * Lets the user choose where a report component gets its data and how that data is shaped. The
 * choices are a data source or business object, a parent relation, a master component, sort and
 * filters. Setting Component to a non-null value runs Build, which fills the trees and sort/filter
 * sub-controls from the interfaces the component implements and collapses pages the component or
 * the designer options do not allow. Selecting a node in the data source tree switches between the
 * data-source sort/filter pages and the business-object ones. SaveData records an undo step and
 * then writes the choices back to the component. The constructor has to run first, because it
 * creates the tree builder and wires the designer control, owner window and tree expand/collapse
 * handlers that Build and the trees depend on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using ObtaFen.Helpers;
using ObtaFen.Dictionary;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Images;
using System.ComponentModel;
using System.Reflection;

namespace ObtaFen.Components
{
    [DesignTimeVisible(false)]
    public partial class StiCloudDataSelectionControl : UserControl
    {
        #region Class Const
        public enum StartTab { DataSource, DataRelation, MasterComponent, Sort, Filters }
        #endregion

        #region Fields.Private        
        /// <summary>
        /// Host designer whose dictionary panel service the "new" buttons call; it is also handed
        /// to all four sort and filter sub-controls. It stays null when the control is created in
        /// design mode.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// Relation currently set on the component, captured by Build before the relation tree is
        /// filled so the matching node can be preselected by reference.
        /// </summary>
        private StiDataRelation selectedRelation;
        /// <summary>
        /// Relations listed in the relation tree; replaced on every BuildDataRelations call.
        /// </summary>
        private StiDataRelationsCollection relations;
        /// <summary>
        /// Builds business-object nodes for the data source tree and fills child nodes lazily when
        /// a node is expanded.
        /// </summary>
        private StiCloudDataBuilderEx builder;
        /// <summary>
        /// Component being edited. Every typed accessor below casts this field with "as", so an
        /// accessor returns null when the component lacks that interface.
        /// </summary>
        private StiComponent component;
        #endregion        

        #region Properties
        /// <summary>
        /// Assigning a non-null component builds every page, relocalizes the texts and gives the
        /// report to both filter controls. Assigning null only clears the field and leaves the UI
        /// as it was.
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

                    // for filters control
                    this.filtersDataSourceControl.Report = this.Report;
                    this.filtersBusinessObjectControl.Report = this.Report;
                }
            }
        }
        /// <summary>
        /// Reaches the report through the component's page, so it throws if the component or its
        /// page is null.
        /// </summary>
        private StiReport Report
        {
            get
            {
                return this.component.Page.Report;
            }
        }
        /// <summary>
        /// This and the following accessors give typed views of the same component; each is null
        /// when the component does not implement that interface.
        /// </summary>
        private IStiBusinessObject BusinessObject
        {
            get
            {
                return this.component as IStiBusinessObject;
            }
        }
        private IStiDataSource DataSource
        {
            get
            {
                return this.component as IStiDataSource;
            }
        }
        private IStiFilter Filter
        {
            get
            {
                return this.component as IStiFilter;
            }
        }
        private IStiDataRelation DataRelation
        {
            get
            {
                return this.component as IStiDataRelation;
            }
        }
        private IStiMasterComponent MasterComponent
        {
            get
            {
                return this.component as IStiMasterComponent;
            }
        }
        private IStiSort Sort
        {
            get
            {
                return this.component as IStiSort;
            }
        }
        #endregion
        
        #region Methods.Public
        /// <summary>
        /// Wires the sub-controls and trees. Component must be set afterwards to fill them with
        /// data.
        /// </summary>
        public StiCloudDataSelectionControl(StiDesignerControl designerControl, StiWindow ownerWindow)
        {
            InitializeComponent();

            // In the XAML designer the remaining setup is skipped, so the fields and handlers stay
            // unset there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            
            // Each "new" button is hidden on its own when its dictionary option is off.
            if (!StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem) this.buttonNewDataSource.Visibility = Visibility.Collapsed;
            if (!StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem) this.buttonNewBusinessObject.Visibility = Visibility.Collapsed;

            // When both "new" items are disabled, the whole data source toolbar and its separator
            // collapse too, so no empty bar is left.
            if (!StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem && 
                !StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem)
            {
                this.roolBarDataSource.Visibility = Visibility.Collapsed;
                this.roolBarDataSourceSeparator.Visibility = Visibility.Collapsed;
            }

            // The sort and filter controls for data sources and for business objects all share the
            // same designer control.
            this.columnsDataSourceSort.designerControl = designerControl;
            this.filtersDataSourceControl.designerControl = designerControl;
            this.columnsBusinessObjectSort.designerControl = designerControl;
            this.filtersBusinessObjectControl.designerControl = designerControl;
            
            // Lets a right click select a node in each of the three trees, as a left click does.
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvDataSources);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvRelations);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvMasterComponent);

            // Must exist before Component is assigned, because BuildSources and the expand handler
            // use it.
            this.builder = new StiCloudDataBuilderEx();
            // for filters control
            this.filtersDataSourceControl.OwnerWindow = ownerWindow;
            this.filtersBusinessObjectControl.OwnerWindow = ownerWindow;

            this.Localize();
            this.DoScale();

            this.tvDataSources.Focus();
            // AddHandler on the tree itself catches the Expanded and Collapsed events bubbling up
            // from any nested item, however deep.
            this.tvDataSources.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.tvDataExpanded));
            this.tvDataSources.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.tvDataCollapsed));
        }

        /// <summary>
        /// Fills labels and button captions from localization. A trailing colon or ellipsis in the
        /// localized text is removed so it reads as a caption, for example "Count:" becomes
        /// "Count".
        /// </summary>
        public void Localize()
        {
            this.pageDataSourceLabel.Text = StiLocalization.Get("PropertyMain", "DataSource");
            this.pageDataSourceDataRelationLabel.Text = StiLocalization.Get("PropertyMain", "Relation");
            this.pageDataSourceMasterComponentLabel.Text = StiLocalization.Get("PropertyMain", "MasterComponent");
            this.pageDataSourceSortLabel.Text = StiLocalization.Get("PropertyMain", "Sort");
            this.pageDataSourceFiltersLabel.Text = StiLocalization.Get("PropertyMain", "Filters");
            this.pageBusinessObjectSortLabel.Text = StiLocalization.Get("PropertyMain", "Sort");
            this.pageBusinessObjectFiltersLabel.Text = StiLocalization.Get("PropertyMain", "Filters");
            this.labelCountData.Text = StiLocalization.Get("Report", "LabelCountData").Replace(":", "");

            this.buttonNewDataSource.Content = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew").Replace(":", "");
            this.buttonNewBusinessObject.Content = StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew").Replace("...", string.Empty).Replace(":", "");
            this.buttonNewDataRelation.Content = StiLocalization.Get("FormDictionaryDesigner", "RelationNew").Replace(":", "");
        }
        #endregion

        #region Methods.Private
        /// <summary>
        /// Assigns the 16-pixel task icons to each page header, passing false as the last argument
        /// of every call.
        /// </summary>
        private void DoScale()
        {
            StiDesignerWpfImages.InitImage(this.pageBusinessObjectFiltersImage, StiDesignerWpfImages.Tasks.DataFilters(), false);

            StiDesignerWpfImages.InitImage(this.pageDataSourceImage, StiDesignerWpfImages.Tasks.DataDataSource(), false);
            StiDesignerWpfImages.InitImage(this.pageDataSourceMasterComponentImage, StiDesignerWpfImages.Tasks.DataMasterComponent(), false);
            StiDesignerWpfImages.InitImage(this.pageDataSourceDataRelationImage, StiDesignerWpfImages.Tasks.DataRelation(), false);
            StiDesignerWpfImages.InitImage(this.pageDataSourceSortImage, StiDesignerWpfImages.Tasks.DataSort(), false);
            StiDesignerWpfImages.InitImage(this.pageDataSourceFiltersImage, StiDesignerWpfImages.Tasks.DataFilters(), false);

            StiDesignerWpfImages.InitImage(this.pageBusinessObjectSortImage, StiDesignerWpfImages.Tasks.DataFilters(), false);
        }
        
        /// <summary>
        /// Rebuilds the data source tree in this order: a "not assigned" node, then data sources
        /// grouped into category folders, then business objects. The count panel is enabled only
        /// for a data band. The last step syncs the page visibility to the resulting selection.
        /// </summary>
        private void BuildSources()
        {
            var dataBand = this.DataSource as StiDataBand;
            if (dataBand != null)
            {
                // The count value starts from the band's current CountData.
                this.nupCountData.Value = dataBand.CountData;
                this.panelDataBand.IsEnabled = true;
            }
            else
                this.panelDataBand.IsEnabled = false;

            this.tvDataSources.Items.Clear();

            // The "not assigned" node has no Tag, so choosing it makes both selection getters
            // return null and SaveData leaves both bindings empty.
            var nodeNotAssigned = new StiTreeViewItem { Header = StiCloudDataBuilderEx.GetNodeContent(StiCloudDataBuilderEx.NotAssigned, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Close())) };
            this.tvDataSources.Items.Add(nodeNotAssigned);
            // Selected by default; a matching data source or business object found below takes the
            // selection away from it.
            nodeNotAssigned.IsSelected = true;

            if (this.Report.Dictionary.DataSources.Count > 0)
            {
                var parentNode = new StiTreeViewItem { Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("PropertyMain", "DataSources"), StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataSources())), IsExpanded = true };
                this.tvDataSources.Items.Add(parentNode);

                foreach (StiDataSource source in this.Report.Dictionary.DataSources)
                {
                    var node = new StiTreeViewItem { Header = StiCloudDataBuilderEx.GetNodeContent(source.ToString(), StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataSource())), Tag = source };

                    // Folders are found by a linear search on the header text of existing folders.
                    // For example, sources A and B in category X and source C in category Y give
                    // two folders, X holding A and B and Y holding C.
                    var categoryName = source.GetCategoryName();
                    StiTreeViewItem findedFolder = null;
                    foreach (StiTreeViewItem item in parentNode.Items)
                    {
                        if (StiTreeViewHelper.GetTextFromNode(item) == categoryName)
                        {
                            findedFolder = item;
                            break;
                        }
                    }
                    if (findedFolder == null)
                    {
                        findedFolder = new StiTreeViewItem { Header = StiCloudDataBuilderEx.GetNodeContent(categoryName, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Connection())), IsExpanded = true };
                        parentNode.Items.Add(findedFolder);
                    }

                    findedFolder.Items.Add(node);

                    // Selects the source the component is already bound to, compared by reference.
                    if (source == this.DataSource.DataSource)
                    {
                        node.IsSelected = true;
                        node.BringIntoView();
                    }
                }
            }

            if (this.Report.Dictionary.BusinessObjects.Count > 0)
            {
                var parentNode = new StiTreeViewItem
                {
                    IsExpanded = true,
                    Header = StiCloudDataBuilderEx.GetNodeContent(StiLocalization.Get("Report", "BusinessObjects"), StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.BusinessObject())),
                };
                this.tvDataSources.Items.Add(parentNode);

                // Only the objects are listed here, not their columns.
                this.builder.ShowColumns = false;
                this.builder.BuildBusinessObjects(this.Report.Dictionary.BusinessObjects, parentNode.Items, this.Report.Dictionary, false, false);

                StiTreeViewHelper.ExpandAll(this.tvDataSources);

                // Select the business object node only while nothing else is selected
                if (nodeNotAssigned.IsSelected)
                {
                    StiTreeViewHelper.SelectBusinessObjectNode(this.BusinessObject, parentNode.Items);
                }
            }

            // Subscribed after the tree is filled, so the selection changes made while building do
            // not raise the handler.
            this.tvDataSources.SelectedItemChanged += this.tvDataSourcesSelectedItemChanged;

            // Runs the handler once by hand so the pages match the initial selection; the handler
            // ignores both arguments.
            this.tvDataSourcesSelectedItemChanged(null, null);
        }

        /// <summary>
        /// Lists the parent relations of the data source selected in the tree. When no data source
        /// is selected, or the data source page is hidden, the list ends up empty and the tree
        /// holds only the "not assigned" node.
        /// </summary>
        private void BuildDataRelations()
        {
            StiDataSource source = this.GetSelectedDataSource();
            if (source != null)
            {
                this.relations = source.GetParentRelations();
            }
            else
            {
                this.relations = new StiDataRelationsCollection(this.Report.Dictionary);
                if (this.MasterComponent != null &&
                    this.MasterComponent.MasterComponent != null &&
                    ((IStiDataSource)this.MasterComponent.MasterComponent).DataSource != null)
                {
                    this.relations = ((IStiDataSource)this.MasterComponent.MasterComponent).DataSource.GetChildRelations();
                }
                this.relations = new StiDataRelationsCollection(this.Report.Dictionary);
            }

            this.tvRelations.Items.Clear();
            // Selected by default, so the component ends up with no relation if none of the listed
            // ones matches selectedRelation.
            var nodeNotAssigned = new StiTreeViewItem { Header = StiCloudTreeViewContentCreator.GetNodeBoldContent("[" + StiLocalization.Get("Report", "NotAssigned") + "]", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Close())) };
            this.tvRelations.Items.Add(nodeNotAssigned);
            nodeNotAssigned.IsSelected = true;

            foreach (StiDataRelation relation in this.relations)
            {
                var node = new StiTreeViewItem { Header = StiCloudTreeViewContentCreator.GetNodeBoldContent(relation.ToString(), StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Relation())), Tag = relation };

                // A relation is filed under the category of its child source, or of its parent
                // source when there is no child. A relation with neither is added at the root.
                var dictionarySource = (relation.ChildSource != null) ? relation.ChildSource : relation.ParentSource;
                if (dictionarySource != null) 
                {
                    var categoryName = dictionarySource.GetCategoryName();
                    StiTreeViewItem findedFolder = null;
                    // Folders are searched among the root items of this tree, matched by header
                    // text.
                    foreach (StiTreeViewItem item in this.tvRelations.Items)
                    {
                        if (StiTreeViewHelper.GetTextFromNode(item) == categoryName)
                        {
                            findedFolder = item;
                            break;
                        }
                    }
                    if (findedFolder == null)
                    {
                        findedFolder = new StiTreeViewItem { Header = StiCloudTreeViewContentCreator.GetNodeBoldContent(categoryName, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Connection())) };
                        this.tvRelations.Items.Add(findedFolder);
                    }

                    findedFolder.Items.Add(node);
                }
                else
                    this.tvRelations.Items.Add(node);

                // Compared by reference with the relation captured from the component in Build.
                if (relation == this.selectedRelation)
                {
                    node.IsSelected = true;
                }
            }
            StiTreeViewHelper.ExpandAll(this.tvRelations);
        }

        /// <summary>
        /// Collects master candidates from the components on the component's page. When that page
        /// belongs to a subreport, the band hosting the subreport is added too. Cross data bands
        /// and charts also add their own parent.
        /// </summary>
        private void BuildMasterComponent()
        {
            var comps = new StiComponentsCollection();
            comps.AddRange(this.component.Page.GetComponents());

            StiSubReport subReport = StiSubReport.GetSubReportForPage(this.component.Page);
            if (subReport != null && subReport.Parent != null)
            {
                StiComponent band = subReport.Parent;
                // A subreport inside a child band is represented by that child band's master band,
                // when one exists.
                if (band is StiChildBand)
                {
                    var master = (band as StiChildBand).GetMaster();
                    if (master != null)
                    {
                        band = master;
                    }

                }
                else if (band is StiPanel)
                {
                    // Climbs out of nested panels to the first ancestor that is not a panel. For
                    // example, a subreport in a panel inside a panel inside a data band yields the
                    // data band. A topmost panel with no parent is used as is.
                    while (band is StiPanel)
                    {
                        if (band.Parent != null)
                        {
                            band = band.Parent;
                        }
                        else
                            break;
                    }                    
                }

                comps.Add(band);
            }

            // A cross data band or chart sits inside its container, so the parent is offered as a
            // candidate master.
            if (this.component is StiCrossDataBand)
                comps.Add(this.component.Parent);

            if (this.component is IStiChartComponent)
                comps.Add(this.component.Parent);

            this.tvMasterComponent.Items.Clear();
            var nodeNotAssigned = new StiTreeViewItem { Header = StiCloudTreeViewContentCreator.GetNodeBoldContent("[" + StiLocalization.Get("Report", "NotAssigned") + "]", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Close())) };
            this.tvMasterComponent.Items.Add(nodeNotAssigned);
            nodeNotAssigned.IsSelected = true;

            // Keyed by component, so a component that appears twice in comps, such as a parent
            // also found on the page, gets only one node.
            var list = new System.Collections.Hashtable();
            foreach (StiComponent comp in comps)
            {
                // Skips the component itself, any component already using it as master (a direct
                // two-way link) and empty bands.
                if ((comp is IStiMasterComponent) && comp != this.component && (comp as IStiMasterComponent).MasterComponent != this.component && !(comp is StiEmptyBand))
                {
                    if (list[comp] == null)
                    {
                        var node = new StiTreeViewItem { Header = this.GetNodeContent(comp.Name, comp.GetType().Name), Tag = comp };
                        this.tvMasterComponent.Items.Add(node);

                        // Preselects the component's current master.
                        if (comp == this.MasterComponent.MasterComponent)
                        {
                            node.IsSelected = true;
                        }

                        list[comp] = comp;
                    }
                }
            }
            list.Clear();

            StiTreeViewHelper.ExpandAll(this.tvMasterComponent);
        }

        /// <summary>
        /// Builds a tree node header from a toolbox icon, looked up by the given name, and a text.
        /// Callers pass the component's type name. Hit testing is off, so clicks on the header
        /// reach the tree item.
        /// </summary>
        public StackPanel GetNodeContent(string text, string imageName)
        {
            var image = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName(imageName));

            var textBlock = new TextBlock
            {
                Margin = new Thickness(2, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Text = text
            };

            var panelNode = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal
            };
            panelNode.Children.Add(image);
            panelNode.Children.Add(textBlock);

            return panelNode;
        }

        /// <summary>
        /// Gives the data source sort control the component's data source and its current sort
        /// settings.
        /// </summary>
        private void BuildSort()
        {
            this.columnsDataSourceSort.DataSource = this.DataSource.DataSource;
            this.columnsDataSourceSort.Sort = this.Sort.Sort;
        }

        /// <summary>
        /// Loads the component's filters into the data source filter control. Mode index 0 means
        /// And and any other mode shows index 1. The engine combo is enabled only for data bands,
        /// with index 0 for the report engine and 1 for anything else. SaveData reads these indexes
        /// back with the same mapping.
        /// </summary>
        private void BuildFilters()
        {
            this.filtersDataSourceControl.DataSource = this.DataSource.DataSource;
            this.filtersDataSourceControl.BuildFilters(this.Filter.Filters);

            if (this.Filter.FilterMode == StiFilterMode.And)
            {
                this.filtersDataSourceControl.comboBoxFilterMode.SelectedIndex = 0;
            }
            else
            {
                this.filtersDataSourceControl.comboBoxFilterMode.SelectedIndex = 1;
            }

            var dataBand = this.component as StiDataBand;
            if (dataBand != null)
            {
                this.filtersDataSourceControl.comboBoxFilterEngine.IsEnabled = true;
                this.filtersDataSourceControl.comboBoxFilterEngine.SelectedIndex = (dataBand.FilterEngine == StiFilterEngine.ReportEngine) ? 0 : 1;
            }
            else 
            {
                this.filtersDataSourceControl.comboBoxFilterEngine.IsEnabled = false;
            }

            this.filtersDataSourceControl.checkBoxFilterOn.IsChecked = this.Filter.FilterOn;
        }

        /// <summary>
        /// Each page is built only when the component implements the matching interface and is not
        /// an empty band; otherwise the page is collapsed. A designer option can still collapse the
        /// page afterwards. BuildSources runs first, and its selection handler may mark pages
        /// visible; the later checks then collapse whatever the component or options disallow.
        /// Build never sets a page back to visible itself.
        /// </summary>
        private void Build()
        {
            if (this.component is IStiDataSource || this.component is IStiBusinessObject)
            {
                if (!(this.component is StiEmptyBand))
                {
                    // The count field applies only to data bands, so other data components hide
                    // it.
                    if (!(this.component is StiDataBand))
                        this.panelCountData.Visibility = System.Windows.Visibility.Collapsed;

                    this.BuildSources();
                }
                else
                    this.pageDataSource.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
                this.pageDataSource.Visibility = System.Windows.Visibility.Collapsed;

            if (!StiOptions.Designer.DataBandEditor.DataSourceVisible)
                this.pageDataSource.Visibility = System.Windows.Visibility.Collapsed;

            if (this.component is IStiDataRelation && !(this.component is StiEmptyBand))
            {
                // Captured before BuildDataRelations so the tree can preselect it.
                selectedRelation = (this.component as IStiDataRelation).DataRelation;
                BuildDataRelations();
            }
            else
                this.pageDataSourceDataRelation.Visibility = System.Windows.Visibility.Collapsed;

            if (!StiOptions.Designer.DataBandEditor.DataRelationVisible)
                this.pageDataSourceDataRelation.Visibility = System.Windows.Visibility.Collapsed;

            if (this.component is IStiMasterComponent)
            {
                BuildMasterComponent();
            }
            else
                this.pageDataSourceMasterComponent.Visibility = System.Windows.Visibility.Collapsed;

            if (!StiOptions.Designer.DataBandEditor.MasterComponentVisible)
                this.pageDataSourceMasterComponent.Visibility = System.Windows.Visibility.Collapsed;

            if (this.component is IStiSort && !(this.component is StiEmptyBand))
            {                
                BuildSort();                
            }
            else 
            {
                this.pageDataSourceSort.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (!StiOptions.Designer.DataBandEditor.SortVisible)
                this.pageDataSourceSort.Visibility = System.Windows.Visibility.Collapsed;

            if (this.component is IStiFilter && !(this.component is StiEmptyBand))
            {
                BuildFilters();                
            }
            else 
            {
                this.pageDataSourceFilters.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (!StiOptions.Designer.DataBandEditor.FiltersVisible)
                this.pageDataSourceFilters.Visibility = System.Windows.Visibility.Collapsed;


            // The business-object sort and filter pages use the same conditions as the data-source
            // ones. Which set stays visible is decided by the data source tree selection.
            if (this.component is IStiSort && !(this.component is StiEmptyBand))
            {
                BuildBusinessObjectSort();
            }
            else
            {
                this.pageBusinessObjectSort.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (!StiOptions.Designer.DataBandEditor.SortVisible)
                this.pageBusinessObjectSort.Visibility = System.Windows.Visibility.Collapsed;

            if (this.component is IStiFilter && !(this.component is StiEmptyBand))
            {
                BuildBusinessObjectFilters();
            }
            else
            {
                this.pageBusinessObjectFilters.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (!StiOptions.Designer.DataBandEditor.FiltersVisible)
                this.pageBusinessObjectFilters.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Returns the data source behind the selected tree node. It returns null when the data
        /// source page is hidden, nothing is selected, or the node holds anything else (folder,
        /// business object, the "not assigned" node).
        /// </summary>
        private StiDataSource GetSelectedDataSource()
        {
            if (this.pageDataSource.Visibility != System.Windows.Visibility.Visible) return null;

            // Side effect: every call copies the count field into the data band, including calls
            // from the selection handler and BuildDataRelations.
            if (this.component is StiDataBand)
            {
                (this.component as StiDataBand).CountData = this.nupCountData.Value;
            }
            if (this.tvDataSources.SelectedItem == null || ((StiTreeViewItem)this.tvDataSources.SelectedItem).Tag == null) return null;

            if (((StiTreeViewItem)this.tvDataSources.SelectedItem).Tag != null)
            {
                return ((StiTreeViewItem)this.tvDataSources.SelectedItem).Tag as StiDataSource;
            }
            else 
            { 
                return null; 
            }
        }

        /// <summary>
        /// Gives the business-object sort control the component's business object and its current
        /// sort settings.
        /// </summary>
        private void BuildBusinessObjectSort()
        {
            this.columnsBusinessObjectSort.BusinessObject = this.BusinessObject.BusinessObject;
            this.columnsBusinessObjectSort.Sort = this.Sort.Sort;
        }

        /// <summary>
        /// Mirrors BuildFilters for the business-object filter control, except that a filter mode
        /// other than And or Or leaves the combo unchanged.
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

            var dataBand = this.component as StiDataBand;
            if (dataBand != null)
            {
                this.filtersBusinessObjectControl.comboBoxFilterEngine.IsEnabled = true;
                this.filtersBusinessObjectControl.comboBoxFilterEngine.SelectedIndex = (dataBand.FilterEngine == StiFilterEngine.ReportEngine) ? 0 : 1;
            }
            else
            {
                this.filtersBusinessObjectControl.comboBoxFilterEngine.IsEnabled = false;
            }

            this.filtersBusinessObjectControl.checkBoxFilterOn.IsChecked = this.Filter.FilterOn;
        }

        /// <summary>
        /// Returns the business object behind the selected node, or null when the data source page
        /// is hidden, nothing is selected, or the node's Tag is not a business object.
        /// </summary>
        private StiBusinessObject GetSelectedBusinessObject()
        {
            if (this.pageDataSource.Visibility != System.Windows.Visibility.Visible) return null;

            if (this.tvDataSources.SelectedItem == null) return null;

            return ((StiTreeViewItem)this.tvDataSources.SelectedItem).Tag as StiBusinessObject;
        }
        #endregion

        #region Method.Public
        /// <summary>
        /// Writes the editor's state back to the component. Both bindings are cleared first and
        /// then set from the selection, so at most one of data source and business object stays
        /// assigned. Relation, master, sort and filters are written only from pages that are
        /// visible, so collapsed pages keep the component's old values.
        /// </summary>
        public void SaveData()
        {
            if (this.component != null && this.component.Report != null && this.component.Report.Designer != null)
            {
                // Taken before any property changes, so a single undo restores the component as it
                // was before saving.
                this.component.Report.Designer.UndoRedoSave(StiLocalization.Get("Components", "StiDataBand"), true);
            }

            StiDataSource source = this.GetSelectedDataSource();
            StiBusinessObject bObject = this.GetSelectedBusinessObject();

            this.BusinessObject.BusinessObjectGuid = string.Empty;
            this.DataSource.DataSourceName = string.Empty;
            var dataBand = this.component as StiDataBand;
            if (dataBand != null)
            {
                dataBand.CountData = this.nupCountData.Value;
            }

            if (source != null)
            {
                this.DataSource.DataSourceName = source.Name;
            }

            if (bObject != null)
            {
                this.BusinessObject.BusinessObjectGuid = bObject.Guid;
            }

            // Count mode wins over a selected source. For example, a count of 5 with a data source
            // chosen stores an empty DataSourceName and CountData 5.
            if (this.nupCountData.Value > 0 && dataBand != null)
            {
                // для режима CountData обязательно следует сделать пустым свойство DataSource.
                this.DataSource.DataSourceName = string.Empty;
                dataBand.CountData = this.nupCountData.Value;
            }

            if (this.pageDataSourceDataRelation.Visibility == System.Windows.Visibility.Visible)
            {
                // The "not assigned" node has no Tag, which clears the relation. A chosen relation
                // is stored by its NameInSource.
                if (((StiTreeViewItem)this.tvRelations.SelectedItem).Tag != null)
                {
                    this.DataRelation.DataRelationName = (((StiTreeViewItem)this.tvRelations.SelectedItem).Tag as StiDataRelation).NameInSource;
                }
                else
                {
                    this.DataRelation.DataRelationName = null;
                }
            }

            if (this.pageDataSourceMasterComponent.Visibility == System.Windows.Visibility.Visible)
            {
                // The "not assigned" node clears the master; any other node's Tag is the candidate
                // component itself.
                if (((StiTreeViewItem)this.tvMasterComponent.SelectedItem).Tag != null)
                {
                    this.MasterComponent.MasterComponent = ((StiTreeViewItem)this.tvMasterComponent.SelectedItem).Tag as StiComponent;
                }
                else
                {
                    this.MasterComponent.MasterComponent = null;
                }
            }

            if (this.pageDataSourceSort.Visibility == System.Windows.Visibility.Visible)
            {
                this.Sort.Sort = this.columnsDataSourceSort.Sort;
            }

            if (this.pageDataSourceFilters.Visibility == System.Windows.Visibility.Visible)
            {
                // Index 0 maps to And and 1 to Or; any other index leaves the mode unchanged.
                if (this.filtersDataSourceControl.comboBoxFilterMode.SelectedIndex == 0)
                {
                    this.Filter.FilterMode = StiFilterMode.And;
                }
                else if (this.filtersDataSourceControl.comboBoxFilterMode.SelectedIndex == 1)
                {
                    this.Filter.FilterMode = StiFilterMode.Or;
                }
                
                if (dataBand != null)
                {
                    // Index 0 stores the report engine; any other index stores SQLQuery.
                    dataBand.FilterEngine = this.filtersDataSourceControl.comboBoxFilterEngine.SelectedIndex == 0 ? StiFilterEngine.ReportEngine : StiFilterEngine.SQLQuery;
                }

                this.filtersDataSourceControl.FillFilters(this.Filter.Filters);
                // An indeterminate check box state is saved as false.
                this.Filter.FilterOn = this.filtersDataSourceControl.checkBoxFilterOn.IsChecked.GetValueOrDefault();
            }


            // The business-object pages write to the same Sort and Filter properties as the
            // data-source pages. The selection handler keeps only one of the two sets visible.
            if (this.pageBusinessObjectSort.Visibility == System.Windows.Visibility.Visible)
            {
                this.Sort.Sort = this.columnsBusinessObjectSort.Sort;
            }

            if (this.pageBusinessObjectFilters.Visibility == System.Windows.Visibility.Visible)
            {
                if (this.filtersBusinessObjectControl.comboBoxFilterMode.SelectedIndex == 0)
                {
                    this.Filter.FilterMode = StiFilterMode.And;
                }
                else if (this.filtersBusinessObjectControl.comboBoxFilterMode.SelectedIndex == 1)
                {
                    this.Filter.FilterMode = StiFilterMode.Or;
                }

                if (dataBand != null)
                {
                    dataBand.FilterEngine = this.filtersBusinessObjectControl.comboBoxFilterEngine.SelectedIndex == 0 ? StiFilterEngine.ReportEngine : StiFilterEngine.SQLQuery;
                }

                this.filtersBusinessObjectControl.FillFilters(this.Filter.Filters);                
                this.Filter.FilterOn = this.filtersBusinessObjectControl.checkBoxFilterOn.IsChecked.GetValueOrDefault();
            }
        }
        #endregion

        #region Event Close
        /// <summary>
        /// Raised by InvokeClose so a hosting window can react to a close request.
        /// </summary>
        public event EventHandler Close;
        /// <summary>
        /// Empty hook that runs after the Close subscribers, for subclasses to override.
        /// </summary>
        protected virtual void OnClose(object sender)
        {
            
        }
        public void InvokeClose()
        {
            if (this.Close != null) this.Close(this, EventArgs.Empty);
            this.OnClose(this);
        }
        #endregion

        #region Events
        /// <summary>
        /// Waits for the new data source dialog, then rebuilds every page so the new source appears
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
                // Build runs right after this call returns, so the tree shows whatever the
                // dictionary holds at that moment.
                this.designerControl.DictionaryPanelService.InvokeBusinessObjectNew();
                this.Build();
            }
        }

        /// <summary>
        /// A count above zero makes the band ignore its data source, so the data source tree is
        /// disabled until the count returns to zero.
        /// </summary>
        private void nupCountDataSelectionChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.tvDataSources.IsEnabled = nupCountData.Value == 0;
        }

        /// <summary>
        /// Marked handled so the routed selection change does not reach outer selectors. The
        /// relation tree is rebuilt each time its page is opened, so it follows the data source
        /// selected at that moment.
        /// </summary>
        private void tabControlSelectionChanged(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.pageDataSourceDataRelation.IsSelected)
            {
                BuildDataRelations();
            }
        }
        private void buttonNewDataRelationClick(object sender, RoutedEventArgs e)
        {
            if (this.designerControl != null && this.designerControl.DictionaryPanelService != null)
            {
                // The relation tree is rebuilt by Build afterwards, or again when its page is
                // reopened.
                this.designerControl.DictionaryPanelService.InvokeRelationNew();
                this.Build();
            }
        }

        /// <summary>
        /// Selecting a business object shows the master page plus the business-object sort and
        /// filter pages. Any other node, including folders and the "not assigned" node, shows the
        /// data-source pages with a null or real source. The matching sort and filter controls are
        /// told about the new source or object.
        /// </summary>
        private void tvDataSourcesSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            StiDataSource source = this.GetSelectedDataSource();
            StiBusinessObject bObj = this.GetSelectedBusinessObject();
            if (bObj != null)
            {
                this.pageDataSourceDataRelation.Visibility = System.Windows.Visibility.Collapsed;
                this.pageDataSourceMasterComponent.Visibility = System.Windows.Visibility.Visible;
                this.pageDataSourceSort.Visibility = System.Windows.Visibility.Collapsed;
                this.pageDataSourceFilters.Visibility = System.Windows.Visibility.Collapsed;

                this.pageBusinessObjectSort.Visibility = System.Windows.Visibility.Visible;
                this.pageBusinessObjectFilters.Visibility = System.Windows.Visibility.Visible;

                this.columnsBusinessObjectSort.UpdateDSBOInSortZoneControls(null, bObj);
                this.filtersBusinessObjectControl.UpdateDSBOInSortZoneControls(null, bObj);
            }
            else
            {
                this.pageDataSourceDataRelation.Visibility = System.Windows.Visibility.Visible;
                this.pageDataSourceMasterComponent.Visibility = System.Windows.Visibility.Visible;
                this.pageDataSourceSort.Visibility = System.Windows.Visibility.Visible;
                this.pageDataSourceFilters.Visibility = System.Windows.Visibility.Visible;

                this.pageBusinessObjectSort.Visibility = System.Windows.Visibility.Collapsed;
                this.pageBusinessObjectFilters.Visibility = System.Windows.Visibility.Collapsed;

                this.columnsDataSourceSort.UpdateDSBOInSortZoneControls(source, null);
                this.filtersDataSourceControl.UpdateDSBOInSortZoneControls(source, null);
            }
        }

        /// <summary>
        /// Expanding a node that holds a data object (source, business object, relation, column or
        /// reflected property) lets the builder fill its children on demand.
        /// </summary>
        private void tvDataExpanded(object sender, RoutedEventArgs e)
        {
            var item = e.OriginalSource as StiTreeViewItem;
            
            Object tag = item.Tag;
            if (tag != null)
            {
                if (tag is StiDataSource || tag is StiBusinessObject ||
                    tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo)
                {
                    this.builder.ExpandedDataObject(item, false, false);
                }
            }
        }

        private void tvDataCollapsed(object sender, RoutedEventArgs e)
        {
            // Set when the collapsed node is a root group or a data object node whose children are
            // built lazily.
            bool passed = false;

            var item = e.OriginalSource as StiTreeViewItem;
            
            // Root group nodes are recognised by their InternalTag string; all other nodes are
            // checked through their Tag.
            object intTag = item.InternalTag;
            if (intTag != null)
            {
                var strIntTag = intTag as string;
                if (strIntTag != null && (strIntTag == "DataSources" || strIntTag == "BusinessObjects"))
                {
                    passed = true;
                }
            }
            else
            {
                var tag = item.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject ||
                        tag is StiDataRelation)
                    {
                        passed = true;
                    }
                }
            }

            // Drops the loaded children and leaves one placeholder item, so the node keeps its
            // expander and is filled again on the next expand.
            if (passed)
            {
                item.Items.Clear();
                var node = new StiEmptyTreeViewItem();
                item.Items.Add(node);
            }
        }
        #endregion
    }
}
