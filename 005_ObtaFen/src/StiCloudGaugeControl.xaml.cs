/*
 * Edits a gauge through a tree view that mirrors its object model. The gauge sits at the root, its
 * scales below it, each scale's elements below those, and the ranges, custom tick values, bar
 * range infos and state indicator filters of an element as leaves. Each node carries its model
 * object in Tag. The add, remove and move actions change the model collections first and then call
 * Build, which recreates the whole tree and restores the selection by object reference. Selecting
 * a node hands its Tag to the property grid shell and recomputes the buttons and add-menu entries;
 * two flags make each menu update run once per selection change. The add menu, the context menu
 * and the sample menu are built when first opened, and sample entries apply a StiGaugeHelper
 * method, found by reflection, to the gauge the preview panel draws.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using ObtaFen.Images;
using ObtaFen.PropertyGrid;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Gauge.Primitives;

namespace ObtaFen
{
    [DesignTimeVisible(false)]
    public partial class StiCloudGaugeControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The gauge being edited. The constructor takes it from the designer window and gives the
        /// same instance to gaugePanel, so tree edits and property grid changes act on what the
        /// panel draws. Build reads Gauge.Name and Gauge.Scales, so this must be set before the
        /// first Build.
        /// </summary>
        internal StiGauge Gauge;

        /// <summary>
        /// Tag of the node that was selected when Build started. Each Build* helper compares its
        /// objects against it by reference to find the node to reselect. Build clears it at the
        /// end, so it only has meaning during a rebuild.
        /// </summary>
        private object lastSelectedObject;
        /// <summary>
        /// The new node whose Tag equals lastSelectedObject, set while the tree is rebuilt. If it
        /// is still null after the rebuild, the old object is gone or was the gauge itself, and the
        /// root gets selected instead.
        /// </summary>
        private StiTreeViewItem selectedNode;
        /// <summary>
        /// Property grid host passed in by the constructor. CheckStatePropertyGrid assigns the
        /// selected node's Tag to its SelectedObject, so after each call the grid shows the model
        /// object behind the selected node.
        /// </summary>
        private PropertyGridV2Shell shell;

        /// <summary>
        /// Entries of the toolbar add menu. CreateMenu creates them when that menu is first opened,
        /// and SetVisibleItems with checkContextMenu false enables or disables them from the
        /// current selection.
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

        /// <summary>
        /// The same set of entries for the tree view's context menu. CreateContextMenu creates them
        /// on its first opening and SetVisibleItems with checkContextMenu true toggles them. Both
        /// sets share the same click handlers, which act on the tree's selected node rather than on
        /// the menu the click came from.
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

        /// <summary>
        /// CheckStatePropertyGrid sets this back to true on each selection change, and
        /// SetVisibleItems clears it once it has applied the enable states. Opening the context
        /// menu several times for one selection therefore recomputes its entries only the first
        /// time. updateMenu does the same for the toolbar menu; the two flags are independent, so
        /// each menu is refreshed once per selection.
        /// </summary>
        private bool updateContextMenu = true;
        private bool updateMenu = true;

        #endregion

        #region Methods

        /// <summary>
        /// Sets the captions and tooltips from the localization tables, looking each one up by
        /// category and key. The remove and move tooltips reuse keys from the dictionary designer
        /// and chart categories. Menu entry headers are not localized here; they keep the literal
        /// text written in CreateMenu and CreateContextMenu.
        /// </summary>
        private void Localize()
        {
            this.textFinishedSamples.Text = StiLocalization.Get("Wizards", "groupTemplates");
            this.textAddNewItem.Text = StiLocalization.Get("Gauge", "AddNewItem");

            // The add menu tooltip and the add caption read the same key, so both show the same
            // text.
            this.miAddNewItem.ToolTip = StiLocalization.Get("Gauge", "AddNewItem");
            this.btRemoveItem.ToolTip = StiLocalization.Get("FormDictionaryDesigner", "Delete");
            this.btMoveUp.ToolTip = StiLocalization.Get("Chart", "MoveSeriesUp");
            this.btMoveDown.ToolTip = StiLocalization.Get("Chart", "MoveSeriesDown");
        }

        #region TreeView

        /// <summary>
        /// Builds the header of every tree node: the image and then the text, side by side in a
        /// horizontal StackPanel. GetTreeViewItem relies on this shape, walking from a hit
        /// TextBlock or Image to this StackPanel and then to the node, so a layout change here must
        /// be matched there. The passed Image gets its Margin changed and becomes a child of the
        /// panel, which is why the leaf builders hand in a fresh Image for every node.
        /// </summary>
        private StackPanel CreateTreeViewItemContent(string text, Image image)
        {
            var textItem = new TextBlock { Text = text };
            image.Margin = new Thickness(0, 0, 3, 0);

            // IsHitTestVisible is true (the WPF default), so the header's image and text remain
            // reachable by the InputHitTest call in treeViewContextMenu_Opened.
            var stackPanel = new StackPanel { IsHitTestVisible = true, Orientation = Orientation.Horizontal };

            stackPanel.Children.Add(image);
            stackPanel.Children.Add(textItem);

            return stackPanel;
        }

        /// <summary>
        /// Recreates the whole tree from the gauge model and keeps the selection on the same model
        /// object. It remembers the selected Tag, clears the tree, rebuilds the root, the scales
        /// and their children through the Build* helpers, which record the matching new node, and
        /// then selects that node or falls back to the root. Callers that want a different node
        /// selected, such as the add and remove actions, call SelectedNodeByTag afterwards. For
        /// example, after AddNewScale the old selection is restored here and then moved to the new
        /// scale.
        /// </summary>
        internal void Build()
        {
            // Captured before Items.Clear below, because after clearing, SelectedItem no longer
            // refers to the old node.
            if (this.tvGauge.SelectedItem != null)
                this.lastSelectedObject = ((StiTreeViewItem)this.tvGauge.SelectedItem).Tag;


            // BeginInit and EndInit bracket the rebuild, so the tree view can defer its
            // initialization work until all nodes are in place.
            this.tvGauge.BeginInit();
            this.tvGauge.Items.Clear();

            // The root node carries the gauge itself. It is never compared with
            // lastSelectedObject, so a selected gauge is restored through the root fallback below.
            var rootItem = new StiTreeViewItem();
            rootItem.Header = CreateTreeViewItemContent(this.Gauge.Name, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialScale()));
            rootItem.Tag = this.Gauge;

            // Only StiLinearScale is tested. Every other scale is labelled RadialScale and handed
            // to BuildRadialScale through an 'as' cast.
            foreach (StiScaleBase scale in this.Gauge.Scales)
            {
                StiTreeViewItem scaleTreeViewItem;

                // Scale captions are fixed English text, unlike the toolbar texts set in Localize.
                if (scale is StiLinearScale)
                {
                    scaleTreeViewItem = new StiTreeViewItem();
                    scaleTreeViewItem.Header = CreateTreeViewItemContent("LinearScale", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearScale()));

                    BuildLinearScale(scale as StiLinearScale, scaleTreeViewItem);
                }
                else
                {
                    scaleTreeViewItem = new StiTreeViewItem();
                    scaleTreeViewItem.Header = CreateTreeViewItemContent("RadialScale", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialScale()));

                    BuildRadialScale(scale as StiRadialScale, scaleTreeViewItem);
                }

                scaleTreeViewItem.Tag = scale;
                rootItem.Items.Add(scaleTreeViewItem);

                // The comparison is by reference, because lastSelectedObject is typed object. An
                // equal but distinct copy of the scale would not be matched.
                if (this.lastSelectedObject == scale)
                    this.selectedNode = scaleTreeViewItem;
            }

            this.tvGauge.Items.Add(rootItem);
            // Every node is expanded after each rebuild. A branch the user collapsed comes back
            // expanded after any edit, and SelectedNodeByTag never has to open a path to reach a
            // node.
            StiTreeViewHelper.ExpandAll(this.tvGauge.Items);

            // The root fallback covers three cases: a first build with nothing selected, a
            // selected gauge, and a selected object that has been removed from the model.
            if (this.selectedNode == null)
                ((StiTreeViewItem)this.tvGauge.Items[0]).IsSelected = true;
            else
                this.selectedNode.IsSelected = true;

            this.tvGauge.EndInit();
            // Redraws the preview, so changes made to the gauge before this rebuild show in the
            // panel.
            this.gaugePanel.InvalidateVisual();

            // Reset so that a later Build never sees a stale reference. The helpers assign
            // selectedNode only on a match, so without this reset an old node could be reselected.
            this.lastSelectedObject = null;
            this.selectedNode = null;
        }

        /// <summary>
        /// Adds one node per item of a linear scale, choosing the caption and icon by the item's
        /// concrete type. Custom ticks, range lists, bars and state indicators also get their own
        /// children through the matching helper. The checks run top to bottom and the first match
        /// wins. An item whose type fits none of the branches leaves element null and is left out
        /// of the tree, together with anything it contains.
        /// </summary>
        private void BuildLinearScale(StiLinearScale scale, StiTreeViewItem scaleNode)
        {
            foreach (StiGaugeElement item in scale.Items)
            {
                StiTreeViewItem element = null;

                // Major, minor and custom tick marks are separate types tested one by one; only
                // the custom ones get child nodes.
                if (item is StiLinearTickMarkMajor)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("TickMarkMajor", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickMarkMajor()));
                }
                else if (item is StiLinearTickMarkMinor)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("TickMarkMinor", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickMarkMinor()));
                }
                else if (item is StiLinearTickMarkCustom)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("TickMarkCustom", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickMarkCustom()));

                    // The children of a custom tick mark are its custom values, shown with the
                    // same icon as their parent.
                    BuildTickCustom(item as IStiTickCustom, element, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickMarkCustom()));
                }
                else if (item is StiLinearTickLabelMajor)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("TickLabelMajor", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickLabelMajor()));
                }
                else if (item is StiLinearTickLabelMinor)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("TickLabelMinor", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickLabelMinor()));
                }
                else if (item is StiLinearTickLabelCustom)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("TickLabelCustom", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickLabelCustom()));

                    BuildTickCustom(item as IStiTickCustom, element, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickLabelCustom()));
                }
                else if (item is StiLinearRangeList)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("RangeList", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearRangeList()));

                    // A range list gets one child per range, labelled with that range's start and
                    // end values.
                    BuildLinearRangeList(item as StiLinearRangeList, element);
                }
                else if (item is StiLinearBar)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("LinearBar", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearBar()));

                    // A bar lists its StiIndicatorRangeInfo items as children, and the bar's icon
                    // is reused for them.
                    BuildBar(item as StiBarBase, element, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearBar()));
                }
                else if (item is StiLinearMarker)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("LinearMarker", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearMaker()));
                }
                else if (item is StiStateIndicator)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("StateIndicator", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearStateIndicator()));

                    // State indicators are matched by the shared StiStateIndicator type rather
                    // than a linear-specific one, and their filters become child nodes.
                    BuildIndicatorState(item as StiStateIndicator, element, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearStateIndicator()));
                }

                // Tag, attachment and the selection check are done in one place for every
                // recognised branch. Children added by the helpers above already carry their own
                // Tags and checks.
                if (element != null)
                {
                    element.Tag = item;
                    scaleNode.Items.Add(element);

                    if (this.lastSelectedObject == item)
                        this.selectedNode = element;
                }
            }
        }

        /// <summary>
        /// Radial counterpart of BuildLinearScale, with the same first-match dispatch and the same
        /// omission of unrecognised types. It uses the radial element types and also recognises
        /// StiNeedle.
        /// </summary>
        private void BuildRadialScale(StiRadialScale scale, StiTreeViewItem scaleNode)
        {
            foreach (StiGaugeElement item in scale.Items)
            {
                StiTreeViewItem element = null;

                // The dispatch follows the linear method step by step. The StiNeedle branch has no
                // linear counterpart.
                if (item is StiRadialTickMarkMajor)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("TickMarkMajor", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickMarkMajor()));
                }
                else if (item is StiRadialTickMarkMinor)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("TickMarkMinor", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickMarkMajor()));
                }
                else if (item is StiRadialTickMarkCustom)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("TickMarkCustom", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickMarkMajor()));

                    BuildTickCustom(item as IStiTickCustom, element, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickMarkMajor()));
                }
                else if (item is StiRadialTickLabelMajor)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("TickLabelMajor", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickLabelMajor()));
                }
                else if (item is StiRadialTickLabelMinor)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("TickLabelMinor", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickLabelMinor()));
                }
                else if (item is StiRadialTickLabelCustom)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("TickLabelCustom", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickLabelCustom()));

                    BuildTickCustom(item as IStiTickCustom, element, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickLabelCustom()));
                }
                else if (item is StiRadialRangeList)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("RangeList", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialRangeList()));

                    BuildRadialRangeList(item as StiRadialRangeList, element);
                }
                else if (item is StiRadialBar)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("RadialBar", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialBar()));

                    BuildBar(item as StiBarBase, element, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialBar()));
                }
                else if (item is StiRadialMarker)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("RadialMarker", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialBar()));
                }
                else if (item is StiNeedle)
                {
                    element = new StiTreeViewItem();
                    // Needles get no child nodes in the tree.
                    element.Header = CreateTreeViewItemContent("Needle", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.Needle()));
                }
                else if (item is StiStateIndicator)
                {
                    element = new StiTreeViewItem();
                    element.Header = CreateTreeViewItemContent("StateIndicator", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialStateIndicator()));

                    BuildIndicatorState(item as StiStateIndicator, element, StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialStateIndicator()));
                }

                // The same shared final step as in BuildLinearScale, applied only when a branch
                // above created a node.
                if (element != null)
                {
                    element.Tag = item;
                    scaleNode.Items.Add(element);

                    if (this.lastSelectedObject == item)
                        this.selectedNode = element;
                }
            }
        }

        /// <summary>
        /// Lists each range of a linear range list as a leaf whose Tag is the range. The caption is
        /// fixed text built from StartValue and EndValue at rebuild time; for example, 0 and 50
        /// give "Range: 0-50". Editing these values in the property grid does not change the
        /// caption until the next Build.
        /// </summary>
        private void BuildLinearRangeList(StiLinearRangeList rangeList, StiTreeViewItem rangeListNode)
        {
            foreach (StiLinearRange item in rangeList.Ranges)
            {
                var element = new StiTreeViewItem();
                element.Header = CreateTreeViewItemContent($"Range: {item.StartValue}-{item.EndValue}", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearRange()));

                element.Tag = item;
                rangeListNode.Items.Add(element);

                if (this.lastSelectedObject == item)
                    this.selectedNode = element;
            }
        }

        /// <summary>
        /// Same as BuildLinearRangeList, but for radial ranges; only the item type and the icon
        /// differ.
        /// </summary>
        private void BuildRadialRangeList(StiRadialRangeList rangeList, StiTreeViewItem rangeListNode)
        {
            foreach (StiRadialRange item in rangeList.Ranges)
            {
                var element = new StiTreeViewItem();
                element.Header = CreateTreeViewItemContent($"Range: {item.StartValue}-{item.EndValue}", StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialRange()));

                element.Tag = item;
                rangeListNode.Items.Add(element);

                if (this.lastSelectedObject == item)
                    this.selectedNode = element;
            }
        }

        /// <summary>
        /// Lists the custom values of a custom tick mark or tick label as leaves under rootNode.
        /// Each leaf gets its own Image sharing the source of image, because in WPF an element
        /// has only one parent.
        /// </summary>
        private void BuildTickCustom(IStiTickCustom tickCustom, StiTreeViewItem rootNode, Image image)
        {
            // Each caption is built once from LocalizedName and Value. For example, a value whose
            // LocalizedName is X and whose Value is 25 reads "X: Value=25" until the next rebuild.
            foreach (StiCustomValueBase item in tickCustom.Values)
            {
                var element = new StiTreeViewItem();
                element.Header = CreateTreeViewItemContent($"{item.LocalizedName}: Value={item.Value}", new Image { Source = image.Source, Width = image.Width, Height = image.Height, Stretch = image.Stretch });
                element.Tag = item;
                rootNode.Items.Add(element);

                if (this.lastSelectedObject == item)
                    this.selectedNode = element;
            }
        }

        /// <summary>
        /// Adds the range infos in a bar's RangeList as leaves captioned "IndicatorRangeInfo:
        /// Value=" followed by their Value. As in BuildTickCustom, it copies the source, size and
        /// stretch of the given image into a new Image for each leaf.
        /// </summary>
        private void BuildBar(StiBarBase bar, StiTreeViewItem rootNode, Image image)
        {
            foreach (StiIndicatorRangeInfo item in bar.RangeList)
            {
                var element = new StiTreeViewItem();
                element.Header = CreateTreeViewItemContent($"IndicatorRangeInfo: Value={item.Value}", new Image { Source = image.Source, Width = image.Width, Height = image.Height, Stretch = image.Stretch });
                element.Tag = item;
                rootNode.Items.Add(element);

                if (this.lastSelectedObject == item)
                    this.selectedNode = element;
            }
        }

        /// <summary>
        /// Adds each filter of a state indicator as a leaf whose caption is the filter's ToString()
        /// result, taken once at rebuild time.
        /// </summary>
        private void BuildIndicatorState(StiStateIndicator indicator, StiTreeViewItem rootNode, Image image)
        {
            foreach (StiStateIndicatorFilter item in indicator.Filters)
            {
                var element = new StiTreeViewItem();
                element.Header = CreateTreeViewItemContent(item.ToString(), new Image { Source = image.Source, Width = image.Width, Height = image.Height, Stretch = image.Stretch });
                element.Tag = item;
                rootNode.Items.Add(element);

                if (this.lastSelectedObject == item)
                    this.selectedNode = element;
            }
        }

        #endregion

        /// <summary>
        /// Depth-first, pre-order search for the first node whose Tag is the given object. It
        /// selects that node and returns true, or returns false when no node matches, for example
        /// for an object that was never added to the model. Each node is tested before its
        /// children. Because Build expands everything, the selected node never sits inside a
        /// collapsed branch.
        /// </summary>
        private bool SelectedNodeByTag(ItemCollection nodes, object tag)
        {
            foreach (StiTreeViewItem node in nodes)
            {
                // This is a reference comparison, so the object from the model itself has to be
                // passed in, not an equal copy.
                if (node.Tag == tag)
                {
                    node.IsSelected = true;
                    return true;
                }
                else if (node.Items.Count > 0)
                {
                    // Returns as soon as a descendant matches, so the siblings after it are not
                    // visited.
                    if (SelectedNodeByTag(node.Items, tag))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Puts the delete and move icons into the three toolbar buttons; the constructor calls it
        /// once.
        /// </summary>
        private void DoScale()
        {
            this.btRemoveItem.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Delete());
            this.btMoveUp.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveUp());
            this.btMoveDown.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveDown());
        }

        /// <summary>
        /// Enables Move Up unless the selected object is first in its owning collection, and Move
        /// Down unless it is last. The owner comes from the model for scales (Gauge), ranges
        /// (RangeList) and gauge elements (Scale), and from the parent node's Tag for custom values
        /// and filters. Example: with three scales and the middle one selected, the index is 1 of
        /// 3, so both buttons turn on; with the third selected, the index is 2, so only Move Up is
        /// enabled.
        /// </summary>
        private void CheckStateMoveButtons(object tag)
        {
            bool state1 = false;
            bool state2 = false;

            // The cases are tried in order and the first match applies. A tag that matches none of
            // them leaves both buttons disabled.
            if (tag is StiScaleBase)
            {
                var scale = tag as StiScaleBase;
                // A scale that is alone in the gauge cannot move, so both buttons stay off.
                if (scale.Gauge.Scales.Count > 1)
                {
                    // Example: Scales holds two items and this scale is the second. Index 1 is not
                    // 0, so up turns on; it equals Count − 1, so down stays off.
                    int index = scale.Gauge.Scales.IndexOf(scale);
                    if (index != 0) state1 = true;
                    if (index != scale.Gauge.Scales.Count - 1) state2 = true;
                }
            }

            else if (tag is StiRadialTickMarkCustomValue)
            {
                var child = tag as StiRadialTickMarkCustomValue;
                // Reads the owner from the parent node, which mirrors the model because Build
                // creates custom-value nodes as children of their tick node. This relies on
                // tvGauge.SelectedItem being the node whose Tag was passed in, as it is when
                // CheckStatePropertyGrid calls this method.
                var root = (((StiTreeViewItem)((StiTreeViewItem)this.tvGauge.SelectedItem).Parent)).Tag as StiRadialTickMarkCustom;
                if (root.Values.Count > 1)
                {
                    int index = root.Values.IndexOf(child);
                    if (index != 0) state1 = true;
                    if (index != root.Values.Count - 1) state2 = true;
                }
            }

            else if (tag is StiLinearTickMarkCustomValue)
            {
                var child = tag as StiLinearTickMarkCustomValue;
                var root = ((StiTreeViewItem)((StiTreeViewItem)this.tvGauge.SelectedItem).Parent).Tag as StiLinearTickMarkCustom;
                if (root.Values.Count > 1)
                {
                    int index = root.Values.IndexOf(child);
                    if (index != 0) state1 = true;
                    if (index != root.Values.Count - 1) state2 = true;
                }
            }

            else if (tag is StiRadialTickLabelCustomValue)
            {
                var child = tag as StiRadialTickLabelCustomValue;
                var root = ((StiTreeViewItem)((StiTreeViewItem)this.tvGauge.SelectedItem).Parent).Tag as StiRadialTickLabelCustom;
                if (root.Values.Count > 1)
                {
                    int index = root.Values.IndexOf(child);
                    if (index != 0) state1 = true;
                    if (index != root.Values.Count - 1) state2 = true;
                }
            }

            else if (tag is StiLinearTickLabelCustomValue)
            {
                var child = tag as StiLinearTickLabelCustomValue;
                var root = ((StiTreeViewItem)((StiTreeViewItem)this.tvGauge.SelectedItem).Parent).Tag as StiLinearTickLabelCustom;
                if (root.Values.Count > 1)
                {
                    int index = root.Values.IndexOf(child);
                    if (index != 0) state1 = true;
                    if (index != root.Values.Count - 1) state2 = true;
                }
            }

            else if (tag is StiStateIndicatorFilter)
            {
                // Filters are also found through their parent node, like the custom values above.
                var child = tag as StiStateIndicatorFilter;
                var root = ((StiTreeViewItem)((StiTreeViewItem)this.tvGauge.SelectedItem).Parent).Tag as StiStateIndicator;
                if (root.Filters.Count > 1)
                {
                    int index = root.Filters.IndexOf(child);
                    if (index != 0) state1 = true;
                    if (index != root.Filters.Count - 1) state2 = true;
                }
            }

            else if (tag is StiRangeBase)
            {
                // Ranges find their list through their own RangeList property instead of the tree.
                var child = tag as StiRangeBase;
                if (child.RangeList.Ranges.Count > 1)
                {
                    int index = child.RangeList.Ranges.IndexOf(child);
                    if (index != 0) state1 = true;
                    if (index != child.RangeList.Ranges.Count - 1) state2 = true;
                }
            }

            else if (tag is StiGaugeElement)
            {
                // Other gauge elements use their Scale back-reference. This case is kept last in
                // the chain, so the more specific cases above are tried first.
                var child = tag as StiGaugeElement;
                if (child.Scale.Items.Count > 1)
                {
                    int index = child.Scale.Items.IndexOf(child);
                    if (index != 0) state1 = true;
                    if (index != child.Scale.Items.Count - 1) state2 = true;
                }
            }

            // Applied once after the chain, so a case that leaves both flags false disables both
            // buttons.
            this.btMoveUp.IsEnabled = state1;
            this.btMoveDown.IsEnabled = state2;
        }
        
        /// <summary>
        /// Works out from the selected node which add entries make sense and passes the result to
        /// SetVisibleItems. Leaf kinds set their own flag and move item one level up. The selected
        /// object then decides the scale kind: a scale sets its own kind, a range or range list
        /// also sets the matching range flag, and other gauge elements use ElementType or, failing
        /// that, the parent's Tag. Example: a selected StiLinearRange enables the linear element
        /// entries and Linear Range, and disables every radial entry.
        /// </summary>
        private void CheckState(bool checkContextMenu)
        {
            // All flags start false, so any entry SetVisibleItems manages stays disabled unless
            // the selection turns its flag on.
            var state = new stateHelper();

            // Null when nothing is selected; then every flag stays false.
            var item = this.tvGauge.SelectedItem as StiTreeViewItem;

            if (item != null)
            {
                var tag = item.Tag;

                // item moves to the parent so the parent-based fallback below looks one level
                // higher. The flags themselves are decided from tag, which does not change.
                if (tag is StiCustomValueBase || tag is IStiTickCustom)
                {
                    state.tickCustomValueVisible = true;
                    item = (StiTreeViewItem)item.Parent;
                }
                else if (tag is StiIndicatorRangeInfo)
                {
                    // A selected range info enables Bar Range List just as a selected bar does
                    // (see the StiBarBase check below).
                    state.scaleRangeListVisible = true;
                    item = (StiTreeViewItem)item.Parent;
                }
                else if (tag is StiStateIndicatorFilter)
                {
                    state.stateIndicatorFilterVisible = true;
                    item = (StiTreeViewItem)item.Parent;
                }

                // This second chain tests the original tag again, not the moved item.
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
                    // Ranges and range lists enable the element entries for their scale kind as
                    // well as the matching range entry.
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
                    // Tags that are not gauge elements leave the scale flags as they are.
                    var gaugeElement = tag as StiGaugeElement;
                    if (gaugeElement != null)
                    {
                        // ElementType decides first. The parent-based branches run only for
                        // elements whose ElementType is neither Linear nor Radial.
                        if (gaugeElement.ElementType == StiGaugeElemenType.Linear)
                        {
                            state.linearScaleVisible = true;
                        }
                        else if (gaugeElement.ElementType == StiGaugeElemenType.Radial)
                        {
                            state.radialScaleVisible = true;
                        }
                        else if (((StiTreeViewItem)item.Parent).Tag is StiLinearScale)
                        {
                            state.linearScaleVisible = true;
                        }
                        else if (((StiTreeViewItem)item.Parent).Tag is StiRadialScale)
                        {
                            state.radialScaleVisible = true;
                        }
                    }
                }

                // Independent of the chain above: selecting a bar or an indicator itself also
                // enables adding a range info or a filter to it, not only when one of its children
                // is selected.
                if (tag is StiBarBase) state.scaleRangeListVisible = true;
                if (tag is StiStateIndicator) state.stateIndicatorFilterVisible = true;
            }

            SetVisibleItems(state, checkContextMenu);

        }

        /// <summary>
        /// Copies the flags onto one of the two menus, each only while its update flag is still
        /// set. Radial and linear element entries follow the scale flags, the two range entries
        /// follow the range flags, and the last three entries follow the leaf flags. The scale-add
        /// entries and the group headers are not set here, so they keep whatever state they already
        /// have.
        /// </summary>
        private void SetVisibleItems(stateHelper state, bool checkContextMenu)
        {
            // checkContextMenu picks the menu: true comes from the context menu handler, false
            // from the toolbar menu handlers.
            if (checkContextMenu)
            {
                if (this.updateContextMenu)
                {
                    // Cleared before the states are applied, so later calls for the same selection
                    // return without work until CheckStatePropertyGrid sets it again.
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
                    this.ciAddRadialStateIndicator.IsEnabled = state.radialScaleVisible;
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
                    this.ciAddLinearStateIndicator.IsEnabled = state.linearScaleVisible;
                    this.ciAddLinearRange.IsEnabled = state.linearRangeVisible;

                    // The three leaf entries follow their own flags. A selected bar also sets a
                    // scale flag through the gauge-element branch, so scale entries and Bar Range
                    // List can be enabled together.
                    this.ciAddTickCustomValue.IsEnabled = state.tickCustomValueVisible;
                    this.ciAddStateIndicatorFilter.IsEnabled = state.stateIndicatorFilterVisible;
                    this.ciAddBarRangeList.IsEnabled = state.scaleRangeListVisible;
                }
            }
            else
            {
                if (this.updateMenu)
                {
                    this.updateMenu = false;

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
        }

        /// <summary>
        /// Flag bag filled by CheckState and read by SetVisibleItems. Each field starts false,
        /// which leaves the matching entries disabled.
        /// </summary>
        class stateHelper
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
        /// Appends the scale at the end of the gauge's scale list and rebuilds the tree. It then
        /// selects the new scale's node, replacing the old selection that Build restored.
        /// </summary>
        private void AddNewScale(StiScaleBase scale, Type type)
        {
            this.Gauge.Scales.Add(scale);

            this.Build();
            this.SelectedNodeByTag(this.tvGauge.Items, scale);
        }

        /// <summary>
        /// Adds the element to the scale of the selection: the selected node if it is a scale,
        /// otherwise its parent if that is a scale. With a scale or a direct child of a scale
        /// selected, the element is appended to that scale's Items. A deeper selection, such as a
        /// range inside a range list, finds no scale; then nothing is added and nothing is rebuilt.
        /// </summary>
        private void AddNewGaugeElement(StiGaugeElement element, Type type)
        {
            StiScaleBase scale = null;

            if (((StiTreeViewItem)this.tvGauge.SelectedItem).Tag is StiScaleBase)
                scale = ((StiTreeViewItem)this.tvGauge.SelectedItem).Tag as StiScaleBase;

            else if (((StiTreeViewItem)((StiTreeViewItem)this.tvGauge.SelectedItem).Parent).Tag is StiScaleBase)
                scale = ((StiTreeViewItem)((StiTreeViewItem)this.tvGauge.SelectedItem).Parent).Tag as StiScaleBase;

            if (scale != null)
            {
                // Appended at the end of Items, so it appears as the scale's last child node after
                // the rebuild.
                scale.Items.Add(element);
                this.Build();
            }

            // Runs even when no scale was found; in that case the element is in no node and the
            // search changes nothing.
            this.SelectedNodeByTag(this.tvGauge.Items, element);
        }

        /// <summary>
        /// Appends the range to the selected range list, or to the parent of the selected node when
        /// that parent is a range list, that is, when a sibling range is selected. CheckState
        /// enables the range entries only for a range or range list of the matching kind, which
        /// keeps a linear range out of a radial list.
        /// </summary>
        private void AddNewRange(StiRangeBase rangeBase)
        {
            StiScaleRangeList rangeList = null;

            if (((StiTreeViewItem)this.tvGauge.SelectedItem).Tag is StiScaleRangeList)
                rangeList = ((StiTreeViewItem)this.tvGauge.SelectedItem).Tag as StiScaleRangeList;

            else if (((StiTreeViewItem)((StiTreeViewItem)this.tvGauge.SelectedItem).Parent).Tag is StiScaleRangeList)
                rangeList = ((StiTreeViewItem)((StiTreeViewItem)this.tvGauge.SelectedItem).Parent).Tag as StiScaleRangeList;

            if (rangeList != null)
            {
                rangeList.Ranges.Add(rangeBase);
                this.Build();
            }

            this.SelectedNodeByTag(this.tvGauge.Items, rangeBase);
        }

        /// <summary>
        /// Creates a custom value whose kind matches the selected custom tick, or the selected
        /// value's own kind, and appends it to the owning tick's Values. When a value is selected,
        /// the owner is taken from its parent node. Example: selecting a
        /// StiRadialTickLabelCustomValue creates another StiRadialTickLabelCustomValue and adds it
        /// at the end of the owning StiRadialTickLabelCustom's list, not next to the selected
        /// value; the new value is then selected.
        /// </summary>
        private void AddNewTickCustomValue()
        {
            StiCustomValueBase child = null;
            object parent = ((StiTreeViewItem)this.tvGauge.SelectedItem).Tag;

            // Any other selection leaves the method without changes.
            if (parent is StiCustomValueBase || parent is IStiTickCustom)
            {
                // Each pair lets a selected value stand in for its owning tick; the child created
                // is the value type of that owner's kind.
                if (parent is StiLinearTickLabelCustomValue || parent is StiLinearTickLabelCustom)
                {
                    child = new StiLinearTickLabelCustomValue();
                }
                else if (parent is StiLinearTickMarkCustomValue || parent is StiLinearTickMarkCustom)
                {
                    child = new StiLinearTickMarkCustomValue();
                }
                else if (parent is StiRadialTickLabelCustomValue || parent is StiRadialTickLabelCustom)
                {
                    child = new StiRadialTickLabelCustomValue();
                }
                else if (parent is StiRadialTickMarkCustomValue || parent is StiRadialTickMarkCustom)
                {
                    child = new StiRadialTickMarkCustomValue();
                }

                // The owner is looked up only after the type has been chosen, because the type
                // test uses the originally selected object.
                if (parent is StiCustomValueBase)
                {
                    parent = ((StiTreeViewItem)((StiTreeViewItem)this.tvGauge.SelectedItem).Parent).Tag;
                }

                ((IStiTickCustom)parent).Values.Add(child);

                this.Build();
                this.SelectedNodeByTag(this.tvGauge.Items, child);
            }
        }

        /// <summary>
        /// Adds one range info to a bar: a radial one when the selected bar or info is radial, a
        /// linear one in every other case. Selecting an info redirects to the bar in its parent
        /// node. The new info goes to the end of that bar's RangeList and is then selected.
        /// </summary>
        private void AddNewBarRangeList()
        {
            StiIndicatorRangeInfo child = null;
            object parent = ((StiTreeViewItem)this.tvGauge.SelectedItem).Tag;

            if (parent is StiBarBase || parent is StiIndicatorRangeInfo)
            {
                // Only radial bars and radial infos are tested, so every other bar kind gets a
                // linear info.
                if (parent is StiRadialBar || parent is StiRadialIndicatorRangeInfo)
                {
                    child = new StiRadialIndicatorRangeInfo();
                }
                else
                {
                    child = new StiLinearIndicatorRangeInfo();
                }

                if (parent is StiIndicatorRangeInfo)
                {
                    parent = ((StiTreeViewItem)((StiTreeViewItem)this.tvGauge.SelectedItem).Parent).Tag;
                }

                ((StiBarBase)parent).RangeList.Add(child);

                this.Build();
                this.SelectedNodeByTag(this.tvGauge.Items, child);
            }
        }

        /// <summary>
        /// Appends a new StiStateIndicatorFilter to the selected indicator, or to the indicator
        /// that owns the selected filter, then rebuilds and selects it. Other selections change
        /// nothing.
        /// </summary>
        private void AddNewStateIndicatorFilter()
        {
            object parent = ((StiTreeViewItem)this.tvGauge.SelectedItem).Tag;

            if (parent is StiStateIndicator || parent is StiStateIndicatorFilter)
            {
                if (parent is StiStateIndicatorFilter)
                {
                    parent = ((StiTreeViewItem)((StiTreeViewItem)this.tvGauge.SelectedItem).Parent).Tag;
                }

                // The filter is created with its default settings and is edited in the property
                // grid once it is selected.
                var child = new StiStateIndicatorFilter();

                ((StiStateIndicator)parent).Filters.Add(child);

                this.Build();
                this.SelectedNodeByTag(this.tvGauge.Items, child);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called from tvGauge_SelectedItemChanged. It re-arms both menu update flags so the next
        /// opening of each menu recomputes its entries, points the property grid at the selected
        /// object and sets the toolbar buttons. The root gauge cannot be removed or moved, so its
        /// buttons are off; any other node enables Remove and lets CheckStateMoveButtons decide the
        /// move buttons. With no selection the grid is cleared and every toolbar action, including
        /// the add menu, is disabled.
        /// </summary>
        internal void CheckStatePropertyGrid()
        {
            this.updateContextMenu = true;
            this.updateMenu = true;

            // The Tag is read directly because each node in tvGauge is a StiTreeViewItem created
            // by Build.
            if (this.tvGauge.SelectedItem != null)
            {
                var tag = ((StiTreeViewItem)this.tvGauge.SelectedItem).Tag;

                this.shell.SelectedObject = tag;

                this.miAddNewItem.IsEnabled = true;

                if (tag is StiGauge)
                {
                    // Matches the early returns for StiGauge in the remove and move handlers.
                    this.btRemoveItem.IsEnabled = false;
                    this.btMoveUp.IsEnabled = false;
                    this.btMoveDown.IsEnabled = false;
                }
                else
                {
                    this.btRemoveItem.IsEnabled = true;
                    // CheckStateMoveButtons reads tvGauge.SelectedItem, which here is the node
                    // whose Tag it receives.
                    this.CheckStateMoveButtons(tag);
                }
            }
            else
            {
                this.shell.SelectedObject = null;

                this.miAddNewItem.IsEnabled = false;
                this.btRemoveItem.IsEnabled = false;
                this.btMoveUp.IsEnabled = false;
                this.btMoveDown.IsEnabled = false;
            }
        }

        #region Menu

        /// <summary>
        /// Creates every toolbar add-menu entry, sets its icon, header and Click handler, and
        /// arranges them. A Radial Scale and a Linear Scale submenu come first, followed by the
        /// range, tick custom value, filter and bar range list entries, with separators between the
        /// sets. Entries that create an object by type keep that Type in Tag for the click handler
        /// to read back. The tick custom value, filter and bar range list entries carry no Tag,
        /// since their methods derive the type from the selection.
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

            //Radial Scale
            this.miGroupRadialScale.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialScale());
            // Group headers get neither a Tag nor a Click handler; they only open their submenu.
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

            //Radial Scale
            this.miAddRadialScale.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialScale());
            // Tag holds the Type that AddNewScale_Click instantiates; scale entries use a
            // different handler than the element entries below.
            this.miAddRadialScale.Tag = typeof(StiRadialScale);
            this.miAddRadialScale.Header = "Radial Scale";
            this.miAddRadialScale.Click += AddNewScale_Click;

            //Radial Tick Mark Major
            this.miAddRadialTickMarkMajor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickMarkMajor());
            // Element types go through AddNewGaugeElement_Click, which adds the new object to the
            // scale chosen from the selection.
            this.miAddRadialTickMarkMajor.Tag = typeof(StiRadialTickMarkMajor);
            this.miAddRadialTickMarkMajor.Header = "Radial Tick Mark Major";
            this.miAddRadialTickMarkMajor.Click += AddNewGaugeElement_Click;

            //Radial Tick Mark Minor
            this.miAddRadialTickMarkMinor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickMarkMinor());
            this.miAddRadialTickMarkMinor.Tag = typeof(StiRadialTickMarkMinor);
            this.miAddRadialTickMarkMinor.Header = "Radial Tick Mark Minor";
            this.miAddRadialTickMarkMinor.Click += AddNewGaugeElement_Click;

            //Radial Tick Mark Custom
            this.miAddRadialTickMarkCustom.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickMarkCustom());
            this.miAddRadialTickMarkCustom.Tag = typeof(StiRadialTickMarkCustom);
            this.miAddRadialTickMarkCustom.Header = "Radial Tick Mark Custom";
            this.miAddRadialTickMarkCustom.Click += AddNewGaugeElement_Click;

            //Radial Tick Label Major
            this.miAddRadialTickLabelMajor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickLabelMajor());
            this.miAddRadialTickLabelMajor.Tag = typeof(StiRadialTickLabelMajor);
            this.miAddRadialTickLabelMajor.Header = "Radial Tick Label Major";
            this.miAddRadialTickLabelMajor.Click += AddNewGaugeElement_Click;

            //Radial Tick Label Minor
            this.miAddRadialTickLabelMinor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickLabelMinor());
            this.miAddRadialTickLabelMinor.Tag = typeof(StiRadialTickLabelMinor);
            this.miAddRadialTickLabelMinor.Header = "Radial Tick Label Minor";
            this.miAddRadialTickLabelMinor.Click += AddNewGaugeElement_Click;

            //Radial Tick Label Custom
            this.miAddRadialTickLabelCustom.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickLabelCustom());
            this.miAddRadialTickLabelCustom.Tag = typeof(StiRadialTickLabelCustom);
            this.miAddRadialTickLabelCustom.Header = "Radial Tick Label Custom";
            this.miAddRadialTickLabelCustom.Click += AddNewGaugeElement_Click;

            //Radial Range List
            this.miAddRadialRangeList.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialRange());
            // A range list is created as a gauge element of its scale. The individual ranges
            // inside it come from the separate Radial Range and Linear Range entries.
            this.miAddRadialRangeList.Tag = typeof(StiRadialRangeList);
            this.miAddRadialRangeList.Header = "Radial Range List";
            this.miAddRadialRangeList.Click += AddNewGaugeElement_Click;

            //Radial Bar
            this.miAddRadialBar.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialBar());
            this.miAddRadialBar.Tag = typeof(StiRadialBar);
            this.miAddRadialBar.Header = "Radial Bar";
            this.miAddRadialBar.Click += AddNewGaugeElement_Click;

            //Radial Marker
            this.miAddRadialMarker.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialMarker());
            this.miAddRadialMarker.Tag = typeof(StiRadialMarker);
            this.miAddRadialMarker.Header = "Radial Marker";
            this.miAddRadialMarker.Click += AddNewGaugeElement_Click;

            //Needle
            this.miAddNeedle.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.Needle());
            this.miAddNeedle.Tag = typeof(StiNeedle);
            this.miAddNeedle.Header = "Needle";
            this.miAddNeedle.Click += AddNewGaugeElement_Click;

            //Radial State Indicator
            this.miAddRadialStateIndicator.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.StateIndicator());
            // Both groups create the same StiStateIndicator type; which scale receives it depends
            // only on the selection.
            this.miAddRadialStateIndicator.Tag = typeof(StiStateIndicator);
            this.miAddRadialStateIndicator.Header = "State Indicator";
            this.miAddRadialStateIndicator.Click += AddNewGaugeElement_Click;

            //Linear Scale
            this.miGroupLinearScale.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearScale());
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

            //Linear Scale
            this.miAddLinearScale.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearScale());
            this.miAddLinearScale.Tag = typeof(StiLinearScale);
            this.miAddLinearScale.Header = "Linear Scale";
            this.miAddLinearScale.Click += AddNewScale_Click;

            //Linear Tick Mark Major
            this.miAddLinearTickMarkMajor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickMarkMajor());
            this.miAddLinearTickMarkMajor.Tag = typeof(StiLinearTickMarkMajor);
            this.miAddLinearTickMarkMajor.Header = "Linear Tick Mark Major";
            this.miAddLinearTickMarkMajor.Click += AddNewGaugeElement_Click;

            //Linear Tick Mark Minor
            this.miAddLinearTickMarkMinor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickMarkMinor());
            this.miAddLinearTickMarkMinor.Tag = typeof(StiLinearTickMarkMinor);
            this.miAddLinearTickMarkMinor.Header = "Linear Tick Mark Minor";
            this.miAddLinearTickMarkMinor.Click += AddNewGaugeElement_Click;

            //Linear Tick Mark Custom
            this.miAddLinearTickMarkCustom.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickMarkCustom());
            this.miAddLinearTickMarkCustom.Tag = typeof(StiLinearTickMarkCustom);
            this.miAddLinearTickMarkCustom.Header = "Linear Tick Mark Custom";
            this.miAddLinearTickMarkCustom.Click += AddNewGaugeElement_Click;

            //Linear Tick Label Major
            this.miAddLinearTickLabelMajor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickLabelMajor());
            this.miAddLinearTickLabelMajor.Tag = typeof(StiLinearTickLabelMajor);
            this.miAddLinearTickLabelMajor.Header = "Linear Tick Label Major";
            this.miAddLinearTickLabelMajor.Click += AddNewGaugeElement_Click;

            //Linear Tick Label Minor
            this.miAddLinearTickLabelMinor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickLabelMinor());
            this.miAddLinearTickLabelMinor.Tag = typeof(StiLinearTickLabelMinor);
            this.miAddLinearTickLabelMinor.Header = "Linear Tick Label Minor";
            this.miAddLinearTickLabelMinor.Click += AddNewGaugeElement_Click;

            //Linear Tick Label Custom
            this.miAddLinearTickLabelCustom.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickLabelCustom());
            this.miAddLinearTickLabelCustom.Tag = typeof(StiLinearTickLabelCustom);
            this.miAddLinearTickLabelCustom.Header = "Linear Tick Label Custom";
            this.miAddLinearTickLabelCustom.Click += AddNewGaugeElement_Click;


            //Linear Range List
            this.miAddLinearRangeList.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearRange());
            this.miAddLinearRangeList.Tag = typeof(StiLinearRangeList);
            this.miAddLinearRangeList.Header = "Linear Range List";
            this.miAddLinearRangeList.Click += AddNewGaugeElement_Click;

            //Linear Bar
            this.miAddLinearBar.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearBar());
            this.miAddLinearBar.Tag = typeof(StiLinearBar);
            this.miAddLinearBar.Header = "Linear Bar";
            this.miAddLinearBar.Click += AddNewGaugeElement_Click;

            //Linear Marker
            this.miAddLinearMarker.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearMaker());
            this.miAddLinearMarker.Tag = typeof(StiLinearMarker);
            this.miAddLinearMarker.Header = "Linear Marker";
            this.miAddLinearMarker.Click += AddNewGaugeElement_Click;

            //Linear State Indicator
            this.miAddLinearStateIndicator.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.StateIndicatorLinear());
            this.miAddLinearStateIndicator.Tag = typeof(StiStateIndicator);
            this.miAddLinearStateIndicator.Header = "State Indicator";
            this.miAddLinearStateIndicator.Click += AddNewGaugeElement_Click;

            //Radial Range
            this.miAddRadialRange.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialRangeList());
            // Ranges go through AddNewRange_Click, which needs a range list or a range to be
            // selected.
            this.miAddRadialRange.Tag = typeof(StiRadialRange);
            this.miAddRadialRange.Header = "Radial Range";
            this.miAddRadialRange.Click += AddNewRange_Click;

            //Linear Range
            this.miAddLinearRange.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearRangeList());
            this.miAddLinearRange.Tag = typeof(StiLinearRange);
            this.miAddLinearRange.Header = "Linear Range";
            this.miAddLinearRange.Click += AddNewRange_Click;

            //Tick Custom Value
            this.miAddTickCustomValue.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.TickCustomValue());
            // No Tag here: AddNewTickCustomValue picks the value type from the selected tick or
            // value.
            this.miAddTickCustomValue.Header = "Tick Custom Value";
            this.miAddTickCustomValue.Click += AddNewTickCustomValue_Click;

            //State Indicator Filter
            this.miAddStateIndicatorFilter.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.StateIndicatorFilter());
            this.miAddStateIndicatorFilter.Header = "State Indicator Filter";
            this.miAddStateIndicatorFilter.Click += AddNewStateIndicatorFilter_Click;

            //Bar Range List
            this.miAddBarRangeList.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.BarRangeList());
            this.miAddBarRangeList.Header = "Bar Range List";
            this.miAddBarRangeList.Click += AddNewBarRangeList_Click;

            // Top-level order of the toolbar menu; CreateContextMenu repeats the same layout.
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
        /// Builds the tree view's context menu with the same entries, handlers and layout as
        /// CreateMenu, using the ci* fields. Each menu needs its own MenuItem instances, because a
        /// WPF element can belong to only one parent. Only the state indicator headers differ,
        /// naming the scale kind. treeViewContextMenu_Opened calls this while the menu is still
        /// empty.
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

            //Radial Scale
            this.ciGroupRadialScale.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialScale());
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

            //Radial Scale
            this.ciAddRadialScale.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialScale());
            this.ciAddRadialScale.Tag = typeof(StiRadialScale);
            this.ciAddRadialScale.Header = "Radial Scale";
            this.ciAddRadialScale.Click += AddNewScale_Click;

            //Radial Tick Mark Major
            this.ciAddRadialTickMarkMajor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickMarkMajor());
            this.ciAddRadialTickMarkMajor.Tag = typeof(StiRadialTickMarkMajor);
            this.ciAddRadialTickMarkMajor.Header = "Radial Tick Mark Major";
            this.ciAddRadialTickMarkMajor.Click += AddNewGaugeElement_Click;

            //Radial Tick Mark Minor
            this.ciAddRadialTickMarkMinor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickMarkMinor());
            this.ciAddRadialTickMarkMinor.Tag = typeof(StiRadialTickMarkMinor);
            this.ciAddRadialTickMarkMinor.Header = "Radial Tick Mark Minor";
            this.ciAddRadialTickMarkMinor.Click += AddNewGaugeElement_Click;

            //Radial Tick Mark Custom
            this.ciAddRadialTickMarkCustom.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickMarkCustom());
            this.ciAddRadialTickMarkCustom.Tag = typeof(StiRadialTickMarkCustom);
            this.ciAddRadialTickMarkCustom.Header = "Radial Tick Mark Custom";
            this.ciAddRadialTickMarkCustom.Click += AddNewGaugeElement_Click;

            //Radial Tick Label Major
            this.ciAddRadialTickLabelMajor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickLabelMajor());
            this.ciAddRadialTickLabelMajor.Tag = typeof(StiRadialTickLabelMajor);
            this.ciAddRadialTickLabelMajor.Header = "Radial Tick Label Major";
            this.ciAddRadialTickLabelMajor.Click += AddNewGaugeElement_Click;

            //Radial Tick Label Minor
            this.ciAddRadialTickLabelMinor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickLabelMinor());
            this.ciAddRadialTickLabelMinor.Tag = typeof(StiRadialTickLabelMinor);
            this.ciAddRadialTickLabelMinor.Header = "Radial Tick Label Minor";
            this.ciAddRadialTickLabelMinor.Click += AddNewGaugeElement_Click;

            //Radial Tick Label Custom
            this.ciAddRadialTickLabelCustom.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialTickLabelCustom());
            this.ciAddRadialTickLabelCustom.Tag = typeof(StiRadialTickLabelCustom);
            this.ciAddRadialTickLabelCustom.Header = "Radial Tick Label Custom";
            this.ciAddRadialTickLabelCustom.Click += AddNewGaugeElement_Click;

            //Radial Range List
            this.ciAddRadialRangeList.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialRange());
            this.ciAddRadialRangeList.Tag = typeof(StiRadialRangeList);
            this.ciAddRadialRangeList.Header = "Radial Range List";
            this.ciAddRadialRangeList.Click += AddNewGaugeElement_Click;

            //Radial Bar
            this.ciAddRadialBar.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialBar());
            this.ciAddRadialBar.Tag = typeof(StiRadialBar);
            this.ciAddRadialBar.Header = "Radial Bar";
            this.ciAddRadialBar.Click += AddNewGaugeElement_Click;

            //Radial Marker
            this.ciAddRadialMarker.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialMarker());
            this.ciAddRadialMarker.Tag = typeof(StiRadialMarker);
            this.ciAddRadialMarker.Header = "Radial Marker";
            this.ciAddRadialMarker.Click += AddNewGaugeElement_Click;

            //Needle
            this.ciAddNeedle.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.Needle());
            this.ciAddNeedle.Tag = typeof(StiNeedle);
            this.ciAddNeedle.Header = "Needle";
            this.ciAddNeedle.Click += AddNewGaugeElement_Click;

            //Radial State Indicator
            this.ciAddRadialStateIndicator.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.StateIndicator());
            this.ciAddRadialStateIndicator.Tag = typeof(StiStateIndicator);
            // This header names the scale kind, while the toolbar menu uses plain "State
            // Indicator" in both groups.
            this.ciAddRadialStateIndicator.Header = "Radial State Indicator";
            this.ciAddRadialStateIndicator.Click += AddNewGaugeElement_Click;

            //Linear Scale
            this.ciGroupLinearScale.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearScale());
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

            //Linear Scale
            this.ciAddLinearScale.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearScale());
            this.ciAddLinearScale.Tag = typeof(StiLinearScale);
            this.ciAddLinearScale.Header = "Linear Scale";
            this.ciAddLinearScale.Click += AddNewScale_Click;

            //Linear Tick Mark Major
            this.ciAddLinearTickMarkMajor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickMarkMajor());
            this.ciAddLinearTickMarkMajor.Tag = typeof(StiLinearTickMarkMajor);
            this.ciAddLinearTickMarkMajor.Header = "Linear Tick Mark Major";
            this.ciAddLinearTickMarkMajor.Click += AddNewGaugeElement_Click;

            //Linear Tick Mark Minor
            this.ciAddLinearTickMarkMinor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickMarkMinor());
            this.ciAddLinearTickMarkMinor.Tag = typeof(StiLinearTickMarkMinor);
            this.ciAddLinearTickMarkMinor.Header = "Linear Tick Mark Minor";
            this.ciAddLinearTickMarkMinor.Click += AddNewGaugeElement_Click;

            //Linear Tick Mark Custom
            this.ciAddLinearTickMarkCustom.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickMarkCustom());
            this.ciAddLinearTickMarkCustom.Tag = typeof(StiLinearTickMarkCustom);
            this.ciAddLinearTickMarkCustom.Header = "Linear Tick Mark Custom";
            this.ciAddLinearTickMarkCustom.Click += AddNewGaugeElement_Click;

            //Linear Tick Label Major
            this.ciAddLinearTickLabelMajor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickLabelMajor());
            this.ciAddLinearTickLabelMajor.Tag = typeof(StiLinearTickLabelMajor);
            this.ciAddLinearTickLabelMajor.Header = "Linear Tick Label Major";
            this.ciAddLinearTickLabelMajor.Click += AddNewGaugeElement_Click;

            //Linear Tick Label Minor
            this.ciAddLinearTickLabelMinor.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickLabelMinor());
            this.ciAddLinearTickLabelMinor.Tag = typeof(StiLinearTickLabelMinor);
            this.ciAddLinearTickLabelMinor.Header = "Linear Tick Label Minor";
            this.ciAddLinearTickLabelMinor.Click += AddNewGaugeElement_Click;

            //Linear Tick Label Custom
            this.ciAddLinearTickLabelCustom.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearTickLabelCustom());
            this.ciAddLinearTickLabelCustom.Tag = typeof(StiLinearTickLabelCustom);
            this.ciAddLinearTickLabelCustom.Header = "Linear Tick Label Custom";
            this.ciAddLinearTickLabelCustom.Click += AddNewGaugeElement_Click;


            //Linear Range List
            this.ciAddLinearRangeList.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearRange());
            this.ciAddLinearRangeList.Tag = typeof(StiLinearRangeList);
            this.ciAddLinearRangeList.Header = "Linear Range List";
            this.ciAddLinearRangeList.Click += AddNewGaugeElement_Click;

            //Linear Bar
            this.ciAddLinearBar.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearBar());
            this.ciAddLinearBar.Tag = typeof(StiLinearBar);
            this.ciAddLinearBar.Header = "Linear Bar";
            this.ciAddLinearBar.Click += AddNewGaugeElement_Click;

            //Linear Marker
            this.ciAddLinearMarker.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearMaker());
            this.ciAddLinearMarker.Tag = typeof(StiLinearMarker);
            this.ciAddLinearMarker.Header = "Linear Marker";
            this.ciAddLinearMarker.Click += AddNewGaugeElement_Click;

            //Linear State Indicator
            this.ciAddLinearStateIndicator.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.StateIndicatorLinear());
            this.ciAddLinearStateIndicator.Tag = typeof(StiStateIndicator);
            this.ciAddLinearStateIndicator.Header = "Linear State Indicator";
            this.ciAddLinearStateIndicator.Click += AddNewGaugeElement_Click;

            //Radial Range
            this.ciAddRadialRange.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.RadialRangeList());
            this.ciAddRadialRange.Tag = typeof(StiRadialRange);
            this.ciAddRadialRange.Header = "Radial Range";
            this.ciAddRadialRange.Click += AddNewRange_Click;

            //Linear Range
            this.ciAddLinearRange.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.LinearRangeList());
            this.ciAddLinearRange.Tag = typeof(StiLinearRange);
            this.ciAddLinearRange.Header = "Linear Range";
            this.ciAddLinearRange.Click += AddNewRange_Click;

            //Tick Custom Value
            this.ciAddTickCustomValue.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.TickCustomValue());
            this.ciAddTickCustomValue.Header = "Tick Custom Value";
            this.ciAddTickCustomValue.Click += AddNewTickCustomValue_Click;

            //State Indicator Filter
            this.ciAddStateIndicatorFilter.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.StateIndicatorFilter());
            this.ciAddStateIndicatorFilter.Header = "State Indicator Filter";
            this.ciAddStateIndicatorFilter.Click += AddNewStateIndicatorFilter_Click;

            //Bar Range List
            this.ciAddBarRangeList.Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Gauge16.BarRangeList());
            this.ciAddBarRangeList.Header = "Bar Range List";
            this.ciAddBarRangeList.Click += AddNewBarRangeList_Click;

            // Fills the empty context menu. The Items.Count check in treeViewContextMenu_Opened
            // depends on this, since a non-empty menu is never rebuilt.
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

        #endregion

        #region EventHandlers

        /// <summary>
        /// Creates a scale from the Type in the clicked entry's Tag through StiActivator and adds
        /// it. The toolbar and context entries for scales share this handler.
        /// </summary>
        private void AddNewScale_Click(object sender, System.EventArgs e)
        {
            // The Type is read from the sender rather than from a field, which lets one handler
            // serve entries in both menus.
            var type = (sender as StiMenuItem).Tag as Type;
            var scale = StiActivator.CreateObject(type) as StiScaleBase;

            AddNewScale(scale, type);
        }

        /// <summary>
        /// Same pattern for scale elements; the target scale is decided from tvGauge's selection,
        /// not from which menu was clicked.
        /// </summary>
        private void AddNewGaugeElement_Click(object sender, System.EventArgs e)
        {
            var type = (sender as StiMenuItem).Tag as Type;
            var element = StiActivator.CreateObject(type) as StiGaugeElement;

            AddNewGaugeElement(element, type);
        }

        /// <summary>
        /// Same pattern for ranges, which AddNewRange places into the selected range list.
        /// </summary>
        private void AddNewRange_Click(object sender, System.EventArgs e)
        {
            var type = (sender as StiMenuItem).Tag as Type;
            var element = StiActivator.CreateObject(type) as StiRangeBase;

            AddNewRange(element);
        }

        /// <summary>
        /// These three handlers take no type from the sender; the methods they call work out the
        /// type from the selected node.
        /// </summary>
        private void AddNewTickCustomValue_Click(object sender, RoutedEventArgs e)
        {
            AddNewTickCustomValue();
        }

        private void AddNewBarRangeList_Click(object sender, RoutedEventArgs e)
        {
            AddNewBarRangeList();
        }

        private void AddNewStateIndicatorFilter_Click(object sender, RoutedEventArgs e)
        {
            AddNewStateIndicatorFilter();
        }

        /// <summary>
        /// Refreshes the toolbar menu entries before the popup shows. If both this and
        /// miAddNewItem_SubmenuOpened run for the same selection, updateMenu lets only the first
        /// call change anything.
        /// </summary>
        private void miAddNewItem_PopupShowing(object sender, System.EventArgs e)
        {
            this.CheckState(false);
        }

        /// <summary>
        /// Selection changes, including those caused by setting IsSelected in Build and
        /// SelectedNodeByTag, are handled here by refreshing the grid and the buttons.
        /// </summary>
        private void tvGauge_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.CheckStatePropertyGrid();
        }

        /// <summary>
        /// Removes the selected object from its owner and selects a neighbour. The next node is
        /// chosen from the tree before removal: the previous sibling, the next one when the removed
        /// node is first, or the parent when it has no siblings. Example: with children [A, B, C],
        /// removing A selects B, removing B selects A, removing C selects B, and removing the only
        /// child selects its parent. The gauge root is never removed.
        /// </summary>
        private void btRemoveItem_Click(object sender, RoutedEventArgs e)
        {
            // Also reached from tvGauge_KeyDown, which passes null for both arguments.
            var item = this.tvGauge.SelectedItem as StiTreeViewItem;

            if (item != null)
            {
                var tag = item.Tag;

                if (tag is StiGauge)
                    return;

                // Holds a model object rather than a node, because Build replaces every node and
                // SelectedNodeByTag finds the new node through this object.
                object tagSelect = null;

                // The siblings counted are tree nodes, which Build adds in the order of the model
                // collection.
                if (((StiTreeViewItem)item.Parent).Items.Count > 1)
                {
                    int index = ((StiTreeViewItem)item.Parent).Items.IndexOf(item);
                    tagSelect = index > 0 ?
                        ((StiTreeViewItem)((StiTreeViewItem)item.Parent).Items[index - 1]).Tag :
                        ((StiTreeViewItem)((StiTreeViewItem)item.Parent).Items[index + 1]).Tag;
                }
                else
                {
                    tagSelect = ((StiTreeViewItem)item.Parent).Tag;
                }

                // The owner is the parent node's Tag. Each branch below casts it to the owner type
                // expected for that child kind, relying on the tree mirroring the model.
                var parent = ((StiTreeViewItem)item.Parent).Tag;

                // The first matching case wins; the move handlers below use the same order.
                if (tag is StiRangeBase)
                {
                    ((StiScaleRangeList)parent).Ranges.Remove(tag as StiRangeBase);
                }
                else if (tag is StiCustomValueBase)
                {
                    ((IStiTickCustom)parent).Values.Remove(tag as StiCustomValueBase);
                }
                else if (tag is StiIndicatorRangeInfo)
                {
                    ((StiBarBase)parent).RangeList.Remove(tag as StiIndicatorRangeInfo);
                }
                else if (tag is StiStateIndicatorFilter)
                {
                    ((StiStateIndicator)parent).Filters.Remove(tag as StiStateIndicatorFilter);
                }
                else if (tag is StiElementBase)
                {
                    // Within the StiElementBase case, a scale is removed from the gauge and any
                    // other gauge element from its scale. An element of neither kind is not
                    // removed, though the tree is still rebuilt.
                    if (tag is StiScaleBase)
                    {
                        ((StiGauge)parent).Scales.Remove(tag as StiScaleBase);
                    }
                    else if (tag is StiGaugeElement)
                    {
                        ((StiScaleBase)parent).Items.Remove(tag as StiGaugeElement);
                    }
                }

                // The removed object is no longer in the model, so Build falls back to the root;
                // the search then moves the selection to tagSelect.
                this.Build();
                this.SelectedNodeByTag(this.tvGauge.Items, tagSelect);
            }
        }

        /// <summary>
        /// Moves the selected object one place towards the start of its owner's collection,
        /// dispatching on type as btRemoveItem_Click does. MoveUp reports whether anything moved,
        /// and the tree is rebuilt only in that case. Build keeps the moved object selected because
        /// it is still in the model, so no extra search is needed.
        /// </summary>
        private void btMoveUp_Click(object sender, RoutedEventArgs e)
        {
            var item = this.tvGauge.SelectedItem as StiTreeViewItem;

            if (item != null)
            {
                var tag = item.Tag;

                if (tag is StiGauge)
                    return;

                // The gauge root was excluded above, so the selected node has a parent node whose
                // Tag is the owner.
                var parent = ((StiTreeViewItem)item.Parent).Tag;
                // Becomes true only when the collection reports a move.
                bool built = false;

                if (tag is StiRangeBase)
                {
                    built = ((StiScaleRangeList)parent).Ranges.MoveUp(tag as StiRangeBase);
                }
                else if (tag is StiCustomValueBase)
                {
                    built = ((IStiTickCustom)parent).Values.MoveUp(tag as StiCustomValueBase);
                }
                else if (tag is StiIndicatorRangeInfo)
                {
                    built = ((StiBarBase)parent).RangeList.MoveUp(tag as StiIndicatorRangeInfo);
                }
                else if (tag is StiStateIndicatorFilter)
                {
                    built = ((StiStateIndicator)parent).Filters.MoveUp(tag as StiStateIndicatorFilter);
                }
                else if (tag is StiScaleBase)
                {
                    built = ((StiGauge)parent).Scales.MoveUp(tag as StiScaleBase);
                }
                else if (tag is StiGaugeElement)
                {
                    built = ((StiScaleBase)parent).Items.MoveUp(tag as StiGaugeElement);
                }

                // When nothing moved, the tree and the selection stay as they are.
                if (built)
                {
                    this.Build();
                }
            }
        }

        /// <summary>
        /// Mirror of btMoveUp_Click towards the end of the collection, using MoveDown and the same
        /// rule of rebuilding only on a change.
        /// </summary>
        private void btMoveDown_Click(object sender, RoutedEventArgs e)
        {
            var item = this.tvGauge.SelectedItem as StiTreeViewItem;

            if (item != null)
            {
                object tag = item.Tag;

                if (tag is StiGauge)
                    return;

                object parent = ((StiTreeViewItem)item.Parent).Tag;
                bool built = false;

                if (tag is StiRangeBase)
                {
                    built = ((StiScaleRangeList)parent).Ranges.MoveDown(tag as StiRangeBase);
                }
                else if (tag is StiCustomValueBase)
                {
                    built = ((IStiTickCustom)parent).Values.MoveDown(tag as StiCustomValueBase);
                }
                else if (tag is StiIndicatorRangeInfo)
                {
                    built = ((StiBarBase)parent).RangeList.MoveDown(tag as StiIndicatorRangeInfo);
                }
                else if (tag is StiStateIndicatorFilter)
                {
                    built = ((StiStateIndicator)parent).Filters.MoveDown(tag as StiStateIndicatorFilter);
                }
                else if (tag is StiScaleBase)
                {
                    built = ((StiGauge)parent).Scales.MoveDown(tag as StiScaleBase);
                }
                else if (tag is StiGaugeElement)
                {
                    built = ((StiScaleBase)parent).Items.MoveDown(tag as StiGaugeElement);
                }

                if (built)
                {
                    this.Build();
                }
            }
        }

        /// <summary>
        /// Delete removes the selected node just as the Remove button does. Marking the event
        /// handled keeps the tree from processing the key further. Passing null for sender and
        /// arguments works because btRemoveItem_Click reads neither.
        /// </summary>
        private void tvGauge_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Delete)
            {
                e.Handled = true;
                this.btRemoveItem_Click(null, null);
            }
        }

        /// <summary>
        /// Builds the toolbar add menu on its first opening and then refreshes its entries. A count
        /// of exactly one is taken as the state before building: that single item is cleared and
        /// CreateMenu fills the menu. After that the count is larger, so later openings skip the
        /// branch.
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
        /// Maps an element returned by hit testing to the tree node it belongs to, following the
        /// header layout from CreateTreeViewItemContent: TextBlock or Image to StackPanel to node,
        /// or StackPanel to node. Anything else is tried as a node itself and yields null if it is
        /// not one; a null element also yields null.
        /// </summary>
        private StiTreeViewItem GetTreeViewItem(IInputElement element)
        {
            if (element == null) return null;

            // A hit on the caption text climbs two levels: from the TextBlock to the StackPanel,
            // then from the StackPanel to the node.
            if (element is TextBlock)
                return (((StackPanel)((TextBlock)element).Parent).Parent) as StiTreeViewItem;

            else if (element is Image)
                return ((StackPanel)((Image)element).Parent).Parent as StiTreeViewItem;

            else if (element is StackPanel)
                return ((StackPanel)element).Parent as StiTreeViewItem;

            else
                return (element as StiTreeViewItem);
        }

        /// <summary>
        /// Makes the right-clicked node the selection before the menu acts, because every add
        /// handler works on tvGauge.SelectedItem. The node is found by hit-testing the mouse
        /// position; when nothing is hit and nothing is selected, the root is chosen. The menu is
        /// built on its first opening and its entries are then refreshed for the selection.
        /// </summary>
        private void treeViewContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var position = System.Windows.Input.Mouse.GetPosition(this.tvGauge);
            var selectNode = this.GetTreeViewItem(this.tvGauge.InputHitTest(position));

            // Selecting the hit node goes through the usual selection refresh before the entries
            // are recomputed below.
            if (selectNode != null)
            {
                selectNode.IsSelected = true;
            }

            // Clicking empty space with nothing selected still leaves a selection, so the add
            // handlers have a node to work on.
            if (this.tvGauge.SelectedItem == null)
            {
                ((StiTreeViewItem)this.tvGauge.Items[0]).IsSelected = true;
            }

            // The menu is empty only before its first opening; CreateContextMenu fills it, so this
            // runs once.
            if (this.treeViewContextMenu.Items.Count == 0)
                this.CreateContextMenu();

            // true selects the context menu set in SetVisibleItems.
            this.CheckState(true);
        }

        /// <summary>
        /// Builds the samples menu on its first opening and detaches itself first, so later
        /// openings keep the items created here. Leaf entries carry in Tag the name of a
        /// StiGaugeHelper method and share miFinishedSample_Click. Grouping entries such as Bullet
        /// Graphs or Thermometers have neither a Tag nor a handler and only hold a submenu.
        /// </summary>
        private void miFinishedSamples_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            miFinishedSamples.SubmenuOpened -= new RoutedEventHandler(miFinishedSamples_SubmenuOpened);

            //Default Linear Gauge
            var imiDefaultLinearGauge = new StiMenuItem()
            {
                Header = "Default Linear Gauge",
                Tag = "DefaultLinearGauge",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.DefaulLinearGauge())
            };
            // The Tag string must equal the name of a public static method of StiGaugeHelper that
            // accepts the gauge and its report, because miFinishedSample_Click looks the method up
            // by this name.
            imiDefaultLinearGauge.Click += miFinishedSample_Click;

            //Default Radial Gauge
            var imiDefaultRadialGauge = new StiMenuItem()
            {
                Header = "Default Radial Gauge",
                Tag = "DefaultRadialGauge",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.DefaultRadialGauge())
            };
            imiDefaultRadialGauge.Click += miFinishedSample_Click;

            //Linear Gauge Range List
            var imiLinearGaugeRangeList = new StiMenuItem()
            {
                Header = "Linear Gauge Range List",
                Tag = "LinearGaugeRangeList",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.LinearGaugeRangeList())
            };
            imiLinearGaugeRangeList.Click += miFinishedSample_Click;

            //Radial Gauge Range List
            var imiRadialGaugeRangeList = new StiMenuItem()
            {
                Header = "Radial Gauge Range List",
                Tag = "RadialGaugeRangeList",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.RadialGaugeRangeList())
            };
            imiRadialGaugeRangeList.Click += miFinishedSample_Click;

            //Bullet Graphs
            var imiBulletGraphs = new StiMenuItem() { Header = "Bullet Graphs", Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.BulletGraphs_Gray()) };

            //Bullet Graphs Gray
            var imiBulletGraphsGray = new StiMenuItem()
            {
                Header = "Bullet Graphs Gray",
                Tag = "BulletGraphsGray",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.BulletGraphs_Gray())
            };
            imiBulletGraphsGray.Click += miFinishedSample_Click;

            //Bullet Graphs Red
            var imiBulletGraphsRed = new StiMenuItem()
            {
                Header = "Bullet Graphs Red",
                Tag = "BulletGraphsRed",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.BulletGraphs_Red())
            };
            imiBulletGraphsRed.Click += miFinishedSample_Click;

            //Bullet Graphs Green
            var imiBulletGraphsGreen = new StiMenuItem()
            {
                Header = "Bullet Graphs Green",
                Tag = "BulletGraphsGreen",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.BulletGraphs_Green())
            };
            imiBulletGraphsGreen.Click += miFinishedSample_Click;

            //Bullet Graphs Blue
            var imiBulletGraphsBlue = new StiMenuItem()
            {
                Header = "Bullet Graphs Blue",
                Tag = "BulletGraphsBlue",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.BulletGraphs_Blue())
            };
            imiBulletGraphsBlue.Click += miFinishedSample_Click;

            // The four colour variants are grouped under one submenu, whose icon reuses the gray
            // variant's image.
            imiBulletGraphs.Items.Add(imiBulletGraphsGray);
            imiBulletGraphs.Items.Add(imiBulletGraphsRed);
            imiBulletGraphs.Items.Add(imiBulletGraphsGreen);
            imiBulletGraphs.Items.Add(imiBulletGraphsBlue);


            //Half Donuts
            var imiHalfDonuts = new StiMenuItem() { Header = "Half Donuts", Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.HalfDounut2()) };

            //Half Donuts Gauge
            var imiHalfDonutsGauge = new StiMenuItem()
            {
                Header = "Half Donuts Gauge",
                Tag = "HalfDonutsGauge",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.HalfDounut1())
            };
            imiHalfDonutsGauge.Click += miFinishedSample_Click;

            //Half Donuts Gauge 2
            var imiHalfDonutsGauge2 = new StiMenuItem()
            {
                Header = "Half Donuts Gauge 2",
                Tag = "HalfDonutsGauge2",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.HalfDounut2())
            };
            imiHalfDonutsGauge2.Click += miFinishedSample_Click;

            imiHalfDonuts.Items.Add(imiHalfDonutsGauge);
            imiHalfDonuts.Items.Add(imiHalfDonutsGauge2);


            //Radial Gauge Semi Circle
            var imiRadialGaugeHalfCircle = new StiMenuItem() { Header = "Radial Gauge Semi Circle", Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.RadialGaugeHalfCircleN()) };

            //Radial Gauge Half Circle N
            var imiRadialGaugeHalfCircleN = new StiMenuItem()
            {
                Header = "Radial Gauge Half Circle N",
                Tag = "RadialGaugeHalfCircleN",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.RadialGaugeHalfCircleN())
            };
            imiRadialGaugeHalfCircleN.Click += miFinishedSample_Click;

            //Radial Gauge Half Circle S
            var imiRadialGaugeHalfCircleS = new StiMenuItem()
            {
                Header = "Radial Gauge Half Circle S",
                Tag = "RadialGaugeHalfCircleS",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.RadialGaugeHalfCircleS())
            };
            imiRadialGaugeHalfCircleS.Click += miFinishedSample_Click;

            imiRadialGaugeHalfCircle.Items.Add(imiRadialGaugeHalfCircleN);
            imiRadialGaugeHalfCircle.Items.Add(imiRadialGaugeHalfCircleS);


            //Radial Gauge Quarter Circle
            var imiRadialGaugeQuarterCircle = new StiMenuItem() { Header = "Radial Gauge Quarter Circle", Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.RadialGaugeQuarterCircleNW()) };

            //RadialGaugeQuarterCircleNW
            var imiRadialGaugeQuarterCircleNW = new StiMenuItem()
            {
                Header = "Radial Scale Quarter Circle NW",
                Tag = "RadialGaugeQuarterCircleNW",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.RadialGaugeQuarterCircleNW())
            };
            imiRadialGaugeQuarterCircleNW.Click += miFinishedSample_Click;

            //RadialGaugeQuarterCircleNE
            var imiRadialGaugeQuarterCircleNE = new StiMenuItem
            {
                Header = "Radial Scale Quarter Circle NE",
                Tag = "RadialGaugeQuarterCircleNE",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.RadialGaugeQuarterCircleNE())
            };
            imiRadialGaugeQuarterCircleNE.Click += miFinishedSample_Click;

            //RadialGaugeQuarterCircleSW
            var imiRadialGaugeQuarterCircleSW = new StiMenuItem()
            {
                Header = "Radial Scale Quarter Circle SW",
                Tag = "RadialGaugeQuarterCircleSW",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.RadialGaugeQuarterCircleSW())
            };
            imiRadialGaugeQuarterCircleSW.Click += miFinishedSample_Click;

            //RadialGaugeQuarterCircleSE
            var imiRadialGaugeQuarterCircleSE = new StiMenuItem()
            {
                Header = "Radial Scale Quarter Circle SE",
                Tag = "RadialGaugeQuarterCircleSE",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.RadialGaugeQuarterCircleSE())
            };
            imiRadialGaugeQuarterCircleSE.Click += miFinishedSample_Click;

            imiRadialGaugeQuarterCircle.Items.Add(imiRadialGaugeQuarterCircleNW);
            imiRadialGaugeQuarterCircle.Items.Add(imiRadialGaugeQuarterCircleNE);
            imiRadialGaugeQuarterCircle.Items.Add(imiRadialGaugeQuarterCircleSW);
            imiRadialGaugeQuarterCircle.Items.Add(imiRadialGaugeQuarterCircleSE);


            //Thermometers
            var imiThermometers = new StiMenuItem() { Header = "Thermometers", Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.HorizontalThermometer()) };

            //Horizontal Thermometer
            var imiHorizontalThermometer = new StiMenuItem()
            {
                Header = "Horizontal Thermometer",
                Tag = "HorizontalThermometer",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.HorizontalThermometer())
            };
            imiHorizontalThermometer.Click += miFinishedSample_Click;

            //Vertical Thermometer
            var imiVerticalThermometer = new StiMenuItem()
            {
                Header = "Vertical Thermometer",
                Tag = "VerticalThermometer",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.VerticalThermometer())
            };
            imiVerticalThermometer.Click += miFinishedSample_Click;

            imiThermometers.Items.Add(imiHorizontalThermometer);
            imiThermometers.Items.Add(imiVerticalThermometer);


            //Speedometers
            var imiSpeedometers = new StiMenuItem() { Header = "Speedometers", Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.Spedometer1()) };

            //Light Speedometer
            var imiLightSpeedometer = new StiMenuItem()
            {
                Header = "Speedometer #1",
                Tag = "LightSpeedometer",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.Spedometer1())
            };
            // Header and Tag differ here; only the Tag decides which helper method runs.
            imiLightSpeedometer.Click += miFinishedSample_Click;

            //Dark Speedometer
            var imiDarkSpeedometer = new StiMenuItem()
            {
                Header = "Speedometer #2",
                Tag = "DarkSpeedometer",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.GaugeSamples.Spedometer2())
            };
            imiDarkSpeedometer.Click += miFinishedSample_Click;

            imiSpeedometers.Items.Add(imiLightSpeedometer);
            imiSpeedometers.Items.Add(imiDarkSpeedometer);

            // Clears whatever the menu held before, then adds the two default gauges, the two
            // range list samples and the six groups, with separators between the three sets.
            this.miFinishedSamples.Items.Clear();
            this.miFinishedSamples.Items.Add(imiDefaultLinearGauge);
            this.miFinishedSamples.Items.Add(imiDefaultRadialGauge);
            this.miFinishedSamples.Items.Add(new StiMenuItemSeparator());
            this.miFinishedSamples.Items.Add(imiLinearGaugeRangeList);
            this.miFinishedSamples.Items.Add(imiRadialGaugeRangeList);
            this.miFinishedSamples.Items.Add(new StiMenuItemSeparator());
            this.miFinishedSamples.Items.Add(imiBulletGraphs);
            this.miFinishedSamples.Items.Add(imiHalfDonuts);
            this.miFinishedSamples.Items.Add(imiRadialGaugeHalfCircle);
            this.miFinishedSamples.Items.Add(imiRadialGaugeQuarterCircle);
            this.miFinishedSamples.Items.Add(imiThermometers);
            this.miFinishedSamples.Items.Add(imiSpeedometers);
        }

        /// <summary>
        /// Applies a sample by calling the StiGaugeHelper method named by the entry's Tag, passing
        /// the edited gauge and its report as the two arguments, then rebuilds the tree so it
        /// reflects the changed scales. GetMethod returns null for a name with no public method and
        /// throws AmbiguousMatchException for an overloaded one, so each Tag needs exactly one
        /// matching public method.
        /// </summary>
        private void miFinishedSample_Click(object sender, System.EventArgs e)
        {
            string name = (sender as StiMenuItem).Tag as string;

            var method = typeof(StiGaugeHelper).GetMethod(name);
            method.Invoke(null, new object[] { Gauge, Gauge.Report });

            // Build keeps the previous selection only if that object is still in the gauge after
            // the helper ran; otherwise the root is selected.
            Build();
        }
        #endregion

        /// <summary>
        /// Connects the control to the designer window's gauge and the shared property grid shell,
        /// then sets texts and icons and builds the first tree. InitializeComponent must come
        /// first, because every later step uses named elements from the markup. shell and Gauge are
        /// set before Build, because Build reads Gauge, and selecting the root can lead to
        /// CheckStatePropertyGrid, which writes to shell.
        /// </summary>
        internal StiCloudGaugeControl(StiCloudGaugeDesignerWindow cloudGaugeDesigner, PropertyGridV2Shell shell)
        {
            this.InitializeComponent();
            
            this.shell = shell;
            this.Gauge = cloudGaugeDesigner.Gauge;
            // gaugePanel draws this same instance, so edits made through the tree show up after
            // the InvalidateVisual call in Build.
            this.gaugePanel.Gauge = this.Gauge;

            this.Localize();
            this.DoScale();
            this.Build();
        }
    }
}
