/*
 * A WPF control that edits one icon-set condition inside the conditions editor window: the user
 * picks a data column from a tree, an icon set, an alignment and up to five icon rows with
 * thresholds, and Save turns that state into a StiIconSetCondition. Choosing a set goes through
 * ApplyIconSet, which fills in default thresholds and shows or collapses rows by how many icons
 * the set has. CheckValues then rewrites the row captions and hides the threshold editors of the
 * last visible row. The per-row icon drop-downs share lastButton, which buttonsIcon_Checked sets
 * and the click handlers write to, and the locked flag keeps change events from re-entering
 * CheckValues.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System.ComponentModel;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Images;
using ContentAlignment = System.Drawing.ContentAlignment;
using DropDownButton = Stimulsoft.Report.Wpf.ControlsV2.DropDownButton;

namespace ObtaFen.Components
{
    [DesignTimeVisible(false)]
    public partial class StiCloudIconSetConditionZoneControl : UserControl, IStiConditionZoneControl
    {
        #region Class Members

        /// <summary>
        /// Parent window.
        /// </summary>
        internal StiCloudConditionsEditorWindow conditionsWindow;

        /// <summary>
        /// The last pressed button.
        /// </summary>
        private DropDownButton lastButton = null;

        /// <summary>
        /// Set while CheckValues runs from a change handler, and during construction, so that text
        /// and selection events do not start another CheckValues call.
        /// </summary>
        private bool locked = false;

        #endregion


        #region Constructor
        /// <summary>
        /// Keeps the owning window, which Save and the column drop-down need to build items and the
        /// data tree.
        /// </summary>
        public StiCloudIconSetConditionZoneControl(StiCloudConditionsEditorWindow conditionsWindow)
        {
            // Raised before InitializeComponent so that change events fired while the XAML loads
            // do not run CheckValues against a half-built control.
            this.locked = true;
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.conditionsWindow = conditionsWindow;

            // An empty header means no column is chosen until SetTextColumn is called, and Save
            // reads this header back as the column name.
            this.cbColumnRun.Header = string.Empty;
            this.Localize();
            this.locked = false;
        }
        #endregion

        /// <summary>
        /// Stores the chosen column name in the drop-down header, which Save later reads, and
        /// clears the button's checked state.
        /// </summary>
        public void SetTextColumn(string text)
        {
            this.cbColumnRun.Header = text;
            this.cbColumnRun.IsChecked = false;
        }

        /// <summary>
        /// Needs buttonIconSet.Tag to already hold a StiIconSet, which ApplyIconSet provides; the
        /// unboxing cast on the next line fails otherwise.
        /// </summary>
        public StiBaseCondition Save()
        {
            StiIconSet iconSet = (StiIconSet)this.buttonIconSet.Tag;
            // Stays MiddleLeft when the combo value matches none of the nine localized names, for
            // example when nothing is selected or the value is not a string.
            ContentAlignment horAlignment = ContentAlignment.MiddleLeft;
            // Alignment is matched by its localized display text, so the combo items must be
            // exactly the strings StiLocalization returns for these keys.
            var retVal = this.comboBoxAlignment.SelectedValue as string;
            if (retVal == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"))
                horAlignment = ContentAlignment.TopLeft;
            else if (retVal == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"))
                horAlignment = ContentAlignment.TopCenter;
            else if (retVal == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"))
                horAlignment = ContentAlignment.TopRight;
            else if (retVal == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"))
                horAlignment = ContentAlignment.MiddleLeft;
            else if (retVal == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"))
                horAlignment = ContentAlignment.MiddleCenter;
            else if (retVal == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"))
                horAlignment = ContentAlignment.MiddleRight;
            else if (retVal == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"))
                horAlignment = ContentAlignment.BottomLeft;
            else if (retVal == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"))
                horAlignment = ContentAlignment.BottomCenter;
            else if (retVal == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"))
                horAlignment = ContentAlignment.BottomRight;

            // Each row's panel, icon button, operation, type and value controls go to the window,
            // which builds the item. Row 5 is always passed, even when collapsed, and how a hidden
            // row is handled is decided by GetItemFromIconSetControl.
            StiIconSetItem condition1;
            condition1 = conditionsWindow.GetItemFromIconSetControl(this.panelItem1,
                this.buttonIcon1,
                this.comboBoxOperation1,
                this.comboBoxType1,
                this.textBoxValue1);

            StiIconSetItem condition2 = conditionsWindow.GetItemFromIconSetControl(this.panelItem2,
                this.buttonIcon2,
                this.comboBoxOperation2,
                this.comboBoxType2,
                this.textBoxValue2);

            StiIconSetItem condition3 = conditionsWindow.GetItemFromIconSetControl(this.panelItem3,
                this.buttonIcon3,
                this.comboBoxOperation3,
                this.comboBoxType3,
                this.textBoxValue3);

            StiIconSetItem condition4 = conditionsWindow.GetItemFromIconSetControl(this.panelItem4,
                this.buttonIcon4,
                this.comboBoxOperation4,
                this.comboBoxType4,
                this.textBoxValue4);

            StiIconSetItem condition5 = conditionsWindow.GetItemFromIconSetControl(this.panelItem5,
                this.buttonIcon5,
                this.comboBoxOperation5,
                this.comboBoxType5,
                this.textBoxValue5);

            // The column is the header text, and the data builder's NoColumn placeholder is mapped
            // to an empty string so the condition gets no column.
            string column = this.cbColumnRun.Header.ToString();

            if (column == Dictionary.StiCloudDataBuilderEx.NoColumn)
                column = string.Empty;

            StiIconSetCondition retObject = new StiIconSetCondition(column, iconSet, horAlignment, condition1, condition2, condition3, condition4, condition5);
            // Whatever the caller stored in the control's Tag is carried over to the returned
            // condition.
            retObject.Tag = this.Tag;

            return retObject;
        }

        /// <summary>
        /// Label texts are taken from localization with any colon stripped, so "Column:" becomes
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
        }

        #region IconSet
        /// <summary>
        /// Checks state of the specifed toggle buttons and set the state of the others toggle buttons into unchecked.
        /// </summary>
        private void SetButtonChecked(WrapPanel gallery, ToggleButton button)
        {
            // Every child of the gallery is cast to ToggleButton and unchecked first, so at most
            // one stays checked afterwards.
            foreach (ToggleButton styleButton in gallery.Children)
                styleButton.IsChecked = false;

            // A null button means no gallery icon is selected, which is the path
            // menuItemNone_Click takes.
            if (button != null)
            {
                button.IsChecked = true;
                // Choosing a gallery icon also unchecks the "no icon" menu item, which is child 0
                // of the Grid that buttonsIcon_Checked builds as the drop-down content of
                // lastButton.
                if (lastButton != null)
                    ((StiMenuItem)(((Grid)lastButton.DropDownContent).Children[0])).IsChecked = false;
            }
        }

        /// <summary>
        /// Returns no preview for None and Full, and looks up every other set by name among the
        /// designer images.
        /// </summary>
        internal Image GetIconSet(StiIconSet iconSet)
        {
            if (iconSet == StiIconSet.None)
                return null;

            else if (iconSet == StiIconSet.Full)
                return null;

            else
                return StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.IconSets.GetByName(iconSet));
        }

        /// <summary>
        /// The icon goes into the button's Tag, where Save and buttonReverse_Click read it. A None
        /// icon collapses the whole row, so the number of visible rows follows the number of icons
        /// in the set.
        /// </summary>
        private static void SetIconControl(DropDownButton buttonIcon, Panel panel, StiIcon icon)
        {
            buttonIcon.Tag = icon;
            Image image = StiWpfIconSetHelper.GetImage(icon);
            buttonIcon.Header = image;

            if (icon == StiIcon.None)
                panel.Visibility = Visibility.Collapsed;

            else
                panel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same as the two-argument overload, with the preview image looked up through GetIconSet.
        /// </summary>
        public void ApplyIconSet(StiIconSet iconSet)
        {
            ApplyIconSet(iconSet, GetIconSet(iconSet));
        }

        /// <summary>
        /// The set is kept in buttonIconSet.Tag for Save and for pre-checking the set gallery. This
        /// method does not refresh captions, so callers run CheckValues afterwards, as item_Click
        /// does.
        /// </summary>
        public void ApplyIconSet(StiIconSet iconSet, UIElement image)
        {
            buttonIconSet.Tag = iconSet;
            buttonIconSet.Header = image;

            // Default thresholds split 100 evenly by icon count: 3 icons give 67 and 33, 4 give
            // 75/50/25, and 5 give 80/60/40/20. Any other count leaves the text boxes as they are.
            StiIcon[] icons = StiIconSetHelper.GetIconSet(iconSet);
            if (icons.Length == 3)
            {
                textBoxValue1.Text = "67";
                textBoxValue2.Text = "33";
            }
            else if (icons.Length == 4)
            {
                textBoxValue1.Text = "75";
                textBoxValue2.Text = "50";
                textBoxValue3.Text = "25";
            }
            else if (icons.Length == 5)
            {
                textBoxValue1.Text = "80";
                textBoxValue2.Text = "60";
                textBoxValue3.Text = "40";
                textBoxValue4.Text = "20";
            }
            // Every row's type combo goes back to its first entry whenever a set is applied.
            comboBoxType1.SelectedIndex = 0;
            comboBoxType2.SelectedIndex = 0;
            comboBoxType3.SelectedIndex = 0;
            comboBoxType4.SelectedIndex = 0;
            comboBoxType5.SelectedIndex = 0;

            // Slots past the end of the set get None and are collapsed, so a 3-icon set shows rows
            // 1 to 3 only.
            SetIconControl(buttonIcon1, panelItem1, icons.Length > 0 ? icons[0] : StiIcon.None);
            SetIconControl(buttonIcon2, panelItem2, icons.Length > 1 ? icons[1] : StiIcon.None);
            SetIconControl(buttonIcon3, panelItem3, icons.Length > 2 ? icons[2] : StiIcon.None);
            SetIconControl(buttonIcon4, panelItem4, icons.Length > 3 ? icons[3] : StiIcon.None);
            SetIconControl(buttonIcon5, panelItem5, icons.Length > 4 ? icons[4] : StiIcon.None);
        }

        /// <summary>
        /// Operation index 0 maps to "&lt;", and any other index maps to "&lt;=". The result is
        /// used only to build the caption text.
        /// </summary>
        private void CheckValues()
        {
            string op1 = this.comboBoxOperation1.SelectedIndex == 0 ? "<" : "<=";
            string op2 = this.comboBoxOperation2.SelectedIndex == 0 ? "<" : "<=";
            string op3 = this.comboBoxOperation3.SelectedIndex == 0 ? "<" : "<=";
            string op4 = this.comboBoxOperation4.SelectedIndex == 0 ? "<" : "<=";

            // A row's operation, type and value editors are shown only if the next row is visible,
            // because the last visible row has no threshold of its own. Row 5's editors are
            // therefore always hidden, while rows 1 and 2 are never changed here.
            this.comboBoxOperation3.Visibility = this.panelItem4.Visibility;
            this.comboBoxType3.Visibility = this.panelItem4.Visibility;
            this.textBoxValue3.Visibility = this.panelItem4.Visibility;

            this.comboBoxOperation4.Visibility = this.panelItem5.Visibility;
            this.comboBoxType4.Visibility = this.panelItem5.Visibility;
            this.textBoxValue4.Visibility = this.panelItem5.Visibility;

            this.comboBoxOperation5.Visibility = Visibility.Collapsed;
            this.comboBoxType5.Visibility = Visibility.Collapsed;
            this.textBoxValue5.Visibility = Visibility.Collapsed;

            // The first caption is always "WhenValueIs", middle rows use "WhenAnd", and the last
            // visible row uses "When". Each is formatted with the operator and value of the row
            // above, so with 3 icons row 3 shows op2 and textBoxValue2.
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

        /// <summary>
        /// Every icon button shares this handler. It records the opened button in lastButton, which
        /// buttonsClick and menuItemNone_Click then update.
        /// </summary>
        private void buttonsIcon_Checked(object sender, RoutedEventArgs e)
        {
            DropDownButton button = sender as DropDownButton;
            lastButton = button;

            #region Check for first loading
            // The drop-down is built only on first opening, with the current icon taken from the
            // button's Tag. After that, the selection state is kept by SetButtonChecked and
            // menuItemNone_Click rather than by rebuilding.
            if (button.DropDownContent == null)
            {
                StiIcon icon = (StiIcon)button.Tag;

                #region Create DropDown Content
                Grid grid = new Grid();
                RowDefinition r1 = new RowDefinition();
                RowDefinition r2 = new RowDefinition();
                RowDefinition r3 = new RowDefinition();
                // Row heights are 26 for the "no icon" item and 4 for the separator. The third row
                // keeps the default star height and takes the rest of the space.
                r1.Height = new GridLength(26);
                r2.Height = new GridLength(4);
                grid.RowDefinitions.Add(r1);
                grid.RowDefinitions.Add(r2);
                grid.RowDefinitions.Add(r3);

                StiMenuItem menuItemNone = new StiMenuItem();
                menuItemNone.Tag = StiIcon.None;
                menuItemNone.Click += new RoutedEventHandler(menuItemNone_Click);
                menuItemNone.Header = StiLocalization.Get("PropertyMain", "NoIcon");

                if (icon == StiIcon.None)
                    menuItemNone.IsChecked = true;

                StiHorizontalDotSeparator separatorLine = new StiHorizontalDotSeparator();
                separatorLine.SetValue(Grid.RowProperty, 1);

                WrapPanel panelGallery = new WrapPanel();
                // A gallery width of 238 holds seven buttons per row, since each is 26 wide plus 4
                // of margin on both sides, giving 34.
                panelGallery.Width = 238;
                panelGallery.Margin = new Thickness(4);
                panelGallery.SetValue(Grid.RowProperty, 2);

                // The order of these children matters: SetButtonChecked reads child 0 as the menu
                // item, and menuItemNone_Click reads child 2 as the gallery.
                grid.Children.Add(menuItemNone);
                grid.Children.Add(separatorLine);
                grid.Children.Add(panelGallery);

                // The gallery lists every icon of the Full set except None, because choosing no
                // icon is handled by the menu item above it.
                StiIcon[] icons = StiIconSetHelper.GetIconSet(StiIconSet.Full);
                for (int i = 0; i < icons.Length; i++)
                {
                    if (icons[i] != StiIcon.None)
                    {
                        StiToggleButton toggleButton = new StiToggleButton();
                        toggleButton.Width = 26;
                        toggleButton.Height = 28;
                        toggleButton.Margin = new Thickness(4);
                        toggleButton.IsChecked = icons[i] == icon;
                        toggleButton.Tag = icons[i];
                        toggleButton.Content = StiWpfIconSetHelper.GetImage(icons[i]);
                        toggleButton.Click += new RoutedEventHandler(buttonsClick);
                        panelGallery.Children.Add(toggleButton);
                    }
                }
                #endregion

                button.DropDownContent = grid;
            }
            #endregion
        }

        /// <summary>
        /// Copies the chosen icon from the gallery button's Tag into the icon button that opened
        /// the drop-down.
        /// </summary>
        private void buttonsClick(object sender, RoutedEventArgs e)
        {
            ToggleButton button = sender as ToggleButton;
            lastButton.Tag = button.Tag;

            // A new Image that shares the Source is created, because the gallery button's Image
            // already sits in the visual tree and a WPF element can have only one parent.
            Image image = new Image();
            image.Stretch = Stretch.None;
            image.Width = 16;
            image.Height = 16;
            image.Source = ((Image)button.Content).Source;
            lastButton.Header = image;
            // Unchecking the drop-down button closes it after a choice is made.
            lastButton.IsChecked = false;

            SetButtonChecked((WrapPanel)button.Parent, button);
        }

        /// <summary>
        /// Clears the icon of lastButton: the Tag becomes None and the header is emptied. Unlike
        /// SetIconControl, this leaves the row visible.
        /// </summary>
        private void menuItemNone_Click(object sender, RoutedEventArgs e)
        {
            var menuItemNone = (StiMenuItem)sender;
            lastButton.Tag = menuItemNone.Tag;
            lastButton.Header = null;
            lastButton.IsChecked = false;

            // Child 2 of the Grid is the gallery, and passing null unchecks every icon in it.
            SetButtonChecked((WrapPanel)((Grid)menuItemNone.Parent).Children[2], null);
            menuItemNone.IsChecked = true;
        }

        /// <summary>
        /// Builds the set gallery lazily on first opening, pre-checking the set currently stored in
        /// buttonIconSet.Tag.
        /// </summary>
        private void buttonIconSet_Checked(object sender, RoutedEventArgs e)
        {
            StiIconSet iconSet = (StiIconSet)buttonIconSet.Tag;

            if (buttonIconSet.DropDownContent == null)
            {
                WrapPanel panel = new WrapPanel();
                // The panel is 266 wide, and each button is 126 wide with 3 of margin on both
                // sides, giving 132. So the 25 sets lay out two per row.
                panel.Width = 266;
                panel.Margin = new Thickness(3);

                StiIconSet[] sets =
                {
                    StiIconSet.ArrowsColored3, StiIconSet.ArrowsGray3, StiIconSet.ArrowsColored4, StiIconSet.ArrowsGray4,
                    StiIconSet.ArrowsColored5, StiIconSet.ArrowsGray5, StiIconSet.Triangles3, StiIconSet.Flags3, StiIconSet.SymbolsUncircled3,
                    StiIconSet.SymbolsCircled3, StiIconSet.TrafficLightsUnrimmed3, StiIconSet.TrafficLightsRimmed3, StiIconSet.TrafficLights4, StiIconSet.Signs3,
                    StiIconSet.RedToBlack4, StiIconSet.Ratings3, StiIconSet.Quarters5, StiIconSet.Ratings4, StiIconSet.QuartersGreen5, StiIconSet.Ratings5,
                    StiIconSet.QuartersRed5, StiIconSet.Stars3, StiIconSet.Squares5, StiIconSet.Stars5, StiIconSet.Latin4
                };

                foreach (StiIconSet set in sets)
                {
                    StiToggleButton toggleButton = new StiToggleButton();
                    toggleButton.IsChecked = set == iconSet;
                    toggleButton.Tag = set;
                    toggleButton.Content = GetIconSet(set);
                    toggleButton.Width = 126;
                    toggleButton.Height = 24;
                    toggleButton.Margin = new Thickness(3);
                    toggleButton.Click += new RoutedEventHandler(item_Click);
                    panel.Children.Add(toggleButton);
                }
                buttonIconSet.DropDownContent = panel;
            }
        }

        /// <summary>
        /// Applies the clicked set, closes the drop-down and marks the choice. It then calls
        /// CheckValues, because ApplyIconSet changes row visibility without updating the captions.
        /// </summary>
        private void item_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton toggle = sender as ToggleButton;
            StiIconSet iconSet = (StiIconSet)toggle.Tag;
            ApplyIconSet(iconSet, GetIconSet(iconSet));
            buttonIconSet.IsChecked = false;

            SetButtonChecked((WrapPanel)toggle.Parent, toggle);
            CheckValues();
        }

        /// <summary>
        /// Reverses the icon order by swapping only the header images and Tags of the icon buttons.
        /// Thresholds, operations and types stay in place. The row count is taken from the
        /// visibility of rows 4 and 5.
        /// </summary>
        private void buttonReverse_Click(object sender, RoutedEventArgs e)
        {
            // With five rows, 1 swaps with 5 and 2 with 4, while row 3 stays in the middle.
            if (this.panelItem5.Visibility == Visibility.Visible && this.panelItem4.Visibility == Visibility.Visible)
            {
                Image image1 = (Image)this.buttonIcon1.Header;
                Image image2 = (Image)this.buttonIcon2.Header;
                Image image4 = (Image)this.buttonIcon4.Header;
                Image image5 = (Image)this.buttonIcon5.Header;

                object tag1 = this.buttonIcon1.Tag;
                object tag2 = this.buttonIcon2.Tag;
                object tag4 = this.buttonIcon4.Tag;
                object tag5 = this.buttonIcon5.Tag;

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
                Image image1 = (Image)this.buttonIcon1.Header;
                Image image2 = (Image)this.buttonIcon2.Header;
                Image image3 = (Image)this.buttonIcon3.Header;
                Image image4 = (Image)this.buttonIcon4.Header;

                object tag1 = this.buttonIcon1.Tag;
                object tag2 = this.buttonIcon2.Tag;
                object tag3 = this.buttonIcon3.Tag;
                object tag4 = this.buttonIcon4.Tag;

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
                Image image1 = (Image)this.buttonIcon1.Header;
                Image image3 = (Image)this.buttonIcon3.Header;

                object tag1 = this.buttonIcon1.Tag;
                object tag3 = this.buttonIcon3.Tag;

                this.buttonIcon1.Header = image3;
                this.buttonIcon3.Header = image1;

                this.buttonIcon1.Tag = tag3;
                this.buttonIcon3.Tag = tag1;
            }
        }

        private void textBoxValue1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skipped while locked, during construction or inside a CheckValues call, so that
            // editing a threshold refreshes the captions that quote it.
            if (!locked)
            {
                locked = true;
                CheckValues();
                locked = false;
            }
        }

        private void comboBoxOperation1_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same guard as the text handler, so that switching between "<" and "<=" refreshes the
            // captions.
            if (!locked)
            {
                locked = true;
                CheckValues();
                locked = false;
            }
        }
        #endregion

        private void cbColumnRunOpened(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first, so the data tree is built only on the first opening and is
            // reused after that.
            this.cbColumnRun.Opened -= cbColumnRunOpened;
            StiTreeView treeView = new StiTreeView();
            treeView.Background = Brushes.White;
            treeView.BorderThickness = new Thickness(0);
            treeView.Padding = new Thickness(0);
            treeView.Margin = new Thickness(-1, 3, -1, 3);
            treeView.Width = 250;
            treeView.Height = 300;
            // The tree's Tag holds this control, so code that only has the tree, such as the
            // window's double-click handler, can reach the zone that owns it.
            treeView.Tag = this;
            // The window's data builder fills the tree from its report, and the current header
            // text is passed along with it.
            conditionsWindow.dataBuilder.BuildTreeView(conditionsWindow.report, treeView, this.cbColumnRun.Header.ToString());
            treeView.MouseDoubleClick += conditionsWindow.TreeView_MouseDoubleClick;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeView);
            this.cbColumnRun.DropDownContent = treeView;
        }
    }
}
