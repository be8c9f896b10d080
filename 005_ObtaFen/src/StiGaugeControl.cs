/*
 * Edits one gauge as a tree. Build turns the gauge's scales, their elements and each element's own
 * lists (ranges, custom tick values, bar range infos, state filters) into tree nodes, and each
 * node's Tag holds its model object. The selection survives a rebuild through lastSelectedObject
 * and selectedNode. Selecting a node shows its Tag in the property grid shell and sets the remove
 * and move buttons. Both add menus are built on first use; before each opening, CheckState works
 * out which add commands fit the selection and SetVisibleItems enables them. Each add, remove or
 * move edits a model collection, rebuilds the tree, reselects the affected object and refreshes
 * the designer window's element view.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Primitives;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using ObtaFen;
using ObtaFen.Images;
using ObtaFen.PropertyGrid;

namespace ObtaFen
{
    [DesignTimeVisible(false)]
    public partial class StiGaugeControl : UserControl
    {
        #region Properties
        /// <summary>
        /// The gauge being edited. Build reads its Name and Scales to make the root node and the
        /// scale nodes, and AddNewScale appends new scales to its Scales collection.
        /// </summary>
        private StiGauge gauge;

        /// <summary>
        /// The owning designer window. Every add, remove and move handler ends by calling its
        /// RefreshElementView, so the preview follows each change to the model.
        /// </summary>
        private StiGaugeDesignerWindow gaugeEditor;

        /// <summary>
        /// The model object (a node Tag) that was selected when a rebuild started. Build fills it
        /// before clearing the tree. The Build helpers compare each new node's Tag to it by
        /// reference, and Build sets it back to null at the end.
        /// </summary>
        private object lastSelectedObject;

        /// <summary>
        /// The new node whose Tag matched lastSelectedObject during the current rebuild. It stays
        /// null when nothing matched, and Build then selects the root gauge node instead.
        /// </summary>
        private StiTreeViewItem selectedNode;

        /// <summary>
        /// The property grid host. CheckStatePropertyGrid sets its SelectedObject to the selected
        /// node's Tag, or to null when no node is selected.
        /// </summary>
        private PropertyGridV2Shell shell;
        #endregion

        #region Menu & Context Menu
        /// <summary>
        /// The mi fields are the commands of the miAddNewItem drop-down. CreateMenu creates and
        /// wires them the first time that drop-down opens, so they stay null until then.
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

        private StiMenuItem miAddLinearTickMarkMajor;

        private StiMenuItem miAddLinearTickMarkMinor;

        private StiMenuItem miAddLinearTickMarkCustom;

        private StiMenuItem miAddLinearTickLabelMajor;

        private StiMenuItem miAddLinearTickLabelMinor;

        private StiMenuItem miAddLinearTickLabelCustom;

        private StiMenuItem miAddLinearRangeList;

        private StiMenuItem miAddLinearBar;

        private StiMenuItem miAddLinearMarker;

        private StiMenuItem miAddRadialRange;

        private StiMenuItem miAddLinearRange;

        private StiMenuItem miAddTickCustomValue;

        private StiMenuItem miAddStateIndicatorFilter;

        private StiMenuItem miAddBarRangeList;

        /// <summary>
        /// The ci fields repeat the same commands for treeViewContextMenu. They are separate
        /// objects because a WPF menu item can have only one logical parent. CreateContextMenu
        /// creates them the first time the context menu opens with no items.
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

        private StiMenuItem ciAddRadialRange;

        private StiMenuItem ciAddLinearRange;

        /// <summary>
        /// One-shot flag for the context menu. SetVisibleItems updates the ci items only while this
        /// is true and then clears it. CheckStatePropertyGrid sets it again on each selection
        /// change, so the enabled states are worked out once per selection rather than on every
        /// opening.
        /// </summary>
        private bool updateContextMenu = true;

        /// <summary>
        /// One-shot flag for the mi items of the drop-down. It is re-armed by
        /// CheckStatePropertyGrid and cleared by SetVisibleItems, in the same way as
        /// updateContextMenu.
        /// </summary>
        private bool updateMenu = true;
        #endregion

        /// <summary>
        /// Fills the add label, the add tooltip and the button tooltips from the localization table
        /// by category and key. The move buttons use the chart keys for moving series, and the
        /// remove button uses the dictionary designer key for delete.
        /// </summary>
        private void Localize()
        {
            this.textAddNewItem.Text = StiLocalization.Get("Gauge", "AddNewItem");
            this.miAddNewItem.ToolTip = StiLocalization.Get("Gauge", "AddNewItem");
            this.buttonRemoveItem.ToolTip = StiLocalization.Get("FormDictionaryDesigner", "Delete");
            this.buttonMoveUp.ToolTip = StiLocalization.Get("Chart", "MoveSeriesUp");
            this.buttonMoveDown.ToolTip = StiLocalization.Get("Chart", "MoveSeriesDown");
        }

        /// <summary>
        /// Builds a node header: an icon with a 3-unit right margin, then the text. The panel is
        /// hit-testable, so a hit on the header can be mapped back to the tree item that owns it.
        /// </summary>
        private StackPanel CreateTreeViewItemContent(string text, Image image)
        {
            var textBlock = new TextBlock { Text = text };
            image.Margin = new Thickness(0, 0, 3, 0);

            var sp = new StackPanel();
            sp.IsHitTestVisible = true;
            sp.Orientation = Orientation.Horizontal;
            // An Image can sit in only one panel, and WPF throws when an element that already has
            // a parent is added. Callers therefore pass a fresh image for every header.
            sp.Children.Add(image);
            sp.Children.Add(textBlock);

            return sp;
        }

        /// <summary>
        /// Rebuilds the whole tree from the gauge model and keeps the previous selection where its
        /// model object still exists. The steps run in a fixed order: remember the selected Tag,
        /// clear the tree, build all nodes, expand them, select one node, then reset the selection
        /// state.
        /// </summary>
        internal void Build()
        {
            // The selected Tag has to be read before Items.Clear discards the old nodes. Only the
            // model object's reference carries over into the new tree.
            if (this.treeViewGauge.SelectedItem != null)
            {
                this.lastSelectedObject = ((StiTreeViewItem)this.treeViewGauge.SelectedItem).Tag;
            }

            this.treeViewGauge.BeginInit();
            // All old nodes are dropped. Every node, including the root, is created again below.
            this.treeViewGauge.Items.Clear();

            // Add Gauge
            var nodeGauge = new StiTreeViewItem
            {
                Header = CreateTreeViewItemContent(this.gauge.Name, StiDesignerWpfImages.Gauge.GaugeComponent().ToImage()),
                Tag = this.gauge
            };

            // Add Scales
            foreach (var scale in this.gauge.Scales)
            {
                // Scales fall into two groups: StiLinearScale, and everything else, which is built
                // as a radial scale.
                StiTreeViewItem scaleNode;

                if (scale is StiLinearScale)
                {
                    scaleNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("LinearScale", StiDesignerWpfImages.Gauge.LinearScale().ToImage())
                    };
                    BuildLinearScale(scale as StiLinearScale, scaleNode);
                }
                else
                {
                    scaleNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("RadialScale", StiDesignerWpfImages.Gauge.RadialScale().ToImage())
                    };
                    BuildRadialScale(scale as StiRadialScale, scaleNode);
                }

                // The scale node's Tag is what CheckState, the move checks, the remove and move
                // handlers and SelectedNodeByTag read to reach the scale.
                scaleNode.Tag = scale;
                nodeGauge.Items.Add(scaleNode);

                // This is a reference comparison. The gauge itself is never compared, so when the
                // root was selected before, selectedNode stays null and the fallback below selects
                // the root again.
                if (this.lastSelectedObject == scale)
                {
                    this.selectedNode = scaleNode;
                }
            }

            // The root is added only after all its children exist, so the tree receives a finished
            // subtree.
            this.treeViewGauge.Items.Add(nodeGauge);
            // Every level is expanded after each rebuild, so the reselected node is visible
            // however deep it is.
            StiTreeViewHelper.ExpandAll(treeViewGauge.Items);

            // When no new node matched the remembered object (first build, or the object was
            // removed), the first item is selected. That item is the gauge node, the only item at
            // the top level.
            if (this.selectedNode == null)
            {
                ((StiTreeViewItem)this.treeViewGauge.Items[0]).IsSelected = true;
            }
            else
            {
                this.selectedNode.IsSelected = true;
            }

            this.treeViewGauge.EndInit();

            // Both fields are cleared so that the next Build starts without a stale match. Build
            // relies on selectedNode being null when nothing matches.
            this.lastSelectedObject = null;
            this.selectedNode = null;
        }

        /// <summary>
        /// Adds one child node per element of a linear scale, in the order of scale.Items. The type
        /// tests run top to bottom and the first match wins, because `is` also matches subclasses.
        /// Custom ticks, range lists, bars and state indicators get their own children from helper
        /// methods. An element that matches no branch gets no node, so it cannot be selected in the
        /// tree.
        /// </summary>
        private void BuildLinearScale(StiLinearScale scale, StiTreeViewItem scaleNode)
        {
            foreach (StiGaugeElement element in scale.Items)
            {
                StiTreeViewItem elementNode = null;
                if (element is StiLinearTickMarkMajor)
                {
                    elementNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickMarkMajor", StiDesignerWpfImages.Gauge.LinearTickMarkMajor().ToImage())
                    };
                }
                else if (element is StiLinearTickMarkMinor)
                {
                    elementNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickMarkMinor", StiDesignerWpfImages.Gauge.LinearTickMarkMinor().ToImage())
                    };
                }
                else if (element is StiLinearTickMarkCustom)
                {
                    elementNode = new StiTreeViewItem { Header = CreateTreeViewItemContent("TickMarkCustom", StiDesignerWpfImages.Gauge.LinearTickMarkCustom().ToImage()) };
                    // The image passed here is only a template. BuildTickCustom copies its Source,
                    // size and Stretch into a new Image for each child, because one Image cannot
                    // serve several headers.
                    BuildTickCustom(element as IStiTickCustom, elementNode, StiDesignerWpfImages.Gauge.LinearTickMarkCustom().ToImage());
                }
                else if (element is StiLinearTickLabelMajor)
                {
                    elementNode = new StiTreeViewItem { Header = CreateTreeViewItemContent("TickLabelMajor", StiDesignerWpfImages.Gauge.LinearTickLabelMajor().ToImage()) };
                }
                else if (element is StiLinearTickLabelMinor)
                {
                    elementNode = new StiTreeViewItem { Header = CreateTreeViewItemContent("TickLabelMinor", StiDesignerWpfImages.Gauge.LinearTickLabelMinor().ToImage()) };
                }
                else if (element is StiLinearTickLabelCustom)
                {
                    elementNode = new StiTreeViewItem { Header = CreateTreeViewItemContent("TickLabelCustom", StiDesignerWpfImages.Gauge.LinearTickLabelCustom().ToImage()) };
                    BuildTickCustom(element as IStiTickCustom, elementNode, StiDesignerWpfImages.Gauge.LinearTickLabelCustom().ToImage());
                }
                else if (element is StiLinearRangeList)
                {
                    elementNode = new StiTreeViewItem { Header = CreateTreeViewItemContent("RangeList", StiDesignerWpfImages.Gauge.LinearRangeList().ToImage()) };
                    BuildLinearRangeList(element as StiLinearRangeList, elementNode);
                }
                else if (element is StiLinearBar)
                {
                    elementNode = new StiTreeViewItem { Header = CreateTreeViewItemContent("LinearBar", StiDesignerWpfImages.Gauge.LinearBar().ToImage()) };
                    BuildBar(element as StiBarBase, elementNode, StiDesignerWpfImages.Gauge.LinearBar().ToImage());
                }
                else if (element is StiLinearMarker)
                {
                    elementNode = new StiTreeViewItem { Header = CreateTreeViewItemContent("LinearMarker", StiDesignerWpfImages.Gauge.LinearMaker().ToImage()) };
                }
                else if (element is StiStateIndicator)
                {
                    elementNode = new StiTreeViewItem { Header = CreateTreeViewItemContent("StateIndicator", StiDesignerWpfImages.Gauge.LinearStateIndicator().ToImage()) };
                    BuildIndicatorState(element as StiStateIndicator, elementNode, StiDesignerWpfImages.Gauge.LinearStateIndicator().ToImage());
                }

                // elementNode is still null when the element matched none of the branches, and
                // such an element is left out of the tree.
                if (elementNode != null)
                {
                    elementNode.Tag = element;
                    scaleNode.Items.Add(elementNode);

                    // Same reference check as for scales. It lets the rebuild find the node of a
                    // previously selected element.
                    if (this.lastSelectedObject == element)
                    {
                        this.selectedNode = elementNode;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors BuildLinearScale for radial scales, adding StiNeedle. The StiStateIndicator
        /// branch appears in both methods and differs only in its icon. Only the listed types get
        /// nodes, and the first matching `is` test decides the node.
        /// </summary>
        private void BuildRadialScale(StiRadialScale scale, StiTreeViewItem scaleNode)
        {
            foreach (StiGaugeElement element in scale.Items)
            {
                StiTreeViewItem elementNode = null;
                if (element is StiRadialTickMarkMajor)
                {
                    elementNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickMarkMajor", StiDesignerWpfImages.Gauge.RadialTickMarkMajor().ToImage())
                    };
                }
                else if (element is StiRadialTickMarkMinor)
                {
                    elementNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickMarkMinor", StiDesignerWpfImages.Gauge.RadialTickMarkMajor().ToImage())
                    };
                }
                else if (element is StiRadialTickMarkCustom)
                {
                    elementNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickMarkCustom", StiDesignerWpfImages.Gauge.RadialTickMarkMajor().ToImage())
                    };
                    // As in the linear case, the image is a template that the helper copies for
                    // each custom value node.
                    BuildTickCustom(element as IStiTickCustom, elementNode, StiDesignerWpfImages.Gauge.RadialTickMarkMajor().ToImage());
                }
                else if (element is StiRadialTickLabelMajor)
                {
                    elementNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickLabelMajor", StiDesignerWpfImages.Gauge.RadialTickLabelMajor().ToImage())
                    };
                }
                else if (element is StiRadialTickLabelMinor)
                {
                    elementNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickLabelMinor", StiDesignerWpfImages.Gauge.RadialTickLabelMinor().ToImage())
                    };
                }
                else if (element is StiRadialTickLabelCustom)
                {
                    elementNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickLabelCustom", StiDesignerWpfImages.Gauge.RadialTickLabelCustom().ToImage())
                    };
                    BuildTickCustom(element as IStiTickCustom, elementNode, StiDesignerWpfImages.Gauge.RadialTickLabelCustom().ToImage());
                }
                else if (element is StiRadialRangeList)
                {
                    elementNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("RangeList", StiDesignerWpfImages.Gauge.RadialRangeList().ToImage())
                    };
                    BuildRadialRangeList(element as StiRadialRangeList, elementNode);
                }
                else if (element is StiRadialBar)
                {
                    elementNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("RadialBar", StiDesignerWpfImages.Gauge.RadialBar().ToImage())
                    };
                    BuildBar(element as StiBarBase, elementNode, StiDesignerWpfImages.Gauge.RadialBar().ToImage());
                }
                else if (element is StiRadialMarker)
                {
                    elementNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("RadialMarker", StiDesignerWpfImages.Gauge.RadialBar().ToImage())
                    };
                }
                else if (element is StiNeedle)
                {
                    elementNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("Needle", StiDesignerWpfImages.Gauge.Needle().ToImage())
                    };
                }
                else if (element is StiStateIndicator)
                {
                    elementNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("StateIndicator", StiDesignerWpfImages.Gauge.RadialStateIndicator().ToImage())
                    };
                    BuildIndicatorState(element as StiStateIndicator, elementNode, StiDesignerWpfImages.Gauge.RadialStateIndicator().ToImage());
                }

                // Unmatched elements are skipped here too. Matched ones take the element as their
                // Tag, which the selection logic uses later.
                if (elementNode != null)
                {
                    elementNode.Tag = element;
                    scaleNode.Items.Add(elementNode);

                    if (this.lastSelectedObject == element)
                    {
                        this.selectedNode = elementNode;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one leaf node per range of a linear range list, in list order. The header shows
        /// both ends, so a range with StartValue 0 and EndValue 30 reads "Range: 0-30". The header
        /// is fixed when the node is built, so edits to a range show up only after the next Build.
        /// </summary>
        private void BuildLinearRangeList(StiLinearRangeList rangeList, StiTreeViewItem rangeListNode)
        {
            foreach (StiLinearRange element in rangeList.Ranges)
            {
                var elementNode = new StiTreeViewItem
                {
                    Header = CreateTreeViewItemContent($"Range: {element.StartValue}-{element.EndValue}", StiDesignerWpfImages.Gauge.LinearRange().ToImage()),
                    Tag = element
                };
                rangeListNode.Items.Add(elementNode);

                if (this.lastSelectedObject == element)
                {
                    this.selectedNode = elementNode;
                }
            }
        }

        /// <summary>
        /// Radial version of BuildLinearRangeList. It makes the same "Range: start-end" leaf
        /// headers with the radial range icon and does the same reference check against the
        /// remembered selection.
        /// </summary>
        private void BuildRadialRangeList(StiRadialRangeList rangeList, StiTreeViewItem rangeListNode)
        {
            foreach (StiRadialRange element in rangeList.Ranges)
            {
                var elementNode = new StiTreeViewItem
                {
                    Header = CreateTreeViewItemContent($"Range: {element.StartValue}-{element.EndValue}", StiDesignerWpfImages.Gauge.RadialRange().ToImage()),
                    Tag = element
                };
                rangeListNode.Items.Add(elementNode);

                if (this.lastSelectedObject == element)
                {
                    this.selectedNode = elementNode;
                }
            }
        }

        /// <summary>
        /// Lists the custom values of a tick mark or tick label. Every value node shows a copy of
        /// the image passed in by the caller. The header combines the localized name with the value, for
        /// example "&lt;name&gt;: Value=25".
        /// </summary>
        private void BuildTickCustom(IStiTickCustom tickCustom, StiTreeViewItem rootNode, Image image)
        {
            // Values are walked in list order, so the child nodes keep the order that the move
            // buttons change.
            foreach (StiCustomValueBase element in tickCustom.Values)
            {
                var elementNode = new StiTreeViewItem
                {
                    Header = CreateTreeViewItemContent($"{element.LocalizedName}: Value={element.Value}", new Image { Source = image.Source, Width = image.Width, Height = image.Height, Stretch = image.Stretch }),
                    Tag = element
                };
                rootNode.Items.Add(elementNode);

                if (this.lastSelectedObject == element)
                {
                    this.selectedNode = elementNode;
                }
            }
        }

        /// <summary>
        /// Adds one leaf per StiIndicatorRangeInfo in the bar's RangeList. For example, an entry
        /// with Value 50 reads "IndicatorRangeInfo: Value=50". Each child gets a copy of the
        /// template image, because an Image can have only one parent panel.
        /// </summary>
        private void BuildBar(StiBarBase bar, StiTreeViewItem rootNode, Image image)
        {
            foreach (StiIndicatorRangeInfo element in bar.RangeList)
            {
                var elementNode = new StiTreeViewItem
                {
                    Header = CreateTreeViewItemContent($"IndicatorRangeInfo: Value={element.Value}", new Image { Source = image.Source, Width = image.Width, Height = image.Height, Stretch = image.Stretch }),
                    Tag = element
                };
                rootNode.Items.Add(elementNode);

                if (this.lastSelectedObject == element)
                {
                    this.selectedNode = elementNode;
                }
            }
        }

        /// <summary>
        /// Adds one leaf per filter of a state indicator, in Filters order. The header is the
        /// filter's ToString() text taken at build time. The image is copied per node as in the
        /// other child builders.
        /// </summary>
        private void BuildIndicatorState(StiStateIndicator indicator, StiTreeViewItem rootNode, Image image)
        {
            foreach (StiStateIndicatorFilter element in indicator.Filters)
            {
                var elementNode = new StiTreeViewItem
                {
                    Header = CreateTreeViewItemContent($"{element.ToString()}", new Image { Source = image.Source, Width = image.Width, Height = image.Height, Stretch = image.Stretch }),
                    Tag = element
                };
                rootNode.Items.Add(elementNode);

                if (this.lastSelectedObject == element)
                {
                    this.selectedNode = elementNode;
                }
            }
        }

        /// <summary>
        /// Depth-first, preorder search that selects the first node whose Tag is the same reference
        /// as tag, and returns true once found. For gauge &gt; scale &gt; [tick, bar &gt; info], a
        /// search for info visits gauge, scale, tick, bar, info. Every node built here has a Tag,
        /// so a null tag or an object that is not in the tree selects nothing and returns false.
        /// </summary>
        private bool SelectedNodeByTag(ItemCollection nodes, object tag)
        {
            foreach (StiTreeViewItem node in nodes)
            {
                if (node.Tag == tag)
                {
                    node.IsSelected = true;
                    return true;
                }

                // The search goes into children only when there are any. A true from a subtree
                // ends the loop over siblings at once.
                if (node.Items.Count > 0 && this.SelectedNodeByTag(node.Items, tag))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Puts icon images into the remove, move up and move down buttons as their content. Called
        /// once from the constructor.
        /// </summary>
        private void DoScaling()
        {
            buttonRemoveItem.Content = StiDesignerWpfImages.Actions.Remove().ToImage();
            buttonMoveUp.Content = StiControlsWpfImages.Actions.MoveUp().ToImage();
            buttonMoveDown.Content = StiControlsWpfImages.Actions.MoveDown().ToImage();
        }

        /// <summary>
        /// Enables the move buttons from the selected object's index in its owning collection. Up
        /// is enabled unless the index is first, down unless it is last, and both stay off when the
        /// collection has one item. For example, index 1 of 3 enables both, and index 2 of 3
        /// enables only up. A tag that matches no branch leaves both disabled.
        /// </summary>
        private void CheckStateMoveButtons(object tag)
        {
            bool up = false;
            bool down = false;

            // Scales reach their owner through the Gauge back-reference, so the tree is not needed
            // here.
            if (tag is StiScaleBase)
            {
                StiScaleBase scale = tag as StiScaleBase;
                if (scale.Gauge.Scales.Count > 1)
                {
                    int index = scale.Gauge.Scales.IndexOf(scale);
                    if (index != 0) up = true;
                    if (index != scale.Gauge.Scales.Count - 1) down = true;
                }
            }
            else if (tag is StiRadialTickMarkCustomValue)
            {
                StiRadialTickMarkCustomValue value = tag as StiRadialTickMarkCustomValue;
                // Custom values have no owner reference here. The owner is found through the tree:
                // the selected node's parent holds the custom tick whose Values list contains this
                // value. This branch therefore expects tag to be the selected node's Tag.
                StiRadialTickMarkCustom custom = ((StiTreeViewItem)((StiTreeViewItem)this.treeViewGauge.SelectedItem).Parent).Tag as StiRadialTickMarkCustom;
                if (custom.Values.Count > 1)
                {
                    int index = custom.Values.IndexOf(value);
                    if (index != 0) up = true;
                    if (index != custom.Values.Count - 1) down = true;
                }
            }
            else if (tag is StiLinearTickMarkCustomValue)
            {
                StiLinearTickMarkCustomValue value = tag as StiLinearTickMarkCustomValue;
                // Same tree lookup for linear tick mark custom values: the selected node's parent
                // Tag is the owning custom tick mark.
                StiLinearTickMarkCustom custom = ((StiTreeViewItem)((StiTreeViewItem)this.treeViewGauge.SelectedItem).Parent).Tag as StiLinearTickMarkCustom;
                if (custom.Values.Count > 1)
                {
                    int index = custom.Values.IndexOf(value);
                    if (index != 0) up = true;
                    if (index != custom.Values.Count - 1) down = true;
                }
            }
            else if (tag is StiRadialTickLabelCustomValue)
            {
                StiRadialTickLabelCustomValue value = tag as StiRadialTickLabelCustomValue;
                // Same tree lookup for radial tick label custom values.
                StiRadialTickLabelCustom custom = ((StiTreeViewItem)((StiTreeViewItem)this.treeViewGauge.SelectedItem).Parent).Tag as StiRadialTickLabelCustom;
                if (custom.Values.Count > 1)
                {
                    int index = custom.Values.IndexOf(value);
                    if (index != 0) up = true;
                    if (index != custom.Values.Count - 1) down = true;
                }
            }
            else if (tag is StiLinearTickLabelCustomValue)
            {
                StiLinearTickLabelCustomValue value = tag as StiLinearTickLabelCustomValue;
                // Same tree lookup for linear tick label custom values.
                StiLinearTickLabelCustom custom = ((StiTreeViewItem)((StiTreeViewItem)this.treeViewGauge.SelectedItem).Parent).Tag as StiLinearTickLabelCustom;
                if (custom.Values.Count > 1)
                {
                    int index = custom.Values.IndexOf(value);
                    if (index != 0) up = true;
                    if (index != custom.Values.Count - 1) down = true;
                }
            }
            else if (tag is StiStateIndicatorFilter)
            {
                StiStateIndicatorFilter filter = tag as StiStateIndicatorFilter;
                // Filters are also placed through the tree: the selected node's parent Tag is the
                // owning state indicator.
                StiStateIndicator stateIndicator = ((StiTreeViewItem)((StiTreeViewItem)this.treeViewGauge.SelectedItem).Parent).Tag as StiStateIndicator;
                if (stateIndicator.Filters.Count > 1)
                {
                    int index = stateIndicator.Filters.IndexOf(filter);
                    if (index != 0) up = true;
                    if (index != stateIndicator.Filters.Count - 1) down = true;
                }
            }
            else if (tag is StiRangeBase)
            {
                // Ranges use their RangeList back-reference to find the list they sit in.
                var range = tag as StiRangeBase;
                if (range.RangeList.Ranges.Count > 1)
                {
                    int index = range.RangeList.Ranges.IndexOf(range);
                    if (index != 0) up = true;
                    if (index != range.RangeList.Ranges.Count - 1) down = true;
                }
            }
            else if (tag  is StiGaugeElement)
            {
                // Elements placed directly in a scale use their Scale back-reference, and are
                // ordered within that scale's Items.
                var element = tag as StiGaugeElement;
                if (element.Scale.Items.Count > 1)
                {
                    int index = element.Scale.Items.IndexOf(element);
                    if (index != 0) up = true;
                    if (index != element.Scale.Items.Count - 1) down = true;
                }
            }

            // Both flags start false, so the buttons are disabled unless a branch above found a
            // neighbour in that direction.
            this.buttonMoveUp.IsEnabled = up;
            this.buttonMoveDown.IsEnabled = down;
        }

        /// <summary>
        /// A set of flags that CheckState fills from the current selection and SetVisibleItems
        /// turns into IsEnabled values on the add commands. Every flag starts false, so a selection
        /// that matches nothing leaves those commands disabled.
        /// </summary>
        private class GaugeStateHelper
        {
            /// <summary>
            /// Enables adding linear elements (tick marks, tick labels, range list, bar, marker).
            /// </summary>
            public bool linearScaleVisible;

            /// <summary>
            /// Enables adding radial elements (tick marks, tick labels, range list, bar, marker,
            /// needle).
            /// </summary>
            public bool radialScaleVisible;

            /// <summary>
            /// Enables adding a single linear range, which needs a linear range or range list to be
            /// selected.
            /// </summary>
            public bool linearRangeVisible;

            /// <summary>
            /// Enables adding a single radial range, which needs a radial range or range list to be
            /// selected.
            /// </summary>
            public bool radialRangeVisible;

            /// <summary>
            /// Enables adding a custom tick value, for a selected custom tick element or one of its
            /// values.
            /// </summary>
            public bool tickCustomValueVisible;

            /// <summary>
            /// Enables adding a bar range info, for a selected bar or one of its range infos.
            /// </summary>
            public bool scaleRangeListVisible;

            /// <summary>
            /// Enables adding a state indicator filter, for a selected indicator or one of its
            /// filters.
            /// </summary>
            public bool stateIndicatorFilterVisible;

            public GaugeStateHelper()
            {
            }
        }

        /// <summary>
        /// Works out which add commands fit the selected node. The first chain marks child-level
        /// selections (custom values or custom ticks, range infos, filters) and moves `selected` up
        /// to the parent node, which changes the node that the parent lookup further down reads.
        /// The second chain decides between linear and radial from the tag's type. For example, a
        /// selected StiLinearRange sets linearScaleVisible and linearRangeVisible, so linear adds
        /// and "Linear Range" are enabled and radial ones are not. Selecting the gauge sets no
        /// flag.
        /// </summary>
        private void CheckState(bool checkContextMenu)
        {
            var state = new GaugeStateHelper();
            var selected = this.treeViewGauge.SelectedItem as StiTreeViewItem;
            if (selected != null)
            {
                object tag = selected.Tag;
                // The two chains are independent. One tag can set a flag here and more flags
                // below, as a custom tick element does when its ElementType is read later.
                if (tag is StiCustomValueBase || tag is IStiTickCustom)
                {
                    state.tickCustomValueVisible = true;
                    selected = (StiTreeViewItem)selected.Parent;
                }
                else if (tag is StiIndicatorRangeInfo)
                {
                    state.scaleRangeListVisible = true;
                    selected = (StiTreeViewItem)selected.Parent;
                }
                else if (tag is StiStateIndicatorFilter)
                {
                    state.stateIndicatorFilterVisible = true;
                    selected = (StiTreeViewItem)selected.Parent;
                }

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
                    // Any other gauge element is classed by its ElementType. When that is neither
                    // Linear nor Radial, the kind of scale in the parent node of `selected`
                    // decides.
                    var element = tag as StiGaugeElement;
                    if (element != null)
                    {
                        if (element.ElementType == StiGaugeElemenType.Linear)
                        {
                            state.linearScaleVisible = true;
                        }
                        else if (element.ElementType == StiGaugeElemenType.Radial)
                        {
                            state.radialScaleVisible = true;
                        }
                        else if (((StiTreeViewItem)selected.Parent).Tag is StiLinearScale)
                        {
                            state.linearScaleVisible = true;
                        }
                        else if (((StiTreeViewItem)selected.Parent).Tag is StiRadialScale)
                        {
                            state.radialScaleVisible = true;
                        }
                    }
                }

                // Bars and state indicators also enable adding their own children, on top of the
                // scale flag they got above.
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
        /// Copies the flags onto one of the two menus. The one-shot flags limit this to one update
        /// per menu per selection. The scale adds and the group headers are never changed here, so
        /// adding a scale stays possible for any selection. The ci or mi items must already exist
        /// when this runs, which the openers take care of by creating the menus before calling
        /// CheckState.
        /// </summary>
        private void SetVisibleItems(GaugeStateHelper state, bool checkContextMenu)
        {
            if (checkContextMenu)
            {
                // Nothing has changed since the last update for this selection, so the current
                // enabled states still hold.
                if (!this.updateContextMenu)
                    return;
                // Cleared before the assignments, so later openings for the same selection skip
                // straight to the early return.
                this.updateContextMenu = false;
                this.ciAddRadialTickMarkMajor.IsEnabled = state.radialScaleVisible;
                this.ciAddRadialTickMarkMinor.IsEnabled = state.radialScaleVisible;
                this.ciAddRadialTickMarkCustom.IsEnabled = state.radialScaleVisible;
                this.ciAddRadialTickLabelMajor.IsEnabled = state.radialScaleVisible;
                this.ciAddRadialTickLabelMinor.IsEnabled = state.radialScaleVisible;
                this.ciAddRadialTickLabelCustom.IsEnabled = state.radialScaleVisible;
                this.ciAddRadialRangeList.IsEnabled = state.radialScaleVisible;
                this.ciAddRadialBar.IsEnabled = state.radialScaleVisible;
                this.ciAddRadialMarker.IsEnabled = state.radialScaleVisible;
                this.ciAddNeedle.IsEnabled = state.radialScaleVisible;
                // Adding a single range follows the narrower range flag, not the scale flag,
                // because it needs a range list to add into.
                this.ciAddRadialRange.IsEnabled = state.radialRangeVisible;

                this.ciAddLinearTickMarkMajor.IsEnabled = state.linearScaleVisible;
                this.ciAddLinearTickMarkMinor.IsEnabled = state.linearScaleVisible;
                this.ciAddLinearTickMarkCustom.IsEnabled = state.linearScaleVisible;
                this.ciAddLinearTickLabelMajor.IsEnabled = state.linearScaleVisible;
                this.ciAddLinearTickLabelMinor.IsEnabled = state.linearScaleVisible;
                this.ciAddLinearTickLabelCustom.IsEnabled = state.linearScaleVisible;
                this.ciAddLinearRangeList.IsEnabled = state.linearScaleVisible;
                this.ciAddLinearBar.IsEnabled = state.linearScaleVisible;
                this.ciAddLinearMarker.IsEnabled = state.linearScaleVisible;
                this.ciAddLinearRange.IsEnabled = state.linearRangeVisible;

                // Child-level commands, each enabled only when its owner or one of the owner's
                // children is selected.
                this.ciAddTickCustomValue.IsEnabled = state.tickCustomValueVisible;
                this.ciAddStateIndicatorFilter.IsEnabled = state.stateIndicatorFilterVisible;
                this.ciAddBarRangeList.IsEnabled = state.scaleRangeListVisible;
            }
            else
            {
                if (!this.updateMenu)
                    return;
                this.updateMenu = false;
                // Same assignments as the context menu branch, applied to the mi items of the
                // drop-down.
                this.miAddRadialTickMarkMajor.IsEnabled = state.radialScaleVisible;
                this.miAddRadialTickMarkMinor.IsEnabled = state.radialScaleVisible;
                this.miAddRadialTickMarkCustom.IsEnabled = state.radialScaleVisible;
                this.miAddRadialTickLabelMajor.IsEnabled = state.radialScaleVisible;
                this.miAddRadialTickLabelMinor.IsEnabled = state.radialScaleVisible;
                this.miAddRadialTickLabelCustom.IsEnabled = state.radialScaleVisible;
                this.miAddRadialRangeList.IsEnabled = state.radialScaleVisible;
                this.miAddRadialBar.IsEnabled = state.radialScaleVisible;
                this.miAddRadialMarker.IsEnabled = state.radialScaleVisible;
                this.miAddNeedle.IsEnabled = state.radialScaleVisible;
                this.miAddRadialRange.IsEnabled = state.radialRangeVisible;

                this.miAddLinearTickMarkMajor.IsEnabled = state.linearScaleVisible;
                this.miAddLinearTickMarkMinor.IsEnabled = state.linearScaleVisible;
                this.miAddLinearTickMarkCustom.IsEnabled = state.linearScaleVisible;
                this.miAddLinearTickLabelMajor.IsEnabled = state.linearScaleVisible;
                this.miAddLinearTickLabelMinor.IsEnabled = state.linearScaleVisible;
                this.miAddLinearTickLabelCustom.IsEnabled = state.linearScaleVisible;
                this.miAddLinearRangeList.IsEnabled = state.linearScaleVisible;
                this.miAddLinearBar.IsEnabled = state.linearScaleVisible;
                this.miAddLinearMarker.IsEnabled = state.linearScaleVisible;
                this.miAddLinearRange.IsEnabled = state.linearRangeVisible;

                this.miAddTickCustomValue.IsEnabled = state.tickCustomValueVisible;
                this.miAddStateIndicatorFilter.IsEnabled = state.stateIndicatorFilterVisible;
                this.miAddBarRangeList.IsEnabled = state.scaleRangeListVisible;
            }
        }

        #region Methods.Add
        /// <summary>
        /// Appends the new scale to the end of the gauge's Scales and rebuilds. Build first
        /// restores the old selection, and the search afterwards moves the selection to the new
        /// scale by reference.
        /// </summary>
        private void AddNewScale(StiScaleBase scale, Type type)
        {
            this.gauge.Scales.Add(scale);
            this.Build();
            this.SelectedNodeByTag(this.treeViewGauge.Items, scale);
        }

        /// <summary>
        /// The target scale is the selected node's Tag when that is a scale, otherwise the parent
        /// node's Tag when that is a scale. For example, with a tick mark under scale A selected,
        /// the new element goes to the end of scale A's Items. When neither is a scale, the model
        /// is unchanged and the search below finds no node.
        /// </summary>
        private void AddNewGaugeElement(StiGaugeElement element, Type type)
        {
            StiScaleBase scale = null;
            if (((StiTreeViewItem)this.treeViewGauge.SelectedItem).Tag is StiScaleBase)
            {
                scale = ((StiTreeViewItem)this.treeViewGauge.SelectedItem).Tag as StiScaleBase;
            }
            else if (((StiTreeViewItem)((StiTreeViewItem)this.treeViewGauge.SelectedItem).Parent).Tag is StiScaleBase)
            {
                scale = ((StiTreeViewItem)((StiTreeViewItem)this.treeViewGauge.SelectedItem).Parent).Tag as StiScaleBase;
            }

            if (scale != null)
            {
                scale.Items.Add(element);
                this.Build();
            }
            // Selects the new element's node, which Build has just created. Build itself would
            // have restored the old selection.
            this.SelectedNodeByTag(this.treeViewGauge.Items, element);
        }

        /// <summary>
        /// Same pattern as AddNewGaugeElement, one level down. The target range list is the
        /// selected node's Tag or its parent's Tag, and the range is appended to the end of its
        /// Ranges. For example, with a range selected, the new range goes to the list that holds
        /// it.
        /// </summary>
        private void AddNewRange(StiRangeBase rangeBase)
        {
            StiScaleRangeList rangeList = null;
            if (((StiTreeViewItem)this.treeViewGauge.SelectedItem).Tag is StiScaleRangeList)
            {
                rangeList = ((StiTreeViewItem)this.treeViewGauge.SelectedItem).Tag as StiScaleRangeList;
            }
            else if (((StiTreeViewItem)((StiTreeViewItem)this.treeViewGauge.SelectedItem).Parent).Tag is StiScaleRangeList)
            {
                rangeList = ((StiTreeViewItem)((StiTreeViewItem)this.treeViewGauge.SelectedItem).Parent).Tag as StiScaleRangeList;
            }

            if (rangeList != null)
            {
                rangeList.Ranges.Add(rangeBase);
                this.Build();
            }
            this.SelectedNodeByTag(this.treeViewGauge.Items, rangeBase);
        }

        /// <summary>
        /// Picks the concrete value type from the family of the selection: either a custom tick
        /// element or one of its values. For example, selecting an existing
        /// StiRadialTickLabelCustomValue creates a new StiRadialTickLabelCustomValue and appends it
        /// to the parent radial tick label custom's Values. Other selections do nothing.
        /// </summary>
        private void AddNewTickCustomValue()
        {
            StiCustomValueBase value = null;
            object tag = ((StiTreeViewItem)this.treeViewGauge.SelectedItem).Tag;
            if ((tag is StiCustomValueBase || tag is IStiTickCustom))
            {
                if (tag is StiLinearTickLabelCustomValue || tag is StiLinearTickLabelCustom)
                {
                    value = new StiLinearTickLabelCustomValue();
                }
                else if (tag is StiLinearTickMarkCustomValue || tag is StiLinearTickMarkCustom)
                {
                    value = new StiLinearTickMarkCustomValue();
                }
                else if (tag is StiRadialTickLabelCustomValue || tag is StiRadialTickLabelCustom)
                {
                    value = new StiRadialTickLabelCustomValue();
                }
                else if (tag is StiRadialTickMarkCustomValue || tag is StiRadialTickMarkCustom)
                {
                    value = new StiRadialTickMarkCustomValue();
                }

                // When a value is selected, tag is replaced with the owning custom tick from the
                // parent node, so the cast below reaches the right Values list.
                if (tag is StiCustomValueBase)
                {
                    tag = ((StiTreeViewItem)((StiTreeViewItem)this.treeViewGauge.SelectedItem).Parent).Tag;
                }

                ((IStiTickCustom)tag).Values.Add(value);
                this.Build();
                this.SelectedNodeByTag(this.treeViewGauge.Items, value);
            }
        }

        /// <summary>
        /// Creates a radial range info for a radial bar or one of its infos, and a linear one for
        /// any other bar or info. It then appends the new info to the owning bar's RangeList and
        /// selects it.
        /// </summary>
        private void AddNewBarRangeList()
        {
            StiIndicatorRangeInfo rangeInfo = null;
            object tag = ((StiTreeViewItem)this.treeViewGauge.SelectedItem).Tag;
            if ((tag is StiBarBase || tag is StiIndicatorRangeInfo))
            {
                if (tag is StiRadialBar || tag is StiRadialIndicatorRangeInfo)
                {
                    rangeInfo = new StiRadialIndicatorRangeInfo();
                }
                else
                {
                    rangeInfo = new StiLinearIndicatorRangeInfo();
                }

                // When an info is selected, its owning bar is the parent node's Tag, and the new
                // info goes to that bar.
                if (tag is StiIndicatorRangeInfo)
                {
                    tag = ((StiTreeViewItem)((StiTreeViewItem)this.treeViewGauge.SelectedItem).Parent).Tag;
                }

                ((StiBarBase)tag).RangeList.Add(rangeInfo);
                this.Build();
                this.SelectedNodeByTag(this.treeViewGauge.Items, rangeInfo);
            }
        }

        /// <summary>
        /// Appends a new default filter to the selected state indicator, or to the indicator that
        /// owns the selected filter, then rebuilds and selects the new filter.
        /// </summary>
        private void AddNewStateIndicatorFilter()
        {
            object tag = ((StiTreeViewItem)this.treeViewGauge.SelectedItem).Tag;
            if ((tag is StiStateIndicator || tag is StiStateIndicatorFilter))
            {
                var filter = new StiStateIndicatorFilter();

                if (tag is StiStateIndicatorFilter)
                {
                    tag = ((StiTreeViewItem)((StiTreeViewItem)this.treeViewGauge.SelectedItem).Parent).Tag;
                }

                ((StiStateIndicator)tag).Filters.Add(filter);
                this.Build();
                this.SelectedNodeByTag(this.treeViewGauge.Items, filter);
            }
        }

        /// <summary>
        /// Runs on every selection change. It re-arms both one-shot menu flags, shows the Tag in
        /// the property grid and sets the buttons. The gauge root can be neither removed nor moved.
        /// Any other node can be removed, and whether it can move depends on its index. With no
        /// selection, everything is off, including the add drop-down.
        /// </summary>
        internal void CheckStatePropertyGrid()
        {
            // Re-arming here makes the next opening of either menu recompute the enabled states
            // for the new selection.
            this.updateContextMenu = true;
            this.updateMenu = true;

            if (this.treeViewGauge.SelectedItem != null)
            {
                object tag = ((StiTreeViewItem)this.treeViewGauge.SelectedItem).Tag;
                this.shell.SelectedObject = tag;
                this.miAddNewItem.IsEnabled = true;

                if (tag is StiGauge)
                {
                    this.buttonRemoveItem.IsEnabled = false;
                    this.buttonMoveUp.IsEnabled = false;
                    this.buttonMoveDown.IsEnabled = false;
                }
                else
                {
                    this.buttonRemoveItem.IsEnabled = true;
                    this.CheckStateMoveButtons(tag);
                }
            }
            else
            {
                this.shell.SelectedObject = null;
                this.miAddNewItem.IsEnabled = false;
                this.buttonRemoveItem.IsEnabled = false;
                this.buttonMoveUp.IsEnabled = false;
                this.buttonMoveDown.IsEnabled = false;
            }
        }
        #endregion

        /// <summary>
        /// Creates the mi items, gives them icons and headers, wires their click handlers and lays
        /// them out. Commands that create a fixed type store that Type in Tag, and the click
        /// handler creates the object from it. The custom value, filter and bar range commands
        /// carry no Tag because their methods pick the type from the selection. The top level holds
        /// two scale groups followed by the range, custom value, filter and bar range commands.
        /// </summary>
        private void CreateMenu()
        {
            // RadialGroup
            this.miGroupRadialScale = new StiMenuItem();
            // RadialScale
            this.miAddRadialScale = new StiMenuItem();
            // RadialTickMarkMajor
            this.miAddRadialTickMarkMajor = new StiMenuItem();
            // RadialTickMarkMinor
            this.miAddRadialTickMarkMinor = new StiMenuItem();
            // RadialTickMarkCustom
            this.miAddRadialTickMarkCustom = new StiMenuItem();
            // RadialTickLabelMajor
            this.miAddRadialTickLabelMajor = new StiMenuItem();
            // RadialTickLabelMinor
            this.miAddRadialTickLabelMinor = new StiMenuItem();
            // RadialTickLabelCustom
            this.miAddRadialTickLabelCustom = new StiMenuItem();
            // RadialRange
            this.miAddRadialRangeList = new StiMenuItem();
            // RadialBar
            this.miAddRadialBar = new StiMenuItem();
            // RadialMaker
            this.miAddRadialMarker = new StiMenuItem();
            // RadialNeedle
            this.miAddNeedle = new StiMenuItem();

            // LinearGroup
            this.miGroupLinearScale = new StiMenuItem();
            // LinearScale
            this.miAddLinearScale = new StiMenuItem();
            // LinearTickMarkMajor
            this.miAddLinearTickMarkMajor = new StiMenuItem();
            // LinearTickMarkMinor
            this.miAddLinearTickMarkMinor = new StiMenuItem();
            // LinearTickMarkCustom
            this.miAddLinearTickMarkCustom = new StiMenuItem();
            // LinearTickLabelMajor
            this.miAddLinearTickLabelMajor = new StiMenuItem();
            // LinearTickLabelMinor
            this.miAddLinearTickLabelMinor = new StiMenuItem();
            // LinearTickLabelCustom
            this.miAddLinearTickLabelCustom = new StiMenuItem();
            // LinearRange
            this.miAddLinearRangeList = new StiMenuItem();
            // LinearBar
            this.miAddLinearBar = new StiMenuItem();
            // LinearMaker
            this.miAddLinearMarker = new StiMenuItem();

            // RadialRange
            this.miAddRadialRange = new StiMenuItem();
            // LinearRange
            this.miAddLinearRange = new StiMenuItem();
            // TickCustomValue
            this.miAddTickCustomValue = new StiMenuItem();
            // StateIndicatorFilter
            this.miAddStateIndicatorFilter = new StiMenuItem();
            // BarRangeList
            this.miAddBarRangeList = new StiMenuItem();

            // RadialGroup
            this.miGroupRadialScale.Icon = StiDesignerWpfImages.Gauge.RadialScale().ToImage();
            // Group items have no click handler. They only hold the submenu built from the items
            // below.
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

            // RadialScale
            this.miAddRadialScale.Icon = StiDesignerWpfImages.Gauge.RadialScale().ToImage();
            // The Type stored in Tag is read back by AddNewScale_Click to create the scale.
            this.miAddRadialScale.Tag = typeof(StiRadialScale);
            this.miAddRadialScale.Header = "Radial Scale";
            this.miAddRadialScale.Click += this.AddNewScale_Click;

            // RadialTickMarkMajor
            this.miAddRadialTickMarkMajor.Icon = StiDesignerWpfImages.Gauge.RadialTickMarkMajor().ToImage();
            // Element commands store their element Type for AddNewGaugeElement_Click, which adds
            // the new element to the scale of the selection.
            this.miAddRadialTickMarkMajor.Tag = typeof(StiRadialTickMarkMajor);
            this.miAddRadialTickMarkMajor.Header = "Radial Tick Mark Major";
            this.miAddRadialTickMarkMajor.Click += this.AddNewGaugeElement_Click;
            // RadialTickMarkMinor
            this.miAddRadialTickMarkMinor.Icon = StiDesignerWpfImages.Gauge.RadialTickMarkMinor().ToImage();
            this.miAddRadialTickMarkMinor.Tag = typeof(StiRadialTickMarkMinor);
            this.miAddRadialTickMarkMinor.Header = "Radial Tick Mark Minor";
            this.miAddRadialTickMarkMinor.Click += this.AddNewGaugeElement_Click;
            // RadialTickMarkCustom
            this.miAddRadialTickMarkCustom.Icon = StiDesignerWpfImages.Gauge.RadialTickMarkCustom().ToImage();
            this.miAddRadialTickMarkCustom.Tag = typeof(StiRadialTickMarkCustom);
            this.miAddRadialTickMarkCustom.Header = "Radial Tick Mark Custom";
            this.miAddRadialTickMarkCustom.Click += this.AddNewGaugeElement_Click;
            // RadialTickLabelMajor
            this.miAddRadialTickLabelMajor.Icon = StiDesignerWpfImages.Gauge.RadialTickLabelMajor().ToImage();
            this.miAddRadialTickLabelMajor.Tag = typeof(StiRadialTickLabelMajor);
            this.miAddRadialTickLabelMajor.Header = "Radial Tick Label Major";
            this.miAddRadialTickLabelMajor.Click += this.AddNewGaugeElement_Click;
            // RadialTickLabelMinor
            this.miAddRadialTickLabelMinor.Icon = StiDesignerWpfImages.Gauge.RadialTickLabelMinor().ToImage();
            this.miAddRadialTickLabelMinor.Tag = typeof(StiRadialTickLabelMinor);
            this.miAddRadialTickLabelMinor.Header = "Radial Tick Label Minor";
            this.miAddRadialTickLabelMinor.Click += this.AddNewGaugeElement_Click;
            // RadialTickLabelCustom
            this.miAddRadialTickLabelCustom.Icon = StiDesignerWpfImages.Gauge.RadialTickLabelCustom().ToImage();
            this.miAddRadialTickLabelCustom.Tag = typeof(StiRadialTickLabelCustom);
            this.miAddRadialTickLabelCustom.Header = "Radial Tick Label Custom";
            this.miAddRadialTickLabelCustom.Click += this.AddNewGaugeElement_Click;
            // RadialRange
            this.miAddRadialRangeList.Icon = StiDesignerWpfImages.Gauge.RadialRange().ToImage();
            // A range list is an element of a scale, so it goes through the element handler,
            // unlike the single range commands further down.
            this.miAddRadialRangeList.Tag = typeof(StiRadialRangeList);
            this.miAddRadialRangeList.Header = "Radial Range List";
            this.miAddRadialRangeList.Click += this.AddNewGaugeElement_Click;
            // RadialBar
            this.miAddRadialBar.Icon = StiDesignerWpfImages.Gauge.RadialBar().ToImage();
            this.miAddRadialBar.Tag = typeof(StiRadialBar);
            this.miAddRadialBar.Header = "Radial Bar";
            this.miAddRadialBar.Click += this.AddNewGaugeElement_Click;
            // RadialMaker
            this.miAddRadialMarker.Icon = StiDesignerWpfImages.Gauge.RadialMarker().ToImage();
            this.miAddRadialMarker.Tag = typeof(StiRadialMarker);
            this.miAddRadialMarker.Header = "Radial Marker";
            this.miAddRadialMarker.Click += this.AddNewGaugeElement_Click;
            // RadialNeedle
            this.miAddNeedle.Icon = StiDesignerWpfImages.Gauge.Needle().ToImage();
            this.miAddNeedle.Tag = typeof(StiNeedle);
            this.miAddNeedle.Header = "Needle";
            this.miAddNeedle.Click += this.AddNewGaugeElement_Click;

            // LinearGroup
            this.miGroupLinearScale.Icon = StiDesignerWpfImages.Gauge.LinearScale().ToImage();
            // The linear group has the same layout as the radial one, without a needle command.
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

            // LinearScale
            this.miAddLinearScale.Icon = StiDesignerWpfImages.Gauge.LinearScale().ToImage();
            this.miAddLinearScale.Tag = typeof(StiLinearScale);
            this.miAddLinearScale.Header = "Linear Scale";
            this.miAddLinearScale.Click += this.AddNewScale_Click;
            // LinearTickMarkMajor
            this.miAddLinearTickMarkMajor.Icon = StiDesignerWpfImages.Gauge.LinearTickMarkMajor().ToImage();
            this.miAddLinearTickMarkMajor.Tag = typeof(StiLinearTickMarkMajor);
            this.miAddLinearTickMarkMajor.Header = "Linear Tick Mark Major";
            this.miAddLinearTickMarkMajor.Click += this.AddNewGaugeElement_Click;
            // LinearTickMarkMinor
            this.miAddLinearTickMarkMinor.Icon = StiDesignerWpfImages.Gauge.LinearTickMarkMinor().ToImage();
            this.miAddLinearTickMarkMinor.Tag = typeof(StiLinearTickMarkMinor);
            this.miAddLinearTickMarkMinor.Header = "Linear Tick Mark Minor";
            this.miAddLinearTickMarkMinor.Click += this.AddNewGaugeElement_Click;
            // LinearTickMarkCustom
            this.miAddLinearTickMarkCustom.Icon = StiDesignerWpfImages.Gauge.LinearTickMarkCustom().ToImage();
            this.miAddLinearTickMarkCustom.Tag = typeof(StiLinearTickMarkCustom);
            this.miAddLinearTickMarkCustom.Header = "Linear Tick Mark Custom";
            this.miAddLinearTickMarkCustom.Click += this.AddNewGaugeElement_Click;
            // LinearTickLabelMajor
            this.miAddLinearTickLabelMajor.Icon = StiDesignerWpfImages.Gauge.LinearTickLabelMajor().ToImage();
            this.miAddLinearTickLabelMajor.Tag = typeof(StiLinearTickLabelMajor);
            this.miAddLinearTickLabelMajor.Header = "Linear Tick Label Major";
            this.miAddLinearTickLabelMajor.Click += this.AddNewGaugeElement_Click;
            // LinearTickLabelMinor
            this.miAddLinearTickLabelMinor.Icon = StiDesignerWpfImages.Gauge.LinearTickLabelMinor().ToImage();
            this.miAddLinearTickLabelMinor.Tag = typeof(StiLinearTickLabelMinor);
            this.miAddLinearTickLabelMinor.Header = "Linear Tick Label Minor";
            this.miAddLinearTickLabelMinor.Click += this.AddNewGaugeElement_Click;
            // LinearTickLabelCustom
            this.miAddLinearTickLabelCustom.Icon = StiDesignerWpfImages.Gauge.LinearTickLabelCustom().ToImage();
            this.miAddLinearTickLabelCustom.Tag = typeof(StiLinearTickLabelCustom);
            this.miAddLinearTickLabelCustom.Header = "Linear Tick Label Custom";
            this.miAddLinearTickLabelCustom.Click += this.AddNewGaugeElement_Click;
            // LinearRange
            this.miAddLinearRangeList.Icon = StiDesignerWpfImages.Gauge.LinearRange().ToImage();
            this.miAddLinearRangeList.Tag = typeof(StiLinearRangeList);
            this.miAddLinearRangeList.Header = "Linear Range List";
            this.miAddLinearRangeList.Click += this.AddNewGaugeElement_Click;
            // LinearBar
            this.miAddLinearBar.Icon = StiDesignerWpfImages.Gauge.LinearBar().ToImage();
            this.miAddLinearBar.Tag = typeof(StiLinearBar);
            this.miAddLinearBar.Header = "Linear Bar";
            this.miAddLinearBar.Click += this.AddNewGaugeElement_Click;
            // LinearMaker
            this.miAddLinearMarker.Icon = StiDesignerWpfImages.Gauge.LinearMaker().ToImage();
            this.miAddLinearMarker.Tag = typeof(StiLinearMarker);
            this.miAddLinearMarker.Header = "Linear Marker";
            this.miAddLinearMarker.Click += this.AddNewGaugeElement_Click;

            // RadialRange
            this.miAddRadialRange.Icon = StiDesignerWpfImages.Gauge.RadialRangeList().ToImage();
            // A single range goes through AddNewRange_Click into the Ranges of the selected range
            // list.
            this.miAddRadialRange.Tag = typeof(StiRadialRange);
            this.miAddRadialRange.Header = "Radial Range";
            this.miAddRadialRange.Click += this.AddNewRange_Click;
            // LinearRange
            this.miAddLinearRange.Icon = StiDesignerWpfImages.Gauge.LinearRangeList().ToImage();
            this.miAddLinearRange.Tag = typeof(StiLinearRange);
            this.miAddLinearRange.Header = "Linear Range";
            this.miAddLinearRange.Click += this.AddNewRange_Click;
            // TickCustomValue
            this.miAddTickCustomValue.Icon = StiDesignerWpfImages.Gauge.TickCustomValue().ToImage();
            // No Tag here, because AddNewTickCustomValue chooses the value type from the selected
            // custom tick.
            this.miAddTickCustomValue.Header = "Tick Custom Value";
            this.miAddTickCustomValue.Click += this.AddNewTickCustomValue_Click;
            // StateIndicatorFilter
            this.miAddStateIndicatorFilter.Icon = StiDesignerWpfImages.Gauge.StateIndicatorFilter().ToImage();
            this.miAddStateIndicatorFilter.Header = "State Indicator Filter";
            this.miAddStateIndicatorFilter.Click += this.AddNewStateIndicatorFilter_Click;
            // BarRangeList
            this.miAddBarRangeList.Icon = StiDesignerWpfImages.Gauge.BarRangeList().ToImage();
            this.miAddBarRangeList.Header = "Bar Range List";
            this.miAddBarRangeList.Click += this.AddNewBarRangeList_Click;

            // The finished drop-down has more than one item, so the one-item check in
            // MenuItemAddNewItem_SubmenuOpened is false from now on and the menu is built only
            // once.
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
        /// Builds the context menu the same way CreateMenu builds the drop-down, using the ci items
        /// and treeViewContextMenu. The wiring is shared, so both menus run the same handlers
        /// against the current tree selection.
        /// </summary>
        private void CreateContextMenu()
        {
            // RadialGroup
            this.ciGroupRadialScale = new StiMenuItem();
            // RadialScale
            this.ciAddRadialScale = new StiMenuItem();
            // RadialTickMarkMajor
            this.ciAddRadialTickMarkMajor = new StiMenuItem();
            // RadialTickMarkMinor
            this.ciAddRadialTickMarkMinor = new StiMenuItem();
            // RadialTickMarkCustom
            this.ciAddRadialTickMarkCustom = new StiMenuItem();
            // RadialTickLabelMajor
            this.ciAddRadialTickLabelMajor = new StiMenuItem();
            // RadialTickLabelMinor
            this.ciAddRadialTickLabelMinor = new StiMenuItem();
            // RadialTickLabelCustom
            this.ciAddRadialTickLabelCustom = new StiMenuItem();
            // RadialRange
            this.ciAddRadialRangeList = new StiMenuItem();
            // RadialBar
            this.ciAddRadialBar = new StiMenuItem();
            // RadialMaker
            this.ciAddRadialMarker = new StiMenuItem();
            // RadialNeedle
            this.ciAddNeedle = new StiMenuItem();

            // LinearGroup
            this.ciGroupLinearScale = new StiMenuItem();
            // LinearScale
            this.ciAddLinearScale = new StiMenuItem();
            // LinearTickMarkMajor
            this.ciAddLinearTickMarkMajor = new StiMenuItem();
            // LinearTickMarkMinor
            this.ciAddLinearTickMarkMinor = new StiMenuItem();
            // LinearTickMarkCustom
            this.ciAddLinearTickMarkCustom = new StiMenuItem();
            // LinearTickLabelMajor
            this.ciAddLinearTickLabelMajor = new StiMenuItem();
            // LinearTickLabelMinor
            this.ciAddLinearTickLabelMinor = new StiMenuItem();
            // LinearTickLabelCustom
            this.ciAddLinearTickLabelCustom = new StiMenuItem();
            // LinearRange
            this.ciAddLinearRangeList = new StiMenuItem();
            // LinearBar
            this.ciAddLinearBar = new StiMenuItem();
            // LinearMaker
            this.ciAddLinearMarker = new StiMenuItem();

            // RadialRange
            this.ciAddRadialRange = new StiMenuItem();
            // LinearRange
            this.ciAddLinearRange = new StiMenuItem();
            // TickCustomValue
            this.ciAddTickCustomValue = new StiMenuItem();
            // StateIndicatorFilter
            this.ciAddStateIndicatorFilter = new StiMenuItem();
            // BarRangeList
            this.ciAddBarRangeList = new StiMenuItem();

            // RadialGroup
            this.ciGroupRadialScale.Icon = StiDesignerWpfImages.Gauge.RadialScale().ToImage();
            // Same group layout as the drop-down: scale command, separator, six tick items, range
            // list, then bar, marker and needle.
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

            // RadialScale
            this.ciAddRadialScale.Icon = StiDesignerWpfImages.Gauge.RadialScale().ToImage();
            // The Type in Tag is what AddNewScale_Click creates.
            this.ciAddRadialScale.Tag = typeof(StiRadialScale);
            this.ciAddRadialScale.Header = "Radial Scale";
            this.ciAddRadialScale.Click += this.AddNewScale_Click;

            // RadialTickMarkMajor
            this.ciAddRadialTickMarkMajor.Icon = StiDesignerWpfImages.Gauge.RadialTickMarkMajor().ToImage();
            // Element Types stored here go through AddNewGaugeElement_Click, which needs a
            // selected scale or scale child to add into.
            this.ciAddRadialTickMarkMajor.Tag = typeof(StiRadialTickMarkMajor);
            this.ciAddRadialTickMarkMajor.Header = "Radial Tick Mark Major";
            this.ciAddRadialTickMarkMajor.Click += this.AddNewGaugeElement_Click;
            // RadialTickMarkMinor
            this.ciAddRadialTickMarkMinor.Icon = StiDesignerWpfImages.Gauge.RadialTickMarkMinor().ToImage();
            this.ciAddRadialTickMarkMinor.Tag = typeof(StiRadialTickMarkMinor);
            this.ciAddRadialTickMarkMinor.Header = "Radial Tick Mark Minor";
            this.ciAddRadialTickMarkMinor.Click += this.AddNewGaugeElement_Click;
            // RadialTickMarkCustom
            this.ciAddRadialTickMarkCustom.Icon = StiDesignerWpfImages.Gauge.RadialTickMarkCustom().ToImage();
            this.ciAddRadialTickMarkCustom.Tag = typeof(StiRadialTickMarkCustom);
            this.ciAddRadialTickMarkCustom.Header = "Radial Tick Mark Custom";
            this.ciAddRadialTickMarkCustom.Click += this.AddNewGaugeElement_Click;
            // RadialTickLabelMajor
            this.ciAddRadialTickLabelMajor.Icon = StiDesignerWpfImages.Gauge.RadialTickLabelMajor().ToImage();
            this.ciAddRadialTickLabelMajor.Tag = typeof(StiRadialTickLabelMajor);
            this.ciAddRadialTickLabelMajor.Header = "Radial Tick Label Major";
            this.ciAddRadialTickLabelMajor.Click += this.AddNewGaugeElement_Click;
            // RadialTickLabelMinor
            this.ciAddRadialTickLabelMinor.Icon = StiDesignerWpfImages.Gauge.RadialTickLabelMinor().ToImage();
            this.ciAddRadialTickLabelMinor.Tag = typeof(StiRadialTickLabelMinor);
            this.ciAddRadialTickLabelMinor.Header = "Radial Tick Label Minor";
            this.ciAddRadialTickLabelMinor.Click += this.AddNewGaugeElement_Click;
            // RadialTickLabelCustom
            this.ciAddRadialTickLabelCustom.Icon = StiDesignerWpfImages.Gauge.RadialTickLabelCustom().ToImage();
            this.ciAddRadialTickLabelCustom.Tag = typeof(StiRadialTickLabelCustom);
            this.ciAddRadialTickLabelCustom.Header = "Radial Tick Label Custom";
            this.ciAddRadialTickLabelCustom.Click += this.AddNewGaugeElement_Click;
            // RadialRange
            this.ciAddRadialRangeList.Icon = StiDesignerWpfImages.Gauge.RadialRange().ToImage();
            // The radial range list is added as a scale element, like the other group commands.
            this.ciAddRadialRangeList.Tag = typeof(StiRadialRangeList);
            this.ciAddRadialRangeList.Header = "Radial Range List";
            this.ciAddRadialRangeList.Click += this.AddNewGaugeElement_Click;
            // RadialBar
            this.ciAddRadialBar.Icon = StiDesignerWpfImages.Gauge.RadialBar().ToImage();
            this.ciAddRadialBar.Tag = typeof(StiRadialBar);
            this.ciAddRadialBar.Header = "Radial Bar";
            this.ciAddRadialBar.Click += this.AddNewGaugeElement_Click;
            // RadialMaker
            this.ciAddRadialMarker.Icon = StiDesignerWpfImages.Gauge.RadialMarker().ToImage();
            this.ciAddRadialMarker.Tag = typeof(StiRadialMarker);
            this.ciAddRadialMarker.Header = "Radial Marker";
            this.ciAddRadialMarker.Click += this.AddNewGaugeElement_Click;
            // RadialNeedle
            this.ciAddNeedle.Icon = StiDesignerWpfImages.Gauge.Needle().ToImage();
            this.ciAddNeedle.Tag = typeof(StiNeedle);
            this.ciAddNeedle.Header = "Needle";
            this.ciAddNeedle.Click += this.AddNewGaugeElement_Click;

            // LinearGroup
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

            // LinearScale
            this.ciAddLinearScale.Icon = StiDesignerWpfImages.Gauge.LinearScale().ToImage();
            // The linear scale command also goes to AddNewScale_Click, which appends to the gauge
            // whatever the selection is.
            this.ciAddLinearScale.Tag = typeof(StiLinearScale);
            this.ciAddLinearScale.Header = "Linear Scale";
            this.ciAddLinearScale.Click += this.AddNewScale_Click;
            // LinearTickMarkMajor
            this.ciAddLinearTickMarkMajor.Icon = StiDesignerWpfImages.Gauge.LinearTickMarkMajor().ToImage();
            this.ciAddLinearTickMarkMajor.Tag = typeof(StiLinearTickMarkMajor);
            this.ciAddLinearTickMarkMajor.Header = "Linear Tick Mark Major";
            this.ciAddLinearTickMarkMajor.Click += this.AddNewGaugeElement_Click;
            // LinearTickMarkMinor
            this.ciAddLinearTickMarkMinor.Icon = StiDesignerWpfImages.Gauge.LinearTickMarkMinor().ToImage();
            this.ciAddLinearTickMarkMinor.Tag = typeof(StiLinearTickMarkMinor);
            this.ciAddLinearTickMarkMinor.Header = "Linear Tick Mark Minor";
            this.ciAddLinearTickMarkMinor.Click += this.AddNewGaugeElement_Click;
            // LinearTickMarkCustom
            this.ciAddLinearTickMarkCustom.Icon = StiDesignerWpfImages.Gauge.LinearTickMarkCustom().ToImage();
            this.ciAddLinearTickMarkCustom.Tag = typeof(StiLinearTickMarkCustom);
            this.ciAddLinearTickMarkCustom.Header = "Linear Tick Mark Custom";
            this.ciAddLinearTickMarkCustom.Click += this.AddNewGaugeElement_Click;
            // LinearTickLabelMajor
            this.ciAddLinearTickLabelMajor.Icon = StiDesignerWpfImages.Gauge.LinearTickLabelMajor().ToImage();
            this.ciAddLinearTickLabelMajor.Tag = typeof(StiLinearTickLabelMajor);
            this.ciAddLinearTickLabelMajor.Header = "Linear Tick Label Major";
            this.ciAddLinearTickLabelMajor.Click += this.AddNewGaugeElement_Click;
            // LinearTickLabelMinor
            this.ciAddLinearTickLabelMinor.Icon = StiDesignerWpfImages.Gauge.LinearTickLabelMinor().ToImage();
            this.ciAddLinearTickLabelMinor.Tag = typeof(StiLinearTickLabelMinor);
            this.ciAddLinearTickLabelMinor.Header = "Linear Tick Label Minor";
            this.ciAddLinearTickLabelMinor.Click += this.AddNewGaugeElement_Click;
            // LinearTickLabelCustom
            this.ciAddLinearTickLabelCustom.Icon = StiDesignerWpfImages.Gauge.LinearTickLabelCustom().ToImage();
            this.ciAddLinearTickLabelCustom.Tag = typeof(StiLinearTickLabelCustom);
            this.ciAddLinearTickLabelCustom.Header = "Linear Tick Label Custom";
            this.ciAddLinearTickLabelCustom.Click += this.AddNewGaugeElement_Click;
            // LinearRange
            this.ciAddLinearRangeList.Icon = StiDesignerWpfImages.Gauge.LinearRange().ToImage();
            this.ciAddLinearRangeList.Tag = typeof(StiLinearRangeList);
            this.ciAddLinearRangeList.Header = "Linear Range List";
            this.ciAddLinearRangeList.Click += this.AddNewGaugeElement_Click;
            // LinearBar
            this.ciAddLinearBar.Icon = StiDesignerWpfImages.Gauge.LinearBar().ToImage();
            this.ciAddLinearBar.Tag = typeof(StiLinearBar);
            this.ciAddLinearBar.Header = "Linear Bar";
            this.ciAddLinearBar.Click += this.AddNewGaugeElement_Click;
            // LinearMaker
            this.ciAddLinearMarker.Icon = StiDesignerWpfImages.Gauge.LinearMaker().ToImage();
            this.ciAddLinearMarker.Tag = typeof(StiLinearMarker);
            this.ciAddLinearMarker.Header = "Linear Marker";
            this.ciAddLinearMarker.Click += this.AddNewGaugeElement_Click;

            // RadialRange
            this.ciAddRadialRange.Icon = StiDesignerWpfImages.Gauge.RadialRangeList().ToImage();
            // Single ranges are added inside the selected range list through AddNewRange_Click.
            this.ciAddRadialRange.Tag = typeof(StiRadialRange);
            this.ciAddRadialRange.Header = "Radial Range";
            this.ciAddRadialRange.Click += this.AddNewRange_Click;
            // LinearRange
            this.ciAddLinearRange.Icon = StiDesignerWpfImages.Gauge.LinearRangeList().ToImage();
            this.ciAddLinearRange.Tag = typeof(StiLinearRange);
            this.ciAddLinearRange.Header = "Linear Range";
            this.ciAddLinearRange.Click += this.AddNewRange_Click;
            // TickCustomValue
            this.ciAddTickCustomValue.Icon = StiDesignerWpfImages.Gauge.TickCustomValue().ToImage();
            // No Tag, for the same reason as in the drop-down: the type comes from the selection.
            this.ciAddTickCustomValue.Header = "Tick Custom Value";
            this.ciAddTickCustomValue.Click += this.AddNewTickCustomValue_Click;
            // StateIndicatorFilter
            this.ciAddStateIndicatorFilter.Icon = StiDesignerWpfImages.Gauge.StateIndicatorFilter().ToImage();
            this.ciAddStateIndicatorFilter.Header = "State Indicator Filter";
            this.ciAddStateIndicatorFilter.Click += this.AddNewStateIndicatorFilter_Click;
            // BarRangeList
            this.ciAddBarRangeList.Icon = StiDesignerWpfImages.Gauge.BarRangeList().ToImage();
            this.ciAddBarRangeList.Header = "Bar Range List";
            this.ciAddBarRangeList.Click += this.AddNewBarRangeList_Click;

            // Once filled, the context menu's item count is no longer zero, so
            // TreeViewContextMenu_Opened does not build it again.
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

        /// <summary>
        /// Reads the Type stored in the clicked item's Tag, creates an instance through
        /// StiActivator, adds it as a scale, then refreshes the designer preview.
        /// </summary>
        private void AddNewScale_Click(object sender, EventArgs e)
        {
            Type type = ((StiMenuItem)sender).Tag as Type;
            var scale = StiActivator.CreateObject(type) as StiScaleBase;
            this.AddNewScale(scale, type);
            this.gaugeEditor.RefreshElementView();
        }

        /// <summary>
        /// Same as AddNewScale_Click for elements. The new element goes into the scale found from
        /// the current tree selection.
        /// </summary>
        private void AddNewGaugeElement_Click(object sender, EventArgs e)
        {
            Type type = ((StiMenuItem)sender).Tag as Type;
            var gaugeElement = StiActivator.CreateObject(type) as StiGaugeElement;
            this.AddNewGaugeElement(gaugeElement, type);
            this.gaugeEditor.RefreshElementView();
        }

        /// <summary>
        /// Creates the range Type stored in the item's Tag and adds it to the range list found from
        /// the selection.
        /// </summary>
        private void AddNewRange_Click(object sender, EventArgs e)
        {
            Type type = ((StiMenuItem)sender).Tag as Type;
            var rangeBase = StiActivator.CreateObject(type) as StiRangeBase;
            this.AddNewRange(rangeBase);
            this.gaugeEditor.RefreshElementView();
        }

        /// <summary>
        /// The next three handlers have no Tag to read. Each calls its add method, which works from
        /// the selected node, then refreshes the preview.
        /// </summary>
        private void AddNewTickCustomValue_Click(object sender, RoutedEventArgs e)
        {
            this.AddNewTickCustomValue();
            this.gaugeEditor.RefreshElementView();
        }

        private void AddNewBarRangeList_Click(object sender, RoutedEventArgs e)
        {
            this.AddNewBarRangeList();
            this.gaugeEditor.RefreshElementView();
        }

        private void AddNewStateIndicatorFilter_Click(object sender, RoutedEventArgs e)
        {
            this.AddNewStateIndicatorFilter();
            this.gaugeEditor.RefreshElementView();
        }

        /// <summary>
        /// Updates the enabled states before the drop-down appears. This path relies on the mi
        /// items already existing.
        /// </summary>
        private void MenuItemAddNewItem_PopupShowing(object sender, EventArgs e)
        {
            this.CheckState(false);
        }

        /// <summary>
        /// A new selection, including one made by Build or SelectedNodeByTag, updates the property
        /// grid and buttons and re-arms the menu flags.
        /// </summary>
        private void TreeViewGauge_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.CheckStatePropertyGrid();
        }

        /// <summary>
        /// Removes the selected object from its owner's collection. It first picks which object to
        /// select afterwards: the previous sibling, otherwise the next one, otherwise the parent.
        /// For example, removing the second of three ranges selects the first, removing the first
        /// selects the old second, and removing the only range selects its range list. The Delete
        /// key also calls this, with null arguments.
        /// </summary>
        private void ButtonRemoveItem_Click(object sender, RoutedEventArgs e)
        {
            var node = this.treeViewGauge.SelectedItem as StiTreeViewItem;
            if (node != null)
            {
                object tag = node.Tag;

                if (tag is StiGauge)
                    return;

                // This has to be worked out before removal, because Build replaces all nodes and
                // the neighbours can only be found from the current tree.
                object selectedNode = null;
                if (((StiTreeViewItem)node.Parent).Items.Count > 1)
                {
                    int index = ((StiTreeViewItem)node.Parent).Items.IndexOf(node);
                    selectedNode = index > 0 ? ((StiTreeViewItem)((StiTreeViewItem)node.Parent).Items[index - 1]).Tag : ((StiTreeViewItem)((StiTreeViewItem)node.Parent).Items[index + 1]).Tag;
                }
                else
                {
                    selectedNode = ((StiTreeViewItem)node.Parent).Tag;
                }

                // The owner is the parent node's Tag. Each branch below casts it to the collection
                // owner expected for that kind of child.
                var parentTag = ((StiTreeViewItem)node.Parent).Tag;

                // The specific child kinds are tested first. Scales and scale elements are checked
                // last, inside the StiElementBase branch.
                if (tag is StiRangeBase)
                {
                    ((StiScaleRangeList)parentTag).Ranges.Remove(tag as StiRangeBase);
                }
                else if (tag is StiCustomValueBase)
                {
                    ((IStiTickCustom)parentTag).Values.Remove(tag as StiCustomValueBase);
                }
                else if (tag is StiIndicatorRangeInfo)
                {
                    ((StiBarBase)parentTag).RangeList.Remove(tag as StiIndicatorRangeInfo);
                }
                else if (tag is StiStateIndicatorFilter)
                {
                    ((StiStateIndicator)parentTag).Filters.Remove(tag as StiStateIndicatorFilter);
                }
                else if (tag is StiElementBase)
                {
                    // A scale is removed from the gauge's Scales, and any other gauge element from
                    // its scale's Items.
                    if (tag is StiScaleBase)
                    {
                        ((StiGauge)parentTag).Scales.Remove(tag as StiScaleBase);
                    }
                    else if (tag is StiGaugeElement)
                    {
                        ((StiScaleBase)parentTag).Items.Remove(tag as StiGaugeElement);
                    }

                }

                // The removed object no longer appears in the tree, so Build falls back to the
                // root. The search then selects the neighbour or parent chosen above.
                this.Build();
                this.SelectedNodeByTag(this.treeViewGauge.Items, selectedNode);
            }
            // The preview is refreshed even when no node was selected.
            this.gaugeEditor.RefreshElementView();
        }

        /// <summary>
        /// Moves the selected object one place up in its owner's collection, using the same owner
        /// dispatch as remove. MoveUp returns whether the position changed, for example from index
        /// 2 to 1, and the tree is rebuilt only then. Build keeps the moved object selected,
        /// because its reference has not changed.
        /// </summary>
        private void ButtonMoveUp_Click(object sender, RoutedEventArgs e)
        {
            var node = this.treeViewGauge.SelectedItem as StiTreeViewItem;
            if (node != null)
            {
                object tag = node.Tag;

                if (tag is StiGauge)
                    return;

                object parentTag = ((StiTreeViewItem)node.Parent).Tag;
                bool moved = false;

                if (tag is StiRangeBase)
                {
                    moved = ((StiScaleRangeList)parentTag).Ranges.MoveUp(tag as StiRangeBase);
                }
                else if (tag is StiCustomValueBase)
                {
                    moved = ((IStiTickCustom)parentTag).Values.MoveUp(tag as StiCustomValueBase);
                }
                else if (tag is StiIndicatorRangeInfo)
                {
                    moved = ((StiBarBase)parentTag).RangeList.MoveUp(tag as StiIndicatorRangeInfo);
                }
                else if (tag is StiStateIndicatorFilter)
                {
                    moved = ((StiStateIndicator)parentTag).Filters.MoveUp(tag as StiStateIndicatorFilter);
                }
                else if (tag is StiScaleBase)
                {
                    moved = ((StiGauge)parentTag).Scales.MoveUp(tag as StiScaleBase);
                }
                else if (tag is StiGaugeElement)
                {
                    moved = ((StiScaleBase)parentTag).Items.MoveUp(tag as StiGaugeElement);
                }

                // When nothing moved (for example, the first item), the tree is left as it is.
                if (moved)
                {
                    this.Build();
                }
            }
            this.gaugeEditor.RefreshElementView();
        }

        /// <summary>
        /// Mirror of ButtonMoveUp_Click using MoveDown. Only a real change triggers a rebuild, and
        /// the moved object stays selected through Build's reference match.
        /// </summary>
        private void ButtonMoveDown_Click(object sender, RoutedEventArgs e)
        {
            var node = this.treeViewGauge.SelectedItem as StiTreeViewItem;
            if (node != null)
            {
                object tag = node.Tag;

                if (tag is StiGauge)
                    return;

                object parentTag = ((StiTreeViewItem)node.Parent).Tag;
                bool moved = false;

                if (tag is StiRangeBase)
                {
                    moved = ((StiScaleRangeList)parentTag).Ranges.MoveDown(tag as StiRangeBase);
                }
                else if (tag is StiCustomValueBase)
                {
                    moved = ((IStiTickCustom)parentTag).Values.MoveDown(tag as StiCustomValueBase);
                }
                else if (tag is StiIndicatorRangeInfo)
                {
                    moved = ((StiBarBase)parentTag).RangeList.MoveDown(tag as StiIndicatorRangeInfo);
                }
                else if (tag is StiStateIndicatorFilter)
                {
                    moved = ((StiStateIndicator)parentTag).Filters.MoveDown(tag as StiStateIndicatorFilter);
                }
                else if (tag is StiScaleBase)
                {
                    moved = ((StiGauge)parentTag).Scales.MoveDown(tag as StiScaleBase);
                }
                else if (tag is StiGaugeElement)
                {
                    moved = ((StiScaleBase)parentTag).Items.MoveDown(tag as StiGaugeElement);
                }

                // When nothing moved (the last item), no rebuild is needed.
                if (moved)
                {
                    this.Build();
                }
            }
            this.gaugeEditor.RefreshElementView();
        }

        /// <summary>
        /// Delete runs the same removal as the button. Handled stops the tree from processing the
        /// key further.
        /// </summary>
        private void TreeViewGauge_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                e.Handled = true;
                this.ButtonRemoveItem_Click(null, null);
            }
        }

        /// <summary>
        /// While the drop-down holds exactly one item, that item is cleared and the real menu is
        /// built in its place. After CreateMenu it holds eleven items, so this branch runs only
        /// once. CheckState then runs on every opening.
        /// </summary>
        private void MenuItemAddNewItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            if (this.miAddNewItem.Items.Count == 1)
            {
                this.miAddNewItem.Items.Clear();
                this.CreateMenu();
            }

            this.CheckState(false);
        }

        /// <summary>
        /// Maps a hit-tested element to the tree item that owns it by following the header layout
        /// made by CreateTreeViewItemContent. A TextBlock or Image leads to its StackPanel and then
        /// to the item, and a StackPanel leads straight to the item. Any other element gives null
        /// unless it is itself a StiTreeViewItem. The casts expect the TextBlock or Image to sit in
        /// such a header panel.
        /// </summary>
        private StiTreeViewItem GetTreeViewItem(IInputElement element)
        {
            if (element == null)
            {
                return null;
            }

            if (element is TextBlock)
            {
                return ((StackPanel)((TextBlock)element).Parent).Parent as StiTreeViewItem;
            }
            
            if (element is Image)
            {
                return ((StackPanel)((Image)element).Parent).Parent as StiTreeViewItem;
            }

            if (element is StackPanel)
            {
                return ((StackPanel)element).Parent as StiTreeViewItem;
            }

            return element as StiTreeViewItem;
        }

        /// <summary>
        /// Selects the node under the mouse so that commands act on the right-clicked node, and
        /// falls back to the root when nothing is selected. That selection change runs
        /// CheckStatePropertyGrid, which re-arms updateContextMenu, so the CheckState call at the
        /// end updates the ci items for the new node. The menu is built before CheckState, because
        /// SetVisibleItems needs the ci items.
        /// </summary>
        private void TreeViewContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var point = Mouse.GetPosition(treeViewGauge);
            // InputHitTest returns the innermost element at the point, usually the header's
            // TextBlock or Image, which GetTreeViewItem walks up from.
            var item = this.GetTreeViewItem(this.treeViewGauge.InputHitTest(point));

            if (item != null)
            {
                item.IsSelected = true;
            }

            if (this.treeViewGauge.SelectedItem == null)
            {
                ((StiTreeViewItem)this.treeViewGauge.Items[0]).IsSelected = true;
            }

            if (this.treeViewContextMenu.Items.Count == 0)
            {
                this.CreateContextMenu();
            }

            this.CheckState(true);
        }

        #region Constructors
        /// <summary>
        /// Creates the control for one gauge. The order matters: InitializeComponent creates the
        /// named controls that Localize, DoScaling and Build use. The shell and editor must be
        /// assigned before Build, because Build's selection change runs CheckStatePropertyGrid,
        /// which writes to the shell. The menus are not built here but on first opening.
        /// </summary>
        internal StiGaugeControl(StiGaugeDesignerWindow gaugeEditor, StiGauge gauge, PropertyGridV2Shell shell)
        {
            this.InitializeComponent();
            this.gaugeEditor = gaugeEditor;
            this.shell = shell;
            this.gauge = gauge;

            this.Localize();
            this.DoScaling();
            this.Build();
        }
        #endregion
    }
}
