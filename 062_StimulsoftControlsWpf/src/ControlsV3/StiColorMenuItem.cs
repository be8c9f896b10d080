/*
 * Provides a WPF menu item that lets the user pick a color, keeping the choice in a private Color
 * field and mirroring it into the SelectedBrush dependency property for binding. The drop-down
 * content is a StiColorsControl built with a reference back to this item, and it is created the
 * first time the template's "Popup" part opens. Colors arrive either through SetNewColor or
 * through the class-level SetSelectedColorCommand, whose string parameter is parsed as a color
 * name, "#RRGGBB" or "#AARRGGBB". Both paths then set IsTransparent from the alpha channel and
 * clear IsChecked. Each accepted change raises the bubbling SelectedColorChanged routed event.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
	[DesignTimeVisible(false)]
	public sealed class StiColorMenuItem : System.Windows.Controls.MenuItem, IStiWpfV3Control, IStiColorButton
	{
		#region Properties

		public object DropDownContent
		{
			get
			{
				return GetValue(DropDownContentProperty);
			}
			set
			{
				SetValue(DropDownContentProperty, value);
			}
		}
		public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
			"DropDownContent", typeof(object), typeof(StiColorMenuItem));

		public BitmapImage IconMoreColors
        {
            get
            {
                return (BitmapImage)GetValue(IconMoreColorsProperty);
            }
            set
            {
                SetValue(IconMoreColorsProperty, value);
            }
        }

        public static readonly DependencyProperty IconMoreColorsProperty = DependencyProperty.Register(
            "IconMoreColors", typeof(System.Windows.Media.Imaging.BitmapImage), typeof(StiColorMenuItem));

		/// <summary>
		/// Backing store for SelectedColor; it starts as black to match the SelectedBrush default
		/// of Brushes.Black.
		/// </summary>
		private System.Windows.Media.Color selectedColor = System.Windows.Media.Colors.Black;

		public System.Windows.Media.Color SelectedColor
		{
			get
			{				
				return selectedColor;
			}
			set
			{
				// Assignments made while SelectedColorChanged is being raised, for example from a
				// handler, are dropped so a handler cannot recurse into this setter.
				if (this.lockChanged)
					return;

				selectedColor = value;
				// Replaces SelectedBrush with a new SolidColorBrush on every accepted assignment,
				// so bindings to the brush see the change.
				SetValue(SelectedBrushProperty, new SolidColorBrush(value));

				this.lockChanged = true;
				OnSelectedColorChanged(new RoutedEventArgs(SelectedColorChangedEvent));
				this.lockChanged = false;
			}
		}

		public System.Windows.Media.Brush SelectedBrush
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(SelectedBrushProperty);
			}
			set
			{
				SetValue(SelectedBrushProperty, value);
			}
		}
		public static readonly DependencyProperty SelectedBrushProperty = DependencyProperty.Register(
			"SelectedBrush", typeof(System.Windows.Media.Brush), typeof(StiColorMenuItem),
			new FrameworkPropertyMetadata(System.Windows.Media.Brushes.Black));

		public bool IsTransparent
        {
            get
            {
                return (bool)GetValue(IsTransparentProperty);
            }
            set
            {
                SetValue(IsTransparentProperty, value);
            }
        }

        public static readonly DependencyProperty IsTransparentProperty = DependencyProperty.Register(
            "IsTransparent", typeof(bool), typeof(StiColorMenuItem));

        public bool ShowTransparentButton
        {
            get
            {
                return (bool)GetValue(ShowTransparentButtonProperty);
            }
            set
            {
                SetValue(ShowTransparentButtonProperty, value);
            }
        }

        public static readonly DependencyProperty ShowTransparentButtonProperty = DependencyProperty.Register(
            "ShowTransparentButton", typeof(bool), typeof(StiColorMenuItem), new PropertyMetadata(true));

        #endregion

        #region Events

        /// <summary>
        /// Bubbles, so handlers on ancestors of the item also receive it.
        /// </summary>
        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
			"SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiColorMenuItem));

		internal void OnSelectedColorChanged(RoutedEventArgs e)
		{
			RaiseEvent(e);
		}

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

		#endregion

		#region Commands

		public static readonly RoutedCommand SetSelectedColorCommand = new RoutedCommand("SetSelectedColor", typeof(StiColorMenuItem));

		/// <summary>
		/// Binds the command once for the class rather than per instance, so every StiColorMenuItem
		/// handles SetSelectedColorCommand routed to it.
		/// </summary>
		static StiColorMenuItem()
		{
			RegisterCommandHandler(typeof(StiColorMenuItem), SetSelectedColorCommand, new ExecutedRoutedEventHandler(OnSetSelectedColorCommand), new CanExecuteRoutedEventHandler(OnQuerySetSelectedColorCommand));
		}
		#endregion

		#region Methods
		public StiColorMenuItem()
		{
			StiWpfV3ThemeHelper.LoadControlTheme(this);
			DoScaling();
        }

        public StiWpfV3ControlID GetV3ID()
		{
			return StiWpfV3ControlID.StiColorMenuItem;
		}

		public static string LocalizationMoreColors
		{
			get
			{
				// Removes every '&' from the localized text before it is returned.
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

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The part may be absent from a custom template; in that case no drop-down content is
			// ever created.
			var popup = GetTemplateChild("Popup") as Popup;

			if (popup != null)
            {
                popup.Opened += PopupWindow_Opened;
            }
		}

		private void PopupWindow_Opened(object sender, EventArgs e)
		{
            var popup = ((Popup)sender);
			// Unsubscribes at once so the colors control is built only on the first opening and
			// reused afterwards.
			popup.Opened -= PopupWindow_Opened;

			colorsControl = new StiColorsControl(this);
			// The transparent option is hidden only if ShowTransparentButton is false at the first
			// opening; later changes do not reach the control already built.
			if (!ShowTransparentButton)
				colorsControl.HideTransparentButton();

			SetValue(DropDownContentProperty, colorsControl);
		}

        private void DoScaling()
        {
            SetValue(IconMoreColorsProperty, StiControlsWpfImages.Editor.MoreColors().ToBitmapImage());
        }

		private StiColorsControl colorsControl = null;

		/// <summary>
		/// Re-entrancy flag for the SelectedColor setter; it is true only while
		/// SelectedColorChanged is being raised.
		/// </summary>
		private bool lockChanged = false;

		public void Localize()
		{
			// Does nothing until the popup has opened once, because colorsControl is still null
			// before then.
			colorsControl?.Localize();
		}

		public System.Windows.Media.Color GetCurrentColor()
		{
			return selectedColor;
		}

		public void SetNewColor(System.Windows.Media.Color color)
		{
			this.SelectedColor = color;
			// A color with zero alpha counts as transparent whatever its RGB values.
			SetValue(IsTransparentProperty, color.A == 0);
			// Clearing IsChecked is the same step ClosePopup performs.
			this.IsChecked = false;
		}

		private static void OnSetSelectedColorCommand(object target, ExecutedRoutedEventArgs args)
		{
			var colorButton = ((StiColorMenuItem)target);
			
			if (args.Command == StiColorMenuItem.SetSelectedColorCommand)
			{
				// The parameter must be non-null; its string form selects one of the three parsing
				// branches below.
				var colorString = args.Parameter.ToString();

				var colorStringWpf = colorString.ToString();
				// Strings without a leading '#' are treated as color names and resolved through
				// System.Drawing.
				if (!colorStringWpf.StartsWith("#"))
				{
					var drawingColor = System.Drawing.Color.FromName(colorStringWpf);
					colorButton.SelectedColor = drawingColor.ToWpfColor();
				}
				else if (colorStringWpf.Length == 7)
				{
					// "#RRGGBB" form: for example "#FF8000" gives r=255, g=128, b=0, with alpha
					// fixed at 255.
					var r = byte.Parse(colorStringWpf.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
					var g = byte.Parse(colorStringWpf.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
					var b = byte.Parse(colorStringWpf.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
					colorButton.SelectedColor = System.Windows.Media.Color.FromArgb(255, r, g, b);
				}
				else
				{
					// Any other '#' length is read as "#AARRGGBB" with alpha in the first two hex
					// digits; for example "#80FF0000" gives a=128, r=255, g=0, b=0.
					var a = byte.Parse(colorStringWpf.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
					// Zero alpha short-circuits to Colors.Transparent, so the RGB digits after
					// "#00" are never parsed.
					if (a == 0)
						colorButton.SelectedColor = System.Windows.Media.Colors.Transparent;
					else
					{
						var r = byte.Parse(colorStringWpf.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
						var g = byte.Parse(colorStringWpf.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
						var b = byte.Parse(colorStringWpf.Substring(7, 2), System.Globalization.NumberStyles.HexNumber);
						colorButton.SelectedColor = System.Windows.Media.Color.FromArgb(a, r, g, b);
					}
				}
				
				// Reads SelectedColor back rather than the parsed value, applying the same
				// transparency rule as SetNewColor.
				colorButton.SetValue(StiColorMenuItem.IsTransparentProperty, colorButton.SelectedColor.A == 0);
				colorButton.IsChecked = false;
			}
		}

		private static void OnQuerySetSelectedColorCommand(object target, CanExecuteRoutedEventArgs args)
		{
			// The command is always enabled for this control.
			args.CanExecute = true;
		}

		public void ClosePopup()
		{
			this.IsChecked = false;
		}
		#endregion

		#region Helper methods

		/// <summary>
		/// Registers a command with its execute and can-execute handlers as a class-level binding
		/// for controlType.
		/// </summary>
		internal static void RegisterCommandHandler(Type controlType, RoutedCommand command,
			ExecutedRoutedEventHandler executedRoutedEventHandler, CanExecuteRoutedEventHandler canExecuteRoutedEventHandler)
		{
			CommandManager.RegisterClassCommandBinding(controlType,
				new CommandBinding(command, executedRoutedEventHandler, canExecuteRoutedEventHandler));
		}

		#endregion
	}
}
