/*
 * Presents a gauge's object model as a tree in a WPF designer and lets the user add, remove and
 * reorder its parts, with a property grid showing whichever node is selected. Build discards and
 * recreates every tree node from the gauge on each change, storing each model object in its node's
 * Tag, and restores the prior selection by comparing those objects by reference. The add, remove
 * and move handlers find the owning collection through the selected node's Tag or its parent
 * node's Tag, change the model, then call Build and reselect. The toolbar add menu and the tree's
 * context menu are both created on their first opening, and CheckState enables their items from
 * the selected node, recomputing only after a selection change has re-armed the per-menu flags.
 * The constructor must run InitializeComponent, take the gauge and property grid from the designer
 * window, and only then call Build.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Report.Gauge;
using System;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Gauge.Primitives;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base;
using Image = System.Windows.Controls.Image;
using UserControl = System.Windows.Controls.UserControl;


namespace Stimulsoft.Report.WpfDesign
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudGaugeControl : UserControl
    {
        #region Private class
        /// <summary>
        /// Flags computed by CheckState for the current selection and read by SetVisibleItems.
        /// Despite the names, they drive IsEnabled on the add items, not Visibility. A fresh
        /// instance has every flag false, so any add item that CheckState does not switch on ends
        /// up disabled.
        /// </summary>
        private class stateHelper
        {
            /// <summary>
            /// Set when a linear scale, a linear range or range list, or a gauge element that
            /// belongs on a linear scale is selected; it enables every linear element add item.
            /// </summary>
            public bool linearScaleVisible = false;
            /// <summary>
            /// Radial counterpart of linearScaleVisible; it enables every radial element add item,
            /// including the needle.
            /// </summary>
            public bool radialScaleVisible = false;
            /// <summary>
            /// Set only for a linear range or linear range list selection. It gates the single
            /// Linear Range add item, which needs a range list to append to.
            /// </summary>
            public bool linearRangeVisible = false;
            public bool radialRangeVisible = false;
            /// <summary>
            /// Set when a custom value, or a custom tick mark or label element itself, is selected;
            /// it enables Tick Custom Value.
            /// </summary>
            public bool tickCustomValueVisible = false;
            /// <summary>
            /// Set for a bar or one of its indicator range infos; it gates the Bar Range List item.
            /// </summary>
            public bool scaleRangeListVisible = false;
            /// <summary>
            /// Set for a state indicator or one of its filters; it gates the State Indicator Filter
            /// item.
            /// </summary>
            public bool stateIndicatorFilterVisible = false;
        }
        #endregion
        #region Fields
        /// <summary>
        /// One-shot flag for the context menu: SetVisibleItems recomputes the ci items only while
        /// this is true and clears it afterwards. CheckStatePropertyGrid sets it back to true on
        /// every selection change, so reopening the menu on the same node skips the work.
        /// </summary>
        private bool updateContextMenu = true;
        /// <summary>
        /// Same one-shot role for the toolbar add menu's mi items, re-armed by the same selection
        /// handler.
        /// </summary>
        private bool updateMenu = true;
        /// <summary>
        /// The gauge being edited, taken from the designer window in the constructor and also
        /// handed to gaugePanel for drawing. Build dereferences it at once, so it must be assigned
        /// before the first Build.
        /// </summary>
        internal StiGauge Gauge = null;
        /// <summary>
        /// Tag of the node that was selected when Build started. The Build helpers compare every
        /// model object against it by reference to decide which new node to reselect; Build resets
        /// it to null at the end so a later rebuild with no selection cannot match a stale object.
        /// </summary>
        private object lastSelectedObject = null;
        /// <summary>
        /// The newly created node whose Tag matched lastSelectedObject during the current Build
        /// pass; Build reads it to reselect and then clears it.
        /// </summary>
        private StiTreeViewItem selectedNode = null;
        #endregion

        #region Properties
        /// <summary>
        /// Property grid owned by the designer window. Its PropertyChanged event triggers Build,
        /// which refreshes labels such as range bounds and custom values that are baked into node
        /// headers.
        /// </summary>
        private StiPropertyGrid propertyGrid;
        #endregion

        #region Menu items
            /// <summary>
            /// Toolbar add menu entries. They stay null until CreateMenu runs on the first opening
            /// of miAddNewItem.
            /// </summary>
            private StiMenuItem miAddRadialScale;
        private StiMenuItem miAddLinearScale;
        private StiMenuItem miAddRadialTickMarkMajor;
        private StiMenuItem miAddRadialTickMarkMinor;
        private StiMenuItem miAddRadialTickMarkCustom;
        private StiMenuItem miAddRadialTickLabelMajor;
        private StiMenuItem miAddRadialTickLabelMinor;
        private StiMenuItem miAddRadialTickLabelCustom;
        private StiMenuItem miAddRadialRangeList;
        private StiMenuItem miAddRadialBar;
        private StiMenuItem miAddRadialMarker;
        private StiMenuItem miAddNeedle;
        private StiMenuItem miGroupRadialScale;
        private StiMenuItem miGroupLinearScale;
        private StiMenuItem miAddRadialStateIndicator;
        private StiMenuItem miAddLinearTickMarkMajor;
        private StiMenuItem miAddLinearTickMarkMinor;
        private StiMenuItem miAddLinearTickMarkCustom;
        private StiMenuItem miAddLinearTickLabelMajor;
        private StiMenuItem miAddLinearTickLabelMinor;
        private StiMenuItem miAddLinearTickLabelCustom;
        private StiMenuItem miAddLinearRangeList;
        private StiMenuItem miAddLinearBar;
        private StiMenuItem miAddLinearMarker;
        private StiMenuItem miAddLinearStateIndicator;
        private StiMenuItem miAddRadialRange;
        private StiMenuItem miAddLinearRange;
        private StiMenuItem miAddTickCustomValue;
        private StiMenuItem miAddStateIndicatorFilter;
        private StiMenuItem miAddBarRangeList;



        #endregion

        #region Context menu items
        /// <summary>
        /// Context menu counterparts of the mi items, created by CreateContextMenu the first time
        /// treeViewContextMenu opens while it is still empty.
        /// </summary>
        private StiMenuItem ciAddRadialScale;
        private StiMenuItem ciAddRadialTickMarkMajor;
        private StiMenuItem ciAddRadialTickMarkMinor;
        private StiMenuItem ciAddRadialTickMarkCustom;
        private StiMenuItem ciAddRadialTickLabelMajor;
        private StiMenuItem ciAddRadialTickLabelMinor;
        private StiMenuItem ciAddRadialTickLabelCustom;
        private StiMenuItem ciAddRadialRangeList;
        private StiMenuItem ciAddRadialBar;
        private StiMenuItem ciAddRadialMarker;
        private StiMenuItem ciAddNeedle;
        private StiMenuItem ciAddRadialStateIndicator;
        private StiMenuItem ciGroupRadialScale;
        private StiMenuItem ciGroupLinearScale;
        private StiMenuItem ciAddTickCustomValue;
        private StiMenuItem ciAddStateIndicatorFilter;
        private StiMenuItem ciAddBarRangeList;
        private StiMenuItem ciAddLinearScale;
        private StiMenuItem ciAddLinearTickMarkMajor;
        private StiMenuItem ciAddLinearTickMarkMinor;
        private StiMenuItem ciAddLinearTickMarkCustom;
        private StiMenuItem ciAddLinearTickLabelMajor;
        private StiMenuItem ciAddLinearTickLabelMinor;
        private StiMenuItem ciAddLinearTickLabelCustom;
        private StiMenuItem ciAddLinearRangeList;
        private StiMenuItem ciAddLinearBar;
        private StiMenuItem ciAddLinearMarker;
        private StiMenuItem ciAddLinearStateIndicator;
        private StiMenuItem ciAddRadialRange;
        private StiMenuItem ciAddLinearRange;
        #endregion

        #region Methods
        /// <summary>
        /// Only these fixed controls get localized text; every menu header built in CreateMenu and
        /// CreateContextMenu and every tree label is a literal English string.
        /// </summary>
        private void Localize()
        {
            textAddNewItem.Text = Base.Localization.StiLocalization.Get("Gauge", "AddNewItem");
            miAddNewItem.ToolTip = Base.Localization.StiLocalization.Get("Gauge", "AddNewItem");
            btRemoveItem.ToolTip = Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "Delete");
            btMoveUp.ToolTip = Base.Localization.StiLocalization.Get("Chart", "MoveSeriesUp");
            btMoveDown.ToolTip = Base.Localization.StiLocalization.Get("Chart", "MoveSeriesDown");
        }


        /// <summary>
        /// Builds a node header as a horizontal StackPanel holding the icon and then the text.
        /// GetTreeViewItem depends on this exact nesting (a TextBlock or Image inside a StackPanel
        /// whose parent is the node) to map a mouse hit back to a node, so changing the layout here
        /// breaks right-click selection.
        /// </summary>
        private StackPanel CreateTreeViewItemContent(string text, Base.StiScaleImage scaleImage)
        {
            var treeItemText = new TextBlock { Text = text };

            var treeItemImage = StiControlsWpfImages.ToImage(scaleImage);
            // A 3-unit right margin separates the icon from the label.
            treeItemImage.Margin = new Thickness(0, 0, 3, 0);

            var stackPanel = new StackPanel { Orientation = Orientation.Horizontal };
            stackPanel.Children.Add(treeItemImage);
            stackPanel.Children.Add(treeItemText);

            return stackPanel;
        }


        /// <summary>
        /// Rebuilds the whole tree from Gauge. Each node's Tag is its model object: the gauge at
        /// the root, scales beneath it, then elements, then ranges, custom values, bar range infos
        /// and state indicator filters as leaves. Selection survives the rebuild only because the
        /// selected Tag is saved first and the helpers match the new nodes against it.
        /// </summary>
        internal void Build()
        {
            // Save the selected model object now; Items.Clear below discards the nodes that hold
            // it.
            if (tvGauge.SelectedItem != null)
            {
                this.lastSelectedObject = (tvGauge.SelectedItem as StiTreeViewItem).Tag;
            }

            // BeginInit and EndInit bracket the clear and repopulate so the tree treats them as
            // one batch of changes.
            this.tvGauge.BeginInit();
            this.tvGauge.Items.Clear();

            StiTreeViewItem rootNode = new StiTreeViewItem();
            // The root shows the gauge's Name and carries the gauge itself as Tag, which is how
            // the handlers recognise the root and refuse to remove or move it.
            rootNode.Header = CreateTreeViewItemContent(Gauge.Name, StiDesignerWpfImages.Gauge.GaugeComponent());
            rootNode.Tag = Gauge;

            #region Scales
            // Scales are dispatched on StiLinearScale only; every other scale type goes down the
            // radial branch.
            foreach (StiScaleBase scale in Gauge.Scales)
            {
                StiTreeViewItem scaleNode;
                if (scale is StiLinearScale)
                {
                    scaleNode = new StiTreeViewItem();
                    scaleNode.Header = CreateTreeViewItemContent("LinearScale", StiDesignerWpfImages.Gauge.LinearScale());

                    // The element children are added before the scale's own Tag and selection
                    // check, so a selected element is matched inside the helper.
                    BuildLinearScale(scale as StiLinearScale, scaleNode);
                }
                else
                {
                    scaleNode = new StiTreeViewItem();
                    scaleNode.Header = CreateTreeViewItemContent("RadialScale", StiDesignerWpfImages.Gauge.RadialScale());

                    BuildRadialScale(scale as StiRadialScale, scaleNode);
                }
                // The Tag is what every handler reads to get the model object back from a node.
                scaleNode.Tag = scale;

                rootNode.Items.Add(scaleNode);

                // lastSelectedObject is typed object, so == compares references: only the same
                // instance matches, never an equal copy.
                if (this.lastSelectedObject == scale) selectedNode = scaleNode;
            }
            #endregion

            this.tvGauge.Items.Add(rootNode);

            // Every level is expanded after each rebuild, because the recreated nodes would
            // otherwise start collapsed.
            StiTreeViewHelper.ExpandAll(tvGauge.Items);

            // If the previous selection is gone, for instance after a delete, or nothing was
            // selected, the root is selected so some node is selected after every rebuild. Callers
            // that want a particular node call SelectedNodeByTag after Build, which overrides this
            // choice.
            if (this.selectedNode == null)
                (this.tvGauge.Items[0] as StiTreeViewItem).IsSelected = true;
            else 
                this.selectedNode.IsSelected = true;

            this.tvGauge.EndInit();
            // The gauge preview is redrawn together with the tree so both reflect the same model
            // state.
            this.gaugePanel.InvalidateVisual();

            this.lastSelectedObject = null;
            this.selectedNode = null;
        }

        /// <summary>
        /// Adds one child node per item of a linear scale, choosing label and icon by the element's
        /// runtime type; custom tick marks and labels, range lists, bars and state indicators also
        /// get their own children through the matching helper. An element of a type not tested here
        /// gets no node, so it is neither shown nor selectable in the tree.
        /// </summary>
        private void BuildLinearScale(StiLinearScale scale, StiTreeViewItem scaleNode)
        {
            foreach (StiGaugeElement element in scale.Items)
            {
                StiTreeViewItem elementNode = null;
                if (element is StiLinearTickMarkMajor)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("TickMarkMajor", StiDesignerWpfImages.Gauge.LinearTickMarkMajor());
                }
                else if (element is StiLinearTickMarkMinor)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("TickMarkMinor", StiDesignerWpfImages.Gauge.LinearTickMarkMinor());
                }
                else if (element is StiLinearTickMarkCustom)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("TickMarkCustom", StiDesignerWpfImages.Gauge.LinearTickMarkCustom());
                    // Custom tick marks and custom tick labels share BuildTickCustom through
                    // IStiTickCustom, which exposes their Values list.
                    BuildTickCustom(element as Gauge.Primitives.IStiTickCustom, elementNode);
                }
                else if (element is StiLinearTickLabelMajor)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("TickLabelMajor", StiDesignerWpfImages.Gauge.LinearTickLabelMajor());
                }
                else if (element is StiLinearTickLabelMinor)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("TickLabelMinor", StiDesignerWpfImages.Gauge.LinearTickLabelMinor());
                }
                else if (element is StiLinearTickLabelCustom)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("TickLabelCustom", StiDesignerWpfImages.Gauge.LinearTickLabelCustom());
                    BuildTickCustom(element as Gauge.Primitives.IStiTickCustom, elementNode);
                }
                else if (element is StiLinearRangeList)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("RangeList", StiDesignerWpfImages.Gauge.LinearRangeList());
                    BuildLinearRangeList(element as StiLinearRangeList, elementNode);
                }
                else if (element is StiLinearBar)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("LinearBar", StiDesignerWpfImages.Gauge.LinearBar());
                    // Bars get one child per indicator range info through BuildBar, which takes
                    // the shared StiBarBase.
                    BuildBar(element as StiBarBase, elementNode);
                }
                else if (element is StiLinearMarker)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("LinearMarker", StiDesignerWpfImages.Gauge.LinearMaker());
                }
                else if (element is StiStateIndicator)
                {
                    elementNode = new StiTreeViewItem();
                    // StiStateIndicator is one class used under both scale kinds; only the icon
                    // differs from the radial branch.
                    elementNode.Header = CreateTreeViewItemContent("StateIndicator", StiDesignerWpfImages.Gauge.LinearStateIndicator());
                    BuildIndicatorState(element as StiStateIndicator, elementNode);
                }

                // Tag, parenting and selection matching happen only for recognised elements.
                if (elementNode != null)
                {
                    elementNode.Tag = element;

                    scaleNode.Items.Add(elementNode);

                    if (this.lastSelectedObject == element) selectedNode = elementNode;
                }
            }
        }

        /// <summary>
        /// Radial counterpart of BuildLinearScale, with the extra needle case and radial icons; an
        /// element of an untested type likewise gets no node.
        /// </summary>
        private void BuildRadialScale(StiRadialScale scale, StiTreeViewItem scaleNode)
        {
            foreach (StiGaugeElement element in scale.Items)
            {
                StiTreeViewItem elementNode = null;
                if (element is StiRadialTickMarkMajor)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("TickMarkMajor", StiDesignerWpfImages.Gauge.RadialTickMarkMajor());
                }
                else if (element is StiRadialTickMarkMinor)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("TickMarkMinor", StiDesignerWpfImages.Gauge.RadialTickMarkMinor());
                }
                else if (element is StiRadialTickMarkCustom)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("TickMarkCustom", StiDesignerWpfImages.Gauge.RadialTickMarkCustom());
                    BuildTickCustom(element as Gauge.Primitives.IStiTickCustom, elementNode);
                }
                else if (element is StiRadialTickLabelMajor)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("TickLabelMajor", StiDesignerWpfImages.Gauge.RadialTickLabelMajor());
                }
                else if (element is StiRadialTickLabelMinor)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("TickLabelMinor", StiDesignerWpfImages.Gauge.RadialTickLabelMinor());
                }
                else if (element is StiRadialTickLabelCustom)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("TickLabelCustom", StiDesignerWpfImages.Gauge.RadialTickLabelCustom());
                    BuildTickCustom(element as Gauge.Primitives.IStiTickCustom, elementNode);
                }
                else if (element is StiRadialRangeList)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("RangeList", StiDesignerWpfImages.Gauge.RadialRangeList());
                    // Radial range lists get their ranges as children, mirroring the linear case.
                    BuildRadialRangeList(element as StiRadialRangeList, elementNode);
                }
                else if (element is StiRadialBar)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("RadialBar", StiDesignerWpfImages.Gauge.RadialBar());
                    BuildBar(element as StiBarBase, elementNode);
                }
                else if (element is StiRadialMarker)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("RadialMarker", StiDesignerWpfImages.Gauge.RadialMarker());
                }
                else if (element is StiNeedle)
                {
                    elementNode = new StiTreeViewItem();
                    // The needle has no child items, so no helper is called for it.
                    elementNode.Header = CreateTreeViewItemContent("Needle", StiDesignerWpfImages.Gauge.Needle());
                }
                else if (element is StiStateIndicator)
                {
                    elementNode = new StiTreeViewItem();
                    elementNode.Header = CreateTreeViewItemContent("StateIndicator", StiDesignerWpfImages.Gauge.RadialStateIndicator());
                    BuildIndicatorState(element as StiStateIndicator, elementNode);
                }

                if (elementNode != null)
                {
                    elementNode.Tag = element;

                    scaleNode.Items.Add(elementNode);

                    if (this.lastSelectedObject == element) selectedNode = elementNode;
                }
            }
        }

        /// <summary>
        /// One leaf per range, labelled from its current bounds: a range with StartValue 0 and
        /// EndValue 50 reads "Range: 0-50". The label is a snapshot, so it changes only when Build
        /// runs again, which PropertyGrid_PropertyValueChanged does after every edit.
        /// </summary>
        private void BuildLinearRangeList(StiLinearRangeList rangeList, StiTreeViewItem rangeListNode)
        {
            foreach (StiLinearRange range in rangeList.Ranges)
            {
                StiTreeViewItem rangeNode = new StiTreeViewItem();
                rangeNode.Header = CreateTreeViewItemContent(string.Format("Range: {0}-{1}", range.StartValue, range.EndValue), StiDesignerWpfImages.Gauge.LinearRange());
                rangeNode.Tag = range;

                rangeListNode.Items.Add(rangeNode);

                if (this.lastSelectedObject == range) selectedNode = rangeNode;
            }
        }

        /// <summary>
        /// Same as BuildLinearRangeList, with the radial range icon.
        /// </summary>
        private void BuildRadialRangeList(StiRadialRangeList rangeList, StiTreeViewItem rangeListNode)
        {
            foreach (StiRadialRange range in rangeList.Ranges)
            {
                StiTreeViewItem rangeNode = new StiTreeViewItem();
                rangeNode.Header = CreateTreeViewItemContent(string.Format("Range: {0}-{1}", range.StartValue, range.EndValue), StiDesignerWpfImages.Gauge.RadialRange());
                rangeNode.Tag = range;

                rangeListNode.Items.Add(rangeNode);

                if (this.lastSelectedObject == range) selectedNode = rangeNode;
            }
        }

        /// <summary>
        /// Lists the values of a custom tick mark or label; a value whose LocalizedName is X and
        /// whose Value is 25 is labelled "X: Value=25". rootNode here is the element's node, not
        /// the tree root.
        /// </summary>
        private void BuildTickCustom(IStiTickCustom tickCustom, StiTreeViewItem rootNode)
        {
            foreach (StiCustomValueBase customValue in tickCustom.Values)
            {
                StiTreeViewItem valueNode = new StiTreeViewItem();
                valueNode.Header = CreateTreeViewItemContent(string.Format("{0}: Value={1}", customValue.LocalizedName, customValue.Value), StiDesignerWpfImages.Gauge.TickCustomValue());
                valueNode.Tag = customValue;

                rootNode.Items.Add(valueNode);

                if (this.lastSelectedObject == customValue) selectedNode = valueNode;
            }
        }

        /// <summary>
        /// One leaf per indicator range info in the bar's RangeList, labelled "IndicatorRangeInfo:
        /// Value=" followed by the value's ToString text.
        /// </summary>
        private void BuildBar(StiBarBase bar, StiTreeViewItem rootNode)
        {
            foreach (StiIndicatorRangeInfo rinfo in bar.RangeList)
            {
                StiTreeViewItem rinfoNode = new StiTreeViewItem();
                rinfoNode.Header = CreateTreeViewItemContent("IndicatorRangeInfo: Value=" + rinfo.Value.ToString(), StiDesignerWpfImages.Gauge.BarRangeList());
                rinfoNode.Tag = rinfo;

                rootNode.Items.Add(rinfoNode);

                if (this.lastSelectedObject == rinfo) selectedNode = rinfoNode;
            }
        }

        /// <summary>
        /// One leaf per filter, labelled with whatever the filter's ToString returns.
        /// </summary>
        private void BuildIndicatorState(StiStateIndicator indicator, StiTreeViewItem rootNode)
        {
            foreach (StiStateIndicatorFilter filter in indicator.Filters)
            {
                StiTreeViewItem filterNode = new StiTreeViewItem();
                filterNode.Header = CreateTreeViewItemContent(filter.ToString(), StiDesignerWpfImages.Gauge.StateIndicatorFilter());
                filterNode.Tag = filter;

                rootNode.Items.Add(filterNode);

                if (this.lastSelectedObject == filter) selectedNode = filterNode;
            }
        }

        /// <summary>
        /// Depth-first, pre-order search for the first node whose Tag is the same instance as tag;
        /// it selects that node and returns true so every recursion level stops at once. When
        /// nothing matches it returns false and leaves the current selection alone.
        /// </summary>
        private bool SelectedNodeByTag(ItemCollection nodes, object tag)
        {
            foreach (StiTreeViewItem item in nodes)
            {
                if (item.Tag == tag)
                {
                    item.IsSelected = true;
                    return true;
                }
                else
                {
                    // Only nodes with children are descended into; leaves are covered by the Tag
                    // test above.
                    if (item.Items.Count > 0)
                    {
                        if (SelectedNodeByTag(item.Items, tag))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Enables the move buttons from the selected item's position in the collection that owns
        /// it: up needs a predecessor, down needs a successor. For a list of 3, index 0 gives down
        /// only, index 2 up only, index 1 both; a one-item list disables both. Custom values and
        /// filters find their owner through the parent tree node's Tag, while scales, ranges and
        /// other gauge elements use their own Gauge, RangeList or Scale reference.
        /// </summary>
        private void CheckStateMoveButtons(object tag)
        {
            bool moveUp = false;
            bool moveDown = false;

            // Scales are tested first and the StiGaugeElement branch comes last, so that branch
            // only handles elements none of the earlier tests claimed.
            if (tag is StiScaleBase)
            {
                StiScaleBase scale = tag as StiScaleBase;
                // The count test comes first, so a lone scale leaves both flags false without
                // looking up its index.
                if (scale.Gauge.Scales.Count > 1)
                {
                    int index = scale.Gauge.Scales.IndexOf(scale);
                    if (index != 0) moveUp = true;
                    if (index != scale.Gauge.Scales.Count - 1) moveDown = true;
                }
            }
            else if (tag is StiRadialTickMarkCustomValue)
            {
                StiRadialTickMarkCustomValue value = tag as StiRadialTickMarkCustomValue;
                // The owning custom tick mark is read from the parent node's Tag, which Build set
                // to the element holding this value.
                StiRadialTickMarkCustom tickMark = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiRadialTickMarkCustom;
                if (tickMark.Values.Count > 1)
                {
                    int index = tickMark.Values.IndexOf(value);
                    if (index != 0) moveUp = true;
                    if (index != tickMark.Values.Count - 1) moveDown = true;
                }
            }
            else if (tag is StiLinearTickMarkCustomValue)
            {
                StiLinearTickMarkCustomValue value = tag as StiLinearTickMarkCustomValue;
                StiLinearTickMarkCustom tickMark = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiLinearTickMarkCustom;
                if (tickMark.Values.Count > 1)
                {
                    int index = tickMark.Values.IndexOf(value);
                    if (index != 0) moveUp = true;
                    if (index != tickMark.Values.Count - 1) moveDown = true;
                }
            }
            else if (tag is StiRadialTickLabelCustomValue)
            {
                StiRadialTickLabelCustomValue value = tag as StiRadialTickLabelCustomValue;
                StiRadialTickLabelCustom tickLabel = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiRadialTickLabelCustom;
                if (tickLabel.Values.Count > 1)
                {
                    int index = tickLabel.Values.IndexOf(value);
                    if (index != 0) moveUp = true;
                    if (index != tickLabel.Values.Count - 1) moveDown = true;
                }
            }
            else if (tag is StiLinearTickLabelCustomValue)
            {
                StiLinearTickLabelCustomValue value = tag as StiLinearTickLabelCustomValue;
                StiLinearTickLabelCustom tickLabel = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiLinearTickLabelCustom;
                if (tickLabel.Values.Count > 1)
                {
                    int index = tickLabel.Values.IndexOf(value);
                    if (index != 0) moveUp = true;
                    if (index != tickLabel.Values.Count - 1) moveDown = true;
                }
            }
            else if (tag is StiStateIndicatorFilter)
            {
                StiStateIndicatorFilter filter = tag as StiStateIndicatorFilter;
                // The owning indicator comes from the parent node, since the filter is reached
                // here only through the tree.
                StiStateIndicator indicator = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiStateIndicator;
                if (indicator.Filters.Count > 1)
                {
                    int index = indicator.Filters.IndexOf(filter);
                    if (index != 0) moveUp = true;
                    if (index != indicator.Filters.Count - 1) moveDown = true;
                }
            }
            else if (tag is StiRangeBase)
            {
                // Ranges reach their list through RangeList, so no tree walk is needed.
                StiRangeBase range = tag as StiRangeBase;
                if (range.RangeList.Ranges.Count > 1)
                {
                    int index = range.RangeList.Ranges.IndexOf(range);
                    if (index != 0) moveUp = true;
                    if (index != range.RangeList.Ranges.Count - 1) moveDown = true;
                }
            }
            else if (tag is StiGaugeElement)
            {
                // Remaining gauge elements are ordered within their scale's Items, reached through
                // the element's Scale.
                StiGaugeElement element = tag as StiGaugeElement;
                if (element.Scale.Items.Count > 1)
                {
                    int index = element.Scale.Items.IndexOf(element);
                    if (index != 0) moveUp = true;
                    if (index != element.Scale.Items.Count - 1) moveDown = true;
                }
            }

            // A tag matching no branch leaves both flags false, so both buttons are disabled.
            btMoveUp.IsEnabled = moveUp;
            btMoveDown.IsEnabled = moveDown;
        }

        /// <summary>
        /// Derives which add commands make sense for the selection and passes the result to
        /// SetVisibleItems; checkContextMenu picks the ci set (true) or the mi set (false). With
        /// nothing selected, every flag stays false.
        /// </summary>
        private void CheckState(bool checkContextMenu)
        {
            stateHelper state = new stateHelper();

            StiTreeViewItem selectedItem = tvGauge.SelectedItem as StiTreeViewItem;
            if (selectedItem != null)
            {
                object tag = selectedItem.Tag;
                // For a child item, or a custom tick element itself, the add-child flag is set and
                // selectedItem moves to the parent node, so the parent lookup in the last branch
                // below starts one level higher. tag itself is not changed.
                if (tag is StiCustomValueBase || tag is IStiTickCustom)
                {
                    state.tickCustomValueVisible = true;
                    selectedItem = selectedItem.Parent as StiTreeViewItem;
                }
                else if (tag is StiIndicatorRangeInfo)
                {
                    state.scaleRangeListVisible = true;
                    selectedItem = selectedItem.Parent as StiTreeViewItem;
                }
                else if (tag is StiStateIndicatorFilter)
                {
                    state.stateIndicatorFilterVisible = true;
                    selectedItem = selectedItem.Parent as StiTreeViewItem;
                }

                // A selected scale enables the elements of its own kind only; the add handlers do
                // not check the kind themselves, so this enabling is what keeps linear elements
                // off radial scales and the reverse.
                if (tag is StiLinearScale)
                {
                    state.linearScaleVisible = true;
                }
                else if (tag is StiRadialScale)
                {
                    state.radialScaleVisible = true;
                }
                else if (tag is StiLinearRange || tag is StiLinearRangeList)
                {
                    // A range list or one of its ranges enables the range item of the same kind
                    // along with that kind's scale-level items.
                    state.linearScaleVisible = true;
                    state.linearRangeVisible = true;
                }
                else if (tag is StiRadialRange || tag is StiRadialRangeList)
                {
                    state.radialScaleVisible = true;
                    state.radialRangeVisible = true;
                }
                else
                {
                    // For any other gauge element, ElementType decides the kind; an element
                    // reporting neither Linear nor Radial falls back to the Tag of the parent
                    // node, which for a direct child of a scale is that scale.
                    StiGaugeElement element = tag as StiGaugeElement;
                    if (element != null)
                    {
                        if (element.ElementType == StiGaugeElemenType.Linear)
                            state.linearScaleVisible = true;
                        else if (element.ElementType == StiGaugeElemenType.Radial)
                            state.radialScaleVisible = true;
                        else if (((selectedItem.Parent as StiTreeViewItem).Tag is StiLinearScale))
                            state.linearScaleVisible = true;
                        else if (((selectedItem.Parent as StiTreeViewItem).Tag is StiRadialScale))
                            state.radialScaleVisible = true;
                    }
                }

                // These two checks are separate ifs rather than part of the chain above, so a bar
                // or state indicator keeps the scale flags already set.
                if (tag is StiBarBase)
                {
                    state.scaleRangeListVisible = true;
                }

                if (tag is StiStateIndicator)
                {
                    state.stateIndicatorFilterVisible = true;
                }
            }

            SetVisibleItems(state, checkContextMenu);
        }

        /// <summary>
        /// Copies the flags onto one menu's items. The scale add items and the group headers are
        /// never touched here, so adding a scale stays enabled whatever is selected. Each half runs
        /// at most once per selection: its flag check returns early until CheckStatePropertyGrid
        /// re-arms it.
        /// </summary>
        private void SetVisibleItems(stateHelper state, bool checkContextMenu)
        {
            if (checkContextMenu)
            {
                if (!updateContextMenu)
                    return;

                updateContextMenu = false;
                ciAddRadialTickMarkMajor.IsEnabled = state.radialScaleVisible;
                ciAddRadialTickMarkMinor.IsEnabled = state.radialScaleVisible;
                ciAddRadialTickMarkCustom.IsEnabled = state.radialScaleVisible;
                ciAddRadialTickLabelMajor.IsEnabled = state.radialScaleVisible;
                ciAddRadialTickLabelMinor.IsEnabled = state.radialScaleVisible;
                ciAddRadialTickLabelCustom.IsEnabled = state.radialScaleVisible;
                ciAddRadialRangeList.IsEnabled = state.radialScaleVisible;
                ciAddRadialBar.IsEnabled = state.radialScaleVisible;
                ciAddRadialMarker.IsEnabled = state.radialScaleVisible;
                ciAddNeedle.IsEnabled = state.radialScaleVisible;
                ciAddRadialStateIndicator.IsEnabled = state.radialScaleVisible;

                // Radial Range follows its own flag because it needs a radial range list, not only
                // a radial scale.
                ciAddRadialRange.IsEnabled = state.radialRangeVisible;

                ciAddLinearTickMarkMajor.IsEnabled = state.linearScaleVisible;
                ciAddLinearTickMarkMinor.IsEnabled = state.linearScaleVisible;
                ciAddLinearTickMarkCustom.IsEnabled = state.linearScaleVisible;
                ciAddLinearTickLabelMajor.IsEnabled = state.linearScaleVisible;
                ciAddLinearTickLabelMinor.IsEnabled = state.linearScaleVisible;
                ciAddLinearTickLabelCustom.IsEnabled = state.linearScaleVisible;
                ciAddLinearRangeList.IsEnabled = state.linearScaleVisible;
                ciAddLinearBar.IsEnabled = state.linearScaleVisible;
                ciAddLinearMarker.IsEnabled = state.linearScaleVisible;
                ciAddLinearStateIndicator.IsEnabled = state.linearScaleVisible;

                ciAddLinearRange.IsEnabled = state.linearRangeVisible;

                // Tick Custom Value, the filter item and the bar range item each follow their own
                // flag, so they can be enabled alongside scale items, for example while a bar is
                // selected.
                ciAddTickCustomValue.IsEnabled = state.tickCustomValueVisible;

                ciAddStateIndicatorFilter.IsEnabled = state.stateIndicatorFilterVisible;

                ciAddBarRangeList.IsEnabled = state.scaleRangeListVisible;
            }
            else
            {
                // Same one-shot guard for the toolbar menu.
                if (!updateMenu)
                    return;

                updateMenu = false;

                miAddRadialTickMarkMajor.IsEnabled = state.radialScaleVisible;
                miAddRadialTickMarkMinor.IsEnabled = state.radialScaleVisible;
                miAddRadialTickMarkCustom.IsEnabled = state.radialScaleVisible;
                miAddRadialTickLabelMajor.IsEnabled = state.radialScaleVisible;
                miAddRadialTickLabelMinor.IsEnabled = state.radialScaleVisible;
                miAddRadialTickLabelCustom.IsEnabled = state.radialScaleVisible;
                miAddRadialRangeList.IsEnabled = state.radialScaleVisible;
                miAddRadialBar.IsEnabled = state.radialScaleVisible;
                miAddRadialMarker.IsEnabled = state.radialScaleVisible;
                miAddNeedle.IsEnabled = state.radialScaleVisible;
                miAddRadialStateIndicator.IsEnabled = state.radialScaleVisible;

                miAddRadialRange.IsEnabled = state.radialRangeVisible;

                miAddLinearTickMarkMajor.IsEnabled = state.linearScaleVisible;
                miAddLinearTickMarkMinor.IsEnabled = state.linearScaleVisible;
                miAddLinearTickMarkCustom.IsEnabled = state.linearScaleVisible;
                miAddLinearTickLabelMajor.IsEnabled = state.linearScaleVisible;
                miAddLinearTickLabelMinor.IsEnabled = state.linearScaleVisible;
                miAddLinearTickLabelCustom.IsEnabled = state.linearScaleVisible;
                miAddLinearRangeList.IsEnabled = state.linearScaleVisible;
                miAddLinearBar.IsEnabled = state.linearScaleVisible;
                miAddLinearMarker.IsEnabled = state.linearScaleVisible;
                miAddLinearStateIndicator.IsEnabled = state.linearScaleVisible;

                miAddLinearRange.IsEnabled = state.linearRangeVisible;

                miAddTickCustomValue.IsEnabled = state.tickCustomValueVisible;

                miAddStateIndicatorFilter.IsEnabled = state.stateIndicatorFilterVisible;

                miAddBarRangeList.IsEnabled = state.scaleRangeListVisible;
            }
        }
        #endregion

        #region Methods.ScaleProcessing
        /// <summary>
        /// Appends the scale to the end of Gauge.Scales, rebuilds, and then selects the new scale's
        /// node, overriding the selection Build restored.
        /// </summary>
        private void AddNewScale(StiScaleBase scale, Type type)
        {
            this.Gauge.Scales.Add(scale);
            this.Build();
            this.SelectedNodeByTag(this.tvGauge.Items, scale);
        }

        /// <summary>
        /// The target scale is the selected node's Tag if that is a scale, otherwise its parent
        /// node's Tag if that is a scale; any deeper selection leaves scale null and nothing is
        /// added. The element is appended at the end of the scale's Items whichever child was
        /// selected.
        /// </summary>
        private void AddNewGaugeElement(StiGaugeElement element, Type type)
        {
            StiScaleBase scale = null;

            if ((tvGauge.SelectedItem as StiTreeViewItem).Tag is StiScaleBase)
                scale = (tvGauge.SelectedItem as StiTreeViewItem).Tag as StiScaleBase;
            else if (((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag is StiScaleBase)
                scale = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiScaleBase;

            if (scale != null)
            {
                scale.Items.Add(element);
                Build();
            }

            // When nothing was added the search finds no match and the current selection is left
            // as it is.
            this.SelectedNodeByTag(this.tvGauge.Items, element);
        }

        /// <summary>
        /// Same resolution as AddNewGaugeElement, one level lower: the target is the selected range
        /// list or the list owning the selected range, and the new range goes to the end of Ranges.
        /// </summary>
        private void AddNewRange(StiRangeBase rangeBase)
        {
            StiScaleRangeList rangeList = null;

            if (((tvGauge.SelectedItem as StiTreeViewItem).Tag is StiScaleRangeList))
                rangeList = (tvGauge.SelectedItem as StiTreeViewItem).Tag as StiScaleRangeList;
            else if ((((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag is StiScaleRangeList))
                rangeList = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiScaleRangeList;

            if (rangeList != null)
            {
                rangeList.Ranges.Add(rangeBase);
                Build();
            }

            this.SelectedNodeByTag(this.tvGauge.Items, rangeBase);
        }

        /// <summary>
        /// Chooses the value class from the selected custom tick element or from a selected sibling
        /// value, so a linear tick label gets a StiLinearTickLabelCustomValue and so on. When a
        /// value is selected, its parent node's element becomes the owner, and the new value is
        /// appended at the end rather than after the selection.
        /// </summary>
        private void AddNewTickCustomValue()
        {
            StiCustomValueBase value = null;

            object tag = (tvGauge.SelectedItem as StiTreeViewItem).Tag;
            if (tag is StiCustomValueBase || tag is IStiTickCustom)
            {
                if ((tag is StiLinearTickLabelCustomValue || tag is StiLinearTickLabelCustom))
                    value = new StiLinearTickLabelCustomValue();
                else if ((tag is StiLinearTickMarkCustomValue || tag is StiLinearTickMarkCustom))
                    value = new StiLinearTickMarkCustomValue();
                else if ((tag is StiRadialTickLabelCustomValue || tag is StiRadialTickLabelCustom))
                    value = new StiRadialTickLabelCustomValue();
                else if ((tag is StiRadialTickMarkCustomValue || tag is StiRadialTickMarkCustom))
                    value = new StiRadialTickMarkCustomValue();

                // tag switches to the owning element only after the value class was chosen from
                // the original selection.
                if (tag is StiCustomValueBase)
                {
                    tag = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag;
                }

                ((IStiTickCustom)tag).Values.Add(value);
                Build();

                this.SelectedNodeByTag(this.tvGauge.Items, value);
            }
        }

        /// <summary>
        /// Radial bars and radial range infos get a StiRadialIndicatorRangeInfo; every other bar or
        /// info gets a linear one. A selected range info defers to its parent bar, and the new info
        /// is appended to that bar's RangeList.
        /// </summary>
        private void AddNewBarRangeList()
        {
            StiIndicatorRangeInfo rinfo = null;

            object tag = (tvGauge.SelectedItem as StiTreeViewItem).Tag;
            if (tag is StiBarBase || tag is StiIndicatorRangeInfo)
            {
                if ((tag is StiRadialBar || tag is StiRadialIndicatorRangeInfo))
                    rinfo = new StiRadialIndicatorRangeInfo();
                else
                    rinfo = new StiLinearIndicatorRangeInfo();

                if (tag is StiIndicatorRangeInfo)
                    tag = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag;

                ((StiBarBase)tag).RangeList.Add(rinfo);
                Build();

                this.SelectedNodeByTag(this.tvGauge.Items, rinfo);
            }
        }

        /// <summary>
        /// Works from a state indicator or one of its filters; a selected filter defers to its
        /// parent node's indicator. The new filter is appended and then selected.
        /// </summary>
        private void AddNewStateIndicatorFilter()
        {
            object indicator = (tvGauge.SelectedItem as StiTreeViewItem).Tag;
            if (indicator is StiStateIndicator || indicator is StiStateIndicatorFilter)
            {
                if (indicator is StiStateIndicatorFilter)
                    indicator = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag;

                StiStateIndicatorFilter filter = new StiStateIndicatorFilter();
                ((StiStateIndicator)indicator).Filters.Add(filter);
                Build();

                this.SelectedNodeByTag(this.tvGauge.Items, filter);
            }
        }
        #endregion
           
        #region Handlers.PropertyGrid
        /// <summary>
        /// Runs on every tree selection change. It re-arms both menu flags so the next menu opening
        /// recomputes its enabled items, shows the selected node's model object in the property
        /// grid, and sets the remove and move buttons; the root gauge can be neither removed nor
        /// moved. With no selection the grid is cleared and every button disabled.
        /// </summary>
        internal void CheckStatePropertyGrid()
        {
            this.updateContextMenu = true;
            this.updateMenu = true;

            if (this.tvGauge.SelectedItem != null)
            {
                object tag = (this.tvGauge.SelectedItem as StiTreeViewItem).Tag;
                // The grid gets the model object stored in the node; its PropertyChanged then
                // triggers Build.
                this.propertyGrid.SelectedObjects = new[] { tag };
                this.miAddNewItem.IsEnabled = true;

                if (tag is StiGauge)
                {
                    this.btRemoveItem.IsEnabled = false;
                    this.btMoveUp.IsEnabled = false;
                    this.btMoveDown.IsEnabled = false;
                }
                else
                {
                    this.btRemoveItem.IsEnabled = true;
                    this.CheckStateMoveButtons(tag);
                }
            }
            else
            {
                this.propertyGrid.SelectedObjects = null;
                this.miAddNewItem.IsEnabled = false;
                this.btRemoveItem.IsEnabled = false;
                this.btMoveUp.IsEnabled = false;
                this.btMoveDown.IsEnabled = false;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the toolbar button images from the shared action icon set.
        /// </summary>
        private void DoScaling()
        {
            this.btRemoveItem.Content = StiControlsWpfImages.Actions.Remove().ToImage();
            this.btMoveUp.Content = StiControlsWpfImages.Actions.MoveUp().ToImage();
            this.btMoveDown.Content = StiControlsWpfImages.Actions.MoveDown().ToImage();
        }

        /// <summary>
        /// Builds the toolbar add menu: a radial group, a linear group, then top-level range, Tick
        /// Custom Value, State Indicator Filter and Bar Range List entries. Each entry that adds an
        /// object of a fixed class stores that Type in its Tag for the click handler to
        /// instantiate; the custom value, filter and bar range entries have no Tag because their
        /// handlers choose the class from the selection.
        /// </summary>
        private void CreateMenu()
        {
            this.miGroupRadialScale = new StiMenuItem();
                this.miAddRadialScale = new StiMenuItem();
                this.miAddRadialTickMarkMajor = new StiMenuItem();
                this.miAddRadialTickMarkMinor = new StiMenuItem();
                this.miAddRadialTickMarkCustom = new StiMenuItem();
                this.miAddRadialTickLabelMajor = new StiMenuItem();
                this.miAddRadialTickLabelMinor = new StiMenuItem();
                this.miAddRadialTickLabelCustom = new StiMenuItem();
                this.miAddRadialRangeList = new StiMenuItem();
                this.miAddRadialBar = new StiMenuItem();
                this.miAddRadialMarker = new StiMenuItem();
                this.miAddNeedle = new StiMenuItem();
                this.miAddRadialStateIndicator = new StiMenuItem();

            this.miGroupLinearScale = new StiMenuItem();
                this.miAddLinearScale = new StiMenuItem();
                this.miAddLinearTickMarkMajor = new StiMenuItem();
                this.miAddLinearTickMarkMinor = new StiMenuItem();
                this.miAddLinearTickMarkCustom = new StiMenuItem();
                this.miAddLinearTickLabelMajor = new StiMenuItem();
                this.miAddLinearTickLabelMinor = new StiMenuItem();
                this.miAddLinearTickLabelCustom = new StiMenuItem();
                this.miAddLinearRangeList = new StiMenuItem();
                this.miAddLinearBar = new StiMenuItem();
                this.miAddLinearMarker = new StiMenuItem();
                this.miAddLinearStateIndicator = new StiMenuItem();

            this.miAddRadialRange = new StiMenuItem();

            this.miAddLinearRange = new StiMenuItem();

            this.miAddTickCustomValue = new StiMenuItem();

            this.miAddStateIndicatorFilter = new StiMenuItem();

            this.miAddBarRangeList = new StiMenuItem();
            
            #region miGroupRadialScale
            this.miGroupRadialScale.Icon = StiDesignerWpfImages.Gauge.RadialScale().ToImage();
            this.miGroupRadialScale.Header = "Radial Scale";
            this.miGroupRadialScale.Items.Add(this.miAddRadialScale);
            this.miGroupRadialScale.Items.Add(new StiMenuItemSeparator());
            this.miGroupRadialScale.Items.Add(this.miAddRadialTickMarkMajor);
            this.miGroupRadialScale.Items.Add(this.miAddRadialTickMarkMinor);
            this.miGroupRadialScale.Items.Add(this.miAddRadialTickMarkCustom);
            this.miGroupRadialScale.Items.Add(this.miAddRadialTickLabelMajor);
            this.miGroupRadialScale.Items.Add(this.miAddRadialTickLabelMinor);
            this.miGroupRadialScale.Items.Add(this.miAddRadialTickLabelCustom);
            this.miGroupRadialScale.Items.Add(new StiMenuItemSeparator());
            this.miGroupRadialScale.Items.Add(this.miAddRadialRangeList);
            this.miGroupRadialScale.Items.Add(new StiMenuItemSeparator());
            this.miGroupRadialScale.Items.Add(this.miAddRadialBar);
            this.miGroupRadialScale.Items.Add(this.miAddRadialMarker);
            this.miGroupRadialScale.Items.Add(this.miAddNeedle);
            this.miGroupRadialScale.Items.Add(new StiMenuItemSeparator());
            this.miGroupRadialScale.Items.Add(this.miAddRadialStateIndicator);
                #region miAddRadialScale
                this.miAddRadialScale.Icon = StiDesignerWpfImages.Gauge.RadialScale().ToImage();
                // AddNewScale_Click reads this Type back from the sender's Tag.
                this.miAddRadialScale.Tag = typeof(StiRadialScale);
                this.miAddRadialScale.Header = "Radial Scale";
                this.miAddRadialScale.Click += new RoutedEventHandler(AddNewScale_Click);
                #endregion

                #region miAddRadialTickMarkMajor
                this.miAddRadialTickMarkMajor.Icon = StiDesignerWpfImages.Gauge.RadialTickMarkMajor().ToImage();
                this.miAddRadialTickMarkMajor.Tag = typeof(StiRadialTickMarkMajor);
                this.miAddRadialTickMarkMajor.Header = "Radial Tick Mark Major";
                this.miAddRadialTickMarkMajor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddRadialTickMarkMinor
                this.miAddRadialTickMarkMinor.Icon = StiDesignerWpfImages.Gauge.RadialTickMarkMinor().ToImage();
                this.miAddRadialTickMarkMinor.Tag = typeof(StiRadialTickMarkMinor);
                this.miAddRadialTickMarkMinor.Header = "Radial Tick Mark Minor";
                this.miAddRadialTickMarkMinor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddRadialTickMarkCustom
                this.miAddRadialTickMarkCustom.Icon = StiDesignerWpfImages.Gauge.RadialTickMarkCustom().ToImage();
                this.miAddRadialTickMarkCustom.Tag = typeof(StiRadialTickMarkCustom);
                this.miAddRadialTickMarkCustom.Header = "Radial Tick Mark Custom";
                this.miAddRadialTickMarkCustom.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddRadialTickLabelMajor
                this.miAddRadialTickLabelMajor.Icon = StiDesignerWpfImages.Gauge.RadialTickLabelMajor().ToImage();
                this.miAddRadialTickLabelMajor.Tag = typeof(StiRadialTickLabelMajor);
                this.miAddRadialTickLabelMajor.Header = "Radial Tick Label Major";
                this.miAddRadialTickLabelMajor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddRadialTickLabelMinor
                this.miAddRadialTickLabelMinor.Icon = StiDesignerWpfImages.Gauge.RadialTickLabelMinor().ToImage();
                this.miAddRadialTickLabelMinor.Tag = typeof(StiRadialTickLabelMinor);
                this.miAddRadialTickLabelMinor.Header = "Radial Tick Label Minor";
                this.miAddRadialTickLabelMinor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddRadialTickLabelCustom
                this.miAddRadialTickLabelCustom.Icon = StiDesignerWpfImages.Gauge.RadialTickLabelCustom().ToImage();
                this.miAddRadialTickLabelCustom.Tag = typeof(StiRadialTickLabelCustom);
                this.miAddRadialTickLabelCustom.Header = "Radial Tick Label Custom";
                this.miAddRadialTickLabelCustom.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddRadialRangeList
                this.miAddRadialRangeList.Icon = StiDesignerWpfImages.Gauge.RadialRange().ToImage();
                this.miAddRadialRangeList.Tag = typeof(StiRadialRangeList);
                this.miAddRadialRangeList.Header = "Radial Range List";
                this.miAddRadialRangeList.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddRadialBar
                this.miAddRadialBar.Icon = StiDesignerWpfImages.Gauge.RadialBar().ToImage();
                this.miAddRadialBar.Tag = typeof(StiRadialBar);
                this.miAddRadialBar.Header = "Radial Bar";
                this.miAddRadialBar.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddRadialMarker
                this.miAddRadialMarker.Icon = StiDesignerWpfImages.Gauge.RadialMarker().ToImage();
                this.miAddRadialMarker.Tag = typeof(StiRadialMarker);
                this.miAddRadialMarker.Header = "Radial Marker";
                this.miAddRadialMarker.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddNeedle
                this.miAddNeedle.Icon = StiDesignerWpfImages.Gauge.Needle().ToImage();
                this.miAddNeedle.Tag = typeof(StiNeedle);
                this.miAddNeedle.Header = "Needle";
                this.miAddNeedle.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddRadialStateIndicator
                this.miAddRadialStateIndicator.Icon = StiDesignerWpfImages.Gauge.RadialStateIndicator().ToImage();
                // Both state indicator entries carry the same Type; whether the indicator is
                // linear or radial depends on which scale receives it, not on the class.
                this.miAddRadialStateIndicator.Tag = typeof(StiStateIndicator);
                this.miAddRadialStateIndicator.Header = "State Indicator";
                this.miAddRadialStateIndicator.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion
            #endregion

            #region miGroupLinearScale
            this.miGroupLinearScale.Icon = StiDesignerWpfImages.Gauge.LinearScale().ToImage();
            this.miGroupLinearScale.Header = "Linear Scale";
            this.miGroupLinearScale.Items.Add(this.miAddLinearScale);
            this.miGroupLinearScale.Items.Add(new StiMenuItemSeparator());
            this.miGroupLinearScale.Items.Add(this.miAddLinearTickMarkMajor);
            this.miGroupLinearScale.Items.Add(this.miAddLinearTickMarkMinor);
            this.miGroupLinearScale.Items.Add(this.miAddLinearTickMarkCustom);
            this.miGroupLinearScale.Items.Add(this.miAddLinearTickLabelMajor);
            this.miGroupLinearScale.Items.Add(this.miAddLinearTickLabelMinor);
            this.miGroupLinearScale.Items.Add(this.miAddLinearTickLabelCustom);
            this.miGroupLinearScale.Items.Add(new StiMenuItemSeparator());
            this.miGroupLinearScale.Items.Add(this.miAddLinearRangeList);
            this.miGroupLinearScale.Items.Add(new StiMenuItemSeparator());
            this.miGroupLinearScale.Items.Add(this.miAddLinearBar);
            this.miGroupLinearScale.Items.Add(this.miAddLinearMarker);
            this.miGroupLinearScale.Items.Add(new StiMenuItemSeparator());
            this.miGroupLinearScale.Items.Add(this.miAddLinearStateIndicator);
                #region miAddLinearScale
                this.miAddLinearScale.Icon = StiDesignerWpfImages.Gauge.LinearScale().ToImage();
                this.miAddLinearScale.Tag = typeof(StiLinearScale);
                this.miAddLinearScale.Header = "Linear Scale";
                this.miAddLinearScale.Click += new RoutedEventHandler(AddNewScale_Click);
                #endregion

                #region miAddLinearTickMarkMajor
                this.miAddLinearTickMarkMajor.Icon = StiDesignerWpfImages.Gauge.LinearTickMarkMajor().ToImage();
                this.miAddLinearTickMarkMajor.Tag = typeof(StiLinearTickMarkMajor);
                this.miAddLinearTickMarkMajor.Header = "Linear Tick Mark Major";
                this.miAddLinearTickMarkMajor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddLinearTickMarkMinor
                this.miAddLinearTickMarkMinor.Icon = StiDesignerWpfImages.Gauge.LinearTickMarkMinor().ToImage();
                this.miAddLinearTickMarkMinor.Tag = typeof(StiLinearTickMarkMinor);
                this.miAddLinearTickMarkMinor.Header = "Linear Tick Mark Minor";
                this.miAddLinearTickMarkMinor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddLinearTickMarkCustom
                this.miAddLinearTickMarkCustom.Icon = StiDesignerWpfImages.Gauge.LinearTickMarkCustom().ToImage();
                this.miAddLinearTickMarkCustom.Tag = typeof(StiLinearTickMarkCustom);
                this.miAddLinearTickMarkCustom.Header = "Linear Tick Mark Custom";
                this.miAddLinearTickMarkCustom.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddLinearTickLabelMajor
                this.miAddLinearTickLabelMajor.Icon = StiDesignerWpfImages.Gauge.LinearTickLabelMajor().ToImage();
                this.miAddLinearTickLabelMajor.Tag = typeof(StiLinearTickLabelMajor);
                this.miAddLinearTickLabelMajor.Header = "Linear Tick Label Major";
                this.miAddLinearTickLabelMajor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddLinearTickLabelMinor
                this.miAddLinearTickLabelMinor.Icon = StiDesignerWpfImages.Gauge.LinearTickLabelMinor().ToImage();
                this.miAddLinearTickLabelMinor.Tag = typeof(StiLinearTickLabelMinor);
                this.miAddLinearTickLabelMinor.Header = "Linear Tick Label Minor";
                this.miAddLinearTickLabelMinor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddLinearTickLabelCustom
                this.miAddLinearTickLabelCustom.Icon = StiDesignerWpfImages.Gauge.LinearTickLabelCustom().ToImage();
                this.miAddLinearTickLabelCustom.Tag = typeof(StiLinearTickLabelCustom);
                this.miAddLinearTickLabelCustom.Header = "Linear Tick Label Custom";
                this.miAddLinearTickLabelCustom.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddLinearRangeList
                this.miAddLinearRangeList.Icon = StiDesignerWpfImages.Gauge.LinearRange().ToImage();
                this.miAddLinearRangeList.Tag = typeof(StiLinearRangeList);
                this.miAddLinearRangeList.Header = "Linear Range List";
                this.miAddLinearRangeList.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddLinearBar
                this.miAddLinearBar.Icon = StiDesignerWpfImages.Gauge.LinearBar().ToImage();
                this.miAddLinearBar.Tag = typeof(StiLinearBar);
                this.miAddLinearBar.Header = "Linear Bar";
                this.miAddLinearBar.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddLinearMarker
                this.miAddLinearMarker.Icon = StiDesignerWpfImages.Gauge.LinearMaker().ToImage();
                this.miAddLinearMarker.Tag = typeof(StiLinearMarker);
                this.miAddLinearMarker.Header = "Linear Marker";
                this.miAddLinearMarker.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region miAddLinearStateIndicator
                this.miAddLinearStateIndicator.Icon = StiDesignerWpfImages.Gauge.LinearStateIndicator().ToImage();
                this.miAddLinearStateIndicator.Tag = typeof(StiStateIndicator);
                this.miAddLinearStateIndicator.Header = "State Indicator";
                this.miAddLinearStateIndicator.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion
            #endregion

            #region miAddRadialRange
            this.miAddRadialRange.Icon = StiDesignerWpfImages.Gauge.RadialRangeList().ToImage();
            this.miAddRadialRange.Tag = typeof(StiRadialRange);
            this.miAddRadialRange.Header = "Radial Range";
            this.miAddRadialRange.Click += new RoutedEventHandler(AddNewRange_Click);
            #endregion

            #region miAddLinearRange
            this.miAddLinearRange.Icon = StiDesignerWpfImages.Gauge.LinearRangeList().ToImage();
            this.miAddLinearRange.Tag = typeof(StiLinearRange);
            this.miAddLinearRange.Header = "Linear Range";
            this.miAddLinearRange.Click += new RoutedEventHandler(AddNewRange_Click);
            #endregion

            #region miAddTickCustomValue
            // No Tag here: AddNewTickCustomValue picks the concrete value class from the
            // selection.
            this.miAddTickCustomValue.Icon = StiDesignerWpfImages.Gauge.TickCustomValue().ToImage();
            this.miAddTickCustomValue.Header = "Tick Custom Value";
            this.miAddTickCustomValue.Click += new RoutedEventHandler(AddNewTickCustomValue_Click);
            #endregion

            #region miAddStateIndicatorFilter
            this.miAddStateIndicatorFilter.Icon = StiDesignerWpfImages.Gauge.StateIndicatorFilter().ToImage();
            this.miAddStateIndicatorFilter.Header = "State Indicator Filter";
            this.miAddStateIndicatorFilter.Click += new RoutedEventHandler(AddNewStateIndicatorFilter_Click);
            #endregion

            #region miAddBarRangeList
            this.miAddBarRangeList.Icon = StiDesignerWpfImages.Gauge.BarRangeList().ToImage();
            this.miAddBarRangeList.Header = "Bar Range List";
            this.miAddBarRangeList.Click += new RoutedEventHandler(AddNewBarRangeList_Click);
            #endregion

            // Adding these entries gives miAddNewItem more than one item, which stops
            // miAddNewItem_SubmenuOpened from building the menu again.
            this.miAddNewItem.Items.Add(this.miGroupRadialScale);
            this.miAddNewItem.Items.Add(this.miGroupLinearScale);
            this.miAddNewItem.Items.Add(new StiMenuItemSeparator());
            this.miAddNewItem.Items.Add(this.miAddRadialRange);
            this.miAddNewItem.Items.Add(this.miAddLinearRange);
            this.miAddNewItem.Items.Add(new StiMenuItemSeparator());
            this.miAddNewItem.Items.Add(this.miAddTickCustomValue);
            this.miAddNewItem.Items.Add(new StiMenuItemSeparator());
            this.miAddNewItem.Items.Add(this.miAddStateIndicatorFilter);
            this.miAddNewItem.Items.Add(new StiMenuItemSeparator());
            this.miAddNewItem.Items.Add(this.miAddBarRangeList);
        }

        /// <summary>
        /// Mirror of CreateMenu for the tree's context menu, using the ci fields and the same click
        /// handlers, so both menus run identical add logic; the state indicator headers here name
        /// the scale kind.
        /// </summary>
        private void CreateContextMenu()
        {
            this.ciGroupRadialScale = new StiMenuItem();
                this.ciAddRadialScale = new StiMenuItem();
                this.ciAddRadialTickMarkMajor = new StiMenuItem();
                this.ciAddRadialTickMarkMinor = new StiMenuItem();
                this.ciAddRadialTickMarkCustom = new StiMenuItem();
                this.ciAddRadialTickLabelMajor = new StiMenuItem();
                this.ciAddRadialTickLabelMinor = new StiMenuItem();
                this.ciAddRadialTickLabelCustom = new StiMenuItem();
                this.ciAddRadialRangeList = new StiMenuItem();
                this.ciAddRadialBar = new StiMenuItem();
                this.ciAddRadialMarker = new StiMenuItem();
                this.ciAddNeedle = new StiMenuItem();
                this.ciAddRadialStateIndicator = new StiMenuItem();

            this.ciGroupLinearScale = new StiMenuItem();
                this.ciAddLinearScale = new StiMenuItem();
                this.ciAddLinearTickMarkMajor = new StiMenuItem();
                this.ciAddLinearTickMarkMinor = new StiMenuItem();
                this.ciAddLinearTickMarkCustom = new StiMenuItem();
                this.ciAddLinearTickLabelMajor = new StiMenuItem();
                this.ciAddLinearTickLabelMinor = new StiMenuItem();
                this.ciAddLinearTickLabelCustom = new StiMenuItem();
                this.ciAddLinearRangeList = new StiMenuItem();
                this.ciAddLinearBar = new StiMenuItem();
                this.ciAddLinearMarker = new StiMenuItem();
                this.ciAddLinearStateIndicator = new StiMenuItem();

            this.ciAddRadialRange = new StiMenuItem();

            this.ciAddLinearRange = new StiMenuItem();

            this.ciAddTickCustomValue = new StiMenuItem();

            this.ciAddStateIndicatorFilter = new StiMenuItem();

            this.ciAddBarRangeList = new StiMenuItem();
            
            #region ciGroupRadialScale
            this.ciGroupRadialScale.Icon = StiDesignerWpfImages.Gauge.RadialScale().ToImage();
            this.ciGroupRadialScale.Header = "Radial Scale";
            this.ciGroupRadialScale.Items.Add(this.ciAddRadialScale);
            this.ciGroupRadialScale.Items.Add(new StiMenuItemSeparator());
            this.ciGroupRadialScale.Items.Add(this.ciAddRadialTickMarkMajor);
            this.ciGroupRadialScale.Items.Add(this.ciAddRadialTickMarkMinor);
            this.ciGroupRadialScale.Items.Add(this.ciAddRadialTickMarkCustom);
            this.ciGroupRadialScale.Items.Add(this.ciAddRadialTickLabelMajor);
            this.ciGroupRadialScale.Items.Add(this.ciAddRadialTickLabelMinor);
            this.ciGroupRadialScale.Items.Add(this.ciAddRadialTickLabelCustom);
            this.ciGroupRadialScale.Items.Add(new StiMenuItemSeparator());
            this.ciGroupRadialScale.Items.Add(this.ciAddRadialRangeList);
            this.ciGroupRadialScale.Items.Add(new StiMenuItemSeparator());
            this.ciGroupRadialScale.Items.Add(this.ciAddRadialBar);
            this.ciGroupRadialScale.Items.Add(this.ciAddRadialMarker);
            this.ciGroupRadialScale.Items.Add(this.ciAddNeedle);
            this.ciGroupRadialScale.Items.Add(new StiMenuItemSeparator());
            this.ciGroupRadialScale.Items.Add(this.ciAddRadialStateIndicator);
                #region ciAddRadialScale
                this.ciAddRadialScale.Icon = StiDesignerWpfImages.Gauge.RadialScale().ToImage();
                this.ciAddRadialScale.Tag = typeof(StiRadialScale);
                this.ciAddRadialScale.Header = "Radial Scale";
                this.ciAddRadialScale.Click += new RoutedEventHandler(AddNewScale_Click);
                #endregion

                #region ciAddRadialTickMarkMajor
                this.ciAddRadialTickMarkMajor.Icon = StiDesignerWpfImages.Gauge.RadialTickMarkMajor().ToImage();
                this.ciAddRadialTickMarkMajor.Tag = typeof(StiRadialTickMarkMajor);
                this.ciAddRadialTickMarkMajor.Header = "Radial Tick Mark Major";
                this.ciAddRadialTickMarkMajor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddRadialTickMarkMinor
                this.ciAddRadialTickMarkMinor.Icon = StiDesignerWpfImages.Gauge.RadialTickMarkMinor().ToImage();
                this.ciAddRadialTickMarkMinor.Tag = typeof(StiRadialTickMarkMinor);
                this.ciAddRadialTickMarkMinor.Header = "Radial Tick Mark Minor";
                this.ciAddRadialTickMarkMinor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddRadialTickMarkCustom
                this.ciAddRadialTickMarkCustom.Icon = StiDesignerWpfImages.Gauge.RadialTickMarkCustom().ToImage();
                this.ciAddRadialTickMarkCustom.Tag = typeof(StiRadialTickMarkCustom);
                this.ciAddRadialTickMarkCustom.Header = "Radial Tick Mark Custom";
                this.ciAddRadialTickMarkCustom.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddRadialTickLabelMajor
                this.ciAddRadialTickLabelMajor.Icon = StiDesignerWpfImages.Gauge.RadialTickLabelMajor().ToImage();
                this.ciAddRadialTickLabelMajor.Tag = typeof(StiRadialTickLabelMajor);
                this.ciAddRadialTickLabelMajor.Header = "Radial Tick Label Major";
                this.ciAddRadialTickLabelMajor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddRadialTickLabelMinor
                this.ciAddRadialTickLabelMinor.Icon = StiDesignerWpfImages.Gauge.RadialTickLabelMinor().ToImage();
                this.ciAddRadialTickLabelMinor.Tag = typeof(StiRadialTickLabelMinor);
                this.ciAddRadialTickLabelMinor.Header = "Radial Tick Label Minor";
                this.ciAddRadialTickLabelMinor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddRadialTickLabelCustom
                this.ciAddRadialTickLabelCustom.Icon = StiDesignerWpfImages.Gauge.RadialTickLabelCustom().ToImage();
                this.ciAddRadialTickLabelCustom.Tag = typeof(StiRadialTickLabelCustom);
                this.ciAddRadialTickLabelCustom.Header = "Radial Tick Label Custom";
                this.ciAddRadialTickLabelCustom.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddRadialRangeList
                this.ciAddRadialRangeList.Icon = StiDesignerWpfImages.Gauge.RadialRangeList().ToImage();
                this.ciAddRadialRangeList.Tag = typeof(StiRadialRangeList);
                this.ciAddRadialRangeList.Header = "Radial Range List";
                this.ciAddRadialRangeList.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddRadialBar
                this.ciAddRadialBar.Icon = StiDesignerWpfImages.Gauge.RadialBar().ToImage();
                this.ciAddRadialBar.Tag = typeof(StiRadialBar);
                this.ciAddRadialBar.Header = "Radial Bar";
                this.ciAddRadialBar.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddRadialMarker
                this.ciAddRadialMarker.Icon = StiDesignerWpfImages.Gauge.RadialMarker().ToImage();
                this.ciAddRadialMarker.Tag = typeof(StiRadialMarker);
                this.ciAddRadialMarker.Header = "Radial Marker";
                this.ciAddRadialMarker.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddNeedle
                this.ciAddNeedle.Icon = StiDesignerWpfImages.Gauge.Needle().ToImage();
                this.ciAddNeedle.Tag = typeof(StiNeedle);
                this.ciAddNeedle.Header = "Needle";
                this.ciAddNeedle.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddRadialStateIndicator
                this.ciAddRadialStateIndicator.Icon = StiDesignerWpfImages.Gauge.RadialStateIndicator().ToImage();
                this.ciAddRadialStateIndicator.Tag = typeof(StiStateIndicator);
                this.ciAddRadialStateIndicator.Header = "Radial State Indicator";
                this.ciAddRadialStateIndicator.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion
            #endregion

            #region ciGroupLinearScale
            this.ciGroupLinearScale.Icon = StiDesignerWpfImages.Gauge.LinearScale().ToImage();
            this.ciGroupLinearScale.Header = "Linear Scale";
            this.ciGroupLinearScale.Items.Add(this.ciAddLinearScale);
            this.ciGroupLinearScale.Items.Add(new StiMenuItemSeparator());
            this.ciGroupLinearScale.Items.Add(this.ciAddLinearTickMarkMajor);
            this.ciGroupLinearScale.Items.Add(this.ciAddLinearTickMarkMinor);
            this.ciGroupLinearScale.Items.Add(this.ciAddLinearTickMarkCustom);
            this.ciGroupLinearScale.Items.Add(this.ciAddLinearTickLabelMajor);
            this.ciGroupLinearScale.Items.Add(this.ciAddLinearTickLabelMinor);
            this.ciGroupLinearScale.Items.Add(this.ciAddLinearTickLabelCustom);
            this.ciGroupLinearScale.Items.Add(new StiMenuItemSeparator());
            this.ciGroupLinearScale.Items.Add(this.ciAddLinearRangeList);
            this.ciGroupLinearScale.Items.Add(new StiMenuItemSeparator());
            this.ciGroupLinearScale.Items.Add(this.ciAddLinearBar);
            this.ciGroupLinearScale.Items.Add(this.ciAddLinearMarker);
            this.ciGroupLinearScale.Items.Add(new StiMenuItemSeparator());
            this.ciGroupLinearScale.Items.Add(this.ciAddLinearStateIndicator);
                #region ciAddLinearScale
                this.ciAddLinearScale.Icon = StiDesignerWpfImages.Gauge.LinearScale().ToImage();
                this.ciAddLinearScale.Tag = typeof(StiLinearScale);
                this.ciAddLinearScale.Header = "Linear Scale";
                this.ciAddLinearScale.Click += new RoutedEventHandler(AddNewScale_Click);
                #endregion

                #region ciAddLinearTickMarkMajor
                this.ciAddLinearTickMarkMajor.Icon = StiDesignerWpfImages.Gauge.LinearTickMarkMajor().ToImage();
                this.ciAddLinearTickMarkMajor.Tag = typeof(StiLinearTickMarkMajor);
                this.ciAddLinearTickMarkMajor.Header = "Linear Tick Mark Major";
                this.ciAddLinearTickMarkMajor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddLinearTickMarkMinor
                this.ciAddLinearTickMarkMinor.Icon = StiDesignerWpfImages.Gauge.LinearTickMarkMinor().ToImage();
                this.ciAddLinearTickMarkMinor.Tag = typeof(StiLinearTickMarkMinor);
                this.ciAddLinearTickMarkMinor.Header = "Linear Tick Mark Minor";
                this.ciAddLinearTickMarkMinor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddLinearTickMarkCustom
                this.ciAddLinearTickMarkCustom.Icon = StiDesignerWpfImages.Gauge.LinearTickMarkCustom().ToImage();
                this.ciAddLinearTickMarkCustom.Tag = typeof(StiLinearTickMarkCustom);
                this.ciAddLinearTickMarkCustom.Header = "Linear Tick Mark Custom";
                this.ciAddLinearTickMarkCustom.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddLinearTickLabelMajor
                this.ciAddLinearTickLabelMajor.Icon = StiDesignerWpfImages.Gauge.LinearTickLabelMajor().ToImage();
                this.ciAddLinearTickLabelMajor.Tag = typeof(StiLinearTickLabelMajor);
                this.ciAddLinearTickLabelMajor.Header = "Linear Tick Label Major";
                this.ciAddLinearTickLabelMajor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddLinearTickLabelMinor
                this.ciAddLinearTickLabelMinor.Icon = StiDesignerWpfImages.Gauge.LinearTickLabelMinor().ToImage();
                this.ciAddLinearTickLabelMinor.Tag = typeof(StiLinearTickLabelMinor);
                this.ciAddLinearTickLabelMinor.Header = "Linear Tick Label Minor";
                this.ciAddLinearTickLabelMinor.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddLinearTickLabelCustom
                this.ciAddLinearTickLabelCustom.Icon = StiDesignerWpfImages.Gauge.LinearTickLabelCustom().ToImage();
                this.ciAddLinearTickLabelCustom.Tag = typeof(StiLinearTickLabelCustom);
                this.ciAddLinearTickLabelCustom.Header = "Linear Tick Label Custom";
                this.ciAddLinearTickLabelCustom.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddLinearRangeList
                this.ciAddLinearRangeList.Icon = StiDesignerWpfImages.Gauge.LinearRange().ToImage();
                this.ciAddLinearRangeList.Tag = typeof(StiLinearRangeList);
                this.ciAddLinearRangeList.Header = "Linear Range List";
                this.ciAddLinearRangeList.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddLinearBar
                this.ciAddLinearBar.Icon = StiDesignerWpfImages.Gauge.LinearBar().ToImage();
                this.ciAddLinearBar.Tag = typeof(StiLinearBar);
                this.ciAddLinearBar.Header = "Linear Bar";
                this.ciAddLinearBar.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddLinearMarker
                this.ciAddLinearMarker.Icon = StiDesignerWpfImages.Gauge.LinearMaker().ToImage();
                this.ciAddLinearMarker.Tag = typeof(StiLinearMarker);
                this.ciAddLinearMarker.Header = "Linear Marker";
                this.ciAddLinearMarker.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion

                #region ciAddLinearStateIndicator
                this.ciAddLinearStateIndicator.Icon = StiDesignerWpfImages.Gauge.LinearStateIndicator().ToImage();
                this.ciAddLinearStateIndicator.Tag = typeof(StiStateIndicator);
                this.ciAddLinearStateIndicator.Header = "Linear State Indicator";
                this.ciAddLinearStateIndicator.Click += new RoutedEventHandler(AddNewGaugeElement_Click);
                #endregion
            #endregion

            #region ciAddRadialRange
            this.ciAddRadialRange.Icon = StiDesignerWpfImages.Gauge.RadialRangeList().ToImage();
            this.ciAddRadialRange.Tag = typeof(StiRadialRange);
            this.ciAddRadialRange.Header = "Radial Range";
            this.ciAddRadialRange.Click += new RoutedEventHandler(AddNewRange_Click);
            #endregion

            #region ciAddLinearRange
            this.ciAddLinearRange.Icon = StiDesignerWpfImages.Gauge.LinearRangeList().ToImage();
            this.ciAddLinearRange.Tag = typeof(StiLinearRange);
            this.ciAddLinearRange.Header = "Linear Range";
            this.ciAddLinearRange.Click += new RoutedEventHandler(AddNewRange_Click);
            #endregion

            #region ciAddTickCustomValue
            this.ciAddTickCustomValue.Icon = StiDesignerWpfImages.Gauge.TickCustomValue().ToImage();
            this.ciAddTickCustomValue.Header = "Tick Custom Value";
            this.ciAddTickCustomValue.Click += new RoutedEventHandler(AddNewTickCustomValue_Click);
            #endregion

            #region ciAddStateIndicatorFilter
            this.ciAddStateIndicatorFilter.Icon = StiDesignerWpfImages.Gauge.StateIndicatorFilter().ToImage();
            this.ciAddStateIndicatorFilter.Header = "State Indicator Filter";
            this.ciAddStateIndicatorFilter.Click += new RoutedEventHandler(AddNewStateIndicatorFilter_Click);
            #endregion

            #region ciAddBarRangeList
            this.ciAddBarRangeList.Icon = StiDesignerWpfImages.Gauge.BarRangeList().ToImage();
            this.ciAddBarRangeList.Header = "Bar Range List";
            this.ciAddBarRangeList.Click += new RoutedEventHandler(AddNewBarRangeList_Click);
            #endregion

            // Once filled, the context menu is non-empty, so treeViewContextMenu_Opened does not
            // call this again.
            this.treeViewContextMenu.Items.Add(this.ciGroupRadialScale);
            this.treeViewContextMenu.Items.Add(this.ciGroupLinearScale);
            this.treeViewContextMenu.Items.Add(new StiMenuItemSeparator());
            this.treeViewContextMenu.Items.Add(this.ciAddRadialRange);
            this.treeViewContextMenu.Items.Add(this.ciAddLinearRange);
            this.treeViewContextMenu.Items.Add(new StiMenuItemSeparator());
            this.treeViewContextMenu.Items.Add(this.ciAddTickCustomValue);
            this.treeViewContextMenu.Items.Add(new StiMenuItemSeparator());
            this.treeViewContextMenu.Items.Add(this.ciAddStateIndicatorFilter);
            this.treeViewContextMenu.Items.Add(new StiMenuItemSeparator());
            this.treeViewContextMenu.Items.Add(this.ciAddBarRangeList);
        }



        #endregion

        #region Handlers.ScaleProcessing
        /// <summary>
        /// The clicked item's Tag holds the scale Type set in CreateMenu or CreateContextMenu;
        /// StiActivator.CreateObject is given that Type and the result is cast to StiScaleBase.
        /// </summary>
        private void AddNewScale_Click(object sender, EventArgs e)
        {
            var type = (sender as StiMenuItem).Tag as Type;
            var newScale = StiActivator.CreateObject(type) as StiScaleBase;
            this.AddNewScale(newScale, type);
        }

        /// <summary>
        /// Same pattern for scale elements; AddNewGaugeElement places the new element on the scale
        /// resolved from the selection.
        /// </summary>
        private void AddNewGaugeElement_Click(object sender, EventArgs e)
        {
            var type = (sender as StiMenuItem).Tag as Type;
            var newElement = StiActivator.CreateObject(type) as StiGaugeElement;
            this.AddNewGaugeElement(newElement, type);
        }

        /// <summary>
        /// Same pattern for ranges: the Type is StiLinearRange or StiRadialRange, and AddNewRange
        /// finds the target list.
        /// </summary>
        private void AddNewRange_Click(object sender, EventArgs e)
        {
            var type = (sender as StiMenuItem).Tag as Type;
            var newRange = StiActivator.CreateObject(type) as StiRangeBase;
            this.AddNewRange(newRange);
        }

        /// <summary>
        /// These three handlers take no Type from the sender; the methods they call work out what
        /// to create from the selected node.
        /// </summary>
        private void AddNewTickCustomValue_Click(object sender, RoutedEventArgs e)
        {
            this.AddNewTickCustomValue();
        }

        private void AddNewBarRangeList_Click(object sender, RoutedEventArgs e)
        {
            this.AddNewBarRangeList();
        }

        private void AddNewStateIndicatorFilter_Click(object sender, RoutedEventArgs e)
        {
            this.AddNewStateIndicatorFilter();
        }
        #endregion


        #region Handlers
        /// <summary>
        /// Refreshes the toolbar menu's enabled items before it appears; the updateMenu flag makes
        /// this return early if the selection has not changed since the last check.
        /// </summary>
        private void miAddNewItem_PopupShowing(object sender, EventArgs e)
        {
            CheckState(false);
        }

        /// <summary>
        /// Any property edit rebuilds the tree so headers built from model values stay current;
        /// Build keeps the edited object selected through lastSelectedObject.
        /// </summary>
        private void PropertyGrid_PropertyValueChanged(object sender, StiPropertyChangedEventArgs e)
        {
            Build();
        }

        /// <summary>
        /// Selection changes drive the property grid, the remove and move buttons and the re-arming
        /// of both menus.
        /// </summary>
        private void tvGauge_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.CheckStatePropertyGrid();
        }

        /// <summary>
        /// Removes the selected model object from its owner, choosing the node to select afterwards
        /// before removing: the previous sibling if there is one, otherwise the next sibling,
        /// otherwise the parent. With siblings A, B and C, deleting B selects A, deleting A selects
        /// B, and deleting a lone child selects its parent.
        /// </summary>
        private void btRemoveItem_Click(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem selectedTreeViewItem = this.tvGauge.SelectedItem as StiTreeViewItem;
            if (selectedTreeViewItem != null)
            {
                object selectedItem = selectedTreeViewItem.Tag;
                if (selectedItem is StiGauge)
                    return;

                object tag = null;
                // Siblings are read from the tree nodes, not from the model list.
                if ((selectedTreeViewItem.Parent as StiTreeViewItem).Items.Count > 1)
                {
                    int index = (selectedTreeViewItem.Parent as StiTreeViewItem).Items.IndexOf(selectedTreeViewItem);
                    if (index > 0)
                        tag = ((selectedTreeViewItem.Parent as StiTreeViewItem).Items[index - 1] as StiTreeViewItem).Tag;
                    else
                        tag = ((selectedTreeViewItem.Parent as StiTreeViewItem).Items[index + 1] as StiTreeViewItem).Tag;
                }
                else
                {
                    tag = (selectedTreeViewItem.Parent as StiTreeViewItem).Tag;
                }

                // The parent node's Tag is the object whose collection holds the selected item.
                object parent = (selectedTreeViewItem.Parent as StiTreeViewItem).Tag;
                // The specific child kinds are tested before the StiElementBase branch, which
                // handles scales owned by the gauge and elements owned by a scale.
                if (selectedItem is StiRangeBase)
                {
                    (parent as StiScaleRangeList).Ranges.Remove(selectedItem as StiRangeBase);
                }
                else if (selectedItem is StiCustomValueBase)
                {
                    (parent as IStiTickCustom).Values.Remove(selectedItem as StiCustomValueBase);
                }
                else if (selectedItem is StiIndicatorRangeInfo)
                {
                    (parent as StiBarBase).RangeList.Remove(selectedItem as StiIndicatorRangeInfo);
                }
                else if (selectedItem is StiStateIndicatorFilter)
                {
                    (parent as StiStateIndicator).Filters.Remove(selectedItem as StiStateIndicatorFilter);
                }
                else if (selectedItem is StiElementBase)
                {
                    if (selectedItem is StiScaleBase)
                        (parent as StiGauge).Scales.Remove(selectedItem as StiScaleBase);
                    else if (selectedItem is StiGaugeElement)
                        (parent as StiScaleBase).Items.Remove(selectedItem as StiGaugeElement);
                }

                // Build tries to restore the removed object, finds no node for it and falls back
                // to the root; SelectedNodeByTag then selects the neighbour chosen above.
                Build();
                this.SelectedNodeByTag(this.tvGauge.Items, tag);
            }
        }

        /// <summary>
        /// Moves the selected object one place earlier in its owner's collection, found through the
        /// parent node's Tag with the same type tests as removal. The tree is rebuilt only when
        /// MoveUp reports a change, and Build then reselects the moved object because it is still
        /// the same instance.
        /// </summary>
        private void btMoveUp_Click(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem selectedTreeViewItem = this.tvGauge.SelectedItem as StiTreeViewItem;
            if (selectedTreeViewItem != null)
            {
                object selectedItem = selectedTreeViewItem.Tag;
                if (selectedItem is StiGauge)
                    return;

                // The owning object is taken from the tree rather than from back references, so it
                // works for custom values and filters too.
                var listBase = (selectedTreeViewItem.Parent as StiTreeViewItem).Tag;
                bool result = false;

                if (selectedItem is StiRangeBase)
                {
                    result = (listBase as StiScaleRangeList).Ranges.MoveUp(selectedItem as StiRangeBase);
                }
                else if (selectedItem is StiCustomValueBase)
                {
                    result = (listBase as IStiTickCustom).Values.MoveUp(selectedItem as StiCustomValueBase);
                }
                else if (selectedItem is StiIndicatorRangeInfo)
                {
                    result = (listBase as StiBarBase).RangeList.MoveUp(selectedItem as StiIndicatorRangeInfo);
                }
                else if (selectedItem is StiStateIndicatorFilter)
                {
                    result = (listBase as StiStateIndicator).Filters.MoveUp(selectedItem as StiStateIndicatorFilter);
                }
                else if (selectedItem is StiScaleBase)
                {
                    result = (listBase as StiGauge).Scales.MoveUp(selectedItem as StiScaleBase);
                }
                else if (selectedItem is StiGaugeElement)
                {
                    result = (listBase as StiScaleBase).Items.MoveUp(selectedItem as StiGaugeElement);
                }

                if (result)
                    this.Build();
            }
        }

        /// <summary>
        /// Mirror of btMoveUp_Click using MoveDown; the moved object stays selected after the
        /// rebuild.
        /// </summary>
        private void btMoveDown_Click(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem selectedTreeViewItem = this.tvGauge.SelectedItem as StiTreeViewItem;
            if (selectedTreeViewItem != null)
            {
                object selectedItem = selectedTreeViewItem.Tag;
                if (selectedItem is StiGauge)
                    return;

                // Same owner lookup through the parent node as in btMoveUp_Click.
                var listBase = (selectedTreeViewItem.Parent as StiTreeViewItem).Tag;
                bool result = false;

                if (selectedItem is StiRangeBase)
                {
                    result = (listBase as StiScaleRangeList).Ranges.MoveDown(selectedItem as StiRangeBase);
                }
                else if (selectedItem is StiCustomValueBase)
                {
                    result = (listBase as IStiTickCustom).Values.MoveDown(selectedItem as StiCustomValueBase);
                }
                else if (selectedItem is StiIndicatorRangeInfo)
                {
                    result = (listBase as StiBarBase).RangeList.MoveDown(selectedItem as StiIndicatorRangeInfo);
                }
                else if (selectedItem is StiStateIndicatorFilter)
                {
                    result = (listBase as StiStateIndicator).Filters.MoveDown(selectedItem as StiStateIndicatorFilter);
                }
                else if (selectedItem is StiScaleBase)
                {
                    result = (listBase as StiGauge).Scales.MoveDown(selectedItem as StiScaleBase);
                }
                else if (selectedItem is StiGaugeElement)
                {
                    result = (listBase as StiScaleBase).Items.MoveDown(selectedItem as StiGaugeElement);
                }

                if (result)
                    this.Build();
            }
        }

        /// <summary>
        /// The Delete key removes the selected item, the same as the remove button. Handled is set so the
        /// tree view does not also act on the key.
        /// </summary>
        private void tvGauge_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                e.Handled = true;
                // btRemoveItem_Click reads neither argument, so null is passed for both.
                this.btRemoveItem_Click(null, null);
            }
        }
        #endregion

        /// <summary>
        /// On the first opening the menu holds a single item, which is cleared and replaced by the
        /// full menu from CreateMenu; afterwards it holds many items, so this happens once.
        /// CheckState then refreshes the enabled items.
        /// </summary>
        private void miAddNewItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            if (this.miAddNewItem.Items.Count == 1)
            {
                this.miAddNewItem.Items.Clear();
                this.CreateMenu();
            }

            this.CheckState(false);
        }

        /// <summary>
        /// Walks up from the element under the mouse to its tree node, following the header layout
        /// from CreateTreeViewItemContent: a TextBlock or Image sits in a StackPanel whose parent
        /// is the node. Any other element yields a node only if it is one; otherwise null.
        /// </summary>
        private StiTreeViewItem GetTreeViewItem(IInputElement element)
        {
            // No hit at all, for example over empty space, gives null.
            if (element == null) return null;

            if (element is TextBlock)
                return ((element as TextBlock).Parent as StackPanel).Parent as StiTreeViewItem;

            else if (element  is Image)
                return ((element as Image).Parent as StackPanel).Parent as StiTreeViewItem;

            else if (element is StackPanel)
                return (element as StackPanel).Parent as StiTreeViewItem;

            else
                return element as StiTreeViewItem;
        }

        /// <summary>
        /// Selects the node under the mouse so the context menu acts on the node that was
        /// right-clicked rather than on the previous selection. That selection change re-arms
        /// updateContextMenu through CheckStatePropertyGrid, which is why it happens before
        /// CheckState.
        /// </summary>
        private void treeViewContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // The mouse position is taken relative to tvGauge so the hit test runs in the tree's
            // own coordinates.
            var point = Mouse.GetPosition(this.tvGauge);
            var item = GetTreeViewItem(this.tvGauge.InputHitTest(point));
            if (item != null)
                item.IsSelected = true;

            // With no selection the root is selected so the menu still has a target.
            if (this.tvGauge.SelectedItem == null)
                (this.tvGauge.Items[0] as StiTreeViewItem).IsSelected = true;

            // The menu is filled on its first opening only.
            if (this.treeViewContextMenu.Items.Count == 0)
                this.CreateContextMenu();

            this.CheckState(true);
        }

        /// <summary>
        /// Connects the control to the designer window, taking its gauge and property grid. Order
        /// matters: InitializeComponent creates tvGauge, gaugePanel and the buttons that every
        /// later step uses, and Build needs Gauge assigned.
        /// </summary>
        public StiCloudGaugeControl(StiCloudGaugeDesignerWindow cloudGaugeDesigner)
        {
            this.InitializeComponent();

            this.Gauge = cloudGaugeDesigner.Gauge;
            // The preview panel draws the same gauge object the tree edits.
            this.gaugePanel.Gauge = this.Gauge;

            this.propertyGrid = cloudGaugeDesigner.PropertyGrid;
            // Subscribing here means every property edit in the shared grid rebuilds this tree.
            this.propertyGrid.PropertyChanged += new StiPropertyChangedEventHandler(this.PropertyGrid_PropertyValueChanged);

            this.Localize();
            this.DoScaling();
            // The first Build fills the tree and selects the root, since nothing was selected
            // before.
            this.Build();
        }
    }
}
