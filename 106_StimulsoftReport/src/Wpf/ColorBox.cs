/*
 * Two WPF color pickers and one content wrapper. ColorBox (a ComboBox) and ColorButton (a
 * ToggleButton) each keep a SelectedColor and a SelectedBrush derived from it. Each changes that
 * color through two routed commands: one parses a hex string from the command parameter, and the
 * other opens the Windows Forms color dialog. Class-level command bindings set up in each static
 * constructor send every command raised on an instance to these static handlers. Both pickers
 * share one static array of dialog custom colors. CachedControl swaps its visual content for a
 * bitmap snapshot while the mouse is outside it and puts the live content back when the mouse
 * enters.
 */
#region Import
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Localization;
#endregion Import

namespace Stimulsoft.Report.Wpf
{
    #region ColorBox
    /// <summary>
    /// A drop-down color picker whose selected color can be changed by the SetSelectedColor and
    /// MoreColors commands. Its drop-down closes after either command runs.
    /// </summary>
    public class ColorBox : ComboBox
    {
        /// <summary>
        /// SelectedColor binds two-way by default, unlike the ColorButton version. Each change runs
        /// OnSelectedColorProperty, which rebuilds SelectedBrush.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            "SelectedColor", typeof (Color), typeof (ColorBox), new FrameworkPropertyMetadata(
            Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                          FrameworkPropertyMetadataOptions.AffectsRender |
                          FrameworkPropertyMetadataOptions.AffectsMeasure, OnSelectedColorProperty ) );

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon", typeof (object), typeof (ColorBox), new FrameworkPropertyMetadata( null ) );

        /// <summary>
        /// SelectedBrush holds the brush derived from SelectedColor. It can also be set on its own
        /// without changing SelectedColor.
        /// </summary>
        public static readonly DependencyProperty SelectedBrushProperty = DependencyProperty.Register(
            "SelectedBrush", typeof (Brush), typeof (ColorBox), new FrameworkPropertyMetadata(
            Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender |
                          FrameworkPropertyMetadataOptions.AffectsMeasure ) );

        /// <summary>
        /// Each localization property looks up a "Gui" string on every read and removes every
        /// ampersand from it.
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

        public Color SelectedColor
        {
            get
            {
                return (Color)GetValue( SelectedColorProperty );
            }
            set
            {
                SetValue( SelectedColorProperty, value );
            }
        }

        public object Icon
        {
            get
            {
                return GetValue( IconProperty );
            }
            set
            {
                SetValue( IconProperty, value );
            }
        }

        public Brush SelectedBrush
        {
            get
            {
                return (Brush)GetValue( SelectedBrushProperty );
            }
            set
            {
                SetValue( SelectedBrushProperty, value );
                // SelectedBrushChanged is raised only here, in the CLR setter. A binding, style or
                // direct SetValue call on SelectedBrushProperty changes the value without raising
                // the event.
                InvokeSelectedBrushChanged();
            }
        }

        public event EventHandler SelectedBrushChanged;

        private void InvokeSelectedBrushChanged()
        {
            if ( SelectedBrushChanged != null )
                SelectedBrushChanged( this, EventArgs.Empty );
        }

        /// <summary>
        /// The property is registered only on ColorBox, so sender is always a ColorBox. Going
        /// through the CLR setter makes a color change also raise SelectedBrushChanged.
        /// </summary>
        private static void OnSelectedColorProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            var colorBox = sender as ColorBox;
            colorBox.SelectedBrush = new SolidColorBrush( (Color)e.NewValue );
        }

        public static readonly RoutedCommand SetSelectedColorCommand = new RoutedCommand(
            "SetSelectedColor", typeof (ColorBox) );

        /// <summary>
        /// Runs for every SetSelectedColorCommand sent to a ColorBox through the class binding. The
        /// parameter's string form must be at least nine characters long with hex pairs at offsets
        /// 1, 3, 5 and 7; the first character is skipped. A shorter string throws
        /// ArgumentOutOfRangeException, non-hex text throws FormatException, and a null parameter
        /// throws NullReferenceException.
        /// </summary>
        private static void OnSetSelectedColorCommand(object target, ExecutedRoutedEventArgs args)
        {
            var colorBox = (ColorBox)target;

            if (args.Command == SetSelectedColorCommand)
            {
                var hexstr = args.Parameter.ToString();
                byte r = byte.Parse(hexstr.Substring(1, 2), NumberStyles.HexNumber);
                byte g = byte.Parse(hexstr.Substring(3, 2), NumberStyles.HexNumber);
                byte b = byte.Parse(hexstr.Substring(5, 2), NumberStyles.HexNumber);
                byte a = byte.Parse(hexstr.Substring(7, 2), NumberStyles.HexNumber);

                // Color.FromArgb takes alpha, red, green, blue in that order, so the four pairs go
                // in as read. For example, "#FF102030" gives alpha 0xFF, red 0x10, green 0x20,
                // blue 0x30.
                colorBox.SelectedColor = Color.FromArgb(r, g, b, a);
                colorBox.IsDropDownOpen = false;
            }
        }

        /// <summary>
        /// The command is always enabled, so any control bound to it never greys out.
        /// </summary>
        private static void OnQuerySetSelectedColorCommand(object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        public static readonly RoutedCommand MoreColorsCommand = new RoutedCommand(
            "MoreColors", typeof (ColorBox) );

        /// <summary>
        /// Custom colors from the last color dialog, shared by ColorBox and ColorButton for the
        /// life of the process. It is null until a dialog has been shown once.
        /// </summary>
        internal static int[] customColors = null;

        /// <summary>
        /// Shows a modal Windows Forms ColorDialog fully opened and seeded with the shared custom
        /// colors. The selected color changes only when the user confirms.
        /// </summary>
        private static void OnMoreColorsCommand(object target, ExecutedRoutedEventArgs args)
        {
            var colorBox = (ColorBox)target;

            if (args.Command == MoreColorsCommand)
            {
                using (var dialog = new System.Windows.Forms.ColorDialog())
                {
                    dialog.AllowFullOpen = true;
                    dialog.AnyColor = true;
                    dialog.FullOpen = true;
                    if (customColors != null)
                        dialog.CustomColors = customColors;

                    // Here FromArgb gets the dialog color's channels in alpha, red, green, blue
                    // order, so the color is copied channel for channel.
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        colorBox.SelectedColor = Color.FromArgb(dialog.Color.A,
                                                                dialog.Color.R,
                                                                dialog.Color.G,
                                                                dialog.Color.B);

                    // The custom colors are saved even when the dialog is cancelled, so colors the
                    // user added survive into the next dialog from either picker.
                    customColors = dialog.CustomColors;
                }

                // The drop-down closes whether the user confirmed or cancelled.
                colorBox.IsDropDownOpen = false;
            }
        }

        private static void OnQueryMoreColorsCommand(object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        /// <summary>
        /// Registers a class-level binding, so every instance of controlType handles the command.
        /// The target passed to the handlers is the instance on which the command was raised.
        /// </summary>
        internal static void RegisterCommandHandler(Type controlType, RoutedCommand command, ExecutedRoutedEventHandler executedRoutedEventHandler, CanExecuteRoutedEventHandler canExecuteRoutedEventHandler)
        {
            CommandManager.RegisterClassCommandBinding(
                controlType,
                new CommandBinding(command, executedRoutedEventHandler, canExecuteRoutedEventHandler)
            );
        }

        public ColorBox()
        {
        }

        /// <summary>
        /// Runs once before the first ColorBox is used. It binds both commands to their handlers
        /// and makes the control look up a style keyed by its own type instead of the ComboBox one.
        /// </summary>
        static ColorBox()
        {
            RegisterCommandHandler(
                typeof(ColorBox), 
                SetSelectedColorCommand, 
                OnSetSelectedColorCommand, 
                OnQuerySetSelectedColorCommand);

            RegisterCommandHandler(
                typeof(ColorBox), 
                MoreColorsCommand, 
                OnMoreColorsCommand, 
                OnQueryMoreColorsCommand);

            DefaultStyleKeyProperty.OverrideMetadata(typeof (ColorBox), new FrameworkPropertyMetadata(typeof (ColorBox)));
        }
    }
    #endregion

    #region ColorButton
    /// <summary>
    /// A toggle-button color picker with the same commands and properties as ColorBox. It also
    /// raises a bubbling SelectedColorChanged routed event, and it unchecks itself where ColorBox
    /// closes its drop-down.
    /// </summary>
    public class ColorButton : ToggleButton
    {
        /// <summary>
        /// Unlike ColorBox, this SelectedColor is not two-way by default, so a binding that should
        /// write back needs Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            "SelectedColor", typeof (Color), typeof (ColorButton), new FrameworkPropertyMetadata(
            Colors.Black, FrameworkPropertyMetadataOptions.AffectsRender |
                          FrameworkPropertyMetadataOptions.AffectsMeasure, OnSelectedColorProperty ) );

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            "Icon", typeof (object), typeof (ColorButton), new FrameworkPropertyMetadata( null ) );

        public static readonly DependencyProperty SelectedBrushProperty = DependencyProperty.Register(
            "SelectedBrush", typeof (Brush), typeof (ColorButton), new FrameworkPropertyMetadata(
            Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender |
                          FrameworkPropertyMetadataOptions.AffectsMeasure ) );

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

        public Color SelectedColor
        {
            get
            {
                return (Color)GetValue( SelectedColorProperty );
            }
            set
            {
                SetValue( SelectedColorProperty, value );
            }
        }

        public object Icon
        {
            get
            {
                return GetValue( IconProperty );
            }
            set
            {
                SetValue( IconProperty, value );
            }
        }

        /// <summary>
        /// Setting SelectedBrush here raises no event; only color changes do, through
        /// SelectedColorChangedEvent.
        /// </summary>
        public Brush SelectedBrush
        {
            get
            {
                return (Brush)GetValue( SelectedBrushProperty );
            }
            set
            {
                SetValue( SelectedBrushProperty, value );
            }
        }

        /// <summary>
        /// First updates SelectedBrush, then raises SelectedColorChanged, so handlers of the routed
        /// event already see the new brush.
        /// </summary>
        private static void OnSelectedColorProperty(object sender, DependencyPropertyChangedEventArgs e)
        {
            var colorButton = sender as ColorButton;
            colorButton.SelectedBrush = new SolidColorBrush((Color)e.NewValue);
            colorButton.OnSelectedColorChanged(new RoutedEventArgs(SelectedColorChangedEvent));
        }

        internal void OnSelectedColorChanged(RoutedEventArgs e)
        {
            RaiseEvent(e);
        }

        /// <summary>
        /// Bubbles from the button up through its ancestors, so a container can handle color
        /// changes from many buttons in one place.
        /// </summary>
        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ColorButton));

        public event RoutedEventHandler SelectedColorChanged 
        {
             add 
             { 
                AddHandler(SelectedColorChangedEvent, value);
             }
             remove 
             {
                RemoveHandler(SelectedColorChangedEvent, value); 
             }
        }

        public static readonly RoutedCommand SetSelectedColorCommand = new RoutedCommand(
            "SetSelectedColor", typeof(ColorButton));

        /// <summary>
        /// Parses the parameter the same way as ColorBox. It needs nine or more characters with hex
        /// pairs at offsets 1, 3, 5 and 7, so "#FF102030" gives alpha 0xFF, red 0x10, green 0x20,
        /// blue 0x30. Shorter, non-hex or null input throws.
        /// </summary>
        private static void OnSetSelectedColorCommand(object target, ExecutedRoutedEventArgs args)
        {
            var colorButton = (ColorButton)target;

            if (args.Command == SetSelectedColorCommand)
            {
                var hexstr = args.Parameter.ToString();
                byte r = byte.Parse(hexstr.Substring(1, 2), NumberStyles.HexNumber);
                byte g = byte.Parse(hexstr.Substring(3, 2), NumberStyles.HexNumber);
                byte b = byte.Parse(hexstr.Substring(5, 2), NumberStyles.HexNumber);
                byte a = byte.Parse(hexstr.Substring(7, 2), NumberStyles.HexNumber);

                colorButton.SelectedColor = Color.FromArgb(r, g, b, a);
                // Unchecking the toggle button is this control's way of ending the selection after
                // a color is set.
                colorButton.IsChecked = false;
            }
        }

        private static void OnQuerySetSelectedColorCommand(object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        public static readonly RoutedCommand MoreColorsCommand = new RoutedCommand(
            "MoreColors", typeof(ColorButton));

        /// <summary>
        /// Same dialog flow as ColorBox. It reads and writes ColorBox.customColors, so custom
        /// colors are shared between both picker types.
        /// </summary>
        private static void OnMoreColorsCommand(object target, ExecutedRoutedEventArgs args)
        {
            var colorButton = (ColorButton)target;

            if (args.Command == MoreColorsCommand)
            {
                using (var dialog = new System.Windows.Forms.ColorDialog())
                {
                    dialog.AllowFullOpen = true;                
                    dialog.AnyColor = true;                 
                    dialog.FullOpen = true;
                    if (ColorBox.customColors != null)
                        dialog.CustomColors = ColorBox.customColors;

                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            colorButton.SelectedColor = Color.FromArgb( dialog.Color.A,
                                                                            dialog.Color.R,
                                                                            dialog.Color.G,
                                                                            dialog.Color.B);

                    // Saved even when the dialog is cancelled.
                    ColorBox.customColors = dialog.CustomColors;
                }

                colorButton.IsChecked = false;
            }
        }
        
        private static void OnQueryMoreColorsCommand(object target, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        internal static void RegisterCommandHandler(Type controlType, RoutedCommand command, ExecutedRoutedEventHandler executedRoutedEventHandler, CanExecuteRoutedEventHandler canExecuteRoutedEventHandler)
        {
            CommandManager.RegisterClassCommandBinding(
                controlType,
                new CommandBinding(command, executedRoutedEventHandler, canExecuteRoutedEventHandler)
            );
        }

        public ColorButton()
        {
        }

        /// <summary>
        /// Binds both commands for every ColorButton and points the default style lookup at the
        /// ColorButton type.
        /// </summary>
        static ColorButton()
        {
            RegisterCommandHandler(
                typeof(ColorButton), 
                SetSelectedColorCommand, 
                OnSetSelectedColorCommand, 
                OnQuerySetSelectedColorCommand);

            RegisterCommandHandler(
                typeof(ColorButton), 
                MoreColorsCommand, 
                OnMoreColorsCommand, 
                OnQueryMoreColorsCommand);

            DefaultStyleKeyProperty.OverrideMetadata(typeof (ColorButton), new FrameworkPropertyMetadata(typeof (ColorButton)));
        }
    }
    #endregion

    #region CachedControl
    /// <summary>
    /// Replaces its visual content with a static Image of it while the mouse is outside, and puts
    /// the live content back when the mouse enters.
    /// </summary>
    public class CachedControl : ContentControl 
    {
        #region Fields
        private RenderTargetBitmap cachedBitmap;
        private System.Windows.Controls.Image cachedImage;
        /// <summary>
        /// The original content, held while an Image snapshot stands in its place.
        /// </summary>
        private object cachedControl;
        /// <summary>
        /// True while Content has been swapped for the snapshot; it guards both CreateCache and
        /// RemoveCache against running twice.
        /// </summary>
        private bool isCached = false;
        #endregion

        #region Methods
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            RemoveCache();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            CreateCache();
        }

        /// <summary>
        /// When cached, the live content is restored before the base render and then snapshotted
        /// again, so the bitmap is rebuilt from current content at the current size.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            if (this.isCached)
            {
                this.RemoveCache();
                base.OnRender(drawingContext);
                this.CreateCache();
            }
            else
                base.OnRender(drawingContext);
        }

        private void CreateCache()
        {
            // Content that is not a Visual, such as a plain string, is never cached. The isCached
            // check also stops the Image from being snapshotted in place of the real content.
            if (this.isCached || !(this.Content is Visual)) return;
            this.isCached = true;

            this.cachedControl = this.Content;
            // The bitmap size comes from the control's actual size truncated to whole pixels at 96
            // DPI, so a width of 120.7 gives 120 pixels.
            this.cachedBitmap = new RenderTargetBitmap((int)this.ActualWidth, (int)this.ActualHeight, 96, 96, PixelFormats.Pbgra32);
            this.cachedBitmap.Render(this.Content as Visual);
            this.cachedImage = new System.Windows.Controls.Image();
            this.cachedImage.Source = this.cachedBitmap;
            this.Content = this.cachedImage;
        }

        private void RemoveCache()
        {
            if (!this.isCached) return;

            this.isCached = false;
            // The saved content is put back only if Content is still the snapshot. If Content was
            // replaced in the meantime, the new content stays and the saved one is dropped.
            if (this.Content == this.cachedImage)
                this.Content = this.cachedControl;
            // Releasing the references lets the bitmap and image be collected; the next
            // CreateCache builds new ones.
            this.cachedControl = null;
            this.cachedBitmap = null;
            this.cachedImage = null;
        }
        #endregion
    }
    #endregion
}
