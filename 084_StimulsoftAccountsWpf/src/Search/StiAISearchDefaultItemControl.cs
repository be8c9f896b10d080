/*
 * Renders one clickable text row, such as a recent or sample query, with an optional close button.
 * It raises Click for the row and CloseClick for the button, and keeps the text in Tag so
 * subscribers can tell which row fired.
 */
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Accounts.Wpf.Search
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiAISearchDefaultItemControl : System.Windows.Controls.UserControl
    {
        #region Methods
        public StiAISearchDefaultItemControl(string text, bool showClose = false)
        {
            InitializeComponent();
            this.textBlockTitle.Text = text;
            this.Tag = text;
            // The close button is set visible only when requested. Otherwise it keeps its markup
            // default.
            if (showClose)
            {
                this.buttonClose.Visibility = showClose ? Visibility.Visible : Visibility.Collapsed;
                this.buttonClose.Content = StiControlsWpfImages.Actions.Close().ToImage();
            }
        }

        public event RoutedEventHandler Click;
        public void InvokeClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }

        public event RoutedEventHandler CloseClick;
        public void InvokeCloseClick()
        {
            CloseClick?.Invoke(this, new RoutedEventArgs());
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            InvokeCloseClick();
            // Marking the event handled stops it from bubbling to parent elements.
            e.Handled = true;
        }

        private void This_Click(object sender, RoutedEventArgs e)
        {
            InvokeClick();
        }
        #endregion
    }
}
