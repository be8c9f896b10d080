/*
 * Builds and runs the report-tree dock panel of the WPF designer. The panel is a tree view whose
 * single root is the report, with pages, nested components and every event whose script is not
 * empty placed beneath it. The tree is rebuilt from the report on each designer refresh, or on the
 * next Activate if the panel was not active when the refresh came; expanded nodes and the
 * designer's selected object are kept across each rebuild. Selecting a tree item selects that
 * object in the designer. The find box selects the next matching name on each request, and
 * dragging one item onto another moves the component into a new parent or in front of a sibling.
 * Init must run first, because it creates the controls and handlers that the other methods use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Represents the panel as a tree of the report WPF Designer.
    /// </summary>
    [Base.Services.StiServiceBitmapAttribute(typeof(Stimulsoft.Report.WpfDesign.StiWpfReportTreePanelService), "Stimulsoft.Report.WpfDesign.ImagesLight.Actions.ReportTree.png", null, "Stimulsoft.Report.WpfDesign.ImagesDark.Actions.ReportTree.png", null)]
    public class StiWpfReportTreePanelService : StiWpfPanelService
    {
        #region Fields

        /// <summary>
        /// Set when a designer refresh arrives while another panel is active; Activate then
        /// rebuilds the tree once, and ReportTreeBuild clears it.
        /// </summary>
        private bool updatePanel = false;
        /// <summary>
        /// Keeps the find box state between searches, so pressing Enter again with the same text
        /// moves on to the next match instead of returning to the first.
        /// </summary>
        private class FindHelper
        {
            /// <summary>
            /// The search text in lower case; if the box text changes, the state is cleared and the
            /// search starts over at the first match.
            /// </summary>
            public string textFind = null;
            /// <summary>
            /// Number of matches already selected, or -1 for none; a search selects the first match
            /// whose running number is greater than this. Example: after two searches it is 2, so
            /// the third search skips matches 1 and 2 and selects match 3.
            /// </summary>
            public int count = -1;
            /// <summary>
            /// Running number of matches met during the current walk over the report; it is reset
            /// to 0 at the start of each search.
            /// </summary>
            public int currentIndex = 0;

            /// <summary>
            /// Forgets the text and the match count; currentIndex is left alone because each search
            /// resets it before use.
            /// </summary>
            public void Clear()
            {
                this.textFind = null;
                this.count = -1;
            }
        }

        /// <summary>
        /// Blocks re-entry. It is set while the tree is rebuilt and while a tree selection is
        /// passed to the designer. A tree selection made during a rebuild is therefore not sent
        /// back to the designer, and a rebuild requested while a selection is being applied is
        /// skipped.
        /// </summary>
        private bool locked = false;
        private FindHelper findHelper = new FindHelper();
        /// <summary>
        /// Node of the designer's selected object. It is captured while the tree is built, selected
        /// once the nodes are attached, and reset to null after each build.
        /// </summary>
        private Stimulsoft.Controls.Wpf.Node selectedNode = null;

        private Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView tvReportTree;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox tbFindComponent;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiButton3 btFind;
        
        /// <summary>
        /// Tree context menu holding Expand All and Collapse All; CreateContextMenu builds it at
        /// the end of Init.
        /// </summary>
        private Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu ciMenu;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem ciExpandAll;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem ciCollapseAll;

        #endregion

        #region Methods.Events

        public override string ServiceName => StiLocalization.Get("Panels", "ReportTree");

        /// <summary>
        /// Applies localized texts again only when the culture has changed since the last call. The
        /// ampersands that mark access keys are stripped from each string, and controls that Init
        /// has not yet created are skipped.
        /// </summary>
        public override void Localize()
        {
            if (this.loadedCultureName == Base.Localization.StiLocalization.CultureName)
                return;

            this.loadedCultureName = Base.Localization.StiLocalization.CultureName;

            base.Localize();

            if (this.ciExpandAll != null)
                this.ciExpandAll.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "ExpandAll").Replace("&", "");

            if (this.ciCollapseAll != null)
                this.ciCollapseAll.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "CollapseAll").Replace("&", "");

            if (this.btFind != null)
                this.btFind.ToolTip = Stimulsoft.Base.Localization.StiLocalization.Get("Editor", "Find").Replace("&", "");
        }

        /// <summary>
        /// Runs when the panel becomes active; it rebuilds the tree only if a refresh arrived while
        /// the panel was inactive.
        /// </summary>
        public override void Activate()
        {
            if (this.updatePanel)
                this.ReportTreeBuild();
        }

        public static StiWpfReportTreePanelService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// Finds the panel instance. Without a designer it searches the global designer panel list
        /// for an exact type match; with one it takes the first panel of this type from that
        /// designer's services. Both paths return null when no such panel is registered.
        /// </summary>
        public static StiWpfReportTreePanelService GetService(StiWpfDesignerControl designer)
        {
            if (designer == null)
            {
                return StiWpfDesignerOptions.Panels.FirstOrDefault(
                    c => c.GetType() == typeof(StiWpfReportTreePanelService)) as StiWpfReportTreePanelService;
            }

            else
            {
                return designer.Services
                    .GetServices(typeof(StiWpfPanelService))
                    .OfType<StiWpfReportTreePanelService>()
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Creates the panel content: a two-row grid with the find box in the auto-sized top row
        /// and the tree filling the bottom row. It wires the tree's selection, mouse, key and
        /// double-click handlers, subscribes to the designer refresh and builds the context menu.
        /// The tree is filled later, by ReportTreeBuild.
        /// </summary>
        public override void Init(StiWpfDesignerControl designer)
        {
            base.Init(designer);

            var mainGrid = new Grid();
            var rdFindComponent = new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) };
            var rdcomponentTree = new RowDefinition();
            mainGrid.RowDefinitions.Add(rdFindComponent);
            mainGrid.RowDefinitions.Add(rdcomponentTree);

            this.tvReportTree = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView
            {
                AllowDrop = true,
                BorderThickness = new Thickness(0),
                Margin = new Thickness(2, 4, 2, 2)
            };

            #region RightClick_EventHandle
            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvReportTree);
            #endregion

            // Places the tree in row 1 of the grid; the find box stays in the default row 0.
            Grid.SetRow(tvReportTree, 1);

            this.btFind = new Stimulsoft.Controls.Wpf.ControlsV3.StiButton3
            {
                Height = 20,
                Width = 20,
                Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.
                ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.
                Actions.Search()),
                ToolTip = Stimulsoft.Base.Localization.StiLocalization.Get("Editor", "Find").Replace("&", "")
            };
            btFind.Click += btFind_Click;

            // The find button is not added to the grid; it is handed to the text box through
            // AdditionalData.
            this.tbFindComponent = new Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox
            {
                AdditionalData = this.btFind,
                Margin = new Thickness(3)
            };

            tbFindComponent.KeyDown += tbFindComponent_KeyDown;

            tvReportTree.SelectedItemChanged += tvReportTree_SelectedItemChanged;
            tvReportTree.PreviewMouseLeftButtonDown += tvReportTree_PreviewMouseLeftButtonDown;
            // These preview mouse-move and left-button-up handlers, together with
            // PreviewMouseLeftButtonDown above, carry out drag and drop of components between tree
            // items.
            tvReportTree.AddHandler(UIElement.PreviewMouseMoveEvent, new MouseEventHandler(this.tvData_PreviewMouseMove));
            tvReportTree.AddHandler(UIElement.PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler(this.tvData_PreviewMouseLeftButtonUp));

            this.tvReportTree.MouseDoubleClick += OnTvReportTreeMouseDoubleClick;

            mainGrid.Children.Add(this.tbFindComponent);
            mainGrid.Children.Add(this.tvReportTree);

            this.tvReportTree.KeyDown += tvReportTree_KeyDown;

            // Keeps the tree in step with the report: every designer refresh either rebuilds the
            // tree or marks it for rebuild.
            designer.RefreshDesigner += this.OnRefreshDesigner;

            this.DockingItem.Content = mainGrid;

            CreateContextMenu();
        }

        /// <summary>
        /// Builds the Expand All and Collapse All menu for the tree; Localize updates the texts of
        /// both items later.
        /// </summary>
        private void CreateContextMenu()
        {
            this.ciMenu = new Stimulsoft.Controls.Wpf.ControlsV3.StiContextMenu();

            this.ciExpandAll = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem
            {
                Header = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "ExpandAll").Replace("&", ""),
                Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.
                ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.
                Actions.ExpandAll())
            };
            this.ciExpandAll.Click += new RoutedEventHandler(this.ciExpandAll_Click);
            this.ciMenu.Items.Add(this.ciExpandAll);

            this.ciCollapseAll = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem
            {
                Header = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "CollapseAll").Replace("&", ""),
                Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.
                ToImage(Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.
                Actions.CollapseAll())
            };
            this.ciCollapseAll.Click += new RoutedEventHandler(this.ciCollapseAll_Click);
            this.ciMenu.Items.Add(this.ciCollapseAll);

            this.ciMenu.PlacementTarget = this.tvReportTree;
            this.tvReportTree.ContextMenu = this.ciMenu;
        }

        /// <summary>
        /// Drops the references to the tree and to the pending selected node after the base
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this.tvReportTree = null;
            this.selectedNode = null;
        }

        /// <summary>
        /// Makes a tree node for a report, an event or a component and stores the object in Tag.
        /// Selection, search, double-click and drop use that Tag to map tree items back to report
        /// objects.
        /// </summary>
        private Stimulsoft.Controls.Wpf.Node GetNode(object component)
        {
            var node = new Stimulsoft.Controls.Wpf.Node();

            if (component is StiReport)
            {
                var report = component as StiReport;

                node.Text = report.ToString();
            }

            else if (component is Events.StiEvent)
            {
                var eventObject = component as Events.StiEvent;
                node.Text = eventObject.ToString();
            }

            else
            {
                // A component shows its alias instead of its name only when the designer uses
                // aliases and the matching dictionary option is on: one option covers pages, the
                // other covers all other components.
                bool showAlias = (component is StiPage)
                    ? StiOptions.Dictionary.ShowOnlyAliasForPages && this.Designer.UseAliases
                    : StiOptions.Dictionary.ShowOnlyAliasForComponents && this.Designer.UseAliases;

                // Anything that is neither a report nor an event is treated as a StiComponent, so
                // callers pass only these three kinds.
                var comp = component as StiComponent;
                node.Text = comp.ToString(showAlias);
            }

            if (component is Events.StiEvent)
            {
                node.Image = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(
                    Stimulsoft.Report.WpfDesign.Images.StiDesignerWpfImages.Actions.Events());
            }

            else if (component is StiReport)
            {
                node.Image = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(
                    Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Toolbox.Report(Base.StiImageSize.Small));
            }

            else
            {
                // Other components look up a small toolbox image by their type name and get no
                // image when none exists.
                var image = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Toolbox.GetByName(component.GetType().Name, Base.StiImageSize.Small);
                node.ImageObject = image != null
                    ? Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(image)
                    : null;
            }

            node.Tag = component;

            return node;
        }

        /// <summary>
        /// Adds a child node for each event of the component that has a non-empty script; events
        /// without a script are left out of the tree.
        /// </summary>
        private void ReportTreeEventsBuild(Events.StiEventsCollection events, Stimulsoft.Controls.Wpf.Node nodeComp)
        {
            foreach (Events.StiEvent eventObject in events)
            {
                if (eventObject.Script.Length != 0)
                {
                    Stimulsoft.Controls.Wpf.Node nodeEvent = GetNode(eventObject);
                    nodeComp.ItemsAdd(nodeEvent);
                }
            }
        }

        /// <summary>
        /// Adds a node under parentNode for every component of the container, with the component's
        /// scripted events first and then, by recursion, its own children. Components marked
        /// IStiHideFromReportTree are skipped along with everything inside them. The recursion
        /// stops at components that are not containers, because the cast then gives null.
        /// </summary>
        private void ReportTreeComponentBuild(StiContainer cont, Stimulsoft.Controls.Wpf.Node parentNode)
        {
            if (cont == null) return;

            foreach (StiComponent comp in cont.Components)
            {
                if (comp is IStiHideFromReportTree) continue;

                var node = GetNode(comp);

                parentNode.ItemsAdd(node);

                ReportTreeEventsBuild(comp.GetEvents(), node);

                if (this.Designer.SelectedObject == comp)
                {
                    this.selectedNode = node;
                }

                ReportTreeComponentBuild(comp as StiContainer, node);
            }
        }

        /// <summary>
        /// Rebuilds the whole tree from the report. Expanded nodes are saved before the items are
        /// cleared and restored once the new nodes exist, so a rebuild does not collapse what the
        /// user opened; BeginInit and EndInit wrap the work. Find state is cleared because the
        /// matches may have changed.
        /// </summary>
        private void ReportTreeBuild()
        {
            // Cleared first, so a pending rebuild counts as done even when the report is missing
            // or a rebuild is already running.
            this.updatePanel = false;

            if (this.Report != null)
            {
                // A call that arrives while a build or a selection is in progress is ignored.
                if (!this.locked)
                {
                    this.locked = true;

                    this.findHelper.Clear();

                    this.tvReportTree.BeginInit();

                    var savedNodes = new StiWpfNodesMemory();
                    savedNodes.SaveExpNodes(this.tvReportTree, true);

                    this.tvReportTree.Items.Clear();

                    if (this.Report == null)
                    {
                        this.tvReportTree.IsEnabled = false;
                    }

                    else
                    {
                        // The report node is attached to a single root item, which is why
                        // SelectComponent starts its walk at Items[0].
                        Stimulsoft.Controls.Wpf.ControlsV3.NodeTreeViewItem itemRoot = new Stimulsoft.Controls.Wpf.ControlsV3.NodeTreeViewItem();
                        Stimulsoft.Controls.Wpf.Node nodeReport = GetNode(this.Report);

                        if (this.Designer.SelectedObject == this.Report)
                        {
                            this.selectedNode = nodeReport;
                        }

                        ReportTreeEventsBuild(this.Designer.Report.GetEvents(), nodeReport);

                        // Pages go directly under the report node, each with its scripted events
                        // and then its components.
                        foreach (StiPage page in this.Report.Pages)
                        {
                            Stimulsoft.Controls.Wpf.Node nodePage = GetNode(page);
                            nodeReport.ItemsAdd(nodePage);

                            ReportTreeEventsBuild(page.GetEvents(), nodePage);

                            if (this.Designer.SelectedObject == page)
                                this.selectedNode = nodePage;

                            nodePage.Tag = page;
                            ReportTreeComponentBuild(page, nodePage);
                        }

                        nodeReport.AttachTo(itemRoot, false, false);
                        this.tvReportTree.Items.Add(itemRoot);

                        // The selection happens while locked is still set, so the resulting
                        // selection change is not sent back to the designer.
                        if (this.selectedNode != null)
                        {
                            this.selectedNode.Select(this.tvReportTree);
                        }

                        this.selectedNode = null;

                        if (this.tvReportTree.SelectedItem != null)
                        {
                            ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)
                                this.tvReportTree.SelectedItem).BringIntoView();
                        }

                        this.tvReportTree.IsEnabled = true;
                    }

                    savedNodes.LoadExpNodes(this.tvReportTree, false);

                    this.tvReportTree.EndInit();

                    this.locked = false;
                }
            }

            else
            {
                this.tvReportTree.IsEnabled = false;
            }
        }

        /// <summary>
        /// Enter in the find box runs the search and is marked handled so it travels no further.
        /// </summary>
        private void tbFindComponent_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                e.Handled = true;
                this.ProcessFindComponent();
            }
        }

        private void btFind_Click(object sender, RoutedEventArgs e)
        {
            this.ProcessFindComponent();
        }

        /// <summary>
        /// Searches page and component names for the box text, ignoring case, and selects the next
        /// match in tree order. Each call walks again from the first page, counting matches in
        /// findHelper.currentIndex; it selects the first match numbered above findHelper.count, and
        /// SelectComponent then raises count. With matches A, B and C, calls select A, B, then C;
        /// the fourth call shows the not-found message and clears the state, so the next call
        /// starts again at A.
        /// </summary>
        private void ProcessFindComponent()
        {
            if (this.tbFindComponent.Text.Length > 0)
            {
                // A changed text, compared in lower case, resets the match count so the search
                // starts at the first match.
                if (this.findHelper.textFind != this.tbFindComponent.Text.ToLowerInvariant())
                    this.findHelper.Clear();

                if (string.IsNullOrEmpty(this.findHelper.textFind))
                    this.findHelper.textFind = this.tbFindComponent.Text.ToLowerInvariant();

                this.findHelper.currentIndex = 0;

                foreach (StiPage page in this.Report.Pages)
                {
                    // A matching page is counted on its own, and its components are not searched;
                    // the walk moves on to the next page.
                    if (page.Name.ToLowerInvariant().Contains(this.findHelper.textFind))
                    {
                        // The list runs from the match up to its page; SelectComponent reads it
                        // backwards.
                        var list = new List<StiComponent>() { page };

                        this.findHelper.currentIndex++;

                        if (this.findHelper.currentIndex > this.findHelper.count)
                        {
                            SelectComponent(list);
                            return;
                        }

                        continue;
                    }

                    for (int index = 0; index < page.Components.Count; index++)
                    {
                        // A matching component on the page is listed together with its page; its
                        // own children are not searched.
                        if (page.Components[index].Name.ToLowerInvariant().Contains(this.findHelper.textFind))
                        {
                            var list = new List<StiComponent>()
                            {
                                page.Components[index],
                                page
                            };

                            this.findHelper.currentIndex++;

                            if (this.findHelper.currentIndex > this.findHelper.count)
                            {
                                SelectComponent(list);
                                return;
                            }

                            continue;
                        }

                        // Otherwise a container is searched below. A hit comes back as a list that
                        // starts with the found component, and the container and the page are
                        // appended to complete the path up to the page.
                        if (page.Components[index] is StiContainer)
                        {
                            var comp = this.FindComponent(page.Components[index] as StiContainer);

                            if (comp != null)
                            {
                                comp.Add(page.Components[index]);
                                comp.Add(page);
                                SelectComponent(comp);
                                return;
                            }
                        }
                    }
                }
            }

            Stimulsoft.Controls.Wpf.StiMessageBox.Show(string.Format(StiLocalization.Get("DesignerFx", "TextNotFound"),
                this.findHelper.textFind), StiLocalization.Get("Editor", "titleFind"), System.Windows.MessageBoxButton.OK);

            this.findHelper.Clear();
        }

        /// <summary>
        /// Depth-first search of the container's children for the next match, sharing the running
        /// counter with ProcessFindComponent. It returns a list that starts with the match and is
        /// followed by the containers on the way up, or null if no uncounted match lies inside. As
        /// in the caller, a matching component is not searched further down.
        /// </summary>
        private List<StiComponent> FindComponent(StiContainer container)
        {
            for (int index = 0; index < container.Components.Count; index++)
            {
                if (container.Components[index].Name.ToLower().Contains(this.findHelper.textFind))
                {
                    this.findHelper.currentIndex++;
                    if (this.findHelper.currentIndex > this.findHelper.count)
                    {
                        var list = new List<StiComponent>();
                        list.Add(container.Components[index]);
                        return list;
                    }
                }
                else if (container.Components[index] is StiContainer)
                {
                    var comp = FindComponent(container.Components[index] as StiContainer);

                    if (comp != null)
                    {
                        comp.Add(container.Components[index]);
                        comp.Add(container);
                        return comp;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Selects the tree item for the first entry in the list by walking down from the root
        /// item. The list is read from its last entry (the page) to its first (the match), and each
        /// entry is looked up among the children of the current item. A found item is expanded and
        /// becomes the current item; an entry not found is passed over, and the walk goes on from
        /// the same item.
        /// </summary>
        private void SelectComponent(List<StiComponent> list)
        {
            var item = this.tvReportTree.Items[0] as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
            item.IsExpanded = true;

            for (int index = list.Count - 1; index >= 0; index--)
            {
                var comp = list[index];

                for (int i = 0; i < item.Items.Count; i++)
                {
                    if ((item.Items[i] as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem).Tag == comp)
                    {
                        if (index == 0)
                        {
                            this.tvReportTree.Focus();
                            (item.Items[i] as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem).IsSelected = true;
                            // From -1 the count jumps straight to 1, which equals the running
                            // number of the first match, so the next search begins at match 2.
                            this.findHelper.count = this.findHelper.count == -1 ? 1 : this.findHelper.count + 1;
                            return;
                        }
                        else
                        {
                            (item.Items[i] as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem).IsExpanded = true;
                            item = item.Items[i] as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a possible drag for the item that raised the mouse event. Items with no object,
        /// events, the report, pages and table cells cannot be dragged. For any other item it
        /// records the item, captures the mouse, selects the item and marks the event handled.
        /// startPoint is the header centre minus 3 pixels: for a 100 by 20 header it is (47, 7).
        /// </summary>
        private void ChangeStartDragDrop(MouseEventArgs e)
        {
            var item = e.Source as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;

            if (item != null)
            {
                if (item.Tag == null || item.Tag is Events.StiEvent) return;
                if (item.Tag is StiReport || item.Tag is StiPage || item.Tag is Stimulsoft.Report.Components.Table.IStiTableCell) return;

                this.dragElement = item;
                this.isDown = true;

                var size = ((StackPanel)dragElement.Header).DesiredSize;
                this.startPoint = new Point(size.Width / 2 - 3, size.Height / 2 - 3);

                item.CaptureMouse();
                item.IsSelected = true;
                e.Handled = true;
            }
        }

        // ставим первоначальные данные на предварительном этапе
        private Point? startMousePoint = null;
        /// <summary>
        /// Stores where the left button went down, in tree coordinates; the move handler measures
        /// the drag threshold from here, and button release clears it.
        /// </summary>
        private void tvReportTree_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            this.startMousePoint = mouseButtonEventArgs.GetPosition(this.tvReportTree);
        }

        /// <summary>
        /// Runs the drag. Nothing happens until the mouse is more than 2 pixels from the press
        /// point in X or Y; from (10, 10), a move to (12, 13) passes on Y. After that a drag starts
        /// if the button is down, and the overlay is created on the first such move and shifted on
        /// each later one. The item under the cursor is then marked as the drop target.
        /// </summary>
        private void tvData_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            var currentMousePoint = e.GetPosition(this.tvReportTree);

            if (this.startMousePoint == null)
            {    // на всякий случай
                this.startMousePoint = currentMousePoint;
            }
            var diffX = Math.Abs(this.startMousePoint.Value.X - currentMousePoint.X);
            var diffY = Math.Abs(this.startMousePoint.Value.Y - currentMousePoint.Y);
            if (diffX > 2 || diffY > 2)
            {    // перерисовываем только при больших перемещениях
                // isDown stops a second start while a drag is already under way.
                if (e.LeftButton == MouseButtonState.Pressed && !this.isDown)
                {
                    ChangeStartDragDrop(e);
                }

                if (this.isDown)
                {
                    if (!this.isDragging)
                    {
                        this.DragStarted();
                    }
                    if (this.isDragging)
                    {
                        this.DragMoved();
                        SelectedItemAtDragDrop();
                    }
                }
            }
        }

        /// <summary>
        /// A double click acts only when its point lies inside the selected item's bounds. For a
        /// component whose type carries a context-tool attribute for the interface type of
        /// StiWpfDesignComponentCTService, an undo point is saved and the component's designer
        /// opens. For an event, the script is opened in the code editor, and if the result is empty
        /// the event node is removed, with the selection moved to the parent first if the event was
        /// selected.
        /// </summary>
        private void OnTvReportTreeMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = this.tvReportTree.SelectedItem as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
            if (item == null) return;

            var point = e.GetPosition(item);

            var rect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);

            if (rect.Contains(point))
            {
                e.Handled = true;

                if (item.Tag is StiComponent)
                {
                    var comp = (StiComponent)item.Tag;
                    var attributes = comp.GetType().GetCustomAttributes(typeof(StiContextToolAttribute), false);

                    var wpfService = new StiWpfDesignComponentCTService();
                    var faceType = wpfService.GetInterfaceType();

                    foreach (StiContextToolAttribute attrib in attributes)
                    {
                        if (faceType == attrib.Type)
                        {
                            this.Designer.UndoRedoSave(StiLocalization.Get("Buttons", "Design"), true);
                            
                            var designer = Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(
                                this.Designer, comp.GetType(), Base.StiGuiMode.Wpf);

                            designer.Design(comp);
                            return;
                        }
                    }
                }

                else if (item.Tag is Events.StiEvent)
                {
                    var eventObject = (Events.StiEvent)item.Tag;
                    string script = eventObject.Script;

                    // The script is written back only when EditText returns true.
                    if (StiWpfTextEditor.EditText(this.Designer.Report, ref script, StiCodeEditorMode.EditorCode, null, true, null))
                    {
                        eventObject.Script = script;

                        if (string.IsNullOrEmpty(script))
                        {
                            var parentItem = item.Parent as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;

                            if (parentItem != null)
                            {
                                if (item.IsSelected)
                                    parentItem.IsSelected = true;

                                parentItem.Items.Remove(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ends a drag on button release. DragFinished runs first to remove the overlay and release
        /// capture; Drop then applies the move using dragElement, which DragFinished leaves set.
        /// Without a started drag isDown is false, and the event is left unhandled.
        /// </summary>
        private void tvData_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isDown)
            {
                this.startMousePoint = null; // занулляем параметры на всякий случай
                this.DragFinished(false);
                this.Drop();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Hit-tests the mouse against the items during a drag: top-level items first, then,
        /// recursively, the children of expanded items. The first item whose band contains the
        /// mouse gets the arrow adorner, and it is selected if it holds a container.
        /// </summary>
        private void SelectedItemAtDragDrop()
        {
            var pScreen = Mouse.GetPosition(this.tvReportTree);

            foreach (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem item in this.tvReportTree.Items)
            {
                // The band is only 24 pixels high, starting at the item's top-left corner, so an
                // expanded item's children are tested on their own and are not mistaken for their
                // parent.
                var ri = new Rect(item.
                    TransformToAncestor(this.tvReportTree).TransformBounds(new Rect
                    {
                        Height = 1,
                        Width = 1
                    }).TopLeft, new Size(item.ActualWidth, 24));

                if (ri.Contains(pScreen))
                {
                    if (!item.IsSelected && item.Tag is StiContainer)
                    {
                        item.IsSelected = true;
                    }

                    this.ShowAnimationArrow(item);
                    return;
                }

                if (item.IsExpanded)
                {
                    if (this.GetSelectedTreeViewItem(item, pScreen)) return;
                }
            }
        }

        /// <summary>
        /// Runs the same test on the children of an expanded item and returns true as soon as a
        /// child takes the arrow, so the callers stop searching.
        /// </summary>
        private bool GetSelectedTreeViewItem(Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem item, Point pScreen)
        {
            foreach (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem childItem in item.Items)
            {
                var ri = new Rect(childItem.
                    TransformToAncestor(tvReportTree).TransformBounds(new Rect
                    {
                        Height = 1,
                        Width = 1
                    }).TopLeft, new Size(childItem.ActualWidth, 24));

                if (ri.Contains(pScreen))
                {
                    if (!childItem.IsSelected && childItem.Tag is StiContainer)
                    {
                        childItem.IsSelected = true;
                    }

                    this.ShowAnimationArrow(childItem);
                    return true;
                }

                if (childItem.IsExpanded)
                {
                    if (this.GetSelectedTreeViewItem(childItem, pScreen)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Moves the dragged component according to the item under the mouse, found by walking the
        /// hit element up the visual tree to its StiTreeViewItem. A drop on the dragged item itself
        /// or on one of its descendants is ignored, because their common ancestor is then the
        /// source. Both items must carry components.
        /// </summary>
        private void Drop()
        {
            var source = this.dragElement;

            var dependencyObject = this.tvReportTree.InputHitTest(Mouse.GetPosition(this.tvReportTree)) as DependencyObject;
            while (dependencyObject != null && !(dependencyObject is Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)) dependencyObject = VisualTreeHelper.GetParent(dependencyObject);

            Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem target = null;
            if (dependencyObject != null)
            {
                target = dependencyObject as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
            }

            if (target == null || source == null) return;

            var ancestor = source.FindCommonVisualAncestor(target) as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
            if (ancestor == source) return;

            var sourceComp = source.Tag as StiComponent;
            var destinationComp = target.Tag as StiComponent;

            if (sourceComp == null || destinationComp == null) return;

            // When the target may hold the source and is not already its parent, the source moves
            // into the target if the target is a container, otherwise into the target's parent.
            // Dialog forms accept only report controls, and report controls can go nowhere but
            // into a form.
            if (sourceComp != destinationComp && sourceComp.CanContainIn(destinationComp) && sourceComp.Parent != destinationComp)
            {
                if (destinationComp is Dialogs.StiForm)
                {
                    if (!(source.Tag is Dialogs.StiReportControl))
                    {
                        return;
                    }
                }
                else if (source.Tag is Dialogs.StiReportControl)
                {
                    return;
                }

                sourceComp.Parent.Components.Remove(sourceComp);
                StiComponent newParent = destinationComp is StiContainer ? destinationComp : destinationComp.Parent;
                (newParent as StiContainer).Components.Add(sourceComp);

                // A position outside the target's size is reset to 0: with a target 200 wide, a
                // Left of 250 becomes 0; negative values are reset as well.
                if (sourceComp.Left < 0 || sourceComp.Left > destinationComp.Width)
                    sourceComp.Left = 0;

                if (sourceComp.Top < 0 || sourceComp.Top > destinationComp.Height)
                    sourceComp.Top = 0;

                // The moved component becomes the only selection, and the designer is refreshed.
                this.Designer.Report.ResetSelection();
                sourceComp.Select();

                this.Designer.Refresh();
            }
            else if (destinationComp != null && sourceComp != destinationComp && !(destinationComp is StiContainer))
            {
                sourceComp.Parent.Components.Remove(sourceComp);
                var i = destinationComp.Parent.Components.IndexOf(destinationComp);
                if (i != -1)
                {
                    destinationComp.Parent.Components.Insert(i, sourceComp);

                    if (sourceComp.Parent != destinationComp.Parent)
                    {
                        if (sourceComp.Left < 0 || sourceComp.Left > destinationComp.Width)
                            sourceComp.Left = 0;

                        if (sourceComp.Top < 0 || sourceComp.Top > destinationComp.Height)
                            sourceComp.Top = 0;
                    }

                    this.Designer.Report.ResetSelection();
                    sourceComp.Select();

                    this.Designer.Refresh();
                }
            }
        }

        /// <summary>
        /// Drag state: isDown is set once a draggable item has been pressed and moved, and
        /// isDragging once the overlay exists; DragFinished clears both.
        /// </summary>
        bool isDown;
        bool isDragging;
        Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem dragElement;
        /// <summary>
        /// Canvas position of the dragged item when the drag began; unless the drag is cancelled,
        /// DragFinished adds the overlay offsets to it.
        /// </summary>
        double originalLeft;
        double originalTop;
        Point startPoint;

        /// <summary>
        /// Adorner placed over the dragged item for the length of a drag and shifted by DragMoved.
        /// </summary>
        private Animation.StiWpfSimpleAdorner overlayElement;

        /// <summary>
        /// Records the dragged item's starting Canvas position and adds the drag overlay to its
        /// adorner layer.
        /// </summary>
        private void DragStarted()
        {
            this.isDragging = true;

            this.originalLeft = Canvas.GetLeft(this.dragElement);
            this.originalTop = Canvas.GetTop(this.dragElement);

            overlayElement = new Animation.StiWpfSimpleAdorner(this.dragElement);

            var layer = AdornerLayer.GetAdornerLayer(this.dragElement);

            layer.Add(overlayElement);
        }

        /// <summary>
        /// Ends the drag, cancelled or not: releases mouse capture, keeps the dragged item
        /// selected, removes the overlay if a drag was running, and hides the drop arrow. Escape
        /// calls it with cancelled set to true; the Canvas position then stays as it was, and
        /// because isDown is cleared, the next button release does not drop.
        /// </summary>
        private void DragFinished(bool cancelled)
        {
            Mouse.Capture(null);
            this.dragElement.IsSelected = true;

            if (this.isDragging)
            { 
                var layer = AdornerLayer.GetAdornerLayer(this.overlayElement.AdornedElement);

                if (layer != null)
                    layer.Remove(this.overlayElement);

                if (!cancelled)
                {
                    Canvas.SetTop(this.dragElement, this.originalTop + overlayElement.TopOffset);
                    Canvas.SetLeft(this.dragElement, this.originalLeft + overlayElement.LeftOffset);
                }

                this.overlayElement = null;
            }

            this.isDragging = false;
            this.isDown = false;

            HideAnimationArrow();
        }

        /// <summary>
        /// Shifts the overlay so the grabbed point, startPoint, follows the mouse.
        /// </summary>
        private void DragMoved()
        {
            var point = Mouse.GetPosition(this.dragElement);

            this.overlayElement.SetOffsets(
                point.X - this.startPoint.X,
                point.Y - this.startPoint.Y);
        }

        /// <summary>
        /// Arrow adorner marking the current drop target, plus the item it is attached to; at most
        /// one arrow exists at a time.
        /// </summary>
        private Animation.StiWpfArrowsAdorner arrowAnimation = null;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem arrowAnimationItem = null;

        /// <summary>
        /// Shows the drop arrow on item and creates it again only when the target item changes; a
        /// null item hides it. isMirrow is passed as true when the target is the dragged item or
        /// lies inside it, where Drop does nothing.
        /// </summary>
        private void ShowAnimationArrow(Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem item)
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

                var ancestor = this.dragElement.FindCommonVisualAncestor(item) as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
                bool isMirrow = ancestor == this.dragElement;

                this.arrowAnimation = new Animation.StiWpfArrowsAdorner(item, isMirrow);

                var layer = AdornerLayer.GetAdornerLayer(this.arrowAnimationItem);
                layer.Add(this.arrowAnimation);
            }
        }

        /// <summary>
        /// Removes the arrow from its adorner layer, if there is one, and forgets the target item.
        /// </summary>
        private void HideAnimationArrow()
        {
            if (this.arrowAnimation != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(this.arrowAnimation.AdornedElement);

                if (layer != null)
                    layer.Remove(this.arrowAnimation);

                this.arrowAnimation = null;
            }

            this.arrowAnimationItem = null;
        }

        /// <summary>
        /// On a designer refresh, rebuilds the tree only if this panel is the active one; otherwise
        /// it marks the tree as stale for Activate.
        /// </summary>
        private void OnRefreshDesigner(object sender, EventArgs e)
        {
            if (StiWpfPanelService.ActiveService != this)
            {
                this.updatePanel = true;
                return;
            }

            this.ReportTreeBuild();
        }

        /// <summary>
        /// Passes a tree selection to the designer; it is ignored during a drag and while locked is
        /// set. Without Shift or Control held, the old selection is cleared, so those keys add to
        /// it. If the object is a page, or sits on a page other than the current one, the designer
        /// switches to that page tab and focus returns to the tree. Tab control refresh stays
        /// suppressed until the designer has been refreshed, notified and scrolled to the
        /// component.
        /// </summary>
        private void tvReportTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (isDragging) return;

            var item = e.NewValue as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;

            if (item != null && item.Tag != null && !locked)
            {
                locked = true;

                this.Designer.LockTabControlRefresh = true;

                if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == 0 &&
                    (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == 0)
                {
                    this.Report.ResetSelection();
                }

                var obj = item.Tag as IStiSelect;

                if (obj != null)
                {
                    obj.Select();

                    StiPage page = null;

                    if (obj is StiPage)
                    {
                        page = obj as StiPage;
                    }
                    else if (obj is StiComponent)
                    {
                        page = ((StiComponent)obj).Page;
                    }

                    if (page != null && this.Report.GetCurrentPage() != page)
                    {
                        this.Designer.SelectTabPage(page);
                        this.tvReportTree.Focus();

                        this.Report.CurrentPage = this.Report.Pages.IndexOf(page);
                    }
                }

                this.Designer.Refresh();
                this.Designer.InvokeSelectedObjectsChanged();

                var comp = item.Tag as StiComponent;

                if (comp != null)
                {
                    this.Designer.PageView.GetCurrentPageView().ScrollToSelectionCompoment(comp);
                }

                this.Designer.LockTabControlRefresh = false;

                locked = false;
            }
        }

        /// <summary>
        /// Delete saves an undo point, removes every selected component of the current page and
        /// queues the removed components for the designer update; Escape cancels a running drag.
        /// </summary>
        private void tvReportTree_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete && this.tvReportTree.SelectedItem is Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)
            {
                e.Handled = true;

                this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("Report", "Components"), true);

                var comps = new List<StiComponent>();
                this.Designer.Report.GetCurrentPage().RemoveAllSelected(ref comps);

                this.Designer.ComponentsToUpdate.AddRange(comps);
                this.Designer.Refresh();
                return;
            }

            if (e.Key == Key.Escape && isDragging)
            {
                e.Handled = true;
                this.DragFinished(true);
            }
        }

        /// <summary>
        /// Expand All and Collapse All apply to every node through the shared tree helper.
        /// </summary>
        private void ciExpandAll_Click(object sender, EventArgs e)
        {
            Stimulsoft.Report.Wpf.StiTreeViewHelper.ExpandAll(this.tvReportTree);
        }

        private void ciCollapseAll_Click(object sender, EventArgs e)
        {
            Stimulsoft.Report.Wpf.StiTreeViewHelper.CollapseAll(this.tvReportTree);
        }

        #endregion
    }

}
