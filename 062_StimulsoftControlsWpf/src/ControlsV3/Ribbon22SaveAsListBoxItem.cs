/*
 * A themed ListBoxItem for one save-as location entry. It carries its display data, pin images and
 * tooltip, a default-location caption and visibility, and pin and default flags as dependency
 * properties. After the template is applied it wires two template buttons: the pin button raises
 * PinChanged, and the default button gets a localized tooltip and raises DefaultChanged. Both
 * clicks are marked handled, and neither changes IsPinned, ShowDefault or any other property here,
 * so the owner handling the events must update the item itself.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class Ribbon22SaveAsListBoxItem : ListBoxItem, IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// Only ShowDefault has a registered default (Collapsed). The remaining properties start at
        /// their type defaults: IsPinned, AllowPin and AllowDefault are false, and the object and
        /// string properties are null until set.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon),                   typeof(object),  typeof(Ribbon22SaveAsListBoxItem));
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text),                   typeof(string),  typeof(Ribbon22SaveAsListBoxItem));
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register(nameof(Path),                   typeof(string),  typeof(Ribbon22SaveAsListBoxItem));
        public static readonly DependencyProperty PinImageNormalProperty = DependencyProperty.Register(nameof(PinImageNormal),       typeof(object),  typeof(Ribbon22SaveAsListBoxItem));
        public static readonly DependencyProperty PinImageSelectedProperty = DependencyProperty.Register(nameof(PinImageSelected),     typeof(object),  typeof(Ribbon22SaveAsListBoxItem));
        public static readonly DependencyProperty PinToolTipProperty = DependencyProperty.Register(nameof(PinToolTip),            typeof(object),  typeof(Ribbon22SaveAsListBoxItem));
        public static readonly DependencyProperty TextDefaultProperty = DependencyProperty.Register(nameof(TextDefault),           typeof(string),   typeof(Ribbon22SaveAsListBoxItem));
        public static readonly DependencyProperty ShowDefaultProperty = DependencyProperty.Register(nameof(ShowDefault),           typeof(Visibility),  typeof(Ribbon22SaveAsListBoxItem), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty IsPinnedProperty = DependencyProperty.Register(nameof(IsPinned),               typeof(bool),   typeof(Ribbon22SaveAsListBoxItem));
        public static readonly DependencyProperty AllowPinProperty = DependencyProperty.Register(nameof(AllowPin),               typeof(bool),   typeof(Ribbon22SaveAsListBoxItem));
        public static readonly DependencyProperty AllowDefaultProperty = DependencyProperty.Register(nameof(AllowDefault),           typeof(bool),   typeof(Ribbon22SaveAsListBoxItem));
        #endregion

        #region Events
        /// <summary>
        /// Both events carry EventArgs.Empty; the sender is the item, which is how a handler knows
        /// which location was pinned or chosen as the default.
        /// </summary>
        public event EventHandler PinChanged;
        public event EventHandler DefaultChanged;
        #endregion

        #region Constructors
        public Ribbon22SaveAsListBoxItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        #region Methods.IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22SaveAsListBoxItem;
        }
        #endregion

        #region Properties
        public object Icon
        {
            get => GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
        public string Path
        {
            get => (string)GetValue(PathProperty);
            set => SetValue(PathProperty, value);
        }
        public object PinImageNormal
        {
            get => GetValue(PinImageNormalProperty);
            set => SetValue(PinImageNormalProperty, value);
        }
        public object PinImageSelected
        {
            get => GetValue(PinImageSelectedProperty);
            set => SetValue(PinImageSelectedProperty, value);
        }
        /// <summary>
        /// The getter casts the stored value to ToolTip, so anything placed in PinToolTipProperty
        /// must be a ToolTip or null for this property to be read.
        /// </summary>
        public ToolTip PinToolTip
        {
            get => (ToolTip)GetValue(PinToolTipProperty);
            set => SetValue(PinToolTipProperty, value);
        }
        public string TextDefault
        {
            get => (string)GetValue(TextDefaultProperty);
            set => SetValue(TextDefaultProperty, value);
        }
        public Visibility ShowDefault
        {
            get => (Visibility)GetValue(ShowDefaultProperty);
            set => SetValue(ShowDefaultProperty, value);
        }
        /// <summary>
        /// Nothing in this class writes IsPinned. A pin click only raises PinChanged, so whoever
        /// handles that event sets the new value.
        /// </summary>
        public bool IsPinned
        {
            get => (bool)GetValue(IsPinnedProperty);
            set => SetValue(IsPinnedProperty, value);
        }
        public bool AllowPin
        {
            get => (bool)GetValue(AllowPinProperty);
            set => SetValue(AllowPinProperty, value);
        }
        public bool AllowDefault
        {
            get => (bool)GetValue(AllowDefaultProperty);
            set => SetValue(AllowDefaultProperty, value);
        }
        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Each button is looked up on its own, so a template with only one of the two parts
            // still gets that part's behaviour.
            if (GetTemplateChild(StiWpfV3ControlName.PART_ButtonPin.ToString()) is Button pinButton)
            {
                pinButton.Click += ButtonPin_Click;
            }

            if (GetTemplateChild(StiWpfV3ControlName.PART_ButtonDefault.ToString()) is Button defaultButton)
            {
                // The tooltip text comes from the localization table under the RecentFiles
                // category. It is built again each time the template is applied and is placed
                // below the button.
                defaultButton.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "SetAsDefaultLocation"), PlacementMode.Bottom);
                defaultButton.Click += ButtonDefault_Click;
            }
        }
        #endregion

        #region Handlers
        private void ButtonPin_Click(object sender, RoutedEventArgs e)
        {
            // Handling the click keeps it from bubbling to ancestors, so a click on the pin or
            // default button is reported only through this item's event.
            e.Handled = true;
            PinChanged?.Invoke(this, EventArgs.Empty);
        }

        private void ButtonDefault_Click(object sender, RoutedEventArgs e)
        {
            // No state is checked here, so DefaultChanged fires even if this location is already
            // the default.
            e.Handled = true;
            DefaultChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
