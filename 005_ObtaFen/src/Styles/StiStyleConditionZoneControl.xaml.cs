/*
 * A WPF user control that edits one style condition's zone: where a component sits (report bands
 * and odd/even style), which kinds of component it is, and where it lies in its container, plus a
 * nested level. Each of the three flag sets is kept in a field and exposed through a property
 * whose setter also writes the localized names of the set flags into a picker button's header and
 * tooltip. Build gives every selectable item its flag in Tag and an initial check state taken from
 * those properties, and wires Set All and Remove All buttons. The Checked handlers then rebuild
 * each flag set from whichever items are checked. The constructor assigns the properties before
 * calling Build and then Localize, and the delete handler hands this zone's list box item back to
 * the owning conditions window.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ObtaFen.Images;
using Stimulsoft.Report.Dictionary;
using StiStylesDesignerWpfImages = ObtaFen.Images.StiDesignerWpfImages;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.Styles
{
    #region StiStyleConditionZoneControl
    [DesignTimeVisible(false)]
    public partial class StiStyleConditionZoneControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owning conditions window, used only by the delete handler to remove this zone's list box
        /// item.
        /// </summary>
        private StiStyleConditionsEditorWindow conditionsWindow;
        /// <summary>
        /// Backing flags for Placement; written through the Placement setter, which also refreshes
        /// the placement button's caption and tooltip.
        /// </summary>
        private StiStyleComponentPlacement placement;
        private StiStyleLocation location;
        /// <summary>
        /// The constructor assigns ComponentType before Build reads it, so this initial value is
        /// replaced during construction.
        /// </summary>
        private StiStyleComponentType componentType = StiStyleComponentType.Text;
        #endregion

        #region Properties
        /// <summary>
        /// Combined placement flags for this zone. Every write goes through the setter, including
        /// each |= inside the handlers' loops, so the caption is rebuilt every time a flag is
        /// added.
        /// </summary>
        public StiStyleComponentPlacement Placement
        {
            get
            {
                return placement;
            }
            set
            {
                this.placement = value;

                // Each set flag appends a separator and its localized name, always in the fixed
                // order below no matter how the value was combined. For ReportTitle | Data the
                // builder holds ", <report title name>, <data band name>" after all the checks.
                var comps = new StringBuilder();
                // A flag counts as set when masking the value with it leaves something nonzero.
                if ((this.placement & StiStyleComponentPlacement.ReportTitle) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiReportTitleBand"));
                if ((this.placement & StiStyleComponentPlacement.ReportSummary) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiReportSummaryBand"));
                if ((this.placement & StiStyleComponentPlacement.PageHeader) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiPageHeaderBand"));
                if ((this.placement & StiStyleComponentPlacement.PageFooter) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiPageFooterBand"));
                if ((this.placement & StiStyleComponentPlacement.GroupHeader) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiGroupHeaderBand"));
                if ((this.placement & StiStyleComponentPlacement.GroupFooter) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiGroupFooterBand"));
                if ((this.placement & StiStyleComponentPlacement.Header) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiHeaderBand"));
                if ((this.placement & StiStyleComponentPlacement.Footer) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiFooterBand"));
                if ((this.placement & StiStyleComponentPlacement.ColumnHeader) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiColumnHeaderBand"));
                if ((this.placement & StiStyleComponentPlacement.ColumnFooter) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiColumnFooterBand"));
                if ((this.placement & StiStyleComponentPlacement.Data) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiDataBand"));
                // Odd and even style take their names from the PropertyMain table, while the band
                // and container entries use the Components table.
                if ((this.placement & StiStyleComponentPlacement.OddStyle) > 0) comps.Append(", " + StiLocalization.Get("PropertyMain", "OddStyle"));
                if ((this.placement & StiStyleComponentPlacement.EvenStyle) > 0) comps.Append(", " + StiLocalization.Get("PropertyMain", "EvenStyle"));
                if ((this.placement & StiStyleComponentPlacement.Table) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiTable"));
                if ((this.placement & StiStyleComponentPlacement.HierarchicalBand) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiHierarchicalBand"));
                if ((this.placement & StiStyleComponentPlacement.Child) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiChildBand"));
                if ((this.placement & StiStyleComponentPlacement.Empty) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiEmptyBand"));
                if ((this.placement & StiStyleComponentPlacement.Overlay) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiOverlayBand"));
                if ((this.placement & StiStyleComponentPlacement.Panel) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiPanel"));
                if ((this.placement & StiStyleComponentPlacement.Page) > 0) comps.Append(", " + StiLocalization.Get("Components", "StiPage"));
                
                // With no flag set the builder stays empty, and the header and tooltip keep
                // whatever text they had before.
                if (comps.Length > 0)
                {
                    // Drops the two-character separator written ahead of the first name, turning
                    // the example into "<report title name>, <data band name>".
                    comps.Remove(0, 2);
                    this.buttonPlacement.Header = comps.ToString();

                    // The header string was already taken, so swapping separators for line breaks
                    // here only shapes the tooltip, which then lists one name per line.
                    comps = comps.Replace(", ", "\n");
                    // A new ToolTip object is created on each write that has at least one flag.
                    var tp = new System.Windows.Controls.ToolTip { Content = comps.ToString() };
                    this.buttonPlacement.ToolTip = tp;
                }
            }
        }
        /// <summary>
        /// Nested level has no backing field: it reads and writes the value of the
        /// intUpDownNumberOfColumns control directly.
        /// </summary>
        public int PlacementNestedLevel
        {
            get
            {
                return this.intUpDownNumberOfColumns.Value;
            }
            set
            {
                this.intUpDownNumberOfColumns.Value = value;
            }
        }
        /// <summary>
        /// Component-type flags, handled like Placement: the setter stores them and writes the
        /// localized names of the set flags into the component-type button's header and a
        /// one-per-line tooltip.
        /// </summary>
        public StiStyleComponentType ComponentType
        {
            get
            {
                return this.componentType;
            }
            set
            {
                this.componentType = value;

                var comps = new StringBuilder();
                // For Text | Chart the header becomes "<text name>, <chart name>" once the leading
                // separator is removed below.
                if ((this.componentType & StiStyleComponentType.Text) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeText"));
                if ((this.componentType & StiStyleComponentType.Primitive) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypePrimitive"));
                if ((this.componentType & StiStyleComponentType.Image) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeImage"));
                if ((this.componentType & StiStyleComponentType.CrossTab) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCrossTab"));
                if ((this.componentType & StiStyleComponentType.Chart) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeChart"));
                if ((this.componentType & StiStyleComponentType.CheckBox) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCheckBox"));
                
                // Zero flags leave the previous header and tooltip in place, as with Placement.
                if (comps.Length > 0)
                {
                    comps.Remove(0, 2);
                    this.buttonComponentType.Header = comps.ToString();

                    comps = comps.Replace(", ", "\n");
                    var tp = new System.Windows.Controls.ToolTip { Content = comps.ToString() };
                    this.buttonComponentType.ToolTip = tp;
                }
            }
        }
        /// <summary>
        /// Location flags: nine cell positions, then horizontal left/center/right and vertical
        /// top/center/bottom entries, rendered into the location button the same way as the other
        /// two sets.
        /// </summary>
        public StiStyleLocation Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;

                var comps = new StringBuilder();
                // Cell positions reuse the content-alignment names from the PropertyEnum table.
                if ((this.location & StiStyleLocation.TopLeft) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"));
                if ((this.location & StiStyleLocation.TopCenter) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"));
                if ((this.location & StiStyleLocation.TopRight) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"));
                if ((this.location & StiStyleLocation.MiddleLeft) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"));
                if ((this.location & StiStyleLocation.MiddleCenter) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"));
                if ((this.location & StiStyleLocation.MiddleRight) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"));
                if ((this.location & StiStyleLocation.BottomLeft) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"));
                if ((this.location & StiStyleLocation.BottomCenter) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"));
                if ((this.location & StiStyleLocation.BottomRight) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"));
                if ((this.location & StiStyleLocation.Left) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "HorizontalAlignmentLeft"));
                // The two centering entries take their text from the Toolbars table, unlike the
                // other location names.
                if ((this.location & StiStyleLocation.CenterHorizontal) > 0) comps.Append(", " + StiLocalization.Get("Toolbars", "CenterHorizontally"));
                if ((this.location & StiStyleLocation.Right) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "HorizontalAlignmentRight"));
                if ((this.location & StiStyleLocation.Top) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "StiVertAlignmentTop"));
                if ((this.location & StiStyleLocation.CenterVertical) > 0) comps.Append(", " + StiLocalization.Get("Toolbars", "CenterVertically"));
                if ((this.location & StiStyleLocation.Bottom) > 0) comps.Append(", " + StiLocalization.Get("PropertyEnum", "StiVertAlignmentBottom")); 
                
                if (comps.Length > 0)
                {
                    comps.Remove(0, 2);
                    this.buttonLocation.Header = comps.ToString();
                    
                    comps = comps.Replace(", ", "\n");
                    var tp = new System.Windows.Controls.ToolTip { Content = comps.ToString() };
                    this.buttonLocation.ToolTip = tp;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes every static caption from the localization tables: the group labels, the Set All
        /// and Remove All buttons, the connector labels and each selectable item in the three
        /// pickers.
        /// </summary>
        private void Localize()
        {
            labelPlacement.Text = StiLocalization.Get("PropertyEnum", "StiStyleConditionTypePlacement");
            labelComponentType.Text = StiLocalization.Get("PropertyEnum", "StiStyleConditionTypeComponentType");
            labelLocation.Text = StiLocalization.Get("PropertyEnum", "StiStyleConditionTypeLocation");
            labelName.Text = StiLocalization.Get("PropertyMain", "Name");
            // Caption of the checkbox that turns the nested-level part of the placement condition
            // on or off.
            checkBoxPlacementNestedLevel.Content = StiLocalization.Get("PropertyMain", "NestedLevel");
            this.buttonPlacementSetAll.Content = StiLocalization.Get("Buttons", "SetAll");
            this.buttonPlacementRemoveAll.Content = StiLocalization.Get("Buttons", "RemoveAll");
            
            this.buttonComponentTypeSetAll.Content = StiLocalization.Get("Buttons", "SetAll");
            this.buttonComponentTypeRemoveAll.Content = StiLocalization.Get("Buttons", "RemoveAll");
            
            this.buttonLocationSetAll.Content = StiLocalization.Get("Buttons", "SetAll");
            this.buttonLocationRemoveAll.Content = StiLocalization.Get("Buttons", "RemoveAll");

            // Every colon is removed from the looked-up "And" text before it is used as the
            // connector label, once for each of the three groups.
            this.labelPlacementAnd.Text = StiLocalization.Get("FormBand", "And").Replace(":", "");
            this.labelComponentTypeAnd.Text = StiLocalization.Get("FormBand", "And").Replace(":", "");
            this.labelLocationAnd.Text = StiLocalization.Get("FormBand", "And").Replace(":", "");

            
            // Placement entries are captioned through separate text elements, while the
            // component-type and location items below get their text through Header.
            this.buttonItemReportTitleLabel.Text = StiLocalization.Get("Components", "StiReportTitleBand");
            this.buttonItemReportSummaryLabel.Text = StiLocalization.Get("Components", "StiReportSummaryBand");
            this.buttonItemPageHeaderLabel.Text = StiLocalization.Get("Components", "StiPageHeaderBand");
            this.buttonItemPageFooterLabel.Text = StiLocalization.Get("Components", "StiPageFooterBand");
            this.buttonItemGroupHeaderLabel.Text = StiLocalization.Get("Components", "StiGroupHeaderBand");
            this.buttonItemGroupFooterLabel.Text = StiLocalization.Get("Components", "StiGroupFooterBand");
            this.buttonItemHeaderLabel.Text = StiLocalization.Get("Components", "StiHeaderBand");
            this.buttonItemFooterLabel.Text = StiLocalization.Get("Components", "StiFooterBand");
            this.buttonItemColumnHeaderLabel.Text = StiLocalization.Get("Components", "StiColumnHeaderBand");
            this.buttonItemColumnFooterLabel.Text = StiLocalization.Get("Components", "StiColumnFooterBand");
            this.buttonItemDataLabel.Text = StiLocalization.Get("Components", "StiDataBand");
            this.buttonItemOddStyleLabel.Text = StiLocalization.Get("PropertyMain", "OddStyle");
            this.buttonItemEvenStyleLabel.Text = StiLocalization.Get("PropertyMain", "EvenStyle");
            this.buttonItemTableLabel.Text = StiLocalization.Get("Components", "StiTable");
            this.buttonItemHierarchicalDataLabel.Text = StiLocalization.Get("Components", "StiHierarchicalBand");
            this.buttonItemChildLabel.Text = StiLocalization.Get("Components", "StiChildBand");
            this.buttonItemEmptyDataLabel.Text = StiLocalization.Get("Components", "StiEmptyBand");
            this.buttonItemOverlayLabel.Text = StiLocalization.Get("Components", "StiOverlayBand");
            this.buttonItemPanelLabel.Text = StiLocalization.Get("Components", "StiPanel");
            this.buttonItemPageLabel.Text = StiLocalization.Get("Components", "StiPage");

            this.buttonItemText.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeText");
            this.buttonItemPrimitive.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypePrimitive");
            this.buttonItemImage.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeImage");
            this.buttonItemCrossTab.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCrossTab");
            this.buttonItemChart.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeChart");
            this.buttonItemCheckBox.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCheckBox");

            this.buttonItemTopLeft.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft");
            this.buttonItemTopCenter.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter");
            this.buttonItemTopRight.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight");
            this.buttonItemMiddleLeft.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft");
            this.buttonItemMiddleCenter.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter");
            this.buttonItemMiddleRight.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight");
            this.buttonItemBottomLeft.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft");
            this.buttonItemBottomCenter.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter");
            this.buttonItemBottomRight.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight");
            this.buttonItemLeft.Header = StiLocalization.Get("PropertyEnum", "HorizontalAlignmentLeft");
            this.buttonItemCenterHorizontally.Header = StiLocalization.Get("Toolbars", "CenterHorizontally");
            this.buttonItemRight.Header = StiLocalization.Get("PropertyEnum", "HorizontalAlignmentRight");
            this.buttonItemTop.Header = StiLocalization.Get("PropertyEnum", "StiVertAlignmentTop");
            this.buttonItemCenterVertically.Header = StiLocalization.Get("Toolbars", "CenterVertically");
            this.buttonItemBottom.Header = StiLocalization.Get("PropertyEnum", "StiVertAlignmentBottom");
        }

        /// <summary>
        /// Sets up the three pickers in a fixed order: icons, then the Set All and Remove All
        /// handlers, then each item's Tag and initial check state. The check states are read from
        /// the current Placement, ComponentType and Location, so those must already be assigned, as
        /// the constructor does.
        /// </summary>
        private void Build()
        {
            #region Placement
            // Placement images go into dedicated image elements through InitImage; the
            // component-type and location items get an Icon instead.
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.ReportTitleBand(), this.buttonItemReportTitleImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.ReportSummaryBand(), this.buttonItemReportSummaryImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.PageHeaderBand(), this.buttonItemPageHeaderImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.PageFooterBand(), this.buttonItemPageFooterImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.GroupHeaderBand(), this.buttonItemGroupHeaderImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.GroupFooterBand(), this.buttonItemGroupFooterImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.HeaderBand(), this.buttonItemHeaderImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.FooterBand(), this.buttonItemFooterImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.ColumnHeaderBand(), this.buttonItemColumnHeaderImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.ColumnFooterBand(), this.buttonItemColumnFooterImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.DataBand(), this.buttonItemDataImage, StiScaleImageMode.Default, false);
            
            // Odd and even style entries share the same style image.
            StiControlsWpfImages.InitImage(StiStylesDesignerWpfImages.Styles.Style(), this.buttonItemOddStyleImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiStylesDesignerWpfImages.Styles.Style(), this.buttonItemEvenStyleImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.Table(), this.buttonItemTableImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.HierarchicalBand(), this.buttonItemHierarchicalDataImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.ChildBand(), this.buttonItemChildImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.EmptyBand(), this.buttonItemEmptyDataImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.OverlayBand(), this.buttonItemOverlayImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.Panel(), this.buttonItemPanelImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.Page(), this.buttonItemPageImage, StiScaleImageMode.Default, false);
            #endregion

            #region ComponentType
            // Component-type icons are converted with ToImage; the primitive entry uses the
            // vertical line icon.
            this.buttonItemText.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Text());
            this.buttonItemPrimitive.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.VerticalLinePrimitive());
            this.buttonItemImage.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Image());
            this.buttonItemCrossTab.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.CrossTab());
            this.buttonItemChart.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Chart());
            this.buttonItemCheckBox.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.CheckBox());
            #endregion

            #region Location
            // Location icons come from the styles designer image set.
            this.buttonItemTopLeft.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.TopLeft());
            this.buttonItemTopCenter.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.TopCenter());
            this.buttonItemTopRight.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.TopRight());
            this.buttonItemMiddleLeft.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.MiddleLeft());
            this.buttonItemMiddleCenter.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.MiddleCenter());
            this.buttonItemMiddleRight.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.MiddleRight());
            this.buttonItemBottomLeft.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.BottomLeft());
            this.buttonItemBottomCenter.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.BottomCenter());
            this.buttonItemBottomRight.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.BottomRight());
            this.buttonItemLeft.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.Left());
            this.buttonItemCenterHorizontally.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.CenterHorizontal());
            this.buttonItemRight.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.Right());
            this.buttonItemTop.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.Top());
            this.buttonItemCenterVertically.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.CenterVertical());
            this.buttonItemBottom.Icon = StiControlsWpfImages.ToImage(StiStylesDesignerWpfImages.Styles.Bottom());
            #endregion

            #region Placement
            // Set All for placement starts from zero and clears the odd and even style items. It
            // then checks every other tree entry and ORs its flag in. Afterwards Placement holds
            // all the band and container flags, with OddStyle and EvenStyle off.
            this.buttonPlacementSetAll.Click += (sender, e) =>
                {
                    this.Placement = 0;
                    this.buttonItemOddStyle.IsChecked = false;
                    this.buttonItemEvenStyle.IsChecked = false;
                    // Only the top-level items of the placement tree are visited.
                    foreach (StiTreeViewItem item in this.treeViewPlacement.Items)
                    {
                        // Every top-level tree item is expected to have a StackPanel header whose
                        // first child is a StiCheckBox with a StiStyleComponentPlacement in Tag.
                        var stackPanel = item.Header as StackPanel;
                        var checkBox = stackPanel.Children[0] as StiCheckBox;
                        // This local hides the placement field; the OR below goes through the
                        // Placement property.
                        var placement = (StiStyleComponentPlacement)checkBox.Tag;
                        switch (placement)
                        {
                            // Odd and even style boxes are passed over here, so they stay as
                            // cleared above.
                            case StiStyleComponentPlacement.EvenStyle:
                            case StiStyleComponentPlacement.OddStyle:
                                break;

                            default:
                                checkBox.IsChecked = true;
                                // Each OR runs the setter, so the caption is rebuilt item by item
                                // and ends up listing every checked entry.
                                Placement |= placement;
                                break;
                        }
                    }
                };
            // Remove All zeroes the flags, unchecks every top-level tree checkbox, and then
            // unchecks the odd and even style items as well.
            this.buttonPlacementRemoveAll.Click += (sender, e) =>
            {
                this.Placement = 0;
                foreach (StiTreeViewItem item in this.treeViewPlacement.Items)
                {
                    var stackPanel = item.Header as StackPanel;
                    var checkBox = stackPanel.Children[0] as StiCheckBox;
                    checkBox.IsChecked = false;
                }

                this.buttonItemOddStyle.IsChecked = false;
                this.buttonItemEvenStyle.IsChecked = false;
            };

            // Each placement item gets its flag in Tag, which Set All and the Checked handlers
            // cast back. It also gets a check state taken from the Placement value the constructor
            // assigned.
            this.buttonItemReportTitle.Tag = StiStyleComponentPlacement.ReportTitle;
            this.buttonItemReportTitle.IsChecked = (this.Placement & StiStyleComponentPlacement.ReportTitle) > 0;
            this.buttonItemReportSummary.Tag = StiStyleComponentPlacement.ReportSummary;
            this.buttonItemReportSummary.IsChecked = (this.Placement & StiStyleComponentPlacement.ReportSummary) > 0;
            this.buttonItemPageHeader.Tag = StiStyleComponentPlacement.PageHeader;
            this.buttonItemPageHeader.IsChecked = (this.Placement & StiStyleComponentPlacement.PageHeader) > 0;
            this.buttonItemPageFooter.Tag = StiStyleComponentPlacement.PageFooter;
            this.buttonItemPageFooter.IsChecked = (this.Placement & StiStyleComponentPlacement.PageFooter) > 0;
            this.buttonItemGroupHeader.Tag = StiStyleComponentPlacement.GroupHeader;
            this.buttonItemGroupHeader.IsChecked = (this.Placement & StiStyleComponentPlacement.GroupHeader) > 0;
            this.buttonItemGroupFooter.Tag = StiStyleComponentPlacement.GroupFooter;
            this.buttonItemGroupFooter.IsChecked = (this.Placement & StiStyleComponentPlacement.GroupFooter) > 0;
            this.buttonItemHeader.Tag = StiStyleComponentPlacement.Header;
            this.buttonItemHeader.IsChecked = (this.Placement & StiStyleComponentPlacement.Header) > 0;
            this.buttonItemFooter.Tag = StiStyleComponentPlacement.Footer;
            this.buttonItemFooter.IsChecked = (this.Placement & StiStyleComponentPlacement.Footer) > 0;
            this.buttonItemColumnHeader.Tag = StiStyleComponentPlacement.ColumnHeader;
            this.buttonItemColumnHeader.IsChecked = (this.Placement & StiStyleComponentPlacement.ColumnHeader) > 0;
            this.buttonItemColumnFooter.Tag = StiStyleComponentPlacement.ColumnFooter;
            this.buttonItemColumnFooter.IsChecked = (this.Placement & StiStyleComponentPlacement.ColumnFooter) > 0;
            this.buttonItemData.Tag = StiStyleComponentPlacement.Data;
            this.buttonItemData.IsChecked = (this.Placement & StiStyleComponentPlacement.Data) > 0;

            // Odd and even style items are tagged like the band items, but the handlers treat
            // these two flags apart from all the others.
            this.buttonItemOddStyle.Tag = StiStyleComponentPlacement.OddStyle;
            this.buttonItemOddStyle.IsChecked = (this.Placement & StiStyleComponentPlacement.OddStyle) > 0;
            this.buttonItemEvenStyle.Tag = StiStyleComponentPlacement.EvenStyle;
            this.buttonItemEvenStyle.IsChecked = (this.Placement & StiStyleComponentPlacement.EvenStyle) > 0;
            this.buttonItemTable.Tag = StiStyleComponentPlacement.Table;
            this.buttonItemTable.IsChecked = (this.Placement & StiStyleComponentPlacement.Table) > 0;
            this.buttonItemHierarchicalData.Tag = StiStyleComponentPlacement.HierarchicalBand;
            this.buttonItemHierarchicalData.IsChecked = (this.Placement & StiStyleComponentPlacement.HierarchicalBand) > 0;
            this.buttonItemChild.Tag = StiStyleComponentPlacement.Child;
            this.buttonItemChild.IsChecked = (this.Placement & StiStyleComponentPlacement.Child) > 0;
            this.buttonItemEmptyData.Tag = StiStyleComponentPlacement.Empty;
            this.buttonItemEmptyData.IsChecked = (this.Placement & StiStyleComponentPlacement.Empty) > 0;
            this.buttonItemOverlay.Tag = StiStyleComponentPlacement.Overlay;
            this.buttonItemOverlay.IsChecked = (this.Placement & StiStyleComponentPlacement.Overlay) > 0;
            this.buttonItemPanel.Tag = StiStyleComponentPlacement.Panel;
            this.buttonItemPanel.IsChecked = (this.Placement & StiStyleComponentPlacement.Panel) > 0;
            this.buttonItemPage.Tag = StiStyleComponentPlacement.Page;
            this.buttonItemPage.IsChecked = (this.Placement & StiStyleComponentPlacement.Page) > 0;
            #endregion

            #region ComponentType
            // Set All for component types does not reset to zero first. It checks each StiMenuItem
            // child and ORs its Tag into ComponentType, so the result is every menu flag plus any
            // bits that were already set. Children of other types are skipped.
            this.buttonComponentTypeSetAll.Click += (sender, e) =>
                {
                    foreach (var child in this.menuComponentType.Children)
                    {
                        if (child is StiMenuItem)
                        {
                            var mi = (StiMenuItem)child;
                            // Unboxing the Tag into the enum needs every StiMenuItem child of this
                            // menu to carry a StiStyleComponentType; a null Tag would throw here.
                            var componentType = (StiStyleComponentType) mi.Tag;
                            mi.IsChecked = true;
                            ComponentType |= componentType;
                        }
                    }
                };
            // Remove All zeroes ComponentType and unchecks each StiMenuItem child, skipping
            // children of other types.
            this.buttonComponentTypeRemoveAll.Click += (sender, e) => 
                {
                    ComponentType = 0;
                    foreach (var child in this.menuComponentType.Children)
                    {
                        var mi = child as StiMenuItem;
                        if (mi != null) mi.IsChecked = false;
                    }
                };

            // These Tags are what Set All and ButtonComponentType_Checked cast back to
            // StiStyleComponentType. The check states follow the ComponentType value that was set
            // before Build.
            this.buttonItemText.Tag = StiStyleComponentType.Text;
            this.buttonItemText.IsChecked = (this.ComponentType & StiStyleComponentType.Text) > 0;
            this.buttonItemPrimitive.Tag = StiStyleComponentType.Primitive;
            this.buttonItemPrimitive.IsChecked = (this.ComponentType & StiStyleComponentType.Primitive) > 0;
            this.buttonItemImage.Tag = StiStyleComponentType.Image;
            this.buttonItemImage.IsChecked = (this.ComponentType & StiStyleComponentType.Image) > 0;
            this.buttonItemCrossTab.Tag = StiStyleComponentType.CrossTab;
            this.buttonItemCrossTab.IsChecked = (this.ComponentType & StiStyleComponentType.CrossTab) > 0;
            this.buttonItemChart.Tag = StiStyleComponentType.Chart;
            this.buttonItemChart.IsChecked = (this.ComponentType & StiStyleComponentType.Chart) > 0;
            this.buttonItemCheckBox.Tag = StiStyleComponentType.CheckBox;
            this.buttonItemCheckBox.IsChecked = (this.ComponentType & StiStyleComponentType.CheckBox) > 0;
            #endregion

            #region Location
            // Location Set All works like the component-type one: there is no reset, and each
            // StiMenuItem child is checked and its flag ORed into Location.
            this.buttonLocationSetAll.Click += (sender, e) =>
            {
                foreach (var child in this.menuLocation.Children)
                {
                    var mi = child as StiMenuItem;
                    if (mi != null)
                    {
                        var location = (StiStyleLocation)mi.Tag;
                        mi.IsChecked = true;
                        Location |= location;
                    }

                }
            };
            // Zeroes Location and unchecks every StiMenuItem in the location menu.
            this.buttonLocationRemoveAll.Click += (sender, e) =>
            {
                Location = 0;
                foreach (var child in this.menuLocation.Children)
                {
                    var mi = child as StiMenuItem;
                    if (mi != null) mi.IsChecked = false;
                }
            };

            // Location items carry their StiStyleLocation flag in Tag for Set All and
            // ButtonLocation_Checked, and start checked according to the constructor's Location
            // value.
            this.buttonItemTopLeft.Tag = StiStyleLocation.TopLeft;
            this.buttonItemTopLeft.IsChecked = ((this.Location & StiStyleLocation.TopLeft) > 0);
            this.buttonItemTopCenter.Tag = StiStyleLocation.TopCenter;
            this.buttonItemTopCenter.IsChecked = ((this.Location & StiStyleLocation.TopCenter) > 0);
            this.buttonItemTopRight.Tag = StiStyleLocation.TopRight;
            this.buttonItemTopRight.IsChecked = ((this.Location & StiStyleLocation.TopRight) > 0);
            this.buttonItemMiddleLeft.Tag = StiStyleLocation.MiddleLeft;
            this.buttonItemMiddleLeft.IsChecked = ((this.Location & StiStyleLocation.MiddleLeft) > 0);
            this.buttonItemMiddleCenter.Tag = StiStyleLocation.MiddleCenter;
            this.buttonItemMiddleCenter.IsChecked = ((this.Location & StiStyleLocation.MiddleCenter) > 0);
            this.buttonItemMiddleRight.Tag = StiStyleLocation.MiddleRight;
            this.buttonItemMiddleRight.IsChecked = ((this.Location & StiStyleLocation.MiddleRight) > 0);
            this.buttonItemBottomLeft.Tag = StiStyleLocation.BottomLeft;
            this.buttonItemBottomLeft.IsChecked = ((this.Location & StiStyleLocation.BottomLeft) > 0);
            this.buttonItemBottomCenter.Tag = StiStyleLocation.BottomCenter;
            this.buttonItemBottomCenter.IsChecked = ((this.Location & StiStyleLocation.BottomCenter) > 0);
            this.buttonItemBottomRight.Tag = StiStyleLocation.BottomRight;
            this.buttonItemBottomRight.IsChecked = ((this.Location & StiStyleLocation.BottomRight) > 0);
            this.buttonItemLeft.Tag = StiStyleLocation.Left;
            this.buttonItemLeft.IsChecked = ((this.Location & StiStyleLocation.Left) > 0);
            this.buttonItemCenterHorizontally.Tag = StiStyleLocation.CenterHorizontal;
            this.buttonItemCenterHorizontally.IsChecked = ((this.Location & StiStyleLocation.CenterHorizontal) > 0);
            this.buttonItemRight.Tag = StiStyleLocation.Right;
            this.buttonItemRight.IsChecked = ((this.Location & StiStyleLocation.Right) > 0);
            this.buttonItemTop.Tag = StiStyleLocation.Top;
            this.buttonItemTop.IsChecked = ((this.Location & StiStyleLocation.Top) > 0);
            this.buttonItemCenterVertically.Tag = StiStyleLocation.CenterVertical;
            this.buttonItemCenterVertically.IsChecked = ((this.Location & StiStyleLocation.CenterVertical) > 0);
            this.buttonItemBottom.Tag = StiStyleLocation.Bottom;
            this.buttonItemBottom.IsChecked = ((this.Location & StiStyleLocation.Bottom) > 0);
            #endregion
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Asks the owning window to remove this zone's list box item, whose Tag the constructor
        /// set to this control.
        /// </summary>
        private void ListBoxItem_DeleteClick(object sender, EventArgs e)
        {
            conditionsWindow.RemoveFilter(this.listBoxItem);
        }

        /// <summary>
        /// Picking odd or even style resets Placement to zero and unchecks every tree box with a
        /// band or container flag, leaving the two style boxes alone. Placement is then rebuilt
        /// from just the style items. Example: with Data | Header set, checking OddStyle leaves
        /// Placement = OddStyle and clears the Data and Header boxes.
        /// </summary>
        private void ButtonItemOddStyle_Checked(object sender, RoutedEventArgs e)
        {
            this.Placement = 0;
            foreach (StiTreeViewItem item in this.treeViewPlacement.Items)
            {
                var stackPanel = item.Header as StackPanel;
                var checkBox = stackPanel.Children[0] as StiCheckBox;
                // Tree entries whose checkbox has no Tag are passed over without being cast.
                if (checkBox.Tag != null)
                {
                    var placement = (StiStyleComponentPlacement)checkBox.Tag;
                    switch (placement)
                    {
                        case StiStyleComponentPlacement.EvenStyle:
                        case StiStyleComponentPlacement.OddStyle:
                            continue;
                    }
                    
                    checkBox.IsChecked = false;
                }
            }

            // GetValueOrDefault treats an indeterminate (null) check state as unchecked, so only a
            // definite check adds the flag.
            if (this.buttonItemOddStyle.IsChecked.GetValueOrDefault()) this.Placement |= (StiStyleComponentPlacement)this.buttonItemOddStyle.Tag;
            if (this.buttonItemEvenStyle.IsChecked.GetValueOrDefault()) this.Placement |= (StiStyleComponentPlacement)this.buttonItemEvenStyle.Tag;
        }

        /// <summary>
        /// Recomputes the enabled state of every condition group from its own checkbox, so it gives
        /// the same result whichever checkbox raised it.
        /// </summary>
        private void CheckBoxPlacement_Checked(object sender, RoutedEventArgs e)
        {
            this.comboBoxOperationPlacementNestedLevel.IsEnabled = this.intUpDownNumberOfColumns.IsEnabled = this.checkBoxPlacement.IsChecked.GetValueOrDefault();
            // The placement operation, its connector label, the nested-level box and the placement
            // button all follow the placement checkbox.
            this.comboBoxOperationPlacement.IsEnabled = this.labelPlacementAnd.IsEnabled = this.checkBoxPlacementNestedLevel.IsEnabled = this.buttonPlacement.IsEnabled = this.checkBoxPlacement.IsChecked.GetValueOrDefault();
            // The nested-level operation and value end up enabled only when both the placement and
            // nested-level boxes are checked, because this assignment comes after the earlier one
            // for the same two controls.
            this.comboBoxOperationPlacementNestedLevel.IsEnabled = this.intUpDownNumberOfColumns.IsEnabled = this.checkBoxPlacementNestedLevel.IsChecked.GetValueOrDefault() && this.checkBoxPlacement.IsChecked.GetValueOrDefault();
            // Component-type, location and name controls each follow their own group's checkbox,
            // independent of placement.
            this.comboBoxOperationComponentType.IsEnabled = this.labelComponentTypeAnd.IsEnabled = this.buttonComponentType.IsEnabled = this.checkBoxComponentType.IsChecked.GetValueOrDefault();
            this.comboBoxOperationLocation.IsEnabled = this.labelLocationAnd.IsEnabled = this.buttonLocation.IsEnabled = this.checkBoxLocation.IsChecked.GetValueOrDefault();
            this.comboBoxOperationName.IsEnabled = this.textBoxName.IsEnabled = this.checkBoxName.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Rebuilds Placement from the checked tree boxes, starting from zero. Band and container
        /// flags are ORed in, while a checked odd or even style box is unchecked instead, so
        /// picking a band clears the style choice. Example: with Data and OddStyle checked,
        /// Placement becomes Data and the OddStyle box is cleared.
        /// </summary>
        private void ButtonPlacement_Checked(object sender, RoutedEventArgs e)
        {
            this.Placement = 0;
            foreach (StiTreeViewItem item in this.treeViewPlacement.Items)
            {
                var stackPanel = item.Header as StackPanel;
                var checkBox = stackPanel.Children[0] as StiCheckBox;
                // Entries without a Tag are skipped before the cast, so they neither add a flag
                // nor get unchecked.
                if (checkBox.Tag == null) continue;

                var placement = (StiStyleComponentPlacement)checkBox.Tag;
                // Unchecked boxes also fall into the else branch, where setting them to false
                // changes nothing.
                if (checkBox.IsChecked.GetValueOrDefault() && placement != StiStyleComponentPlacement.EvenStyle && placement != StiStyleComponentPlacement.OddStyle)
                    this.Placement |= placement;
                else
                    checkBox.IsChecked = false;
            }
        }

        /// <summary>
        /// Rebuilds ComponentType from zero as the OR of the Tags of every checked StiMenuItem
        /// child. For example, with Text and Chart checked it gives Text | Chart and a two-name
        /// caption.
        /// </summary>
        private void ButtonComponentType_Checked(object sender, RoutedEventArgs e)
        {
            this.ComponentType = 0;
            foreach (var child in this.menuComponentType.Children)
            {
                // Only StiMenuItem children are read; other children of the menu are ignored.
                if (child is StiMenuItem)
                {
                    var mi = child as StiMenuItem;
                    if (mi.IsChecked) this.ComponentType |= (StiStyleComponentType)mi.Tag;
                }              
            }
        }

        /// <summary>
        /// Same rebuild for Location: it starts from zero and ORs in the Tag of each checked
        /// StiMenuItem in the location menu.
        /// </summary>
        private void ButtonLocation_Checked(object sender, RoutedEventArgs e)
        {
            this.Location = 0;
            foreach (var child in this.menuLocation.Children)
            {
                if (child is StiMenuItem)
                {
                    var mi = child as StiMenuItem;
                    if (mi.IsChecked) this.Location |= (StiStyleLocation)mi.Tag; 
                }
            }
        }

        /// <summary>
        /// Enables the nested-level operation and value from the nested-level box alone, without
        /// looking at the placement box.
        /// </summary>
        private void CheckBoxPlacementNestedLevel_Checked(object sender, RoutedEventArgs e)
        {
            this.comboBoxOperationPlacementNestedLevel.IsEnabled = this.intUpDownNumberOfColumns.IsEnabled = this.checkBoxPlacementNestedLevel.IsChecked.GetValueOrDefault();
        }
        #endregion

        #region ctor
        /// <summary>
        /// Creates one zone editor from the caller's placement flags, nested level, component types
        /// and location, and keeps conditionsWindow for delete requests.
        /// </summary>
        public StiStyleConditionZoneControl(StiStyleComponentPlacement placement, int placementNestedLevel, StiStyleComponentType componentType,
            StiStyleLocation location, StiStyleConditionsEditorWindow conditionsWindow)
        {
            this.conditionsWindow = conditionsWindow;

            // Inside a designer the constructor stops right after loading the markup, so no values
            // are assigned and Build and Localize are not run.
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // Clears this control's Content, so the tree loaded by InitializeComponent is no
            // longer hosted here. The named fields, such as listBoxItem, still refer to its
            // elements.
            this.Content = null;
            // The list box item holds this control in Tag, which links the item back to its zone.
            this.listBoxItem.Tag = this;

            // The properties are assigned before Build because Build takes each item's initial
            // check state from them; each setter also fills in its button caption and tooltip.
            this.Placement = placement;
            // Writes straight into the number control, which InitializeComponent has already
            // created.
            this.PlacementNestedLevel = placementNestedLevel;
            this.ComponentType = componentType;
            this.Location = location;
            this.Build();
            // Localize runs last and sets the item captions after Build has given the items their
            // icons and tags.
            this.Localize();
        }
        #endregion
    }
    #endregion
}
