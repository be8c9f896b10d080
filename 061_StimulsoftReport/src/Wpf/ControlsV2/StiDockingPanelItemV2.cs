using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A panel tab of the designer's side panels (dictionary, properties, report tree): a header of an
    /// icon and a text, and the panel's body as its content.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiDockingPanelItemV2 : TabItem
    {
        private readonly TextBlock headerText = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 0, 0) };
        private readonly ContentPresenter headerIcon = new ContentPresenter { VerticalAlignment = VerticalAlignment.Center };
        private readonly Border leftSeparator = new Border { Width = 1, Margin = new Thickness(0, 2, 4, 2), Visibility = Visibility.Collapsed, Background = System.Windows.Media.Brushes.LightGray };

        public object HeaderIcon
        {
            get => this.headerIcon.Content;
            set => this.headerIcon.Content = value;
        }

        public string HeaderText
        {
            get => this.headerText.Text;
            set => this.headerText.Text = value;
        }

        /// <summary>The panel itself, shown when its tab is selected.</summary>
        public object Body
        {
            get => this.Content;
            set => this.Content = value;
        }

        public Visibility ShowLeftSeparator
        {
            get => this.leftSeparator.Visibility;
            set => this.leftSeparator.Visibility = value;
        }

        public StiDockingPanelItemV2()
        {
            var header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(this.leftSeparator);
            header.Children.Add(this.headerIcon);
            header.Children.Add(this.headerText);
            this.Header = header;
        }
    }
}
