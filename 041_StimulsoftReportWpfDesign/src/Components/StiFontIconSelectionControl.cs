/*
 * A WPF picker control for font icons. The constructor records the starting selection, icon colour
 * and display flags, creates a 13-point font from the helper's icon font family, and waits for the
 * control to load. On the first Loaded event, Build adds a localized "none" toggle button to
 * panelGroups, tinted with the icon colour. Build then creates an empty GroupIcon entry for every
 * StiFontIconGroup value. Assigning SelectedIcon updates both the selection and the focused icon
 * and raises ValueChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Dictionary;
using RibbonToggleButton = Stimulsoft.Report.Wpf.ControlsV2.RibbonToggleButton;

namespace Stimulsoft.Report.WpfDesign.Components
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiFontIconSelectionControl : UserControl
    {
        #region Fields

        /// <summary>
        /// The highlighted icon; the SelectedIcon setter gives it the same value as the selection.
        /// </summary>
        private StiFontIcons? iconFocus;
        private bool customIconFocus = false;
        private bool showCustomIcon = false;
        private Rectangle customIconRectangle;

        private bool emptyIconFocus = false;
        private bool showEmptyIcon = false;
        private Rectangle emptyIconRectangle;
        private int iconWidth = 28;
        private int iconHeight = 28;

        private Hashtable iconsRectanglesHash = new Hashtable();

        private Dictionary<StiFontIconGroup, GroupIcon> cacheGroups = new Dictionary<StiFontIconGroup, GroupIcon>();

        private Color iconColor;

        private Font iconFont;

        #endregion

        #region Class

        /// <summary>
        /// Per-group entry kept in cacheGroups, keyed by its group; Build creates one per enum
        /// value with an empty button list and no header label.
        /// </summary>
        private sealed class GroupIcon
        {
            public List<RibbonToggleButton> Buttons { get; set; } = new List<RibbonToggleButton>();
            public StiFontIconGroup Group { get; }
            public TextBlock HeaderLabel { get; set; }

            public GroupIcon(StiFontIconGroup group)
            {
                Group = group;
            }

            /// <summary>
            /// The header text comes from StiFontIconsHelper for this entry's group.
            /// </summary>
            public string GetHeaderText()
            {
                return StiFontIconsHelper.GetGroupIconsName(Group);
            }
        }

        #endregion

        #region Properties

        private RibbonToggleButton buttonNone;

        private StiFontIcons? selectedIcon;

        /// <summary>
        /// Gets or sets selected icon.
        /// </summary>
        public StiFontIcons? SelectedIcon
        {
            get
            {
                return selectedIcon;
            }
            set
            {
                // Selection and focus move together, and ValueChanged fires on every assignment,
                // including null or an unchanged value.
                selectedIcon = value;
                iconFocus = value;
                InvokeValueChanged();
            }
        }

        private string textFilter;

        public string TextFilter
        {
            get { return textFilter; }
            set
            {
                // Assigning an equal string is skipped; no event is raised in either case.
                if (textFilter != value)
                {
                    textFilter = value;
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Event. Occurs after changing the value.
        /// </summary>
        public event EventHandler ValueChanged;

        protected void InvokeValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Event. Occurs when 'Custom Icon' item has been clicked.
        /// </summary>
        public event EventHandler CustomIconClick;

        protected void InvokeCustomIconClick()
        {
            CustomIconClick?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Runs from the first Loaded event; it reads iconColor and showEmptyIcon, so both must be
        /// set beforehand, as the constructor does.
        /// </summary>
        private void Build()
        {
            System.Windows.Media.SolidColorBrush foreColorBrush = Stimulsoft.Controls.Wpf.Extensions.ToWpfBrush(this.iconColor);

            #region Empty Icon

            // Shown only when showEmptyIcon was passed as true, and sized to match the default
            // 28x28 icon cell.
            this.buttonNone = new RibbonToggleButton
            {
                Width = 28,
                Height = 28,
                Visibility = Stimulsoft.Controls.Wpf.Extensions.ToVisibility(showEmptyIcon),
                Foreground = foreColorBrush,
                Content = StiLocalization.Get("ChartRibbon", "AxesTicksNone")
            };

            this.panelGroups.Children.Add(buttonNone);

            #endregion

            #region Add groups

            // Enum.GetValues yields each declared group once, so every key is added a single time
            // per Build call.
            Array groups = Enum.GetValues(typeof(StiFontIconGroup));
            foreach (StiFontIconGroup group in groups)
            {
                GroupIcon groupIcon = new GroupIcon(group);

                this.cacheGroups.Add(group, groupIcon);
            }

            #endregion
        }

        #endregion

        #region Handles

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first stops a later Loaded event, such as the control being re-added
            // to the visual tree, from rebuilding and adding duplicate keys to cacheGroups.
            this.Loaded -= This_Loaded;
            this.Build();
        }
        #endregion

        #region Ctor
        public StiFontIconSelectionControl(StiFontIcons? selectedIcon, Color iconColor,
            bool showCustomIcon = false, bool showEmptyIcon = false)
        {
            this.InitializeComponent();

            // Holds a 13-point font built from the icon font family that StiFontIconsHelper
            // supplies.
            this.iconFont = new System.Drawing.Font(StiFontIconsHelper.GetFontFamilyIcons(), 13.0f);

            this.iconColor = iconColor;

            // Writing the backing field directly avoids raising ValueChanged during construction,
            // and leaves iconFocus unset.
            this.selectedIcon = selectedIcon;
            this.showCustomIcon = showCustomIcon;
            this.showEmptyIcon = showEmptyIcon;

            // Building waits until the control first loads.
            this.Loaded += This_Loaded;
        }
        #endregion
    }
}
