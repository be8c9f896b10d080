/*
 * Edits one icon-set condition zone in the conditions editor. The user picks an icon set, then
 * tunes up to five rows, each with an icon button, an operator, a type and a threshold value.
 * Picking a set from the lazily built gallery runs ApplyIconSet, which fills default thresholds
 * and icons and collapses unused rows. CheckValues then rebuilds the row captions and hides
 * threshold controls for rows that are absent. Per-icon drop-down galleries share the lastButton
 * field, so their click handlers know which icon button to update. The locked flag stays true
 * until the constructor finishes, so change events raised while the XAML loads do not run
 * CheckValues.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Controls.Wpf.Images;
using DropDownButton = Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton;

namespace Stimulsoft.Report.WpfDesign.Design
{
    [DesignTimeVisible(false)]
    public partial class StiIconSetConditionZoneControl : UserControl, IStiConditionZoneControl
    {
        #region Fields

        /// <summary>
        /// Owning editor window; ListBoxItem_Delete asks it to remove this zone's item view.
        /// </summary>
        internal StiConditionsEditorWindow conditionsWindow;

        /// <summary>
        /// Icon drop-down button opened most recently. buttons_Click, menuItemNone_Click and
        /// SetButtonChecked all act on it, so buttonsIcon_Checked must have set it before any
        /// gallery click arrives.
        /// </summary>
        private DropDownButton lastButton;

        /// <summary>
        /// Guard for the text and selection handlers. It starts true so events fired while
        /// InitializeComponent populates controls are ignored, and it is cleared as the last step
        /// of the constructor.
        /// </summary>
        private bool locked = true;

        #endregion

        #region Methods & Properties

        /// <summary>
        /// Shows the given text as the column button's header and leaves that button unchecked.
        /// </summary>
        public void SetTextColumn(string text)
        {
            this.cbColumnRun.Header = text;
            this.cbColumnRun.IsChecked = false;
        }

        public bool IsChecked { get; set; }

        /// <summary>
        /// Each label caption gets a trailing colon; the reverse button uses the localized text as
        /// is.
        /// </summary>
        private void Localize()
        {
            this.labelColumn.Text = StiLocalization.Get("PropertyMain", "Column") + ":";
            this.labelAlignment.Text = StiLocalization.Get("PropertyMain", "Alignment") + ":";
            this.labelIconSet.Text = StiLocalization.Get("PropertyMain", "IconSet") + ":";
            this.buttonReverse.Content = StiLocalization.Get("Buttons", "Reverse");
            this.labelIcon.Text = StiLocalization.Get("PropertyMain", "Icon") + ":";
            this.labelOperation.Text = StiLocalization.Get("PropertyMain", "Operation") + ":";
            this.labelType.Text = StiLocalization.Get("PropertyMain", "Type") + ":";
            this.labelValue.Text = StiLocalization.Get("PropertyMain", "Value") + ":";
        }

        /// <summary>
        /// Unchecks every toggle in the gallery before checking the chosen one. When a button is
        /// given, the "No icon" item of the last opened icon drop-down is unchecked; it is found as
        /// the first child of the Grid built in buttonsIcon_Checked, so that child order must be
        /// kept. With null, all toggles stay unchecked and the caller checks the menu item itself.
        /// </summary>
        private void SetButtonChecked(WrapPanel gallery, ToggleButton button)
        {
            foreach (ToggleButton b in gallery.Children)
            {
                b.IsChecked = false;
            }
            
            if (button != null)
            {
                button.IsChecked = true;
                if (this.lastButton != null)
                {
                    ((StiMenuItem)((Grid)this.lastButton.DropDownContent).Children[0]).IsChecked = false;
                }
            }
        }
        
        /// <summary>
        /// None and Full have no single preview image and yield null. Every other set is looked up
        /// by name among the designer's icon-set images.
        /// </summary>
        internal Image GetIconSet(StiIconSet iconSet)
        {
            switch (iconSet)
            {
                case StiIconSet.None:
                    return null;

                case StiIconSet.Full:
                    return null;

                default:
                    return StiControlsWpfImages.ToImage(StiDesignerWpfImages.IconSets.GetByName(iconSet));
            }
        }

        /// <summary>
        /// Tag keeps the icon value, which buttonsIcon_Checked and buttonReverse_Click read back,
        /// and Header shows its image. A None icon collapses the whole row panel, which is how sets
        /// with fewer than five icons hide their surplus rows.
        /// </summary>
        private static void SetIconControl(DropDownButtonBase buttonIcon, Panel panel, StiIcon icon)
        {
            buttonIcon.Tag = icon;
            buttonIcon.Header = StiWpfIconSetHelper.GetImage(icon);
            panel.Visibility = icon != StiIcon.None ? Visibility.Visible : Visibility.Collapsed;
        }

        public void ApplyIconSet(StiIconSet iconSet)
        {
            ApplyIconSet(iconSet, GetIconSet(iconSet));
        }

        /// <summary>
        /// Stores the set in the gallery button's Tag, where buttonIconSet_Checked reads it back.
        /// It then resets thresholds, types and icons, but does not refresh captions; item_Click
        /// calls CheckValues afterwards.
        /// </summary>
        public void ApplyIconSet(StiIconSet iconSet, UIElement image)
        {
            this.buttonIconSet.Tag = iconSet;
            this.buttonIconSet.Header = image;
            
            StiIcon[] icons = StiIconSetHelper.GetIconSet(iconSet);

            // Default thresholds split 100 into equal steps by icon count: 3 icons give 67 and 33,
            // 4 give 75, 50, 25. Any other count leaves the text boxes unchanged. Values left over
            // from a larger set stay in boxes that CheckValues then hides.
            if (icons.Length == 3)
            {
                this.textBoxValue1.Text = "67";
                this.textBoxValue2.Text = "33";
            }
            else if (icons.Length == 4)
            {
                this.textBoxValue1.Text = "75";
                this.textBoxValue2.Text = "50";
                this.textBoxValue3.Text = "25";
            }
            else if (icons.Length == 5)
            {
                this.textBoxValue1.Text = "80";
                this.textBoxValue2.Text = "60";
                this.textBoxValue3.Text = "40";
                this.textBoxValue4.Text = "20";
            }

            // All five type combos go back to their first entry, hidden rows included.
            this.comboBoxType1.SelectedIndex = 0;
            this.comboBoxType2.SelectedIndex = 0;
            this.comboBoxType3.SelectedIndex = 0;
            this.comboBoxType4.SelectedIndex = 0;
            this.comboBoxType5.SelectedIndex = 0;

            // Icons fill rows in order, and rows past the end of the array get None so their panel
            // collapses. For example, a 3-icon set shows rows 1 to 3 and hides rows 4 and 5.
            SetIconControl(this.buttonIcon1, this.panelItem1, icons.Length > 0 ? icons[0] : StiIcon.None);
            SetIconControl(this.buttonIcon2, this.panelItem2, icons.Length > 1 ? icons[1] : StiIcon.None);
            SetIconControl(this.buttonIcon3, this.panelItem3, icons.Length > 2 ? icons[2] : StiIcon.None);
            SetIconControl(this.buttonIcon4, this.panelItem4, icons.Length > 3 ? icons[3] : StiIcon.None);
            SetIconControl(this.buttonIcon5, this.panelItem5, icons.Length > 4 ? icons[4] : StiIcon.None);
        }

        /// <summary>
        /// Threshold n sits between row n and row n+1, so each row after the first has its caption
        /// formatted from the operator and value of the row above. The first row uses
        /// "WhenValueIs", middle rows use "WhenAnd", and the last visible row uses "When".
        /// </summary>
        private void CheckValues()
        {
            // Operator index 0 gives "<" and any other index gives "<="; each string becomes the
            // {0} argument of the caption format, with the value as {1}.
            string s1 = this.comboBoxOperation1.SelectedIndex == 0 ? "<" : "<=";
            string s2 = this.comboBoxOperation2.SelectedIndex == 0 ? "<" : "<=";
            string s3 = this.comboBoxOperation3.SelectedIndex == 0 ? "<" : "<=";
            string s4 = this.comboBoxOperation4.SelectedIndex == 0 ? "<" : "<=";

            // Threshold 3 is needed only when a fourth row exists, since it separates rows 3 and
            // 4; likewise threshold 4 follows row 5.
            this.comboBoxOperation3.Visibility = this.panelItem4.Visibility;
            this.comboBoxType3.Visibility = this.panelItem4.Visibility;
            this.textBoxValue3.Visibility = this.panelItem4.Visibility;

            this.comboBoxOperation4.Visibility = this.panelItem5.Visibility;
            this.comboBoxType4.Visibility = this.panelItem5.Visibility;
            this.textBoxValue4.Visibility = this.panelItem5.Visibility;

            // The fifth threshold would come after the last possible row, so it is always hidden.
            this.comboBoxOperation5.Visibility = Visibility.Collapsed;
            this.comboBoxType5.Visibility = Visibility.Collapsed;
            this.textBoxValue5.Visibility = Visibility.Collapsed;

            // Example: a 4-icon set has row 5 collapsed and row 4 visible. The second branch runs,
            // and row 4's caption is "When" with s3 and threshold 3.
            if (this.panelItem5.Visibility == Visibility.Visible)
            {
                this.labelItem1.Text = StiLocalization.Get("Report", "WhenValueIs");
                this.labelItem2.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), s1, this.textBoxValue1.Text);
                this.labelItem3.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), s2, this.textBoxValue2.Text);
                this.labelItem4.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), s3, this.textBoxValue3.Text);
                this.labelItem5.Text = string.Format(StiLocalization.Get("Report", "When"), s4, this.textBoxValue4.Text);
            }
            else if (this.panelItem4.Visibility == Visibility.Visible)
            {
                this.labelItem1.Text = StiLocalization.Get("Report", "WhenValueIs");
                this.labelItem2.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), s1, this.textBoxValue1.Text);
                this.labelItem3.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), s2, this.textBoxValue2.Text);
                this.labelItem4.Text = string.Format(StiLocalization.Get("Report", "When"), s3, this.textBoxValue3.Text);
            }
            else
            {
                this.labelItem1.Text = StiLocalization.Get("Report", "WhenValueIs");
                this.labelItem2.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), s1, this.textBoxValue1.Text);
                this.labelItem3.Text = string.Format(StiLocalization.Get("Report", "When"), s2, this.textBoxValue2.Text);
            }
        }

        /// <summary>
        /// Forwards deletion of this zone to the owning window, passing its item view.
        /// </summary>
        private void ListBoxItem_Delete(object sender, EventArgs e)
        {
            this.conditionsWindow.RemoveCondition(this.itemView);
        }

        #region IconGalleries
        /// <summary>
        /// Builds the icon picker the first time each icon button opens. The Grid holds the "No
        /// icon" menu item in row 0, a separator in row 1, and a wrap panel of every icon from the
        /// Full set in row 2. lastButton is recorded on every open, even when content already
        /// exists, so later clicks update the right button. The button's Tag must already hold a
        /// StiIcon, which SetIconControl provides. The checked state is taken from the current icon
        /// only at build time; later picks update it through SetButtonChecked.
        /// </summary>
        private void buttonsIcon_Checked(object sender, RoutedEventArgs e)
        {
            DropDownButton button = sender as DropDownButton;
            this.lastButton = button;

            if (button.DropDownContent == null)
            {
                StiIcon icon = (StiIcon)button.Tag;

                var panel = new Grid();

                var rowExtra = new RowDefinition();
                rowExtra.Height = new GridLength(26);

                var rowSeparator = new RowDefinition();
                rowSeparator.Height = new GridLength(4);

                var rowIcons = new RowDefinition();

                panel.RowDefinitions.Add(rowExtra);
                panel.RowDefinitions.Add(rowSeparator);
                panel.RowDefinitions.Add(rowIcons);

                // A None Tag lets menuItemNone_Click copy it straight to the icon button.
                var itemExtra = new StiMenuItem
                {
                    Tag = StiIcon.None
                };
                itemExtra.Click += menuItemNone_Click;
                itemExtra.Header = StiLocalization.Get("PropertyMain", "NoIcon");

                if (icon == StiIcon.None)
                {
                    itemExtra.IsChecked = true;
                }

                var separator = new StiHorizontalSeparator();
                separator.SetValue(Grid.RowProperty, 1);

                var gallery = new WrapPanel
                {
                    Width = 238,
                    Margin = new Thickness(4)
                };
                gallery.SetValue(Grid.RowProperty, 2);

                // Child order matters: SetButtonChecked reads Children[0] as the menu item, and
                // menuItemNone_Click reads Children[2] as the gallery.
                panel.Children.Add(itemExtra);
                panel.Children.Add(separator);
                panel.Children.Add(gallery);
                
                var icons = StiIconSetHelper.GetIconSet(StiIconSet.Full);

                foreach (StiIcon ic in icons)
                {
                    // None is skipped here because the menu item above already offers it.
                    if (ic == StiIcon.None) continue;

                    var cb = new ToggleButton
                    {
                        Width = 26,
                        Height = 28,
                        Margin = new Thickness(4),
                        IsChecked = ic == icon,
                        Tag = ic,
                        Content = StiWpfIconSetHelper.GetImage(ic)
                    };
                    cb.Click += buttons_Click;

                    gallery.Children.Add(cb);
                }

                button.DropDownContent = panel;
            }
        }

        /// <summary>
        /// Copies the chosen icon to lastButton's Tag. The header needs a new Image sharing the
        /// same source, because a WPF element can have only one parent and the gallery toggle still
        /// holds its own image. Unchecking lastButton closes the drop-down before the gallery's
        /// check marks are updated.
        /// </summary>
        private void buttons_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton item = sender as ToggleButton;

            this.lastButton.Tag = item.Tag;
            var image = new Image
            {
                Stretch = System.Windows.Media.Stretch.None,
                Width = 16,
                Height = 16,
                Source = ((Image)item.Content).Source
            };

            this.lastButton.Header = image;
            this.lastButton.IsChecked = false;

            var gallery = item.Parent as WrapPanel;
            SetButtonChecked(gallery, item);
        }

        /// <summary>
        /// Clears the header image and sets the Tag to None. The gallery is located as the third
        /// child of the menu item's parent Grid, its toggles are all unchecked, and the menu item
        /// itself is marked.
        /// </summary>
        private void menuItemNone_Click(object sender, RoutedEventArgs e)
        {
            var itemMenu = (StiMenuItem)sender;
            this.lastButton.Tag = itemMenu.Tag;
            this.lastButton.Header = null;
            this.lastButton.IsChecked = false;

            var gallery = ((Grid)itemMenu.Parent).Children[2] as WrapPanel;
            SetButtonChecked(gallery, null);
            itemMenu.IsChecked = true;
        }
        #endregion

        /// <summary>
        /// Builds the icon-set gallery once, marking the set currently stored in the button's Tag.
        /// That Tag must already hold a StiIconSet. The panel is 266 wide, and each button takes
        /// 126 plus 3 on both sides, or 132, so two sets fit per line.
        /// </summary>
        private void buttonIconSet_Checked(object sender, RoutedEventArgs e)
        {
            var iconSet = (StiIconSet)this.buttonIconSet.Tag;

            if (this.buttonIconSet.DropDownContent == null)
            {
                var gallery = new WrapPanel
                {
                    Width = 266,
                    Margin = new Thickness(2)
                };

                var items = new[] 
                { 
                    StiIconSet.ArrowsColored3,
                    StiIconSet.ArrowsGray3,
                    StiIconSet.ArrowsColored4,
                    StiIconSet.ArrowsGray4,
                    StiIconSet.ArrowsColored5,
                    StiIconSet.ArrowsGray5,
                    StiIconSet.TrafficLightsUnrimmed3,
                    StiIconSet.Flags3,
                    StiIconSet.SymbolsCircled3,
                    StiIconSet.Stars5,
                    StiIconSet.TrafficLightsRimmed3,
                    StiIconSet.TrafficLights4,
                    StiIconSet.SymbolsUncircled3,
                    StiIconSet.RedToBlack4,
                    StiIconSet.Ratings5,
                    StiIconSet.QuartersRed5,
                    StiIconSet.Quarters5,
                    StiIconSet.Ratings3,
                    StiIconSet.QuartersGreen5,
                    StiIconSet.Ratings4,
                    StiIconSet.QuartersGreenRed5,
                    StiIconSet.Squares5,
                    StiIconSet.Signs3,
                    StiIconSet.Stars3,
                    StiIconSet.Latin4
                };

                foreach (var item in items)
                {
                    var b = new StiToggleButton4
                    {
                        IsChecked = item == iconSet,
                        Tag = item,
                        Content = this.GetIconSet(item),
                        Width = 126,
                        Height = 24,
                        Margin = new Thickness(3)
                    };
                    b.Click += item_Click;

                    gallery.Children.Add(b);
                }

                this.buttonIconSet.DropDownContent = gallery;
            }
        }

        /// <summary>
        /// Applies the chosen set with its preview image and closes the drop-down. It then moves
        /// the check mark within the set gallery. CheckValues runs last so the captions and
        /// threshold visibility match the rows ApplyIconSet just showed or hid.
        /// </summary>
        private void item_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as ToggleButton;
            var iconSet = (StiIconSet)button.Tag;

            this.ApplyIconSet(iconSet, this.GetIconSet(iconSet));
            this.buttonIconSet.IsChecked = false;

            var gallery = button.Parent as WrapPanel;
            this.SetButtonChecked(gallery, button);

            this.CheckValues();
        }

        /// <summary>
        /// Mirrors the icons end to end, swapping both image and Tag, while thresholds and
        /// operators stay in place. With five rows, 1 swaps with 5 and 2 with 4, and row 3 stays.
        /// With four rows, 1 swaps with 4 and 2 with 3. With three rows, 1 swaps with 3, and row 2
        /// stays.
        /// </summary>
        private void buttonReverse_Click(object sender, RoutedEventArgs e)
        {
            if (this.panelItem5.Visibility == Visibility.Visible && this.panelItem4.Visibility == Visibility.Visible)
            {
                var image1 = (Image)this.buttonIcon1.Header;
                var image2 = (Image)this.buttonIcon2.Header;
                var image4 = (Image)this.buttonIcon4.Header;
                var image5 = (Image)this.buttonIcon5.Header;

                var tag1 = this.buttonIcon1.Tag;
                var tag2 = this.buttonIcon2.Tag;
                var tag4 = this.buttonIcon4.Tag;
                var tag5 = this.buttonIcon5.Tag;

                this.buttonIcon1.Header = image5;
                this.buttonIcon2.Header = image4;
                this.buttonIcon4.Header = image2;
                this.buttonIcon5.Header = image1;

                this.buttonIcon1.Tag = tag5;
                this.buttonIcon2.Tag = tag4;
                this.buttonIcon4.Tag = tag2;
                this.buttonIcon5.Tag = tag1;
            }
            else if (this.panelItem5.Visibility == Visibility.Collapsed && this.panelItem4.Visibility == Visibility.Visible)
            {
                var image1 = (Image)this.buttonIcon1.Header;
                var image2 = (Image)this.buttonIcon2.Header;
                var image3 = (Image)this.buttonIcon3.Header;
                var image4 = (Image)this.buttonIcon4.Header;

                var tag1 = this.buttonIcon1.Tag;
                var tag2 = this.buttonIcon2.Tag;
                var tag3 = this.buttonIcon3.Tag;
                var tag4 = this.buttonIcon4.Tag;

                this.buttonIcon1.Header = image4;
                this.buttonIcon2.Header = image3;
                this.buttonIcon3.Header = image2;
                this.buttonIcon4.Header = image1;

                this.buttonIcon1.Tag = tag4;
                this.buttonIcon2.Tag = tag3;
                this.buttonIcon3.Tag = tag2;
                this.buttonIcon4.Tag = tag1;
            }
            else if (this.panelItem5.Visibility == Visibility.Collapsed && this.panelItem4.Visibility == Visibility.Collapsed)
            {
                var image1 = (Image)this.buttonIcon1.Header;
                var image3 = (Image)this.buttonIcon3.Header;

                var tag1 = this.buttonIcon1.Tag;
                var tag3 = this.buttonIcon3.Tag;

                this.buttonIcon1.Header = image3;
                this.buttonIcon3.Header = image1;

                this.buttonIcon1.Tag = tag3;
                this.buttonIcon3.Tag = tag1;
            }
        }

        /// <summary>
        /// Skipped during construction. Otherwise locked is set while CheckValues runs, so change
        /// events raised during that update return at once instead of re-entering.
        /// </summary>
        private void textBoxValue1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.locked)
                return;

            this.locked = true;
            this.CheckValues();
            this.locked = false;
        }

        /// <summary>
        /// Same guard as the text handler, so operator changes refresh the captions that embed
        /// "&lt;" or "&lt;=".
        /// </summary>
        private void comboBoxOperation1_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.locked)
                return;

            this.locked = true;
            this.CheckValues();
            this.locked = false;
        }
        #endregion

        #region c-tor

        /// <summary>
        /// In design mode it returns right after InitializeComponent, leaving locked true so the
        /// change handlers never run. Both itemView and treeView get this control as their Tag, so
        /// code holding either element can reach the zone. locked is cleared last, after the header
        /// and localized captions are set, so those assignments cannot trigger CheckValues.
        /// </summary>
        public StiIconSetConditionZoneControl(StiConditionsEditorWindow conditionsWindow)
        {
            InitializeComponent();

            //for correct Visual Studio Designer work
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Content = null;

            this.itemView.Tag = this;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);

            this.conditionsWindow = conditionsWindow;
            this.cbColumnRun.Header = string.Empty;
            this.Localize();
            this.treeView.Tag = this;
            this.locked = false;
        }
        #endregion
    }
}
