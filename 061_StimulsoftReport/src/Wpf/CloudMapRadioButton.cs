using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// The radio button of a map in the map designer: the map's picture (ImageNormal, ImageMouseOver under the
    /// mouse) above its name (the Content).
    /// </summary>
    [DesignTimeVisible(false)]
    public class CloudMapRadioButton : CloudRadioButton
    {
        #region Fields
        private readonly Image image = new Image { Stretch = System.Windows.Media.Stretch.None };
        #endregion

        #region Properties
        public BitmapImage ImageNormal { get; set; }

        public BitmapImage ImageMouseOver { get; set; }
        #endregion

        #region Methods
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            this.image.Source = this.ImageMouseOver ?? this.ImageNormal;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.image.Source = this.ImageNormal;
        }
        #endregion

        public CloudMapRadioButton()
        {
            this.Loaded += (s, e) =>
            {
                if (this.Content is StackPanel) return;
                this.image.Source = this.ImageNormal;
                var panel = new StackPanel();
                panel.Children.Add(this.image);
                panel.Children.Add(new TextBlock { Text = this.Content as string, HorizontalAlignment = HorizontalAlignment.Center });
                this.Content = panel;
            };
        }
    }
}
