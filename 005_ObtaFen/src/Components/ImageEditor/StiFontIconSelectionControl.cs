/*
 * A WPF picker that shows every font icon as a toggle button, grouped by StiFontIconGroup, filters
 * them by name and reports the chosen icon. The constructors only store settings. The buttons are
 * built once, on the first Loaded event, and each group's header, wrap panel and buttons are
 * cached so that filtering, recoloring and selection reset can reach them later. A click on an
 * icon or on the "none" button checks it, unchecks the previous one and closes the hosting
 * drop-down or popup. If the value changed, it then sets SelectedIcon, which raises ValueChanged.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace ObtaFen.Components.ImageEditor
{
    [DesignTimeVisible(false)]
    public partial class StiFontIconSelectionControl : UserControl
    {
        #region class GroupIcon
        /// <summary>
        /// Holds the controls built for one group. Buttons are keyed by icon so that filtering can
        /// show or hide each button by its enum name.
        /// </summary>
        private sealed class GroupIcon
        {
            #region Properties
            public StiFontIconGroup Group { get; }
            public TextBlock HeaderLabel { get; set; }
            public WrapPanel WrapPanel { get; set; }
            /// <summary>
            /// Icons must be unique within a group, because BuildIcons fills this with
            /// Dictionary.Add, which throws on a duplicate key.
            /// </summary>
            public Dictionary<StiFontIcons, GlyphToggleButton> Buttons { get; set; } = new Dictionary<StiFontIcons, GlyphToggleButton>();
            #endregion

            #region Methods
            public GroupIcon(StiFontIconGroup group, TextBlock headerLabel, WrapPanel wrapPanel)
            {
                Group = group;
                HeaderLabel = headerLabel;
                WrapPanel = wrapPanel;
            }

            public string GetHeaderText()
            {
                return StiFontIconsHelper.GetGroupIconsName(Group);
            }
            #endregion
        }
        #endregion

        #region Fields
        private DropDownButton parentButton;
        private Popup parentPopup;
        /// <summary>
        /// The one checked button, so the next click can uncheck it. It is null when nothing has
        /// been picked, and it can be buttonNone after the "none" button is clicked.
        /// </summary>
        private ToggleButton selectedButton;

        /// <summary>
        /// Controls only the visibility of the "none" button.
        /// </summary>
        private bool showEmptyIcon;
        private bool showCustomIcon;

        private Color iconColor;
        /// <summary>
        /// Already lowercased by the search handler. It is null until the first text change, and
        /// UpdateIcons treats null the same as empty.
        /// </summary>
        private string textFilter;

        /// <summary>
        /// Empty until Build runs on Loaded, so UpdateIconColor and UpdateIcons touch no buttons
        /// before then.
        /// </summary>
        private Dictionary<StiFontIconGroup, GroupIcon> cacheGroups = new Dictionary<StiFontIconGroup, GroupIcon>();

        /// <summary>
        /// Has no Tag, which is how ButtonIcon_Click turns a click on it into a null icon.
        /// </summary>
        private GlyphToggleButton buttonNone;
        #endregion

        #region Properties
        private StiFontIcons? selectedIcon;
        /// <summary>
        /// The setter raises ValueChanged on every assignment, even of the same value. The
        /// constructors write the field directly, so no event fires during construction.
        /// </summary>
        public StiFontIcons? SelectedIcon
        {
            get
            {
                return this.selectedIcon;
            }
            set
            {
                this.selectedIcon = value;
                InvokeValueChanged();
            }
        }
        #endregion

        #region Events
        public event EventHandler ValueChanged;
        protected void InvokeValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler CustomIconClick;
        protected void InvokeCustomIconClick()
        {
            CustomIconClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region IStiLocalization
        private void Localize()
        {
            this.textBoxSearch.Watermark = StiLocalization.Get("FormViewer", "Find");
        }
        #endregion

        #region Methods
        /// <summary>
        /// parentButton may be null; the popup constructor passes null here and sets parentPopup
        /// instead.
        /// </summary>
        public StiFontIconSelectionControl(DropDownButton parentButton, StiFontIcons? selectedIcon, Color iconColor, bool showCustomIcon = false, bool showEmptyIcon = false)
        {
            this.InitializeComponent();
            this.parentButton = parentButton;
            this.iconColor = iconColor;

            this.selectedIcon = selectedIcon;

            this.showCustomIcon = showCustomIcon;
            this.showEmptyIcon = showEmptyIcon;

            Localize();

            this.Loaded += This_Loaded;
        }

        /// <summary>
        /// The selection shown in a popup (the image editor's icon button), which a click on an icon closes.
        /// </summary>
        public StiFontIconSelectionControl(Popup parentPopup, StiFontIcons? selectedIcon, Color iconColor, bool showCustomIcon = false, bool showEmptyIcon = false)
            : this((DropDownButton)null, selectedIcon, iconColor, showCustomIcon, showEmptyIcon)
        {
            this.parentPopup = parentPopup;
        }

        /// <summary>
        /// Builds the panel top to bottom: the "none" button first, then for each group a header
        /// label, a separator and a wrap panel of icons.
        /// </summary>
        private void Build()
        {
            var brush = new SolidColorBrush(this.iconColor);

            buttonNone = new GlyphToggleButton
            {
                Visibility = showEmptyIcon.ToVisibility(),
                Content = StiLocalization.Get("ChartRibbon", "AxesTicksNone")
            };
            buttonNone.Click += ButtonIcon_Click;
            this.panelGroups.Children.Add(buttonNone);

            // Enum.GetValues returns the values sorted by their underlying number, so groups
            // appear in that order.
            var enumValues = Enum.GetValues(typeof(StiFontIconGroup));
            for (int indexGroup = 0; indexGroup < enumValues.Length; indexGroup++)
            {
                var group = (StiFontIconGroup)enumValues.GetValue(indexGroup);

                var labelHeader = new StiLabelDefault
                {
                    Text = StiFontIconsHelper.GetGroupIconsName(group),
                    FontFamily = new FontFamily("Arial"),
                    FontSize = 10,
                    Margin = new Thickness(4, 6, 0, 2)
                };
                this.panelGroups.Children.Add(labelHeader);

                this.panelGroups.Children.Add(new StiHorizontalSeparator());

                var wrapPanel = new WrapPanel();
                this.panelGroups.Children.Add(wrapPanel);

                var groupIcon = new GroupIcon(group, labelHeader, wrapPanel);
                // Add throws if Build runs twice, which is why This_Loaded unsubscribes itself
                // before calling Build.
                cacheGroups.Add(group, groupIcon);

                BuildIcons(groupIcon);
            }
        }

        private void BuildIcons(GroupIcon group)
        {
            var brush = new SolidColorBrush(this.iconColor);
            var icons = StiFontIconsHelper.GetFontIcons(group.Group);
            for (int indexIcon = 0; indexIcon < icons.Count; indexIcon++)
            {
                var icon = icons[indexIcon];

                // Tag carries the icon back to the click handler. When selectedIcon is null the
                // comparison is false for every icon, so no icon button starts checked.
                var button = new GlyphToggleButton
                {
                    Width = 26,
                    Tag = icon,
                    Foreground = brush,
                    IsChecked = icon == this.selectedIcon,
                    FontSize = 16,
                    Content = StiFontIconsHelper.GetContent(icon)
                };
                button.Click += ButtonIcon_Click;
                group.Buttons.Add(icon, button);

                if (icon == this.selectedIcon)
                    this.selectedButton = button;

                group.WrapPanel.Children.Add(button);
            }
        }

        /// <summary>
        /// With a filter, an icon is shown when its lowercased enum name contains the filter text;
        /// for example, a name ending in "Up" matches "up". A group with no shown icon has its
        /// header and panel collapsed, and an empty filter shows everything again.
        /// </summary>
        private void UpdateIcons()
        {
            if (String.IsNullOrEmpty(textFilter))
            {
                foreach (var groupPair in cacheGroups)
                {
                    foreach (var buttonPair in groupPair.Value.Buttons)
                    {
                        buttonPair.Value.Visibility = Visibility.Visible;
                    }
                    groupPair.Value.HeaderLabel.Visibility = Visibility.Visible;
                    groupPair.Value.WrapPanel.Visibility = Visibility.Visible;
                }
            }
            else
            {
                foreach (var groupPair in cacheGroups)
                {
                    int count = 0;
                    foreach (var buttonPair in groupPair.Value.Buttons)
                    {
                        if (buttonPair.Key.ToString().ToLower().Contains(textFilter))
                        {
                            buttonPair.Value.Visibility = Visibility.Visible;
                            count++;
                        }
                        else
                        {
                            buttonPair.Value.Visibility = Visibility.Collapsed;
                        }
                    }

                    if (count == 0)
                    {
                        groupPair.Value.HeaderLabel.Visibility = Visibility.Collapsed;
                        groupPair.Value.WrapPanel.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        groupPair.Value.HeaderLabel.Visibility = Visibility.Visible;
                        groupPair.Value.WrapPanel.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the color for a later Build and gives all buttons one shared brush. It also makes
        /// every group header and panel visible but leaves each button's own visibility as the last
        /// filter set it.
        /// </summary>
        internal void UpdateIconColor(Color color)
        {
            this.iconColor = color;
            var brush = new SolidColorBrush(color);
            foreach (var groupPair in cacheGroups)
            {
                foreach (var buttonPair in groupPair.Value.Buttons)
                {
                    buttonPair.Value.Foreground = brush;
                }
                groupPair.Value.HeaderLabel.Visibility = Visibility.Visible;
                groupPair.Value.WrapPanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Writes the field rather than the property, so no ValueChanged is raised.
        /// </summary>
        internal void ResetSelection()
        {
            this.selectedIcon = null;
            if (this.selectedButton != null)
            {
                this.selectedButton.IsChecked = false;
                this.selectedButton = null;
            }
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means a second Loaded, such as after the control is re-added to
            // a tree, does not rebuild and hit duplicate keys.
            this.Loaded -= This_Loaded;

            Build();
        }

        private void TextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The text is lowercased once here, and the filter reruns only when the text really
            // changed.
            var text = this.textBoxSearch.Text.ToLower();
            if (this.textFilter != text)
            {
                this.textFilter = text;
                UpdateIcons();
            }
        }

        private void ButtonIcon_Click(object sender, RoutedEventArgs e)
        {
            var button = (GlyphToggleButton)sender;
            // A ToggleButton flips on click, so clicking the already checked button would uncheck
            // it without this.
            button.IsChecked = true;

            // The host is closed on every click, even when the selection does not change.
            this.parentButton?.ClosePopup();
            if (this.parentPopup != null) this.parentPopup.IsOpen = false;

            if (this.selectedButton != button)
            {
                if (this.selectedButton != null)
                {
                    this.selectedButton.IsChecked = false;
                }
                this.selectedButton = button;

                StiFontIcons? icon = null;
                // Tag is null only for buttonNone.
                if (button.Tag != null)
                {
                    icon = (StiFontIcons)button.Tag;
                }

                // This can be false; for example, with no initial selection, a first click on
                // "none" yields null, which equals SelectedIcon, so no event fires.
                if (SelectedIcon != icon)
                {
                    SelectedIcon = icon;
                }
            }
        }
        #endregion
    }
}
