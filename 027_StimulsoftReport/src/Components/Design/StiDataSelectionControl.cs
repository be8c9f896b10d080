/*
 * Provides a Windows Forms editor for a report component's data binding: its data source or
 * business object, parent relation, master component, sort, filters and, for data bands, count
 * data. Assigning Component runs Build, which fills the three trees and the sort and filter
 * editors and hides each tab page that the component's interfaces or the StiOptions data band
 * editor flags rule out. RefreshTabsStatus then shows either the data-source Sort/Filters pages or
 * the business-object ones, depending on the node picked in the data source tree. SaveData records
 * an undo step and writes every visible page's choice back into the component. A 500 ms timer
 * refreshes the tab markers, and the relation tree is rebuilt lazily, using pageRelationsFirstInit
 * and lastDataSourcePageRelations to skip rebuilds for an unchanged source.
 */
namespace Stimulsoft.Report.Components.Design;

using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Design.Wizards;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.App;
using Stimulsoft.Base.DraleBex;

/// <summary>
/// Holds seven tab pages in a fixed order. The first five match the StartTab values 0 to 4, and the
/// business-object Sort and Filters pages sit at 5 and 6. Code that indexes TabControl.Controls
/// relies on this order. ToolboxItem(false) keeps the control out of the designer toolbox.
/// </summary>
[ToolboxItem(false)]
public class StiDataSelectionControl : UserControl
{
    #region Enums
    /// <summary>
    /// Each value equals the index of a page in TabControl.Controls, as added in
    /// InitializeComponent.
    /// </summary>
    public enum StartTab
    {
        DataSource = 0,
        DataRelation = 1,
        MasterComponent = 2,
        Sort = 3,
        Filters = 4
    }
    #endregion

    #region Fields
    /// <summary>
    /// When true, the next BuildDataRelations call rebuilds even if the selected data source is
    /// unchanged. Build and the new-relation button set it, and each rebuild clears it.
    /// </summary>
    private bool pageRelationsFirstInit;
    /// <summary>
    /// Data source the relation tree was last built for. Together with the flag above, it lets
    /// repeated visits to the relation tab skip the rebuild.
    /// </summary>
    private StiDataSource lastDataSourcePageRelations;
    /// <summary>
    /// Parent relations of that data source, or an empty collection when no data source is
    /// selected.
    /// </summary>
    private StiDataRelationsCollection relations;
    /// <summary>
    /// Relation to reselect after each rebuild. It starts from the component's DataRelation and
    /// then follows clicks on relation nodes.
    /// </summary>
    private StiDataRelation selectedRelation;

    /// <summary>
    /// Fills the business-object branch of the data source tree and handles expansion of
    /// business-object nodes.
    /// </summary>
    private StiDataBuilder dataBuilder = new();
    StiComponent component;
    IContainer components;
    /// <summary>
    /// Caches, per component type, the image index given to that type's icon in the
    /// master-component tree.
    /// </summary>
    private Hashtable hashMasterComponentIcons = new();

    private StiTabControl TabControl;
    private StiTabPage pageDataSource;
    private StiTabPage pageDataSourceDataRelation;
    private StiTabPage pageDataSourceMasterComponent;
    private StiTabPage pageDataSourceSort;
    private StiTabPage pageDataSourceFilters;
    private StiTabPage pageBusinessObjectSort;
    private StiTabPage pageBusinessObjectFilters;
    private StiTreeViewUX tvDataSources;
    private StiColumnsSort columnsBusinessObjectSort;
    private StiColumnsFilters filtersBusinessObjectControl;
    private StiColumnsSort columnsDataSourceSort;
    private StiColumnsFilters filtersDataSourceControl;
    private StiTreeViewUX tvRelations;
    private StiTreeViewUX tvMasterComponent;
    public StiGroupPanel dataSourcePanel;
    public StiGroupPanel panelDataRelation;
    private StiGroupPanel gbCountData;
    public StiEditBox editCountData;
    private StiLabel lbCountData;
    /// <summary>
    /// Drives TimerMarker_Tick every 500 ms. SaveData stops it.
    /// </summary>
    private System.Windows.Forms.Timer timerMarker;
    private StiButton tbNewDataSource;
    private StiButton tbNewBusinessObject;
    private StiButton tbNewDataRelation;
    private StiPanelBox panelBoxDataSources;
    private StiPanelBox panelBoxRelations;
    private StiPanelBox panelBoxMasterComponent;
    private StiNothingControl nothingDataSources;
    private StiNothingControl nothingRelations;
    private StiNothingControl nothingMasterComponents;
    #endregion

    #region Constructors
    public StiDataSelectionControl()
    {
        InitializeComponent();

        // When DesignMode is set, the image lists, localization, option-driven button visibility
        // and button sizing are all skipped.
        if (this.DesignMode)
            return;

        this.tvDataSources.ImageList = StiDataImages.Images;
        this.tvRelations.ImageList = StiDataImages.Images;

        Localize();

        this.tbNewDataSource.Visible = StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem;
        this.tbNewBusinessObject.Visible = StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem && !StiOptions.Designer.IsBICreatorDesigner;

        // With both new-item buttons hidden, the button panel is hidden and the tree moves up and
        // grows to take its space.
        if (!StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem && !StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem)
        {
            this.dataSourcePanel.Visible = false;
            this.tvDataSources.Top = StiScaleUI.I3;
            this.tvDataSources.Height += StiScaleUI.I(28);
        }

        this.tbNewDataRelation.Enabled = StiOptions.Designer.Panels.Dictionary.ShowRelationNewMenuItem;

        // Runs after Localize because the button widths depend on the localized captions.
        MeasureButtonSize();
    }
    #endregion

    #region  Properties
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public StiComponent Component
    {
        get
        {
            return this.component;
        }
        set
        {
            // A null value is only stored. A non-null value hands its report to both filter
            // editors and runs a full Build, including the master-component tree. Report is
            // reached through component.Page, so the component must already sit on a page.
            this.component = value;
            if (value != null)
            {
                this.filtersDataSourceControl.Report = Report;
                this.filtersBusinessObjectControl.Report = Report;

                Build(true);
            }
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public StartTab TabulatorTabIndex
    {
        get
        {
            return (StartTab)this.TabControl.SelectedIndex;
        }
        set
        {
            // Sort and Filters open the business-object pages (two places on) while the
            // data-source ones are hidden for a band's business object.
            var index = (int)value;
            // For example, StartTab.Filters (4) with pageDataSourceFilters hidden selects index 6,
            // pageBusinessObjectFilters. DataSource, DataRelation and MasterComponent always map
            // straight to their own index.
            this.TabControl.SelectedIndex = value >= StartTab.Sort && ((StiTabPage)this.TabControl.Controls[index]).Invisible ? index + 2 : index;
        }
    }

    /// <summary>
    /// Dereferences component and its Page, so it works only after Component is set to a component
    /// placed on a page.
    /// </summary>
    StiReport Report => this.component.Page.Report;

    /// <summary>
    /// Each of these interface views is null when the component lacks that interface. Build calls
    /// the matching builder only after its own type test on the component.
    /// </summary>
    IStiBusinessObject BusinessObject => this.component as IStiBusinessObject;

    IStiDataSource DataSource => this.component as IStiDataSource;

    IStiFilter Filter => this.component as IStiFilter;

    IStiDataRelation DataRelation => this.component as IStiDataRelation;

    IStiMasterComponent MasterComponent => this.component as IStiMasterComponent;

    IStiSort Sort => this.component as IStiSort;
    #endregion

    #region Methods
    private void Localize()
    {
        // LockRefresh and UnlockRefresh bracket the caption changes so the tab strip is redrawn
        // once instead of once per page.
        this.TabControl.LockRefresh();
        this.pageDataSource.Text = StiLocalization.Get("PropertyMain", "DataSource");
        this.pageDataSourceDataRelation.Text = StiLocalization.Get("PropertyMain", "Relation");
        this.pageDataSourceMasterComponent.Text = StiLocalization.Get("PropertyMain", "MasterComponent");
        this.pageDataSourceSort.Text = StiLocalization.Get("PropertyMain", "Sort");
        this.pageDataSourceFilters.Text = StiLocalization.Get("PropertyMain", "Filters");
        this.pageBusinessObjectSort.Text = StiLocalization.Get("PropertyMain", "Sort");
        this.pageBusinessObjectFilters.Text = StiLocalization.Get("PropertyMain", "Filters");
        this.TabControl.UnlockRefresh();

        this.tbNewDataSource.Text = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
        this.tbNewBusinessObject.Text = StiLocalization.Get("FormDictionaryDesigner", "NewBusinessObject");
        this.tbNewDataRelation.Text = StiLocalization.Get("FormDictionaryDesigner", "RelationNew");
        // MeasureButtonSize, called after Localize, places this button again from the measured
        // widths.
        this.tbNewBusinessObject.Left = this.tbNewDataSource.Right + StiScaleUI.I12;
        this.lbCountData.Text = Loc.GetCleaned("Report", "LabelCountData");

        // Takes the first tip text registered for CountData as the hint, or null when there is
        // none.
        this.editCountData.Hint = StiExpressionTipHelper.Get(StiExpressionTip.CountData).FirstOrDefault();

        this.nothingDataSources.EmptyText = this.nothingRelations.EmptyText = this.nothingMasterComponents.EmptyText = Loc.GetMain("NoElements");
    }

    /// <summary>
    /// Reloads every image the control shows at the current scale. The constructor does not call
    /// it.
    /// </summary>
    public void DoScaling()
    {
        this.nothingDataSources.EmptyImage = StiReportDesignImages.Actions.Dictionary(Stimulsoft.Base.StiImageSize.Size32x32, false);
        this.nothingRelations.EmptyImage = StiReportDesignImages.Actions.Dictionary(Stimulsoft.Base.StiImageSize.Size32x32, false);
        this.nothingMasterComponents.EmptyImage = StiReportImages.Components.DataBand(Stimulsoft.Base.StiImageSize.Size32x32, false);

        this.TabControl.LockRefresh();

        this.TabControl.TabHeaderHeight = StiUX.EditorTabHeaderHeight;
        this.pageBusinessObjectFilters.Image = StiReportDesignImages.Tasks.DataFilters(Stimulsoft.Base.StiImageSize.Size16x16);
        this.pageBusinessObjectSort.Image = StiReportDesignImages.Tasks.DataSort(Stimulsoft.Base.StiImageSize.Size16x16);
        this.pageDataSource.Image = StiReportDesignImages.Tasks.DataDataSource(Stimulsoft.Base.StiImageSize.Size16x16);
        this.pageDataSourceDataRelation.Image = StiReportDesignImages.Tasks.DataRelation(Stimulsoft.Base.StiImageSize.Size16x16);
        this.pageDataSourceFilters.Image = StiReportDesignImages.Tasks.DataFilters(Stimulsoft.Base.StiImageSize.Size16x16);
        this.pageDataSourceMasterComponent.Image = StiReportDesignImages.Tasks.DataMasterComponent(Stimulsoft.Base.StiImageSize.Size16x16);
        this.pageDataSourceSort.Image = StiReportDesignImages.Tasks.DataSort(Stimulsoft.Base.StiImageSize.Size16x16);
        this.TabControl.UnlockRefresh();

        this.editCountData.Image = StiReportDesignImages.Actions.EditSmall(Stimulsoft.Base.StiImageSize.Size16);
    }

    /// <summary>
    /// Sizes each new-item button to its measured caption width plus a scaled margin. It then
    /// places the business-object button just right of the data-source button, keeping its vertical
    /// position.
    /// </summary>
    private void MeasureButtonSize()
    {
        string dataSourceText = tbNewDataSource.Text;
        string businessText = tbNewBusinessObject.Text;

        Size sizeDataSource = TextRenderer.MeasureText(dataSourceText, tbNewDataSource.Font);
        Size sizeBusiness = TextRenderer.MeasureText(businessText, tbNewBusinessObject.Font);

        this.tbNewDataSource.Width = sizeDataSource.Width + StiScaleUI.I20;
        this.tbNewBusinessObject.Width = sizeBusiness.Width + StiScaleUI.I20;
        this.tbNewBusinessObject.Location = new Point(this.tbNewDataSource.Right + StiScaleUI.I11, this.tbNewBusinessObject.Location.Y);
    }

    /// <summary>
    /// Fills the count data box first, then rebuilds the data source tree. The tree has a Not
    /// Assigned node at index 0, data sources grouped under one node per category, and a Business
    /// Objects root. The node for the component's current binding is selected, and Not Assigned is
    /// the fallback.
    /// </summary>
    private void BuildDataSources()
    {
        // DataSource is the component viewed as IStiDataSource, so this branch is taken only for
        // data bands. Every other component gets a disabled count data box.
        if (DataSource is StiDataBand)
        {
            string expCountData = StiAppExpressionHelper.GetExpressionValue(DataSource as StiDataBand, "CountData");
            // An expression stored for CountData takes precedence and is shown in its packed
            // designer form. Otherwise the plain integer is shown.
            if (expCountData != null)
            {
                this.editCountData.Text = StiExpressionPacker.PackExpression(expCountData, this.Report.Designer, false);
            }
            else
            {
                this.editCountData.Text = (DataSource as StiDataBand).CountData.ToString();
            }
        }
        else
        {
            this.editCountData.Enabled = false;
        }

        var dataSources = this.Report.Dictionary.DataSources;

        this.tvDataSources.Nodes.Clear();

        // When the dictionary has neither data sources nor business objects, the tree stays empty
        // and only the placeholder below shows.
        if (dataSources.Count > 0 || this.Report.Dictionary.BusinessObjects.Count > 0)
        {
            this.tvDataSources.Nodes.Add(new TreeNode("[" + Loc.Get("Report", "NotAssigned") + "]", 0, 0));

            foreach (StiDataSource dataSource in dataSources)
            {
                var imageKey = GetDataSourceImageKey(dataSource);
                var node = new TreeNode(dataSource.ToString())
                {
                    ImageKey = imageKey,
                    SelectedImageKey = imageKey
                };
                node.Tag = dataSource;
                string catName = dataSource.GetCategoryName();

                TreeNode catNode = null;
                // Only top-level nodes are searched, so sources with the same category name share
                // one node. For example, two sources in category "Sales" end up under a single
                // "Sales" node.
                foreach (TreeNode n in tvDataSources.Nodes)
                {
                    if (n.Text == catName)
                    {
                        catNode = n;
                        break;
                    }
                }
                if (catNode == null)
                {
                    catNode = new TreeNode(catName)
                    {
                        ImageKey = "Database",
                        SelectedImageKey = "Database"
                    };
                    this.tvDataSources.Nodes.Add(catNode);
                }
                catNode.Nodes.Add(node);

                // Matches by reference against the component's current data source. If several
                // nodes match, the last one wins.
                if (dataSource == DataSource.DataSource)
                {
                    this.tvDataSources.SelectedNode = node;
                }
            }

            if (this.Report.Dictionary.BusinessObjects.Count > 0)
            {
                TreeNode root = new TreeNode(StiLocalization.Get("Report", "BusinessObjects"))
                {
                    ImageKey = "BusinessObject",
                    SelectedImageKey = "BusinessObject"
                };
                this.tvDataSources.Nodes.Add(root);
                this.dataBuilder.BuildBusinessObjects(this.Report.Dictionary.BusinessObjects, root, false, false);

#pragma warning disable CS0618
                // CS0618 is silenced for the business-object lookup, which runs only when no data
                // source node was selected.
                if (this.tvDataSources.SelectedNode == null)
                    SelectNode(this.BusinessObject, this.tvDataSources.Nodes);
#pragma warning restore CS0618
            }

            // Falls back to the Not Assigned node so the tree always has a selection once it has
            // nodes.
            if (this.tvDataSources.SelectedNode == null)
                this.tvDataSources.SelectedNode = this.tvDataSources.Nodes[0];
            this.tvDataSources.ExpandAll();
            this.tvDataSources.SelectedNode?.EnsureVisible();
        }
        // The placeholder is visible only when the tree has no nodes at all.
        this.nothingDataSources.Visible = this.tvDataSources.Nodes.Count == 0;
    }

    static string GetDataSourceImageKey(StiDataSource dataSource)
    {
        // Data transformations get their own icon; every other data source uses the generic one.
        return dataSource is StiDataTransformation ? "DataTransformation" : "DataSource";
    }

    /// <summary>
    /// Searches depth first for a node whose StiBusinessObject Guid equals the given object's
    /// BusinessObjectGuid. Each collapsed node it passes is expanded, which raises
    /// TreeViewDataSources_BeforeExpand so dataBuilder can handle the node before its children are
    /// searched.
    /// </summary>
    void SelectNode(IStiBusinessObject businessObject, TreeNodeCollection nodes)
    {
        // Nothing is searched when the component's business object guid is null or empty.
        if (string.IsNullOrEmpty(BusinessObject.BusinessObjectGuid))
            return;

        foreach (TreeNode node in nodes)
        {
            if (node.Tag is StiBusinessObject && (node.Tag as StiBusinessObject).Guid == businessObject.BusinessObjectGuid)
            {
                this.tvDataSources.SelectedNode = node;
                return;
            }

            if (node.Nodes.Count > 0 && !node.IsExpanded)
                node.Expand();

            SelectNode(businessObject, node.Nodes);
        }
    }

    private void BuildDataRelations()
    {
        // GetSelectedDataSource also applies the count data text to a data band, so this call has
        // that side effect.
        StiDataSource dataSource = GetSelectedDataSource();

        // Skips the rebuild when the selected source is the one the tree was built for and no
        // forced rebuild is pending. For example, opening the relation tab twice with the same
        // source rebuilds only once.
        if (!this.pageRelationsFirstInit && dataSource == this.lastDataSourcePageRelations)
        {
            return;
        }
        this.pageRelationsFirstInit = false;
        this.lastDataSourcePageRelations = dataSource;

        if (dataSource != null)
        {
            this.relations = dataSource.GetParentRelations();
        }
        else
        {
            // An empty collection bound to the dictionary stands in for "no source", leaving the
            // tree empty and the placeholder shown.
            this.relations = new StiDataRelationsCollection(this.Report.Dictionary);
        }

        this.tvRelations.Nodes.Clear();

        if (this.relations.Count > 0)
        {
            // Not Assigned is selected first, so it stays selected unless selectedRelation is
            // found in the loop.
            this.tvRelations.Nodes.Add(new TreeNode("[" + StiLocalization.Get("Report", "NotAssigned") + "]", 0, 0));
            this.tvRelations.SelectedNode = this.tvRelations.Nodes[0];

            string imageKey = "DataRelation";
            string catImageKey = "Database";

            foreach (StiDataRelation rel in this.relations)
            {
                var relNode = new TreeNode(rel.ToString()) { ImageKey = imageKey, SelectedImageKey = imageKey, Tag = rel };

                // The relation is grouped under its child source's category, falling back to the
                // parent source's category. A relation with neither source is added at the top
                // level.
                var relSource = rel.ChildSource;
                if (relSource == null) relSource = rel.ParentSource;

                if (relSource != null)
                {
                    string catName = relSource.GetCategoryName();
                    TreeNode catNode = null;
                    foreach (TreeNode n in this.tvRelations.Nodes)
                    {
                        if (n.Text == catName)
                        {
                            catNode = n;
                            break;
                        }
                    }
                    if (catNode == null)
                    {
                        catNode = new TreeNode(catName) { ImageKey = catImageKey, SelectedImageKey = catImageKey };
                        this.tvRelations.Nodes.Add(catNode);
                    }

                    catNode.Nodes.Add(relNode);
                }
                else this.tvRelations.Nodes.Add(relNode);

                if (rel == this.selectedRelation)
                {
                    this.tvRelations.SelectedNode = relNode;
                }
            }

            this.tvRelations.ExpandAll();
        }
        this.nothingRelations.Visible = this.relations.Count == 0;
    }

    private void BuildMasterComponent()
    {
        // A fresh image list is built on each call; entry 0 is the Close image used by the Not
        // Assigned node.
        var imageList = new ImageList
        {
            ColorDepth = ColorDepth.Depth32Bit,
            ImageSize = new Size(StiScaleUI.I16, StiScaleUI.I16)
        };
        imageList.Images.Add("Close", StiReportImages.Engine.Close(Stimulsoft.Base.StiImageSize.Size16));

        // Candidates start as every component on the edited component's page.
        StiComponentsCollection components = [];
        components.AddRange(this.component.Page.GetComponents());

        var subReport = StiSubReport.GetSubReportForPage(this.component.Page);
        // When the page belongs to a subreport, the component hosting that subreport is also
        // offered. For a child band, its master band is offered instead of the child band.
        if (subReport != null && subReport.Parent != null)
        {
            var parent = subReport.Parent;
            if (parent is StiChildBand)
            {
                var master = (parent as StiChildBand).GetMaster();
                if (master != null) parent = master;
            }
            else if (parent is StiPanel)
            {
                while (parent is StiPanel && parent.Parent != null) parent = parent.Parent;
            }
            components.Add(parent);
        }

        // Cross data bands and charts may also use their own container as master, so their parent
        // is added as a candidate.
        if (this.component is StiCrossDataBand)
            components.Add(this.component.Parent);

        if ((this.component is IStiChartComponent))
            components.Add(this.component.Parent);

        this.tvMasterComponent.Nodes.Clear();
        this.tvMasterComponent.Nodes.Add(new TreeNode("[" + StiLocalization.Get("Report", "NotAssigned") + "]", 0, 0));
        this.tvMasterComponent.SelectedNode = this.tvMasterComponent.Nodes[0];
        this.tvMasterComponent.ImageList = imageList;

        Hashtable hash = new Hashtable();

        foreach (StiComponent comp in components)
        {
            if (comp is IStiMasterComponent)
            {
                // Excludes the edited component itself, identified by equal name on the same page.
                if (comp.Name != this.component.Name || comp.Page != this.component.Page)
                {
                    // Drops any component whose master is already the edited component, since
                    // saving it would make the two each other's master. Empty bands and
                    // duplicates, tracked in hash, are skipped too.
                    if ((comp as IStiMasterComponent).MasterComponent != this.component && !(comp is StiEmptyBand) && hash[comp] == null)
                    {
                        Type type = comp.GetType();
                        int imageIndex;
                        if (this.hashMasterComponentIcons.ContainsKey(type))
                        {
                            imageIndex = (int)this.hashMasterComponentIcons[type];
                        }
                        else
                        {
                            // Falls back to the generic component bitmap when the type has no
                            // toolbox image.
                            var bmp = StiReportImages.GetToolboxImage(comp.GetType().Name, Stimulsoft.Base.StiImageSize.Size16);
                            if (bmp == null)
                                bmp = StiImageResizer.GetImage(StiServiceBitmapAttribute.GetImage(typeof(StiComponent), false));
                            imageList.Images.Add(bmp);
                            imageIndex = imageList.Images.Count - 1;
                            this.hashMasterComponentIcons.Add(type, imageIndex);
                        }

                        var node = new TreeNode(comp.Name, imageIndex, imageIndex) { Tag = comp };
                        this.tvMasterComponent.Nodes.Add(node);

                        // Preselects the component currently set as master.
                        if (comp == MasterComponent.MasterComponent)
                            this.tvMasterComponent.SelectedNode = node;

                        hash[comp] = comp;
                    }
                }
            }
        }
        hash.Clear();

        this.tvMasterComponent.ExpandAll();
        // A single node means only Not Assigned was added. The tree is then emptied so the
        // placeholder shows alone.
        this.nothingMasterComponents.Visible = this.tvMasterComponent.Nodes.Count == 1;
        if (this.tvMasterComponent.Nodes.Count == 1)
            this.tvMasterComponent.Nodes.Clear();
    }

    /// <summary>
    /// Loads the component's sort into both sort editors, binding one to its data source and the
    /// other to its business object. RefreshTabsStatus later clears whichever binding does not
    /// match the tree selection.
    /// </summary>
    private void BuildSort()
    {
        this.columnsDataSourceSort.Sort = this.Sort.Sort;
        this.columnsDataSourceSort.DataSource = DataSource.DataSource;

        this.columnsBusinessObjectSort.BusinessObject = BusinessObject.BusinessObject;
        this.columnsBusinessObjectSort.Sort = Sort.Sort;
    }

    /// <summary>
    /// Loads the component's filters, filter mode and on/off state into both filter editors, bound
    /// as in BuildSort. RefreshTabsStatus then clears the editor that does not match the selection.
    /// </summary>
    private void BuildFilters()
    {
        this.filtersDataSourceControl.DataSource = DataSource.DataSource;
        this.filtersDataSourceControl.BuildFilters(Filter.Filters);
        this.filtersDataSourceControl.FilterMode = Filter.FilterMode;
        this.filtersDataSourceControl.FilterOn = Filter.FilterOn;

        this.filtersBusinessObjectControl.BusinessObject = BusinessObject.BusinessObject;
        this.filtersBusinessObjectControl.BuildFilters(Filter.Filters);
        this.filtersBusinessObjectControl.FilterMode = Filter.FilterMode;
        this.filtersBusinessObjectControl.FilterOn = Filter.FilterOn;
    }

    private void Build(bool refreshMasterComponent)
    {
        // Each page is hidden when the component lacks the page's interface or is a StiEmptyBand,
        // and again when its StiOptions flag is off. This method never makes a page visible again.
        if ((this.component is IStiDataSource || this.component is IStiBusinessObject) && !(this.component is StiEmptyBand))
        {
            if (!(this.component is StiDataBand))
            {
                // The count data group is shown only for data bands; otherwise the tree grows by
                // the group's height to fill the gap.
                this.gbCountData.Visible = false;
                this.tvDataSources.Height += this.gbCountData.Height;
            }

            BuildDataSources();
        }
        else
        {
            this.pageDataSource.Invisible = true;
        }

        if (!StiOptions.Designer.DataBandEditor.DataSourceVisible)
        {
            this.pageDataSource.Invisible = true;
        }

        if (this.component is IStiDataRelation && !(this.component is StiEmptyBand))
        {
            // Remembers the current relation so the rebuilt tree can select it. The flag forces
            // the rebuild even for an unchanged source.
            this.selectedRelation = ((IStiDataRelation)this.component).DataRelation;
            this.pageRelationsFirstInit = true;
            BuildDataRelations();
        }
        else
        {
            this.pageDataSourceDataRelation.Invisible = true;
        }
        if (!StiOptions.Designer.DataBandEditor.DataRelationVisible)
        {
            this.pageDataSourceDataRelation.Invisible = true;
        }

        // The new-item buttons pass false, leaving the master-component tree and page as they
        // were.
        if (refreshMasterComponent)
        {
            if (this.component is IStiMasterComponent)
                BuildMasterComponent();
            else
                this.pageDataSourceMasterComponent.Invisible = true;

            if (!StiOptions.Designer.DataBandEditor.MasterComponentVisible)
                this.pageDataSourceMasterComponent.Invisible = true;
        }

        if (this.component is IStiSort && !(this.component is StiEmptyBand))
        {
            BuildSort();
        }
        else
        {
            this.pageDataSourceSort.Invisible = true;
        }
        if (!StiOptions.Designer.DataBandEditor.SortVisible)
        {
            this.pageDataSourceSort.Invisible = true;
        }

        if (this.component is IStiFilter && !(this.component is StiEmptyBand))
        {
            BuildFilters();
        }
        else
        {
            this.pageDataSourceFilters.Invisible = true;
        }
        if (!StiOptions.Designer.DataBandEditor.FiltersVisible)
        {
            this.pageDataSourceFilters.Invisible = true;
        }

        if (this.component is IStiSort && !(this.component is StiEmptyBand))
        {
            BuildSort();
        }
        else
        {
            this.pageBusinessObjectSort.Invisible = true;
        }
        if (!StiOptions.Designer.DataBandEditor.SortVisible)
        {
            this.pageBusinessObjectSort.Invisible = true;
        }

        if (this.component is IStiFilter && !(this.component is StiEmptyBand))
        {
            BuildFilters();
        }
        else
        {
            this.pageBusinessObjectFilters.Invisible = true;
        }
        if (!StiOptions.Designer.DataBandEditor.FiltersVisible)
        {
            this.pageBusinessObjectFilters.Invisible = true;
        }

        // Recomputes the relation, master, sort and filter page visibility from the current tree
        // selection, so the values set above are final only for the data source page.
        RefreshTabsStatus();
    }

    /// <summary>
    /// Возвращает выбранную в дереве источник данных. Если не выбрано или отсутствует,
    /// то возвращается значение null.
    /// </summary>
    private StiDataSource GetSelectedDataSource()
    {
        // A sparkline reports its own data source, whatever the tree shows.
        if (this.component is StiSparkline)
        {
            return (this.component as StiSparkline).GetDataSource();
        }

        if (this.pageDataSource.Invisible)
            return null;

        // Each call writes the count data text into a data band. RefreshTabsStatus,
        // BuildDataRelations and SaveData all trigger this write.
        if (this.component is StiDataBand)
        {
            SetCountData((StiDataBand)this.component);
        }

        // Category, Not Assigned and business-object nodes carry no StiDataSource tag, so they
        // yield null.
        return this.tvDataSources.SelectedNode != null ?
            this.tvDataSources.SelectedNode.Tag as StiDataSource : null;
    }

    /// <summary>
    /// Возвращает выбранный в дереве бизнес-объект. Если не выбран или отсутствует,
    /// то возвращается значение null.
    /// </summary>
    private StiBusinessObject GetSelectedBusinessObject()
    {
        if (this.pageDataSource.Invisible)
            return null;

        return this.tvDataSources.SelectedNode != null ?
            this.tvDataSources.SelectedNode.Tag as StiBusinessObject : null;
    }
    #endregion

    #region Methods.Save
    public void SaveData()
    {
        // The timer is stopped before the component is changed, so no marker tick runs during or
        // after saving.
        this.timerMarker.Stop();
        if (this.component != null && this.component.Report != null && this.component.Report.Designer != null)
        {
            // The undo step is recorded before any property changes, so a single undo restores the
            // state as it was before saving.
            this.component.Report.Designer.UndoRedoSave(StiLocalization.Get("Components", "StiDataBand"), true);
        }

        // DataSource
        var sourceNode = GetSelectedDataSource();
        if (sourceNode != null)
        {
            if (this.DataSource != null)
                this.DataSource.DataSourceName = sourceNode.Name;
        }
        else if (this.DataSource != null)
            this.DataSource.DataSourceName = string.Empty;

        // A non-zero count data overrides the tree choice. For example, "10" empties
        // DataSourceName and sets CountData to 10, so the band prints ten rows with no source.
        if (!IsCountDataZero())
        {
            this.DataSource.DataSourceName = string.Empty;
            SetCountData(this.component as StiDataBand);
        }

        // DataRelations
        if (!this.pageDataSourceDataRelation.Invisible && this.DataRelation != null)
        {
            // Category and Not Assigned nodes have a null Tag, which clears the relation. A real
            // relation is stored by its NameInSource.
            if (this.tvRelations.SelectedNode?.Tag != null)
                this.DataRelation.DataRelationName = ((StiDataRelation)this.tvRelations.SelectedNode.Tag).NameInSource;
            else
                this.DataRelation.DataRelationName = null;
        }

        // MasterComponent
        if (!this.pageDataSourceMasterComponent.Invisible && this.MasterComponent != null)
        {
            // Same pattern as above: a null Tag clears the master, otherwise the tagged component
            // becomes the master.
            if (this.tvMasterComponent.SelectedNode?.Tag != null)
                this.MasterComponent.MasterComponent = (StiComponent)this.tvMasterComponent.SelectedNode.Tag;
            else
                this.MasterComponent.MasterComponent = null;
        }

        // DataSource Sort
        if (!this.pageDataSourceSort.Invisible && this.Sort != null)
        {
            this.Sort.Sort = columnsDataSourceSort.Sort;
        }

        // DataSource Filters
        if (!this.pageDataSourceFilters.Invisible && this.Filter != null)
        {
            this.Filter.FilterMode = this.filtersDataSourceControl.FilterMode;
            this.Filter.FilterOn = this.filtersDataSourceControl.FilterOn;

            // Copies the editor's filter rows into the component's own Filters collection.
            this.filtersDataSourceControl.FillFilters(this.Filter.Filters);
        }

        // BusinessObject
        if (this.BusinessObject != null)
        {
            // Any selection that is not a business object, including a data source, stores an
            // empty guid.
            var businessObject = GetSelectedBusinessObject();

            if (businessObject != null)
                this.BusinessObject.BusinessObjectGuid = businessObject.Guid;
            else
                this.BusinessObject.BusinessObjectGuid = string.Empty;
        }

        if (!this.pageBusinessObjectSort.Invisible)
        {
            this.Sort.Sort = this.columnsBusinessObjectSort.Sort;
        }

        if (!this.pageBusinessObjectFilters.Invisible)
        {
            this.Filter.FilterMode = this.filtersBusinessObjectControl.FilterMode;

            this.filtersBusinessObjectControl.FillFilters(Filter.Filters);

            this.Filter.FilterOn = this.filtersBusinessObjectControl.FilterOn;
        }
    }
    #endregion

    #region Methods.Events
    /// <summary>
    /// Swaps the Sort/Filters pages between the data-source and business-object editors according
    /// to the tree selection. It also rebinds the editors so only the matching one has a source or
    /// object. The master page depends only on the component and its option flag.
    /// </summary>
    private void RefreshTabsStatus()
    {
        var source = GetSelectedDataSource();
        var businessObject = GetSelectedBusinessObject();

        if (businessObject != null)
        {
            // With a business object selected, the relation and data-source sort and filter pages
            // are hidden.
            this.pageDataSourceDataRelation.Invisible = true;
            this.pageDataSourceMasterComponent.Invisible = !(this.component is IStiMasterComponent && StiOptions.Designer.DataBandEditor.MasterComponentVisible);
            this.pageDataSourceSort.Invisible = true;
            this.pageDataSourceFilters.Invisible = true;
            this.pageBusinessObjectSort.Invisible = !IsPageAllowed(this.component is IStiSort, StiOptions.Designer.DataBandEditor.SortVisible);
            this.pageBusinessObjectFilters.Invisible = !IsPageAllowed(this.component is IStiFilter, StiOptions.Designer.DataBandEditor.FiltersVisible);

            this.filtersDataSourceControl.DataSource = null;
            this.filtersBusinessObjectControl.BusinessObject = businessObject;

            this.columnsDataSourceSort.DataSource = null;
            this.columnsBusinessObjectSort.BusinessObject = businessObject;
        }
        else
        {
            this.pageDataSourceDataRelation.Invisible = !IsPageAllowed(this.component is IStiDataRelation, StiOptions.Designer.DataBandEditor.DataRelationVisible);
            this.pageDataSourceMasterComponent.Invisible = !(this.component is IStiMasterComponent && StiOptions.Designer.DataBandEditor.MasterComponentVisible);
            this.pageDataSourceSort.Invisible = !IsPageAllowed(this.component is IStiSort, StiOptions.Designer.DataBandEditor.SortVisible);
            this.pageDataSourceFilters.Invisible = !IsPageAllowed(this.component is IStiFilter, StiOptions.Designer.DataBandEditor.FiltersVisible);
            this.pageBusinessObjectSort.Invisible = true;
            this.pageBusinessObjectFilters.Invisible = true;

            this.columnsBusinessObjectSort.BusinessObject = null;
            this.columnsDataSourceSort.DataSource = source;

            this.filtersBusinessObjectControl.BusinessObject = null;
            this.filtersDataSourceControl.DataSource = source;
        }
    }

    /// <summary>
    /// Requires the interface, a component other than StiEmptyBand, and the option flag. For
    /// example, an IStiSort band with SortVisible off yields false.
    /// </summary>
    private bool IsPageAllowed(bool hasInterface, bool optionVisible)
    {
        return hasInterface && !(this.component is StiEmptyBand) && optionVisible;
    }

    public event EventHandler Close;
    protected virtual void OnClose(object sender)
    {
    }
    /// <summary>
    /// Raises Close first and then calls the overridable OnClose hook, which does nothing here.
    /// Double-clicking any tree or the relation and master pages reaches this through Close_Click.
    /// </summary>
    public void InvokeClose()
    {
        this.Close?.Invoke(this, EventArgs.Empty);
        OnClose(this);
    }

    private void ButtonNewDataSource_Click(object sender, EventArgs e)
    {
        // Does nothing when the report is not open in a designer.
        if (this.Report.Designer == null)
            return;

        var service = StiDictionaryPanelService.GetService(this.Report.Designer.DesignerControl as StiDesignerControl);
        service.InvokeConnectionNew();

        // Rebuilds so the new source appears, leaving the master-component tree untouched.
        Build(false);
    }

    private void ButtonNewBusinessObject_Click(object sender, EventArgs e)
    {
        if (this.Report.Designer == null)
            return;

        var service = StiDictionaryPanelService.GetService(this.Report.Designer.DesignerControl as StiDesignerControl);
        // Runs the dictionary panel's new-business-object command, then rebuilds as for a new data
        // source.
        service.InvokeBusinessObjectNew();

        Build(false);
    }

    private void Close_Click(object sender, EventArgs e)
    {
        InvokeClose();
    }

    private void TvDataSources_AfterSelect(object sender, TreeViewEventArgs e)
    {
        // Each new selection may switch between the data-source and business-object Sort/Filters
        // pages.
        RefreshTabsStatus();
    }

    /// <summary>
    /// Вызывается при выборе закладок, создает группы связей для выбранного источника данных.
    /// </summary>
    private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Index 1 is the relation page, so its tree is refreshed only when it is opened.
        // BuildDataRelations itself skips the work when the source is unchanged.
        if (this.TabControl.SelectedIndex == 1)
        {
            BuildDataRelations();
        }
    }

    /// <summary>
    /// Вызывается при выборе связи в дереве связей.
    /// </summary>
    private void TreeViewRelations_AfterSelect(object sender, TreeViewEventArgs e)
    {
        // Clicks on category or Not Assigned nodes keep the previously remembered relation.
        if (this.tvRelations.SelectedNode != null && this.tvRelations.SelectedNode.Tag is StiDataRelation)
        {
            this.selectedRelation = this.tvRelations.SelectedNode.Tag as StiDataRelation;
        }
    }

    /// <summary>
    /// Вызывается при выборе кнопки для редактирования атрибута CountData.
    /// </summary>
    private void EditCountData_ButtonClick(object sender, EventArgs e)
    {
        // Opens the expression editor on editCountData with the CountData tip, expecting an int
        // result.
        StiTextEditor.EditExpression(
            this.Report,
            this.editCountData,
            StiExpressionTip.CountData,
            null,
            typeof(int));
    }

    private void EditCountData_TextChanged(object sender, EventArgs e)
    {
        // The data source tree is disabled while count data is non-zero, because SaveData then
        // discards the data source choice.
        this.tvDataSources.Enabled = IsCountDataZero();
    }

    private bool IsCountDataZero()
    {
        // Surrounding spaces are trimmed. For example, " 0 " and "" count as zero, while "00" does
        // not.
        var cleanValue = this.editCountData.Text.Trim();
        return cleanValue.Length == 0 || cleanValue == "0";
    }

    private void SetCountData(StiDataBand dataBand)
    {
        // Empty text is treated as zero.
        var cleanValue = this.editCountData.Text.Trim();
        if (cleanValue.Length == 0)
            cleanValue = "0";

        bool isNum = true;
        // Only the digits 0 to 9 count as a number, so "-5" or "1.5" go down the expression path.
        foreach (char c in cleanValue)
        {
            if (c < '0' || c > '9')
            {
                isNum = false;
                break;
            }
        }

        // A digit string that parses sets CountData directly and drops any stored expression; for
        // example, "25" gives 25. Digits too large for int fail TryParse and are stored as an
        // expression.
        if (isNum && int.TryParse(cleanValue, out int numeric))
        {
            dataBand.CountData = numeric;
            StiAppExpressionHelper.RemoveExpression(dataBand, "CountData");
            return;
        }

        // The text is unpacked from its designer display form before being stored as the CountData
        // expression, and the band's expressions are then processed.
        cleanValue = StiExpressionPacker.UnPackExpression(cleanValue, this.Report.Designer, false);
        StiAppExpressionHelper.SetExpression(dataBand, "CountData", cleanValue);
        StiAppParser.ProcessExpressions(dataBand, false);
    }

    private void ButtonNewDataRelation_Click(object sender, EventArgs e)
    {
        if (this.Report.Designer == null)
            return;

        var service = StiDictionaryPanelService.GetService(this.Report.Designer.DesignerControl as StiDesignerControl);
        service.InvokeRelationNew();

        // Forces the relation tree to rebuild even though the selected source has not changed, so
        // the new relation appears.
        this.pageRelationsFirstInit = true;
        BuildDataRelations();
    }

    #endregion

    #region Methods.Resize
    private void TreeViewDataSources_BeforeExpand(object sender, TreeViewCancelEventArgs e)
    {
        // Only TreeNodeEx nodes tagged with a StiBusinessObject are handed to dataBuilder; every
        // other node expands normally.
        if (e.Node is not TreeNodeEx node || e.Node.Tag == null)
            return;

        object obj = e.Node.Tag;

        if (obj is StiBusinessObject)
            this.dataBuilder.ExpandedNode(node, false, false);
    }

    private void TreeViewDataSources_SizeChanged(object sender, EventArgs e)
    {
        // Centers the placeholder over the tree. For example, a width of 435 and a placeholder
        // width of 194 give a Left of (435 - 194) / 2 = 120.
        this.nothingDataSources.Left = (this.tvDataSources.Width - this.nothingDataSources.Width) / 2;
        this.nothingDataSources.Top = (this.tvDataSources.Height - this.nothingDataSources.Height) / 2;
    }

    private void TreeViewRelations_SizeChanged(object sender, EventArgs e)
    {
        this.nothingRelations.Left = (this.tvRelations.Width - this.nothingRelations.Width) / 2;
        this.nothingRelations.Top = (this.tvRelations.Height - this.nothingRelations.Height) / 2;
    }

    private void TreeViewMasterComponent_SizeChanged(object sender, EventArgs e)
    {
        this.nothingMasterComponents.Left = (this.tvMasterComponent.Width - this.nothingMasterComponents.Width) / 2;
        this.nothingMasterComponents.Top = (this.tvMasterComponent.Height - this.nothingMasterComponents.Height) / 2;
    }
    #endregion

    #region Methods.Timer
    private void TimerMarker_Tick(object sender, EventArgs e)
    {
        // Any exception during a tick is ignored, and the next tick tries again 500 ms later.
        try
        {
            // The data source marker shows when count data is non-zero or a real data source node
            // is selected.
            this.pageDataSource.ShowMarker = !IsCountDataZero() || this.tvDataSources.SelectedNode?.Tag is StiDataSource;
            this.pageDataSourceDataRelation.ShowMarker = this.tvRelations.SelectedNode?.Tag is StiDataRelation;
            // The filter markers show while the editor holds at least one filter row.
            this.pageDataSourceFilters.ShowMarker = filtersDataSourceControl.ZoneContainerControl.Controls.Count > 0;
            this.pageDataSourceMasterComponent.ShowMarker = tvMasterComponent.SelectedNode?.Tag != null;
            this.pageDataSourceSort.ShowMarker = columnsDataSourceSort.Sort != null && columnsDataSourceSort.Sort.Length > 0;

            this.pageBusinessObjectFilters.ShowMarker = filtersBusinessObjectControl.ZoneContainerControl.Controls.Count > 0;
            this.pageBusinessObjectSort.ShowMarker = columnsBusinessObjectSort.Sort != null && columnsBusinessObjectSort.Sort.Length > 0;
        }
        catch
        {
        }
    }
    #endregion  

    #region Methods
    /// <summary>
    /// Disposing the components container also disposes timerMarker, which was created inside it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
                this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Creates and lays out all child controls. The order of the TabControl.Controls.Add calls sets
    /// the page indices that StartTab and TabControl_SelectedIndexChanged rely on. timerMarker is
    /// enabled here, so ticks start as soon as messages are pumped, even before Component is set.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.TabControl = new Stimulsoft.Controls.StiTabControl();
        this.pageDataSource = new Stimulsoft.Controls.StiTabPage();
        this.panelBoxDataSources = new Stimulsoft.Controls.StiPanelBox();
        this.nothingDataSources = new Stimulsoft.Report.Design.Controls.StiNothingControl();
        this.tvDataSources = new Stimulsoft.Controls.StiTreeViewUX();
        this.dataSourcePanel = new Stimulsoft.Controls.StiGroupPanel();
        this.tbNewBusinessObject = new Stimulsoft.Controls.StiButton();
        this.tbNewDataSource = new Stimulsoft.Controls.StiButton();
        this.gbCountData = new Stimulsoft.Controls.StiGroupPanel();
        this.editCountData = new Stimulsoft.Controls.StiEditBox();
        this.lbCountData = new Stimulsoft.Controls.StiLabel();
        this.pageDataSourceDataRelation = new Stimulsoft.Controls.StiTabPage();
        this.panelBoxRelations = new Stimulsoft.Controls.StiPanelBox();
        this.nothingRelations = new Stimulsoft.Report.Design.Controls.StiNothingControl();
        this.tvRelations = new Stimulsoft.Controls.StiTreeViewUX();
        this.panelDataRelation = new Stimulsoft.Controls.StiGroupPanel();
        this.tbNewDataRelation = new Stimulsoft.Controls.StiButton();
        this.pageDataSourceMasterComponent = new Stimulsoft.Controls.StiTabPage();
        this.panelBoxMasterComponent = new Stimulsoft.Controls.StiPanelBox();
        this.nothingMasterComponents = new Stimulsoft.Report.Design.Controls.StiNothingControl();
        this.tvMasterComponent = new Stimulsoft.Controls.StiTreeViewUX();
        this.pageDataSourceSort = new Stimulsoft.Controls.StiTabPage();
        this.columnsDataSourceSort = new Stimulsoft.Report.Design.Wizards.StiColumnsSort();
        this.pageDataSourceFilters = new Stimulsoft.Controls.StiTabPage();
        this.filtersDataSourceControl = new Stimulsoft.Report.Design.Wizards.StiColumnsFilters();
        this.pageBusinessObjectSort = new Stimulsoft.Controls.StiTabPage();
        this.columnsBusinessObjectSort = new Stimulsoft.Report.Design.Wizards.StiColumnsSort();
        this.pageBusinessObjectFilters = new Stimulsoft.Controls.StiTabPage();
        this.filtersBusinessObjectControl = new Stimulsoft.Report.Design.Wizards.StiColumnsFilters();
        this.timerMarker = new System.Windows.Forms.Timer(this.components);
        this.TabControl.SuspendLayout();
        this.pageDataSource.SuspendLayout();
        this.panelBoxDataSources.SuspendLayout();
        this.dataSourcePanel.SuspendLayout();
        this.gbCountData.SuspendLayout();
        this.pageDataSourceDataRelation.SuspendLayout();
        this.panelBoxRelations.SuspendLayout();
        this.panelDataRelation.SuspendLayout();
        this.pageDataSourceMasterComponent.SuspendLayout();
        this.panelBoxMasterComponent.SuspendLayout();
        this.pageDataSourceSort.SuspendLayout();
        this.pageDataSourceFilters.SuspendLayout();
        this.pageBusinessObjectSort.SuspendLayout();
        this.pageBusinessObjectFilters.SuspendLayout();
        this.SuspendLayout();
        // 
        // TabControl
        // 
        this.TabControl.AllowDrop = true;
        this.TabControl.Controls.Add(this.pageDataSource);
        this.TabControl.Controls.Add(this.pageDataSourceDataRelation);
        this.TabControl.Controls.Add(this.pageDataSourceMasterComponent);
        this.TabControl.Controls.Add(this.pageDataSourceSort);
        this.TabControl.Controls.Add(this.pageDataSourceFilters);
        this.TabControl.Controls.Add(this.pageBusinessObjectSort);
        this.TabControl.Controls.Add(this.pageBusinessObjectFilters);
        this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.TabControl.Location = new System.Drawing.Point(0, 0);
        this.TabControl.Name = "TabControl";
        this.TabControl.Size = new System.Drawing.Size(613, 424);
        this.TabControl.TabIndex = 0;
        this.TabControl.TitlePosition = Stimulsoft.Controls.StiTabControlTitlePosition.Left;
        this.TabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChanged);
        // 
        // pageDataSource
        // 
        this.pageDataSource.Controls.Add(this.panelBoxDataSources);
        this.pageDataSource.Controls.Add(this.dataSourcePanel);
        this.pageDataSource.Controls.Add(this.gbCountData);
        this.pageDataSource.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pageDataSource.Location = new System.Drawing.Point(144, 0);
        this.pageDataSource.Name = "pageDataSource";
        this.pageDataSource.Size = new System.Drawing.Size(469, 424);
        this.pageDataSource.TabIndex = 0;
        this.pageDataSource.Text = "DataSource";
        // 
        // panelBoxDataSources
        // 
        this.panelBoxDataSources.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.panelBoxDataSources.Controls.Add(this.nothingDataSources);
        this.panelBoxDataSources.Controls.Add(this.tvDataSources);
        this.panelBoxDataSources.Location = new System.Drawing.Point(12, 50);
        this.panelBoxDataSources.Margin = new System.Windows.Forms.Padding(2);
        this.panelBoxDataSources.Name = "panelBoxDataSources";
        this.panelBoxDataSources.Padding = new System.Windows.Forms.Padding(6);
        this.panelBoxDataSources.Size = new System.Drawing.Size(447, 324);
        this.panelBoxDataSources.TabIndex = 1;
        // 
        // nothingDataSources
        // 
        this.nothingDataSources.BackFill = Stimulsoft.Controls.StiFill.Window;
        this.nothingDataSources.Location = new System.Drawing.Point(123, 94);
        this.nothingDataSources.Name = "nothingDataSources";
        this.nothingDataSources.Size = new System.Drawing.Size(194, 98);
        this.nothingDataSources.TabIndex = 1;
        // 
        // tvDataSources
        // 
        this.tvDataSources.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.tvDataSources.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tvDataSources.HideSelection = false;
        this.tvDataSources.Location = new System.Drawing.Point(6, 6);
        this.tvDataSources.Margin = new System.Windows.Forms.Padding(2);
        this.tvDataSources.Name = "tvDataSources";
        this.tvDataSources.Size = new System.Drawing.Size(435, 312);
        this.tvDataSources.TabIndex = 0;
        this.tvDataSources.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeViewDataSources_BeforeExpand);
        this.tvDataSources.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TvDataSources_AfterSelect);
        this.tvDataSources.SizeChanged += new System.EventHandler(this.TreeViewDataSources_SizeChanged);
        this.tvDataSources.DoubleClick += new System.EventHandler(this.Close_Click);
        // 
        // dataSourcePanel
        // 
        this.dataSourcePanel.Controls.Add(this.tbNewBusinessObject);
        this.dataSourcePanel.Controls.Add(this.tbNewDataSource);
        this.dataSourcePanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.dataSourcePanel.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
        this.dataSourcePanel.Location = new System.Drawing.Point(0, 0);
        this.dataSourcePanel.Name = "dataSourcePanel";
        this.dataSourcePanel.Padding = new System.Windows.Forms.Padding(3);
        this.dataSourcePanel.Size = new System.Drawing.Size(469, 49);
        this.dataSourcePanel.TabIndex = 0;
        // 
        // tbNewBusinessObject
        // 
        this.tbNewBusinessObject.AutoWidth = true;
        this.tbNewBusinessObject.FixedHeight = true;
        this.tbNewBusinessObject.Location = new System.Drawing.Point(134, 11);
        this.tbNewBusinessObject.Name = "tbNewBusinessObject";
        this.tbNewBusinessObject.Size = new System.Drawing.Size(98, 26);
        this.tbNewBusinessObject.TabIndex = 1;
        this.tbNewBusinessObject.Text = "New Business";
        this.tbNewBusinessObject.UseVisualStyleBackColor = true;
        this.tbNewBusinessObject.Click += new System.EventHandler(this.ButtonNewBusinessObject_Click);
        // 
        // tbNewDataSource
        // 
        this.tbNewDataSource.AutoWidth = true;
        this.tbNewDataSource.FixedHeight = true;
        this.tbNewDataSource.Location = new System.Drawing.Point(12, 11);
        this.tbNewDataSource.Name = "tbNewDataSource";
        this.tbNewDataSource.Size = new System.Drawing.Size(116, 26);
        this.tbNewDataSource.TabIndex = 0;
        this.tbNewDataSource.Text = "New Data Source";
        this.tbNewDataSource.UseVisualStyleBackColor = true;
        this.tbNewDataSource.Click += new System.EventHandler(this.ButtonNewDataSource_Click);
        // 
        // gbCountData
        // 
        this.gbCountData.Controls.Add(this.editCountData);
        this.gbCountData.Controls.Add(this.lbCountData);
        this.gbCountData.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.gbCountData.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
        this.gbCountData.Location = new System.Drawing.Point(0, 378);
        this.gbCountData.Name = "gbCountData";
        this.gbCountData.Size = new System.Drawing.Size(469, 46);
        this.gbCountData.TabIndex = 2;
        // 
        // editCountData
        // 
        this.editCountData.ButtonBitmap = StiReportDesignImages.Actions.EditSmall(Stimulsoft.Base.StiImageSize.Size16);
        this.editCountData.Image = global::Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.EditSmall(Stimulsoft.Base.StiImageSize.Size16);
        this.editCountData.Location = new System.Drawing.Point(176, 8);
        this.editCountData.Name = "editCountData";
        this.editCountData.Size = new System.Drawing.Size(150, 24);
        this.editCountData.TabIndex = 0;
        this.editCountData.ButtonClick += new System.EventHandler(this.EditCountData_ButtonClick);
        this.editCountData.TextChanged += new System.EventHandler(this.EditCountData_TextChanged);
        // 
        // lbCountData
        // 
        this.lbCountData.Location = new System.Drawing.Point(10, 11);
        this.lbCountData.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
        this.lbCountData.Name = "lbCountData";
        this.lbCountData.Size = new System.Drawing.Size(158, 20);
        this.lbCountData.TabIndex = 1;
        this.lbCountData.Text = "Count Data";
        this.lbCountData.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // pageDataSourceDataRelation
        // 
        this.pageDataSourceDataRelation.Controls.Add(this.panelBoxRelations);
        this.pageDataSourceDataRelation.Controls.Add(this.panelDataRelation);
        this.pageDataSourceDataRelation.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pageDataSourceDataRelation.Location = new System.Drawing.Point(140, 0);
        this.pageDataSourceDataRelation.Name = "pageDataSourceDataRelation";
        this.pageDataSourceDataRelation.Size = new System.Drawing.Size(473, 424);
        this.pageDataSourceDataRelation.TabIndex = 1;
        this.pageDataSourceDataRelation.Text = "DataRelation";
        this.pageDataSourceDataRelation.DoubleClick += new System.EventHandler(this.Close_Click);
        // 
        // panelBoxRelations
        // 
        this.panelBoxRelations.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.panelBoxRelations.Controls.Add(this.nothingRelations);
        this.panelBoxRelations.Controls.Add(this.tvRelations);
        this.panelBoxRelations.Location = new System.Drawing.Point(12, 50);
        this.panelBoxRelations.Margin = new System.Windows.Forms.Padding(2);
        this.panelBoxRelations.Name = "panelBoxRelations";
        this.panelBoxRelations.Padding = new System.Windows.Forms.Padding(6);
        this.panelBoxRelations.Size = new System.Drawing.Size(451, 359);
        this.panelBoxRelations.TabIndex = 1;
        // 
        // nothingRelations
        // 
        this.nothingRelations.BackFill = Stimulsoft.Controls.StiFill.Window;
        this.nothingRelations.Location = new System.Drawing.Point(124, 131);
        this.nothingRelations.Name = "nothingRelations";
        this.nothingRelations.Size = new System.Drawing.Size(194, 98);
        this.nothingRelations.TabIndex = 2;
        // 
        // tvRelations
        // 
        this.tvRelations.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.tvRelations.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tvRelations.HideSelection = false;
        this.tvRelations.Location = new System.Drawing.Point(6, 6);
        this.tvRelations.Margin = new System.Windows.Forms.Padding(2);
        this.tvRelations.Name = "tvRelations";
        this.tvRelations.Size = new System.Drawing.Size(439, 347);
        this.tvRelations.TabIndex = 0;
        this.tvRelations.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewRelations_AfterSelect);
        this.tvRelations.SizeChanged += new System.EventHandler(this.TreeViewRelations_SizeChanged);
        this.tvRelations.DoubleClick += new System.EventHandler(this.Close_Click);
        // 
        // panelDataRelation
        // 
        this.panelDataRelation.Controls.Add(this.tbNewDataRelation);
        this.panelDataRelation.Dock = System.Windows.Forms.DockStyle.Top;
        this.panelDataRelation.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
        this.panelDataRelation.Location = new System.Drawing.Point(0, 0);
        this.panelDataRelation.Name = "panelDataRelation";
        this.panelDataRelation.Padding = new System.Windows.Forms.Padding(3);
        this.panelDataRelation.Size = new System.Drawing.Size(473, 49);
        this.panelDataRelation.TabIndex = 0;
        // 
        // tbNewDataRelation
        // 
        this.tbNewDataRelation.AutoWidth = true;
        this.tbNewDataRelation.FixedHeight = true;
        this.tbNewDataRelation.Location = new System.Drawing.Point(12, 11);
        this.tbNewDataRelation.MinAutoWidth = 100;
        this.tbNewDataRelation.Name = "tbNewDataRelation";
        this.tbNewDataRelation.Size = new System.Drawing.Size(121, 26);
        this.tbNewDataRelation.TabIndex = 0;
        this.tbNewDataRelation.Text = "New Data Relation";
        this.tbNewDataRelation.UseVisualStyleBackColor = true;
        this.tbNewDataRelation.Click += new System.EventHandler(this.ButtonNewDataRelation_Click);
        // 
        // pageDataSourceMasterComponent
        // 
        this.pageDataSourceMasterComponent.Controls.Add(this.panelBoxMasterComponent);
        this.pageDataSourceMasterComponent.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pageDataSourceMasterComponent.Location = new System.Drawing.Point(140, 0);
        this.pageDataSourceMasterComponent.Name = "pageDataSourceMasterComponent";
        this.pageDataSourceMasterComponent.Size = new System.Drawing.Size(473, 424);
        this.pageDataSourceMasterComponent.TabIndex = 2;
        this.pageDataSourceMasterComponent.Text = "MasterComponent";
        this.pageDataSourceMasterComponent.DoubleClick += new System.EventHandler(this.Close_Click);
        // 
        // panelBoxMasterComponent
        // 
        this.panelBoxMasterComponent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.panelBoxMasterComponent.Controls.Add(this.nothingMasterComponents);
        this.panelBoxMasterComponent.Controls.Add(this.tvMasterComponent);
        this.panelBoxMasterComponent.Location = new System.Drawing.Point(12, 12);
        this.panelBoxMasterComponent.Margin = new System.Windows.Forms.Padding(2);
        this.panelBoxMasterComponent.Name = "panelBoxMasterComponent";
        this.panelBoxMasterComponent.Padding = new System.Windows.Forms.Padding(6);
        this.panelBoxMasterComponent.Size = new System.Drawing.Size(451, 396);
        this.panelBoxMasterComponent.TabIndex = 5;
        // 
        // nothingMasterComponents
        // 
        this.nothingMasterComponents.BackFill = Stimulsoft.Controls.StiFill.Window;
        this.nothingMasterComponents.Location = new System.Drawing.Point(124, 149);
        this.nothingMasterComponents.Name = "nothingMasterComponents";
        this.nothingMasterComponents.Size = new System.Drawing.Size(194, 98);
        this.nothingMasterComponents.TabIndex = 5;
        // 
        // tvMasterComponent
        // 
        this.tvMasterComponent.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.tvMasterComponent.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tvMasterComponent.HideSelection = false;
        this.tvMasterComponent.Location = new System.Drawing.Point(6, 6);
        this.tvMasterComponent.Margin = new System.Windows.Forms.Padding(2);
        this.tvMasterComponent.Name = "tvMasterComponent";
        this.tvMasterComponent.Size = new System.Drawing.Size(439, 384);
        this.tvMasterComponent.TabIndex = 4;
        this.tvMasterComponent.SizeChanged += new System.EventHandler(this.TreeViewMasterComponent_SizeChanged);
        this.tvMasterComponent.DoubleClick += new System.EventHandler(this.Close_Click);
        // 
        // pageDataSourceSort
        // 
        this.pageDataSourceSort.Controls.Add(this.columnsDataSourceSort);
        this.pageDataSourceSort.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pageDataSourceSort.Location = new System.Drawing.Point(140, 0);
        this.pageDataSourceSort.Margin = new System.Windows.Forms.Padding(0);
        this.pageDataSourceSort.Name = "pageDataSourceSort";
        this.pageDataSourceSort.Size = new System.Drawing.Size(473, 424);
        this.pageDataSourceSort.TabIndex = 3;
        this.pageDataSourceSort.Text = "Sort";
        // 
        // columnsDataSourceSort
        // 
        this.columnsDataSourceSort.BackColor = System.Drawing.Color.White;
        this.columnsDataSourceSort.BusinessObject = null;
        this.columnsDataSourceSort.DataSource = null;
        this.columnsDataSourceSort.Dock = System.Windows.Forms.DockStyle.Fill;
        this.columnsDataSourceSort.Location = new System.Drawing.Point(0, 0);
        this.columnsDataSourceSort.Margin = new System.Windows.Forms.Padding(0);
        this.columnsDataSourceSort.Name = "columnsDataSourceSort";
        this.columnsDataSourceSort.Size = new System.Drawing.Size(473, 424);
        this.columnsDataSourceSort.Sort = null;
        this.columnsDataSourceSort.TabIndex = 0;
        // 
        // pageDataSourceFilters
        // 
        this.pageDataSourceFilters.Controls.Add(this.filtersDataSourceControl);
        this.pageDataSourceFilters.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pageDataSourceFilters.Location = new System.Drawing.Point(140, 0);
        this.pageDataSourceFilters.Margin = new System.Windows.Forms.Padding(0);
        this.pageDataSourceFilters.Name = "pageDataSourceFilters";
        this.pageDataSourceFilters.Size = new System.Drawing.Size(473, 424);
        this.pageDataSourceFilters.TabIndex = 4;
        this.pageDataSourceFilters.Text = "Filters";
        // 
        // filtersDataSourceControl
        // 
        this.filtersDataSourceControl.BackColor = System.Drawing.Color.White;
        this.filtersDataSourceControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.filtersDataSourceControl.Location = new System.Drawing.Point(0, 0);
        this.filtersDataSourceControl.Margin = new System.Windows.Forms.Padding(0);
        this.filtersDataSourceControl.Name = "filtersDataSourceControl";
        this.filtersDataSourceControl.Size = new System.Drawing.Size(473, 424);
        this.filtersDataSourceControl.TabIndex = 2;
        // 
        // pageBusinessObjectSort
        // 
        this.pageBusinessObjectSort.Controls.Add(this.columnsBusinessObjectSort);
        this.pageBusinessObjectSort.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pageBusinessObjectSort.Location = new System.Drawing.Point(140, 0);
        this.pageBusinessObjectSort.Name = "pageBusinessObjectSort";
        this.pageBusinessObjectSort.Size = new System.Drawing.Size(473, 424);
        this.pageBusinessObjectSort.TabIndex = 3;
        this.pageBusinessObjectSort.Text = "Sort";
        // 
        // columnsBusinessObjectSort
        // 
        this.columnsBusinessObjectSort.BackColor = System.Drawing.Color.White;
        this.columnsBusinessObjectSort.BusinessObject = null;
        this.columnsBusinessObjectSort.DataSource = null;
        this.columnsBusinessObjectSort.Dock = System.Windows.Forms.DockStyle.Fill;
        this.columnsBusinessObjectSort.Location = new System.Drawing.Point(0, 0);
        this.columnsBusinessObjectSort.Margin = new System.Windows.Forms.Padding(0);
        this.columnsBusinessObjectSort.Name = "columnsBusinessObjectSort";
        this.columnsBusinessObjectSort.Size = new System.Drawing.Size(473, 424);
        this.columnsBusinessObjectSort.Sort = null;
        this.columnsBusinessObjectSort.TabIndex = 0;
        // 
        // pageBusinessObjectFilters
        // 
        this.pageBusinessObjectFilters.Controls.Add(this.filtersBusinessObjectControl);
        this.pageBusinessObjectFilters.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pageBusinessObjectFilters.Location = new System.Drawing.Point(144, 0);
        this.pageBusinessObjectFilters.Name = "pageBusinessObjectFilters";
        this.pageBusinessObjectFilters.Size = new System.Drawing.Size(469, 424);
        this.pageBusinessObjectFilters.TabIndex = 4;
        this.pageBusinessObjectFilters.Text = "Filters";
        // 
        // filtersBusinessObjectControl
        // 
        this.filtersBusinessObjectControl.BackColor = System.Drawing.Color.White;
        this.filtersBusinessObjectControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.filtersBusinessObjectControl.Location = new System.Drawing.Point(0, 0);
        this.filtersBusinessObjectControl.Margin = new System.Windows.Forms.Padding(0);
        this.filtersBusinessObjectControl.Name = "filtersBusinessObjectControl";
        this.filtersBusinessObjectControl.Size = new System.Drawing.Size(469, 424);
        this.filtersBusinessObjectControl.TabIndex = 2;
        // 
        // timerMarker
        // 
        this.timerMarker.Enabled = true;
        this.timerMarker.Interval = 500;
        this.timerMarker.Tick += new System.EventHandler(this.TimerMarker_Tick);
        // 
        // StiDataSelectionControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.TabControl);
        this.Name = "StiDataSelectionControl";
        this.Size = new System.Drawing.Size(613, 424);
        this.TabControl.ResumeLayout(false);
        this.pageDataSource.ResumeLayout(false);
        this.panelBoxDataSources.ResumeLayout(false);
        this.dataSourcePanel.ResumeLayout(false);
        this.gbCountData.ResumeLayout(false);
        this.pageDataSourceDataRelation.ResumeLayout(false);
        this.panelBoxRelations.ResumeLayout(false);
        this.panelDataRelation.ResumeLayout(false);
        this.pageDataSourceMasterComponent.ResumeLayout(false);
        this.panelBoxMasterComponent.ResumeLayout(false);
        this.pageDataSourceSort.ResumeLayout(false);
        this.pageDataSourceFilters.ResumeLayout(false);
        this.pageBusinessObjectSort.ResumeLayout(false);
        this.pageBusinessObjectFilters.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    #endregion
    #endregion
}
