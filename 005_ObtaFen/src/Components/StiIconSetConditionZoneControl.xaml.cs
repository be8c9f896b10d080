/*
 * A WPF editor panel for one icon-set condition: the user picks a data column, a content
 * alignment, an icon set and up to five icon rows, each row holding an operation, a value type and
 * a threshold. ApplyIconSet loads a set's icons into the rows, hides unused rows and fills default
 * thresholds; CheckValues then rewrites each row's caption from the neighbouring row's operation
 * and value; Save reads everything back into a StiIconSetCondition. The icon-set, per-row icon and
 * column drop-downs are built lazily the first time they open. The shared `locked` flag stays true
 * until construction ends, so input handlers don't refresh captions while the control is being set
 * up.
 */
namespace ObtaFen.Components
{
    #region Using
    using Stimulsoft.Report.Components;
    using ObtaFen.Images;
    using ObtaFen.Dictionary;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Controls.Wpf.Images;
    using Stimulsoft.Report.Wpf;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Stimulsoft.Base.Localization;
    using System.ComponentModel;
    using Stimulsoft.Base;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report;
    using System;
    using ContentAlignment = System.Drawing.ContentAlignment;
using DropDownButton = Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton;
    #endregion

    [DesignTimeVisible(false)]
    public partial class StiIconSetConditionZoneControl : UserControl, IStiConditionZoneControl
    {
        #region Properts
        /// <summary>
        /// Owning editor window. Save asks it to read each row, and the column drop-down uses its
        /// data builder, report and double-click handler. It stays null in design mode because the
        /// constructor returns before assigning it.
        /// </summary>
        internal StiConditionsEditorWindow conditionsWindow;
        #endregion

        #region Variables
        /// <summary>
        /// Per-row icon drop-down opened most recently. Buttons_Click and MenuItemNone_Click write
        /// the chosen icon into it, and SetButtonChecked unchecks its "no icon" item. It is null
        /// until the first icon drop-down opens.
        /// </summary>
        DropDownButton lastButton;
        /// <summary>
        /// Starts true so that text and selection events raised during InitializeComponent and
        /// Localize don't call CheckValues. The handlers also set it while CheckValues runs, so
        /// changes made inside that call don't re-enter it.
        /// </summary>
        bool locked = true;
        #endregion

        public StiIconSetConditionZoneControl(StiConditionsEditorWindow conditionsWindow)
        {
            this.InitializeComponent();
            // In the designer this returns early, so conditionsWindow stays null and locked stays
            // true, and the handlers never refresh captions.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.conditionsWindow = conditionsWindow;
            // Gives Header a non-null string, which Save and the column drop-down call ToString
            // on, until SetTextColumn supplies a column name.
            this.dropDownButtonColumnRun.Header = string.Empty;
            this.Localize();
            // Unlocking only as the last step means the text and operation handlers react only
            // once the control is fully initialised.
            this.locked = false;
        }


        #region Methods
        /// <summary>
        /// Shows the chosen column as the drop-down header and closes the drop-down by unchecking
        /// it. Save later reads this header back as the column name.
        /// </summary>
        public void SetTextColumn(string text)
        {
            this.dropDownButtonColumnRun.Header = text;
            this.dropDownButtonColumnRun.IsChecked = false;
        }

        /// <summary>
        /// Expects ApplyIconSet to have stored an StiIconSet in buttonIconSet.Tag, because that
        /// value is unboxed straight from the Tag.
        /// </summary>
        public StiBaseCondition Save()
        {
            StiIconSet iconSet = (StiIconSet)this.buttonIconSet.Tag;

            // MiddleLeft is kept when no alignment is selected or the text matches none of the
            // nine names. The match is against localized text, so the combo box must hold strings
            // from the same StiLocalization entries. For example, the localized
            // "ContentAlignmentBottomRight" text yields BottomRight.
            ContentAlignment alignment = ContentAlignment.MiddleLeft;
            string text = this.comboBoxAlignment.SelectedValue as string;
            if (text == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"))
                alignment = ContentAlignment.TopLeft;
            else if (text == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"))
                alignment = ContentAlignment.TopCenter;
            else if (text == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"))
                alignment = ContentAlignment.TopRight;
            else if (text == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"))
                alignment = ContentAlignment.MiddleLeft;
            else if (text == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"))
                alignment = ContentAlignment.MiddleCenter;
            else if (text == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"))
                alignment = ContentAlignment.MiddleRight;
            else if (text == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"))
                alignment = ContentAlignment.BottomLeft;
            else if (text == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"))
                alignment = ContentAlignment.BottomCenter;
            else if (text == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"))
                alignment = ContentAlignment.BottomRight;

            // Each row passes its panel, icon button, operation, type and value controls to the
            // window's helper, which builds the StiIconSetItem. All five rows are read, whatever
            // their visibility.
            StiIconSetItem item1 = this.conditionsWindow.GetItemFromIconSetControl(this.panelItem1, this.buttonIcon1, this.comboBoxOperation1, this.comboBoxType1, this.textBoxValue1);
            StiIconSetItem item2 = this.conditionsWindow.GetItemFromIconSetControl(this.panelItem2, this.buttonIcon2, this.comboBoxOperation2, this.comboBoxType2, this.textBoxValue2);
            StiIconSetItem item3 = this.conditionsWindow.GetItemFromIconSetControl(this.panelItem3, this.buttonIcon3, this.comboBoxOperation3, this.comboBoxType3, this.textBoxValue3);
            StiIconSetItem item4 = this.conditionsWindow.GetItemFromIconSetControl(this.panelItem4, this.buttonIcon4, this.comboBoxOperation4, this.comboBoxType4, this.textBoxValue4);
            StiIconSetItem item5 = this.conditionsWindow.GetItemFromIconSetControl(this.panelItem5, this.buttonIcon5, this.comboBoxOperation5, this.comboBoxType5, this.textBoxValue5);

            // The NoColumn placeholder is turned into an empty column name, so the condition
            // stores no column in that case.
            var columnText = this.dropDownButtonColumnRun.Header.ToString();
            if (columnText == StiCloudDataBuilderEx.NoColumn)
                columnText = string.Empty;

            // The control's own Tag is copied onto the new condition.
            var condition = new StiIconSetCondition(columnText, iconSet, alignment, item1, item2, item3, item4, item5) { Tag = this.Tag };
            return condition;
        }

        /// <summary>
        /// Replace strips every colon from the localized captions, so "Column:" is shown as
        /// "Column".
        /// </summary>
        private void Localize()
        {
            this.labelColumn.Text = StiLocalization.Get("PropertyMain", "Column").Replace(":", "");
            this.labelAlignment.Text = StiLocalization.Get("PropertyMain", "Alignment").Replace(":", "");
            this.labelIconSet.Text = StiLocalization.Get("PropertyMain", "IconSet").Replace(":", "");

            this.buttonReverse.Content = StiLocalization.Get("Buttons", "Reverse");

            this.labelIcon.Text = StiLocalization.Get("PropertyMain", "Icon").Replace(":", "");
            this.labelOperation.Text = StiLocalization.Get("PropertyMain", "Operation").Replace(":", "");
            this.labelType.Text = StiLocalization.Get("PropertyMain", "Type").Replace(":", "");
            this.labelValue.Text = StiLocalization.Get("PropertyMain", "Value").Replace(":", "");

            this.LocalizeType(this.comboBoxType1);
            this.LocalizeType(this.comboBoxType2);
            this.LocalizeType(this.comboBoxType3);
            this.LocalizeType(this.comboBoxType4);
            this.LocalizeType(this.comboBoxType5);
        }

        /// <summary>
        /// Clearing first keeps repeated calls from duplicating entries. Index 0 is Percentage and
        /// index 1 is Value, and ApplyIconSet relies on index 0 when it defaults every row to
        /// percentages.
        /// </summary>
        private void LocalizeType(StiComboBox comboBox)
        {
            comboBox.Items.Clear();
            comboBox.Items.Add(StiLocalization.Get("FormFormatEditor", "Percentage"));
            comboBox.Items.Add(StiLocalization.Get("PropertyMain", "Value"));
        }

        /// <summary>
        /// Makes the gallery act like a radio group: every toggle is unchecked, then only the
        /// picked one is checked. The foreach casts each child, so the galleries may only contain
        /// ToggleButtons. When a button is picked, the "no icon" item at child 0 of lastButton's
        /// drop-down grid is also unchecked. A null button just clears the gallery.
        /// </summary>
        private void SetButtonChecked(WrapPanel gallery, ToggleButton button)
        {
            foreach (ToggleButton item in gallery.Children)
            {
                item.IsChecked = false;
            }
            if (button != null)
            {
                button.IsChecked = true;
                if (lastButton != null)
                    ((StiMenuItem)((Grid)lastButton.DropDownContent).Children[0]).IsChecked = false;
            }
        }

        /// <summary>
        /// None and Full have no preview picture and return null. Any other set is looked up in the
        /// designer's icon-set images by its enum name and converted to a WPF Image.
        /// </summary>
        internal Image GetIconSet(StiIconSet iconSet)
        {
            if (iconSet == StiIconSet.None) return null;
            if (iconSet == StiIconSet.Full) return null;
            return StiControlsWpfImages.ToImage(StiDesignerWpfImages.IconSets.GetByName(iconSet.ToString()));
        }

        /// <summary>
        /// The icon is kept in Tag so that Save's row reader and ButtonReverse can use it. A None
        /// icon collapses the row's panel, and that panel visibility is what CheckValues and
        /// ButtonReverse use to count rows.
        /// </summary>
        private static void SetIconControl(DropDownButtonBase buttonIcon, Panel panel, StiIcon icon)
        {
            buttonIcon.Tag = icon;
            buttonIcon.Header = StiWpfIconSetHelper.GetImage(icon);
            panel.Visibility = icon == StiIcon.None ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Convenience overload that supplies the set's own preview image.
        /// </summary>
        public void ApplyIconSet(StiIconSet iconSet)
        {
            this.ApplyIconSet(iconSet, this.GetIconSet(iconSet));
        }

        /// <summary>
        /// The number of icons in the set chooses evenly spaced percentage thresholds. For example,
        /// 4 icons give 75, 50 and 25. Value boxes beyond that count keep their old text: moving
        /// from a 5-icon set to a 3-icon set leaves boxes 3 and 4 at "40" and "20", and CheckValues
        /// hides them.
        /// </summary>
        public void ApplyIconSet(StiIconSet iconSet, UIElement image)
        {
            this.buttonIconSet.Tag = iconSet;
            this.buttonIconSet.Header = image;

            StiIcon[] icons = StiIconSetHelper.GetIconSet(iconSet);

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

            // Every row is reset to index 0 (Percentage) to match the percentage defaults above.
            // This relies on LocalizeType having filled the combo boxes in the constructor.
            this.comboBoxType1.SelectedIndex = 0;
            this.comboBoxType2.SelectedIndex = 0;
            this.comboBoxType3.SelectedIndex = 0;
            this.comboBoxType4.SelectedIndex = 0;
            this.comboBoxType5.SelectedIndex = 0;

            // Rows past the icon count receive None, which collapses them. With 3 icons, rows 4
            // and 5 are hidden.
            SetIconControl(this.buttonIcon1, this.panelItem1, icons.Length >= 1 ? icons[0] : StiIcon.None);
            SetIconControl(this.buttonIcon2, this.panelItem2, icons.Length >= 2 ? icons[1] : StiIcon.None);
            SetIconControl(this.buttonIcon3, this.panelItem3, icons.Length >= 3 ? icons[2] : StiIcon.None);
            SetIconControl(this.buttonIcon4, this.panelItem4, icons.Length >= 4 ? icons[3] : StiIcon.None);
            SetIconControl(this.buttonIcon5, this.panelItem5, icons.Length >= 5 ? icons[4] : StiIcon.None);
        }

        /// <summary>
        /// Row N's caption is built from row N-1's operation and threshold. The last visible row
        /// therefore needs no inputs of its own, and row 5's inputs are always hidden. Operation
        /// index 0 maps to "&lt;"; any other index maps to "&lt;=".
        /// </summary>
        private void CheckValues()
        {
            var op1 = this.comboBoxOperation1.SelectedIndex == 0 ? "<" : "<=";
            var op2 = this.comboBoxOperation2.SelectedIndex == 0 ? "<" : "<=";
            var op3 = this.comboBoxOperation3.SelectedIndex == 0 ? "<" : "<=";
            var op4 = this.comboBoxOperation4.SelectedIndex == 0 ? "<" : "<=";

            // Row 3's inputs are shown only when row 4 exists, and row 4's inputs only when row 5
            // exists. For example, with 3 rows, row 3's operation, type and value are hidden and
            // its caption uses op2 and textBoxValue2.
            this.comboBoxOperation3.Visibility = this.panelItem4.Visibility;
            this.comboBoxType3.Visibility = this.panelItem4.Visibility;
            this.textBoxValue3.Visibility = this.panelItem4.Visibility;

            this.comboBoxOperation4.Visibility = this.panelItem5.Visibility;
            this.comboBoxType4.Visibility = this.panelItem5.Visibility;
            this.textBoxValue4.Visibility = this.panelItem5.Visibility;

            this.comboBoxOperation5.Visibility = Visibility.Collapsed;
            this.comboBoxType5.Visibility = Visibility.Collapsed;
            this.textBoxValue5.Visibility = Visibility.Collapsed;

            // The first row always gets the fixed "WhenValueIs" text. Middle rows use the
            // "WhenAnd" format and the last visible row uses "When", each given the previous row's
            // operator and threshold as format arguments.
            if (this.panelItem5.Visibility == Visibility.Visible)
            {
                this.labelItem1.Text = StiLocalization.Get("Report", "WhenValueIs");
                this.labelItem2.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), op1, this.textBoxValue1.Text);
                this.labelItem3.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), op2, this.textBoxValue2.Text);
                this.labelItem4.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), op3, this.textBoxValue3.Text);
                this.labelItem5.Text = string.Format(StiLocalization.Get("Report", "When"), op4, this.textBoxValue4.Text);
            }
            else if (this.panelItem4.Visibility == Visibility.Visible)
            {
                this.labelItem1.Text = StiLocalization.Get("Report", "WhenValueIs");
                this.labelItem2.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), op1, this.textBoxValue1.Text);
                this.labelItem3.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), op2, this.textBoxValue2.Text);
                this.labelItem4.Text = string.Format(StiLocalization.Get("Report", "When"), op3, this.textBoxValue3.Text);
            }
            else
            {
                this.labelItem1.Text = StiLocalization.Get("Report", "WhenValueIs");
                this.labelItem2.Text = string.Format(StiLocalization.Get("Report", "WhenAnd"), op1, this.textBoxValue1.Text);
                this.labelItem3.Text = string.Format(StiLocalization.Get("Report", "When"), op2, this.textBoxValue2.Text);
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// One handler is shared by all five icon buttons. It records the sender as lastButton
        /// first, so the click handlers know which row to update, and builds the menu only on the
        /// first open; later opens reuse it.
        /// </summary>
        private void ButtonsIcon_Checked(object sender, RoutedEventArgs e)
        {
            var buttonIcon = sender as DropDownButton;
            this.lastButton = buttonIcon;

            if (buttonIcon.DropDownContent == null)
            {
                // The Tag holds the StiIcon that SetIconControl or an earlier pick stored, and it
                // marks the current choice in the new menu.
                var curStiIcon = (StiIcon)buttonIcon.Tag;

                var gridMenu = new Grid();
                // The grid has an auto row for "no icon", a 4-pixel row for the separator and a
                // star row for the gallery. The children must be added in the order 0, 1, 2,
                // because SetButtonChecked reads Children[0] and MenuItemNone_Click reads
                // Children[2].
                gridMenu.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
                gridMenu.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(4) });
                gridMenu.RowDefinitions.Add(new RowDefinition());

                var itemNone = new StiMenuItem() { Margin = new Thickness(4), Tag = StiIcon.None };
                itemNone.Click += MenuItemNone_Click;
                itemNone.Header = StiLocalization.Get("PropertyMain", "NoIcon");
                if (curStiIcon == StiIcon.None) itemNone.IsChecked = true;

                var hSeparator = new StiHorizontalSeparator();
                hSeparator.SetValue(Grid.RowProperty, 1);

                var panelMenu = new WrapPanel() { Width = 238, Margin = new Thickness(4) };
                panelMenu.SetValue(Grid.RowProperty, 2);

                gridMenu.Children.Add(itemNone);
                gridMenu.Children.Add(hSeparator);
                gridMenu.Children.Add(panelMenu);

                // The gallery lists every icon of the Full set except None. With a panel width of
                // 238 and 30-pixel buttons (26 plus 2+2 margin), seven icons fit on each line.
                var iconSet = StiIconSetHelper.GetIconSet(StiIconSet.Full);
                foreach (var stiIcon in iconSet)
                {
                    if (stiIcon != StiIcon.None)
                    {
                        var toggleButton = new StiToggleButton2()
                        {
                            Width = 26,
                            Height = 26,
                            Margin = new Thickness(2),
                            IsChecked = stiIcon == curStiIcon,
                            Tag = stiIcon,
                            Content = StiWpfIconSetHelper.GetImage(stiIcon)
                        };
                        toggleButton.Click += Buttons_Click;
                        panelMenu.Children.Add(toggleButton);
                    }
                }

                buttonIcon.DropDownContent = gridMenu;
            }
        }

        /// <summary>
        /// Copies the picked icon into lastButton as a new 16x16 image built from the gallery
        /// button's image source, so the toggle's Content must be an Image. Unchecking lastButton
        /// closes the drop-down. The row's panel visibility is not changed here.
        /// </summary>
        private void Buttons_Click(object sender, RoutedEventArgs e)
        {
            var toggleButton = sender as ToggleButton;
            this.lastButton.Tag = toggleButton.Tag;
            this.lastButton.Header = new System.Windows.Controls.Image
            {
                Width = 16,
                Height = 16,
                Stretch = System.Windows.Media.Stretch.Uniform,
                Source = ((System.Windows.Controls.Image)toggleButton.Content).Source
            };
            this.lastButton.IsChecked = false;
            this.SetButtonChecked((WrapPanel)toggleButton.Parent, toggleButton);
        }

        /// <summary>
        /// Choosing "no icon" stores None and removes the header image but leaves the row visible,
        /// because SetIconControl is not called. The gallery at grid child 2 is cleared, and the
        /// menu item marks itself as checked.
        /// </summary>
        private void MenuItemNone_Click(object sender, RoutedEventArgs e)
        {
            var menuItem = (StiMenuItem)sender;
            this.lastButton.Tag = menuItem.Tag;
            this.lastButton.Header = null;
            this.lastButton.IsChecked = false;
            this.SetButtonChecked((WrapPanel)((Grid)menuItem.Parent).Children[2], null);
            menuItem.IsChecked = true;
        }

        /// <summary>
        /// Built once, on the first open. Twenty-five sets are offered in a 266-pixel panel; with
        /// 130-pixel buttons (126 plus 2+2 margin), two fit on each line. The set currently in
        /// buttonIconSet.Tag starts checked.
        /// </summary>
        private void ButtonIconSet_Checked(object sender, RoutedEventArgs e)
        {
            var iconSet = (StiIconSet)this.buttonIconSet.Tag;
            if (this.buttonIconSet.DropDownContent == null)
            {
                var panel = new WrapPanel();
                panel.Width = 266;
                panel.Margin = new Thickness(4);

                var iconSets = new StiIconSet[] {
                    StiIconSet.ArrowsColored3, StiIconSet.ArrowsGray3, 
                    StiIconSet.ArrowsColored4, StiIconSet.ArrowsGray4, 
                    StiIconSet.ArrowsColored5, StiIconSet.ArrowsGray5, 
                    StiIconSet.Triangles3, StiIconSet.Flags3, 
                    StiIconSet.SymbolsUncircled3, StiIconSet.SymbolsCircled3, 
                    StiIconSet.TrafficLightsUnrimmed3, StiIconSet.TrafficLightsRimmed3, StiIconSet.TrafficLights4, 
                    StiIconSet.Signs3, StiIconSet.RedToBlack4, 
                    StiIconSet.Ratings3, StiIconSet.Quarters5, StiIconSet.Ratings4, StiIconSet.QuartersGreen5, 
                    StiIconSet.Ratings5, StiIconSet.QuartersRed5, 
                    StiIconSet.Stars3, StiIconSet.Squares5, StiIconSet.Stars5, StiIconSet.Latin4 };

                foreach (var curIconSet in iconSets)
                {
                    var toggleButton = new StiToggleButton2()
                    {
                        IsChecked = curIconSet == iconSet,
                        Tag = curIconSet,
                        Content = this.GetIconSet(curIconSet),
                        Width = 126,
                        Height = 24,
                        Margin = new Thickness(2)
                    };
                    toggleButton.Click += this.Item_Click;
                    panel.Children.Add(toggleButton);
                }

                this.buttonIconSet.DropDownContent = panel;
            }
        }

        /// <summary>
        /// Choosing a set reloads the rows, closes the drop-down, marks the choice in the gallery
        /// and then calls CheckValues directly. That call updates captions and input visibility for
        /// the new row count whatever the value of locked.
        /// </summary>
        private void Item_Click(object sender, RoutedEventArgs e)
        {
            var toggleButton = sender as ToggleButton;
            StiIconSet iconSet = (StiIconSet)toggleButton.Tag;
            this.ApplyIconSet(iconSet, this.GetIconSet(iconSet));
            this.buttonIconSet.IsChecked = false;
            this.SetButtonChecked((WrapPanel)toggleButton.Parent, toggleButton);
            this.CheckValues();
        }

        /// <summary>
        /// Mirrors the icons of the visible rows by swapping both Header and Tag, leaving the
        /// middle row in place. With 5 rows, 1↔5 and 2↔4; with 4 rows, 1↔4 and 2↔3; with 3 rows,
        /// 1↔3. Thresholds and operations stay where they are.
        /// </summary>
        private void ButtonReverse_Click(object sender, RoutedEventArgs e)
        {
            if (this.panelItem5.Visibility == Visibility.Visible && this.panelItem4.Visibility == Visibility.Visible)
            {
                var image1 = (Image)buttonIcon1.Header;
                var image2 = (Image)buttonIcon2.Header;
                var image4 = (Image)buttonIcon4.Header;
                var image5 = (Image)buttonIcon5.Header;

                var tag1 = buttonIcon1.Tag;
                var tag2 = buttonIcon2.Tag;
                var tag4 = buttonIcon4.Tag;
                var tag5 = buttonIcon5.Tag;

                buttonIcon1.Header = image5;
                buttonIcon2.Header = image4;
                buttonIcon4.Header = image2;
                buttonIcon5.Header = image1;

                buttonIcon1.Tag = tag5;
                buttonIcon2.Tag = tag4;
                buttonIcon4.Tag = tag2;
                buttonIcon5.Tag = tag1;
            }
            else if (this.panelItem5.Visibility == Visibility.Collapsed && this.panelItem4.Visibility == Visibility.Visible)
            {
                var image1 = (Image)buttonIcon1.Header;
                var image2 = (Image)buttonIcon2.Header;
                var image3 = (Image)buttonIcon3.Header;
                var image4 = (Image)buttonIcon4.Header;

                var tag1 = buttonIcon1.Tag;
                var tag2 = buttonIcon2.Tag;
                var tag3 = buttonIcon3.Tag;
                var tag4 = buttonIcon4.Tag;

                buttonIcon1.Header = image4;
                buttonIcon2.Header = image3;
                buttonIcon3.Header = image2;
                buttonIcon4.Header = image1;

                buttonIcon1.Tag = tag4;
                buttonIcon2.Tag = tag3;
                buttonIcon3.Tag = tag2;
                buttonIcon4.Tag = tag1;
            }
            else if (this.panelItem5.Visibility == Visibility.Collapsed && this.panelItem4.Visibility == Visibility.Collapsed)
            {
                var image1 = (Image)buttonIcon1.Header;
                var image3 = (Image)buttonIcon3.Header;

                var tag1 = buttonIcon1.Tag;
                var tag3 = buttonIcon3.Tag;

                buttonIcon1.Header = image3;
                buttonIcon3.Header = image1;

                buttonIcon1.Tag = tag3;
                buttonIcon3.Tag = tag1;
            }
        }

        /// <summary>
        /// Text edits refresh the captions only while unlocked. Setting locked around CheckValues
        /// blocks re-entry from changes made during that call.
        /// </summary>
        private void TextBoxValue1_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!this.locked)
            {
                this.locked = true;
                this.CheckValues();
                this.locked = false;
            }
        }

        /// <summary>
        /// Operation changes are guarded by the same lock as text edits before the captions are
        /// rebuilt.
        /// </summary>
        private void ComboBoxOperation1_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.locked)
            {
                this.locked = true;
                this.CheckValues();
                this.locked = false;
            }
        }

        /// <summary>
        /// Unsubscribing first means the column tree is built only on the first open and reused
        /// afterwards.
        /// </summary>
        private void DropDownButtonColumnRun_ColumnRunOpened(object sender, RoutedEventArgs e)
        {
            this.dropDownButtonColumnRun.Opened -= this.DropDownButtonColumnRun_ColumnRunOpened;

            var treeView = new StiTreeView()
            {
                Width = 250,
                Height = 300,
                BorderThickness = new Thickness(0)
            };
            // The tree's Tag holds this control and is available to the window's shared
            // double-click handler attached below.
            treeView.Tag = this;

            // The current header text is passed to the window's data builder together with the
            // report when filling the tree.
            this.conditionsWindow.dataBuilder.BuildTreeView(this.conditionsWindow.report, treeView, this.dropDownButtonColumnRun.Header.ToString());
            treeView.MouseDoubleClick += this.conditionsWindow.TreeView_MouseDoubleClick;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeView);

            this.dropDownButtonColumnRun.DropDownContent = treeView;
        }
        #endregion
    }
}
