/*
 * Edits one gauge in a WPF window. A tree mirrors the gauge's scales and their elements, the
 * property grid edits whatever tree node is selected, and buttons and menus add, remove and
 * reorder model objects. Every structural change is made on the model first. Build then throws the
 * tree away and regenerates it, carrying the selection across by object reference through
 * lastSelectedObject and selectedNode. The Add menu and the tree's context menu are filled lazily
 * on first open, and CheckState turns the current selection into enable flags for their commands.
 * Sample templates are applied by calling a static StiGaugeHelper method named by the menu item's
 * Tag, and the stretch option and window placement are saved when the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Primitives;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiGaugeDesignerWindow.xaml.
    /// </summary>
    public partial class StiGaugeDesignerWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Created in the constructor rather than in markup because it needs the report's designer
        /// control. Its PropertyChanged event rebuilds the tree, so every edit made here is
        /// reflected in the node labels.
        /// </summary>
        private StiPropertyGrid propertyGrid;
        /// <summary>
        /// The gauge being edited. The tree, the property grid and gaugePanel all show this one
        /// object, and every add, remove and move handler changes its collections directly rather
        /// than a copy.
        /// </summary>
        private readonly StiGauge gauge;

        /// <summary>
        /// Model object that was selected when Build started. The Build helpers compare each object
        /// they turn into a node against it by reference. Build clears it again at the end so a
        /// later rebuild starts without a leftover match.
        /// </summary>
        private object lastSelectedObject = null;
        /// <summary>
        /// New tree node whose Tag is the same object as lastSelectedObject, found during Build and
        /// selected once the tree is complete. If it stays null there was no match, and Build
        /// selects the root gauge node instead.
        /// </summary>
        private StiTreeViewItem selectedNode = null;

        /// <summary>
        /// Items of the ribbon Add menu. They are null until CreateMenu runs on the first opening
        /// of that menu, and SetVisibleItems writes their IsEnabled flags on each later refresh.
        /// </summary>
        private RibbonMainMenuItem miAddRadialScale;
        private RibbonMainMenuItem miAddLinearScale;
        private RibbonMainMenuItem miAddRadialTickMarkMajor;
        private RibbonMainMenuItem miAddRadialTickMarkMinor;
        private RibbonMainMenuItem miAddRadialTickMarkCustom;
        private RibbonMainMenuItem miAddRadialTickLabelMajor;
        private RibbonMainMenuItem miAddRadialTickLabelMinor;
        private RibbonMainMenuItem miAddRadialTickLabelCustom;
        private RibbonMainMenuItem miAddRadialRangeList;
        private RibbonMainMenuItem miAddRadialBar;
        private RibbonMainMenuItem miAddRadialMarker;
        private RibbonMainMenuItem miAddNeedle;
        private RibbonMainMenuItem miGroupRadialScale;
        private RibbonMainMenuItem miGroupLinearScale;
        private RibbonMainMenuItem miAddRadialStateIndicator;
        private RibbonMainMenuItem miAddLinearTickMarkMajor;
        private RibbonMainMenuItem miAddLinearTickMarkMinor;
        private RibbonMainMenuItem miAddLinearTickMarkCustom;
        private RibbonMainMenuItem miAddLinearTickLabelMajor;
        private RibbonMainMenuItem miAddLinearTickLabelMinor;
        private RibbonMainMenuItem miAddLinearTickLabelCustom;
        private RibbonMainMenuItem miAddLinearRangeList;
        private RibbonMainMenuItem miAddLinearBar;
        private RibbonMainMenuItem miAddLinearMarker;
        private RibbonMainMenuItem miAddLinearStateIndicator;
        private RibbonMainMenuItem miAddRadialRange;
        private RibbonMainMenuItem miAddLinearRange;
        private RibbonMainMenuItem miAddTickCustomValue;
        private RibbonMainMenuItem miAddStateIndicatorFilter;
        private RibbonMainMenuItem miAddBarRangeList;

        /// <summary>
        /// Parallel set for the tree's context menu, built by CreateContextMenu the first time that
        /// menu opens. Separate instances are needed because a WPF element can have only one
        /// logical parent, so the main menu items cannot also be placed here.
        /// </summary>
        private RibbonMainMenuItem ciAddRadialScale;
        private RibbonMainMenuItem ciAddRadialTickMarkMajor;
        private RibbonMainMenuItem ciAddRadialTickMarkMinor;
        private RibbonMainMenuItem ciAddRadialTickMarkCustom;
        private RibbonMainMenuItem ciAddRadialTickLabelMajor;
        private RibbonMainMenuItem ciAddRadialTickLabelMinor;
        private RibbonMainMenuItem ciAddRadialTickLabelCustom;
        private RibbonMainMenuItem ciAddRadialRangeList;
        private RibbonMainMenuItem ciAddRadialBar;
        private RibbonMainMenuItem ciAddRadialMarker;
        private RibbonMainMenuItem ciAddNeedle;
        private RibbonMainMenuItem ciAddRadialStateIndicator;
        private RibbonMainMenuItem ciGroupRadialScale;
        private RibbonMainMenuItem ciGroupLinearScale;
        private RibbonMainMenuItem ciAddTickCustomValue;
        private RibbonMainMenuItem ciAddStateIndicatorFilter;
        private RibbonMainMenuItem ciAddBarRangeList;
        private RibbonMainMenuItem ciAddLinearScale;
        private RibbonMainMenuItem ciAddLinearTickMarkMajor;
        private RibbonMainMenuItem ciAddLinearTickMarkMinor;
        private RibbonMainMenuItem ciAddLinearTickMarkCustom;
        private RibbonMainMenuItem ciAddLinearTickLabelMajor;
        private RibbonMainMenuItem ciAddLinearTickLabelMinor;
        private RibbonMainMenuItem ciAddLinearTickLabelCustom;
        private RibbonMainMenuItem ciAddLinearRangeList;
        private RibbonMainMenuItem ciAddLinearBar;
        private RibbonMainMenuItem ciAddLinearMarker;
        private RibbonMainMenuItem ciAddLinearStateIndicator;
        private RibbonMainMenuItem ciAddRadialRange;
        private RibbonMainMenuItem ciAddLinearRange;

        /// <summary>
        /// Set on every selection change and cleared once SetVisibleItems has updated the context
        /// menu. The enable state is therefore computed once per selection rather than on each
        /// opening.
        /// </summary>
        private bool updateContextMenu = true;
        /// <summary>
        /// Same gate for the main Add menu. That menu is refreshed from both PopupShowing and
        /// SubmenuOpened, so the second refresh for one selection does nothing.
        /// </summary>
        private bool updateMenu = true;
        #endregion

        #region Methods
        /// <summary>
        /// Pulls the window title, the samples caption and the three button tooltips from
        /// StiLocalization by category and key. The Add menu and sample headers built later are
        /// literal strings and are not affected by this method.
        /// </summary>
        private void Localize()
        {
            this.Title = StiLocalization.Get("Gauge", "GaugeEditorForm");
            this.textFinishedSamples.Text = StiLocalization.Get("Wizards", "groupTemplates");
            this.btRemoveItem.ToolTip = StiLocalization.Get("FormDictionaryDesigner", "Delete");
            this.btMoveUp.ToolTip = StiLocalization.Get("Chart", "MoveSeriesUp");
            this.btMoveDown.ToolTip = StiLocalization.Get("Chart", "MoveSeriesDown");
        }

        /// <summary>
        /// Builds the header of a tree node: an icon followed by its text in a horizontal
        /// StackPanel. GetTreeViewItem relies on exactly this nesting, a TextBlock or Image inside
        /// a StackPanel that is the node's Header, to map a mouse hit back to its node. A change to
        /// this layout must be mirrored there.
        /// </summary>
        private StackPanel CreateTreeViewItemContent(string text, string imageName)
        {
            var content = new StackPanel
            {
                Orientation = Orientation.Horizontal
            };

            var textBlock = new TextBlock();
            textBlock.Text = text;

            var image = new Image();
            // Pack URI into the Small icon folder of the design assembly's resources. With a 16 by
            // 16 box and Stretch.None the bitmap is shown at its own pixel size rather than scaled
            // to the box.
            image.Source = new BitmapImage(new Uri($"/Stimulsoft.Report.WpfDesign;component/Gauges/Images/Small/{imageName}", UriKind.RelativeOrAbsolute));
            image.Width = 16;
            image.Height = 16;
            image.Stretch = System.Windows.Media.Stretch.None;
            image.Margin = new Thickness(0, 0, 3, 0);

            // Image is added before the text so the icon sits on the left; the 3-unit right margin
            // set above separates it from the label.
            content.Children.Add(image);
            content.Children.Add(textBlock);

            return content;
        }

        /// <summary>
        /// Same pattern as the tree icons, but it loads from the Big folder at 32 by 32. It is used
        /// for every ribbon Add command and group icon in both menus.
        /// </summary>
        private Image CreateRibbonMainMenuItemImage(string imageName)
        {
            var image = new Image();
            image.Source = new BitmapImage(new Uri($"/Stimulsoft.Report.WpfDesign;component/Gauges/Images/Big/{imageName}", UriKind.RelativeOrAbsolute));
            image.Width = 32;
            image.Height = 32;
            image.Stretch = System.Windows.Media.Stretch.None;
            return image;
        }

        /// <summary>
        /// Rebuilds the whole tree from the gauge model. It is called after every change made
        /// through this window: add, remove, move, property edits and applied samples. Nodes are
        /// new objects on each call and only the model objects in their Tags carry over, which is
        /// why selection is restored by Tag.
        /// </summary>
        private void Build()
        {
            // Remember which model object was selected, because Items.Clear below discards the old
            // nodes and with them the selection.
            if (tvGauge.SelectedItem != null)
            {
                lastSelectedObject = (tvGauge.SelectedItem as StiTreeViewItem).Tag;
            }

            // The clear and refill are bracketed by BeginInit and EndInit (ISupportInitialize).
            // EndInit comes only after the selection has been restored.
            tvGauge.BeginInit();
            tvGauge.Items.Clear();

            // Root node, tagged with the gauge itself. tvGauge_SelectedItemChanged and the remove
            // and move handlers recognise it by that Tag and refuse to delete or move it.
            var gaugeNode = new StiTreeViewItem
            {
                Header = CreateTreeViewItemContent(gauge.Name, "gauge.png"),
                Tag = gauge
            };

            // Scales are shown in collection order, so moving a scale up or down in gauge.Scales
            // changes its place in the tree after the rebuild.
            foreach (StiScaleBase scale in gauge.Scales)
            {
                StiTreeViewItem scaleNode;

                // Only linear scales are tested for explicitly. Any scale that is not a
                // StiLinearScale goes down the radial branch.
                if (scale is StiLinearScale)
                {
                    scaleNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("LinearScale", "linearScale.png")
                    };
                    BuildLinearScale(scale as StiLinearScale, scaleNode);
                }
                else
                {
                    scaleNode = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("RadialScale", "radialScale.png")
                    };
                    BuildRadialScale(scale as StiRadialScale, scaleNode);
                }
                // Tag is set after the children are built. The child builders use the scale node
                // only as a container, so they do not need it yet.
                scaleNode.Tag = scale;

                gaugeNode.Items.Add(scaleNode);
                // Reference comparison: the node is re-selected only if the very same scale object
                // is still in the gauge.
                if (lastSelectedObject == scale) selectedNode = scaleNode;
            }

            tvGauge.Items.Add(gaugeNode);
            // All nodes are expanded on each rebuild, so a collapsed branch stays collapsed only
            // until the next change.
            StiTreeViewHelper.ExpandAll(tvGauge.Items);

            // The root was just added, so Items[0] is the gauge node. It becomes the fallback
            // selection when the previously selected object has gone. Setting IsSelected raises
            // SelectedItemChanged, which points the property grid at the node's Tag and refreshes
            // the buttons.
            if (selectedNode == null) ((StiTreeViewItem)tvGauge.Items[0]).IsSelected = true;
            else selectedNode.IsSelected = true;

            tvGauge.EndInit();

            // Asks the gauge preview to repaint, since the model may have changed since it was
            // last drawn.
            gaugePanel.InvalidateVisual();

            // Reset so that a stale reference cannot produce a match during a later Build.
            lastSelectedObject = null;
            selectedNode = null;
        }

        /// <summary>
        /// Adds one child node per recognised element of a linear scale, in the scale's Items
        /// order. Types are tested top to bottom and the first match wins. An element matching none
        /// gets no node and is left out of the tree while staying in the model. Custom ticks, range
        /// lists, bars and state indicators get a further level of children from the helper
        /// builders.
        /// </summary>
        private void BuildLinearScale(StiLinearScale scale, StiTreeViewItem scaleNode)
        {
            foreach (StiGaugeElement element in scale.Items)
            {
                // Stays null unless one of the type branches below recognises the element.
                StiTreeViewItem node = null;

                if (element is StiLinearTickMarkMajor)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickMarkMajor", "linearTickMarkMajor.png")
                    };
                }

                else if (element is StiLinearTickMarkMinor)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickMarkMinor", "linearTickMarkMinor.png")
                    };
                }

                else if (element is StiLinearTickMarkCustom)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickMarkCustom", "linearTickMarkCustom.png")
                    };
                    // Custom tick marks and labels list their individual values underneath. The
                    // cast goes through IStiTickCustom, which the linear and radial variants
                    // share.
                    BuildTickCustom(element as Stimulsoft.Report.Gauge.Primitives.IStiTickCustom, node, "linearTickMarkCustom.png");
                }

                else if (element is StiLinearTickLabelMajor)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickLabelMajor", "linearTickLabelMajor.png")
                    };
                }

                else if (element is StiLinearTickLabelMinor)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickLabelMinor", "linearTickLabelMinor.png")
                    };
                }

                else if (element is StiLinearTickLabelCustom)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickLabelCustom", "linearTickLabelCustom.png")
                    };
                    BuildTickCustom(element as Stimulsoft.Report.Gauge.Primitives.IStiTickCustom, node, "linearTickLabelCustom.png");
                }

                else if (element is StiLinearRangeList)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("RangeList", "linearRangeList.png")
                    };
                    // Each range of the list becomes a grandchild of the scale node.
                    BuildLinearRangeList(element as StiLinearRangeList, node);
                }

                else if (element is StiLinearBar)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("LinearBar", "linearBar.png")
                    };
                    // A bar's RangeList entries become its children. The helper is shared with
                    // radial bars through StiBarBase.
                    BuildBar(element as StiBarBase, node, "linearBar.png");
                }

                else if (element is StiLinearMarker)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("LinearMarker", "linearMaker.png")
                    };
                }

                else if (element is StiStateIndicator)
                {
                    // State indicators appear under both scale families. The same
                    // StiStateIndicator type is matched in BuildRadialScale, where it gets a
                    // different icon.
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("StateIndicator", "linearStateIndicator.png")
                    };
                    BuildIndicatorState(element as StiStateIndicator, node, "linearStateIndicator.png");
                }

                // Only recognised elements reach here. The Tag links the node back to the model
                // object for selection, property editing and the remove and move handlers.
                if (node != null)
                {
                    node.Tag = element;
                    scaleNode.Items.Add(node);
                    // Selection is restored to this element if it was the one selected before the
                    // rebuild.
                    if (lastSelectedObject == element) selectedNode = node;
                }
            }
        }

        /// <summary>
        /// Radial counterpart of BuildLinearScale. It uses the same first-match chain and the same
        /// rule of skipping unrecognised elements, plus a needle branch that exists only for radial
        /// scales.
        /// </summary>
        private void BuildRadialScale(StiRadialScale scale, StiTreeViewItem scaleNode)
        {
            foreach (StiGaugeElement element in scale.Items)
            {
                StiTreeViewItem node = null;

                if (element is StiRadialTickMarkMajor)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickMarkMajor", "radialTickMarkMajor.png")
                    };
                }

                else if (element is StiRadialTickMarkMinor)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickMarkMinor", "radialTickMarkMajor.png")
                    };
                }

                else if (element is StiRadialTickMarkCustom)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickMarkCustom", "radialTickMarkMajor.png")
                    };
                    BuildTickCustom(element as Stimulsoft.Report.Gauge.Primitives.IStiTickCustom, node, "radialTickMarkMajor.png");
                }

                else if (element is StiRadialTickLabelMajor)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickLabelMajor", "radialTickLabelMajor.png")
                    };
                }

                else if (element is StiRadialTickLabelMinor)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickLabelMinor", "radialTickLabelMinor.png")
                    };
                }

                else if (element is StiRadialTickLabelCustom)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("TickLabelCustom", "radialTickLabelCustom.png")
                    };
                    BuildTickCustom(element as Stimulsoft.Report.Gauge.Primitives.IStiTickCustom, node, "radialTickLabelCustom.png");
                }

                else if (element is StiRadialRangeList)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("RangeList", "radialRangeList.png")
                    };
                    BuildRadialRangeList(element as StiRadialRangeList, node);
                }

                else if (element is StiRadialBar)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("RadialBar", "radialBar.png")
                    };
                    BuildBar(element as StiBarBase, node, "radialBar.png");
                }

                else if (element is StiRadialMarker)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("RadialMarker", "radialBar.png")
                    };
                }

                else if (element is StiNeedle)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("Needle", "needle.png")
                    };
                }

                else if (element is StiStateIndicator)
                {
                    node = new StiTreeViewItem
                    {
                        Header = CreateTreeViewItemContent("StateIndicator", "radialStateIndicator.png")
                    };
                    BuildIndicatorState(element as StiStateIndicator, node, "radialStateIndicator.png");
                }

                // As in the linear builder, only a recognised element gets a node, a Tag and a
                // chance to be re-selected.
                if (node != null)
                {
                    node.Tag = element;
                    scaleNode.Items.Add(node);
                    if (lastSelectedObject == element) selectedNode = node;
                }
            }
        }

        /// <summary>
        /// Creates one node per range, labelled with its bounds. For a range with StartValue 0 and
        /// EndValue 50 the text is "Range: 0-50". The label is fixed when the node is built, which
        /// is one reason property edits trigger a rebuild.
        /// </summary>
        private void BuildLinearRangeList(StiLinearRangeList rangeList, StiTreeViewItem rangeListNode)
        {
            foreach (StiLinearRange range in rangeList.Ranges)
            {
                var node = new StiTreeViewItem
                {
                    Header = CreateTreeViewItemContent($"Range: {range.StartValue}-{range.EndValue}", "linearRange.png"),
                    Tag = range
                };

                rangeListNode.Items.Add(node);
                // Re-selects this range if it is the object that was selected before Build.
                if (lastSelectedObject == range) selectedNode = node;
            }
        }

        /// <summary>
        /// Same as BuildLinearRangeList for radial ranges; it differs only in the type it iterates
        /// and the icon.
        /// </summary>
        private void BuildRadialRangeList(StiRadialRangeList rangeList, StiTreeViewItem rangeListNode)
        {
            foreach (StiRadialRange range in rangeList.Ranges)
            {
                var node = new StiTreeViewItem
                {
                    Header = CreateTreeViewItemContent($"Range: {range.StartValue}-{range.EndValue}", "radialRange.png"),
                    Tag = range
                };

                rangeListNode.Items.Add(node);
                if (lastSelectedObject == range) selectedNode = node;
            }
        }

        /// <summary>
        /// Lists each custom value of a tick mark or label as its LocalizedName followed by its
        /// value. A value of 25 therefore shows as "&lt;LocalizedName&gt;: Value=25". Each node is
        /// tagged with the value object so it can be edited, moved and removed.
        /// </summary>
        private void BuildTickCustom(IStiTickCustom tickCustom, StiTreeViewItem rootNode, string imageName)
        {
            foreach (StiCustomValueBase value in tickCustom.Values)
            {
                var node = new StiTreeViewItem
                {
                    Header = CreateTreeViewItemContent($"{value.LocalizedName}: Value={value.Value}", "tickCustomValue.png"),
                    Tag = value
                };

                rootNode.Items.Add(node);
                if (lastSelectedObject == value) selectedNode = node;
            }
        }

        /// <summary>
        /// Lists each StiIndicatorRangeInfo of a bar, labelled through Value.ToString(). An entry
        /// with Value 30 shows as "IndicatorRangeInfo: Value=30".
        /// </summary>
        private void BuildBar(StiBarBase bar, StiTreeViewItem rootNode, string imageName)
        {
            foreach (StiIndicatorRangeInfo rangeInfo in bar.RangeList)
            {
                var node = new StiTreeViewItem
                {
                    Header = CreateTreeViewItemContent("IndicatorRangeInfo: Value=" + rangeInfo.Value.ToString(), "barRangeList.png"),
                    Tag = rangeInfo
                };

                rootNode.Items.Add(node);
                if (lastSelectedObject == rangeInfo) selectedNode = node;
            }
        }

        /// <summary>
        /// Lists each filter of a state indicator. The label is whatever the filter's ToString
        /// returns.
        /// </summary>
        private void BuildIndicatorState(StiStateIndicator indicator, StiTreeViewItem rootNode, string imageName)
        {
            foreach (StiStateIndicatorFilter filter in indicator.Filters)
            {
                var node = new StiTreeViewItem
                {
                    Header = CreateTreeViewItemContent(filter.ToString(), "stateIndicatorFilter.png"),
                    Tag = filter
                };

                rootNode.Items.Add(node);
                if (lastSelectedObject == filter) selectedNode = node;
            }
        }

        /// <summary>
        /// Depth-first search that selects the first node, in pre-order, whose Tag is the same
        /// object as tag; object == compares references. It returns true as soon as one node is
        /// selected so the recursion stops. False means nothing matched and the current selection
        /// is left alone. It is used after Build to move the selection to a newly added or
        /// surviving object.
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
                else
                {
                    // Recurse only into nodes that have children, and pass a true result from
                    // below straight up.
                    if (node.Items.Count > 0 && this.SelectedNodeByTag(node.Items, tag)) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Enables the move buttons from the selected object's position in its own collection: up
        /// unless it is first, down unless it is last, and neither when the collection has a single
        /// item. With three scales, index 0 enables only down, index 1 both and index 2 only up.
        /// Branches are tested in order and the first match wins, so the StiRangeBase test runs
        /// before the general StiGaugeElement one.
        /// </summary>
        private void CheckStateMoveButtons(object tag)
        {
            // Both start false, so any object that matches no branch below leaves both buttons
            // disabled.
            bool moveUp = false, moveDown = false;

            if (tag is StiScaleBase)
            {
                StiScaleBase parent = tag as StiScaleBase;
                // Scales find their siblings through the back-reference to their gauge.
                if (parent.Gauge.Scales.Count > 1)
                {
                    int index = parent.Gauge.Scales.IndexOf(parent);
                    if (index != 0) moveUp = true;
                    if (index != parent.Gauge.Scales.Count - 1) moveDown = true;
                }
            }

            else if (tag is StiRadialTickMarkCustomValue)
            {
                StiRadialTickMarkCustomValue item = tag as StiRadialTickMarkCustomValue;
                // Custom values are located through the tree instead. The parent node's Tag is the
                // owning custom tick object, so this depends on the tree shape that
                // BuildTickCustom creates.
                StiRadialTickMarkCustom parent = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiRadialTickMarkCustom;
                if (parent.Values.Count > 1)
                {
                    int index = parent.Values.IndexOf(item);
                    if (index != 0) moveUp = true;
                    if (index != parent.Values.Count - 1) moveDown = true;
                }
            }

            else if (tag is StiLinearTickMarkCustomValue)
            {
                StiLinearTickMarkCustomValue item = tag as StiLinearTickMarkCustomValue;
                StiLinearTickMarkCustom parent = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiLinearTickMarkCustom;
                if (parent.Values.Count > 1)
                {
                    int index = parent.Values.IndexOf(item);
                    if (index != 0) moveUp = true;
                    if (index != parent.Values.Count - 1) moveDown = true;
                }
            }

            else if (tag is StiRadialTickLabelCustomValue)
            {
                StiRadialTickLabelCustomValue item = tag as StiRadialTickLabelCustomValue;
                StiRadialTickLabelCustom parent = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiRadialTickLabelCustom;
                if (parent.Values.Count > 1)
                {
                    int index = parent.Values.IndexOf(item);
                    if (index != 0) moveUp = true;
                    if (index != parent.Values.Count - 1) moveDown = true;
                }
            }

            else if (tag is StiLinearTickLabelCustomValue)
            {
                StiLinearTickLabelCustomValue item = tag as StiLinearTickLabelCustomValue;
                StiLinearTickLabelCustom parent = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiLinearTickLabelCustom;
                if (parent.Values.Count > 1)
                {
                    int index = parent.Values.IndexOf(item);
                    if (index != 0) moveUp = true;
                    if (index != parent.Values.Count - 1) moveDown = true;
                }
            }

            else if (tag is StiStateIndicatorFilter)
            {
                StiStateIndicatorFilter item = tag as StiStateIndicatorFilter;
                // Filters likewise take their owner from the parent tree node.
                StiStateIndicator parent = ((tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiStateIndicator;
                if (parent.Filters.Count > 1)
                {
                    int index = parent.Filters.IndexOf(item);
                    if (index != 0) moveUp = true;
                    if (index != parent.Filters.Count - 1) moveDown = true;
                }
            }

            else if (tag is StiRangeBase)
            {
                // Ranges carry a reference to their own list, so no tree lookup is needed.
                StiRangeBase item = tag as StiRangeBase;
                if (item.RangeList.Ranges.Count > 1)
                {
                    int index = item.RangeList.Ranges.IndexOf(item);
                    if (index != 0) moveUp = true;
                    if (index != item.RangeList.Ranges.Count - 1) moveDown = true;
                }
            }

            else if (tag is StiGaugeElement)
            {
                // Any other gauge element is positioned within its scale's Items through its Scale
                // reference.
                StiGaugeElement item = tag as StiGaugeElement;
                if (item.Scale.Items.Count > 1)
                {
                    int index = item.Scale.Items.IndexOf(item);
                    if (index != 0) moveUp = true;
                    if (index != item.Scale.Items.Count - 1) moveDown = true;
                }
            }

            this.btMoveUp.IsEnabled = moveUp;
            this.btMoveDown.IsEnabled = moveDown;
        }

        /// <summary>
        /// Bag of enable flags passed from CheckState to SetVisibleItems. All fields default to
        /// false, so with no selection every selection-dependent Add command ends up disabled.
        /// </summary>
        private class stateHelper
        {
            public bool linearScaleVisible;
            public bool radialScaleVisible;
            public bool linearRangeVisible;
            public bool radialRangeVisible;
            public bool tickCustomValueVisible;
            public bool scaleRangeListVisible;
            public bool stateIndicatorFilterVisible;
        }

        /// <summary>
        /// Works out which Add commands fit the selected node and hands the result to
        /// SetVisibleItems; checkContextMenu picks whether the context menu or the main menu is
        /// updated. The tests run in three independent groups, so one selection can set several
        /// flags. For example, a linear bar enables both the linear element commands and Bar Range
        /// List.
        /// </summary>
        private void CheckState(bool checkContextMenu)
        {
            var state = new stateHelper();

            var treeViewItem = this.tvGauge.SelectedItem as StiTreeViewItem;

            if (treeViewItem != null)
            {
                Object itemObj = treeViewItem.Tag;

                #region Check item state
                // Handles children of custom ticks, bars and state indicators, plus custom tick
                // containers themselves: each enables adding a sibling value. treeViewItem moves
                // up to the parent node so the later parent lookup starts one level higher.
                // itemObj itself is not changed.
                if (itemObj is StiCustomValueBase || itemObj is IStiTickCustom)
                {
                    state.tickCustomValueVisible = true;
                    treeViewItem = treeViewItem.Parent as StiTreeViewItem;
                }
                else if (itemObj is StiIndicatorRangeInfo)
                {
                    state.scaleRangeListVisible = true;
                    treeViewItem = treeViewItem.Parent as StiTreeViewItem;
                }
                else if (itemObj is StiStateIndicatorFilter)
                {
                    state.stateIndicatorFilterVisible = true;
                    treeViewItem = treeViewItem.Parent as StiTreeViewItem;
                }
                // The second group decides which scale family the selection belongs to. Selecting
                // a scale itself enables the element commands for that family.
                if (itemObj is StiLinearScale)
                {
                    state.linearScaleVisible = true;
                }
                else if (itemObj is StiRadialScale)
                {
                    state.radialScaleVisible = true;
                }
                else if (itemObj is StiLinearRange || itemObj is StiLinearRangeList)
                {
                    // A range list, or a range inside one, enables both the element commands of
                    // its family and the matching range command.
                    state.linearScaleVisible = true;
                    state.linearRangeVisible = true;
                }
                else if (itemObj is StiRadialRange || itemObj is StiRadialRangeList)
                {
                    state.radialScaleVisible = true;
                    state.radialRangeVisible = true;
                }
                else
                {
                    // For other elements the ElementType decides the family. An element that
                    // reports neither Linear nor Radial is classified by the Tag of treeViewItem's
                    // parent node, which is the scale when treeViewItem still points at the
                    // element's own node.
                    var element = itemObj as StiGaugeElement;
                    if (element != null)
                    {
                        if (element.ElementType == Stimulsoft.Report.Gauge.StiGaugeElemenType.Linear)
                        {
                            state.linearScaleVisible = true;
                        }
                        else if (element.ElementType == Stimulsoft.Report.Gauge.StiGaugeElemenType.Radial)
                        {
                            state.radialScaleVisible = true;
                        }
                        else
                        {
                            if ((treeViewItem.Parent as StiTreeViewItem).Tag is StiLinearScale) state.linearScaleVisible = true;
                            else if ((treeViewItem.Parent as StiTreeViewItem).Tag is StiRadialScale) state.radialScaleVisible = true;
                        }
                    }
                }
                // Third group: a selected bar or state indicator enables adding children to it.
                if (itemObj is StiBarBase)
                {
                    state.scaleRangeListVisible = true;
                }
                if (itemObj is StiStateIndicator)
                {
                    state.stateIndicatorFilterVisible = true;
                }
                #endregion
            }

            // This runs even when nothing is selected, in which case every flag is false.
            SetVisibleItems(state, checkContextMenu);            
        }

        /// <summary>
        /// Copies the flags onto one menu's items. Each menu is refreshed at most once per
        /// selection change, thanks to its update flag. The scale-creating commands are not set
        /// here, so adding a new radial or linear scale keeps whatever enable state it already has,
        /// regardless of selection.
        /// </summary>
        private void SetVisibleItems(stateHelper state, bool checkContextMenu)
        {            
            if (checkContextMenu)
            {
                // The context menu has already been refreshed for the current selection, so
                // nothing needs to change.
                if (!updateContextMenu) { return; }

                // Cleared before the work, so repeated openings reuse this state until
                // tvGauge_SelectedItemChanged sets the flag again.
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
                // Range commands follow their own flag, which CheckState sets only for range lists
                // and ranges.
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

                // These three follow the child-collection flags rather than the scale family.
                ciAddTickCustomValue.IsEnabled = state.tickCustomValueVisible;
                ciAddStateIndicatorFilter.IsEnabled = state.stateIndicatorFilterVisible;
                ciAddBarRangeList.IsEnabled = state.scaleRangeListVisible;
            }
            else
            {
                // Same once-per-selection gate for the main Add menu.
                if (!updateMenu) { return; }

                updateMenu = false;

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
                this.miAddRadialStateIndicator.IsEnabled = state.radialScaleVisible;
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
                this.miAddLinearStateIndicator.IsEnabled = state.linearScaleVisible;
                this.miAddLinearRange.IsEnabled = state.linearRangeVisible;

                this.miAddTickCustomValue.IsEnabled = state.tickCustomValueVisible;
                this.miAddStateIndicatorFilter.IsEnabled = state.stateIndicatorFilterVisible;
                this.miAddBarRangeList.IsEnabled = state.scaleRangeListVisible;
            }
        }

        /// <summary>
        /// Appends the new scale after the existing ones and rebuilds. Build first re-selects the
        /// old selection, and the SelectedNodeByTag call then moves it to the new scale so its
        /// properties show immediately.
        /// </summary>
        private void AddNewScale(StiScaleBase scale, Type type)
        {
            gauge.Scales.Add(scale);
            this.Build();
            SelectedNodeByTag(this.tvGauge.Items, scale);
        }

        /// <summary>
        /// Adds a new element to a scale chosen from the selection: the selected node itself if it
        /// is a scale, otherwise its parent node if that is a scale. A node must be selected, which
        /// the context menu's Opened handler ensures by falling back to the root. Example: with a
        /// needle selected under a radial scale, the parent's Tag is that scale, and the new
        /// element goes to the end of its Items.
        /// </summary>
        private void AddNewGaugeElement(StiGaugeElement element, Type type)
        {
            StiScaleBase parent = null;
            if ((this.tvGauge.SelectedItem as StiTreeViewItem).Tag is StiScaleBase)
            {
                parent = (this.tvGauge.SelectedItem as StiTreeViewItem).Tag as StiScaleBase;
            }
            else if (((this.tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag is StiScaleBase)
            {
                parent = ((this.tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiScaleBase;
            }

            // With a selection two levels below a scale, such as a range or a custom value, no
            // scale is found. Nothing is added, and the selection call below finds no node.
            if (parent != null)
            {
                parent.Items.Add(element);
                this.Build();
            }

            SelectedNodeByTag(this.tvGauge.Items, element);
        }

        /// <summary>
        /// Uses the same selection rule as AddNewGaugeElement, but the owner must be a
        /// StiScaleRangeList: either the selected list or the parent of a selected range. The
        /// concrete range type comes from the clicked menu item, which CheckState enables only when
        /// a list or range of the matching family is selected.
        /// </summary>
        private void AddNewRange(StiRangeBase rangeBase)
        {
            StiScaleRangeList parent = null;
            if ((this.tvGauge.SelectedItem as StiTreeViewItem).Tag is StiScaleRangeList)
            {
                parent = (this.tvGauge.SelectedItem as StiTreeViewItem).Tag as StiScaleRangeList;
            }
            else if (((this.tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag is StiScaleRangeList)
            {
                parent = ((this.tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag as StiScaleRangeList;
            }

            if (parent != null)
            {
                parent.Ranges.Add(rangeBase);
                this.Build();
            }

            // Moves the selection to the new range when it was added; otherwise no node carries it
            // and the selection stays.
            SelectedNodeByTag(this.tvGauge.Items, rangeBase);
        }

        /// <summary>
        /// Adds one value to a custom tick mark or label. The concrete value class is chosen to
        /// match the selection, whether the container or one of its values is selected. For
        /// example, a selected StiRadialTickLabelCustomValue yields a new
        /// StiRadialTickLabelCustomValue. Other selections do nothing.
        /// </summary>
        private void AddNewTickCustomValue()
        {
            StiCustomValueBase item = null;
            var tag = (this.tvGauge.SelectedItem as StiTreeViewItem).Tag;

            if (tag is StiCustomValueBase || tag is IStiTickCustom)
            {
                if (tag is StiLinearTickLabelCustomValue || tag is StiLinearTickLabelCustom)
                {
                    item = new StiLinearTickLabelCustomValue();
                }
                else if (tag is StiLinearTickMarkCustomValue || tag is StiLinearTickMarkCustom)
                {
                    item = new StiLinearTickMarkCustomValue();
                }
                else if (tag is StiRadialTickLabelCustomValue || tag is StiRadialTickLabelCustom)
                {
                    item = new StiRadialTickLabelCustomValue();
                }
                else if (tag is StiRadialTickMarkCustomValue || tag is StiRadialTickMarkCustom)
                {
                    item = new StiRadialTickMarkCustomValue();
                }

                // When a value was selected, the owner is its parent node's Tag, so the new value
                // is appended to the same container as its sibling.
                if (tag is StiCustomValueBase) tag = ((this.tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag;
                (tag as IStiTickCustom).Values.Add(item);
                this.Build();
                SelectedNodeByTag(this.tvGauge.Items, item);
            }
        }

        /// <summary>
        /// Adds an indicator range entry to a bar, chosen from either the bar or one of its
        /// existing entries. Radial bars and radial entries get a StiRadialIndicatorRangeInfo.
        /// Every other case gets the linear kind, since the else branch covers everything that is
        /// not radial.
        /// </summary>
        private void AddNewBarRangeList()
        {
            StiIndicatorRangeInfo item = null;
            var tag = (this.tvGauge.SelectedItem as StiTreeViewItem).Tag;

            if (tag is StiBarBase || tag is StiIndicatorRangeInfo)
            {
                if (tag is StiRadialBar || tag is StiRadialIndicatorRangeInfo)
                {
                    item = new StiRadialIndicatorRangeInfo();
                }
                else
                {
                    item = new StiLinearIndicatorRangeInfo();
                }

                // When an entry was selected, its parent node holds the bar that owns the list.
                if (tag is StiIndicatorRangeInfo) tag = ((this.tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag;
                (tag as StiBarBase).RangeList.Add(item);
                this.Build();
                SelectedNodeByTag(this.tvGauge.Items, item);
            }
        }

        /// <summary>
        /// Appends a new filter to the selected state indicator, or to the indicator owning the
        /// selected filter, then rebuilds and selects the new filter.
        /// </summary>
        private void AddNewStateIndicatorFilter()
        {
            var tag = (this.tvGauge.SelectedItem as StiTreeViewItem).Tag;

            if (tag is StiStateIndicator || tag is StiStateIndicatorFilter)
            {
                if (tag is StiStateIndicatorFilter) tag = ((this.tvGauge.SelectedItem as StiTreeViewItem).Parent as StiTreeViewItem).Tag;

                var item = new StiStateIndicatorFilter();
                (tag as StiStateIndicator).Filters.Add(item);
                this.Build();
                SelectedNodeByTag(this.tvGauge.Items, item);
            }
        }

        /// <summary>
        /// Creates the ribbon Add menu. Element, scale and range commands carry their model Type in
        /// Tag, and the click handler instantiates it. Tick Custom Value, State Indicator Filter
        /// and Bar Range List have no Tag because their handlers derive the type from the current
        /// selection. This is called only from miAddNewItem_SubmenuOpened while the menu still
        /// holds a single item.
        /// </summary>
        private void CreateMenu()
        {
            this.miGroupRadialScale = new RibbonMainMenuItem();
            this.miAddRadialScale = new RibbonMainMenuItem();
            this.miAddRadialTickMarkMajor = new RibbonMainMenuItem();
            this.miAddRadialTickMarkMinor = new RibbonMainMenuItem();
            this.miAddRadialTickMarkCustom = new RibbonMainMenuItem();
            this.miAddRadialTickLabelMajor = new RibbonMainMenuItem();
            this.miAddRadialTickLabelMinor = new RibbonMainMenuItem();
            this.miAddRadialTickLabelCustom = new RibbonMainMenuItem();
            this.miAddRadialRangeList = new RibbonMainMenuItem();
            this.miAddRadialBar = new RibbonMainMenuItem();
            this.miAddRadialMarker = new RibbonMainMenuItem();
            this.miAddNeedle = new RibbonMainMenuItem();
            this.miAddRadialStateIndicator = new RibbonMainMenuItem();

            this.miGroupLinearScale = new RibbonMainMenuItem();
            this.miAddLinearScale = new RibbonMainMenuItem();
            this.miAddLinearTickMarkMajor = new RibbonMainMenuItem();
            this.miAddLinearTickMarkMinor = new RibbonMainMenuItem();
            this.miAddLinearTickMarkCustom = new RibbonMainMenuItem();
            this.miAddLinearTickLabelMajor = new RibbonMainMenuItem();
            this.miAddLinearTickLabelMinor = new RibbonMainMenuItem();
            this.miAddLinearTickLabelCustom = new RibbonMainMenuItem();
            this.miAddLinearRangeList = new RibbonMainMenuItem();
            this.miAddLinearBar = new RibbonMainMenuItem();
            this.miAddLinearMarker = new RibbonMainMenuItem();
            this.miAddLinearStateIndicator = new RibbonMainMenuItem();

            this.miAddRadialRange = new RibbonMainMenuItem();
            this.miAddLinearRange = new RibbonMainMenuItem();
            this.miAddTickCustomValue = new RibbonMainMenuItem();
            this.miAddStateIndicatorFilter = new RibbonMainMenuItem();
            this.miAddBarRangeList = new RibbonMainMenuItem();

            // Radial group: a submenu holding the scale command and all radial element commands,
            // split by separators into tick, range list, bar/marker/needle and state indicator
            // sections.
            this.miGroupRadialScale.Icon = CreateRibbonMainMenuItemImage("radialScale.png");
            this.miGroupRadialScale.Header = "Radial Scale";
            this.miGroupRadialScale.SubHeader = "Radial Scale";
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

            this.miAddRadialScale.Icon = CreateRibbonMainMenuItemImage("radialScale.png");
            // This Type decides what AddNewScale_Click creates, so changing it changes what the
            // command adds.
            this.miAddRadialScale.Tag = typeof(StiRadialScale);
            this.miAddRadialScale.Header = "Radial Scale";
            this.miAddRadialScale.Click += this.AddNewScale_Click;

            this.miAddRadialTickMarkMajor.Icon = CreateRibbonMainMenuItemImage("radialTickMarkMajor.png");
            this.miAddRadialTickMarkMajor.Tag = typeof(StiRadialTickMarkMajor);
            this.miAddRadialTickMarkMajor.Header = "Radial Tick Mark Major";
            this.miAddRadialTickMarkMajor.Click += this.AddNewGaugeElement_Click;

            this.miAddRadialTickMarkMinor.Icon = CreateRibbonMainMenuItemImage("radialTickMarkMinor.png");
            this.miAddRadialTickMarkMinor.Tag = typeof(StiRadialTickMarkMinor);
            this.miAddRadialTickMarkMinor.Header = "Radial Tick Mark Minor";
            this.miAddRadialTickMarkMinor.Click += this.AddNewGaugeElement_Click;

            this.miAddRadialTickMarkCustom.Icon = CreateRibbonMainMenuItemImage("radialTickMarkCustom.png");
            this.miAddRadialTickMarkCustom.Tag = typeof(StiRadialTickMarkCustom);
            this.miAddRadialTickMarkCustom.Header = "Radial Tick Mark Custom";
            this.miAddRadialTickMarkCustom.Click += this.AddNewGaugeElement_Click;

            this.miAddRadialTickLabelMajor.Icon = CreateRibbonMainMenuItemImage("radialTickLabelMajor.png");
            this.miAddRadialTickLabelMajor.Tag = typeof(StiRadialTickLabelMajor);
            this.miAddRadialTickLabelMajor.Header = "Radial Tick Label Major";
            this.miAddRadialTickLabelMajor.Click += this.AddNewGaugeElement_Click;

            this.miAddRadialTickLabelMinor.Icon = CreateRibbonMainMenuItemImage("radialTickLabelMinor.png");
            this.miAddRadialTickLabelMinor.Tag = typeof(StiRadialTickLabelMinor);
            this.miAddRadialTickLabelMinor.Header = "Radial Tick Label Minor";
            this.miAddRadialTickLabelMinor.Click += this.AddNewGaugeElement_Click;

            this.miAddRadialTickLabelCustom.Icon = CreateRibbonMainMenuItemImage("RadialTickLabelCustom.png");
            this.miAddRadialTickLabelCustom.Tag = typeof(StiRadialTickLabelCustom);
            this.miAddRadialTickLabelCustom.Header = "Radial Tick Label Custom";
            this.miAddRadialTickLabelCustom.Click += this.AddNewGaugeElement_Click;

            this.miAddRadialRangeList.Icon = CreateRibbonMainMenuItemImage("radialRange.png");
            this.miAddRadialRangeList.Tag = typeof(StiRadialRangeList);
            this.miAddRadialRangeList.Header = "Radial Range List";
            this.miAddRadialRangeList.Click += this.AddNewGaugeElement_Click;

            this.miAddRadialBar.Icon = CreateRibbonMainMenuItemImage("radialBar.png");
            this.miAddRadialBar.Tag = typeof(StiRadialBar);
            this.miAddRadialBar.Header = "Radial Bar";
            this.miAddRadialBar.Click += this.AddNewGaugeElement_Click;

            this.miAddRadialMarker.Icon = CreateRibbonMainMenuItemImage("radialMarker.png");
            this.miAddRadialMarker.Tag = typeof(StiRadialMarker);
            this.miAddRadialMarker.Header = "Radial Marker";
            this.miAddRadialMarker.Click += this.AddNewGaugeElement_Click;

            this.miAddNeedle.Icon = CreateRibbonMainMenuItemImage("needle.png");
            this.miAddNeedle.Tag = typeof(StiNeedle);
            this.miAddNeedle.Header = "Needle";
            this.miAddNeedle.Click += this.AddNewGaugeElement_Click;

            this.miAddRadialStateIndicator.Icon = CreateRibbonMainMenuItemImage("stateIndicator.png");
            // The radial and linear State Indicator commands both carry the StiStateIndicator
            // type. The scale it lands in is decided by the selection in AddNewGaugeElement.
            this.miAddRadialStateIndicator.Tag = typeof(StiStateIndicator);
            this.miAddRadialStateIndicator.Header = "State Indicator";
            this.miAddRadialStateIndicator.Click += this.AddNewGaugeElement_Click;

            this.miGroupLinearScale.Icon = CreateRibbonMainMenuItemImage("linearScale.png");
            this.miGroupLinearScale.Header = "Linear Scale";
            this.miGroupLinearScale.SubHeader = "Linear Scale";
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

            this.miAddLinearScale.Icon = CreateRibbonMainMenuItemImage("linearScale.png");
            this.miAddLinearScale.Tag = typeof(StiLinearScale);
            this.miAddLinearScale.Header = "Linear Scale";
            this.miAddLinearScale.Click += this.AddNewScale_Click;

            this.miAddLinearTickMarkMajor.Icon = CreateRibbonMainMenuItemImage("linearTickMarkMajor.png");
            this.miAddLinearTickMarkMajor.Tag = typeof(StiLinearTickMarkMajor);
            this.miAddLinearTickMarkMajor.Header = "Linear Tick Mark Major";
            this.miAddLinearTickMarkMajor.Click += this.AddNewGaugeElement_Click;

            this.miAddLinearTickMarkMinor.Icon = CreateRibbonMainMenuItemImage("linearTickMarkMinor.png");
            this.miAddLinearTickMarkMinor.Tag = typeof(StiLinearTickMarkMinor);
            this.miAddLinearTickMarkMinor.Header = "Linear Tick Mark Minor";
            this.miAddLinearTickMarkMinor.Click += this.AddNewGaugeElement_Click;

            this.miAddLinearTickMarkCustom.Icon = CreateRibbonMainMenuItemImage("linearTickMarkCustom.png");
            this.miAddLinearTickMarkCustom.Tag = typeof(StiLinearTickMarkCustom);
            this.miAddLinearTickMarkCustom.Header = "Linear Tick Mark Custom";
            this.miAddLinearTickMarkCustom.Click += this.AddNewGaugeElement_Click;

            this.miAddLinearTickLabelMajor.Icon = CreateRibbonMainMenuItemImage("linearTickLabelMajor.png");
            this.miAddLinearTickLabelMajor.Tag = typeof(StiLinearTickLabelMajor);
            this.miAddLinearTickLabelMajor.Header = "Linear Tick Label Major";
            this.miAddLinearTickLabelMajor.Click += this.AddNewGaugeElement_Click;

            this.miAddLinearTickLabelMinor.Icon = CreateRibbonMainMenuItemImage("linearTickLabelMinor.png");
            this.miAddLinearTickLabelMinor.Tag = typeof(StiLinearTickLabelMinor);
            this.miAddLinearTickLabelMinor.Header = "Linear Tick Label Minor";
            this.miAddLinearTickLabelMinor.Click += this.AddNewGaugeElement_Click;

            this.miAddLinearTickLabelCustom.Icon = CreateRibbonMainMenuItemImage("linearTickLabelCustom.png");
            this.miAddLinearTickLabelCustom.Tag = typeof(StiLinearTickLabelCustom);
            this.miAddLinearTickLabelCustom.Header = "Linear Tick Label Custom";
            this.miAddLinearTickLabelCustom.Click += this.AddNewGaugeElement_Click;

            this.miAddLinearRangeList.Icon = CreateRibbonMainMenuItemImage("linearRange.png");
            this.miAddLinearRangeList.Tag = typeof(StiLinearRangeList);
            this.miAddLinearRangeList.Header = "Linear Range List";
            this.miAddLinearRangeList.Click += this.AddNewGaugeElement_Click;

            this.miAddLinearBar.Icon = CreateRibbonMainMenuItemImage("linearBar.png");
            this.miAddLinearBar.Tag = typeof(StiLinearBar);
            this.miAddLinearBar.Header = "Linear Bar";
            this.miAddLinearBar.Click += this.AddNewGaugeElement_Click;

            this.miAddLinearMarker.Icon = CreateRibbonMainMenuItemImage("linearMaker.png");
            this.miAddLinearMarker.Tag = typeof(StiLinearMarker);
            this.miAddLinearMarker.Header = "Linear Marker";
            this.miAddLinearMarker.Click += this.AddNewGaugeElement_Click;

            this.miAddLinearStateIndicator.Icon = CreateRibbonMainMenuItemImage("stateIndicatorLinear.png");
            this.miAddLinearStateIndicator.Tag = typeof(StiStateIndicator);
            this.miAddLinearStateIndicator.Header = "State Indicator";
            this.miAddLinearStateIndicator.Click += this.AddNewGaugeElement_Click;

            this.miAddRadialRange.Icon = CreateRibbonMainMenuItemImage("radialRangeList.png");
            // Range commands sit at the top level, outside the scale groups, and go through
            // AddNewRange_Click.
            this.miAddRadialRange.Tag = typeof(StiRadialRange);
            this.miAddRadialRange.Header = "Radial Range";
            this.miAddRadialRange.Click += this.AddNewRange_Click;

            this.miAddLinearRange.Icon = CreateRibbonMainMenuItemImage("linearRangeList.png");
            this.miAddLinearRange.Tag = typeof(StiLinearRange);
            this.miAddLinearRange.Header = "Linear Range";
            this.miAddLinearRange.Click += this.AddNewRange_Click;

            // No Tag here: AddNewTickCustomValue works out the value type from the selected node.
            this.miAddTickCustomValue.Icon = CreateRibbonMainMenuItemImage("tickCustomValue.png");
            this.miAddTickCustomValue.Header = "Tick Custom Value";
            this.miAddTickCustomValue.Click += this.AddNewTickCustomValue_Click;

            this.miAddStateIndicatorFilter.Icon = CreateRibbonMainMenuItemImage("stateIndicatorFilter.png");
            this.miAddStateIndicatorFilter.Header = "State Indicator Filter";
            this.miAddStateIndicatorFilter.Click += this.AddNewStateIndicatorFilter_Click;

            this.miAddBarRangeList.Icon = CreateRibbonMainMenuItemImage("barRangeList.png");
            this.miAddBarRangeList.Header = "Bar Range List";
            this.miAddBarRangeList.Click += this.AddNewBarRangeList_Click;

            // Top-level layout: the two scale groups first, then the range, custom value, filter
            // and bar range commands, each section separated from the next.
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
        /// Builds the tree's context menu with the same structure, types and handlers as
        /// CreateMenu, but using the ci fields. It is called from treeViewContextMenu_Opened only
        /// while that menu is still empty, so it runs once.
        /// </summary>
        private void CreateContextMenu()
        {
            this.ciGroupRadialScale = new RibbonMainMenuItem();
            this.ciAddRadialScale = new RibbonMainMenuItem();
            this.ciAddRadialTickMarkMajor = new RibbonMainMenuItem();
            this.ciAddRadialTickMarkMinor = new RibbonMainMenuItem();
            this.ciAddRadialTickMarkCustom = new RibbonMainMenuItem();
            this.ciAddRadialTickLabelMajor = new RibbonMainMenuItem();
            this.ciAddRadialTickLabelMinor = new RibbonMainMenuItem();
            this.ciAddRadialTickLabelCustom = new RibbonMainMenuItem();
            this.ciAddRadialRangeList = new RibbonMainMenuItem();
            this.ciAddRadialBar = new RibbonMainMenuItem();
            this.ciAddRadialMarker = new RibbonMainMenuItem();
            this.ciAddNeedle = new RibbonMainMenuItem();
            this.ciAddRadialStateIndicator = new RibbonMainMenuItem();

            this.ciGroupLinearScale = new RibbonMainMenuItem();
            this.ciAddLinearScale = new RibbonMainMenuItem();
            this.ciAddLinearTickMarkMajor = new RibbonMainMenuItem();
            this.ciAddLinearTickMarkMinor = new RibbonMainMenuItem();
            this.ciAddLinearTickMarkCustom = new RibbonMainMenuItem();
            this.ciAddLinearTickLabelMajor = new RibbonMainMenuItem();
            this.ciAddLinearTickLabelMinor = new RibbonMainMenuItem();
            this.ciAddLinearTickLabelCustom = new RibbonMainMenuItem();
            this.ciAddLinearRangeList = new RibbonMainMenuItem();
            this.ciAddLinearBar = new RibbonMainMenuItem();
            this.ciAddLinearMarker = new RibbonMainMenuItem();
            this.ciAddLinearStateIndicator = new RibbonMainMenuItem();

            this.ciAddRadialRange = new RibbonMainMenuItem();
            this.ciAddLinearRange = new RibbonMainMenuItem();
            this.ciAddTickCustomValue = new RibbonMainMenuItem();
            this.ciAddStateIndicatorFilter = new RibbonMainMenuItem();
            this.ciAddBarRangeList = new RibbonMainMenuItem();

            this.ciGroupRadialScale.Icon = CreateRibbonMainMenuItemImage("radialScale.png");
            this.ciGroupRadialScale.Header = "Radial Scale";
            this.ciGroupRadialScale.SubHeader = "Radial Scale";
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

            this.ciAddRadialScale.Icon = CreateRibbonMainMenuItemImage("radialScale.png");
            this.ciAddRadialScale.Tag = typeof(StiRadialScale);
            this.ciAddRadialScale.Header = "Radial Scale";
            this.ciAddRadialScale.Click += this.AddNewScale_Click;

            this.ciAddRadialTickMarkMajor.Icon = CreateRibbonMainMenuItemImage("radialTickMarkMajor.png");
            this.ciAddRadialTickMarkMajor.Tag = typeof(StiRadialTickMarkMajor);
            this.ciAddRadialTickMarkMajor.Header = "Radial Tick Mark Major";
            this.ciAddRadialTickMarkMajor.Click += this.AddNewGaugeElement_Click;

            this.ciAddRadialTickMarkMinor.Icon = CreateRibbonMainMenuItemImage("radialTickMarkMinor.png");
            this.ciAddRadialTickMarkMinor.Tag = typeof(StiRadialTickMarkMinor);
            this.ciAddRadialTickMarkMinor.Header = "Radial Tick Mark Minor";
            this.ciAddRadialTickMarkMinor.Click += this.AddNewGaugeElement_Click;

            this.ciAddRadialTickMarkCustom.Icon = CreateRibbonMainMenuItemImage("radialTickMarkCustom.png");
            this.ciAddRadialTickMarkCustom.Tag = typeof(StiRadialTickMarkCustom);
            this.ciAddRadialTickMarkCustom.Header = "Radial Tick Mark Custom";
            this.ciAddRadialTickMarkCustom.Click += this.AddNewGaugeElement_Click;

            this.ciAddRadialTickLabelMajor.Icon = CreateRibbonMainMenuItemImage("radialTickLabelMajor.png");
            this.ciAddRadialTickLabelMajor.Tag = typeof(StiRadialTickLabelMajor);
            this.ciAddRadialTickLabelMajor.Header = "Radial Tick Label Major";
            this.ciAddRadialTickLabelMajor.Click += this.AddNewGaugeElement_Click;

            this.ciAddRadialTickLabelMinor.Icon = CreateRibbonMainMenuItemImage("radialTickLabelMinor.png");
            this.ciAddRadialTickLabelMinor.Tag = typeof(StiRadialTickLabelMinor);
            this.ciAddRadialTickLabelMinor.Header = "Radial Tick Label Minor";
            this.ciAddRadialTickLabelMinor.Click += this.AddNewGaugeElement_Click;

            this.ciAddRadialTickLabelCustom.Icon = CreateRibbonMainMenuItemImage("radialTickLabelCustom.png");
            this.ciAddRadialTickLabelCustom.Tag = typeof(StiRadialTickLabelCustom);
            this.ciAddRadialTickLabelCustom.Header = "Radial Tick Label Custom";
            this.ciAddRadialTickLabelCustom.Click += this.AddNewGaugeElement_Click;

            this.ciAddRadialRangeList.Icon = CreateRibbonMainMenuItemImage("radialRange.png");
            this.ciAddRadialRangeList.Tag = typeof(StiRadialRangeList);
            this.ciAddRadialRangeList.Header = "Radial Range List";
            this.ciAddRadialRangeList.Click += this.AddNewGaugeElement_Click;

            this.ciAddRadialBar.Icon = CreateRibbonMainMenuItemImage("radialBar.png");
            this.ciAddRadialBar.Tag = typeof(StiRadialBar);
            this.ciAddRadialBar.Header = "Radial Bar";
            this.ciAddRadialBar.Click += this.AddNewGaugeElement_Click;

            this.ciAddRadialMarker.Icon = CreateRibbonMainMenuItemImage("radialMarker.png");
            this.ciAddRadialMarker.Tag = typeof(StiRadialMarker);
            this.ciAddRadialMarker.Header = "Radial Marker";
            this.ciAddRadialMarker.Click += this.AddNewGaugeElement_Click;

            this.ciAddNeedle.Icon = CreateRibbonMainMenuItemImage("needle.png");
            this.ciAddNeedle.Tag = typeof(StiNeedle);
            this.ciAddNeedle.Header = "Needle";
            this.ciAddNeedle.Click += this.AddNewGaugeElement_Click;

            // Unlike the main menu, the context menu labels its two state indicator commands with
            // the scale family they belong to.
            this.ciAddRadialStateIndicator.Icon = CreateRibbonMainMenuItemImage("stateIndicator.png");
            this.ciAddRadialStateIndicator.Tag = typeof(StiStateIndicator);
            this.ciAddRadialStateIndicator.Header = "Radial State Indicator";
            this.ciAddRadialStateIndicator.Click += this.AddNewGaugeElement_Click;

            this.ciGroupLinearScale.Icon = CreateRibbonMainMenuItemImage("linearScale.png");
            this.ciGroupLinearScale.Header = "Linear Scale";
            this.ciGroupLinearScale.SubHeader = "Linear Scale";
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

            this.ciAddLinearScale.Icon = CreateRibbonMainMenuItemImage("linearScale.png");
            this.ciAddLinearScale.Tag = typeof(StiLinearScale);
            this.ciAddLinearScale.Header = "Linear Scale";
            this.ciAddLinearScale.Click += this.AddNewScale_Click;

            this.ciAddLinearTickMarkMajor.Icon = CreateRibbonMainMenuItemImage("linearTickMarkMajor.png");
            this.ciAddLinearTickMarkMajor.Tag = typeof(StiLinearTickMarkMajor);
            this.ciAddLinearTickMarkMajor.Header = "Linear Tick Mark Major";
            this.ciAddLinearTickMarkMajor.Click += this.AddNewGaugeElement_Click;

            this.ciAddLinearTickMarkMinor.Icon = CreateRibbonMainMenuItemImage("linearTickMarkMinor.png");
            this.ciAddLinearTickMarkMinor.Tag = typeof(StiLinearTickMarkMinor);
            this.ciAddLinearTickMarkMinor.Header = "Linear Tick Mark Minor";
            this.ciAddLinearTickMarkMinor.Click += this.AddNewGaugeElement_Click;

            this.ciAddLinearTickMarkCustom.Icon = CreateRibbonMainMenuItemImage("linearTickMarkCustom.png");
            this.ciAddLinearTickMarkCustom.Tag = typeof(StiLinearTickMarkCustom);
            this.ciAddLinearTickMarkCustom.Header = "Linear Tick Mark Custom";
            this.ciAddLinearTickMarkCustom.Click += this.AddNewGaugeElement_Click;

            this.ciAddLinearTickLabelMajor.Icon = CreateRibbonMainMenuItemImage("linearTickLabelMajor.png");
            this.ciAddLinearTickLabelMajor.Tag = typeof(StiLinearTickLabelMajor);
            this.ciAddLinearTickLabelMajor.Header = "Linear Tick Label Major";
            this.ciAddLinearTickLabelMajor.Click += this.AddNewGaugeElement_Click;

            this.ciAddLinearTickLabelMinor.Icon = CreateRibbonMainMenuItemImage("linearTickLabelMinor.png");
            this.ciAddLinearTickLabelMinor.Tag = typeof(StiLinearTickLabelMinor);
            this.ciAddLinearTickLabelMinor.Header = "Linear Tick Label Minor";
            this.ciAddLinearTickLabelMinor.Click += this.AddNewGaugeElement_Click;

            this.ciAddLinearTickLabelCustom.Icon = CreateRibbonMainMenuItemImage("linearTickLabelCustom.png");
            this.ciAddLinearTickLabelCustom.Tag = typeof(StiLinearTickLabelCustom);
            this.ciAddLinearTickLabelCustom.Header = "Linear Tick Label Custom";
            this.ciAddLinearTickLabelCustom.Click += this.AddNewGaugeElement_Click;

            this.ciAddLinearRangeList.Icon = CreateRibbonMainMenuItemImage("linearRange.png");
            this.ciAddLinearRangeList.Tag = typeof(StiLinearRangeList);
            this.ciAddLinearRangeList.Header = "Linear Range List";
            this.ciAddLinearRangeList.Click += this.AddNewGaugeElement_Click;

            this.ciAddLinearBar.Icon = CreateRibbonMainMenuItemImage("linearBar.png");
            this.ciAddLinearBar.Tag = typeof(StiLinearBar);
            this.ciAddLinearBar.Header = "Linear Bar";
            this.ciAddLinearBar.Click += this.AddNewGaugeElement_Click;

            this.ciAddLinearMarker.Icon = CreateRibbonMainMenuItemImage("linearMaker.png");
            this.ciAddLinearMarker.Tag = typeof(StiLinearMarker);
            this.ciAddLinearMarker.Header = "Linear Marker";
            this.ciAddLinearMarker.Click += this.AddNewGaugeElement_Click;

            this.ciAddLinearStateIndicator.Icon = CreateRibbonMainMenuItemImage("stateIndicatorLinear.png");
            this.ciAddLinearStateIndicator.Tag = typeof(StiStateIndicator);
            this.ciAddLinearStateIndicator.Header = "Linear State Indicator";
            this.ciAddLinearStateIndicator.Click += this.AddNewGaugeElement_Click;

            this.ciAddRadialRange.Icon = CreateRibbonMainMenuItemImage("radialRangeList.png");
            this.ciAddRadialRange.Tag = typeof(StiRadialRange);
            this.ciAddRadialRange.Header = "Radial Range";
            this.ciAddRadialRange.Click += this.AddNewRange_Click;

            this.ciAddLinearRange.Icon = CreateRibbonMainMenuItemImage("linearRangeList.png");
            this.ciAddLinearRange.Tag = typeof(StiLinearRange);
            this.ciAddLinearRange.Header = "Linear Range";
            this.ciAddLinearRange.Click += this.AddNewRange_Click;

            this.ciAddTickCustomValue.Icon = CreateRibbonMainMenuItemImage("tickCustomValue.png");
            this.ciAddTickCustomValue.Header = "Tick Custom Value";
            this.ciAddTickCustomValue.Click += this.AddNewTickCustomValue_Click;

            this.ciAddStateIndicatorFilter.Icon = CreateRibbonMainMenuItemImage("stateIndicatorFilter.png");
            this.ciAddStateIndicatorFilter.Header = "State Indicator Filter";
            this.ciAddStateIndicatorFilter.Click += this.AddNewStateIndicatorFilter_Click;

            this.ciAddBarRangeList.Icon = CreateRibbonMainMenuItemImage("barRangeList.png");
            this.ciAddBarRangeList.Header = "Bar Range List";
            this.ciAddBarRangeList.Click += this.AddNewBarRangeList_Click;

            // Filling treeViewContextMenu makes its Items.Count non-zero, which stops
            // CreateContextMenu from running again.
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

        #region EventHandler
        /// <summary>
        /// Instantiates the scale type stored in the clicked item's Tag through StiActivator and
        /// hands the result to AddNewScale. The menu items set up in CreateMenu and
        /// CreateContextMenu carry that Type.
        /// </summary>
        private void AddNewScale_Click(object sender, EventArgs e)
        {
            Type type = (sender as RibbonMainMenuItem).Tag as Type;
            StiScaleBase scale = StiActivator.CreateObject(type) as StiScaleBase;
            AddNewScale(scale, type);
        }

        /// <summary>
        /// Same for scale elements; AddNewGaugeElement decides from the selection which scale
        /// receives the new element.
        /// </summary>
        private void AddNewGaugeElement_Click(object sender, EventArgs e)
        {
            Type type = (sender as RibbonMainMenuItem).Tag as Type;
            StiGaugeElement element = StiActivator.CreateObject(type) as StiGaugeElement;
            AddNewGaugeElement(element, type);
        }

        /// <summary>
        /// Creates the StiRangeBase subtype named by the item's Tag and passes it to AddNewRange.
        /// </summary>
        private void AddNewRange_Click(object sender, EventArgs e)
        {
            Type type = (sender as RibbonMainMenuItem).Tag as Type;
            StiRangeBase _range = StiActivator.CreateObject(type) as StiRangeBase;
            this.AddNewRange(_range);
        }

        /// <summary>
        /// Child-collection commands carry no Type. These handlers only forward to methods that
        /// read the selection.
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

        /// <summary>
        /// Refreshes the main menu's enable state. With the updateMenu gate, only the first refresh
        /// per selection does any work.
        /// </summary>
        private void miAddNewItem_PopupShowing(object sender, EventArgs e)
        {
            CheckState(false);
        }

        /// <summary>
        /// Close button; the Closed handler then saves the settings.
        /// </summary>
        private void btClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Any edit in the property grid rebuilds the tree so labels built from property values,
        /// such as range bounds and custom values, follow the change. Build keeps the edited object
        /// selected.
        /// </summary>
        private void PropertyGrid_PropertyValueChanged(object sender, StiPropertyChangedEventArgs e)
        {
            this.Build();
        }

        /// <summary>
        /// Runs whenever the selection changes, including the selections Build makes. It re-arms
        /// both menu refreshes, points the property grid at the selected model object and sets the
        /// remove and move buttons.
        /// </summary>
        private void tvGauge_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.updateContextMenu = true;
            this.updateMenu = true;

            if (tvGauge.SelectedItem != null)
            {
                var tag = (tvGauge.SelectedItem as StiTreeViewItem).Tag;
                this.propertyGrid.SelectedObject = tag;
                this.miAddNewItem.IsEnabled = true;

                // The root gauge cannot be removed or moved, so all three buttons are off for it.
                if (tag is StiGauge)
                {
                    this.btRemoveItem.IsEnabled = false;
                    this.btMoveUp.IsEnabled = false;
                    this.btMoveDown.IsEnabled = false;
                }
                else
                {
                    this.btRemoveItem.IsEnabled = true;
                    // Move buttons depend on the object's position among its siblings.
                    CheckStateMoveButtons(tag);
                }
            }
            else
            {
                // With no selection, there is nothing to edit, add to, remove or move.
                this.propertyGrid.SelectedObject = null;
                this.miAddNewItem.IsEnabled = false;
                this.btRemoveItem.IsEnabled = false;
                this.btMoveUp.IsEnabled = false;
                this.btMoveDown.IsEnabled = false;
            }
        }

        /// <summary>
        /// Removes the selected object from its owner's collection and chooses what to select
        /// afterwards. It is also called from tvGauge_KeyDown with null arguments, which it does
        /// not use.
        /// </summary>
        private void btRemoveItem_Click(object sender, RoutedEventArgs e)
        {
            var treeViewItem = this.tvGauge.SelectedItem as StiTreeViewItem;
            if (treeViewItem != null)
            {
                var item = treeViewItem.Tag;
                // The root gauge has no owner collection. This check also covers the Delete key
                // path, which does not go through the button's enabled state.
                if (item is StiGauge) return;
                object selectedItem = null;

                // Next selection: the previous sibling if there is one, otherwise the next
                // sibling; an only child hands the selection to its parent. Removing index 2 of
                // three ranges selects index 1. Removing index 0 of two selects the other range.
                if ((treeViewItem.Parent as StiTreeViewItem).Items.Count > 1)
                {
                    int index = (treeViewItem.Parent as StiTreeViewItem).Items.IndexOf(treeViewItem);
                    selectedItem = index > 0 ? ((treeViewItem.Parent as StiTreeViewItem).Items[index - 1] as StiTreeViewItem).Tag : ((treeViewItem.Parent as StiTreeViewItem).Items[index + 1] as StiTreeViewItem).Tag;
                }
                else
                {
                    selectedItem = (treeViewItem.Parent as StiTreeViewItem).Tag;
                }

                // The owner is taken from the parent tree node. The type tests below pair each
                // kind of item with the owner type the tree places above it: range list, custom
                // tick, bar, state indicator, gauge or scale.
                var parent = (treeViewItem.Parent as StiTreeViewItem).Tag;

                //Range
                if (item is StiRangeBase) (parent as StiScaleRangeList).Ranges.Remove(item as StiRangeBase);
                //Tick label collections
                else if (item is StiCustomValueBase) (parent as IStiTickCustom).Values.Remove(item as StiCustomValueBase);
                else if (item is StiIndicatorRangeInfo) (parent as StiBarBase).RangeList.Remove(item as StiIndicatorRangeInfo);
                else if (item is StiStateIndicatorFilter) (parent as StiStateIndicator).Filters.Remove(item as StiStateIndicatorFilter);
                //Gauge elements
                else if (item is StiElementBase)
                {
                    if (item is StiScaleBase) (parent as StiGauge).Scales.Remove(item as StiScaleBase);
                    else if (item is StiGaugeElement) (parent as StiScaleBase).Items.Remove(item as StiGaugeElement);
                }

                // Rebuild first, then select the object chosen above, because its node only exists
                // in the new tree.
                Build();
                SelectedNodeByTag(this.tvGauge.Items, selectedItem);
            }
        }

        /// <summary>
        /// Moves the selected object one place earlier in its owner's collection, using the same
        /// owner and type pairing as btRemoveItem_Click.
        /// </summary>
        private void btMoveUp_Click(object sender, RoutedEventArgs e)
        {
            var treeViewItem = this.tvGauge.SelectedItem as StiTreeViewItem;
            if (treeViewItem != null)
            {
                var item = treeViewItem.Tag;
                if (item is StiGauge) return;
                // Owner comes from the parent tree node, as in the remove handler.
                var parent = (treeViewItem.Parent as StiTreeViewItem).Tag;
                var moved = false;

                //Range
                if (item is StiRangeBase) moved = (parent as StiScaleRangeList).Ranges.MoveUp(item as StiRangeBase);
                //Tick label collections
                else if (item is StiCustomValueBase) moved = (parent as IStiTickCustom).Values.MoveUp(item as StiCustomValueBase);
                else if (item is StiIndicatorRangeInfo) moved = (parent as StiBarBase).RangeList.MoveUp(item as StiIndicatorRangeInfo);
                else if (item is StiStateIndicatorFilter) moved = (parent as StiStateIndicator).Filters.MoveUp(item as StiStateIndicatorFilter);
                //Gauge elements
                else if (item is StiScaleBase) moved = (parent as StiGauge).Scales.MoveUp(item as StiScaleBase);
                else if (item is StiGaugeElement) moved = (parent as StiScaleBase).Items.MoveUp(item as StiGaugeElement);

                // MoveUp reports whether the order changed. The first item, or an item of a kind
                // not listed, leaves the tree untouched. Otherwise Build re-selects the same
                // object at its new position.
                if (moved)
                {
                    Build();
                }
            }
        }

        /// <summary>
        /// Mirror of btMoveUp_Click using MoveDown. The last item of a collection reports no
        /// change, so no rebuild happens.
        /// </summary>
        private void btMoveDown_Click(object sender, RoutedEventArgs e)
        {
            var treeViewItem = this.tvGauge.SelectedItem as StiTreeViewItem;
            if (treeViewItem != null)
            {
                var item = treeViewItem.Tag;
                if (item is StiGauge) return;
                var parent = (treeViewItem.Parent as StiTreeViewItem).Tag;
                var moved = false;

                //Range
                if (item is StiRangeBase) moved = (parent as StiScaleRangeList).Ranges.MoveDown(item as StiRangeBase);
                //Tick label collections
                else if (item is StiCustomValueBase) moved = (parent as IStiTickCustom).Values.MoveDown(item as StiCustomValueBase);
                else if (item is StiIndicatorRangeInfo) moved = (parent as StiBarBase).RangeList.MoveDown(item as StiIndicatorRangeInfo);
                else if (item is StiStateIndicatorFilter) moved = (parent as StiStateIndicator).Filters.MoveDown(item as StiStateIndicatorFilter);
                //Gauge elements
                else if (item is StiScaleBase) moved = (parent as StiGauge).Scales.MoveDown(item as StiScaleBase);
                else if (item is StiGaugeElement) moved = (parent as StiScaleBase).Items.MoveDown(item as StiGaugeElement);

                if (moved)
                {
                    Build();
                }
            }
        }

        /// <summary>
        /// Escape closes the window. Marking the event handled keeps the key from being processed
        /// further.
        /// </summary>
        private void StiGaugeEditorForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Delete in the tree acts like the remove button.
        /// </summary>
        private void tvGauge_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                e.Handled = true;
                this.btRemoveItem_Click(null, null);
            }
        }

        /// <summary>
        /// Stores the stretch checkbox under the window's Name, the same key the constructor reads.
        /// It then saves the window placement, with 900 by 560 as the default size. Load precedes
        /// Set and Save, the same pattern the constructor uses before reading.
        /// </summary>
        private void StiGaugeEditorWindow_Closed(object sender, EventArgs e)
        {            
            StiSettings.Load();
            StiSettings.Set(Name, "Stretch", checkBoxStretchGauge.IsChecked.Value);
            StiSettings.Save();

            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(900, 560));            
        }


        /// <summary>
        /// Builds the Add menu on its first opening. While the menu holds exactly one item, it is
        /// cleared and filled by CreateMenu. Afterwards it has eleven entries, so this branch is
        /// skipped.
        /// </summary>
        private void miAddNewItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            if (this.miAddNewItem.Items.Count == 1)
            {
                this.miAddNewItem.Items.Clear();
                CreateMenu();
            }

            // The enable state is refreshed on every opening, after the items exist.
            CheckState(false);
        }

        /// <summary>
        /// Maps the element returned by hit testing back to its tree node, following the header
        /// layout built by CreateTreeViewItemContent. A TextBlock or Image sits in a StackPanel,
        /// and the code takes that StackPanel's Parent to be the node. Any other element type gives
        /// null.
        /// </summary>
        private StiTreeViewItem GetTreeViewItem(IInputElement element)
        {
            if (element == null) return null;

            if (element is TextBlock) { return (((TextBlock)element).Parent as StackPanel).Parent as StiTreeViewItem; }
            if (element is Image) { return (((Image)element).Parent as StackPanel).Parent as StiTreeViewItem; }
            if (element is StackPanel) { return (((StackPanel)element).Parent as StiTreeViewItem); }
            if (element is StiTreeViewItem) { return element as StiTreeViewItem; }
            return null;
        }

        /// <summary>
        /// Selects the node under the mouse before the menu is shown, so its commands act on the
        /// node that was right-clicked. If no node is selected, it falls back to the root. Then it
        /// builds the menu once and refreshes its enable state.
        /// </summary>
        private void treeViewContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var position = Mouse.GetPosition(this.tvGauge);
            var treeViewItem = this.GetTreeViewItem(this.tvGauge.InputHitTest(position));

            if (treeViewItem != null) treeViewItem.IsSelected = true;
            // Ensures a selection, which the Add methods rely on when they read SelectedItem.
            if (this.tvGauge.SelectedItem == null) ((StiTreeViewItem)this.tvGauge.Items[0]).IsSelected = true;

            if (this.treeViewContextMenu.Items.Count == 0)
            {
                CreateContextMenu();
            }

            CheckState(true);
        }

        /// <summary>
        /// Loads a sample preview from the Samples resource folder at 32 by 32.
        /// </summary>
        private Image CreateItemFinishedSamples(string imageName)
        {
            var image = new Image()
            {
                Source = new BitmapImage(new Uri($"/Stimulsoft.Report.WpfDesign;component/Gauges/Images/Samples/{imageName}", UriKind.RelativeOrAbsolute)),
                Width = 32,
                Height = 32,
                Stretch = System.Windows.Media.Stretch.None
            };
            return image;
        }

        /// <summary>
        /// Fills the sample menu once: the handler unsubscribes itself first, so later openings
        /// keep the items built here. Each leaf item's Tag names a method of StiGaugeHelper, which
        /// miFinishedSample_Click calls. Group items such as Bullet Graphs have no Tag or Click
        /// handler and only hold their leaves.
        /// </summary>
        private void miFinishedSamples_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            this.miFinishedSamples.SubmenuOpened -= this.miFinishedSamples_SubmenuOpened;

            var itmeDefaultLinearGauge = new RibbonMainMenuItem
            {
                Tag = "DefaultLinearGauge",
                Header = "Default Linear Gauge",
                Icon = CreateItemFinishedSamples("DefaulLinearGauge.png")
            };
            itmeDefaultLinearGauge.Click += this.miFinishedSample_Click;

            var itmeDefaultRadialGauge = new RibbonMainMenuItem
            {
                Tag = "DefaultRadialGauge",
                Icon = CreateItemFinishedSamples("DefaultRadialGauge.png"),
                Header = "Default Radial Gauge"
            };
            itmeDefaultRadialGauge.Click += this.miFinishedSample_Click;

            var itemLinearGaugeRangeList = new RibbonMainMenuItem
            {
                Tag = "LinearGaugeRangeList",
                Icon = CreateItemFinishedSamples("LinearGaugeRangeList.png"),
                Header = "Linear Gauge Range List"
            };
            itemLinearGaugeRangeList.Click += this.miFinishedSample_Click;

            var itemRadialGaugeRangeList = new RibbonMainMenuItem
            {
                Tag = "RadialGaugeRangeList",
                Icon = CreateItemFinishedSamples("RadialGaugeRangeList.png"),
                Header = "Radial Gauge Range List"
            };
            itemRadialGaugeRangeList.Click += this.miFinishedSample_Click;

            // Group entry without a Tag or Click handler; only its children apply samples.
            var itemBulletGraphs = new RibbonMainMenuItem
            {
                Icon = CreateItemFinishedSamples("BulletGraphs_Gray.png"),
                Header = "Bullet Graphs",
                SubHeader = "Bullet Graphs"
            };

            var itemBulletGraphsGray = new RibbonMainMenuItem
            {
                Tag = "BulletGraphsGray",
                Icon = CreateItemFinishedSamples("BulletGraphs_Gray.png"),
                Header = "Bullet Graphs Gray"
            };
            itemBulletGraphsGray.Click += this.miFinishedSample_Click;

            var itemBulletGraphsRed = new RibbonMainMenuItem
            {
                Tag = "BulletGraphsRed",
                Icon = CreateItemFinishedSamples("BulletGraphs_Red.png"),
                Header = "Bullet Graphs Red"
            };
            itemBulletGraphsRed.Click += this.miFinishedSample_Click;

            var itemBulletGraphsGreen = new RibbonMainMenuItem
            {
                Tag = "BulletGraphsGreen",
                Icon = CreateItemFinishedSamples("BulletGraphs_Green.png"),
                Header = "Bullet Graphs Green"
            };
            itemBulletGraphsGreen.Click += this.miFinishedSample_Click;

            var itemBulletGraphsBlue = new RibbonMainMenuItem
            {
                Tag = "BulletGraphsBlue",
                Icon = CreateItemFinishedSamples("BulletGraphs_Blue.png"),
                Header = "Bullet Graphs Blue"
            };
            itemBulletGraphsBlue.Click += this.miFinishedSample_Click;

            itemBulletGraphs.Items.Add(itemBulletGraphsGray);
            itemBulletGraphs.Items.Add(itemBulletGraphsRed);
            itemBulletGraphs.Items.Add(itemBulletGraphsGreen);
            itemBulletGraphs.Items.Add(itemBulletGraphsBlue);

            var itemHalfDonuts = new RibbonMainMenuItem
            {
                Icon = CreateItemFinishedSamples("HalfDounut2.png"),
                Header = "Half Donuts",
                SubHeader = "Half Donuts"
            };

            var itemHalfDonutsGauge = new RibbonMainMenuItem
            {
                Tag = "HalfDonutsGauge",
                Icon = CreateItemFinishedSamples("HalfDounut1.png"),
                Header = "Half Donuts Gauge"
            };

            itemHalfDonutsGauge.Click += this.miFinishedSample_Click;

            var itemHalfDonutsGauge2 = new RibbonMainMenuItem
            {
                Tag = "HalfDonutsGauge2",
                Icon = CreateItemFinishedSamples("HalfDounut2.png"),
                Header = "Half Donuts Gauge 2"
            };

            itemHalfDonutsGauge2.Click += this.miFinishedSample_Click;

            itemHalfDonuts.Items.Add(itemHalfDonutsGauge);
            itemHalfDonuts.Items.Add(itemHalfDonutsGauge2);

            var itemRadialGaugeHalfCircle = new RibbonMainMenuItem
            {
                Icon = CreateItemFinishedSamples("RadialGaugeHalfCircleN.png"),
                Header = "Radial Gauge Semi Circle",
                SubHeader = "Radial Gauge Semi Circle"
            };

            var itemRadialScaleHalfCircleN = new RibbonMainMenuItem
            {
                Tag = "RadialGaugeHalfCircleN",
                Icon = CreateItemFinishedSamples("RadialGaugeHalfCircleN.png"),
                Header = "Radial Gauge Half Circle N"
            };

            itemRadialScaleHalfCircleN.Click += this.miFinishedSample_Click;

            var itemRadialGaugeHalfCircleS = new RibbonMainMenuItem
            {
                Tag = "RadialGaugeHalfCircleS",
                Icon = CreateItemFinishedSamples("RadialGaugeHalfCircles.png"),
                Header = "Radial Gauge Half Circle S"
            };

            itemRadialGaugeHalfCircleS.Click += this.miFinishedSample_Click;

            itemRadialGaugeHalfCircle.Items.Add(itemRadialScaleHalfCircleN);
            itemRadialGaugeHalfCircle.Items.Add(itemRadialGaugeHalfCircleS);

            var itemRadialGaugeQuarterCircle = new RibbonMainMenuItem
            {
                Icon = CreateItemFinishedSamples("RadialGaugeQuarterCircleNW.png"),
                Header = "Radial Gauge Quarter Circle",
                SubHeader = "Radial Gauge Quarter Circle"
            };

            var itemRadialScaleQuarterCircleNW = new RibbonMainMenuItem
            {
                Tag = "RadialGaugeQuarterCircleNW",
                Icon = CreateItemFinishedSamples("RadialGaugeQuarterCircleNW.png"),
                Header = "Radial Scale Quarter Circle NW"
            };

            itemRadialScaleQuarterCircleNW.Click += this.miFinishedSample_Click;

            var itemRadialScaleQuarterCircleNE = new RibbonMainMenuItem
            {
                Tag = "RadialGaugeQuarterCircleNE",
                Icon = CreateItemFinishedSamples("RadialGaugeQuarterCircleNE.png"),
                Header = "Radial Scale Quarter Circle NE"
            };

            itemRadialScaleQuarterCircleNE.Click += this.miFinishedSample_Click;

            var itemRadialGaugeQuarterCircleNW = new RibbonMainMenuItem
            {
                Tag = "RadialGaugeQuarterCircleSW",
                Icon = CreateItemFinishedSamples("RadialGaugeQuarterCircleSW.png"),
                Header = "Radial Scale Quarter Circle SW"
            };

            itemRadialGaugeQuarterCircleNW.Click += this.miFinishedSample_Click;

            var itemRadialGaugeQuarterCircleSE = new RibbonMainMenuItem
            {
                Tag = "RadialGaugeQuarterCircleSE",
                Icon = CreateItemFinishedSamples("RadialGaugeQuarterCircleSE.png"),
                Header = "Radial Scale Quarter Circle SE"
            };

            itemRadialGaugeQuarterCircleSE.Click += this.miFinishedSample_Click;

            itemRadialGaugeQuarterCircle.Items.Add(itemRadialScaleQuarterCircleNW);
            itemRadialGaugeQuarterCircle.Items.Add(itemRadialScaleQuarterCircleNE);
            itemRadialGaugeQuarterCircle.Items.Add(itemRadialGaugeQuarterCircleNW);
            itemRadialGaugeQuarterCircle.Items.Add(itemRadialGaugeQuarterCircleSE);

            var itemThermometers = new RibbonMainMenuItem
            {
                Icon = CreateItemFinishedSamples("HorizontalThermometer.png"),
                Header = "Thermometers",
                SubHeader = "Thermometers"
            };

            var itemHorizontalThermometer = new RibbonMainMenuItem
            {
                Tag = "HorizontalThermometer",
                Icon = CreateItemFinishedSamples("HorizontalThermometer.png"),
                Header = "Horizontal Thermometer"
            };

            itemHorizontalThermometer.Click += this.miFinishedSample_Click;

            var itemVerticalThermometer = new RibbonMainMenuItem
            {
                Tag = "VerticalThermometer",
                Icon = CreateItemFinishedSamples("VerticalThermometer.png"),
                Header = "Vertical Thermometer"
            };

            itemVerticalThermometer.Click += this.miFinishedSample_Click;

            itemThermometers.Items.Add(itemHorizontalThermometer);
            itemThermometers.Items.Add(itemVerticalThermometer);

            var itemSpeedometers = new RibbonMainMenuItem
            {
                Icon = CreateItemFinishedSamples("Spedometer1.png"),
                Header = "Speedometers",
                SubHeader = "Speedometers"
            };

            var itemSpeedometer1 = new RibbonMainMenuItem
            {
                Tag = "LightSpeedometer",
                Icon = CreateItemFinishedSamples("Spedometer1.png"),
                Header = "Speedometer #1"
            };

            itemSpeedometer1.Click += this.miFinishedSample_Click;

            var itemSpeedometer2 = new RibbonMainMenuItem
            {
                Tag = "DarkSpeedometer",
                Icon = CreateItemFinishedSamples("Spedometer2.png"),
                Header = "Speedometer #2"
            };
            itemSpeedometer2.Click += this.miFinishedSample_Click;

            itemSpeedometers.Items.Add(itemSpeedometer1);
            itemSpeedometers.Items.Add(itemSpeedometer2);

            // Clears whatever the menu held before adding the sample entries.
            this.miFinishedSamples.Items.Clear();
            this.miFinishedSamples.Items.Add(itmeDefaultLinearGauge);
            this.miFinishedSamples.Items.Add(itmeDefaultRadialGauge);
            this.miFinishedSamples.Items.Add(new StiMenuItemSeparator());
            this.miFinishedSamples.Items.Add(itemLinearGaugeRangeList);
            this.miFinishedSamples.Items.Add(itemRadialGaugeRangeList);
            this.miFinishedSamples.Items.Add(new StiMenuItemSeparator());
            this.miFinishedSamples.Items.Add(itemBulletGraphs);
            this.miFinishedSamples.Items.Add(itemHalfDonuts);
            this.miFinishedSamples.Items.Add(itemRadialGaugeHalfCircle);
            this.miFinishedSamples.Items.Add(itemRadialGaugeQuarterCircle);
            this.miFinishedSamples.Items.Add(itemThermometers);
            this.miFinishedSamples.Items.Add(itemSpeedometers);
        }

        /// <summary>
        /// Applies a sample by reflection. The item's Tag is looked up as a public method of
        /// StiGaugeHelper and invoked with no instance, so it must be static and accept the gauge
        /// and its report. Each Tag set in miFinishedSamples_SubmenuOpened has to match such a
        /// method name exactly.
        /// </summary>
        private void miFinishedSample_Click(object sender, EventArgs e)
        {
            var tag = (sender as RibbonMainMenuItem).Tag as string;
            var method = typeof(StiGaugeHelper).GetMethod(tag);
            // The arguments are the gauge being edited and the report that owns it.
            method.Invoke(null, new object[] { this.gauge, gauge.Report });

            // Rebuilds the tree so it shows the contents the helper gave the gauge.
            Build();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Sets up the editor for one gauge. The gauge's report must have a designer whose
        /// DesignerControl can back the property grid.
        /// </summary>
        public StiGaugeDesignerWindow(StiGauge gauge)
        {            
            // Must run first, because the named markup elements used below do not exist before it.
            this.InitializeComponent();            
            this.propertyGrid = new StiPropertyGrid((gauge.Report.Designer.DesignerControl as StiWpfDesignerControl)) { IsMainPropertyGrid = false };            
            // Any property edit rebuilds the tree.
            this.propertyGrid.PropertyChanged += this.PropertyGrid_PropertyValueChanged;
            this.propertyGridPresenter.Content = this.propertyGrid;

            this.gauge = gauge;
            // The preview panel draws the same gauge object that the tree edits, so changes appear
            // after Build invalidates it.
            this.gaugePanel.Gauge = gauge;

            // Name is the key under which the window state and the stretch setting are stored. It
            // is assigned before either is loaded and is reused in the Closed handler.
            Name = StiWindowHelper.GetName(this);            
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(900, 560), true);

            Localize();
            // The first Build fills the tree and selects the root node. That selection also binds
            // the property grid and sets the button states.
            Build();

            StiSettings.Load();
            // Defaults to unchecked when no setting is stored.
            this.checkBoxStretchGauge.IsChecked = StiSettings.GetBool(Name, "Stretch", false);
        }
        #endregion
    }
}
