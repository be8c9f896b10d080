/*
 * A menu item holds a selected color and fills its submenu with a line color picker item and a
 * More Colors item. The picker builds its colors lazily when the submenu popup first opens, or
 * when More Colors is clicked. A picked color comes back through SetNewColor, which closes the
 * submenu, stores a new SelectedBrush and raises SelectedColorChanged.
 */
#pragma warning disable CS1591
using System;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiCheckableColorMenuItem : StiMenuItem, IStiWpfV2Control
	{
		#region Fields
        private StiLineColorPickerMenuItemInternal colorPickerMenuItem;
        private StiMenuItem menuItemMoreColors;
        #endregion

        #region Properties
        /// <summary>
        /// ShowText defaults to Collapsed.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ShowTextProperty = System.Windows.DependencyProperty.Register("ShowText", typeof(Visibility), typeof(StiCheckableColorMenuItem), new FrameworkPropertyMetadata(Visibility.Collapsed));
        public Visibility ShowText
        {
            get
            {
                return (Visibility)GetValue(ShowTextProperty);
            }
            set
            {
                SetValue(ShowTextProperty, value);
            }
        }
        /// <summary>
        /// The default brush is black, so SelectedColor reads black until a color is chosen or a
        /// brush is set.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SelectedBrushProperty = System.Windows.DependencyProperty.Register("SelectedBrush", typeof(SolidColorBrush), typeof(StiCheckableColorMenuItem), new FrameworkPropertyMetadata(Brushes.Black));
        public SolidColorBrush SelectedBrush
        {
            get
            {
                return (SolidColorBrush)GetValue(SelectedBrushProperty);
            }
            set
            {
                SetValue(SelectedBrushProperty, value);
            }
        }
        public static readonly System.Windows.DependencyProperty TextProperty = System.Windows.DependencyProperty.Register("Text", typeof(string), typeof(StiCheckableColorMenuItem));
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }
        #endregion

        public StiCheckableColorMenuItem()
		{
			if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
				return;

			// BuildItems must run before Localize, because Localize dereferences
			// menuItemMoreColors; in design mode neither runs.
			StiWpfV2ThemeHelper.LoadControlTheme(this);
            BuildItems();
            Localize();
		}
		#region Methods
		public void Localize()
        {
            colorPickerMenuItem?.Localize();
            // Any ampersands in the localized text are stripped before it becomes the header.
            menuItemMoreColors.Header = StiLocalization.Get("Gui", "colorpicker_morecolors").Replace("&", "");
        }
        public override StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiCheckableColorMenuItem;
        }
        public void SetNewColor(System.Windows.Media.Color color)
        {
            // The submenu is closed before the event fires, so handlers run with the menu already
            // shut.
            base.IsSubmenuOpen = false;
            InvokeSelectedColorChanged(color);
        }
		#endregion

        public System.Windows.Media.Color SelectedColor
        {
            get
            {
                // Reads whatever brush is current, including one assigned directly to
                // SelectedBrush rather than through SetNewColor.
                return this.SelectedBrush.Color;
            }
        }

        #region Events
        public event System.EventHandler SelectedColorChanged;
        private void InvokeSelectedColorChanged(System.Windows.Media.Color color)
        {
            this.SelectedBrush = new System.Windows.Media.SolidColorBrush(color);
            // Handlers receive the boxed Color as sender and empty arguments, so they get the new
            // color by unboxing sender rather than from this menu item.
            this.SelectedColorChanged?.Invoke(color, System.EventArgs.Empty);
        }
        #endregion

		private void BuildItems()
		{
			// The picker is given this item as its root so it can pass chosen colors back through
			// SetNewColor.
			this.colorPickerMenuItem = new StiLineColorPickerMenuItemInternal(this);
            this.menuItemMoreColors = new StiMenuItem();
            this.menuItemMoreColors.Icon = Images.StiReportWpfImages.ToReportWpfImage(Images.StiReportWpfImages.ColorButton.MoreColors());
			this.menuItemMoreColors.Click += MenuItemMoreColors_Click;

			this.Items.Add(this.colorPickerMenuItem);
            this.Items.Add(this.menuItemMoreColors);
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
            // Without a template part named Popup, the colors are built only when More Colors is
            // clicked.
            System.Windows.Controls.Primitives.Popup popup = this.GetTemplateChild("Popup") as System.Windows.Controls.Primitives.Popup;
			if (popup != null)
			{
                popup.Opened += PopupWindow_Opened;
			}
		}

		private void PopupWindow_Opened(object sender, System.EventArgs e)
		{
            System.Windows.Controls.Primitives.Popup popup = (System.Windows.Controls.Primitives.Popup)sender;
            // Unsubscribing makes this a one-time hook; InitColors also returns early if the
            // colors already exist, so a second call would do nothing.
            popup.Opened -= PopupWindow_Opened;

            colorPickerMenuItem?.InitColors();
		}   

		private void MenuItemMoreColors_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// colorPickerMenuItem exists here because BuildItems runs in the constructor whenever
			// not in design mode.
			this.colorPickerMenuItem.InvokeMoreColors();
		}
	}
}
#pragma warning restore CS1591
