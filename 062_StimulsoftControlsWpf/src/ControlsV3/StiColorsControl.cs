using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Stimulsoft.Base;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The palette that a colour button or colour menu item opens: the colours of the default theme,
    /// the standard colours, no fill and more colours (the colour picker window). A pick goes to the
    /// owner through IStiColorButton.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiColorsControl : UserControl
    {
        #region Fields
        private readonly IStiColorButton colorButton;
        private readonly StiLabelDefault labelThemeColors = new StiLabelDefault();
        private readonly StiLabelDefault labelStandardColors = new StiLabelDefault();
        private readonly StiHorizontalSeparator separatorTransparent = new StiHorizontalSeparator();
        private readonly StiColorButtonTransparent buttonTransparent = new StiColorButtonTransparent();
        private readonly StiColorButtonMoreColors buttonMoreColors = new StiColorButtonMoreColors();
        #endregion

        #region Methods
        public void Localize()
        {
            this.labelThemeColors.Text = StiColorMenuItem.LocalizationThemeColors;
            this.labelStandardColors.Text = StiColorMenuItem.LocalizationStandardColors;
            this.buttonTransparent.Content = StiColorMenuItem.LocalizationNoFill;
            this.buttonMoreColors.Content = StiColorMenuItem.LocalizationMoreColors;
        }

        internal void HideTransparentButton()
        {
            this.separatorTransparent.Visibility = Visibility.Collapsed;
            this.buttonTransparent.Visibility = Visibility.Collapsed;
        }

        private UniformGrid CreateRow(System.Drawing.Color[] colors, StiWpfV3ControlID kind)
        {
            var grid = new UniformGrid { Columns = colors.Length };
            foreach (var color in colors)
            {
                StiButton button;
                switch (kind)
                {
                    case StiWpfV3ControlID.StiColorButtonTop:
                        button = new StiColorButtonTop();
                        break;

                    case StiWpfV3ControlID.StiColorButtonCenter:
                        button = new StiColorButtonCenter();
                        break;

                    case StiWpfV3ControlID.StiColorButtonBottom:
                        button = new StiColorButtonBottom();
                        break;

                    default:
                        button = new StiColorButtonAll();
                        break;
                }

                button.Background = color.ToWpfBrush();
                button.Click += ButtonColor_Click;
                grid.Children.Add(button);
            }

            return grid;
        }

        private void ButtonColor_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.colorButton.SetNewColor(((SolidColorBrush)((Button)sender).Background).Color);
        }

        private void ButtonTransparent_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.colorButton.SetNewColor(Colors.Transparent);
        }

        private void ButtonMoreColors_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.colorButton.ClosePopup();

            var pickerForm = new StiColorPickerWindow(this.colorButton.GetCurrentColor());
            var owner = Application.Current?.Windows.Cast<Window>().LastOrDefault(x => x.IsActive);
            if (owner != null)
                pickerForm.Owner = owner;

            if (pickerForm.ShowDialog() == true)
                this.colorButton.SetNewColor(pickerForm.SelectedColor);
        }
        #endregion

        public StiColorsControl(IStiColorButton colorButton)
        {
            this.colorButton = colorButton;

            var theme = StiRibbonThemeCache.Get()[0];
            var panel = new StackPanel();

            panel.Children.Add(this.labelThemeColors);
            panel.Children.Add(CreateRow(theme.HeaderColors, StiWpfV3ControlID.StiColorButtonAll));

            var columns = new[]
            {
                theme.Column1Colors, theme.Column2Colors, theme.Column3Colors, theme.Column4Colors, theme.Column5Colors,
                theme.Column6Colors, theme.Column7Colors, theme.Column8Colors, theme.Column9Colors, theme.Column10Colors
            };
            for (var row = 0; row < 5; row++)
            {
                var kind = row == 0 ? StiWpfV3ControlID.StiColorButtonTop : row == 4 ? StiWpfV3ControlID.StiColorButtonBottom : StiWpfV3ControlID.StiColorButtonCenter;
                panel.Children.Add(CreateRow(columns.Select(c => c[row]).ToArray(), kind));
            }

            panel.Children.Add(this.labelStandardColors);
            panel.Children.Add(CreateRow(theme.FooterColors, StiWpfV3ControlID.StiColorButtonAll));

            panel.Children.Add(this.separatorTransparent);
            panel.Children.Add(this.buttonTransparent);
            panel.Children.Add(this.buttonMoreColors);

            this.buttonTransparent.Click += ButtonTransparent_Click;
            this.buttonMoreColors.Click += ButtonMoreColors_Click;

            this.Content = panel;
            this.Localize();
        }
    }
}
