/*
 * Hosts a cross-tab editor. The form works on a clone of the cross-tab and lets the user pick a
 * data source or business object, then drag its columns into the Rows, Columns and Summary trees,
 * where each node's Tag holds the cross field component it stands for. After nearly every edit,
 * UpdateCrossTab rebuilds the clone's Components from the three trees: it renames fields by
 * position, supplies totals, summary headers and titles, deletes anything not referenced, lays the
 * cells out and repaints the preview. OK copies the data settings and components back to the
 * original cross-tab, while Cancel only restores the original's style index. The ShowMore state is
 * kept in StiSettings between sessions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Help;
using System;
using Stimulsoft.Report.Design.Inplace;
using System.Windows.Automation;
using Stimulsoft.Controls.Win.DotNetBar;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using Color = System.Drawing.Color;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Design;
using Cursor = System.Windows.Forms.Cursor;

namespace Stimulsoft.Report.Design.CrossTab
{
    /// <summary>
    /// Edits the cross-tab passed to the constructor. That cross-tab is only written to by
    /// This_OkClick, except for its style index, which This_CancelClick restores.
    /// </summary>
    public class StiCrossTabDesignerForm : StiInplaceToolForm
    {
        #region Fields
        /// <summary>
        /// Created in code by CreateFunctionButton, not in InitializeComponent. It shows the
        /// selected summary's function name, or an icon when there is none, and its drop-down picks
        /// the function.
        /// </summary>
        private StiButtonX buttonFunction;
        private StiButtonItemX itemShowPercents;
        /// <summary>
        /// Captured in the constructor. Designer_SelectedStylesChanged follows style changes made
        /// on the original, so Cancel writes this value back to undo them.
        /// </summary>
        private int originalCrossTabStyleIndex;
        private StiCrossTab crossTab;
        /// <summary>
        /// Clone that every tree edit, drop and swap changes. It is the only object the preview
        /// grid paints.
        /// </summary>
        private StiCrossTab editableCrossTab;
        private IContainer components;
        private StiButtonPanel panelFooter;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        /// <summary>
        /// The tree a drag started from, set in TreeView_ItemDrag. TreeView_DragDrop removes the
        /// dragged node from it when it is one of the cross trees, which turns a drag into a move.
        /// </summary>
        private TreeView sourceTreeView;
        private ImageList ilData;
        private Stimulsoft.Controls.StiPanel panelSample;
        private StiTreeView treeViewDataSource;
        private StiCrossTreeView treeViewRows;
        private StiCrossTreeView treeViewColumns;
        private StiCrossTreeView treeViewSummary;
        internal StiCrossPanel panelSampleGrid;
        private ImageList ilRemove;
        private ImageList ilArrows;
        private StiOperationButton buttonSwap;
        private ToolTip toolTip1;
        private ImageList ilDirection;
        private StiOperationButton buttonSummaryDirection;
        private StiLabel labelRows;
        private StiLabel labelColumns;
        private StiLabel labelSummary;
        private StiButton buttonShowMore;
        private StiTreeViewBox treeViewBoxDataSource;
        private StiLabel labelDataSource;
        private StiSeparator panelDataSource;
        private StiLabel labelSelectDataSource;
        private PictureBox pictureBoxSelectDataSource;
        /// <summary>
        /// Totals keyed by the Guid of their row or column. CreateRowTotal and CreateColTotal
        /// return the cached object for a Guid they have seen before, so a header whose total went
        /// missing gets the same total back, settings included, instead of a fresh one.
        /// </summary>
        private Hashtable createdTotals = new Hashtable();
        /// <summary>
        /// Rebuilt on each UpdateCrossTab run and used only to rename totals in tree order.
        /// </summary>
        private List<StiCrossTotal> rowTotals = new List<StiCrossTotal>();
        private List<StiCrossTotal> colTotals = new List<StiCrossTotal>();
        /// <summary>
        /// Summary headers currently in the clone. Init fills this list and UpdateCrossTab trims it
        /// from the end or extends it so that its count matches the number of summaries.
        /// </summary>
        private List<StiCrossSummaryHeader> sumHeaders = new List<StiCrossSummaryHeader>();
        private readonly StiDataBuilder dataBuilder = new StiDataBuilder();
        private StiPanelBox panelContainer;
        private StiCrossTreeView treeViewData;
        private StiToolButton separatorButtons;
        #endregion

        #region Methods
        /// <summary>
        /// Order matters here. InitializeComponent must run before CreateFunctionButton, which
        /// places the button against treeViewSummary and labelSummary. The clone must exist before
        /// Init reads its data source, and ShowMore must be loaded before RefreshStates sizes the
        /// form from it.
        /// </summary>
        public StiCrossTabDesignerForm(StiCrossTab crossTab)
        {
            this.DoubleBuffered = true;
            InitializeComponent();
            CreateFunctionButton();
            
            if (DesignMode)
                return;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.crossTab = crossTab;
            // All edits go to this clone, so closing without OK leaves the original's fields and
            // components untouched.
            this.editableCrossTab = (StiCrossTab)crossTab.Clone();
            this.originalCrossTabStyleIndex = crossTab.CrossTabStyleIndex;
            Localize();
            DoScaling();
            ShowIcon = false;
            // Sets SelectedDataSource and SelectedBusinessObject. RefreshStates below relies on
            // them to decide whether the editing controls are shown.
            Init();
            StiSettings.Load();    
            this.ShowMore = StiSettings.GetBool(this.Name, "ShowMore", false);
            RefreshStates();
            if (StiOptions.Designer.AllowUseDragDrop)
            {
                treeViewDataSource.AllowDrop = true;
                treeViewRows.AllowDrop = true;
                treeViewColumns.AllowDrop = true;
                treeViewSummary.AllowDrop = true;
            }

            // Unsubscribed in This_FormClosed, so the designer does not keep calling into a closed
            // form.
            Designer.SelectedStylesChanged += Designer_SelectedStylesChanged;
            AutoScroll = false;
        }

        public override void Localize()
        {
            this.Text = StiLocalization.Get("Components", "StiCrossTab");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            this.labelColumns.Text = Loc.GetCleaned("FormCrossTabDesigner", "Columns");
            this.labelRows.Text = Loc.GetCleaned("FormCrossTabDesigner", "Rows");
            this.labelSummary.Text = Loc.GetCleaned("FormCrossTabDesigner", "Summary");
            this.labelDataSource.Text = Loc.GetCleaned("FormCrossTabDesigner", "DataSource");

            this.labelSelectDataSource.Text = Loc.GetCleaned("Wizards", "infoDataSource");

            this.toolTip1.SetToolTip(this.buttonSummaryDirection, StiLocalization.Get("PropertyMain", "Direction"));
            this.toolTip1.SetToolTip(this.buttonSwap, StiLocalization.Get("FormCrossTabDesigner", "Swap"));
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.CrossTableEditor);
        }

        /// <summary>
        /// Data settings are copied from the clone first. UpdateCrossTab then runs once more so
        /// that names, titles and layout are current before the component set of the original is
        /// replaced with the clone's. Selection flags are then cleared on the clone's components so
        /// nothing stays highlighted.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            // An unset data source or business object is stored as an empty name or Guid rather
            // than null.
            this.crossTab.DataSourceName = SelectedDataSource != null ? SelectedDataSource.Name : string.Empty;
            this.crossTab.BusinessObjectGuid = SelectedBusinessObject != null ? SelectedBusinessObject.Guid : string.Empty;
            this.crossTab.DataRelationName = this.editableCrossTab.DataRelationName;
            this.crossTab.Sort = this.editableCrossTab.Sort;
            this.crossTab.Filters.Clear();
            this.crossTab.Filters.AddRange(this.editableCrossTab.Filters);
            this.crossTab.FilterMode = this.editableCrossTab.FilterMode;
            UpdateCrossTab();

            this.crossTab.SummaryDirection = this.editableCrossTab.SummaryDirection;

            this.crossTab.Components.Clear();
            this.crossTab.CrossTabStyleIndex = this.editableCrossTab.CrossTabStyleIndex;
            this.crossTab.Components.AddRange(this.editableCrossTab.Components);
            foreach (StiComponent component in this.editableCrossTab.Components)
                component.IsSelected = false;

            this.Close();
        }

        /// <summary>
        /// Other edits lived only on the clone, so the style index is the one value of the original
        /// that needs undoing.
        /// </summary>
        private void This_CancelClick(object sender, EventArgs e)
        {
            this.crossTab.CrossTabStyleIndex = this.originalCrossTabStyleIndex;
            this.Designer?.Refresh();
            this.Close();
        }

        /// <summary>
        /// Runs on both OK and Cancel. It saves whether the preview was expanded and refreshes the
        /// designer so that it shows the cross-tab in its final state.
        /// </summary>
        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Designer != null)
                Designer.SelectedStylesChanged -= Designer_SelectedStylesChanged;

            StiSettings.Load();
            StiSettings.Set(this.Name, "ShowMore", this.ShowMore);
            StiSettings.Save();

            Designer.Refresh();
        }

        /// <summary>
        /// Null when no summary node is selected. Most summary-function handlers return early or
        /// disable their items in that case.
        /// </summary>
        private StiCrossSummary SelectedSummary =>
            treeViewSummary.SelectedNode?.Tag as StiCrossSummary;

        public override bool AllowResize => false;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowMore { get; set; }

        /// <summary>
        /// True when all three trees are empty. The preview then shows a "data not defined"
        /// message.
        /// </summary>
        private bool IsEmpty =>
            treeViewColumns.Nodes.Count == 0 &&
            treeViewRows.Nodes.Count == 0 &&
            treeViewSummary.Nodes.Count == 0;

        /// <summary>
        /// True only when neither a data source nor a business object is chosen. RefreshStates then
        /// hides every editing control and shows the select-data-source hint.
        /// </summary>
        private bool IsDataNotSelected =>
                SelectedDataSource == null && SelectedBusinessObject == null;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiDataSource SelectedDataSource { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiBusinessObject SelectedBusinessObject { get; set; }

        /// <summary>
        /// Null when the cross-tab, its report or the report's designer is missing, or when the
        /// designer control is not a StiDesignerControl.
        /// </summary>
        private StiDesignerControl Designer =>
                    (this.crossTab?.Report?.Designer)?.DesignerControl as StiDesignerControl;

        /// <summary>
        /// Adds one sub-item per StiSummaryType value, with the value kept in the item's Tag for
        /// ItemFunctionButton_Click, followed by a separate Show Percents toggle. It runs before
        /// Init, so no summary is selected yet and the button starts with the function icon and no
        /// text.
        /// </summary>
        private void CreateFunctionButton()
        {
            this.buttonFunction = new StiButtonX{ ShowArrow = true, AutoExpandOnClick = true };
            RefreshSummaryFunction();
            CheckFunctionButtonLocation();
            this.buttonFunction.PopupOpen += ButtonFunction_PopupOpen;
            this.buttonFunction.TabIndex = 10;
            this.Controls.Add(this.buttonFunction);
            this.buttonFunction.BringToFront();

            foreach (StiSummaryType value in Enum.GetValues(typeof(StiSummaryType)))
            {
                var item = new StiButtonItemX{ Text = value.ToString(), Tag = value };
                this.buttonFunction.SubItems.Add(item);
                item.Click += ItemFunctionButton_Click;
            }

            this.itemShowPercents = new StiButtonItemX();
            this.itemShowPercents.Text = Loc.GetMain("ShowPercents");
            this.itemShowPercents.AutoCheckOnClick = true;
            this.itemShowPercents.AutoCollapseOnClick = false;
            this.itemShowPercents.BeginGroup = true;
            // ShowPercents is flipped on the selected summary here, while AutoCheckOnClick flips
            // the check mark. ButtonFunction_PopupOpen re-syncs the mark from the summary on each
            // open in case the two drift apart.
            this.itemShowPercents.Click += (x, y) =>
                                         {
                                             if (this.SelectedSummary != null)
                                             {
                                                 this.SelectedSummary.ShowPercents = !this.SelectedSummary.ShowPercents;
                                                 StiPropertiesPanelHelper.ActivatePanel(Designer, SelectedSummary);
                                                 this.UpdateCrossTab();
                                             }
                                         };
            this.buttonFunction.SubItems.Add(this.itemShowPercents);
        }

        /// <summary>
        /// Right-aligns the button to the Summary tree's right edge, on the Summary label's row.
        /// Its width is 30.I() plus the measured text width, and an empty text counts as 10.I()
        /// wide, so the icon-only button stays narrow. The method is called again after each text
        /// change.
        /// </summary>
        private void CheckFunctionButtonLocation()
        {
            Size size = TextRenderer.MeasureText(this.buttonFunction.Text, this.buttonFunction.Font);
            if (string.IsNullOrEmpty(this.buttonFunction.Text))
                size.Width = 10.I();

            this.buttonFunction.SetBounds(
                this.treeViewSummary.Right - 30.I() - size.Width,
                this.labelSummary.Top,
                30.I() + size.Width,
                this.labelSummary.Height);
        }

        /// <summary>
        /// A summary with function None is shown the same way as no selection: no text, only the
        /// function icon.
        /// </summary>
        private void RefreshSummaryFunction()
        {
            if (this.SelectedSummary == null || this.SelectedSummary.Summary == StiSummaryType.None)
            {
                this.buttonFunction.Text = "";
                this.buttonFunction.Image = StiReportDesignImages.Editor.Function(StiImageSize.Small);
            }
            else
            {
                this.buttonFunction.Text = this.SelectedSummary.Summary.ToString();
                this.buttonFunction.Image = null;
            }
        }    

        /// <summary>
        /// With no data chosen, the trees, labels, swap and function buttons and the column
        /// container are hidden and the hint picture and label are shown. The form height is then
        /// recomputed from the footer, the vertical separator and, when ShowMore is on, the sample
        /// panel. With the designer sizes, that is 100 + 785 + 415 plus padding and 4.I() when
        /// shown, or 415 less when hidden.
        /// </summary>
        private void RefreshStates()
        {
            this.labelColumns.Visible = !IsDataNotSelected;
            this.labelRows.Visible = !IsDataNotSelected;
            this.labelSummary.Visible = !IsDataNotSelected;

            this.treeViewColumns.Visible = !IsDataNotSelected;
            this.treeViewRows.Visible = !IsDataNotSelected;
            this.treeViewSummary.Visible = !IsDataNotSelected;
            this.buttonSwap.Visible = !IsDataNotSelected;
            this.panelContainer.Visible = !IsDataNotSelected;

            this.buttonFunction.Visible = !IsDataNotSelected;

            this.pictureBoxSelectDataSource.Visible = IsDataNotSelected;
            this.labelSelectDataSource.Visible = IsDataNotSelected;

            bool show = this.ShowMore;
            this.panelSample.Visible = show;
    
            this.ClientSize = new Size(
                              this.ClientSize.Width, 
                              this.Padding.Top + this.Padding.Bottom + this.panelFooter.Height + this.panelDataSource.Height + (show ? this.panelSample.Height : 0) + 4.I());

            
            this.buttonShowMore.Text = show ? Loc.Get("Buttons", "ShowLess") : Loc.Get("Buttons", "ShowMore");
        }

        /// <summary>
        /// A data source takes precedence over a business object. With neither set, the box shows
        /// the localized "not assigned" text in brackets.
        /// </summary>
        private void RefreshSelectedDataSourceText()
        {
            if (this.SelectedDataSource != null)
            {
                this.treeViewBoxDataSource.Text = this.SelectedDataSource.ToString();
            }
            else if (this.SelectedBusinessObject != null)
            {
                this.treeViewBoxDataSource.Text = this.SelectedBusinessObject.ToString();
            }
            else
            {
                this.treeViewBoxDataSource.Text = "[" + Loc.Get("Report", "NotAssigned") + "]";
            }
        }

        /// <summary>
        /// Moves the clone to 0,0. OK never copies Left or Top back, so the original keeps its
        /// position.
        /// </summary>
        public void Init()
        {
            this.editableCrossTab.Left = this.editableCrossTab.Top = 0;
            // Each Build method clears treeViewDataSource first. When the clone has both a data
            // source and a business object, the business object's columns are the ones left in the
            // tree.
            this.SelectedDataSource = this.editableCrossTab.DataSource;
            if (SelectedDataSource != null)
                BuildColumnsOfDataSource();
            
            this.SelectedBusinessObject = this.editableCrossTab.BusinessObject;
            if (SelectedBusinessObject != null)
                BuildColumnsOfBusinessObject();

            RefreshSelectedDataSourceText();

            // Target: fill up "Columns"/"Rows"/"Summary" trees with components of EditableCrossTab.
            foreach (StiComponent component in this.editableCrossTab.Components)
            {
                // Totals, titles and other fields get no tree node, because UpdateCrossTab derives
                // them from the rows, columns and summaries. Summary headers are collected so
                // UpdateCrossTab can reuse them rather than create new ones.
                if (component is StiCrossSummary || component is StiCrossColumn || component is StiCrossRow)
                {
                    TreeNode node = new TreeNode(component.Alias) { Tag = component };
                    if (component is StiCrossSummary) this.treeViewSummary.Nodes.Add(node);
                    if (component is StiCrossColumn) this.treeViewColumns.Nodes.Add(node);
                    if (component is StiCrossRow) this.treeViewRows.Nodes.Add(node);
                }


                var sh = component as StiCrossSummaryHeader;
                if (sh != null) sumHeaders.Add(sh);
            }

            // Target: Shortcuts: select first node of each tree, if exist any.
            this.treeViewSummary.SelectedNode = this.treeViewSummary.Nodes.Cast<TreeNode>().FirstOrDefault();
            this.treeViewColumns.SelectedNode = this.treeViewColumns.Nodes.Cast<TreeNode>().FirstOrDefault();
            this.treeViewRows.SelectedNode = this.treeViewRows.Nodes.Cast<TreeNode>().FirstOrDefault();

            // Target: update EditableCrossTab relations.
            UpdateCrossTab();
        }

        /// <summary>
        /// Updates SelectedDataSource and SelectedBusinessObject if data for a selected node was changed inside.
        /// </summary>
        internal void SetNewData(StiDataSource dataSource, StiBusinessObject businessObject)
        {            
            // Replaces the data and empties all three trees. The UpdateCrossTab call that follows
            // then finds nothing to keep and deletes every component of the clone, leaving a blank
            // layout for the new data.
            this.SelectedDataSource = dataSource;
            if (dataSource != null)
                BuildColumnsOfDataSource();
            
            this.SelectedBusinessObject = businessObject;
            if (businessObject != null) 
                BuildColumnsOfBusinessObject();

            this.treeViewColumns.Nodes.Clear();
            this.treeViewRows.Nodes.Clear();
            this.treeViewSummary.Nodes.Clear();
            UpdateCrossTab();

            UpdatePropertyGrid();
            RefreshStates();
        }
        #endregion

        #region Methods.Overrides
        /// <summary>
        /// Sets the tree row heights and the images that depend on the display scale.
        /// </summary>
        public override void DoScaling()
        {
            this.treeViewColumns.ItemHeight = 24.I();
            this.treeViewRows.ItemHeight = 24.I();
            this.treeViewSummary.ItemHeight = 24.I();

            this.buttonSwap.Image = StiReportDesignImages.Actions.SwapCells(StiImageSize.Small);
            this.buttonSummaryDirection.Image = StiReportDesignImages.Actions.VerticalPlacement(StiImageSize.Small);

            // The hint picture shows a grayed-out copy of the large move-left arrow.
            this.pictureBoxSelectDataSource.Image = StiImageUtils.ConvertToDisabled(StiReportDesignImages.Actions.MoveLeft(StiImageSize.Large) as Bitmap) as Image;
        }
        #endregion

        #region Methods.Helpers
        /// <summary>
        /// Builds the expression for a dropped data column by wrapping its node path in braces, so
        /// a path P becomes {P}. It reads SelectedNode, which TreeView_MouseDown sets to the
        /// pressed node before the drag starts.
        /// </summary>
        string GetColumn() => "{" + StiDataBuilder.GetColumnPathFromNode(this.treeViewDataSource.SelectedNode) + "}";

        /// <summary>
        /// Sends every currently selected component of the clone to the designer's property panel
        /// as an array.
        /// </summary>
        private void UpdatePropertyGrid()
        {
            StiComponentsCollection comps = editableCrossTab.GetSelectedComponents();
            StiComponent[] components = new StiComponent[comps.Count];
            comps.CopyTo(components, 0);

            StiPropertiesPanelHelper.ActivatePanel(Designer, components);
        }

        /// <summary>
        /// Looks up the cache by the row's Guid, creates and styles a new total only on a miss, and
        /// stores the result back under that Guid.
        /// </summary>
        private StiCrossRowTotal CreateRowTotal(string rowGuid)
        {
            StiCrossRowTotal totalRow = createdTotals[rowGuid] as StiCrossRowTotal;
            if (totalRow == null)
            {
                totalRow = new StiCrossRowTotal();
                editableCrossTab.ApplyFieldStyle(totalRow, true);
            }

            createdTotals[rowGuid] = totalRow;

            return totalRow;
        }

        /// <summary>
        /// Same caching as CreateRowTotal, keyed by the column's Guid. This method also appends the
        /// total to colTotals.
        /// </summary>
        private StiCrossColumnTotal CreateColTotal(string colGuid)
        {
            StiCrossColumnTotal totalRow = createdTotals[colGuid] as StiCrossColumnTotal;
            if (totalRow == null)
            {
                totalRow = new StiCrossColumnTotal();
                editableCrossTab.ApplyFieldStyle(totalRow, true);
            }

            createdTotals[colGuid] = totalRow;
            colTotals.Add(totalRow);

            return totalRow;
        }

        //UpdateCrossTab click (refresh)
        internal void UpdateCrossTab()
        {
            if (this.editableCrossTab.Report.Designer != null)
                this.editableCrossTab.Report.Designer.TextAliasesHash.Clear();
            
            // Both lists are filled again below from the trees, in the current tree order.
            this.rowTotals.Clear();
            this.colTotals.Clear();

            List<StiCrossRow> rows = new List<StiCrossRow>();
            List<StiCrossColumn> cols = new List<StiCrossColumn>();

            //create hashtable
            Hashtable queriedComps = new Hashtable();

            #region Build rows
            // Rows are renamed by their 1-based position, for example a clone named CrossTab1 gets
            // CrossTab1_Row1, CrossTab1_Row2 and so on. Page is cleared around each rename and set
            // back afterwards, and the same pattern is used for every renamed component below.
            int i = 0;
            foreach (TreeNode node in this.treeViewRows.Nodes)
            {
                StiCrossRow row = node.Tag as StiCrossRow;
                row.Page = null;
                row.Name = this.editableCrossTab.Name + "_Row" + (++i);
                row.Page = this.editableCrossTab.Page;
                // Removing and re-adding moves the row to the end of Components, so rows end up
                // there in tree order.
                if (this.editableCrossTab.Components.Contains(row)) this.editableCrossTab.Components.Remove(row);
                this.editableCrossTab.Components.Add(row);
                queriedComps[row] = row;
                rows.Add(row);


                // A row keeps its existing total. Only a row without one gets a cached or new
                // total, linked through TotalGuid.
                StiCrossRowTotal total = row.GetCrossRowTotal();
                if (total == null)
                {
                    total = CreateRowTotal(row.Guid);
                    row.TotalGuid = total.Guid;
                    this.editableCrossTab.Components.Add(total);
                }
                queriedComps[total] = total;
                rowTotals.Add(total);
            }
            #endregion

            #region Build cols
            i = 0;
            foreach (TreeNode node in this.treeViewColumns.Nodes)
            {
                // Same as the rows, with names such as CrossTab1_Column1. The existing total is
                // found through col.Total.
                StiCrossColumn col = node.Tag as StiCrossColumn;
                col.Page = null;
                col.Name = $"{this.editableCrossTab.Name}_Column{++i}";
                col.Page = this.editableCrossTab.Page;
                if (this.editableCrossTab.Components.Contains(col)) this.editableCrossTab.Components.Remove(col);
                this.editableCrossTab.Components.Add(col);
                queriedComps[col] = col;
                cols.Add(col);

                StiCrossColumnTotal total = col.Total as StiCrossColumnTotal;
                if (total == null)
                {
                    total = CreateColTotal(col.Guid);
                    col.TotalGuid = total.Guid;
                    this.editableCrossTab.Components.Add(total);
                }
                queriedComps[total] = total;
                colTotals.Add(total);
            }
            #endregion

            #region Build summary
            // Summaries are renamed _Sum1, _Sum2 and so on in tree order, and moved to the end of
            // Components.
            i = 1;
            foreach (TreeNode node in this.treeViewSummary.Nodes)
            {
                StiCrossSummary summary = node.Tag as StiCrossSummary;
                summary.Page = null;
                summary.Name = this.editableCrossTab.Name + "_Sum" + i;
                summary.Page = this.editableCrossTab.Page;
                queriedComps[summary] = summary;
                if (this.editableCrossTab.Components.Contains(summary)) this.editableCrossTab.Components.Remove(summary);
                this.editableCrossTab.Components.Add(summary);
                i++;
            }

            #region SummaryHeaders  
            // Headers exist only for two or more summaries. With three headers and two summaries,
            // the last header is removed. With two headers and three summaries, a header with text
            // "3" named _SumHeader3 is added. With one summary or none, all headers are removed
            // and the list is emptied.
            i = 1;
            //if only one summary - remove summary headers
            if (this.treeViewSummary.Nodes.Count < 2)
            {
                foreach (StiCrossSummaryHeader head in this.sumHeaders)
                {
                    if (editableCrossTab.Components.Contains(head))
                        editableCrossTab.Components.Remove(head);
                }
                this.sumHeaders.Clear();
            }
            else
            {
                if (this.sumHeaders.Count > this.treeViewSummary.Nodes.Count)
                {
                    while (this.sumHeaders.Count > this.treeViewSummary.Nodes.Count)
                    {
                        StiCrossSummaryHeader h = this.sumHeaders[this.sumHeaders.Count - 1];
                        if (this.editableCrossTab.Components.Contains(h)) this.editableCrossTab.Components.Remove(h);
                        this.sumHeaders.RemoveAt(this.sumHeaders.Count - 1);
                    }
                }
                else if (this.sumHeaders.Count < this.treeViewSummary.Nodes.Count)
                {
                    while (this.sumHeaders.Count < this.treeViewSummary.Nodes.Count)
                    {
                        StiCrossSummaryHeader head = new StiCrossSummaryHeader();

                        head.Text.Value = (this.sumHeaders.Count + 1).ToString();
                        head.Page = null;
                        head.Name = this.editableCrossTab.Name + "_SumHeader" + (this.sumHeaders.Count + 1);
                        head.Page = this.editableCrossTab.Page;
                        editableCrossTab.ApplyFieldStyle(head, true);
                        this.editableCrossTab.Components.Add(head);
                        this.sumHeaders.Add(head);
                    }
                }
            }

            foreach (StiCrossSummaryHeader head in this.sumHeaders)
            {
                queriedComps[head] = head;
            }
            #endregion

            // Totals are renamed in tree order, for example _RowTotal1 for the total of the first
            // row.
            i = 1;
            foreach (StiCrossTotal total in this.rowTotals)
            {
                total.Page = null;
                total.Name = this.editableCrossTab.Name + "_RowTotal" + i++;
                total.Page = this.editableCrossTab.Page;
            }

            i = 1;
            foreach (StiCrossColumnTotal total in this.colTotals)
            {
                total.Page = null;
                total.Name = this.editableCrossTab.Name + "_ColTotal" + i++;
                total.Page = this.editableCrossTab.Page;
            }

            #endregion

            #region Titles
            // The left and right titles are only kept when both rows and columns exist.
            bool hasData = this.treeViewColumns.Nodes.Count > 0 && this.treeViewRows.Nodes.Count > 0;

            List<StiCrossTitle> colTitles = new List<StiCrossTitle>();
            List<StiCrossTitle> rowTitles = new List<StiCrossTitle>();

            StiCrossTitle leftTitle = null;
            StiCrossTitle rightTitle = null;
            StiCrossTitle summaryTitle = null;

            // Existing titles are sorted by the prefix of TypeOfComponent. For LeftTitle,
            // RightTitle and SummaryTitle, the last one found wins.
            foreach (StiCrossField field in this.editableCrossTab.Components)
            {
                if (field is StiCrossTitle)
                {
                    StiCrossTitle crossTitle = field as StiCrossTitle;
                    if (crossTitle.TypeOfComponent.StartsWithInvariant("Col:")) colTitles.Add(crossTitle);
                    if (crossTitle.TypeOfComponent.StartsWithInvariant("Row:")) rowTitles.Add(crossTitle);
                    if (crossTitle.TypeOfComponent.StartsWithInvariant("LeftTitle")) leftTitle = crossTitle;
                    if (crossTitle.TypeOfComponent.StartsWithInvariant("RightTitle")) rightTitle = crossTitle;
                    if (crossTitle.TypeOfComponent.StartsWithInvariant("SummaryTitle")) summaryTitle = crossTitle;
                }
            }

            #region colTitles
            // Column titles are only built when there are no rows. Each column's title is matched
            // by "Col:" plus the name just assigned by position, so a column moved to position 1
            // takes over the title that was at position 1, and that title's text is rewritten from
            // the node.
            if (this.treeViewRows.Nodes.Count == 0)
            {
                foreach (StiCrossColumn col in cols)
                {
                    string icolumn_text = string.Empty;
                    foreach (TreeNode node in this.treeViewColumns.Nodes)
                    {
                        if (node.Tag == col)
                            icolumn_text = node.Text;
                    }

                    var icolTitleName = "Col:" + col.Name;
                    var colTitleExists = false;

                    foreach (StiCrossTitle delTitle in colTitles)
                    {
                        if (delTitle.TypeOfComponent == icolTitleName)
                        {
                            delTitle.Name = col.Name + "_Title";
                            delTitle.Text.Value = icolumn_text;
                            // Remove is followed at once by break, so the foreach never continues
                            // over the changed list.
                            colTitles.Remove(delTitle);
                            colTitleExists = true;
                            queriedComps[delTitle] = delTitle;
                            break;
                        }
                    }

                    if (!colTitleExists)
                    {
                        StiCrossTitle delTitle = new StiCrossTitle
                                                 {
                                                     Name = col.Name + "_Title",
                                                     Text = { Value = icolumn_text },
                                                     TypeOfComponent = "Col:" + col.Name
                                                 };
                        editableCrossTab.ApplyFieldStyle(delTitle, true);
                        this.editableCrossTab.Components.Add(delTitle);
                        queriedComps[delTitle] = delTitle;
                    }
                }
            }
            #endregion

            #region Row Titles
            // Every row gets a title, found or created by "Row:" plus the row's positional name,
            // with its text taken from the row's tree node. Here New is true when a matching title
            // already exists.
            foreach (StiCrossRow row in rows)
            {
                string iTitleName = "Row:" + row.Name;
                string irow_text = string.Empty;

                foreach (TreeNode node in this.treeViewRows.Nodes)
                {
                    if (node.Tag == row)
                        irow_text = node.Text;
                }
                bool New = false;
                foreach (StiCrossTitle delTitle in rowTitles)
                {
                    if (delTitle.TypeOfComponent == iTitleName)
                    {
                        delTitle.Name = row.Name + "_Title";
                        delTitle.Text.Value = irow_text;
                        rowTitles.Remove(delTitle);
                        New = true;
                        queriedComps[delTitle] = delTitle;
                        break;
                    }
                }

                if (!New)
                {
                    StiCrossTitle delTitle = new StiCrossTitle();
                    delTitle.Name = row.Name + "_Title";
                    delTitle.Text.Value = irow_text;
                    delTitle.TypeOfComponent = "Row:" + row.Name;
                    editableCrossTab.ApplyFieldStyle(delTitle, true);
                    this.editableCrossTab.Components.Add(delTitle);
                    queriedComps[delTitle] = delTitle;
                }
            }                        
            #endregion

            #region left title
            // A left title is created only when none exists and both axes have data. Its text is
            // the data source name, otherwise the business object name. An existing left title is
            // dropped when either axis becomes empty.
            if (leftTitle == null)
            {
                if (hasData)
                {
                    StiCrossTitle delTitle = new StiCrossTitle();
                    delTitle.Name = editableCrossTab.Name + "_LeftTitle";
                    leftTitle = delTitle;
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
                    editableCrossTab.ApplyFieldStyle(leftTitle, true);
                    this.editableCrossTab.Components.Add(leftTitle);
                    queriedComps[leftTitle] = leftTitle;              
                }
            }
            else
            {
                if (hasData)
                    queriedComps[leftTitle] = leftTitle;
            }
            #endregion

            #region right title
            // The right title's text is set only when it is created. It lists the column node
            // texts, for example Year and Month give "Year, Month". Column edits therefore call
            // KillRightTitle first, so this block recreates it with current names.
            if (rightTitle == null)
            {
                if (hasData)
                {
                    string collist = string.Empty;
                    bool first = true;
                    foreach (TreeNode node in this.treeViewColumns.Nodes)
                    {
                        if (!first)
                            collist = collist + ", ";
                        collist = collist + node.Text;
                        first = false;
                    }

                    rightTitle = new StiCrossTitle();
                    rightTitle.Name = editableCrossTab.Name + "_RightTitle";
                    rightTitle.Text.Value = collist;
                    rightTitle.TypeOfComponent = "RightTitle";
                    editableCrossTab.ApplyFieldStyle(rightTitle, true);
                    this.editableCrossTab.Components.Add(rightTitle);
                    queriedComps[rightTitle] = rightTitle;
                }
            }
            else
            {
                if (hasData)
                    queriedComps[rightTitle] = rightTitle;
            }
            #endregion

            #region summary title
            // A summary title is needed only when one axis is empty and there is at least one
            // summary. Its text is the comma-joined summary node texts.
            bool needSummaryTitle = (this.treeViewColumns.Nodes.Count == 0 || this.treeViewRows.Nodes.Count == 0) && this.treeViewSummary.Nodes.Count > 0;

            string sumTitleString = string.Join(", ", this.treeViewSummary.Nodes.Cast<TreeNode>().Select(s => s.Text).ToArray());
            if (summaryTitle == null)
            {
                if (needSummaryTitle)
                {
                    summaryTitle = new StiCrossTitle();
                    summaryTitle.Name = editableCrossTab.Name + "_SummaryTitle";
                    summaryTitle.Text.Value = sumTitleString;
                    summaryTitle.TypeOfComponent = "SummaryTitle";
                    editableCrossTab.ApplyFieldStyle(summaryTitle, true);
                    this.editableCrossTab.Components.Add(summaryTitle);
                    queriedComps[summaryTitle] = summaryTitle;
                }
            }
            else
            {
                if (needSummaryTitle)
                {
                    // The text is overwritten only when it is empty or one string begins with the
                    // other. "Sales" becomes "Sales, Qty" when a summary is added, but a text such
                    // as "Totals" is left as it is.
                    if (string.IsNullOrEmpty(summaryTitle.Text.Value) ||
                        summaryTitle.Text.Value.StartsWith(sumTitleString) ||
                        sumTitleString.StartsWith(summaryTitle.Text.Value))
                    {
                        summaryTitle.Text.Value = sumTitleString;
                    }
                    queriedComps[summaryTitle] = summaryTitle;
                }
            }
            #endregion
            #endregion

            #region Delete the rest
            // The index advances only when nothing was removed, so the component that shifts into
            // the freed slot is checked too. The lookup is by component object, so anything not
            // collected above is deleted, including titles and headers that are no longer needed.
            for (int irf = 0; irf < this.editableCrossTab.Components.Count; )
            {
                var comps = this.editableCrossTab.Components[irf];
                if (queriedComps[comps] == null)
                    this.editableCrossTab.Components.RemoveAt(irf);
                else
                    irf++;
            }
            #endregion

            #region Set locations
            RectangleM maxRect = RectangleM.Empty;

            // Builds the cell grid for the clone. Each field that got a cell position writes its
            // CellText into that cell, and the grid is then auto-sized with the page size as its
            // limit.
            StiCrossTabHelper.BuildCross(this.editableCrossTab, true);
            foreach (StiCrossField field in this.editableCrossTab.Components)
            {
                if (this.editableCrossTab.CrossTabInfo.Cross.Fields[field] is Point)
                {
                    Point pt = (Point)this.editableCrossTab.CrossTabInfo.Cross.Fields[field];
                    this.editableCrossTab.CrossTabInfo.Cross.SetTextOfCell(pt.X, pt.Y, field.CellText);
                }
            }

            this.editableCrossTab.CrossTabInfo.Cross.MaxWidth = (decimal)this.editableCrossTab.Page.Width;
            this.editableCrossTab.CrossTabInfo.Cross.MaxHeight = (decimal)this.editableCrossTab.Page.Height;
            this.editableCrossTab.CrossTabInfo.Cross.DoAutoSize();

            // Totals whose header has IsTotalVisible turned off are collected here, and their
            // rectangles are given zero size below so they take no room in the preview.
            Hashtable hiddenTotals = new Hashtable();
            foreach (StiCrossField field in this.editableCrossTab.Components)
            {
                if (field is StiCrossHeader)
                {
                    StiCrossHeader ch = field as StiCrossHeader;
                    if (!ch.IsTotalVisible)
                        hiddenTotals[ch.Total] = ch.Total;
                }
            }

            // Both offsets are 2 converted by ConvertFromHInches into the report's unit. They
            // leave room for the title bands above and to the left of the cells.
            decimal leftWidth = this.editableCrossTab.Report.Unit.ConvertFromHInches(2m);
            decimal topWidth = this.editableCrossTab.Report.Unit.ConvertFromHInches(2m);

            foreach (StiCrossField field in this.editableCrossTab.Components)
            {
                if (this.editableCrossTab.CrossTabInfo.Cross.Fields[field] is Point)
                {
                    Point pt = (Point)this.editableCrossTab.CrossTabInfo.Cross.Fields[field];

                    // The cell rectangle is converted by ConvertToHInches to update maxRect, then
                    // converted back to the report unit before the offsets are applied.
                    var cr = this.editableCrossTab.Report.Unit.ConvertToHInches(StiCrossTabHelper.GetCellRect(this.editableCrossTab, pt.X, pt.Y));

                    maxRect.Width = Math.Max(maxRect.Width, cr.Right);
                    maxRect.Height = Math.Max(maxRect.Height, cr.Bottom);

                    cr = this.editableCrossTab.Report.Unit.ConvertFromHInches(cr);

                    if (hiddenTotals[field] != null)
                    {
                        cr.Width = 0;
                        cr.Height = 0;
                    }

                    // Each kind of field is offset by leftWidth (L) and topWidth (T). The left
                    // title sits at (0,0) and the right title at (L,0). Row titles, column titles,
                    // rows and row totals go to (0,T) or (0,2T), columns and column totals to
                    // (L,T), and summaries to (L,2T). For example, a summary cell at (x,y) ends up
                    // at (x+L, y+2T).
                    decimal left = 0;
                    decimal top = 0;

                    if (field is StiCrossTitle)
                    {
                        var crossTitle = (StiCrossTitle)field;
                        if (crossTitle.TypeOfComponent.StartsWithInvariant("LeftTitle"))
                        {
                            left = 0;
                            top = 0;
                        }

                        if (crossTitle.TypeOfComponent.StartsWithInvariant("RightTitle"))
                        {
                            left = leftWidth;
                            top = 0;
                        }

                        if (crossTitle.TypeOfComponent.StartsWithInvariant("SummaryTitle"))
                        {
                            // With no rows, the summary title sits at (0,2T). With no columns, it
                            // sits at (L,T), and since that check comes second, it also wins when
                            // both axes are empty.
                            if (this.treeViewRows.Nodes.Count == 0)
                            {
                                left = 0;
                                top = topWidth * 2;
                            }
                            
                            if (this.treeViewColumns.Nodes.Count == 0)
                            {
                                left = leftWidth;
                                top = topWidth;
                            }
                        }

                        if (crossTitle.TypeOfComponent.StartsWithInvariant("Row:"))
                        {
                            left = 0;
                            top = topWidth;
                        }

                        if (crossTitle.TypeOfComponent.StartsWithInvariant("Col:"))
                        {
                            left = 0;
                            top = topWidth;
                        }
                    }

                    if (field is StiCrossRow)
                    {
                        left = 0;
                        top = topWidth * 2;
                    }

                    if (field is StiCrossRowTotal)
                    {
                        left = 0;
                        top = topWidth * 2;
                    }

                    if (field is StiCrossColumn)
                    {
                        left = leftWidth;
                        top = topWidth;
                    }

                    if (field is StiCrossColumnTotal)
                    {
                        left = leftWidth;
                        top = topWidth;
                    }

                    if (field is StiCrossSummary)
                    {
                        left = leftWidth;
                        top = topWidth * 2;
                    }

                    if (field is StiCrossSummaryHeader)
                    {
                        // The summary headers run along the column side when summaries go left to
                        // right, and down the row side otherwise.
                        if (this.editableCrossTab.SummaryDirection == StiSummaryDirection.LeftToRight)
                        {
                            left = leftWidth;
                            top = topWidth;
                        }
                        else
                        {
                            left = 0;
                            top = topWidth * 2;
                        }
                    }

                    cr.X += left;
                    cr.Y += top;

                    field.ClientRectangle = cr.ToRectangleD();
                }
            }
            #endregion

            // The direction button only matters with two or more summaries, and its image shows
            // the current direction.
            this.buttonSummaryDirection.Visible = this.treeViewSummary.Nodes.Count > 1;
            this.buttonSummaryDirection.Image = this.editableCrossTab.SummaryDirection == StiSummaryDirection.LeftToRight
                ? StiReportDesignImages.Actions.HorizontalPlacement(StiImageSize.Small)
                : StiReportDesignImages.Actions.VerticalPlacement(StiImageSize.Small);

            this.editableCrossTab.UpdateStyles(true);
            this.panelSampleGrid.Invalidate();

        }

        /// <summary>
        /// Removes any Right title, because die to some reason the components have not be refreshed.
        /// </summary>
        private void KillRightTitle()
        {
            foreach (StiComponent comp in editableCrossTab.Components)
            {
                StiCrossTitle crossTitle = comp as StiCrossTitle;
                if (crossTitle != null && crossTitle.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture))
                {
                    editableCrossTab.Components.Remove(comp);
                    break;
                }
            }
        }

        /// <summary>
        /// The builder creates the root node through the ref parameter. The node is expanded only
        /// after EndUpdate, so the tree redraws once with its columns visible.
        /// </summary>
        private void BuildColumnsOfDataSource()
        {
            this.treeViewDataSource.BeginUpdate();
            this.treeViewDataSource.Nodes.Clear();
            this.treeViewDataSource.ImageList = StiDataImages.Images;

            TreeNodeEx node = new TreeNodeEx();
            this.dataBuilder.BuildDataSource(SelectedDataSource, ref node, true, false);
            this.treeViewDataSource.Nodes.Add(node);
            this.treeViewDataSource.EndUpdate();
            node.Expand();
        }

        /// <summary>
        /// The root node holds the business object in its Tag. The builder adds its children before
        /// the node is put into the tree.
        /// </summary>
        private void BuildColumnsOfBusinessObject()
        {
            this.treeViewDataSource.BeginUpdate();
            this.treeViewDataSource.Nodes.Clear();
            this.treeViewDataSource.ImageList = StiDataImages.Images;

            var node = new TreeNode(SelectedBusinessObject.ToString());
            node.Tag = this.SelectedBusinessObject;
            node.ImageKey = node.StateImageKey = "BusinessObject";

            this.dataBuilder.BuildBusinessObject(SelectedBusinessObject, node, true, true);
            this.treeViewDataSource.Nodes.Add(node);
            this.treeViewDataSource.EndUpdate();
            node.Expand();
        }

        /// <summary>
        /// Turning a summary into a row keeps its name, alias, Guid and style. The summary's
        /// expression goes into both Value and DisplayValue, because a summary has no separate
        /// display value.
        /// </summary>
        private StiCrossHeader CopySummaryToRow(StiCrossSummary field)
        {
            var row = new StiCrossRow();
            CopyFieldToField(row, field);
            row.DisplayValue.Value = row.Value.Value = field.Value.Value;

            return row;
        }

        private StiCrossHeader CopySummaryToColumn(StiCrossSummary field)
        {
            var column = new StiCrossColumn();
            CopyFieldToField(column, field);
            column.DisplayValue.Value = column.Value.Value = field.Value.Value;

            return column;
        }

        /// <summary>
        /// Only Value carries over, because a summary has no DisplayValue. Header-only settings
        /// such as ShowTotal and sorting are lost.
        /// </summary>
        private StiCrossSummary CopyHeaderToSummary(StiCrossHeader header)
        {
            var summary = new StiCrossSummary();
            CopyFieldToField(summary, header);
            summary.Value.Value = header.Value.Value;

            return summary;
        }

        private StiCrossColumn CopyRowToColumn(StiCrossRow row)
        {
            var col = new StiCrossColumn();
            CopyFieldToField(col, row);
            col.Value.Value = row.Value.Value;
            col.DisplayValue.Value = row.DisplayValue.Value;

            return col;
        }

        private StiCrossRow CopyColumnToRow(StiCrossColumn column)
        {
            var row = new StiCrossRow();
            CopyFieldToField(row, column);
            row.Value.Value = column.Value.Value;
            row.DisplayValue.Value = column.DisplayValue.Value;

            return row;
        }

        /// <summary>
        /// Totals carry their label in Text, which is copied along with the common field settings.
        /// </summary>
        private StiCrossColumnTotal CopyRowTotalToColumnTotal(StiCrossRowTotal row)
        {
            var col = new StiCrossColumnTotal();
            CopyFieldToField(col, row);
            col.Text.Value = row.Text.Value;

            return col;
        }

        private StiCrossRowTotal CopyColumnTotalToRowTotal(StiCrossColumnTotal column)
        {
            var row = new StiCrossRowTotal();
            CopyFieldToField(row, column);
            row.Text.Value = column.Text.Value;

            return row;
        }

        /// <summary>
        /// Style objects are cloned, so the new field does not share them with the one it replaces.
        /// Name, alias and Guid are copied unchanged. Sorting, total and print settings are copied
        /// only when both fields are headers, so a header made from a summary keeps its defaults.
        /// </summary>
        private void CopyFieldToField(StiCrossField dest, StiCrossField source)
        {
            dest.Name = source.Name;
            dest.Alias = source.Alias;
            dest.Guid = source.Guid;
            dest.Border = (StiBorder)source.Border.Clone();
            dest.Brush = (StiBrush)source.Brush.Clone();
            dest.Font = (Font)source.Font.Clone();
            dest.TextFormat = (StiFormatService)source.TextFormat.Clone();
            dest.TextBrush = (StiBrush)source.TextBrush.Clone();
            dest.TextOptions = (StiTextOptions)source.TextOptions.Clone();

            var header = source as StiCrossHeader;
            if (header is not null && dest is StiCrossHeader destHeader)
            {
                destHeader.ShowTotal = header.ShowTotal;
                destHeader.SortDirection = header.SortDirection;
                destHeader.SortType = header.SortType;
                destHeader.PrintOnAllPages = header.PrintOnAllPages;
            }

            dest.HorAlignment = source.HorAlignment;
            dest.VertAlignment = source.VertAlignment;
        }

        /// <summary>
        /// Replaces the column's total with a row-total copy in the clone. CopyFieldToField gives
        /// the copy the old total's Guid, so destRow.TotalGuid ends up with the same value the
        /// column had.
        /// </summary>
        private void ConvertColumnTotal(StiCrossColumn sourceColumn, StiCrossRow destRow)
        {
            if (sourceColumn.TotalGuid != null)
            {
                var destTotal = sourceColumn.Total as StiCrossColumnTotal;
                this.editableCrossTab.Components.Remove(destTotal);
                StiCrossRowTotal row_total = CopyColumnTotalToRowTotal(destTotal);
                this.editableCrossTab.Components.Add(row_total);
                destRow.TotalGuid = row_total.Guid;
            }
        }

        /// <summary>
        /// Mirror of ConvertColumnTotal: the row's total becomes a column total with the same Guid,
        /// linked to the new column.
        /// </summary>
        private void ConvertRowTotal(StiCrossRow sourceRow, StiCrossColumn destColumn)
        {
            if (sourceRow.TotalGuid != null)
            {
                var destTotal = sourceRow.Total as StiCrossRowTotal;
                this.editableCrossTab.Components.Remove(destTotal);
                var colTotal = CopyRowTotalToColumnTotal(destTotal);
                this.editableCrossTab.Components.Add(colTotal);
                destColumn.TotalGuid = colTotal.Guid;
            }
        }

        /// <summary>
        /// Walks the whole tree recursively and expands every node, selecting the node whose Tag is
        /// the current business object. When several match, the deepest one visited last stays
        /// selected.
        /// </summary>
        private void CheckSelectedNode(TreeNodeCollection nodes, StiTreeView view)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == SelectedBusinessObject) view.SelectedNode = node;
                if (!node.IsExpanded) node.Expand();
                CheckSelectedNode(node.Nodes, view);
            }
        }

        private void SetImageIndex(TreeNodeCollection nodes, int imageIndex)
        {
            foreach (TreeNode node in nodes)
            {
                node.ImageIndex = node.SelectedImageIndex = imageIndex;
                SetImageIndex(node.Nodes, imageIndex);
            }
        }

        /// <summary>
        /// Searches the Columns, Rows and Summary trees in that order and selects the first node
        /// that holds the component, clearing the other trees' selection first. Titles, totals and
        /// headers have no node, so clicking them in the preview leaves the tree selection
        /// unchanged.
        /// </summary>
        private void SelectFieldNode(StiComponent comp)
        {
            foreach (TreeNode node in this.treeViewColumns.Nodes)
            {
                if (node.Tag == comp)
                {
                    ResetAllNodesSelection();
                    this.treeViewColumns.SelectedNode = node;
                    this.treeViewColumns.Focus();
                    return;
                }
            }

            foreach (TreeNode node in this.treeViewRows.Nodes)
            {
                if (node.Tag == comp)
                {
                    ResetAllNodesSelection();
                    this.treeViewRows.SelectedNode = node;
                    this.treeViewRows.Focus();
                    return;
                }
            }

            foreach (TreeNode node in this.treeViewSummary.Nodes)
            {
                if (node.Tag == comp)
                {
                    ResetAllNodesSelection();
                    this.treeViewSummary.SelectedNode = node;
                    this.treeViewSummary.Focus();
                    return;
                }
            }
        }

        private void ResetAllNodesSelection()
        {
            this.treeViewColumns.SelectedNode = null;
            this.treeViewRows.SelectedNode = null;
            this.treeViewSummary.SelectedNode = null;
        }

        /// <summary>
        /// Renames the remaining rows, their totals and their titles by position after a removal. A
        /// title's TypeOfComponent is updated too, so that UpdateCrossTab's "Row:" lookup still
        /// finds it. If Row1 of three is removed, the old Row2 becomes Row1 and its title becomes
        /// "Row:" plus the new name.
        /// </summary>
        private void OrderRows()
        {
            int n = 1;
            foreach (TreeNode node in this.treeViewRows.Nodes)
            {
                StiCrossRow r = node.Tag as StiCrossRow;
                StiCrossTitle t = r.GetCrossRowTitle();
                StiCrossTotal to = r.GetCrossRowTotal();
                r.Name = $"{this.editableCrossTab.Name}_Row{n}";
                
                if (t != null)
                {
                    t.Name = r.Name + "_Title";
                    t.TypeOfComponent = "Row:" + r.Name;
                }

                if (to != null)
                    to.Name = $"{this.editableCrossTab.Name}_RowTotal{n}";

                n++;
            }
        }
        #endregion

        #region Evens
        /// <summary>
        /// Runs each time the list opens. Without a selected summary, every item is disabled.
        /// Otherwise, only the item whose Tag matches the summary's current function is checked.
        /// The Show Percents item has no StiSummaryType tag, so it is set after the loop.
        /// </summary>
        void ButtonFunction_PopupOpen(object sender, EventArgs e)
        {
            foreach (StiButtonItemX item in this.buttonFunction.SubItems)
            {
                if (this.SelectedSummary != null)
                {
                    item.Enabled = true;

                    var v = item.Tag;
                    if (v is StiSummaryType)
                    {
                        var o = (StiSummaryType)v;
                        item.Checked = o == this.SelectedSummary.Summary;
                    }
                }
                else
                    item.Enabled = false;
            }

            this.itemShowPercents.Checked = this.SelectedSummary != null ? this.SelectedSummary.ShowPercents : false;
            this.itemShowPercents.Enabled = this.SelectedSummary != null;
        }

        /// <summary>
        /// The button's width depends on its text, so the text is refreshed before the button is
        /// repositioned. UpdateCrossTab then redraws the preview with the new function.
        /// </summary>
        void ItemFunctionButton_Click(object sender, EventArgs e)
        {
            if (this.SelectedSummary == null) return;
            this.SelectedSummary.Summary = (StiSummaryType)(sender as StiButtonItemX).Tag;

            StiPropertiesPanelHelper.ActivatePanel(Designer, this.SelectedSummary);
            this.treeViewSummary.Focus();

            RefreshSummaryFunction();
            CheckFunctionButtonLocation();
            UpdateCrossTab();
        }

        private void ButtonShowMore_Click(object sender, EventArgs e)
        {
            // The new state is saved in This_FormClosed. RefreshStates shows or hides the sample
            // panel and changes the form height to match.
            this.ShowMore = !this.ShowMore;
            RefreshStates();
        }
        #endregion

        #region Events.TreeView.DataSource
        /// <summary>
        /// Child nodes are built lazily by the data builder, only for TreeNodeEx nodes that carry
        /// data in their Tag.
        /// </summary>
        private void TreeViewDataSource_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node as TreeNodeEx;
            if (node is not null && e.Node.Tag != null)
                this.dataBuilder.ExpandedNode(node, true);
        }
        #endregion

        #region Event.TreeView
        /// <summary>
        /// The flag is cleared again in TreeView_DragDrop or TreeView_DragLeave.
        /// </summary>
        private void TreeView_DragEnter(object sender, DragEventArgs e)
        {
            if (sender is StiCrossTreeView)
                ((StiCrossTreeView)sender).IsDragOverFromDictionary = true;
        }

        /// <summary>
        /// Only TreeNode payloads are accepted. While dragging over a cross tree, the node under
        /// the cursor is selected so the user can see where the drop will insert.
        /// </summary>
        private void TreeView_DragOver(object sender, DragEventArgs e)
        {
            TreeNode node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            if (node == null) return;

            e.Effect = DragDropEffects.Move;
            TreeView tree = sender as TreeView;
            if (tree != this.treeViewDataSource)
            {
                Point point = tree.PointToClient(Cursor.Position);
                node = tree.GetNodeAt(point);
                if (node != null)
                    tree.SelectedNode = node;
            }
        }

        /// <summary>
        /// Handles drops on the Rows, Columns and Summary trees. A data-column node becomes a new
        /// field of the target tree's type, with the column expression from GetColumn and the node
        /// text as alias. A node from another cross tree is converted to the target's type, with
        /// its total converted too. A node dropped on its own tree is only moved, which reorders
        /// it. The new node is inserted before the node under the cursor, or appended when there is
        /// none.
        /// </summary>
        private void TreeView_DragDrop(object sender, DragEventArgs e)
        {
            TreeView tree = sender as TreeView;
            if (sender is StiCrossTreeView)
                ((StiCrossTreeView)sender).IsDragOverFromDictionary = false;
            bool isNew = false;

            TreeNode node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            if (node == null) return;

            StiCrossField newField = node.Tag as StiCrossField;
            if (newField == null)
            {
                isNew = true;

                if (tree == this.treeViewColumns)
                {
                    newField = new StiCrossColumn
                               {
                                   Alias = node.Text,
                                   DisplayValue = { Value = GetColumn() },
                                   Value = { Value = GetColumn() }
                               };
                }
                else if (tree == this.treeViewRows)
                {
                    newField = new StiCrossRow
                               {
                                   Alias = node.Text,
                                   DisplayValue = { Value = GetColumn() },
                                   Value = { Value = GetColumn() }
                               };
                }
                else if (tree == this.treeViewSummary)
                {
                    newField = new StiCrossSummary
                               {
                                   Alias = node.Text,
                                   Value = { Value = GetColumn() }
                               };
                }
            }

            //Apply Style;
            this.editableCrossTab.ApplyFieldStyle(newField, true);

            // Taking the node out of its source cross tree turns the drag into a move. Nodes from
            // the data-source tree stay there, so one column can be dropped many times.
            if (this.sourceTreeView != null && this.sourceTreeView != this.treeViewDataSource)
                this.sourceTreeView.Nodes.Remove(node);

            if (tree != this.treeViewDataSource)
            {
                if (!isNew && tree != this.sourceTreeView)
                {
                    // A summary dropped on Rows or Columns becomes a header there. A header
                    // dropped on Summary becomes a summary, and a column dropped on Rows or a row
                    // dropped on Columns changes axis along with its total.
                    if (newField is StiCrossSummary && tree == this.treeViewRows) //Convert Summary to Row
                        newField = CopySummaryToRow(newField as StiCrossSummary);
                    else if (newField is StiCrossSummary && tree == this.treeViewColumns) //Convert Summary to Columns
                        newField = CopySummaryToColumn(newField as StiCrossSummary);
                    else if (newField is StiCrossHeader) //Row -> Column, Column -> Row, Row or Column -> Summary
                    {
                        if (tree == this.treeViewSummary)
                            newField = CopyHeaderToSummary(newField as StiCrossHeader);
                        if (tree == this.treeViewRows) //Convert Column To Row
                        {
                            var destColumn = newField as StiCrossColumn;
                            var destRow = CopyColumnToRow(destColumn);
                            ConvertColumnTotal(destColumn, destRow);
                            newField = destRow;
                        }

                        if (tree == this.treeViewColumns) //Convert Row to Column
                        {
                            var destRow = newField as StiCrossRow;
                            var destColumn = CopyRowToColumn(destRow);
                            ConvertRowTotal(destRow, destColumn);
                            newField = destColumn;
                        }
                    }
                }

                // Only the dropped field stays selected, and the property panel shows it.
                this.editableCrossTab.ResetSelection();
                newField.IsSelected = true;
                UpdatePropertyGrid();

                TreeNode nodeAt = tree.GetNodeAt(tree.PointToClient(Cursor.Position));
                TreeNode newNode = new TreeNode(node.Text) { Tag = newField };
                if (nodeAt != null)
                    tree.Nodes.Insert(tree.Nodes.IndexOf(nodeAt), newNode);
                else
                    tree.Nodes.Add(newNode);

                tree.SelectedNode = newNode;
                tree.Focus();
                // The column list may have changed, so the right title is removed and recreated
                // with current names by the UpdateCrossTab below.
                KillRightTitle();
            }

            UpdateCrossTab();

            if (tree.SelectedNode != null)            
                StiPropertiesPanelHelper.ActivatePanel(Designer, tree.SelectedNode.Tag);            
        }

        /// <summary>
        /// Selecting on mouse press makes SelectedNode the node about to be dragged, which
        /// TreeView_ItemDrag and GetColumn rely on. For the cross trees, the clicked field also
        /// becomes the only selected component.
        /// </summary>
        private void TreeView_MouseDown(object sender, MouseEventArgs e)
        {
            TreeView tree = sender as TreeView;
            TreeNode node = tree.GetNodeAt(tree.PointToClient(Cursor.Position));
            if (node == null) return;
            tree.SelectedNode = node;

            if (tree == this.treeViewDataSource) return;    //for other trees - update properties grid
            this.editableCrossTab.ResetSelection();
            ((StiCrossField)tree.SelectedNode.Tag).IsSelected = true;
            this.UpdatePropertyGrid();
        }

        private void TreeView_DragLeave(object sender, EventArgs e)
        {
            if (sender is StiCrossTreeView)
                ((StiCrossTreeView)sender).IsDragOverFromDictionary = false;
        }

        /// <summary>
        /// From the data-source tree, only data-column nodes can be dragged. The check reads
        /// SelectedNode, which TreeView_MouseDown has just set.
        /// </summary>
        private void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeView tree = sender as TreeView;
            TreeNode node = e.Item as TreeNode;
            if (node != null && node.Tag != null)
            {

                if (tree == this.treeViewDataSource && !(this.treeViewDataSource.SelectedNode.Tag is StiDataColumn))
                    return;

                this.sourceTreeView = tree;
                tree.DoDragDrop(node, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Makes the node's component the only selected one and repaints the preview. It also
        /// refreshes the function button, which follows the selected summary.
        /// </summary>
        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeView tree = sender as TreeView;
            if (tree.SelectedNode != null)
            {
                this.editableCrossTab.ResetSelection();
                StiPropertiesPanelHelper.ActivatePanel(Designer, tree.SelectedNode.Tag);
                StiComponent comp = tree.SelectedNode.Tag as StiComponent;
                comp.IsSelected = true;
                this.panelSampleGrid.Invalidate();

                RefreshSummaryFunction();
                CheckFunctionButtonLocation();
            }
        }

        /// <summary>
        /// Delete works like the remove action for this tree. Handled stops the key from being
        /// processed further.
        /// </summary>
        private void TreeViewRows_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                ButtonRemoveRow_Click(null, EventArgs.Empty);
            }
        }

        private void TreeViewColumns_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                ButtonRemoveColumn_Click(null, EventArgs.Empty);
            }
        }

        private void TeeeViewSummary_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                ButtonRemoveSummary_Click(null, EventArgs.Empty);
            }
        }
        #endregion

        #region Event.TreeViewBox
        /// <summary>
        /// Rebuilds the drop-down each time it opens. The first node, with no Tag, stands for "not
        /// assigned". Data sources are grouped under category nodes created on first use and named
        /// by GetCategoryName. Business objects follow when the dictionary has any. The current
        /// data source or business object is preselected.
        /// </summary>
        private void TreeViewBoxDataSource_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            StiTreeView tree = e.TreeView;
            tree.BeforeExpand += TreeViewBoxDataSourceTreeNode_BeforeExpand;
            tree.Nodes.Clear();

            TreeNode node = new TreeNode("[" + Loc.Get("Report", "NotAssigned") + "]")
            {
                ImageKey = "Close", SelectedImageKey = "Close"
            };
            tree.Nodes.Add(node);
            tree.SelectedNode = tree.Nodes[0];
            tree.ImageList = StiDataImages.Images;

            TreeNode child = new TreeNode(StiLocalization.Get("PropertyMain", "DataSources"))
            {
                ImageKey = "DataSource", SelectedImageKey = "DataSource"
            };
            tree.Nodes.Add(child);

            StiDataSourcesCollection dataSources = this.editableCrossTab.Report.Dictionary.DataSources;
            foreach (StiDataSource dataSource in dataSources)
            {
                TreeNode dataNode = new TreeNode(dataSource.ToString())
                {
                    Tag = dataSource,
                    ImageKey = "DataSource", SelectedImageKey = "DataSource"
                };

                StiDataAdapterService adapter = dataSource.GetDataAdapter();
                string categoryName = dataSource.GetCategoryName();
                TreeNode catNode = null;

                foreach (TreeNode cat in child.Nodes)
                {
                    if (cat.Text == categoryName)
                    {
                        catNode = cat;
                        break;
                    }
                }

                if (catNode == null)
                {
                    catNode = new TreeNode(categoryName)
                    {
                        ImageKey = "Database", SelectedImageKey = "Database"
                    };
                    child.Nodes.Add(catNode);
                }

                catNode.Nodes.Add(dataNode);
                if (dataSource == SelectedDataSource) tree.SelectedNode = dataNode;
            }

            //Business Objects
            if (this.editableCrossTab.Report.Dictionary.BusinessObjects.Count > 0)
            {
                TreeNode businessObjectsNode = new TreeNode(StiLocalization.Get("Report", "BusinessObjects"), 145, 145);
                this.dataBuilder.BuildBusinessObjects(this.editableCrossTab.Report.Dictionary.BusinessObjects, businessObjectsNode, false, false);
                tree.Nodes.Add(businessObjectsNode);
                SetImageIndex(businessObjectsNode.Nodes, 145);

                CheckSelectedNode(businessObjectsNode.Nodes, tree);
            }

            tree.ExpandAll();
        }

        /// <summary>
        /// Node 0 is the "not assigned" node and clears both selections. A data source or business
        /// object goes through SetNewData. Any other node, such as a category, changes neither
        /// selection, but the three trees are still emptied below and the clone is rebuilt empty.
        /// </summary>
        private void TreeViewBoxDataSource_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            this.treeViewBoxDataSource.Text = e.Text;
            if (e.TreeView.SelectedNode == e.TreeView.Nodes[0])
            {
                this.SelectedDataSource = null;
                this.SelectedBusinessObject = null;
                this.treeViewDataSource.Nodes.Clear();
                RefreshStates();
            }
            else if (e.TreeView.SelectedNode.Tag is StiDataSource)
            {
                this.SelectedDataSource = e.TreeView.SelectedNode.Tag as StiDataSource;
                SetNewData(this.SelectedDataSource, null);
            }
            else if (e.TreeView.SelectedNode.Tag is StiBusinessObject)
            {
                this.SelectedBusinessObject = e.TreeView.SelectedNode.Tag as StiBusinessObject;
                SetNewData(null, this.SelectedBusinessObject);
            }

            RefreshSelectedDataSourceText();

            this.treeViewColumns.Nodes.Clear();
            this.treeViewRows.Nodes.Clear();
            this.treeViewSummary.Nodes.Clear();
            UpdateCrossTab();

            UpdatePropertyGrid();

        }

        /// <summary>
        /// Lazy expansion for the drop-down's tree, calling the builder with false where the column
        /// tree passes true.
        /// </summary>
        private void TreeViewBoxDataSourceTreeNode_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node as TreeNodeEx;
            if (node is not null && e.Node.Tag != null)
                this.dataBuilder.ExpandedNode(node, false);
        }
        #endregion

        #region Events.TreeView.NodeClose
        /// <summary>
        /// Removes the node only when its close button was hit. The right title is recreated
        /// afterwards because the columns changed.
        /// </summary>
        private void TreeViewColumns_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (this.treeViewColumns.IsCloseButtonClicked(e))
            {
                this.treeViewColumns.Nodes.Remove(e.Node);
                KillRightTitle();
                UpdateCrossTab();
            }
        }

        private void TreeViewSummary_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (this.treeViewSummary.IsCloseButtonClicked(e))
            {
                this.treeViewSummary.Nodes.Remove(e.Node);
                KillRightTitle();
                UpdateCrossTab();
            }
        }

        private void TreeViewRows_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (this.treeViewRows.IsCloseButtonClicked(e))
            {
                this.treeViewRows.Nodes.Remove(e.Node);
                KillRightTitle();
                UpdateCrossTab();
            }
        }
        #endregion

        /// <summary>
        /// Marks the focused tree's selected component as selected and shows it in the property
        /// panel. Unlike TreeView_AfterSelect, it does not reset the selection first.
        /// </summary>
        private void TreeViewRows_GotFocus(object sender, EventArgs e)
        {
            TreeView tree = sender as TreeView;
            if (tree.SelectedNode != null)
            {
                StiPropertiesPanelHelper.ActivatePanel(Designer, tree.SelectedNode.Tag);
                StiComponent comp = tree.SelectedNode.Tag as StiComponent;
                comp.IsSelected = true;
                this.panelSampleGrid.Invalidate();
            }
        }

        #region Events.TreeView.DataSource [Drag&Drop]
        /// <summary>
        /// Refuses TreeNode payloads, which come from the form's own trees, and accepts any other
        /// drag as a move. That lets the designer's dictionary drag data here.
        /// </summary>
        private void TreeViewDataSource_DragOver(object sender, DragEventArgs e)
        {
            var node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            if (node != null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Takes the data source of the dragged column, data band or data source, checked in that
        /// order. Each one found calls SetNewData, so when more than one is present, the last one
        /// wins and the trees end up empty for it.
        /// </summary>
        private void TreeViewDataSource_DragDrop(object sender, DragEventArgs e)
        {
            var node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            if (node != null) return;

            if (sender is StiCrossTreeView)
                ((StiCrossTreeView)sender).IsDragOverFromDictionary = false;

            var column = StiDragDropColumnHelper.GetDraggedDataColumn(Designer);
            if (column != null)
            {
                this.SetNewData(column.DataSource, null);
                RefreshSelectedDataSourceText();
            }

            var dataBand = StiDragDropColumnHelper.GetDraggedDataBand(Designer);
            if (dataBand != null)
            {
                this.SetNewData(dataBand.DataSource, null);
                RefreshSelectedDataSourceText();
            }

            var dataSource = StiDragDropColumnHelper.GetDraggedDataSource(Designer);
            if (dataSource != null)
            {
                this.SetNewData(dataSource, null);
                RefreshSelectedDataSourceText();
            }
        }
        #endregion

        #region Events.SampleGrid
        /// <summary>
        /// Hit-tests the fields in Components order, and the first hit wins. The mouse point is
        /// shifted by 4.I() to match the offset PanelCrossGrid_Paint draws with. Shift toggles the
        /// hit field's selection. A plain click selects only that field and its tree node. A miss
        /// clears the selection unless Ctrl is held.
        /// </summary>
        private void PanelSampleGrid_MouseDown(object sender, MouseEventArgs e)
        {
            foreach (StiCrossField field in this.editableCrossTab.Components)
            {
                Rectangle rect = this.editableCrossTab.Report.Unit.ConvertToHInches(field.ClientRectangle).ToRectangle().I();
                if (rect.Contains(e.X - 4.I(), e.Y - 4.I()))
                {
                    if ((Control.ModifierKeys & Keys.Shift) > 0) field.Invert();
                    else
                    {
                        this.editableCrossTab.ResetSelection();
                        field.IsSelected = true;

                        SelectFieldNode(field);
                    }

                    this.panelSampleGrid.Invalidate();
                    UpdatePropertyGrid();
                    return;
                }
            }

            if ((Control.ModifierKeys & Keys.Control) == 0) 
                this.editableCrossTab.ResetSelection();

            this.panelSampleGrid.Invalidate();
            UpdatePropertyGrid();
        }
        #endregion

        #region Events.Remove
        /// <summary>
        /// Removes the selected row together with its title and total. OrderRows then renames the
        /// remaining rows before UpdateCrossTab matches titles by name.
        /// </summary>
        private void ButtonRemoveRow_Click(object sender, EventArgs e)
        {
            if (this.treeViewRows.Nodes.Count <= 0) return;
            TreeNode node = this.treeViewRows.SelectedNode;
            this.treeViewRows.Nodes.Remove(node);

            StiCrossRow row = node.Tag as StiCrossRow;
            StiCrossTitle crossRowTitle = row.GetCrossRowTitle();
            StiCrossRowTotal crossRowTotal = row.GetCrossRowTotal();

            if (this.editableCrossTab.Components.Contains(row)) this.editableCrossTab.Components.Remove(row);
            if (crossRowTitle != null && this.editableCrossTab.Components.Contains(crossRowTitle)) this.editableCrossTab.Components.Remove(crossRowTitle);
            if (crossRowTotal != null && this.editableCrossTab.Components.Contains(crossRowTotal)) this.editableCrossTab.Components.Remove(crossRowTotal);
      
            OrderRows();
            UpdateCrossTab();
        }

        /// <summary>
        /// The summary's component and any summary headers that are no longer needed are deleted by
        /// UpdateCrossTab.
        /// </summary>
        private void ButtonRemoveSummary_Click(object sender, EventArgs e)
        {
            if (this.treeViewSummary.Nodes.Count <= 0) return;
            this.treeViewSummary.Nodes.Remove(this.treeViewSummary.SelectedNode);
            UpdateCrossTab();
        }

        private void ButtonRemoveColumn_Click(object sender, EventArgs e)
        {
            if (this.treeViewColumns.Nodes.Count <= 0) return;
            this.treeViewColumns.Nodes.Remove(this.treeViewColumns.SelectedNode);
            KillRightTitle();
            UpdateCrossTab();
        }
        #endregion

        #region Events.Swith & Summary Direction
        /// <summary>
        /// All new rows are built from the columns before the Columns tree is cleared, then new
        /// columns are built from the rows, and finally the Rows tree is refilled. Rows [Region,
        /// City] with columns [Year] become rows [Year] with columns [Region, City]. Totals change
        /// axis with their headers, and UpdateCrossTab renames everything by position.
        /// </summary>
        private void ButtonSwap_Click(object sender, EventArgs e)
        {
            // Target: Create _row_ for each _column_ and new _column_ for each _row_.
            List<StiCrossRow> newRows = new List<StiCrossRow>();
            foreach (TreeNode colNode in this.treeViewColumns.Nodes)
            {
                StiCrossColumn col = colNode.Tag as StiCrossColumn;
                StiCrossRow newRow = CopyColumnToRow(col);
                newRows.Add(newRow);
                ConvertColumnTotal(col, newRow);
            }

            this.treeViewColumns.Nodes.Clear();
            foreach (TreeNode rowNode in this.treeViewRows.Nodes)
            {
                StiCrossRow row = rowNode.Tag as StiCrossRow;
                StiCrossColumn newCol = CopyRowToColumn(row);
                TreeNode newNode = new TreeNode(newCol.Alias) { Tag = newCol };
                this.treeViewColumns.Nodes.Add(newNode);
                ConvertRowTotal(row, newCol);
            }

            // Target: Applying '_rows_', created on first step.
            this.treeViewRows.Nodes.Clear();
            foreach (StiCrossRow row in newRows)
            {
                TreeNode node = new TreeNode(row.Alias) { Tag = row };
                this.treeViewRows.Nodes.Add(node);
            }

            UpdateCrossTab();
        }

        /// <summary>
        /// Toggles between left-to-right and up-to-down. UpdateCrossTab moves the summary headers
        /// and updates the button image.
        /// </summary>
        private void ButtonSummaryDirection_Click(object sender, EventArgs e)
        {
            this.editableCrossTab.SummaryDirection = this.editableCrossTab.SummaryDirection == StiSummaryDirection.LeftToRight
                             ? StiSummaryDirection.UpToDown
                             : StiSummaryDirection.LeftToRight;

            UpdateCrossTab();
        }
        #endregion

        #region Evens.Paint
        /// <summary>
        /// Paints the clone at zoom 1, restoring the report's zoom afterwards. The drawing is
        /// shifted by 4.I() and by minus the paint rectangle's origin, so the cross-tab starts at
        /// the top-left of the panel.
        /// </summary>
        private void PanelCrossGrid_Paint(object sender, PaintEventArgs e)
        {
            if (this.editableCrossTab == null || this.IsEmpty)
            {
                TextRenderer.DrawText(e.Graphics, Loc.Get("Dashboard", "DataNotDefined"), this.panelSampleGrid.Font, new Rectangle(0, 0, this.panelSampleGrid.Width, this.panelSampleGrid.Height), StiUX.Foreground, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }

            if (this.editableCrossTab == null)
                return;

            e.Graphics.TranslateTransform(4.I(), 4.I());

            double zoom = this.editableCrossTab.Report.Info.Zoom;
            this.editableCrossTab.Report.Info.Zoom = 1;

            RectangleD rect = this.editableCrossTab.GetPaintRectangle(true, true);
            e.Graphics.TranslateTransform((float)-rect.X, (float)-rect.Y);
            StiPaintEventArgs args = new StiPaintEventArgs(e.Graphics, rect);

            var painter = StiPainter.GetPainter(this.editableCrossTab.GetType(), StiGuiMode.Gdi) as StiCrossTabGdiPainter;
            painter.PaintComponents(this.editableCrossTab, args);
            this.editableCrossTab.Report.Info.Zoom = zoom;
        }

        /// <summary>
        /// Draws a separator line along the top edge of the sample panel.
        /// </summary>
        private void PanelSample_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            StiDrawing.DrawLine(g, StiUX.Separator, 0, 0, this.panelSample.Width, 0);
        }
        #endregion

        #region Events.SelectStyles
        /// <summary>
        /// Copies the original's style index onto the clone, so a style chosen in the designer
        /// shows in the preview at once.
        /// </summary>
        private void Designer_SelectedStylesChanged(object sender, EventArgs e)
        {
            this.editableCrossTab.CrossTabStyleIndex = this.crossTab.CrossTabStyleIndex;
            this.panelSampleGrid.Invalidate();
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Layout and event wiring for the form's controls. The three cross trees share the drag,
        /// drop and selection handlers, while treeViewDataSource and treeViewData use the
        /// data-source handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.panelFooter = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.buttonShowMore = new Stimulsoft.Controls.StiButton();
            this.ilData = new System.Windows.Forms.ImageList(this.components);
            this.panelSample = new Stimulsoft.Controls.StiPanel();
            this.panelSampleGrid = new StiCrossPanel();
            this.ilDirection = new System.Windows.Forms.ImageList(this.components);
            this.ilRemove = new System.Windows.Forms.ImageList(this.components);
            this.ilArrows = new System.Windows.Forms.ImageList(this.components);
            this.buttonSummaryDirection = new Stimulsoft.Controls.StiOperationButton();
            this.buttonSwap = new Stimulsoft.Controls.StiOperationButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelColumns = new Stimulsoft.Controls.StiLabel();
            this.labelSummary = new Stimulsoft.Controls.StiLabel();
            this.labelRows = new Stimulsoft.Controls.StiLabel();
            this.treeViewDataSource = new Stimulsoft.Controls.StiTreeView();
            this.treeViewBoxDataSource = new Stimulsoft.Controls.StiTreeViewBox();
            this.labelDataSource = new Stimulsoft.Controls.StiLabel();
            this.treeViewRows = new StiCrossTreeView();
            this.treeViewSummary = new StiCrossTreeView();
            this.treeViewColumns = new StiCrossTreeView();
            this.panelDataSource = new Stimulsoft.Controls.StiSeparator();
            this.labelSelectDataSource = new Stimulsoft.Controls.StiLabel();
            this.pictureBoxSelectDataSource = new System.Windows.Forms.PictureBox();
            this.panelContainer = new Stimulsoft.Controls.StiPanelBox();
            this.treeViewData = new StiCrossTreeView();
            this.panelFooter.SuspendLayout();
            this.panelSample.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSelectDataSource)).BeginInit();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(922, 24);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(150, 52);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(1088, 24);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.buttonOk);
            this.panelFooter.Controls.Add(this.separatorButtons);
            this.panelFooter.Controls.Add(this.buttonShowMore);
            this.panelFooter.Controls.Add(this.buttonCancel);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 1200);
            this.panelFooter.Margin = new System.Windows.Forms.Padding(6);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(1262, 100);
            this.panelFooter.TabIndex = 14;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(1072, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonShowMore
            // 
            this.buttonShowMore.AutoWidth = true;
            this.buttonShowMore.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonShowMore.Location = new System.Drawing.Point(24, 24);
            this.buttonShowMore.Margin = new System.Windows.Forms.Padding(6);
            this.buttonShowMore.Name = "buttonShowMore";
            this.buttonShowMore.Size = new System.Drawing.Size(168, 52);
            this.buttonShowMore.TabIndex = 0;
            this.buttonShowMore.Text = "Show More";
            this.buttonShowMore.UseVisualStyleBackColor = true;
            this.buttonShowMore.Click += new System.EventHandler(this.ButtonShowMore_Click);
            // 
            // ilData
            // 
            this.ilData.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilData.ImageSize = new System.Drawing.Size(16, 16);
            this.ilData.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // panelSample
            // 
            this.panelSample.AutoScroll = true;
            this.panelSample.Controls.Add(this.panelSampleGrid);
            this.panelSample.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSample.Location = new System.Drawing.Point(0, 785);
            this.panelSample.Margin = new System.Windows.Forms.Padding(6);
            this.panelSample.Name = "panelSample";
            this.panelSample.Size = new System.Drawing.Size(1262, 415);
            this.panelSample.TabIndex = 13;
            this.panelSample.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelSample_Paint);
            // 
            // panelSampleGrid
            // 
            this.panelSampleGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSampleGrid.Location = new System.Drawing.Point(24, 23);
            this.panelSampleGrid.Margin = new System.Windows.Forms.Padding(6);
            this.panelSampleGrid.Name = "panelSampleGrid";
            this.panelSampleGrid.Size = new System.Drawing.Size(1212, 369);
            this.panelSampleGrid.TabIndex = 0;
            this.panelSampleGrid.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelCrossGrid_Paint);
            this.panelSampleGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PanelSampleGrid_MouseDown);
            // 
            // ilDirection
            // 
            this.ilDirection.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilDirection.ImageSize = new System.Drawing.Size(16, 16);
            this.ilDirection.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // ilRemove
            // 
            this.ilRemove.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilRemove.ImageSize = new System.Drawing.Size(16, 16);
            this.ilRemove.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // ilArrows
            // 
            this.ilArrows.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilArrows.ImageSize = new System.Drawing.Size(16, 16);
            this.ilArrows.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // buttonSummaryDirection
            // 
            this.buttonSummaryDirection.Location = new System.Drawing.Point(726, 327);
            this.buttonSummaryDirection.Margin = new System.Windows.Forms.Padding(6);
            this.buttonSummaryDirection.Name = "buttonSummaryDirection";
            this.buttonSummaryDirection.Size = new System.Drawing.Size(52, 52);
            this.buttonSummaryDirection.TabIndex = 4;
            this.buttonSummaryDirection.UseVisualStyleBackColor = true;
            this.buttonSummaryDirection.Click += new System.EventHandler(this.ButtonSummaryDirection_Click);
            // 
            // buttonSwap
            // 
            this.buttonSwap.Location = new System.Drawing.Point(784, 327);
            this.buttonSwap.Margin = new System.Windows.Forms.Padding(6);
            this.buttonSwap.Name = "buttonSwap";
            this.buttonSwap.Size = new System.Drawing.Size(52, 52);
            this.buttonSwap.TabIndex = 5;
            this.buttonSwap.UseVisualStyleBackColor = true;
            this.buttonSwap.Click += new System.EventHandler(this.ButtonSwap_Click);
            // 
            // labelColumns
            // 
            this.labelColumns.Location = new System.Drawing.Point(860, 17);
            this.labelColumns.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelColumns.Name = "labelColumns";
            this.labelColumns.Size = new System.Drawing.Size(402, 46);
            this.labelColumns.TabIndex = 6;
            this.labelColumns.Text = "Columns";
            this.labelColumns.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelSummary
            // 
            this.labelSummary.Location = new System.Drawing.Point(860, 402);
            this.labelSummary.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelSummary.Name = "labelSummary";
            this.labelSummary.Size = new System.Drawing.Size(335, 46);
            this.labelSummary.TabIndex = 11;
            this.labelSummary.Text = "Summary";
            this.labelSummary.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelRows
            // 
            this.labelRows.Location = new System.Drawing.Point(436, 402);
            this.labelRows.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelRows.Name = "labelRows";
            this.labelRows.Size = new System.Drawing.Size(335, 46);
            this.labelRows.TabIndex = 8;
            this.labelRows.Text = "Rows";
            this.labelRows.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // treeViewDataSource
            // 
            this.treeViewDataSource.AllowDrop = true;
            this.treeViewDataSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewDataSource.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewDataSource.HideSelection = false;
            this.treeViewDataSource.Location = new System.Drawing.Point(6, 6);
            this.treeViewDataSource.Margin = new System.Windows.Forms.Padding(6);
            this.treeViewDataSource.Name = "treeViewDataSource";
            this.treeViewDataSource.Size = new System.Drawing.Size(326, 613);
            this.treeViewDataSource.TabIndex = 0;
            this.treeViewDataSource.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeViewDataSource_BeforeExpand);
            this.treeViewDataSource.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_ItemDrag);
            this.treeViewDataSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeViewDataSource_DragDrop);
            this.treeViewDataSource.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeViewDataSource_DragOver);
            this.treeViewDataSource.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            // 
            // treeViewBoxDataSource
            // 
            this.treeViewBoxDataSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewBoxDataSource.Location = new System.Drawing.Point(24, 75);
            this.treeViewBoxDataSource.Margin = new System.Windows.Forms.Padding(6);
            this.treeViewBoxDataSource.Name = "treeViewBoxDataSource";
            this.treeViewBoxDataSource.Size = new System.Drawing.Size(338, 48);
            this.treeViewBoxDataSource.TabIndex = 1;
            this.treeViewBoxDataSource.TextBoxVisible = false;
            this.treeViewBoxDataSource.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.TreeViewBoxDataSource_ValueChanged);
            this.treeViewBoxDataSource.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.TreeViewBoxDataSource_TreeNodesFill);
            // 
            // labelDataSource
            // 
            this.labelDataSource.Location = new System.Drawing.Point(24, 23);
            this.labelDataSource.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelDataSource.Name = "labelDataSource";
            this.labelDataSource.Size = new System.Drawing.Size(294, 46);
            this.labelDataSource.TabIndex = 0;
            this.labelDataSource.Text = "DataSource";
            this.labelDataSource.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // treeViewRows
            // 
            this.treeViewRows.AllowDrop = true;
            this.treeViewRows.HideSelection = false;
            this.treeViewRows.Location = new System.Drawing.Point(436, 454);
            this.treeViewRows.Margin = new System.Windows.Forms.Padding(6, 6, 6, 0);
            this.treeViewRows.Name = "treeViewRows";
            this.treeViewRows.ShowPlusMinus = false;
            this.treeViewRows.ShowRootLines = false;
            this.treeViewRows.Size = new System.Drawing.Size(400, 308);
            this.treeViewRows.TabIndex = 9;
            this.treeViewRows.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_ItemDrag);
            this.treeViewRows.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
            this.treeViewRows.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeViewRows_NodeMouseClick);
            this.treeViewRows.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeView_DragDrop);
            this.treeViewRows.DragEnter += new System.Windows.Forms.DragEventHandler(this.TreeView_DragEnter);
            this.treeViewRows.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeView_DragOver);
            this.treeViewRows.DragLeave += new System.EventHandler(this.TreeView_DragLeave);
            this.treeViewRows.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeViewRows_KeyDown);
            this.treeViewRows.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            // 
            // treeViewSummary
            // 
            this.treeViewSummary.AllowDrop = true;
            this.treeViewSummary.HideSelection = false;
            this.treeViewSummary.Location = new System.Drawing.Point(860, 454);
            this.treeViewSummary.Margin = new System.Windows.Forms.Padding(6, 6, 6, 0);
            this.treeViewSummary.Name = "treeViewSummary";
            this.treeViewSummary.ShowPlusMinus = false;
            this.treeViewSummary.ShowRootLines = false;
            this.treeViewSummary.Size = new System.Drawing.Size(400, 308);
            this.treeViewSummary.TabIndex = 12;
            this.treeViewSummary.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_ItemDrag);
            this.treeViewSummary.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
            this.treeViewSummary.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeViewSummary_NodeMouseClick);
            this.treeViewSummary.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeView_DragDrop);
            this.treeViewSummary.DragEnter += new System.Windows.Forms.DragEventHandler(this.TreeView_DragEnter);
            this.treeViewSummary.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeView_DragOver);
            this.treeViewSummary.DragLeave += new System.EventHandler(this.TreeView_DragLeave);
            this.treeViewSummary.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TeeeViewSummary_KeyDown);
            this.treeViewSummary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            // 
            // treeViewColumns
            // 
            this.treeViewColumns.AllowDrop = true;
            this.treeViewColumns.HideSelection = false;
            this.treeViewColumns.Location = new System.Drawing.Point(860, 69);
            this.treeViewColumns.Margin = new System.Windows.Forms.Padding(6);
            this.treeViewColumns.Name = "treeViewColumns";
            this.treeViewColumns.ShowPlusMinus = false;
            this.treeViewColumns.ShowRootLines = false;
            this.treeViewColumns.Size = new System.Drawing.Size(400, 308);
            this.treeViewColumns.TabIndex = 7;
            this.treeViewColumns.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_ItemDrag);
            this.treeViewColumns.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
            this.treeViewColumns.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeViewColumns_NodeMouseClick);
            this.treeViewColumns.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeView_DragDrop);
            this.treeViewColumns.DragEnter += new System.Windows.Forms.DragEventHandler(this.TreeView_DragEnter);
            this.treeViewColumns.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeView_DragOver);
            this.treeViewColumns.DragLeave += new System.EventHandler(this.TreeView_DragLeave);
            this.treeViewColumns.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeViewColumns_KeyDown);
            this.treeViewColumns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            // 
            // panelDataSource
            // 
            this.panelDataSource.Location = new System.Drawing.Point(406, 0);
            this.panelDataSource.Margin = new System.Windows.Forms.Padding(6);
            this.panelDataSource.Name = "panelDataSource";
            this.panelDataSource.SeparatorMode = Stimulsoft.Controls.StiSeparatorMode.Vertical;
            this.panelDataSource.Size = new System.Drawing.Size(6, 785);
            this.panelDataSource.TabIndex = 2;
            // 
            // labelSelectDataSource
            // 
            this.labelSelectDataSource.Location = new System.Drawing.Point(496, 69);
            this.labelSelectDataSource.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelSelectDataSource.Name = "labelSelectDataSource";
            this.labelSelectDataSource.Size = new System.Drawing.Size(606, 58);
            this.labelSelectDataSource.TabIndex = 54;
            this.labelSelectDataSource.Text = "Select data source";
            this.labelSelectDataSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelSelectDataSource.Visible = false;
            // 
            // pictureBoxSelectDataSource
            // 
            this.pictureBoxSelectDataSource.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxSelectDataSource.Location = new System.Drawing.Point(426, 69);
            this.pictureBoxSelectDataSource.Margin = new System.Windows.Forms.Padding(6);
            this.pictureBoxSelectDataSource.Name = "pictureBoxSelectDataSource";
            this.pictureBoxSelectDataSource.Size = new System.Drawing.Size(64, 62);
            this.pictureBoxSelectDataSource.TabIndex = 99;
            this.pictureBoxSelectDataSource.TabStop = false;
            this.pictureBoxSelectDataSource.Visible = false;
            // 
            // panelContainer
            // 
            this.panelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContainer.Controls.Add(this.treeViewDataSource);
            this.panelContainer.Location = new System.Drawing.Point(24, 137);
            this.panelContainer.Margin = new System.Windows.Forms.Padding(4);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(338, 625);
            this.panelContainer.TabIndex = 3;
            // 
            // treeViewData
            // 
            this.treeViewData.AllowDrop = true;
            this.treeViewData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewData.Location = new System.Drawing.Point(24, 137);
            this.treeViewData.Margin = new System.Windows.Forms.Padding(4);
            this.treeViewData.Name = "treeViewData";
            this.treeViewData.Size = new System.Drawing.Size(334, 620);
            this.treeViewData.TabIndex = 4;
            this.treeViewData.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeViewDataSource_BeforeExpand);
            this.treeViewData.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_ItemDrag);
            this.treeViewData.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeViewDataSource_DragDrop);
            this.treeViewData.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeViewDataSource_DragOver);
            this.treeViewData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            // 
            // StiCrossTabDesignerForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1286, 1062);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.treeViewData);
            this.Controls.Add(this.pictureBoxSelectDataSource);
            this.Controls.Add(this.buttonSummaryDirection);
            this.Controls.Add(this.buttonSwap);
            this.Controls.Add(this.treeViewRows);
            this.Controls.Add(this.treeViewColumns);
            this.Controls.Add(this.labelRows);
            this.Controls.Add(this.labelColumns);
            this.Controls.Add(this.treeViewSummary);
            this.Controls.Add(this.labelSummary);
            this.Controls.Add(this.panelDataSource);
            this.Controls.Add(this.labelDataSource);
            this.Controls.Add(this.treeViewBoxDataSource);
            this.Controls.Add(this.panelSample);
            this.Controls.Add(this.panelFooter);
            this.Controls.Add(this.labelSelectDataSource);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "StiCrossTabDesignerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CrossTab Editor";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            this.panelSample.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSelectDataSource)).EndInit();
            this.panelContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
