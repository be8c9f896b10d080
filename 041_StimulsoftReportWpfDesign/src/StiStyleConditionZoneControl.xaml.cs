/*
 * A WPF user control that edits one style condition inside the style conditions editor window. It
 * covers three flag sets: the bands or containers a component sits in (placement, with a nested
 * level), the kinds of component, and a location. It also enables or disables a name field. Each
 * flag set lives in a private field, and that property's setter rebuilds a drop-down button's
 * caption and a one-name-per-line tooltip from localized names. Build gives each menu item an
 * icon, a caption, its flag as Tag and a checked state from the fields, and the item handlers
 * rebuild a flag set by OR-ing the tags of checked items. The constructor must assign the
 * properties after InitializeComponent and before Build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Resources;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    #region StiStyleConditionZoneControl
	[DesignTimeVisible(false)]
    public partial class StiStyleConditionZoneControl : UserControl
    {														   			
		#region Properties
        /// <summary>
        /// Flag set of bands and containers a styled component must be placed in. The setter stores
        /// the value and rebuilds the buttonPlacement caption from every set flag. Names appear in
        /// the fixed order tested below, not the order the user picked them. Assigning None, or a
        /// value with none of the tested flags, leaves the caption and tooltip unchanged, because
        /// they are only written when at least one name was appended.
        /// </summary>
        public StiStyleComponentPlacement Placement
        {
            get
            {
                return this.placement;
            }
            set
            {
                this.placement = value;
                // Each matching flag appends ", " plus its localized name, so non-empty text
                // always starts with a two-character separator that is trimmed further down. For
                // ReportTitle | Data the builder holds ", <report title name>, <data name>".
                StringBuilder text = new StringBuilder();
                // Each bit is tested independently, so a combined value produces one name per set
                // flag.
                if ((this.placement & StiStyleComponentPlacement.ReportTitle) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiReportTitleBand"));
                if ((this.placement & StiStyleComponentPlacement.ReportSummary) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiReportSummaryBand"));
                if ((this.placement & StiStyleComponentPlacement.PageHeader) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiPageHeaderBand"));
                if ((this.placement & StiStyleComponentPlacement.PageFooter) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiPageFooterBand"));
                if ((this.placement & StiStyleComponentPlacement.GroupHeader) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiGroupHeaderBand"));
                if ((this.placement & StiStyleComponentPlacement.GroupFooter) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiGroupFooterBand"));
                if ((this.placement & StiStyleComponentPlacement.Header) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiHeaderBand"));
                if ((this.placement & StiStyleComponentPlacement.Footer) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiFooterBand"));
                if ((this.placement & StiStyleComponentPlacement.ColumnHeader) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiColumnHeaderBand"));
                if ((this.placement & StiStyleComponentPlacement.ColumnFooter) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiColumnFooterBand"));
                if ((this.placement & StiStyleComponentPlacement.Data) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiDataBand"));
                // OddStyle and EvenStyle take their text from the PropertyMain localization
                // section rather than Components, unlike the band entries around them.
                if ((this.placement & StiStyleComponentPlacement.OddStyle) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyMain", "OddStyle"));
                if ((this.placement & StiStyleComponentPlacement.EvenStyle) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyMain", "EvenStyle"));
                if ((this.placement & StiStyleComponentPlacement.Table) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiTable"));
                if ((this.placement & StiStyleComponentPlacement.HierarchicalBand) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiHierarchicalBand"));
                if ((this.placement & StiStyleComponentPlacement.Child) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiChildBand"));
                if ((this.placement & StiStyleComponentPlacement.Empty) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiEmptyBand"));
                if ((this.placement & StiStyleComponentPlacement.Overlay) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiOverlayBand"));
                if ((this.placement & StiStyleComponentPlacement.Panel) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiPanel"));
                if ((this.placement & StiStyleComponentPlacement.Page) > 0)
                    text.Append(", " + StiLocalization.Get("Components", "StiPage"));
                // Empty text means none of the tested flags was set; the caption and tooltip then
                // keep whatever they showed before.
                if (text.Length > 0)
                {
                    // Drops the leading ", " left by the first match, turning ", A, B" into "A,
                    // B".
                    text.Remove(0, 2);
                    this.buttonPlacement.Header = text.ToString();
                    // For the tooltip every ", " becomes a line break, so "A, B" shows A and B on
                    // separate lines. A ", " inside a localized name would be split as well. The
                    // caption is unaffected because its string was already taken with ToString.
                    text = text.Replace(", ", "\n");
                    // A new ToolTip replaces the previous one on every assignment that produced
                    // text.
                    var toolTip = new ToolTip()
                    {
                        Content = text.ToString()
                    };
                    this.buttonPlacement.ToolTip = toolTip;
                }
            }
        }

        /// <summary>
        /// Nested level of the placement, kept only in the intUpDownNumberOfColumns spinner with no
        /// backing field. The getter therefore returns whatever the spinner currently holds,
        /// including user edits.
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
        /// Flag set of component kinds a style applies to, shown on buttonComponentType the same
        /// way Placement is shown. Localized names appear in fixed order, joined by ", " for the
        /// caption and by line breaks for the tooltip. A value with none of the six tested flags
        /// leaves the previous caption and tooltip in place.
        /// </summary>
        public StiStyleComponentType ComponentType
        {
            get
            {
                return this.componentType;
            }
            set
            {
                // The field is updated before the caption is rebuilt, so compound assignments such
                // as ComponentType |= tag in the handlers accumulate on the newly stored value.
                this.componentType = value;
                StringBuilder text = new StringBuilder();
                if ((this.componentType & StiStyleComponentType.Text) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeText"));
                if ((this.componentType & StiStyleComponentType.Primitive) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypePrimitive"));
                if ((this.componentType & StiStyleComponentType.Image) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeImage"));
                if ((this.componentType & StiStyleComponentType.CrossTab) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCrossTab"));
                if ((this.componentType & StiStyleComponentType.Chart) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeChart"));
                if ((this.componentType & StiStyleComponentType.CheckBox) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCheckBox"));
                // Same trimming as in Placement: Text | Chart yields the caption "<text name>,
                // <chart name>" and a tooltip with each name on its own line.
                if (text.Length > 0)
                {
                    text.Remove(0, 2);
                    this.buttonComponentType.Header = text.ToString();
                    text = text.Replace(", ", "\n");
                    var toolTip = new ToolTip()
                    {
                        Content = text.ToString()
                    };
                    this.buttonComponentType.ToolTip = toolTip;
                }
            }
        }

        /// <summary>
        /// Location flag set shown on buttonLocation. The first nine tested flags use
        /// ContentAlignment keys. The last six (Left, CenterHorizontal, Right, Top, CenterVertical,
        /// Bottom) mix PropertyEnum and Toolbars keys.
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
                StringBuilder text = new StringBuilder();
                if ((this.location & StiStyleLocation.TopLeft) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"));
                if ((this.location & StiStyleLocation.TopCenter) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"));
                if ((this.location & StiStyleLocation.TopRight) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"));
                if ((this.location & StiStyleLocation.MiddleLeft) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"));
                if ((this.location & StiStyleLocation.MiddleCenter) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"));
                if ((this.location & StiStyleLocation.MiddleRight) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"));
                if ((this.location & StiStyleLocation.BottomLeft) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"));
                if ((this.location & StiStyleLocation.BottomCenter) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"));
                if ((this.location & StiStyleLocation.BottomRight) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"));
                // Single-edge positions; the two center entries take their text from the Toolbars
                // section instead of PropertyEnum.
                if ((this.location & StiStyleLocation.Left) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "HorizontalAlignmentLeft"));
                if ((this.location & StiStyleLocation.CenterHorizontal) > 0)
                    text.Append(", " + StiLocalization.Get("Toolbars", "CenterHorizontally"));
                if ((this.location & StiStyleLocation.Right) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "HorizontalAlignmentRight"));
                if ((this.location & StiStyleLocation.Top) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "StiVertAlignmentTop"));
                if ((this.location & StiStyleLocation.CenterVertical) > 0)
                    text.Append(", " + StiLocalization.Get("Toolbars", "CenterVertically"));
                if ((this.location & StiStyleLocation.Bottom) > 0)
                    text.Append(", " + StiLocalization.Get("PropertyEnum", "StiVertAlignmentBottom"));
                if (text.Length > 0)
                {
                    // For TopLeft | Bottom the builder holds ", <top left>, <bottom>". After
                    // trimming, the caption is "<top left>, <bottom>".
                    text.Remove(0, 2);
                    this.buttonLocation.Header = text.ToString();
                    text = text.Replace(", ", "\n");
                    var toolTip = new ToolTip()
                    {
                        Content = text.ToString()
                    };
                    this.buttonLocation.ToolTip = toolTip;
                }
            }
        }

        /// <summary>
        /// Checked state of this condition, read and written directly on panelCondition; this class
        /// keeps no copy of it.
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
        #region PrivateProperties
        /// <summary>
        /// Backing field for Placement; it holds the enum's default value until the constructor
        /// assigns it through the setter.
        /// </summary>
        private StiStyleComponentPlacement placement;
        /// <summary>
        /// Starts as Text, but the constructor overwrites it through the ComponentType setter. The
        /// initializer only remains when the constructor returns early in design mode.
        /// </summary>
        private StiStyleComponentType componentType = StiStyleComponentType.Text;
        /// <summary>
        /// Backing field for Location; it holds the enum default until the constructor assigns it.
        /// </summary>
        private StiStyleLocation location;

        /// <summary>
        /// Owning editor window, set once in the constructor and used by both panel handlers to
        /// report this control back to it.
        /// </summary>
        private StiStyleConditionsEditorWindow conditionsWindow;
        #endregion

        #region EventHandling																  
        /// <summary>
        /// Passes this control to the window's RefreshChecked; it depends on conditionsWindow
        /// having been set by the constructor.
        /// </summary>
        private void PanelConditionCheckedChanged(object sender, EventArgs e)
        {
            this.conditionsWindow.RefreshChecked(this);
        }

        /// <summary>
        /// Passes this control to the window's RemoveFilter; nothing is detached or cleared in this
        /// class itself.
        /// </summary>
        private void PanelConditionClosed(object sender, EventArgs e)
        {
            this.conditionsWindow.RemoveFilter(this);
        }

        /// <summary>
        /// Keeps the odd/even style entries exclusive with the band entries. Placement is reset to
        /// None, and every tagged item except OddStyle and EvenStyle is unchecked. Then the flags
        /// of whichever style items are checked are OR-ed back in. Example: with Data and OddStyle
        /// checked, Placement ends as OddStyle and the Data item is unchecked. If neither style
        /// item is checked, Placement stays None and the caption keeps its old text.
        /// </summary>
        private void buttonItemOddStyle_Checked(object sender, RoutedEventArgs e)
        {
            this.Placement = StiStyleComponentPlacement.None;
            foreach (object obj in this.menuPlacement.Children)
            {
                MenuItem item = obj as MenuItem;
                // Non-MenuItem children and items without a Tag are skipped. Any tagged item is
                // cast to StiStyleComponentPlacement, the type Build stores there.
                if (item != null && item.Tag != null)
                {
                    var tag = (StiStyleComponentPlacement)item.Tag;

                    // The two style entries are left as the user set them; only band entries get
                    // cleared.
                    if (tag == StiStyleComponentPlacement.EvenStyle)
                        continue;

                    if (tag == StiStyleComponentPlacement.OddStyle)
                        continue;

                    item.IsChecked = false;
                }
            }

            // Each |= runs the getter and then the setter, so the caption is rebuilt after each
            // flag. With both style items checked it ends as "<odd name>, <even name>".
            if (this.buttonItemOddStyle.IsChecked)
            {
                this.Placement |= (StiStyleComponentPlacement)this.buttonItemOddStyle.Tag;
            }
            if (this.buttonItemEvenStyle.IsChecked)
            {
                this.Placement |= (StiStyleComponentPlacement)this.buttonItemEvenStyle.Tag;
            }
        }

        /// <summary>
        /// Recomputes the enabled state of all four sections (placement, component type, location,
        /// name) in one pass from their check boxes, whichever box raised the event.
        /// GetValueOrDefault treats an indeterminate (null) check box as unchecked.
        /// </summary>
        private void checkBoxPlacement_Checked(object sender, RoutedEventArgs e)
        {																   						   
            // Chained assignment: every placement control, including the nested-level check box,
            // spinner and operation combo, takes the placement check box state.
            this.buttonPlacement.IsEnabled = this.comboBoxOperationPlacement.IsEnabled = this.labelPlacement.IsEnabled = this.checkBoxPlacementNestedLevel.IsEnabled = this.comboBoxOperationPlacementNestedLevel.IsEnabled = this.intUpDownNumberOfColumns.IsEnabled = this.checkBoxPlacement.IsChecked.GetValueOrDefault();
            // Must come after the line above. It narrows the nested-level spinner and combo to
            // require both placement and nested level checked. Example: placement checked but
            // nested level unchecked sets them to false here, although the previous line had
            // enabled them.
            this.intUpDownNumberOfColumns.IsEnabled = comboBoxOperationPlacementNestedLevel.IsEnabled = this.checkBoxPlacementNestedLevel.IsChecked == true && this.checkBoxPlacement.IsChecked == true;
            // Component type button, operation combo and label follow checkBoxComponentType.
            this.buttonComponentType.IsEnabled = this.comboBoxOperationComponentType.IsEnabled = this.labelComponentType.IsEnabled = this.checkBoxComponentType.IsChecked.GetValueOrDefault();
            // Location button, operation combo and label follow checkBoxLocation.
            this.buttonLocation.IsEnabled = this.comboBoxOperationLocation.IsEnabled = this.labelLocation.IsEnabled = this.checkBoxLocation.IsChecked.GetValueOrDefault();
            // Name text box and its operation combo follow checkBoxName.
            this.textBoxName.IsEnabled = this.comboBoxOperationName.IsEnabled = this.checkBoxName.IsChecked.GetValueOrDefault();
        }
	
        /// <summary>
        /// Rebuilds Placement from the band entries after one of them changes. It resets to None,
        /// OR-s in the tag of each checked band entry, and unchecks every other tagged item. That
        /// includes OddStyle and EvenStyle even when they are checked, so picking a band turns any
        /// odd/even choice off. Example: ReportTitle and Data checked gives ReportTitle | Data.
        /// </summary>
        private void buttonPlacement_Checked(object sender, RoutedEventArgs e)
        {
            this.Placement = StiStyleComponentPlacement.None;
            foreach (object obj in this.menuPlacement.Children)
            {
                if (obj is MenuItem)
                {
                    var item = obj as MenuItem;
                    if (item.Tag != null)
                    {																							 
                        var tag = (StiStyleComponentPlacement)item.Tag;
                        // The else branch also reaches band items that are already unchecked;
                        // setting false on them changes nothing.
                        if (item.IsChecked && tag != StiStyleComponentPlacement.EvenStyle && tag != StiStyleComponentPlacement.OddStyle)
                        {
                            this.Placement |= tag;
                        }
                        else
                            item.IsChecked = false;
                    }
                }
            }
        }
		
        /// <summary>
        /// Rebuilds ComponentType from scratch out of the checked menu items; here no item is
        /// excluded or unchecked. Each checked MenuItem child is cast to StiStyleComponentType, so
        /// it needs such a tag, which Build assigns.
        /// </summary>
        private void buttonComponentType_Checked(object sender, RoutedEventArgs e)
        {
            // Resetting to None first is what makes unchecked items drop out. If nothing is
            // checked, the caption keeps its old text because the None setter writes none.
            this.ComponentType = StiStyleComponentType.None;
            foreach (object obj in this.menuComponentType.Children)
            {
                if (obj is MenuItem)
                {
                    MenuItem item = obj as MenuItem;
					if (item.IsChecked)
                    {
                        this.ComponentType |= (StiStyleComponentType)item.Tag; ;
                    }
                }
            }
        }
		
        /// <summary>
        /// Same rebuild for Location: reset to None, then OR in the tag of each checked item.
        /// Example: TopLeft and Bottom checked gives TopLeft | Bottom, and the caption lists both
        /// names.
        /// </summary>
        private void buttonLocation_Checked(object sender, RoutedEventArgs e)
        {
            this.Location = StiStyleLocation.None;
            foreach (object obj in this.menuLocation.Children)
            {
                if (obj is MenuItem)
                {
                    MenuItem item = obj as MenuItem;
					if (item.IsChecked)
                    {
                        this.Location |= (StiStyleLocation)item.Tag; ;
                    }
                }
            }
        }
		
        /// <summary>
        /// Enables the nested-level spinner and operation combo from the nested-level check box
        /// alone; this handler does not consult the placement check box.
        /// </summary>
        private void checkBoxPlacementNestedLevel_Checked(object sender, RoutedEventArgs e)
        {
            this.intUpDownNumberOfColumns.IsEnabled = this.comboBoxOperationPlacementNestedLevel.IsEnabled = this.checkBoxPlacementNestedLevel.IsChecked.GetValueOrDefault();
        }
        #endregion

        /// <summary>
        /// Builds a centered 16 by 16 Image whose source is a bitmap loaded from the given URI;
        /// every menu icon in Build comes from here.
        /// </summary>
        private Image GetImage(string path)
        {
            Image img = new Image();
            // With UriKind.Absolute the Uri constructor rejects a relative path, so callers pass
            // full pack URIs.
            img.Source = new BitmapImage(new Uri(path, UriKind.Absolute));
            img.HorizontalAlignment = HorizontalAlignment.Center;
            img.Height = 16;
            img.Width = 16;
            return img;
        }

        /// <summary>
        /// Fills the three drop-down menus, giving each item an icon, a localized caption, its flag
        /// as Tag and a checked state. It also hooks the Set all and Remove all buttons. It reads
        /// the placement, componentType and location fields, so it must run after the constructor
        /// has assigned them. The item handlers and button lambdas rely on the Tags set here.
        /// </summary>
        private void Build()
        {
            // Chooses the image folder prefix. Under the Office2013 theme the data band icon
            // resolves to .../Images/Office2013/ToolBox/StiDataBand.png; otherwise it resolves to
            // .../Images/ToolBox/StiDataBand.png.
            string theme = (StiOptions.Wpf.CurrentTheme == StiOptions.Wpf.Themes.Office2013Theme) ? "Office2013/" : string.Empty;
            #region Images
            this.buttonItemReportTitle.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiReportTitleBand.png", theme));
            this.buttonItemReportSummary.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiReportSummaryBand.png", theme));
            this.buttonItemPageHeader.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiPageHeaderBand.png", theme));
            this.buttonItemPageFooter.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiPageFooterBand.png", theme));
            this.buttonItemGroupHeader.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiGroupHeaderBand.png", theme));
            this.buttonItemGroupFooter.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiGroupFooterBand.png", theme));
            this.buttonItemHeader.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiHeaderBand.png", theme));
            this.buttonItemFooter.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiFooterBand.png", theme));
            this.buttonItemColumnHeader.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiColumnHeaderBand.png", theme));
            this.buttonItemColumnFooter.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiColumnFooterBand.png", theme));
            this.buttonItemData.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiDataBand.png", theme));
            // Odd and even style entries share one Style.png from the StyleDesigner folder rather
            // than a ToolBox icon.
            this.buttonItemOddStyle.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/Style.png", theme));
            this.buttonItemEvenStyle.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}StyleDesigner/Style.png", theme));
            this.buttonItemTable.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiTable.png", theme));
            this.buttonItemHierarchicalData.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiHierarchicalBand.png", theme));
            this.buttonItemChild.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiChildBand.png", theme));
            this.buttonItemEmptyData.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiEmptyBand.png", theme));
            this.buttonItemOverlay.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiOverlayBand.png", theme));
            this.buttonItemPanel.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiPanel.png", theme));
            this.buttonItemPage.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiPage.png", theme));

            // Component type icons come from the same themed ToolBox folder; the Primitive entry
            // uses the vertical line primitive image.
            this.buttonItemText.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiText.png", theme));
            this.buttonItemPrimitive.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiVerticalLinePrimitive.png", theme));
            this.buttonItemImage.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiImage.png", theme));
            this.buttonItemCrossTab.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiCrossTab.png", theme));
            this.buttonItemChart.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiChart.png", theme));
            this.buttonItemCheckBox.Icon = GetImage(string.Format("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Images/{0}ToolBox/StiCheckBox.png", theme));

            // Location icons come from Styles/Images and take no theme prefix, so they look the
            // same under every theme.
            this.buttonItemTopLeft.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/TopLeft.png");
            this.buttonItemTopCenter.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/TopCenter.png");
            this.buttonItemTopRight.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/TopRight.png");
            this.buttonItemMiddleLeft.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/MiddleLeft.png");
            this.buttonItemMiddleCenter.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/MiddleCenter.png");
            this.buttonItemMiddleRight.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/MiddleRight.png");
            this.buttonItemBottomLeft.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/BottomLeft.png");
            this.buttonItemBottomCenter.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/BottomCenter.png");
            this.buttonItemBottomRight.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/BottomRight.png");
            this.buttonItemLeft.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/Left.png");
            this.buttonItemCenterHorizontally.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/CenterHorizontal.png");
            this.buttonItemRight.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/Right.png");
            this.buttonItemTop.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/Top.png");
            this.buttonItemCenterVertically.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/CenterVertical.png");
            this.buttonItemBottom.Icon = GetImage("pack://application:,,,/Stimulsoft.Report.WpfDesign;component/Styles/Images/Bottom.png");
            #endregion
            #region Buttons
            #region Placement
            // Set all for placement checks every band entry and OR-s its flag into Placement,
            // leaving the OddStyle and EvenStyle items untouched. Placement is not reset first, so
            // flags already set, including an odd or even flag, stay set.
            this.buttonPlacementSetAll.Click += (a,b) =>
            {
                foreach (object obj in this.menuPlacement.Children)
                {
                    if (obj is MenuItem)
                    {
                        var item = (MenuItem)obj;
                        // The cast happens before the odd/even test, so every MenuItem child of
                        // menuPlacement must carry a StiStyleComponentPlacement tag.
                        var tag = (StiStyleComponentPlacement)item.Tag;

                        if (tag == StiStyleComponentPlacement.EvenStyle)
                            continue;

                        if (tag == StiStyleComponentPlacement.OddStyle)
                            continue;

                        item.IsChecked = true;
                        // Each |= rebuilds the caption and tooltip; the final caption lists the
                        // band names in the setter's order.
                        this.Placement |= tag;
                    }
                }
            }; 
            // Remove all clears every flag and unchecks every MenuItem, odd and even included.
            // Assigning None writes no caption, so the button keeps showing its previous names.
            this.buttonPlacementRemoveAll.Click += (a, b) =>
            {
                this.Placement = StiStyleComponentPlacement.None;
                foreach (object obj in this.menuPlacement.Children)
                {
                    if (obj is MenuItem)
                    {
                        var item = (MenuItem)obj;
                        item.IsChecked = false;
                    }
                }
            };

            // Each entry gets a localized caption and its flag as Tag, for the handlers to OR
            // together. Its checked state mirrors the placement field; with placement == Data,
            // only the Data entry starts checked.
            this.buttonItemReportTitle.Header = StiLocalization.Get("Components", "StiReportTitleBand");
            this.buttonItemReportTitle.Tag = StiStyleComponentPlacement.ReportTitle;
            this.buttonItemReportTitle.IsChecked = (this.placement & StiStyleComponentPlacement.ReportTitle) > 0;

            this.buttonItemReportSummary.Header = StiLocalization.Get("Components", "StiReportSummaryBand");
            this.buttonItemReportSummary.Tag = StiStyleComponentPlacement.ReportSummary;
            this.buttonItemReportSummary.IsChecked = (this.placement & StiStyleComponentPlacement.ReportSummary) > 0;

            this.buttonItemPageHeader.Header = StiLocalization.Get("Components", "StiPageHeaderBand");
            this.buttonItemPageHeader.Tag = StiStyleComponentPlacement.PageHeader;
            this.buttonItemPageHeader.IsChecked = (this.placement & StiStyleComponentPlacement.PageHeader) > 0;

            this.buttonItemPageFooter.Header = StiLocalization.Get("Components", "StiPageFooterBand");
            this.buttonItemPageFooter.Tag = StiStyleComponentPlacement.PageFooter;
            this.buttonItemPageFooter.IsChecked = (this.placement & StiStyleComponentPlacement.PageFooter) > 0;

            this.buttonItemGroupHeader.Header = StiLocalization.Get("Components", "StiGroupHeaderBand");
            this.buttonItemGroupHeader.Tag = StiStyleComponentPlacement.GroupHeader;
            this.buttonItemGroupHeader.IsChecked = (this.placement & StiStyleComponentPlacement.GroupHeader) > 0;

            this.buttonItemGroupFooter.Header = StiLocalization.Get("Components", "StiGroupFooterBand");
            this.buttonItemGroupFooter.Tag = StiStyleComponentPlacement.GroupFooter;
            this.buttonItemGroupFooter.IsChecked = (this.placement & StiStyleComponentPlacement.GroupFooter) > 0;

            this.buttonItemHeader.Header = StiLocalization.Get("Components", "StiHeaderBand");
            this.buttonItemHeader.Tag = StiStyleComponentPlacement.Header;
            this.buttonItemHeader.IsChecked = (this.placement & StiStyleComponentPlacement.Header) > 0;

            this.buttonItemFooter.Header = StiLocalization.Get("Components", "StiFooterBand");
            this.buttonItemFooter.Tag = StiStyleComponentPlacement.Footer;
            this.buttonItemFooter.IsChecked = (this.placement & StiStyleComponentPlacement.Footer) > 0;

            this.buttonItemColumnHeader.Header = StiLocalization.Get("Components", "StiColumnHeaderBand");
            this.buttonItemColumnHeader.Tag = StiStyleComponentPlacement.ColumnHeader;
            this.buttonItemColumnHeader.IsChecked = (this.placement & StiStyleComponentPlacement.ColumnHeader) > 0;

            this.buttonItemColumnFooter.Header = StiLocalization.Get("Components", "StiColumnFooterBand");
            this.buttonItemColumnFooter.Tag = StiStyleComponentPlacement.ColumnFooter;
            this.buttonItemColumnFooter.IsChecked = (this.placement & StiStyleComponentPlacement.ColumnFooter) > 0;

            this.buttonItemData.Header = StiLocalization.Get("Components", "StiDataBand");
            this.buttonItemData.Tag = StiStyleComponentPlacement.Data;
            this.buttonItemData.IsChecked = (this.placement & StiStyleComponentPlacement.Data) > 0;

            // The odd/even entries use the same PropertyMain keys as the Placement setter, so the
            // menu and the button caption show the same wording.
            this.buttonItemOddStyle.Header = StiLocalization.Get("PropertyMain", "OddStyle");
            this.buttonItemOddStyle.Tag = StiStyleComponentPlacement.OddStyle;
            this.buttonItemOddStyle.IsChecked = (this.placement & StiStyleComponentPlacement.OddStyle) > 0;

            this.buttonItemEvenStyle.Header = StiLocalization.Get("PropertyMain", "EvenStyle");
            this.buttonItemEvenStyle.Tag = StiStyleComponentPlacement.EvenStyle;
            this.buttonItemEvenStyle.IsChecked = (this.placement & StiStyleComponentPlacement.EvenStyle) > 0;

            this.buttonItemTable.Header = StiLocalization.Get("Components", "StiTable");
            this.buttonItemTable.Tag = StiStyleComponentPlacement.Table;
            this.buttonItemTable.IsChecked = (this.placement & StiStyleComponentPlacement.Table) > 0;

            this.buttonItemHierarchicalData.Header = StiLocalization.Get("Components", "StiHierarchicalBand");
            this.buttonItemHierarchicalData.Tag = StiStyleComponentPlacement.HierarchicalBand;
            this.buttonItemHierarchicalData.IsChecked = (this.placement & StiStyleComponentPlacement.HierarchicalBand) > 0;

            this.buttonItemChild.Header = StiLocalization.Get("Components", "StiChildBand");
            this.buttonItemChild.Tag = StiStyleComponentPlacement.Child;
            this.buttonItemChild.IsChecked = (this.placement & StiStyleComponentPlacement.Child) > 0;

            this.buttonItemEmptyData.Header = StiLocalization.Get("Components", "StiEmptyBand");
            this.buttonItemEmptyData.Tag = StiStyleComponentPlacement.Empty;
            this.buttonItemEmptyData.IsChecked = (this.placement & StiStyleComponentPlacement.Empty) > 0;

            this.buttonItemOverlay.Header = StiLocalization.Get("Components", "StiOverlayBand");
            this.buttonItemOverlay.Tag = StiStyleComponentPlacement.Overlay;
            this.buttonItemOverlay.IsChecked = (this.placement & StiStyleComponentPlacement.Overlay) > 0;

            this.buttonItemPanel.Header = StiLocalization.Get("Components", "StiPanel");
            this.buttonItemPanel.Tag = StiStyleComponentPlacement.Panel;
            this.buttonItemPanel.IsChecked = (this.placement & StiStyleComponentPlacement.Panel) > 0;

            this.buttonItemPage.Header = StiLocalization.Get("Components", "StiPage");
            this.buttonItemPage.Tag = StiStyleComponentPlacement.Page;
            this.buttonItemPage.IsChecked = (this.placement & StiStyleComponentPlacement.Page) > 0;
            #endregion
            #region ComponentType
            // Set all for component type checks every MenuItem and OR-s its tag into
            // ComponentType; unlike placement, no entry is excluded.
            this.buttonComponentTypeSetAll.Click += (a, b) =>
            {
                foreach (object obj in this.menuComponentType.Children)
                {
                    if (obj is MenuItem)
                    {
                        var item = (MenuItem)obj;
                        var tag = (StiStyleComponentType)item.Tag;
                        item.IsChecked = true;
                        this.ComponentType |= tag;
                    }
                }
            }; 
            // Remove all resets ComponentType to None and unchecks every item; as with placement,
            // the caption keeps its previous text.
            this.buttonComponentTypeRemoveAll.Click += (a, b) =>
            {
                this.ComponentType = StiStyleComponentType.None;
                foreach (object obj in this.menuComponentType.Children)
                {
                    if (obj is MenuItem)
                    {
                        var item = (MenuItem)obj;
                        item.IsChecked = false;
                    }
                }
            };

            // Initial checks mirror componentType; with the field still at its Text initializer,
            // only this entry would start checked.
            this.buttonItemText.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeText");
            this.buttonItemText.Tag = StiStyleComponentType.Text;
            this.buttonItemText.IsChecked = (this.componentType & StiStyleComponentType.Text) > 0;

            this.buttonItemPrimitive.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypePrimitive");
            this.buttonItemPrimitive.Tag = StiStyleComponentType.Primitive;
            this.buttonItemPrimitive.IsChecked = (this.componentType & StiStyleComponentType.Primitive) > 0;

            this.buttonItemImage.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeImage");
            this.buttonItemImage.Tag = StiStyleComponentType.Image;
            this.buttonItemImage.IsChecked = (this.componentType & StiStyleComponentType.Image) > 0;

            this.buttonItemCrossTab.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCrossTab");
            this.buttonItemCrossTab.Tag = StiStyleComponentType.CrossTab;
            this.buttonItemCrossTab.IsChecked = (this.componentType & StiStyleComponentType.CrossTab) > 0;

            this.buttonItemChart.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeChart");
            this.buttonItemChart.Tag = StiStyleComponentType.Chart;
            this.buttonItemChart.IsChecked = (this.componentType & StiStyleComponentType.Chart) > 0;

            this.buttonItemCheckBox.Header = StiLocalization.Get("PropertyEnum", "StiStyleComponentTypeCheckBox");
            this.buttonItemCheckBox.Tag = StiStyleComponentType.CheckBox;
            this.buttonItemCheckBox.IsChecked = (this.componentType & StiStyleComponentType.CheckBox) > 0;
            #endregion
            #region Location
            // Set all for location checks every MenuItem in menuLocation and OR-s its
            // StiStyleLocation tag into Location without resetting it first.
            this.buttonLocationSetAll.Click += (a, b) =>
            {
                foreach (object obj in this.menuLocation.Children)
                {
                    if (obj is MenuItem)
                    {
                        var item = (MenuItem)obj;
                        var tag = (StiStyleLocation)item.Tag;
                        item.IsChecked = true;
                        this.Location |= tag;
                    }
                }
            }; 
            // Remove all resets Location to None and unchecks every item; the caption keeps the
            // names it showed before.
            this.buttonLocationRemoveAll.Click += (a, b) =>
            {
                this.Location = StiStyleLocation.None;
                foreach (object obj in this.menuLocation.Children)
                {
                    if (obj is MenuItem)
                    {
                        var item = (MenuItem)obj;
                        item.IsChecked = false;
                    }
                }
            };
            // Location entries get a localized caption, their StiStyleLocation flag as Tag, and a
            // checked state from the location field. Example: location == TopLeft | Bottom starts
            // with exactly those two of these entries checked.
            this.buttonItemTopLeft.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft");
            this.buttonItemTopLeft.Tag = StiStyleLocation.TopLeft;
            this.buttonItemTopLeft.IsChecked = (this.location & StiStyleLocation.TopLeft) > 0;

            this.buttonItemTopCenter.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter");
            this.buttonItemTopCenter.Tag = StiStyleLocation.TopCenter;
            this.buttonItemTopCenter.IsChecked = (this.location & StiStyleLocation.TopCenter) > 0;

            this.buttonItemTopRight.Header =  StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight");
            this.buttonItemTopRight.Tag = StiStyleLocation.TopRight;
            this.buttonItemTopRight.IsChecked = (this.location & StiStyleLocation.TopRight) > 0;

            this.buttonItemMiddleLeft.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft");
            this.buttonItemMiddleLeft.Tag = StiStyleLocation.MiddleLeft;
            this.buttonItemMiddleLeft.IsChecked = (this.location & StiStyleLocation.MiddleLeft) > 0;

            this.buttonItemMiddleCenter.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter");
            this.buttonItemMiddleCenter.Tag = StiStyleLocation.MiddleCenter;
            this.buttonItemMiddleCenter.IsChecked = (this.location & StiStyleLocation.MiddleCenter) > 0;

            this.buttonItemMiddleRight.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight");
            this.buttonItemMiddleRight.Tag = StiStyleLocation.MiddleRight;
            this.buttonItemMiddleRight.IsChecked = (this.location & StiStyleLocation.MiddleRight) > 0;

            this.buttonItemBottomLeft.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft");
            this.buttonItemBottomLeft.Tag = StiStyleLocation.BottomLeft;
            this.buttonItemBottomLeft.IsChecked = (this.location & StiStyleLocation.BottomLeft) > 0;

            this.buttonItemBottomCenter.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter");
            this.buttonItemBottomCenter.Tag = StiStyleLocation.BottomCenter;
            this.buttonItemBottomCenter.IsChecked = (this.location & StiStyleLocation.BottomCenter) > 0;

            this.buttonItemBottomRight.Header = StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight");
            this.buttonItemBottomRight.Tag = StiStyleLocation.BottomRight;
            this.buttonItemBottomRight.IsChecked = (this.location & StiStyleLocation.BottomRight) > 0;

            // The six edge entries use the same keys as the Location setter, so the menu captions
            // and the button caption match.
            this.buttonItemLeft.Header = StiLocalization.Get("PropertyEnum", "HorizontalAlignmentLeft");
            this.buttonItemLeft.Tag = StiStyleLocation.Left;
            this.buttonItemLeft.IsChecked = (this.location & StiStyleLocation.Left) > 0;

            this.buttonItemCenterHorizontally.Header = StiLocalization.Get("Toolbars", "CenterHorizontally");
            this.buttonItemCenterHorizontally.Tag = StiStyleLocation.CenterHorizontal;
            this.buttonItemCenterHorizontally.IsChecked = (this.location & StiStyleLocation.CenterHorizontal) > 0;

            this.buttonItemRight.Header = StiLocalization.Get("PropertyEnum", "HorizontalAlignmentRight");
            this.buttonItemRight.Tag = StiStyleLocation.Right;
            this.buttonItemRight.IsChecked = (this.location & StiStyleLocation.Right) > 0;

            this.buttonItemTop.Header = StiLocalization.Get("PropertyEnum", "StiVertAlignmentTop");
            this.buttonItemTop.Tag = StiStyleLocation.Top;
            this.buttonItemTop.IsChecked = (this.location & StiStyleLocation.Top) > 0;

            this.buttonItemCenterVertically.Header = StiLocalization.Get("Toolbars", "CenterVertically");
            this.buttonItemCenterVertically.Tag = StiStyleLocation.CenterVertical;
            this.buttonItemCenterVertically.IsChecked = (this.location & StiStyleLocation.CenterVertical) > 0;

            this.buttonItemBottom.Header = StiLocalization.Get("PropertyEnum", "StiVertAlignmentBottom");
            this.buttonItemBottom.Tag = StiStyleLocation.Bottom;
            this.buttonItemBottom.IsChecked = (this.location & StiStyleLocation.Bottom) > 0;
            #endregion
            #endregion
        }

        #region StiStyleConditionZoneControl.ctor
        /// <summary>
        /// Receives the initial placement, nested level, component type and location, plus the
        /// owning editor window used by the panel handlers.
        /// </summary>
        public StiStyleConditionZoneControl(
            StiStyleComponentPlacement placement,
            int placementNestedLevel, 
            StiStyleComponentType componentType, 
            StiStyleLocation location, 
            StiStyleConditionsEditorWindow conditionsWindow)
        {
            // Set before InitializeComponent, so the window reference is already present if a
            // handler that uses it runs while the XAML loads.
            this.conditionsWindow = conditionsWindow;
            // Creates the named controls. The setters below write to buttonPlacement,
            // buttonComponentType, buttonLocation and intUpDownNumberOfColumns, so they must come
            // after this call.
            this.InitializeComponent();
            // When GetIsInDesignMode is true, setup stops here. No captions, tags or icons are
            // assigned, and componentType keeps its Text initializer.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return; //For the case if it is design mode in VS designer					
            }
            // The setters run before Build so that Build reads the new field values when checking
            // menu items. They also give the three buttons their first captions and tooltips.
            this.Placement = placement;
            this.PlacementNestedLevel = placementNestedLevel;
            this.ComponentType = componentType;
            this.Location = location;
            // Runs last; it sets every menu item's IsChecked from the fields assigned just above.
            this.Build();
        }
        #endregion   
    }
    #endregion
}
