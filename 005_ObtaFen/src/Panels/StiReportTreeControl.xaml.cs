/*
 * Shows the designer's report as a tree of report, pages, nested components and script-bearing
 * events, and keeps that tree and the designer's selection in step. ReportTreeBuild rebuilds the
 * whole tree from the report, keeping the expanded state and re-selecting the designer's selected
 * object. Selecting a node pushes the selection back into the designer, and the shared locked flag
 * stops the two directions from feeding each other. The find box walks pages and containers by
 * name, and FindHelper keeps state between presses so each press moves to the next match. Mouse
 * handlers drag components between containers with adorner feedback, and a double-click opens a
 * component designer or an event script editor.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using System.Collections.Generic;
using Stimulsoft.Base.Services;
using ObtaFen.Animation;
using Stimulsoft.Base;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.ContextTools;
using Stimulsoft.Report.Components.Design;
using WF = System.Windows.Forms;
using MessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;
using ObtaFen.Images;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Gauge.Events;
using ObtaFen.Animation;
using Node = Stimulsoft.Controls.Wpf.Node;

namespace ObtaFen.Panels
{
    [DesignTimeVisible(false)]
    public partial class StiReportTreeControl : UserControl
    {
        #region FindHelper
        /// <summary>
        /// Search state kept between presses of Find: textFind is the lower-cased query, count is
        /// how many matches have already been shown (-1 before the first), and currentIndex counts
        /// matches during the current pass.
        /// </summary>
        private class FindHelper
        {
            #region Methods
            /// <summary>
            /// Resets to the "nothing shown yet" state, so the next search starts again from the
            /// first match.
            /// </summary>
            public void Clear()
            {
                this.textFind = null;
                this.count = -1;
            }
            #endregion

            #region Fields
            public string textFind;
            public int count = -1;
            public int currentIndex;
            #endregion
        }
        #endregion

        #region Fields
        /// <summary>
        /// Only its interface type is used, to decide which components open a designer on
        /// double-click.
        /// </summary>
        private StiCloudDesignComponentCTService cloudDesignComponentService = new StiCloudDesignComponentCTService();
        private StiCloudReportTreePanelService service;
        private StiDesignerControl designerControl;

        /// <summary>
        /// Cleared on every rebuild, because the tree it indexes into is replaced.
        /// </summary>
        private FindHelper findHelper = new FindHelper();

        /// <summary>
        /// Set while SelectedItemChanged pushes a selection into the designer, so nested selection
        /// changes raised by tab switching or focus are ignored.
        /// </summary>
        private bool LockTabControlRefresh;
        /// <summary>
        /// Re-entrancy guard shared by ReportTreeBuild and SelectedItemChanged; while it is set,
        /// selecting a node during a rebuild is not sent back to the designer.
        /// </summary>
        private bool locked = false;
        /// <summary>
        /// Filled during a rebuild with the node whose object matches the designer's selection,
        /// then reset to null once that node is selected.
        /// </summary>
        private Node selectedNode = null;

        /// <summary>
        /// Offset subtracted from the cursor position when placing the drag overlay; set to (2,2)
        /// when a drag starts.
        /// </summary>
        private Point startPoint = new Point();
        /// <summary>
        /// (-9999,-9999) is the sentinel for "no valid left press", and PreviewMouseMove will not
        /// start a drag while it is set.
        /// </summary>
        private Point lastMouseDown = new Point(-9999, -9999);
        /// <summary>
        /// isDown is set once the drag threshold is passed and the mouse is captured; isDragging is
        /// set on the next step when the overlay adorner exists.
        /// </summary>
        private bool isDown;
        private bool isDragging;
        private StiTreeViewItem dragElement;
        /// <summary>
        /// The tree item currently under the cursor during a drag; it becomes the drop target in
        /// ProcessDrop.
        /// </summary>
        private StiTreeViewItem lastSelectedDragNode;
        private StiSimpleAdorner overlayElement;
        private StiCloudArrowsAdorner arrowAnimation;
        private StiTreeViewItem arrowAnimationItem;
        #endregion

        /// <summary>
        /// Takes the designer from the service. The tree's own context menu is removed so that
        /// right-click opens contextMenu by hand in TreeViewReportTree_MouseRightDown. The preview
        /// mouse move and left-up handlers are added in code here.
        /// </summary>
        public StiReportTreeControl(StiCloudReportTreePanelService service)
        {
            this.InitializeComponent();

            this.service = service;
            this.designerControl = service.Designer;

            this.treeViewReportTree.ContextMenu = null;
            this.treeViewReportTree.AddHandler(PreviewMouseMoveEvent, new MouseEventHandler(this.TreeViewReportTree_PreviewMouseMove));
            this.treeViewReportTree.AddHandler(PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler(this.TreeViewReportTree_PreviewMouseLeftButtonUp));

            this.DoScaling();
            this.Localize();
        }

        #region Properties
        /// <summary>
        /// Passes through to the designer's current report, which can be null.
        /// </summary>
        public StiReport Report
        {
            get
            {
                return designerControl.Report;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.ciExpandAll.Header = StiLocalization.Get("Report", "ExpandAll");
            this.ciCollapseAll.Header = StiLocalization.Get("Report", "CollapseAll");

            // The localized Find text carries an accelerator marker, stripped because a tooltip
            // does not use it.
            this.buttonFind.ToolTip = StiLocalization.Get("Editor", "Find").Replace("&", string.Empty);

            this.ciExpandAll.Header = StiLocalization.Get("Report", "ExpandAll");
            this.ciCollapseAll.Header = StiLocalization.Get("Report", "CollapseAll");
        }

        public void DoScaling()
        {
            this.buttonFind.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.Search().ToImage();
            this.ciExpandAll.Icon = StiDesignerWpfImages.Actions.ExpandAll().ToImage();
            this.ciCollapseAll.Icon = StiDesignerWpfImages.Actions.CollapseAll().ToImage();
        }

        /// <summary>
        /// Rebuilds the tree from scratch: saves which nodes are expanded, clears the items, builds
        /// report, pages, events and components recursively, selects the node for the designer's
        /// selected object, then restores the expanded nodes. BeginInit and EndInit bracket the
        /// whole rebuild.
        /// </summary>
        internal void ReportTreeBuild()
        {
            // Clears the service's pending-update flag first, so a report that is null or a
            // rebuild already in progress still counts as handled.
            this.service.NeedUpdate = false;

            if (designerControl.Report == null)
            {
                this.treeViewReportTree.IsEnabled = false;
                return;
            }

            // A rebuild already running returns at once; the flag is reset only at the end of this
            // method.
            if (locked)
                return;

            locked = true;
            this.findHelper.Clear();

            this.treeViewReportTree.BeginInit();

            // Expanded state is recorded before Items.Clear and replayed after the new nodes are
            // attached, so the user's open branches survive the rebuild.
            var reportTreeMemory = new StiWpfNodesMemory();
            reportTreeMemory.SaveExpNodes(this.treeViewReportTree, true);

            this.treeViewReportTree.Items.Clear();
            if (this.Report == null) this.treeViewReportTree.IsEnabled = false;
            else
            {
                NodeTreeViewItem tv = new NodeTreeViewItem();

                Node nodeReport = GetNode(this.Report);

                // Whichever object is currently selected in the designer sets selectedNode during
                // the walk; pages and components are checked below and in
                // ReportTreeComponentBuild.
                if (designerControl.SelectedObject == this.Report) selectedNode = nodeReport;
                ReportTreeEventsBuild(designerControl.Report.GetEvents(), nodeReport);

                foreach (StiPage page in this.Report.Pages)
                {
                    Node nodePage = GetNode(page);
                    nodeReport.ItemsAdd(nodePage);

                    ReportTreeEventsBuild(page.GetEvents(), nodePage);

                    if (designerControl.SelectedObject == page) selectedNode = nodePage;
                    nodePage.Tag = page;
                    ReportTreeComponentBuild(page, nodePage);
                }

                // The Node tree is built first and attached to a single root item at the end,
                // which then becomes the tree's only top-level item; SelectComponent relies on
                // that by starting from Items[0].
                nodeReport.AttachTo(tv, false, false);

                this.treeViewReportTree.Items.Add(tv);

                if (selectedNode != null)
                {
                    // Raises SelectedItemChanged, which returns early because locked is still
                    // true, so the designer's selection is not reset by the rebuild.
                    selectedNode.Select(this.treeViewReportTree);
                }

                selectedNode = null;

                if (this.treeViewReportTree.SelectedItem != null) ((StiTreeViewItem)this.treeViewReportTree.SelectedItem).BringIntoView();
                this.treeViewReportTree.IsEnabled = true;
            }

            reportTreeMemory.LoadExpNodes(this.treeViewReportTree, false);

            this.treeViewReportTree.EndInit();

            locked = false;
        }

        /// <summary>
        /// Builds one Node for a report, event, page or component. It sets the display text, picks
        /// an icon and stores the object in Tag, which the selection, find and drag code later read
        /// back.
        /// </summary>
        private Node GetNode(object component)
        {
            Node node = new Node();

            if (component is StiReport)
            {
                var report = component as StiReport;
                node.Text = report.ToString();
            }

            else if (component is StiEvent)
            {
                var eventParameter = component as StiEvent;
                node.Text = eventParameter.ToString();

            }
            else
            {
                // Pages and other components have separate options; either one shows only the
                // alias when the designer is also set to use aliases.
                bool multiAlias = component is StiPage ?
                    StiOptions.Dictionary.ShowOnlyAliasForPages && designerControl.UseAliases :
                    StiOptions.Dictionary.ShowOnlyAliasForComponents && designerControl.UseAliases;

                var комp = component as StiComponent;
                node.Text = комp.ToString(multiAlias);
            }

            #region Icons
            if (component is StiEvent)
            {
                node.Image = StiDesignerWpfImages.Actions.Events().ToImage();
            }
            else if (component is StiReport)
            {
                node.Image = StiControlsWpfImages.Toolbox.Report().ToImage();
            }
            else
            {
                // On normal pages the icon comes from the toolbox set by type name. An unknown
                // type falls back to the cross-tab icon when its name contains "Cross", otherwise
                // to the generic component icon. Any exception leaves the node without an image.
                Image imageObject = null;
                if (!IsForm())
                {
                    try
                    {
                        var img = StiControlsWpfImages.Toolbox.GetByName(component.GetType().Name);
                        if (img == null)
                        {
                            img = component.GetType().Name.Contains("Cross") ?
                                StiControlsWpfImages.Toolbox.CrossTab() :
                                StiControlsWpfImages.Toolbox.Component();
                        }

                        imageObject = img.ToImage();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // On a form page the designer supplies the image for the component type, shown
                    // unscaled at 16x16.
                    imageObject = new Image { Stretch = System.Windows.Media.Stretch.None, Width = 16, Height = 16, Source = designerControl.GetImageType(component.GetType(), typeof(StiService)) };
                }

                node.ImageObject = imageObject;
            }
            #endregion

            node.Tag = component;

            return node;
        }

        /// <summary>
        /// Adds a child node only for events whose script is non-empty, so events with no code do
        /// not appear in the tree.
        /// </summary>
        private void ReportTreeEventsBuild(StiEventsCollection events, Node nodeComp)
        {
            foreach (StiEvent eventParameter in events)
            {
                if (eventParameter.Script.Length > 0)
                {
                    Node eventNode = GetNode(eventParameter);
                    nodeComp.ItemsAdd(eventNode);
                }
            }
        }

        /// <summary>
        /// Depth-first walk of a container. Each non-hidden child gets a node, its event nodes, and
        /// then a recursive pass; a non-container child makes that pass return at once. A component
        /// marked IStiHideFromReportTree is skipped together with everything inside it.
        /// </summary>
        private void ReportTreeComponentBuild(StiContainer cont, Node parentNode)
        {
            if (cont == null) return;
            foreach (StiComponent comp in cont.Components)
            {
                if (!(comp is IStiHideFromReportTree))
                {
                    Node node = GetNode(comp);
                    parentNode.ItemsAdd(node);

                    ReportTreeEventsBuild(comp.GetEvents(), node);

                    if (designerControl.SelectedObject == comp) selectedNode = node;
                    ReportTreeComponentBuild(comp as StiContainer, node);
                }
            }
        }

        /// <summary>
        /// True when the report's current page is a form; GetNode uses it to choose the icon
        /// source.
        /// </summary>
        private bool IsForm()
        {
            return ((this.designerControl.Report != null) &&
                (this.designerControl.Report.GetCurrentPage() is IStiForm));
        }

        private void textBoxFindComponentKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                e.Handled = true;
                ProcessFindComponent();
            }
        }

        /// <summary>
        /// Case-insensitive name search over pages, their direct components and nested containers,
        /// in report order. Each press selects the match after the last one shown: currentIndex
        /// counts matches in this pass and the first one above count is selected. Example: count is
        /// -1, so match 1 is selected and count becomes 1; the next press skips match 1 and selects
        /// match 2, making count 2. Past the last match, a message is shown and the state is
        /// cleared.
        /// </summary>
        private void ProcessFindComponent()
        {
            if (this.textBoxFindComponent.Text.Length > 0)
            {
                // A changed query clears the state, so counting restarts with the first match of
                // the new text.
                if (this.findHelper.textFind != this.textBoxFindComponent.Text.ToLowerInvariant())
                {
                    this.findHelper.Clear();
                }
                if (String.IsNullOrEmpty(this.findHelper.textFind))
                {
                    this.findHelper.textFind = this.textBoxFindComponent.Text.ToLowerInvariant();
                }

                // The count restarts on every press; the matches already shown are skipped by
                // comparing against count.
                this.findHelper.currentIndex = 0;
                foreach (StiPage page in this.Report.Pages)
                {
                    if (page.Name.ToLowerInvariant().Contains(this.findHelper.textFind))
                    {
                        var list = new List<StiComponent>(new StiComponent[] { page });
                        this.findHelper.currentIndex++;
                        // A page that matched earlier only advances the counter; continue then
                        // moves straight to the next page, without searching this page's
                        // components.
                        if (this.findHelper.currentIndex > this.findHelper.count)
                        {
                            SelectComponent(list);
                            return;
                        }
                        else
                            continue;
                    }

                    for (int indexComp = 0; indexComp < page.Components.Count; indexComp++)
                    {
                        if (page.Components[indexComp].Name.ToLowerInvariant().Contains(this.findHelper.textFind))
                        {
                            // The list runs from the match up to the page; SelectComponent walks
                            // it from the end to descend through the tree.
                            var list = new List<StiComponent>(new StiComponent[] { page.Components[indexComp], page });
                            this.findHelper.currentIndex++;
                            if (this.findHelper.currentIndex > this.findHelper.count)
                            {
                                SelectComponent(list);
                                return;
                            }
                            else
                                continue;
                        }

                        if (page.Components[indexComp] is StiContainer)
                        {
                            // A container child that does not match by name is searched
                            // recursively, and a non-null result is extended with this child and
                            // the page so the path reaches the tree's page level.
                            List<StiComponent> list = FindComponent(page.Components[indexComp] as StiContainer);
                            if (list != null)
                            {
                                list.Add(page.Components[indexComp]);
                                list.Add(page);
                                SelectComponent(list);
                                return;
                            }
                        }
                    }
                }
            }
            // Also reached when the query is empty, and after the last match; clearing afterwards
            // makes the next press start over.
            MessageBox.Show(string.Format(StiLocalization.Get("DesignerFx", "TextNotFound"), this.findHelper.textFind), StiLocalization.Get("Editor", "titleFind"), MessageBoxButton.OK);
            this.findHelper.Clear();
        }

        /// <summary>
        /// Recursive part of the search. A name match advances currentIndex and is returned only if
        /// it lies past count. Non-matching containers are searched, and on success they and this
        /// container are appended to the path. Returns null when no new match lies below this
        /// container.
        /// </summary>
        private List<StiComponent> FindComponent(StiContainer container)
        {
            for (int indexComp = 0; indexComp < container.Components.Count; indexComp++)
            {
                if (container.Components[indexComp].Name.ToLower().Contains(this.findHelper.textFind))
                {
                    this.findHelper.currentIndex++;
                    if (this.findHelper.currentIndex > this.findHelper.count)
                    {
                        var list = new List<StiComponent>(new StiComponent[] { container.Components[indexComp] });
                        return list;
                    }
                    else
                        continue;
                }
                else if (container.Components[indexComp] is StiContainer)
                {
                    var list = FindComponent(container.Components[indexComp] as StiContainer);
                    if (list != null)
                    {
                        list.Add(container.Components[indexComp]);
                        list.Add(container);
                        return list;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Selects a found component by walking the path from its last entry (the page) to entry 0
        /// (the match). Each step looks among the current item's children for an item whose Tag is
        /// that object, expands it and descends. An entry not found among the children leaves the
        /// current item unchanged. Selecting entry 0 records one more shown match in count.
        /// </summary>
        private void SelectComponent(List<StiComponent> list)
        {
            var tvi = (StiTreeViewItem)(this.treeViewReportTree.Items[0]);
            tvi.IsExpanded = true;

            for (int indexList = list.Count - 1; indexList >= 0; indexList--)
            {
                var component = list[indexList];

                for (int indexNode = 0; indexNode < tvi.Items.Count; indexNode++)
                {
                    if (((StiTreeViewItem)tvi.Items[indexNode]).Tag == component)
                    {
                        if (indexList == 0)
                        {
                            this.treeViewReportTree.Focus();
                            ((StiTreeViewItem)tvi.Items[indexNode]).IsSelected = true;
                            // -1 becomes 1 on the first hit; otherwise count grows by one, so the
                            // next press skips one more match.
                            this.findHelper.count = this.findHelper.count == -1 ? 1 : this.findHelper.count + 1;
                            break;
                        }
                        else
                        {
                            ((StiTreeViewItem)tvi.Items[indexNode]).IsExpanded = true;
                            tvi = (StiTreeViewItem)tvi.Items[indexNode];
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hit-tests the cursor against the tree during a drag. The WinForms cursor position is in
        /// screen coordinates, so each item's origin is converted with PointToScreen. Each row is
        /// treated as 24 units high and as wide as the item. Only expanded items are searched below
        /// the top level.
        /// </summary>
        private void SelectedItemAtDragDrop()
        {
            var mousePosition = new Point(WF.Cursor.Position.X, WF.Cursor.Position.Y);

            foreach (StiTreeViewItem node in treeViewReportTree.Items)
            {
                var pointToScreen = node.PointToScreen(new Point(0, 0));

                var bounds = new Rect(pointToScreen, new Size(node.ActualWidth, 24));

                if (bounds.Contains(mousePosition))
                {
                    // Only containers are selected on hover. Because isDragging is set,
                    // SelectedItemChanged ignores these selections and the designer's selection is
                    // left alone.
                    if (!node.IsSelected && (node.Tag is StiContainer))
                        node.IsSelected = true;

                    this.lastSelectedDragNode = node;
                    ShowAnimationArrow(node);
                    break;
                }

                else if (node.IsExpanded)
                {
                    if (GetSelectedTreeViewItem(node.Items, mousePosition)) break;
                }
            }
        }

        /// <summary>
        /// Recursive form of the hit test for child items; it returns true once a target is found,
        /// so the callers stop scanning.
        /// </summary>
        private bool GetSelectedTreeViewItem(ItemCollection nodes, Point pScreen)
        {
            foreach (StiTreeViewItem node in nodes)
            {
                var pointToScreen = node.PointToScreen(new Point(0, 0));

                var bounds = new Rect(pointToScreen, new Size(node.ActualWidth, 24));

                if (bounds.Contains(pScreen))
                {
                    if (!node.IsSelected && (node.Tag is StiContainer))
                        node.IsSelected = true;

                    this.lastSelectedDragNode = node;
                    ShowAnimationArrow(node);
                    return true;
                }

                else if (node.IsExpanded)
                {
                    if (GetSelectedTreeViewItem(node.Items, pScreen)) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Applies the drop of dragElement onto lastSelectedDragNode. If the target can hold the
        /// source and is not already its parent, the source is moved into it, or into the target's
        /// parent when the target is no container. Otherwise a non-container target gets the source
        /// inserted just before it in its parent's list. Both paths then select the moved component
        /// and refresh the designer.
        /// </summary>
        private void ProcessDrop()
        {
            this.lastMouseDown = new Point(-9999, -9999);
            var source = dragElement;
            var destination = lastSelectedDragNode;

            if (lastSelectedDragNode == null || dragElement == null) return;

            // When the common ancestor is the source itself, the target is the source or lies
            // inside it, and the drop is refused.
            var ancestor = source.FindCommonVisualAncestor(destination) as StiTreeViewItem;

            if (ancestor == source) return;

            StiComponent component1 = source.Tag as StiComponent;
            StiComponent component2 = destination.Tag as StiComponent;

            if (component1 != component2 && component1.CanContainIn(component2) && component1.Parent != component2)
            {
                // Form targets accept only report controls, and any other target rejects them.
                if (component2 is StiForm)
                {
                    if (!(source.Tag is StiReportControl)) return;
                }
                else
                {
                    if (source.Tag is StiReportControl) return;
                }

                component1.Parent.Components.Remove(component1);

                ((StiContainer)(component2 is StiContainer ? component2 : component2.Parent)).Components.Add(component1);

                // A position outside the new parent's width or height is reset to 0. Example: Left
                // 500 dropped into a container 300 wide becomes 0, while Left 120 is kept.
                if (component1.Left < 0 || component1.Left > component2.Width) component1.Left = 0;
                if (component1.Top < 0 || component1.Top > component2.Height) component1.Top = 0;

                this.designerControl.Report.ResetSelection();
                component1.Select();
                this.designerControl.Refresh();
            }

            else
            {
                if (component2 != null && component1 != component2 && !(component2 is StiContainer))
                {
                    component1.Parent.Components.Remove(component1);
                    var pos = component2.Parent.Components.IndexOf(component2);
                    if (pos != -1)
                    {
                        component2.Parent.Components.Insert(pos, component1);
                        if (component1.Parent != component2.Parent)
                        {
                            if (component1.Left < 0 || component1.Left > component2.Width) component1.Left = 0;
                            if (component1.Top < 0 || component1.Top > component2.Height) component1.Top = 0;
                        }

                        this.designerControl.Report.ResetSelection();
                        component1.Select();
                        this.designerControl.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Ends a drag: releases capture, reselects the dragged item and removes the overlay and
        /// arrow adorners. Also used on Escape, where no drop follows because isDown is cleared
        /// here and the button-up handler then returns early.
        /// </summary>
        private void DragFinished()
        {
            Mouse.Capture(null);
            this.dragElement.IsSelected = true;

            if (isDragging)
            {
                var adorner = AdornerLayer.GetAdornerLayer(this.overlayElement.AdornedElement);
                if (adorner != null)
                {
                    adorner.Remove(this.overlayElement);
                }

                this.lastMouseDown = new Point(-9999, -9999);
                overlayElement = null;
            }

            isDragging = false;
            isDown = false;

            HideAnimationArrow();

        }

        /// <summary>
        /// Shows the arrow adorner on the current hover target, rebuilding it only when the target
        /// changes. isSameParent is true when the dragged item is the common ancestor, that is,
        /// when the target lies inside the dragged item or is the item itself.
        /// </summary>
        private void ShowAnimationArrow(StiTreeViewItem item)
        {
            if (item == null)
            {
                HideAnimationArrow();
                return;
            }

            if (this.arrowAnimationItem != item)
            {
                HideAnimationArrow();

                this.arrowAnimationItem = item;

                var ancestor = dragElement.FindCommonVisualAncestor(item) as StiTreeViewItem;

                var isSameParent = (ancestor == dragElement);

                this.arrowAnimation = new StiCloudArrowsAdorner(item, isSameParent);
                AdornerLayer.GetAdornerLayer(this.arrowAnimationItem).Add(this.arrowAnimation);
            }
        }

        /// <summary>
        /// Removes the arrow adorner from whatever element it was attached to and forgets the
        /// target item.
        /// </summary>
        private void HideAnimationArrow()
        {
            if (this.arrowAnimation != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.arrowAnimation.AdornedElement);
                layer?.Remove(this.arrowAnimation);
                this.arrowAnimation = null;
            }

            this.arrowAnimationItem = null;
        }

        private void ButtonFind_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ProcessFindComponent();
        }

        /// <summary>
        /// Opens the context menu by hand for a right-click. The walk climbs from the clicked
        /// element to its tree item. Text content elements have no visual parent, so for them the
        /// walk steps to the owning TextBlock instead, and stops if the parent is not one. A hit
        /// item is selected and the menu is placed next to it; otherwise the menu opens with no
        /// placement target.
        /// </summary>
        private void TreeViewReportTree_MouseRightDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            DependencyObject dObject = e.OriginalSource as DependencyObject;

            while (dObject != null && !(dObject is StiTreeViewItem))
            {
                FrameworkContentElement fce = dObject as FrameworkContentElement;
                if (fce != null)
                {
                    dObject = fce.Parent as TextBlock;
                    if (dObject == null) return;
                }

                else dObject = VisualTreeHelper.GetParent(dObject);
            }

            StiTreeViewItem item = dObject as StiTreeViewItem;

            if (item != null)
            {
                item.IsSelected = true;
                this.contextMenu.PlacementTarget = item;

                this.contextMenu.HorizontalOffset = 3;
                this.contextMenu.VerticalOffset = 3;

                this.contextMenu.IsOpen = true;
            }
            else
            {
                this.contextMenu.PlacementTarget = null;
                this.contextMenu.HorizontalOffset = 0;
                this.contextMenu.VerticalOffset = 0;

                this.contextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Records every left press in tree coordinates as the start point for the drag threshold.
        /// A double-click opens a designer for components that carry a context-tool attribute
        /// matching the service's interface type, or a script editor for events.
        /// </summary>
        private void TreeViewReportTree_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.lastMouseDown = e.GetPosition(treeViewReportTree);

            if (e.ClickCount == 2)
            {
                e.Handled = true;

                DependencyObject dObject = e.OriginalSource as DependencyObject;

                while (dObject != null && !(dObject is StiTreeViewItem))
                {
                    FrameworkContentElement fce = dObject as FrameworkContentElement;
                    if (fce != null)
                    {
                        dObject = fce.Parent as TextBlock;
                        if (dObject == null) return;
                    }
                    else dObject = VisualTreeHelper.GetParent(dObject);
                }

                var item = dObject as StiTreeViewItem;
                if (item == null)
                    return;

                // StiComponent
                if (item.Tag is StiComponent)
                {
                    var component = (StiComponent)item.Tag;
                    var attributes = component.GetType().GetCustomAttributes(typeof(StiContextToolAttribute), false);
                    var needType = cloudDesignComponentService.GetInterfaceType();

                    foreach (StiContextToolAttribute attribute in attributes)
                    {
                        if (needType == attribute.Type)
                        {
                            // Undo state is saved before the component designer opens, so its
                            // edits can be undone as one step.
                            designerControl.UndoRedoSave(StiLocalization.Get("Buttons", "Design"));
                            var designer = StiComponentDesigner.GetComponentDesigner(designerControl, component.GetType(), StiGuiMode.Wpf);
                            designer.Design(component);
                            break;
                        }
                    }
                }

                // StiEvent
                else if (item.Tag is StiEvent)
                {
                    var eventParameter = (StiEvent)item.Tag;
                    // An empty script opens the editor that matches the report's default script
                    // mode. A script that begins with the Blockly XML header opens the block
                    // editor, and any other script opens the code editor.
                    if (string.IsNullOrEmpty(eventParameter.Script))
                    {
                        if (StiDefaultScriptModeHelper.UsedBlocksScript(this.designerControl.Report))
                        {
                            EditBlocklyEvent(eventParameter);
                        }
                        else
                        {
                            EditCodeEvent(eventParameter);
                        }
                    }
                    else if (eventParameter.Script.StartsWith("<xml xmlns=\"https://developers.google.com/blockly/xml\">"))
                    {
                        EditBlocklyEvent(eventParameter);
                    }
                    else
                    {
                        EditCodeEvent(eventParameter);
                    }
                }
            }
        }

        /// <summary>
        /// Expects the editor's Tag to hold the tree item and the event, in that order. The edited
        /// text is stored in the event; if it is now empty, the event's node is removed, the parent
        /// takes its selection, and the parent component is redrawn.
        /// </summary>
        private void EventEditor_Closed(object sender, EventArgs e)
        {
            var editor = (Editors.StiTextEditorWindow)sender;
            var selectionObject = (object[])editor.Tag;
            var item = (StiTreeViewItem)selectionObject[0];
            var eventParameter = (StiEvent)selectionObject[1];
            eventParameter.Script = editor.TextValue;

            if (string.IsNullOrEmpty(eventParameter.Script))
            {
                var parent = item.Parent as StiTreeViewItem;
                if (parent != null)
                {
                    parent.Items.Remove(item);
                    if (item.IsSelected)
                    {
                        // Select Event parent
                        parent.IsSelected = true;
                    }

                    Visuals.StiVisualUpdater.SimpleUpdate(designerControl, (StiComponent)parent.Tag);
                }
            }
        }

        /// <summary>
        /// Pushes a tree selection into the designer: it selects the object, switches to its page
        /// tab when needed, redraws, and updates the properties panel, scroll position and ribbon.
        /// Both flags are held for the whole update, so selection changes it causes, including
        /// those from ReportTreeBuild, return early.
        /// </summary>
        private void TreeViewReportTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            e.Handled = true;

            if (isDragging || LockTabControlRefresh) return;

            var selected = e.NewValue as StiTreeViewItem;

            if (selected == null || selected.Tag == null || locked)
                return;

            this.locked = true;

            this.LockTabControlRefresh = true;
            // Holding Ctrl or Shift keeps the existing selection, so the clicked object is added
            // to a multi-selection.
            if (((WF.Control.ModifierKeys & WF.Keys.Control) == 0) &&
                ((WF.Control.ModifierKeys & WF.Keys.Shift) == 0))
            {
                this.Report.ResetSelection();
            }

            var isSelectedComponentOnActivePage = false;

            var component = selected.Tag as IStiSelect;

            if (component != null)
            {
                component.Select();

                StiPage page = null;
                if (component is StiPage)
                {
                    page = component as StiPage;
                }
                else
                {
                    var comp = component as StiComponent;
                    if (comp != null)
                        page = comp.Page;
                }

                // When the object is on another page, that tab is opened and focus is given back
                // to the tree; only when it is already on the current page is the lighter
                // selection-only redraw used below.
                if ((page != null) && (this.Report.GetCurrentPage() != page))
                {
                    designerControl.Builder.SelectTabPage(page);
                    this.treeViewReportTree.Focus();
                }
                else
                {
                    isSelectedComponentOnActivePage = true;
                }

                designerControl.RedrawSelectedItemsAndMovesRemaining(true);
            }

            if (isSelectedComponentOnActivePage)
            {
                Visuals.StiVisualUpdater.SimpleUpdateOnlySelection(designerControl);
            }

            // Runs even when the node's Tag is not selectable, in which case null is passed.
            this.designerControl.PropertiesPanelService.SetSelectedObject(component);

            var compSelected = component as StiComponent;
            if (compSelected != null)
            {
                this.designerControl.PageViewControl.ScrollToSelectionCompoment(compSelected);
            }

            this.designerControl.RibbonMenu.Refresh();

            this.LockTabControlRefresh = false;
            locked = false;
        }

        /// <summary>
        /// Does nothing unless a drag was started. The drag visuals are removed first, then the
        /// drop is applied using the dragElement and target that DragFinished leaves in place.
        /// </summary>
        private void TreeViewReportTree_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!isDown) return;

            DragFinished();

            ProcessDrop();

            e.Handled = true;

        }

        /// <summary>
        /// Drag state machine. A press on a draggable item must move more than the system drag
        /// distance before the item is captured and isDown is set. The first move after that
        /// creates the overlay adorner, and every move moves the overlay and hit-tests the target
        /// under the cursor.
        /// </summary>
        private void TreeViewReportTree_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if ((e.LeftButton == MouseButtonState.Pressed) && !isDown)
            {
                // The sentinel means no press was recorded on the tree, or a previous check has
                // already ruled this press out.
                if (this.lastMouseDown.X < 0 || this.lastMouseDown.Y < 0) return;

                var item = e.Source as StiTreeViewItem;

                if (item == null)
                {
                    this.lastMouseDown = new Point(-9999, -9999);
                    return;
                }

                // Events, the report, pages, table cells and untagged items cannot be dragged; the
                // sentinel is set so later moves of the same press are ignored.
                if ((item.Tag == null) ||
                    (item.Tag is StiEvent) ||
                    (item.Tag is StiReport) ||
                    (item.Tag is StiPage) ||
                    (item.Tag is IStiTableCell))
                {
                    this.lastMouseDown = new Point(-9999, -9999);
                    return;
                }

                var currPosition = Mouse.GetPosition(treeViewReportTree);
                // The drag starts only once the cursor leaves the threshold on at least one axis.
                // Example: with a 4-unit minimum, a move of (3,3) is ignored while (5,0) starts
                // the drag.
                if (Math.Abs(currPosition.X - lastMouseDown.X) <= SystemParameters.MinimumHorizontalDragDistance &&
                    Math.Abs(currPosition.Y - lastMouseDown.Y) <= SystemParameters.MinimumVerticalDragDistance) return;

                dragElement = item;
                isDown = true;

                startPoint.X = 2;
                startPoint.Y = 2;

                item.CaptureMouse();
                item.IsSelected = true;
            }

            if (!isDown) return;

            if (!isDragging)
            {
                this.lastSelectedDragNode = null;
                isDragging = true;

                overlayElement = new StiSimpleAdorner(dragElement);
                AdornerLayer.GetAdornerLayer(dragElement).Add(overlayElement);
            }

            if (isDragging)
            {
                var currentMousePoint = Mouse.GetPosition(dragElement);
                overlayElement.SetOffsets(currentMousePoint.X - startPoint.X, currentMousePoint.Y - startPoint.Y);

                SelectedItemAtDragDrop();
            }
        }

        /// <summary>
        /// Delete with a component node selected runs the designer's delete action. Escape during a
        /// drag cancels it without applying a drop.
        /// </summary>
        private void TreeViewReportTree_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (!(this.treeViewReportTree.SelectedItem is StiTreeViewItem)) return;

                e.Handled = true;

                var component = ((StiTreeViewItem)this.treeViewReportTree.SelectedItem).Tag as StiComponent;

                if (component != null)
                {
                    StiCloudActions.Clipboard.InvokeDelete(this.designerControl);
                }
            }
            else if (e.Key == Key.Escape && isDragging)
            {
                e.Handled = true;
                DragFinished();
            }
        }

        /// <summary>
        /// Opens the block editor as a modal dialog owned by the process main window and stores the
        /// returned XML in the event only when the dialog reports true. Returns false when no
        /// editor window could be created. The listed event types ask the editor to prepare
        /// expressions.
        /// </summary>
        private bool EditBlocklyEvent(StiEvent eventValue)
        {
            var report = this.designerControl.Report;

            var windowPtr = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
            var needPrepareExpressions = eventValue is StiGetDataUrlEvent || eventValue is StiGetImageURLEvent ||
                eventValue is StiGetExcelSheetEvent || eventValue is StiGetExcelValueEvent || eventValue is StiGetValueEvent ||
                eventValue is StiGetTextEvent;

            var blocksEditorWindow = StiBlocklyEditorCreator.GetBlocklyEditorWindow(eventValue.Script, report, eventValue, needPrepareExpressions);
            if (blocksEditorWindow == null)
                return false;

            // Switching to code clears the script held by the editor's event and then opens the
            // code editor for the event passed in.
            blocksEditorWindow.SwitchToCode += (s, e) =>
            {
                var editedEvent = blocksEditorWindow.EventValue as StiEvent;
                editedEvent.Script = string.Empty;
                EditCodeEvent(eventValue);
            };

            var result = blocksEditorWindow.ShowDialog(windowPtr).GetValueOrDefault();
            if (result)
            {
                eventValue.Script = blocksEditorWindow.Xml;
            }

            return result;
        }

        /// <summary>
        /// Opens the code editor without blocking; the script is written back in
        /// TextEditorWindow_Closed.
        /// </summary>
        private void EditCodeEvent(StiEvent eventValue)
        {
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.designerControl.Report, eventValue.Script, StiCodeEditorMode.EditorCode, null, TextEditorWindow_Closed, eventValue, Visibility.Collapsed);
        }

        /// <summary>
        /// Expects the editor's Tag to hold the StiEvent being edited and copies the edited text
        /// into its script.
        /// </summary>
        private void TextEditorWindow_Closed(object sender, EventArgs e)
        {
            var editor = (Editors.StiTextEditorWindow)sender;
            var eventComponent = (StiEvent)editor.Tag;
            eventComponent.Script = editor.TextValue;
        }

        private void OnExpandAllClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiTreeViewHelper.ExpandAll(this.treeViewReportTree);
        }

        private void OnCollapseAllClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiTreeViewHelper.CollapseAll(this.treeViewReportTree);
        }
        #endregion
    }
}
