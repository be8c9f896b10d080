using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;

namespace ObtaFen.Check
{
    /// <summary>
    /// One found issue of the report checker's list: its status icon, its number and messages, the
    /// element it concerns, and a button for each action that fixes it. A fix marks the report as
    /// changed and takes the issue off the list.
    /// </summary>
    internal sealed class StiCheckControl : UserControl
    {
        #region Fields
        private readonly StiReport report;
        private readonly StiCheck check;
        private readonly StiCheckStatusControl owner;
        #endregion

        #region Handlers
        private void ActionButton_Click(object sender, RoutedEventArgs e)
        {
            var action = (StiAction)((Button)sender).Tag;
            action.Invoke(this.report, this.check.Element, this.check.ElementName);

            this.owner.IsReportChanged = true;
            this.owner.RemoveCheckControl(this, this.check);
            this.IsEnabled = false;
        }
        #endregion

        public StiCheckControl(StiReport report, StiCheck check, int index, StiCheckStatusControl owner)
        {
            this.report = report;
            this.check = check;
            this.owner = owner;

            StiScaleImage icon;
            switch (check.Status)
            {
                case StiCheckStatus.Error:
                    icon = owner.ImageSourceError;
                    break;
                case StiCheckStatus.Warning:
                    icon = owner.ImageSourceWarning;
                    break;
                default:
                    icon = owner.ImageSourceInformation;
                    break;
            }

            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var image = icon.ToImage();
            image.VerticalAlignment = VerticalAlignment.Top;
            image.Margin = new Thickness(0, 0, 8, 0);
            grid.Children.Add(image);

            var panel = new StackPanel();
            Grid.SetColumn(panel, 1);
            grid.Children.Add(panel);

            panel.Children.Add(new TextBlock
            {
                Text = $"{index}. {check.ShortMessage}",
                FontWeight = FontWeights.Bold,
                TextWrapping = TextWrapping.Wrap
            });
            panel.Children.Add(new TextBlock { Text = check.LongMessage, TextWrapping = TextWrapping.Wrap });

            if (!string.IsNullOrEmpty(check.ElementName))
                panel.Children.Add(new TextBlock { Text = check.ElementName, Opacity = 0.7 });

            if (check.Actions != null && check.Actions.Count > 0)
            {
                var buttons = new WrapPanel { Margin = new Thickness(0, 4, 0, 0) };
                foreach (var action in check.Actions)
                {
                    var button = new Button
                    {
                        Content = action.Name,
                        ToolTip = action.Description,
                        Tag = action,
                        Margin = new Thickness(0, 0, 4, 0),
                        Padding = new Thickness(6, 1, 6, 1)
                    };
                    button.Click += ActionButton_Click;
                    buttons.Children.Add(button);
                }
                panel.Children.Add(buttons);
            }

            this.Content = grid;
        }
    }
}
