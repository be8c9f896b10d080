using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Checkable menu item (a tool, such as the pen of the signature editor) whose submenu holds the
    /// colour palette; the chosen colour is kept in SelectedBrush, black by default.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiCheckableColorMenuItem : MenuItem, IStiWpfV3Control, IStiColorButton
    {
        #region Fields
        private readonly StiColorsControl colorsControl;
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiCheckableColorMenuItem;
        }
        #endregion

        #region Properties
        public static readonly DependencyProperty SelectedBrushProperty = DependencyProperty.Register("SelectedBrush", typeof(SolidColorBrush), typeof(StiCheckableColorMenuItem), new FrameworkPropertyMetadata(Brushes.Black));

        public SolidColorBrush SelectedBrush
        {
            get { return (SolidColorBrush)GetValue(SelectedBrushProperty); }
            set { SetValue(SelectedBrushProperty, value); }
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiCheckableColorMenuItem));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Color SelectedColor => this.SelectedBrush.Color;
        #endregion

        #region Events
        /// <summary>
        /// Raised with the new colour (boxed) as the sender.
        /// </summary>
        public event EventHandler SelectedColorChanged;
        #endregion

        #region Methods
        public void Localize()
        {
            this.colorsControl.Localize();
        }
        #endregion

        #region IStiColorButton
        public void SetNewColor(Color color)
        {
            this.IsSubmenuOpen = false;
            this.SelectedBrush = new SolidColorBrush(color);
            this.SelectedColorChanged?.Invoke(color, EventArgs.Empty);
        }

        public Color GetCurrentColor()
        {
            return this.SelectedColor;
        }

        public void ClosePopup()
        {
            this.IsSubmenuOpen = false;
        }
        #endregion

        public StiCheckableColorMenuItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            this.IsCheckable = true;
            this.colorsControl = new StiColorsControl(this);
            this.Items.Add(this.colorsControl);
        }
    }
}
