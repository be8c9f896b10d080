/*
 * A ribbon toggle button for picking a color. It stores the choice in SelectedColor and, from the
 * property-change callback, mirrors it into SelectedBrush and raises the bubbling
 * SelectedColorChanged event. Its colors panel, a StiRibbonColorsControl, is built the first time
 * the template's Popup part opens and is placed in DropDownContent. A new color arrives either
 * through SetNewColor or through the class-wide SetSelectedColorCommand, whose string parameter is
 * parsed as a color name, #RRGGBB or #AARRGGBB. Both paths also set IsTransparent from the alpha
 * channel and clear IsChecked.
 */
#region Usings
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.Images;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static Stimulsoft.Controls.Wpf.Extensions;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonColorButtonV2 : ToggleButton, IStiWpfV2Control, IStiColorButton
    {
        #region Fields
        /// <summary>
        /// Created lazily by PopupWindow_Opened and null until the popup first opens, so Localize
        /// does nothing before then.
        /// </summary>
        private StiRibbonColorsControl colorsControl;
        #endregion

        #region DependencyProperties
        /// <summary>
        /// Holds the colors panel shown in the popup; PopupWindow_Opened fills it, so it stays
        /// empty until the first opening.
        /// </summary>
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register("DropDownContent", typeof(object), typeof(RibbonColorButtonV2));

        public static readonly DependencyProperty IconMoreColorsProperty =
            DependencyProperty.Register("IconMoreColors", typeof(BitmapImage), typeof(RibbonColorButtonV2));

        /// <summary>
        /// Defaults to black. Every change runs OnSelectedColorProperty, which rebuilds
        /// SelectedBrush and raises SelectedColorChanged; assigning a color equal to the current
        /// one triggers no callback.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Color), typeof(RibbonColorButtonV2),
            new FrameworkPropertyMetadata(Colors.Black, OnSelectedColorProperty));

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(object), typeof(RibbonColorButtonV2));

        /// <summary>
        /// Defaults to black to match the SelectedColor default, because the change callback that
        /// normally builds this brush does not run for the default value.
        /// </summary>
        public static readonly DependencyProperty SelectedBrushProperty =
            DependencyProperty.Register("SelectedBrush", typeof(Brush), typeof(RibbonColorButtonV2), new FrameworkPropertyMetadata(System.Windows.Media.Brushes.Black));

        /// <summary>
        /// Set from the applied color's alpha, by SetNewColor and by the command handler: zero
        /// alpha gives true.
        /// </summary>
        public static readonly DependencyProperty IsTransparentProperty =
            DependencyProperty.Register("IsTransparent", typeof(bool), typeof(RibbonColorButtonV2));

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(RibbonColorButtonV2));

        public static readonly DependencyProperty IsSimpleModeProperty =
            DependencyProperty.Register("IsSimpleMode", typeof(bool), typeof(RibbonColorButtonV2));

        /// <summary>
        /// Bubbling event raised after each SelectedColor change, once SelectedBrush already holds
        /// the new color.
        /// </summary>
        public static readonly RoutedEvent SelectedColorChangedEvent =
          EventManager.RegisterRoutedEvent("SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RibbonColorButtonV2));
        #endregion

        #region RoutedCommands
        /// <summary>
        /// Bound for every instance by the static constructor; its parameter is turned into a
        /// string with ToString and parsed by OnSetSelectedColorCommand.
        /// </summary>
        public static readonly RoutedCommand SetSelectedColorCommand = new RoutedCommand("SetSelectedColor", typeof(RibbonColorButtonV2));
        #endregion

        #region Methods.V2
        /// <summary>
        /// Returns the StiWpfV2ControlID for this control; virtual so derived controls can report a
        /// different value.
        /// </summary>
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonColorButtonV2;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each localized label is looked up again on every read, and every ampersand is removed
        /// from the returned text.
        /// </summary>
        public static string LocalizationMoreColors
        {
            get
            {
                return StiLocalization.Get("Gui", "colorpicker_morecolors").Replace("&", "");
            }
        }
        public static string LocalizationNoFill
        {
            get
            {
                return StiLocalization.Get("Gui", "colorpicker_nofill").Replace("&", "");
            }
        }
        public static string LocalizationStandardColors
        {
            get
            {
                return StiLocalization.Get("Gui", "colorpicker_standardcolorslabel").Replace("&", "");
            }
        }
        public static string LocalizationThemeColors
        {
            get
            {
                return StiLocalization.Get("Gui", "colorpicker_themecolorslabel").Replace("&", "");
            }
        }
        /// <summary>
        /// Gets or sets content displayed in popup colors area.
        /// </summary>
        [DefaultValue(null)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets more colors image.
        /// </summary>
        [Category(PropertyCategory.Appearance)]
        [DefaultValue(null)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public BitmapImage IconMoreColors
        {
            get { return (BitmapImage)GetValue(IconMoreColorsProperty); }
            set { SetValue(IconMoreColorsProperty, value); }
        }

        /// <summary>
        /// Gets selected color.
        /// </summary>
        [Category(PropertyCategory.Appearance)]
        [DefaultValue(null)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public Color SelectedColor
        {
            get
            {
                return (Color)GetValue(SelectedColorProperty);
            }
            set
            {
                SetValue(SelectedColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the image source for the icon of the color button.
        /// </summary>
        [Category(PropertyCategory.Appearance)]
        [DefaultValue(null)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Gets selected brush.
        /// </summary>
        [Category(PropertyCategory.Appearance)]
        [DefaultValue(null)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public Brush SelectedBrush
        {
            get
            {
                return (Brush)GetValue(SelectedBrushProperty);
            }
            set
            {
                SetValue(SelectedBrushProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets transparency mode.
        /// </summary>
        [Category(PropertyCategory.Behavior)]
        [DefaultValue(null)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public bool IsTransparent
        {
            get { return (bool)GetValue(IsTransparentProperty); }
            set { SetValue(IsTransparentProperty, value); }
        }

        /// <summary>
        /// Gets or sets corners radius of button.
        /// </summary>
        [Category(PropertyCategory.Appearance)]
        [DefaultValue(null)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// Gets or sets simple mode.
        /// </summary>
        [Category(PropertyCategory.Behavior)]
        [DefaultValue(null)]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public bool IsSimpleMode
        {
            get { return (bool)GetValue(IsSimpleModeProperty); }
            set { SetValue(IsSimpleModeProperty, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Hooks the template's Popup part so the colors panel is built on first opening; if the
        /// template has no part named Popup, this class never fills DropDownContent.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var p = GetTemplateChild("Popup") as Popup;
            if (p != null)
            {
                p.Opened += PopupWindow_Opened;
            }
        }

        /// <summary>
        /// Unsubscribes itself first, so the panel is created once per template popup; a re-applied
        /// template hooks its new popup and gets a fresh panel. The panel is given this button and
        /// is stored both in the field, for Localize, and in DropDownContent, for display.
        /// </summary>
        private void PopupWindow_Opened(object sender, EventArgs e)
        {
            Popup thisControl = (Popup)sender;
            thisControl.Opened -= PopupWindow_Opened;
            this.colorsControl = new StiRibbonColorsControl(this);
            SetValue(DropDownContentProperty, colorsControl);
        }

        /// <summary>
        /// Raises the given routed event from this control; the SelectedColor change callback calls
        /// it.
        /// </summary>
        internal void OnSelectedColorChanged(RoutedEventArgs e)
        {
            base.RaiseEvent(e);
        }

        /// <summary>
        /// Occurs when the color has changed.
        /// </summary>
        public event RoutedEventHandler SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        /// <summary>
        /// Loads the more-colors image from StiReportWpfImages into IconMoreColors; the constructor
        /// calls it only outside design mode.
        /// </summary>
        private void DoScale()
        {
            SetValue(IconMoreColorsProperty, StiReportWpfImages.ColorButton.MoreColors().ToReportWpfBitmapImage()); 
        }

        /// <summary>
        /// Forwards to the colors panel when it exists.
        /// </summary>
        public virtual void Localize()
        {
            this.colorsControl?.Localize();
        }

        /// <summary>
        /// Setting the color updates SelectedBrush and raises SelectedColorChanged through the
        /// change callback. The method then marks transparency from alpha, so A = 0 gives true, and
        /// clears IsChecked, the same step ClosePopup takes.
        /// </summary>
        public void SetNewColor(System.Windows.Media.Color color)
        {
            this.SelectedColor = color;
            this.IsTransparent = color.A == 0;
            this.IsChecked = false;
        }

        /// <summary>
        /// Handles SetSelectedColorCommand. A parameter that does not start with '#' is treated as
        /// a color name and converted through System.Drawing.Color. With '#', seven characters are
        /// read as RRGGBB with alpha 255, so "#FF8000" gives R 255, G 128, B 0. Any other length is
        /// read as AARRGGBB, so "#80FF0000" gives A 128, R 255, G 0, B 0.
        /// </summary>
        private static void OnSetSelectedColorCommand(object target, ExecutedRoutedEventArgs args)
        {
            RibbonColorButtonV2 thisComponent = (RibbonColorButtonV2)target;
            if (args.Command == RibbonColorButtonV2.SetSelectedColorCommand)
            {
                string color = args.Parameter.ToString();
                if (!color.StartsWith("#"))
                {
                    thisComponent.SelectedColor = System.Drawing.Color.FromName(color).ToWpfColor();
                }
                else
                {
                    if (color.Length == 7)
                    {
                        byte r = byte.Parse(color.Substring(1, 2), NumberStyles.HexNumber);
                        byte g = byte.Parse(color.Substring(3, 2), NumberStyles.HexNumber);
                        byte b = byte.Parse(color.Substring(5, 2), NumberStyles.HexNumber);
                        thisComponent.SelectedColor = System.Windows.Media.Color.FromArgb(255, r, g, b);
                    }
                    else
                    {
                        byte a = byte.Parse(color.Substring(1, 2), NumberStyles.HexNumber);
                        // Zero alpha maps to Colors.Transparent whatever the RGB digits are, so
                        // "#00123456" yields the same color as "#00FFFFFF".
                        if (a == 0)
                        {
                            thisComponent.SelectedColor = System.Windows.Media.Colors.Transparent;
                        }
                        else
                        {
                            byte r = byte.Parse(color.Substring(3, 2), NumberStyles.HexNumber);
                            byte g = byte.Parse(color.Substring(5, 2), NumberStyles.HexNumber);
                            byte b = byte.Parse(color.Substring(7, 2), NumberStyles.HexNumber);
                            thisComponent.SelectedColor = System.Windows.Media.Color.FromArgb(a, r, g, b);
                        }
                    }
                }
                // Derives IsTransparent from the final alpha for all three parse paths, then
                // clears IsChecked as SetNewColor does.
                thisComponent.SetValue(RibbonColorButtonV2.IsTransparentProperty, thisComponent.SelectedColor.A == 0);
                thisComponent.IsChecked = false;
            }
        }

        /// <summary>
        /// Always lets the command run; parsing happens only in the executed handler.
        /// </summary>
        private static void OnQuerySetSelectedColorCommand(object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        /// <summary>
        /// Closes the drop-down by clearing the toggle's checked state.
        /// </summary>
        public void ClosePopup()
        {
            this.IsChecked = false;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// In design mode the constructor stops before loading the theme and the more-colors image.
        /// </summary>
        public RibbonColorButtonV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);

            DoScale();
        }

        /// <summary>
        /// Registers the command binding once per type, so every instance handles
        /// SetSelectedColorCommand without bindings of its own.
        /// </summary>
        static RibbonColorButtonV2()
        {
            RegisterCommandHandler(typeof(RibbonColorButtonV2), RibbonColorButtonV2.SetSelectedColorCommand,
                new ExecutedRoutedEventHandler(RibbonColorButtonV2.OnSetSelectedColorCommand),
                new CanExecuteRoutedEventHandler(RibbonColorButtonV2.OnQuerySetSelectedColorCommand));
        }
        #endregion

        #region Local functions
        /// <summary>
        /// Wraps CommandManager.RegisterClassCommandBinding, attaching a binding for the command
        /// with both handlers to every instance of controlType.
        /// </summary>
        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        internal static void RegisterCommandHandler(
            Type controlType,
            RoutedCommand command,
            ExecutedRoutedEventHandler executedRoutedEventHandler,
            CanExecuteRoutedEventHandler canExecuteRoutedEventHandler)
        {
            CommandManager.RegisterClassCommandBinding(controlType, new CommandBinding(command,
                executedRoutedEventHandler,
                canExecuteRoutedEventHandler));
        }

        /// <summary>
        /// Runs on each SelectedColor change. It builds a new SolidColorBrush from the new value
        /// before raising SelectedColorChanged, so handlers see a brush that already matches the
        /// color.
        /// </summary>
        private static void OnSelectedColorProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            RibbonColorButtonV2 thisControl = sender as RibbonColorButtonV2;
            
            thisControl.SelectedBrush = new System.Windows.Media.SolidColorBrush((Color)e.NewValue);

            thisControl.OnSelectedColorChanged(new RoutedEventArgs(SelectedColorChangedEvent));
        }
        #endregion
    }
}
