using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.SLDesign.Chart.Design
{
    /// <summary>
    /// The SL designer's chart conditions window: the series' conditions in a grid, each column one of the
    /// condition's settings, edited in place; Add puts in a new condition, Remove takes out the selected one. The
    /// caller reads DialogResult when it closes.
    /// </summary>
    public class StiChartConditionsCollectionWindow : StiWindow
    {
        #region Fields
        private readonly StiChartConditionsCollection conditions;
        private readonly DataGrid gridConditions = new DataGrid { Margin = new Thickness(4), AutoGenerateColumns = true, CanUserAddRows = false };
        #endregion

        #region Methods
        private void Refresh()
        {
            gridConditions.ItemsSource = null;
            gridConditions.ItemsSource = conditions;
        }

        private void AddButton(StackPanel panel, string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text.Replace("&", ""), MinWidth = 75, Margin = new Thickness(4) };
            button.Click += click;
            panel.Children.Add(button);
        }
        #endregion

        public StiChartConditionsCollectionWindow(StiReport report, StiSeries series, StiChartConditionsCollection conditions)
        {
            this.conditions = conditions ?? series?.Conditions ?? new StiChartConditionsCollection();
            Title = StiLocalization.Get("FormConditions", "title");
            Width = 600;
            Height = 350;
            Refresh();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            AddButton(buttons, StiLocalization.Get("Buttons", "Add"), (sender, e) =>
            {
                this.conditions.Add(new StiChartCondition());
                Refresh();
            });
            AddButton(buttons, StiLocalization.Get("Buttons", "Remove"), (sender, e) =>
            {
                if (!(gridConditions.SelectedItem is StiChartCondition condition)) return;
                this.conditions.Remove(condition);
                Refresh();
            });
            AddButton(buttons, StiLocalization.Get("Buttons", "Ok"), (sender, e) => DialogResult = true);

            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(gridConditions);
            Content = root;
        }
    }
}
