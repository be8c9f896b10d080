/*
 * Edits one style condition as a WPF user control: three flag sets (component placement, component
 * type and location) plus a nested level, each chosen from a drop-down menu of checkable items.
 * The constructor stores the owner window and loads the XAML. It then pushes the initial values
 * through the property setters before calling Build, so Build's initial checked states mirror the
 * values passed in, and Localize fills the captions last. Each flag setter rebuilds its drop-down
 * button's comma-joined header and a one-name-per-line tooltip from the set bits. The menu
 * handlers and the Set All and Remove All lambdas rewrite those flags by OR-ing the Tags of the
 * checked items, so the items' Tags and IsChecked states are what the flags are rebuilt from.
 * Check-changed and close events of the condition panel are forwarded to the owner window, with
 * this control as the argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Images;

namespace ObtaFen.Styles
{
    [DesignTimeVisible(false)]
    public partial class StiCloudStyleConditionZoneControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Starts as Text rather than the enum's zero value. In design mode the constructor returns
        /// before any setter runs, so this initial value is what the getter reports there, and no
        /// header reflects it.
        /// </summary>
        private StiStyleComponentType componentType = StiStyleComponentType.Text;
        /// <summary>
        /// Placement and location start at their enum's zero value until the constructor assigns
        /// them through the setters.
        /// </summary>
        private StiStyleComponentPlacement placement;
        private StiStyleLocation location;
        /// <summary>
        /// Owner window that receives this control in the panel's check-changed and closed
        /// handlers. It is set once in the constructor, and both handlers dereference it directly.
        /// </summary>
        StiCloudStyleConditionsEditorWindow conditionsWindow = null;
        #endregion

        #region Properties
        /// <summary>
        /// Placement flags, with a setter that also refreshes the placement drop-down button's
        /// header and tooltip; the getter only returns the stored value.
        /// </summary>
        public StiStyleComponentPlacement Placement
        {
            get
            {
                return this.placement;
            }
            set
            {
                // The value is stored first; everything below derives the display text from these
                // stored bits and no other state.
                this.placement = value;

                // Each set bit appends a comma separator plus its localized band name in the fixed
                // order of the checks below. The header therefore lists bands in this order, not
                // in the order they were selected. For ReportTitle | Data the builder holds a
                // leading separator, then the report title name, a separator and the data band
                // name.
                var sb = new StringBuilder();

                if ((placement & StiStyleComponentPlacement.ReportTitle) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiReportTitleBand"));
                if ((placement & StiStyleComponentPlacement.ReportSummary) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiReportSummaryBand"));
                if ((placement & StiStyleComponentPlacement.PageHeader) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiPageHeaderBand"));
                if ((placement & StiStyleComponentPlacement.PageFooter) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiPageFooterBand"));
                if ((placement & StiStyleComponentPlacement.GroupHeader) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiGroupHeaderBand"));
                if ((placement & StiStyleComponentPlacement.GroupFooter) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiGroupFooterBand"));
                if ((placement & StiStyleComponentPlacement.Header) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiHeaderBand"));
                if ((placement & StiStyleComponentPlacement.Footer) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiFooterBand"));
                if ((placement & StiStyleComponentPlacement.ColumnHeader) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiColumnHeaderBand"));
                if ((placement & StiStyleComponentPlacement.ColumnFooter) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiColumnFooterBand"));
                if ((placement & StiStyleComponentPlacement.Data) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiDataBand"));
                // OddStyle and EvenStyle are looked up in the PropertyMain section rather than
                // Components, the same keys Localize uses for their menu items.
                if ((placement & StiStyleComponentPlacement.OddStyle) > 0) sb.Append(", " + StiLocalization.Get("PropertyMain", "OddStyle"));
                if ((placement & StiStyleComponentPlacement.EvenStyle) > 0) sb.Append(", " + StiLocalization.Get("PropertyMain", "EvenStyle"));
                if ((placement & StiStyleComponentPlacement.Table) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiTable"));
                if ((placement & StiStyleComponentPlacement.HierarchicalBand) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiHierarchicalBand"));
                if ((placement & StiStyleComponentPlacement.Child) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiChildBand"));
                if ((placement & StiStyleComponentPlacement.Empty) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiEmptyBand"));
                if ((placement & StiStyleComponentPlacement.Overlay) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiOverlayBand"));
                if ((placement & StiStyleComponentPlacement.Panel) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiPanel"));
                if ((placement & StiStyleComponentPlacement.Page) > 0) sb.Append(", " + StiLocalization.Get("Components", "StiPage"));

                // With no bits set the builder stays empty and this block is skipped, so the
                // header and tooltip keep whatever text they showed before the assignment.
                if (sb.Length > 0)
                {
                    // Drops the two characters of the leading separator left by the first append,
                    // turning ", A, B" into "A, B".
                    sb.Remove(0, 2);
                    // The header string is captured here, before the builder is changed for the
                    // tooltip.
                    this.buttonPlacement.Header = sb.ToString();

                    // StringBuilder.Replace edits the builder in place and returns it, so the
                    // tooltip text becomes "A", a line break and "B", one name per line.
                    sb = sb.Replace(", ", "\n");
                    // A new ToolTip object is created on every assignment rather than updating the
                    // previous one's content.
                    var toolTip = new ToolTip();
                    toolTip.Content = sb.ToString();
                    this.buttonPlacement.ToolTip = toolTip;
                }
            }
        }
        /// <summary>
        /// Not backed by a field: it reads and writes the up-down control's Value directly, so it
        /// requires InitializeComponent to have run and returns whatever that control currently
        /// holds.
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
        /// Component-type flags, with a setter that refreshes the component-type button's header
        /// and tooltip in the same way as Placement.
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

                // Six flags joined the same way as Placement. For Text | Chart the header lists
                // the two localized names separated by a comma and the tooltip puts each on its
                // own line. None leaves both unchanged.
                var sb = new StringBuilder();
                if ((componentType & StiStyleComponentType.Text) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeText"));
                if ((componentType & StiStyleComponentType.Primitive) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypePrimitive"));
                if ((componentType & StiStyleComponentType.Image) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeImage"));
                if ((componentType & StiStyleComponentType.CrossTab) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCrossTab"));
                if ((componentType & StiStyleComponentType.Chart) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeChart"));
                if ((componentType & StiStyleComponentType.CheckBox) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCheckBox"));

                if (sb.Length > 0)
                {
                    sb.Remove(0, 2);
                    this.buttonComponentType.Header = sb.ToString();

                    sb = sb.Replace(", ", "\n");
                    var toolTip = new ToolTip();
                    toolTip.Content = sb.ToString();
                    this.buttonComponentType.ToolTip = toolTip;
                }
            }
        }
        /// <summary>
        /// Location flags, with a setter that refreshes the location button's header and tooltip in
        /// the same way as Placement.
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

                // Fifteen checks: nine cell positions, then three horizontal and three vertical
                // edge or centre flags. Their labels mix keys from the PropertyEnum and Toolbars
                // sections, matching the menu captions set in Localize.
                var sb = new StringBuilder();
                if ((location & StiStyleLocation.TopLeft) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"));
                if ((location & StiStyleLocation.TopCenter) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"));
                if ((location & StiStyleLocation.TopRight) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"));
                if ((location & StiStyleLocation.MiddleLeft) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"));
                if ((location & StiStyleLocation.MiddleCenter) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"));
                if ((location & StiStyleLocation.MiddleRight) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"));
                if ((location & StiStyleLocation.BottomLeft) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"));
                if ((location & StiStyleLocation.BottomCenter) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"));
                if ((location & StiStyleLocation.BottomRight) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"));
                if ((location & StiStyleLocation.Left) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "HorizontalAlignmentLeft"));
                if ((location & StiStyleLocation.CenterHorizontal) > 0) sb.Append(", " + StiLocalization.Get("Toolbars", "CenterHorizontally"));
                if ((location & StiStyleLocation.Right) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "HorizontalAlignmentRight"));
                if ((location & StiStyleLocation.Top) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "StiVertAlignmentTop"));
                if ((location & StiStyleLocation.CenterVertical) > 0) sb.Append(", " + StiLocalization.Get("Toolbars", "CenterVertically"));
                if ((location & StiStyleLocation.Bottom) > 0) sb.Append(", " + StiLocalization.Get("PropertyEnum", "StiVertAlignmentBottom"));

                if (sb.Length > 0)
                {
                    sb.Remove(0, 2);
                    this.buttonLocation.Header = sb.ToString();

                    sb = sb.Replace(", ", "\n");
                    var toolTip = new ToolTip();
                    toolTip.Content = sb.ToString();
                    this.buttonLocation.ToolTip = toolTip;
                }
            }
        }
        /// <summary>
        /// Pass-through to the condition panel's own checked state; no field in this control
        /// mirrors it.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return this.panelCondition.IsChecked;
            }
            set
            {
                this.panelCondition.IsChecked = value;
            }
        }
        #endregion

        #region Methods
        #region Methods.Localize
        /// <summary>
        /// Fills every visible caption from the localization store. It only sets texts, so it
        /// changes no flag, Tag or checked state. The three drop-down button headers are not set
        /// here; they come from the property setters.
        /// </summary>
        private void Localize()
        {
            this.checkBoxPlacement.Content = StiLocalization.Get("PropertyEnum", "StiStyleConditionTypePlacement");
            this.checkBoxComponentType.Content = StiLocalization.Get("PropertyEnum", "StiStyleConditionTypeComponentType");
            this.checkBoxLocation.Content = StiLocalization.Get("PropertyEnum", "StiStyleConditionTypeLocation");
            this.checkBoxName.Content = StiLocalization.Get("PropertyMain", "Name");
            this.checkBoxPlacementNestedLevel.Content = StiLocalization.Get("PropertyMain", "NestedLevel");

            // Each of the three menus gets its own Set All and Remove All captions from the same
            // two keys.
            this.buttonPlacementSetAll.Content = StiLocalization.Get("Buttons", "SetAll");
            this.buttonPlacementRemoveAll.Content = StiLocalization.Get("Buttons", "RemoveAll");
            this.buttonComponentTypeSetAll.Content = StiLocalization.Get("Buttons", "SetAll");
            this.buttonComponentTypeRemoveAll.Content = StiLocalization.Get("Buttons", "RemoveAll");
            this.buttonLocationSetAll.Content = StiLocalization.Get("Buttons", "SetAll");
            this.buttonLocationRemoveAll.Content = StiLocalization.Get("Buttons", "RemoveAll");

            // The same And string labels all three groups with every colon removed, so a localized
            // "And:" is shown as "And".
            this.labelPlacement.Text = StiLocalization.Get("FormBand", "And").Replace(":", "");
            this.labelComponentType.Text = StiLocalization.Get("FormBand", "And").Replace(":", "");
            this.labelLocation.Text = StiLocalization.Get("FormBand", "And").Replace(":", "");

            #region Placement
            // Placement item captions use the same keys as the Placement setter, so a checked
            // item's caption matches the text it contributes to the button header.
            this.buttonItemReportTitle.Header = StiLocalization.Get("Components", "StiReportTitleBand");
            this.buttonItemReportSummary.Header = StiLocalization.Get("Components", "StiReportSummaryBand");
            this.buttonItemPageHeader.Header = StiLocalization.Get("Components", "StiPageHeaderBand");
            this.buttonItemPageFooter.Header = StiLocalization.Get("Components", "StiPageFooterBand");
            this.buttonItemGroupHeader.Header = StiLocalization.Get("Components", "StiGroupHeaderBand");
            this.buttonItemGroupFooter.Header = StiLocalization.Get("Components", "StiGroupFooterBand");
            this.buttonItemHeader.Header = StiLocalization.Get("Components", "StiHeaderBand");
            this.buttonItemFooter.Header = StiLocalization.Get("Components", "StiFooterBand");
            this.buttonItemColumnHeader.Header = StiLocalization.Get("Components", "StiColumnHeaderBand");
            this.buttonItemColumnFooter.Header = StiLocalization.Get("Components", "StiColumnFooterBand");
            this.buttonItemData.Header = StiLocalization.Get("Components", "StiDataBand");
            this.buttonItemOddStyle.Header = StiLocalization.Get("PropertyMain", "OddStyle");
            this.buttonItemEvenStyle.Header = StiLocalization.Get("PropertyMain", "EvenStyle");
            this.buttonItemTable.Header = StiLocalization.Get("Components", "StiTable");
            this.buttonItemHierarchicalData.Header = StiLocalization.Get("Components", "StiHierarchicalBand");
            this.buttonItemChild.Header = StiLocalization.Get("Components", "StiChildBand");
            this.buttonItemEmptyData.Header = StiLocalization.Get("Components", "StiEmptyBand");
            this.buttonItemOverlay.Header = StiLocalization.Get("Components", "StiOverlayBand");
            this.buttonItemPanel.Header = StiLocalization.Get("Components", "StiPanel");
            this.buttonItemPage.Header = StiLocalization.Get("Components", "StiPage");
            #endregion

            #region ComponentType
            // Component-type captions share their keys with the ComponentType setter.
            this.buttonItemText.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeText");
            this.buttonItemPrimitive.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypePrimitive");
            this.buttonItemImage.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeImage");
            this.buttonItemCrossTab.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCrossTab");
            this.buttonItemChart.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeChart");
            this.buttonItemCheckBox.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCheckBox");
            #endregion

            #region Location
            // Location captions share their keys with the Location setter, including the two taken
            // from the Toolbars section.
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
            #endregion
        }
        #endregion

        #region Methods.Build
        /// <summary>
        /// Assigns icons, attaches the Set All and Remove All click handlers, and gives every menu
        /// item its flag Tag and initial IsChecked. It reads Placement, ComponentType and Location,
        /// so it must run after the constructor has assigned them. The handlers attached here and
        /// the named handlers below unbox those Tags back to their enums. Because the handlers are
        /// added with +=, calling Build a second time would make each button run its lambda twice.
        /// </summary>
        private void Build()
        {
            #region Placement
            this.buttonItemReportTitle.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiReportTitleBand").ToDesignerImage();
            this.buttonItemReportSummary.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiReportSummaryBand").ToDesignerImage();
            this.buttonItemPageHeader.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiPageHeaderBand").ToDesignerImage();
            this.buttonItemPageFooter.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiPageFooterBand").ToDesignerImage();
            this.buttonItemGroupHeader.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiGroupHeaderBand").ToDesignerImage();
            this.buttonItemGroupFooter.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiGroupFooterBand").ToDesignerImage();
            this.buttonItemHeader.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiHeaderBand").ToDesignerImage();
            this.buttonItemFooter.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiFooterBand").ToDesignerImage();
            this.buttonItemColumnHeader.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiColumnHeaderBand").ToDesignerImage();
            this.buttonItemColumnFooter.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiColumnFooterBand").ToDesignerImage();
            this.buttonItemData.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiDataBand").ToDesignerImage();
            // Both row-style items use the same Styles icon instead of a toolbox band icon.
            this.buttonItemOddStyle.Icon = StiDesignerWpfImages.Styles.Style().ToDesignerImage();
            this.buttonItemEvenStyle.Icon = StiDesignerWpfImages.Styles.Style().ToDesignerImage();
            this.buttonItemTable.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiTable").ToDesignerImage();
            this.buttonItemHierarchicalData.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiHierarchicalBand").ToDesignerImage();
            this.buttonItemChild.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiChildBand").ToDesignerImage();
            this.buttonItemEmptyData.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiEmptyBand").ToDesignerImage();
            this.buttonItemOverlay.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiOverlayBand").ToDesignerImage();
            this.buttonItemPanel.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiPanel").ToDesignerImage();
            this.buttonItemPage.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiPage").ToDesignerImage();

            // Checks every band item and ORs its Tag into Placement, leaving the OddStyle and
            // EvenStyle items and bits untouched. Every StiMenuItem child of this menu must carry
            // a placement Tag, because the unboxing cast has no null check. Each OR goes through
            // the setter, so the header is rebuilt once per item and ends with the full list.
            this.buttonPlacementSetAll.Click += (sender, e) =>
            {
                foreach (var controlItem in this.menuPlacement.Children)
                {
                    if (controlItem is StiMenuItem)
                    {
                        StiMenuItem menuItem = (StiMenuItem)controlItem;
                        var tag = (StiStyleComponentPlacement)menuItem.Tag;

                        if (tag == StiStyleComponentPlacement.OddStyle || tag == StiStyleComponentPlacement.EvenStyle) continue;

                        menuItem.IsChecked = true;
                        this.Placement |= (StiStyleComponentPlacement)tag;
                    }
                }
            };
            // Resets Placement to None first. Because an empty set skips the header update, the
            // header text stays as it was. It then unchecks every menu item, the row-style items
            // included.
            this.buttonPlacementRemoveAll.Click += (sender, e) =>
            {
                this.Placement = StiStyleComponentPlacement.None;
                foreach (var controlItem in this.menuPlacement.Children)
                {
                    var menuItem = controlItem as StiMenuItem;
                    if (menuItem != null)
                        menuItem.IsChecked = false;
                }
            };

            // Each Tag binds an item to its single flag, and IsChecked mirrors whether that bit is
            // already set. For example, Placement = Data | Table checks the Data and Table items.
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
            // The row-style items are tagged like the bands so that the handlers can recognise
            // them by comparing the Tag and treat them separately.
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
            // Component-type icons come from the toolbox set; the Primitive item shows the
            // vertical line primitive's icon.
            this.buttonItemText.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiText").ToDesignerImage();
            this.buttonItemPrimitive.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiVerticalLinePrimitive").ToDesignerImage();
            this.buttonItemImage.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiImage").ToDesignerImage();
            this.buttonItemCrossTab.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiCrossTab").ToDesignerImage();
            this.buttonItemChart.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiChart").ToDesignerImage();
            this.buttonItemCheckBox.Icon = StiDesignerWpfImages.Toolbox16.GetByName("StiCheckBox").ToDesignerImage();

            // Unlike the placement version, no item is skipped: every type item is checked and its
            // bit is ORed in. Each StiMenuItem child must carry a StiStyleComponentType Tag for
            // the unboxing cast.
            this.buttonComponentTypeSetAll.Click += (sender, e) =>
            {
                foreach (var controlItem in this.menuComponentType.Children)
                {
                    if (controlItem is StiMenuItem)
                    {
                        StiMenuItem menuItem = (StiMenuItem)controlItem;
                        var tag = (StiStyleComponentType)menuItem.Tag;

                        menuItem.IsChecked = true;
                        this.ComponentType |= (StiStyleComponentType)tag;
                    }
                }
            };
            // Uses the same reset-then-uncheck order as the placement Remove All; the None
            // assignment leaves the header text unchanged.
            this.buttonComponentTypeRemoveAll.Click += (sender, e) =>
            {
                this.ComponentType = StiStyleComponentType.None;
                foreach (var controlItem in this.menuComponentType.Children)
                {
                    var menuItem = controlItem as StiMenuItem;
                    if (menuItem != null)
                        menuItem.IsChecked = false;
                }
            };

            // Initial checked states are read from the ComponentType already assigned by the
            // constructor. With the field's default, that checks only the Text item.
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
            // Location icons come from the Styles image set rather than the toolbox.
            this.buttonItemTopLeft.Icon = StiDesignerWpfImages.Styles.TopLeft().ToDesignerImage();
            this.buttonItemTopCenter.Icon = StiDesignerWpfImages.Styles.TopCenter().ToDesignerImage();
            this.buttonItemTopRight.Icon = StiDesignerWpfImages.Styles.TopRight().ToDesignerImage();
            this.buttonItemMiddleLeft.Icon = StiDesignerWpfImages.Styles.MiddleLeft().ToDesignerImage();
            this.buttonItemMiddleCenter.Icon = StiDesignerWpfImages.Styles.MiddleCenter().ToDesignerImage();
            this.buttonItemMiddleRight.Icon = StiDesignerWpfImages.Styles.MiddleRight().ToDesignerImage();
            this.buttonItemBottomLeft.Icon = StiDesignerWpfImages.Styles.BottomLeft().ToDesignerImage();
            this.buttonItemBottomCenter.Icon = StiDesignerWpfImages.Styles.BottomCenter().ToDesignerImage();
            this.buttonItemBottomRight.Icon = StiDesignerWpfImages.Styles.BottomRight().ToDesignerImage();
            this.buttonItemLeft.Icon = StiDesignerWpfImages.Styles.Left().ToDesignerImage();
            this.buttonItemCenterHorizontally.Icon = StiDesignerWpfImages.Styles.CenterHorizontal().ToDesignerImage();
            this.buttonItemRight.Icon = StiDesignerWpfImages.Styles.Right().ToDesignerImage();
            this.buttonItemTop.Icon = StiDesignerWpfImages.Styles.Top().ToDesignerImage();
            this.buttonItemCenterVertically.Icon = StiDesignerWpfImages.Styles.CenterVertical().ToDesignerImage();
            this.buttonItemBottom.Icon = StiDesignerWpfImages.Styles.Bottom().ToDesignerImage();

            // Checks every location item and ORs its Tag into Location with no exclusions. Each
            // StiMenuItem child must carry a StiStyleLocation Tag.
            this.buttonLocationSetAll.Click += (sender, e) =>
            {
                foreach (var controlItem in this.menuLocation.Children)
                {
                    if (controlItem is StiMenuItem)
                    {
                        StiMenuItem menuItem = (StiMenuItem)controlItem;
                        var tag = (StiStyleLocation)menuItem.Tag;

                        menuItem.IsChecked = true;
                        this.Location |= (StiStyleLocation)tag;
                    }
                }
            };
            // Clears Location to None, which leaves the header text unchanged, then unchecks every
            // location item.
            this.buttonLocationRemoveAll.Click += (sender, e) =>
            {
                this.Location = StiStyleLocation.None;
                foreach (var controlItem in this.menuLocation.Children)
                {
                    var menuItem = controlItem as StiMenuItem;
                    if (menuItem != null)
                        menuItem.IsChecked = false;
                }
            };

            // Location Tags and initial checked states follow the same pattern as placement, read
            // from the Location assigned by the constructor.
            this.buttonItemTopLeft.Tag = StiStyleLocation.TopLeft;
            this.buttonItemTopLeft.IsChecked = (this.Location & StiStyleLocation.TopLeft) > 0;
            this.buttonItemTopCenter.Tag = StiStyleLocation.TopCenter;
            this.buttonItemTopCenter.IsChecked = (this.Location & StiStyleLocation.TopCenter) > 0;
            this.buttonItemTopRight.Tag = StiStyleLocation.TopRight;
            this.buttonItemTopRight.IsChecked = (this.Location & StiStyleLocation.TopRight) > 0;
            this.buttonItemMiddleLeft.Tag = StiStyleLocation.MiddleLeft;
            this.buttonItemMiddleLeft.IsChecked = (this.Location & StiStyleLocation.MiddleLeft) > 0;
            this.buttonItemMiddleCenter.Tag = StiStyleLocation.MiddleCenter;
            this.buttonItemMiddleCenter.IsChecked = (this.Location & StiStyleLocation.MiddleCenter) > 0;
            this.buttonItemMiddleRight.Tag = StiStyleLocation.MiddleRight;
            this.buttonItemMiddleRight.IsChecked = (this.Location & StiStyleLocation.MiddleRight) > 0;
            this.buttonItemBottomLeft.Tag = StiStyleLocation.BottomLeft;
            this.buttonItemBottomLeft.IsChecked = (this.Location & StiStyleLocation.BottomLeft) > 0;
            this.buttonItemBottomCenter.Tag = StiStyleLocation.BottomCenter;
            this.buttonItemBottomCenter.IsChecked = (this.Location & StiStyleLocation.BottomCenter) > 0;
            this.buttonItemBottomRight.Tag = StiStyleLocation.BottomRight;
            this.buttonItemBottomRight.IsChecked = (this.Location & StiStyleLocation.BottomRight) > 0;
            this.buttonItemLeft.Tag = StiStyleLocation.Left;
            this.buttonItemLeft.IsChecked = (this.Location & StiStyleLocation.Left) > 0;
            this.buttonItemCenterHorizontally.Tag = StiStyleLocation.CenterHorizontal;
            this.buttonItemCenterHorizontally.IsChecked = (this.Location & StiStyleLocation.CenterHorizontal) > 0;
            this.buttonItemRight.Tag = StiStyleLocation.Right;
            this.buttonItemRight.IsChecked = (this.Location & StiStyleLocation.Right) > 0;
            this.buttonItemTop.Tag = StiStyleLocation.Top;
            this.buttonItemTop.IsChecked = (this.Location & StiStyleLocation.Top) > 0;
            this.buttonItemCenterVertically.Tag = StiStyleLocation.CenterVertical;
            this.buttonItemCenterVertically.IsChecked = (this.Location & StiStyleLocation.CenterVertical) > 0;
            this.buttonItemBottom.Tag = StiStyleLocation.Bottom;
            this.buttonItemBottom.IsChecked = (this.Location & StiStyleLocation.Bottom) > 0;
            #endregion
        }
        #endregion

        #region Methods.Handlers
        /// <summary>
        /// Forwards a change of the panel's checked state to the owner window, passing this control
        /// as the argument.
        /// </summary>
        private void PanelConditionCheckedChanged(object sender, EventArgs e)
        {
            this.conditionsWindow.RefreshChecked(this);
        }

        /// <summary>
        /// Forwards the panel's close to the owner window's RemoveFilter with this control;
        /// whatever then happens to the control is done by the owner window.
        /// </summary>
        private void PanelConditionClosed(object sender, EventArgs e)
        {
            this.conditionsWindow.RemoveFilter(this);
        }

        /// <summary>
        /// Keeps the row styles apart from band placement. It clears Placement, unchecks every
        /// tagged band item, then rebuilds Placement from the OddStyle and EvenStyle items only.
        /// For example, with Data and Table checked, checking OddStyle leaves Placement = OddStyle
        /// and both band items unchecked. If both row styles are checked, the result is OddStyle |
        /// EvenStyle.
        /// </summary>
        private void buttonItemOddStyleChecked(object sender, RoutedEventArgs e)
        {
            this.Placement = StiStyleComponentPlacement.None;
            foreach (var controlItem in this.menuPlacement.Children)
            {
                if (controlItem is StiMenuItem)
                {
                    StiMenuItem menuItem = controlItem as StiMenuItem;

                    // Only tagged items are cast and changed; items without a Tag are left alone.
                    if (menuItem.Tag != null)
                    {
                        var tag = (StiStyleComponentPlacement)menuItem.Tag;

                        // Row-style items keep their checked state because they are read after the
                        // loop.
                        if (tag == StiStyleComponentPlacement.OddStyle || tag == StiStyleComponentPlacement.EvenStyle)
                            continue;

                        menuItem.IsChecked = false;
                    }
                }
            }

            // Placement is rebuilt from the row styles only after the loop, so the final setter
            // call leaves the header listing just these.
            if (this.buttonItemOddStyle.IsChecked)
                this.Placement |= (StiStyleComponentPlacement)this.buttonItemOddStyle.Tag;
            if (this.buttonItemEvenStyle.IsChecked)
                this.Placement |= (StiStyleComponentPlacement)this.buttonItemEvenStyle.Tag;
        }

        /// <summary>
        /// Recomputes the enabled state of every condition group from its own check box, not only
        /// placement, so the outcome is the same whichever box raised it. GetValueOrDefault treats
        /// a null IsChecked as unchecked.
        /// </summary>
        private void checkBoxPlacementChecked(object sender, RoutedEventArgs e)
        {
            // First pass enables or disables the whole placement group, including the nested-level
            // controls, from the placement check box alone.
            this.buttonPlacement.IsEnabled = this.comboBoxOperationPlacement.IsEnabled = this.labelPlacement.IsEnabled = this.checkBoxPlacementNestedLevel.IsEnabled =
                this.comboBoxOperationPlacementNestedLevel.IsEnabled = this.intUpDownNumberOfColumns.IsEnabled = this.checkBoxPlacement.IsChecked.GetValueOrDefault();

            // Second pass overrides the up-down and its operation combo so they are enabled only
            // when both the placement and nested-level boxes are checked. Example: with placement
            // checked and nested level unchecked, the nested-level check box is enabled but its
            // up-down and combo are disabled.
            this.intUpDownNumberOfColumns.IsEnabled = this.comboBoxOperationPlacementNestedLevel.IsEnabled = this.checkBoxPlacement.IsChecked.GetValueOrDefault() && checkBoxPlacementNestedLevel.IsChecked == true;

            // The component type, location and name groups each follow only their own check box.
            this.buttonComponentType.IsEnabled = this.comboBoxOperationComponentType.IsEnabled = this.labelComponentType.IsEnabled = this.checkBoxComponentType.IsChecked.GetValueOrDefault();
            this.buttonLocation.IsEnabled = this.comboBoxOperationLocation.IsEnabled = this.labelLocation.IsEnabled = this.checkBoxLocation.IsChecked.GetValueOrDefault();
            this.textBoxName.IsEnabled = this.comboBoxOperationName.IsEnabled = this.checkBoxName.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Rebuilds Placement from the checked band items and forces both row-style items off, the
        /// reverse of the OddStyle handler. For example, with OddStyle checked, checking Data
        /// yields Placement = Data with OddStyle unchecked.
        /// </summary>
        private void buttonPlacementChecked(object sender, RoutedEventArgs e)
        {
            // Starting from None means bits of items unchecked since the last rebuild are dropped.
            // The header only changes once a checked band is ORed back in.
            this.Placement = StiStyleComponentPlacement.None;
            foreach (var controlItem in this.menuPlacement.Children)
            {
                if (controlItem is StiMenuItem)
                {
                    StiMenuItem menuItem = controlItem as StiMenuItem;

                    if (menuItem.Tag != null)
                    {
                        var tag = (StiStyleComponentPlacement)menuItem.Tag;
                        // A checked band contributes its bit. A row-style item, or any unchecked
                        // item, is set to unchecked, which changes nothing for items already
                        // unchecked.
                        if (menuItem.IsChecked && tag != StiStyleComponentPlacement.OddStyle && tag != StiStyleComponentPlacement.EvenStyle)
                        {
                            this.Placement |= tag;
                        }
                        else
                        {
                            menuItem.IsChecked = false;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Rebuilds ComponentType as the OR of every checked item's Tag, with no item excluded.
        /// Each OR runs the setter, so the header is rebuilt once per checked item and ends with
        /// the full list. With nothing checked the value ends as None and the header keeps its
        /// previous text.
        /// </summary>
        private void buttonComponentTypeChecked(object sender, RoutedEventArgs e)
        {
            this.ComponentType = StiStyleComponentType.None;
            foreach (var controlItem in this.menuComponentType.Children)
            {
                if (controlItem is StiMenuItem)
                {
                    StiMenuItem menuItem = controlItem as StiMenuItem;

                    // Each checked StiMenuItem must carry a StiStyleComponentType Tag, because the
                    // unboxing cast has no null check.
                    if (menuItem.IsChecked)
                    {
                        this.ComponentType |= (StiStyleComponentType)menuItem.Tag;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds Location as the OR of every checked item's Tag, the same way as the
        /// component-type handler. For TopLeft and Bottom checked, Location becomes TopLeft |
        /// Bottom.
        /// </summary>
        private void buttonLocationChecked(object sender, RoutedEventArgs e)
        {
            this.Location = StiStyleLocation.None;
            foreach (var controlItem in this.menuLocation.Children)
            {
                if (controlItem is StiMenuItem)
                {
                    StiMenuItem menuItem = controlItem as StiMenuItem;
                    if (menuItem.IsChecked)
                    {
                        this.Location |= (StiStyleLocation)menuItem.Tag;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles only the nested-level up-down and its operation combo, reading just the
        /// nested-level check box.
        /// </summary>
        private void checkBoxPlacementNestedLevelChecked(object sender, RoutedEventArgs e)
        {
            this.comboBoxOperationPlacementNestedLevel.IsEnabled = this.intUpDownNumberOfColumns.IsEnabled = this.checkBoxPlacementNestedLevel.IsChecked.GetValueOrDefault();
        }
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Takes the initial flags, the nested level and the owner window. The window is stored
        /// before anything else, then the XAML is loaded so that the setters below can reach the
        /// named controls they write to.
        /// </summary>
        public StiCloudStyleConditionZoneControl(StiStyleComponentPlacement placement, int placementNestedLevel, StiStyleComponentType componentType, StiStyleLocation location, StiCloudStyleConditionsEditorWindow conditionsWindow)
        {
            this.conditionsWindow = conditionsWindow;

            this.InitializeComponent();

            // In the designer the flags, icons, Tags, handlers and captions are all skipped, so
            // the control shows only what its XAML defines.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // The setters must run before Build, which reads these properties for each item's
            // initial IsChecked. In the reverse order the items would reflect the field defaults:
            // no placement or location bits, and only the Text type.
            this.Placement = placement;
            this.PlacementNestedLevel = placementNestedLevel;
            this.ComponentType = componentType;
            this.Location = location;

            // Build runs once per instance, so each Set All and Remove All lambda is attached
            // exactly once.
            this.Build();
            // Localize runs last and sets only captions, so it leaves the headers and tooltips
            // built by the setters above in place.
            this.Localize();
        }
        #endregion
    }
}
