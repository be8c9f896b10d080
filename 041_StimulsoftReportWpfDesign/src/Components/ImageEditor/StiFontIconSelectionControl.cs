/*
 * Shows font icons sorted into groups, with a search box and an optional "none" entry, so that one
 * icon can be picked. The constructor only stores the settings. The buttons are built on the first
 * Loaded event: each group gets a header, a separator and a wrap panel, and its buttons are cached
 * in a GroupIcon keyed by group. Typing in the search box filters the buttons by icon enum name. A
 * click closes the host drop-down or combo box, moves the check mark, and sets SelectedIcon when
 * the icon changes, which raises ValueChanged.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using System.ComponentModel;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign.Components.ImageEditor;

[SuppressMessage("IDE", "IDE1006:Naming Styles")]

[DesignTimeVisible(false)]
public partial class StiFontIconSelectionControl : UserControl
{
    #region Internal classes
    /// <summary>
    /// Keeps one group's header and panel together with its buttons, so that filtering and
    /// recolouring can reach them without walking the visual tree.
    /// </summary>
    private sealed class GroupIcon
    {
        public StiFontIconGroup Group { get; }

        public TextBlock HeaderLabel { get; set; }

        public WrapPanel WrapPanel { get; set; }

        /// <summary>
        /// Keyed by icon, so Add throws if the helper returns the same icon twice for one group.
        /// </summary>
        public Dictionary<StiFontIcons, GlyphToggleButton> Buttons { get; set; } = [];
        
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
    }
    #endregion

    #region Fields
    private DropDownButtonBase dropButton = null;

    private Dictionary<StiFontIconGroup, GroupIcon> cacheGroups = [];

    private ComboBox comboBox = null;

    private bool showEmptyIcon;

    private bool showCustomIcon;

    private Color iconColor;

    private string textFilter;

    /// <summary>
    /// The button currently shown as checked; a click unchecks it when a different button is
    /// chosen.
    /// </summary>
    private ToggleButton selectedButton;

    private GlyphToggleButton buttonNone;

    private StiFontIcons? selectedIcon;
    #endregion

    #region Properties
    public StiFontIcons? SelectedIcon
    {
        get 
        {
            return selectedIcon;
        }
        // Raises ValueChanged on every assignment, even when the value is unchanged, so callers
        // compare first.
        set
        {
            selectedIcon = value;
            InvokeValueChanged();
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Only stores the arguments; the icon buttons are built later in This_Loaded.
    /// </summary>
    public StiFontIconSelectionControl(
        DropDownButtonBase dropButton, 
        ComboBox comboBox, 
        StiFontIcons? selectedIcon, 
        Color iconColor,
        bool showCustomIcon = false,
        bool showEmptyIcon = false)
    {
        InitializeComponent();
        this.dropButton = dropButton;
        this.comboBox = comboBox;
        this.iconColor = iconColor;
        this.selectedIcon = selectedIcon;
        this.showCustomIcon = showCustomIcon;
        this.showEmptyIcon = showEmptyIcon;

        Localize();

        Loaded += This_Loaded;
    }

    private void Localize()
    {
        this.textBoxSearch.Watermark = StiLocalization.Get("FormViewer", "Find");
    }

    public event System.EventHandler ValueChanged;
    protected void InvokeValueChanged()
    {
        ValueChanged?.Invoke(this, System.EventArgs.Empty);
    }

    public event System.EventHandler CustomIconClick;
    protected void InvokeCustomIconClick()
    {
        CustomIconClick?.Invoke(this, System.EventArgs.Empty);
    }

    private void Build()
    {
        SolidColorBrush iconColorBrush = new(iconColor);

        // Has no Tag, so clicking it selects null. It is not held in cacheGroups, so the search
        // filter never hides it.
        buttonNone = new GlyphToggleButton
        {
            Visibility = this.showEmptyIcon.ToVisibility(),
            Foreground = iconColorBrush,
            Content = StiLocalization.Get("ChartRibbon", "AxesTicksNone")
        };
        buttonNone.Click += ButtonIcon_Click;
        panelGroups.Children.Add(buttonNone);

        var groupValues = System.Enum.GetValues(typeof(StiFontIconGroup));
        // Each enum value gets a header, a separator and a wrap panel, added in that order to
        // panelGroups.
        for (int index = 0; index < groupValues.Length; index++)
        {
            var group = (StiFontIconGroup)groupValues.GetValue(index);

            StiLabelDefault headerLabel = new()
            {
                Text = StiFontIconsHelper.GetGroupIconsName(group),
                FontFamily = new FontFamily("Arial"),
                FontSize = 10,
                Margin = new Thickness(4, 6, 0, 2)
            };
            panelGroups.Children.Add(headerLabel);

            StiHorizontalSeparator horSeparator = new();
            panelGroups.Children.Add(horSeparator);

            WrapPanel wrapPanel = new();
            panelGroups.Children.Add(wrapPanel);

            GroupIcon groupIcon = new(group, headerLabel, wrapPanel);

            // Add throws on a duplicate key, so Build must run only once; This_Loaded guarantees
            // that.
            cacheGroups.Add(group, groupIcon);
            BuildIcons(groupIcon);
        }
    }

    private void BuildIcons(GroupIcon group)
    {
        SolidColorBrush iconColorBrush = new(iconColor);

        var icons = StiFontIconsHelper.GetFontIcons(group.Group);
        for (int index = 0; index < icons.Count; index++)
        {
            var icon = icons[index];

            GlyphToggleButton button = new()
            {
                Width = 26,
                Tag = icon,
                Foreground = iconColorBrush,
                IsChecked = icon == this.selectedIcon,
                FontSize = 16,
                Content = StiFontIconsHelper.GetContent(icon)
            };

            button.Click += ButtonIcon_Click;
            
            group.Buttons.Add(icon, button);

            group.WrapPanel.Children.Add(button);
        }
    }

    private void UpdateIcons()
    {
        // An empty or null filter restores every button and group.
        if (string.IsNullOrEmpty(textFilter))
        {
            foreach (var group in this.cacheGroups)
            {
                foreach (var button in group.Value.Buttons)
                {
                    button.Value.Visibility = Visibility.Visible;
                }
                group.Value.HeaderLabel.Visibility = Visibility.Visible;
                group.Value.WrapPanel.Visibility = Visibility.Visible;
            }

            return;
        }

        foreach (var group in this.cacheGroups)
        {
            int count = 0;
            foreach (var button in group.Value.Buttons)
            {
                // Case-insensitive substring match on the enum name, because textFilter is already
                // lowercased. For example, "arr" keeps any icon whose enum name contains "arr".
                if (button.Key.ToString().ToLower().Contains(textFilter))
                {
                    button.Value.Visibility = Visibility.Visible;
                    count++;
                }
                else
                {
                    button.Value.Visibility = Visibility.Collapsed;
                }                
            }

            // A group with no matches has its header and wrap panel collapsed, so no empty section
            // is left.
            if (count == 0)
            {
                group.Value.HeaderLabel.Visibility = Visibility.Collapsed;
                group.Value.WrapPanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                group.Value.HeaderLabel.Visibility = Visibility.Visible;
                group.Value.WrapPanel.Visibility = Visibility.Visible;
            }
        }
    }

    internal void UpdateIconColor(Color color)
    {
        // Storing the colour also affects buttons built after this call.
        iconColor = color;
        SolidColorBrush iconColorBrush = new(color);
        foreach (var group in this.cacheGroups)
        {
            foreach (var button in group.Value.Buttons)
            {
                // Assumes GetContent returns a TextBlock; any other content type throws
                // InvalidCastException.
                var label = (TextBlock)button.Value.Content;
                label.Foreground = iconColorBrush;
            }
            group.Value.HeaderLabel.Visibility = Visibility.Visible;
            group.Value.WrapPanel.Visibility = Visibility.Visible;
        }
    }
    #endregion

    #region Methods.Internal
    internal void ResetSelection()
    {
        // Writes the field directly, bypassing the setter, so no ValueChanged is raised.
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
        // Unsubscribing keeps Build from running again if the control is unloaded and reloaded.
        this.Loaded -= This_Loaded;

        Build();
    }

    private void TextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Lowercasing here matches the lowercased enum names in UpdateIcons, and the comparison
        // skips refiltering when the text is unchanged.
        var filter = this.textBoxSearch.Text.ToLower();
        if (textFilter != filter)
        {
            textFilter = filter;
            UpdateIcons();
        }
    }

    private void ButtonIcon_Click(object sender, RoutedEventArgs e)
    {
        var button = (ToggleButton)sender;
        // A ToggleButton flips its state on click, so clicking the already checked button would
        // uncheck it; forcing true keeps the current choice visible.
        button.IsChecked = true;

        // Closes whichever host opened the control, because a pick ends the interaction.
        this.dropButton?.ClosePopup();
        if (comboBox != null)
        {
            comboBox.IsDropDownOpen = false;
        }

        // Clicking the same button again changes nothing and raises no event.
        if (this.selectedButton != button)
        {
            if (this.selectedButton != null)
            {
                this.selectedButton.IsChecked = false;
            }
            
            this.selectedButton = button;

            StiFontIcons? selectedIcon = null;
            if (button.Tag != null)
            {
                selectedIcon = (StiFontIcons)button.Tag;
            }

            // Only a real change goes through the setter, so ValueChanged fires once per new icon.
            // For example, clicking "none" while no icon is selected raises nothing.
            if (this.SelectedIcon != selectedIcon)
            {
                this.SelectedIcon = selectedIcon;
            }
        }
    }
    #endregion
}
