using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.SLDesign.Chart
{
    /// <summary>
    /// The SL designer's chart filters window: the series' filters in a grid, each column one of the
    /// filter's settings, edited in place; Add puts in a new filter, Remove takes out the selected one. The
    /// caller reads DialogResult when it closes.
    /// </summary>
    public class StiChartFiltersCollectionWindow : StiWindow
    {
        #region Fields
        private readonly StiChartFiltersCollection filters;
        private readonly DataGrid gridFilters = new DataGrid { Margin = new Thickness(4), AutoGenerateColumns = true, CanUserAddRows = false };
        #endregion

        #region Methods
        private void Refresh()
        {
            gridFilters.ItemsSource = null;
            gridFilters.ItemsSource = filters;
        }

        private void AddButton(StackPanel panel, string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text.Replace("&", ""), MinWidth = 75, Margin = new Thickness(4) };
            button.Click += click;
            panel.Children.Add(button);
        }
        #endregion

        public StiChartFiltersCollectionWindow(StiChartFiltersCollection filters, StiSeries series)
        {
            this.filters = filters ?? series?.Filters ?? new StiChartFiltersCollection();
            Title = StiLocalization.Get("PropertyMain", "Filters");
            Width = 600;
            Height = 350;
            Refresh();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            AddButton(buttons, StiLocalization.Get("Buttons", "Add"), (sender, e) =>
            {
                this.filters.Add(new StiChartFilter());
                Refresh();
            });
            AddButton(buttons, StiLocalization.Get("Buttons", "Remove"), (sender, e) =>
            {
                if (!(gridFilters.SelectedItem is StiChartFilter filter)) return;
                this.filters.Remove(filter);
                Refresh();
            });
            AddButton(buttons, StiLocalization.Get("Buttons", "Ok"), (sender, e) => DialogResult = true);

            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(gridFilters);
            Content = root;
        }
    }
}
