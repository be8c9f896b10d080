/*
 * Provides the style designer's operations for deriving styles from selected components, creating
 * style collections through a dialog, removing styles or whole collections, and writing the edited
 * set back to the report, while keeping the tree, property grid and toolbar in step. The working
 * data is shared across these methods: HashAllStyles is a flat list of every style, HashStyles
 * maps a collection name to its styles with the empty string as the key for ungrouped ones, and
 * hashExpandedCollections lists collection names to show expanded. Edits set the changed flag, and
 * CheckUndoRedo must run before the first edit so one undo snapshot is taken. Batch edits raise
 * lockUpdateState and then make a single explicit UpdateState call. SaveStyles copies the buckets
 * back into Styles and then applies the recorded style renames to the report's components.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Styles;
using Stimulsoft.Report.Design.Tools;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Maps;
using Stimulsoft.Controls.Win;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.Rendering;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Base;
using Stimulsoft.Report.Helpers;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Linq;

namespace Stimulsoft.Report.Design
{
    public partial class StiStyleDesigner : StiInplaceToolForm

	{
        #region Methods
        /// <summary>
        /// Derives one style from each selected component, including children of selected
        /// containers, drops any style equal to one already derived in this run, and adds the
        /// remaining styles to the designer in one batch.
        /// </summary>
        private void ProcessStyleGet()
		{
            // Takes an undo snapshot only on the first change of the session; once changed is
            // true, later calls return at once.
            CheckUndoRedo();

            var hashStyles = new List<StiBaseStyle>();
            StiComponentsCollection components = ((StiContainer)Report.GetCurrentPage()).GetSelectedComponentsWithChilds();

            foreach (StiComponent comp in components)
            {
                // Pages and table cells never yield a style of their own, but the other components
                // inside them are still visited.
                if (comp is StiPage || comp is IStiTableCell) continue;

                StiBaseStyle style = null;

                // The branches are tested top to bottom and the first match wins, so dashboard
                // element interfaces are checked before the report component classes and the plain
                // StiStyle branch catches everything else.
                if (comp is IStiChartElement)
                {
                    var element = comp as IStiChartElement;
                    IStiChartStyle chartStyle = null;

                    // A custom name is honoured only when Styles holds a StiChartStyle with that
                    // name; a missing name or a style of another type leaves chartStyle null. A
                    // Custom setting with an empty name goes to the else branch instead.
                    if (element.Style == StiElementStyleIdent.Custom && !string.IsNullOrEmpty(element.CustomStyleName))
                    {
                        var reportChartStyle = Styles.ToList().FirstOrDefault(x => x.Name == element.CustomStyleName) as StiChartStyle;
                        if (reportChartStyle != null)
                            chartStyle = new StiCustomStyle(element.CustomStyleName);
                    }
                    else
                    {
                        // Auto means the element inherits the dashboard style. This cast
                        // requires the element to sit on a dashboard page.
                        var dashboard = element.Style == StiElementStyleIdent.Auto ? ((IStiDashboard)element.Page).Style : element.Style;
                        chartStyle = StiDashboardStyleHelper.GetChartStyle(dashboard);
                    }

                    // Any unresolved chart style falls back to StiStyle29, so GetCopyChartStyle
                    // always receives a non-null style.
                    if (chartStyle == null) chartStyle = new StiStyle29();
                    style = StiDashboardStyleHelper.GetCopyChartStyle(chartStyle, element);
                }
                else if (comp is IStiTableUI)
                {
                    var table = comp as IStiTableUI;
                    // The table's effective style is resolved first and then copied together with
                    // the table's own settings into a new style object.
                    style = StiDashboardStyleHelper.GetCopyTableStyle(table, StiDashboardStyleHelper.GetTableStyle(table));
                }
                else if (comp is IStiTableElement)
                {
                    var table = comp as IStiTableElement;
                    style = StiDashboardStyleHelper.GetCopyTableStyle(table, StiDashboardStyleHelper.GetTableStyle(table));
                }
                else if (comp is IStiCardsElement)
                {
                    var element = comp as IStiCardsElement;
                    // For cards, gauge, pivot, indicator, progress, region map and control
                    // elements, the helper builds the report style straight from the element.
                    style = StiDashboardStyleHelper.ConvertToReportCardsStyle(element);
                }
                else if (comp is IStiGaugeElement)
                {
                    var element = comp as IStiGaugeElement;
                    style = StiDashboardStyleHelper.ConvertToReportGaugeStyle(element);
                }
                else if (comp is IStiPivotTableElement)
                {
                    var element = comp as IStiPivotTableElement;
                    style = StiDashboardStyleHelper.ConvertToReportPivotTableStyle(element);
                }
                else if (comp is IStiIndicatorElement)
                {
                    var element = comp as IStiIndicatorElement;
                    style = StiDashboardStyleHelper.ConvertToReportIndicatorStyle(element);
                }
                else if (comp is IStiProgressElement)
                {
                    var element = comp as IStiProgressElement;
                    style = StiDashboardStyleHelper.ConvertToReportProgressStyle(element);
                }
                else if (comp is IStiRegionMapElement)
                {
                    var element = comp as IStiRegionMapElement;
                    style = StiDashboardStyleHelper.ConvertToReportRegionMapStyle(element);
                }
                else if (comp is IStiControlElement)
                {
                    var element = comp as IStiControlElement;
                    style = StiDashboardStyleHelper.ConvertToReportControlStyle(element);
                }
                else if (comp is StiChart)
                {
                    // Report components get a new style of the matching kind, filled from the
                    // component with every style element.
                    style = new StiChartStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                }
                else if (comp is StiCrossTab)
                {
                    style = new StiCrossTabStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                }
                else if (comp is StiGauge)
                {
                    style = new StiGaugeStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                }
                else if (comp is StiMap)
                {
                    style = new StiMapStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                }
                else if (comp is StiTable)
                {
                    style = new StiTableStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                }
                else
                {
                    // The generic style copies the component's formatting, but alignment use is
                    // switched off, so a derived component style does not carry alignment.
                    style = new StiStyle();
                    style.GetStyleFromComponent(comp, StiStyleElements.All);
                    ((StiStyle)style).AllowUseHorAlignment = false;
                    ((StiStyle)style).AllowUseVertAlignment = false;
                }

                // The name gets a numeric suffix that is free in HashAllStyles. For example, a
                // component "Text1" gives "Text1Style1", or "Text1Style2" if "Text1Style1" already
                // exists.
                style.Name = GenerateNewStyleName(comp.Name + "Style");
                style.Description =
                    "Style based on formating of '" + comp.Name + "' component";

                // Only the first of several equal derived styles is kept, so many identically
                // formatted components add a single style.
                bool isDuplicated = false;
                foreach (StiBaseStyle hashStyle in hashStyles)
                {
                    if (hashStyle.Equals(style, false, false))
                    {
                        isDuplicated = true;
                        break;
                    }
                }

                if (!isDuplicated)
                {
                    hashStyles.Add(style);
                }
            }

            CheckUndoRedo();

            // AddStyle runs for each collected style with the flag raised, and the state is
            // refreshed once after the whole batch.
            this.lockUpdateState = true;
            foreach (StiBaseStyle style in hashStyles)
            {
                AddStyle(style, null, null);
            }
            this.lockUpdateState = false;
			this.UpdateState();
		}

        /// <summary>
        /// Opens the create-styles dialog. On OK the designer is marked changed even if no styles
        /// come back. When styles are returned, they are merged into the stores, the tree is
        /// rebuilt, and the new collection's group node is selected.
        /// </summary>
        private void ProcessStylesCreate()
        {
            using (var form = new StiStylesCreateForm(this, Report))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    this.changed = true;

                    if (form.Styles != null && form.Styles.Count > 0)
                    {
                        // Clearing resets all three stores and the tree. The empty-key bucket is
                        // added back at once because later code indexes HashStyles[string.Empty]
                        // directly.
                        if (form.checkBoxRemoveExistingStyles.Checked)
                        {
                            this.HashAllStyles.Clear();
                            this.HashStyles.Clear();
                            this.hashExpandedCollections.Clear();
                            this.HashStyles.Add(string.Empty, new List<StiBaseStyle>());
                            this.treeViewStyles.Nodes.Clear();
                        }

                        // The collection name is read from the first returned style only; that
                        // name alone is registered and marked expanded.
                        string collectionName = form.Styles[0].CollectionName;

                        if (!this.HashStyles.ContainsKey(collectionName))
                        {
                            this.HashStyles.Add(collectionName, new List<StiBaseStyle>());
                        }

                        if (!hashExpandedCollections.Contains(collectionName))
                        {
                            hashExpandedCollections.Add(collectionName);
                        }

                        foreach (StiBaseStyle style in form.Styles)
                        {
                            this.HashAllStyles.Add(style);

                            // Styles without a collection name go to the ungrouped bucket; the
                            // others go to the bucket named by their collection.
                            if (string.IsNullOrEmpty(style.CollectionName))
                            {
                                this.HashStyles[string.Empty].Add(style);
                            }
                            else
                            {
                                this.HashStyles[style.CollectionName].Add(style);
                            }
                        }

                        // Build redraws the tree from the stores. The group node is then looked up
                        // by name, without regard to case, and selected.
                        this.Build();

                        TreeNode groupNode = this.FindGroupNode(collectionName);
                        this.treeViewStyles.SelectedNode = groupNode;
                    }
                }
            }
        }

        /// <summary>
        /// Tells whether a node tag names any type in the list; the tag is either a single Type or
        /// a Type array. For example, a tag of {A, B} with B in the list gives true. A null tag is
        /// looked up as null.
        /// </summary>
        private bool ContainsValues(List<Type> list, object tag)
        {
            if (tag is Type[])
            {
                foreach (Type type in (Type[])tag)
                {
                    if (list.Contains(type))
                        return true;
                }

                return false;
            }
            else
            {
                return list.Contains((Type)tag);
            }
        }

        /// <summary>
        /// Reapplies every report style to the components and then redraws the designer, when one
        /// is attached.
        /// </summary>
        public void RefreshElementView()
        {
            Report.ApplyStyles();
            this.Designer?.Refresh();
            this.Designer?.Builder.Redraw();
        }

        /// <summary>
        /// Chooses between the style tree and a placeholder control. The placeholder is created and
        /// centred only once, on the first call.
        /// </summary>
        private void UpdateNoStyleState()
        {
            if (noStyleControl == null)
            {
                noStyleControl = new StiNoStyleControl(this)
                {
                    Anchor = AnchorStyles.None
                };
                // The placeholder is centred in the panel. For example, a 400 wide panel and a 200
                // wide control give x = 100.
                noStyleControl.Location = new Point(
                    (panelContainer.Width - noStyleControl.Width) / 2,
                    (panelContainer.Height - noStyleControl.Height) / 2);

                panelContainer.Controls.Add(noStyleControl);

                // The handler is attached inside the null check, so it is attached only once and
                // recentres the placeholder whenever the form is resized.
                base.SizeChanged += (o, e) =>
                {
                    noStyleControl.Location = new Point(
                        (panelContainer.Width - noStyleControl.Width) / 2,
                        (panelContainer.Height - noStyleControl.Height) / 2);
                };
            }

            // The placeholder shows only when the tree is empty and no search text is set, so a
            // search with no matches shows an empty tree instead.
            if (this.treeViewStyles.Nodes.Count == 0 && string.IsNullOrEmpty(this.findText))
            {
                noStyleControl.Visible = true;
                treeViewStyles.Visible = false;
            }
            else
            {
                noStyleControl.Visible = false;
                treeViewStyles.Visible = true;
            }
        }

        /// <summary>
        /// Inserts a top-level group node for key at its place in the category order and returns it
        /// already expanded.
        /// </summary>
        private TreeNode CreateNewGroupNode(string key)
        {
            List<string> group = GetSortCategories();
            // The node goes after the shown group nodes that sort before the key; groups whose
            // styles are all filtered out have no node and are not counted.
            int index = 0;
            // The scan stops at the first node whose tag is not a string. A key missing from the
            // category list has index -1, so it goes first. For example, with order [A, B, C] and
            // nodes A and C shown, key B is inserted at position 1.
            while (index < treeViewStyles.Nodes.Count && treeViewStyles.Nodes[index].Tag is string &&
                group.IndexOf((string)treeViewStyles.Nodes[index].Tag) < group.IndexOf(key))
                index++;
            TreeNode node = new TreeNode(key)
            {
                Tag = key
            };
            treeViewStyles.Nodes.Insert(index, node);
            node.Expand();
            return node;
        }

        /// <summary>
        /// Reloads the toolbar, menu and add-button images at small size and rescales the search
        /// box width and the tree's row height for the current UI scale.
        /// </summary>
        public override void DoScaling()
        {
            btSettings.Image = StiReportDesignImages.Actions.Settings(StiImageSize.Small);
            miSortAsc.Image = StiReportDesignImages.Actions.SortAZ(StiImageSize.Small);
            miSortDesc.Image = StiReportDesignImages.Actions.SortZA(StiImageSize.Small);
            biComponentStyle.Image = StiReportImages.Styles.Style(StiImageSize.Small);
            biChartStyle.Image = StiReportImages.Components.ChartElement(StiImageSize.Small);
            biCrossTabStyle.Image = StiReportImages.Components.PivotTableElement(StiImageSize.Small);
            biDialogStyle.Image = StiReportImages.Components.ButtonElement(StiImageSize.Small);
            biGaugeStyle.Image = StiReportImages.Components.Gauge(StiImageSize.Small);
            biIndicatorStyle.Image = StiReportImages.Components.IndicatorElement(StiImageSize.Small);
            biCardsStyle.Image = StiReportImages.Components.CardsElement(StiImageSize.Small);
            biMapStyle.Image = StiReportImages.Components.Map(StiImageSize.Small);
            biProgressStyle.Image = StiReportImages.Components.ProgressElement(StiImageSize.Small);
            biTableStyle.Image = StiReportImages.Components.Table(StiImageSize.Small);
            biWatermarkStyle.Image = StiReportImages.Styles.Watermark(StiImageSize.Small);
            miShowComponentStyle.Image = StiReportImages.Styles.Style(StiImageSize.Small);
            miShowChartStyle.Image = StiReportImages.Components.ChartElement(StiImageSize.Small);
            miShowCrossTabStyle.Image = StiReportImages.Components.PivotTableElement(StiImageSize.Small);
            miShowDialogStyle.Image = StiReportImages.Components.ButtonElement(StiImageSize.Small);
            miShowGaugeStyle.Image = StiReportImages.Components.Gauge(StiImageSize.Small);
            miShowIndicatorStyle.Image = StiReportImages.Components.IndicatorElement(StiImageSize.Small);
            miShowCardsStyle.Image = StiReportImages.Components.CardsElement(StiImageSize.Small);
            miShowMapStyle.Image = StiReportImages.Components.Map(StiImageSize.Small);
            miShowProgressStyle.Image = StiReportImages.Components.ProgressElement(StiImageSize.Small);
            miShowTableStyle.Image = StiReportImages.Components.Table(StiImageSize.Small);
            miShowWatermarkStyle.Image = StiReportImages.Styles.Watermark(StiImageSize.Small);
            textBoxFindComponent.Width = (int)StiScaleUI.XXI(150d);

            treeViewStyles.ItemHeight = StiScaleUI.I(45);

            buttonItemAddStyle.Image = StiReportDesignImages.Actions.NewStyle(StiImageSize.Small);
            buttonItemCreateStyleCollection.Image = StiReportDesignImages.Actions.NewStyleCollection(StiImageSize.Small);
            buttonItemCut.Image = StiReportDesignImages.Editor.ClipboardCut(StiImageSize.Small);
            buttonItemCopy.Image = StiReportDesignImages.Editor.ClipboardCopy(StiImageSize.Small);
            buttonItemPaste.Image = StiReportDesignImages.Editor.ClipboardPaste(StiImageSize.Small);
            buttonItemDuplicate.Image = StiReportDesignImages.Actions.Duplicate(StiImageSize.Small);
            buttonItemDelete.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Small);
            buttonItemAddComponentStyle.Image = StiReportImages.Styles.Style(StiImageSize.Small);
            buttonItemAddChartStyle.Image = StiReportImages.Components.ChartElement(StiImageSize.Small);
            buttonItemAddCardsStyle.Image = StiReportImages.Components.CardsElement(StiImageSize.Small);
            buttonItemAddCrossTableStyle.Image = StiReportImages.Components.PivotTableElement(StiImageSize.Small);
            buttonItemAddDialogStyle.Image = StiReportImages.Components.ButtonElement(StiImageSize.Small);
            buttonItemAddGaugeStyle.Image = StiReportImages.Components.Gauge(StiImageSize.Small);
            buttonItemAddIndicatorStyle.Image = StiReportImages.Components.IndicatorElement(StiImageSize.Small);
            buttonItemAddMapStyle.Image = StiReportImages.Components.Map(StiImageSize.Small);
            buttonItemAddProgressStyle.Image = StiReportImages.Components.ProgressElement(StiImageSize.Small);
            buttonItemAddTableStyle.Image = StiReportImages.Components.Table(StiImageSize.Small);
            buttonItemAddWatermarkStyle.Image = StiReportImages.Styles.Watermark(StiImageSize.Small);
            tbStyleGet.Image = StiReportDesignImages.Actions.GetStyle(StiImageSize.Small);
            tbStyleOpen.Image = StiReportDesignImages.Actions.OpenFile(StiImageSize.Small);
            tbStyleSave.Image = StiReportDesignImages.Actions.SaveFile(StiImageSize.Small);
            tbStylesCreate.Image = StiReportDesignImages.Actions.NewStyleCollection(StiImageSize.Small);
            tbStyleRemove.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Small);
        }

        /// <summary>
        /// Sets or clears the given side flags with bitwise operations and leaves the others alone.
        /// For example, sides Top|Left with side Left and false gives Top.
        /// </summary>
        public static void SetBorder(StiBorder border, StiBorderSides side, bool value)
        {
            if (value)
                border.Side = border.Side | side;
            else
                border.Side = border.Side & ~side;
        }

        /// <summary>
        /// Marks the report modified and fills Styles again from the buckets. Named collections are
        /// added first, in dictionary key order, and ungrouped styles are added last.
        /// </summary>
        private void SaveStyles()
		{
            if (this.Designer.Report != null)
            {
                this.Designer.Report.IsModified = true;
            }

            this.Styles.Clear();

            foreach (string key in this.HashStyles.Keys)
            {
                if (key == string.Empty)
                    continue;

                foreach (StiBaseStyle style in this.HashStyles[key])
                {
                    this.Styles.Add(style);
                }
            }

            // The ungrouped bucket is indexed directly, so it must exist at this point.
            foreach (StiBaseStyle style in this.HashStyles[string.Empty])
            {
                this.Styles.Add(style);
            }

            // Each recorded rename is applied, in recorded order, to every component of the
            // report.
            if (this.hashChangeName.Count > 0)
            {
                StiComponentsCollection comps = Report.GetComponents();
                foreach (StiStyleDesignerChangeName changeName in this.hashChangeName)
                {
                    foreach (StiComponent comp in comps)
                    {
                        StiStylesHelper.ChangeComponentStyleName(comp, changeName.OldName, changeName.NewName);
                    }
                }
            }
        }

        /// <summary>
        /// Syncs the property grid and action buttons to the selection. With no selection, every
        /// action is off. With a style node, the grid shows the style and every action is on. With
        /// a group node, only delete and remove are on.
        /// </summary>
        private void UpdateState()
		{
			if (this.treeViewStyles.SelectedNode == null)
			{
				this.PropertyGrid.SelectedObject = null;
				this.buttonItemDelete.Enabled = false;
				this.tbStyleRemove.Enabled = false;
				this.buttonItemCut.Enabled = false;
				this.buttonItemCopy.Enabled = false;
				this.buttonItemPaste.Enabled = false;
				this.buttonItemDuplicate.Enabled = false;

			}
			else if (this.treeViewStyles.SelectedNode.Tag is StiBaseStyle)
			{
				this.PropertyGrid.SelectedObject = this.treeViewStyles.SelectedNode.Tag;
				this.tbStyleRemove.Enabled = true;
				this.buttonItemDelete.Enabled = true;
				this.buttonItemCut.Enabled = true;
				this.buttonItemCopy.Enabled = true;
				this.buttonItemPaste.Enabled = true;
				this.buttonItemDuplicate.Enabled = true;
				this.ReadStyleSettings();
			}
			else
			{
				this.PropertyGrid.SelectedObject = null;
				this.buttonItemDelete.Enabled = true;
				this.tbStyleRemove.Enabled = true;
				this.buttonItemCut.Enabled = false;
				this.buttonItemCopy.Enabled = false;
				this.buttonItemPaste.Enabled = false;
				this.buttonItemDuplicate.Enabled = false;
			}

            UpdateNoStyleState();
        }

        /// <summary>
        /// Shows the selected node's tag in the property grid; for a group node the tag is its name
        /// string.
        /// </summary>
        private void ReadStyleSettings()
		{
			if (this.treeViewStyles.SelectedNode == null)
			{
				this.PropertyGrid.SelectedObject = null;
			}
			else
			{
				this.PropertyGrid.SelectedObject = this.treeViewStyles.SelectedNode.Tag;
			}
		}

        /// <summary>
        /// Moves the selection to the next sibling of node, or to the previous one if node is last.
        /// For example, removing c from [a, b, c] selects b. An only child hands the selection to
        /// its parent. A lone top-level node leaves the selection unchanged. Callers run this
        /// before detaching node.
        /// </summary>
        private void SelectNext(TreeNode node)
        {
            if (node.Parent == null)
            {
                if (this.treeViewStyles.Nodes.Count > 1)
                {
                    var index = this.treeViewStyles.Nodes.IndexOf(node);
                    if (index + 1 <= this.treeViewStyles.Nodes.Count - 1)
                        index += 1;
                    else if (index > 0)
                        index -= 1;
                    this.treeViewStyles.SelectedNode = this.treeViewStyles.Nodes[index];
                }

                return;
            }

            var parent = node.Parent;

            if (parent.Nodes.Count > 1)
            {
                var index = parent.Nodes.IndexOf(node);
                if (index + 1 <= parent.Nodes.Count - 1)
                    index += 1;
                else if (index > 0)
                    index -= 1;
                this.treeViewStyles.SelectedNode = parent.Nodes[index];
            }
            else
            {
                this.treeViewStyles.SelectedNode = parent;
            }
        }

        /// <summary>
        /// Deletes the selected style from the flat list, from its bucket and from the tree. If
        /// this empties a named collection, that group node and its key are removed as well.
        /// </summary>
        private void RemoveStyle()
        {
            TreeNode node = this.treeViewStyles.SelectedNode;

            // Group nodes are ignored here; RemoveStyleCollection handles them.
            if (node == null || !(node.Tag is StiBaseStyle))
                return;

            this.lockUpdateState = true;

            StiBaseStyle style = (StiBaseStyle)node.Tag;

            this.HashAllStyles.Remove(style);

            if (string.IsNullOrEmpty(style.CollectionName))
            {
                this.HashStyles[string.Empty].Remove(style);
            }
            else
            {
                this.HashStyles[style.CollectionName].Remove(style);
            }

            // The parent is captured before the node is detached, because node.Parent is null once
            // the node has been removed.
            TreeNode parentNode = node.Parent;

            SelectNext(node);

            if (node.Parent == null)
                this.treeViewStyles.Nodes.Remove(node);
            else
                node.Parent.Nodes.Remove(node);

            // Only named collections are dropped when they become empty. The ungrouped bucket
            // always stays, since other methods index it directly.
            if (!string.IsNullOrEmpty(style.CollectionName) && this.HashStyles[style.CollectionName].Count == 0)
            {
                SelectNext(parentNode);
                this.treeViewStyles.Nodes.Remove(parentNode);
                this.HashStyles.Remove(style.CollectionName);
            }

            this.lockUpdateState = false;

            this.changed = true;

            UpdateState();
        }

        /// <summary>
        /// Deletes the selected group node and every style whose collection name matches its key,
        /// then drops that bucket.
        /// </summary>
        private void RemoveStyleCollection()
        {
            TreeNode node = this.treeViewStyles.SelectedNode;

            if (node == null)
                return;

            if (!(node.Tag is string))
                return;

            this.lockUpdateState = true;

            string keyStyle = (string)node.Tag;

            SelectNext(node);

            this.treeViewStyles.Nodes.Remove(node);

            int index = 0;
            // The index advances only when nothing was removed, so the element that shifts into
            // the freed slot is still checked. For example, [x(A), y(A), z(B)] with key A removes
            // at index 0 twice and keeps z.
            while (index < this.HashAllStyles.Count)
            {
                if (this.HashAllStyles[index].CollectionName == keyStyle)
                {
                    this.HashAllStyles.RemoveAt(index);
                }
                else
                {
                    index++;
                }
            }
            this.HashStyles.Remove(keyStyle);

            this.lockUpdateState = false;

            this.changed = true;

            UpdateState();
        }

        /// <summary>
        /// The first call per session marks the designer changed and saves an undo step titled with
        /// the localized form title; later calls do nothing.
        /// </summary>
        private void CheckUndoRedo()
        {
            if (this.changed)
                return;

            this.changed = true;

            this.Designer?.UndoRedoSave(StiLocalization.Get("FormStyleDesigner", "title"));
        }

        /// <summary>
        /// Looks only at top-level nodes with string tags and compares names without regard to
        /// case. Returns null when no node matches.
        /// </summary>
        private TreeNode FindGroupNode(string key)
        {
            string keyLower = key.ToLowerInvariant();

            foreach (TreeNode groupNode in this.treeViewStyles.Nodes)
            {
                if (groupNode.Tag is string && ((string)groupNode.Tag).ToLowerInvariant() == keyLower)
                {
                    return groupNode;
                }
            }
            return null;
        }

        /// <summary>
        /// Tries suffixes 1, 2, 3 and so on until the name is not used in HashAllStyles. For
        /// example, a base "Text1Style" gives "Text1Style1" first.
        /// </summary>
        private string GenerateNewStyleName(string baseName)
        {
            int index = 1;
            while (true)
            {
                var name = baseName + index;
                var style = this.HashAllStyles.FirstOrDefault(x => x.Name == name);
                if (style == null) return name;
                index++;
            }
        }

        /// <summary>
        /// Returns the selected group's name, or the collection name of the selected style. It
        /// returns an empty string when nothing is selected or the style is ungrouped.
        /// </summary>
        private string GetCurrentSelectedGroup()
        {
            TreeNode node = this.treeViewStyles.SelectedNode;

            if (node != null)
            {
                if (node.Tag is string)
                {
                    return (string)node.Tag;
                }
                else
                {
                    // A node tag that is not a string is treated as a style here.
                    string group = ((StiBaseStyle)node.Tag).CollectionName;

                    if (!string.IsNullOrEmpty(group))
                        return group;
                }
            }

            return string.Empty;
        }
        #endregion
	}
}
