using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Controls.SL
{
    /// <summary>A window's error line: hidden until Show puts its Message in view.</summary>
    public class StiErrorControl : TextBlock
    {
        public string Message
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public void Show()
        {
            this.Visibility = Visibility.Visible;
        }

        public StiErrorControl()
        {
            this.Foreground = Brushes.Red;
            this.TextWrapping = TextWrapping.Wrap;
            this.Visibility = Visibility.Collapsed;
        }
    }
}
