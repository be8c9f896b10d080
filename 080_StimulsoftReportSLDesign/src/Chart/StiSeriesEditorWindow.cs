using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.SLDesign.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.Chart
{
    /// <summary>
    /// The SL designer's series window of a chart: the chart's series in a list, a new series of the type chosen
    /// from the engine's series types, removing and moving the selected one, and its settings in the property grid.
    /// isShow tells the marker rows that the window is open (they leave the redraw to it).
    /// </summary>
    public class StiSeriesEditorWindow : StiWindow
    {
        #region Fields
        public static bool isShow;
        private readonly StiChart chart;
        private readonly ListBox lbSeries = new ListBox { Margin = new Thickness(4), MinWidth = 150 };
        private readonly ComboBox cbTypes = new ComboBox { Margin = new Thickness(4) };
        private readonly StiPropertyGrid propertyGrid = new StiPropertyGrid { Margin = new Thickness(4) };
        #endregion

        #region Methods
        private void FillSeries(StiSeries selected)
        {
            lbSeries.Items.Clear();
            foreach (StiSeries series in chart.Series)
                lbSeries.Items.Add(new ListBoxItem { Content = series.ToString(), Tag = series });
            lbSeries.SelectedItem = lbSeries.Items.Cast<ListBoxItem>().FirstOrDefault(i => i.Tag == selected);
        }

        private StiSeries SelectedSeries => (lbSeries.SelectedItem as ListBoxItem)?.Tag as StiSeries;

        private void Move(int step)
        {
            var series = SelectedSeries;
            if (series == null) return;
            var index = chart.Series.IndexOf(series) + step;
            if (index < 0 || index >= chart.Series.Count) return;
            chart.Series.Remove(series);
            chart.Series.Insert(index, series);
            FillSeries(series);
        }

        private void AddButton(Panel panel, string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text.Replace("&", ""), MinWidth = 75, Margin = new Thickness(4) };
            button.Click += click;
            panel.Children.Add(button);
        }
        #endregion

        public StiSeriesEditorWindow(StiChart chart)
        {
            this.chart = chart ?? new StiChart();
            Title = StiLocalization.Get("Chart", "Series");
            Width = 600;
            Height = 450;

            foreach (var type in typeof(StiSeries).Assembly.GetTypes()
                .Where(t => typeof(StiSeries).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .OrderBy(t => t.Name))
                cbTypes.Items.Add(new ComboBoxItem { Content = type.Name, Tag = type });
            cbTypes.SelectedIndex = 0;

            FillSeries(null);
            lbSeries.SelectionChanged += (sender, e) => propertyGrid.SelectedObject = SelectedSeries;

            var buttons = new WrapPanel();
            buttons.Children.Add(cbTypes);
            AddButton(buttons, StiLocalization.Get("Buttons", "Add"), (sender, e) =>
            {
                if (!((cbTypes.SelectedItem as ComboBoxItem)?.Tag is Type type)) return;
                var series = (StiSeries)Activator.CreateInstance(type);
                this.chart.Series.Add(series);
                FillSeries(series);
            });
            AddButton(buttons, StiLocalization.Get("Buttons", "Remove"), (sender, e) =>
            {
                if (SelectedSeries == null) return;
                this.chart.Series.Remove(SelectedSeries);
                FillSeries(null);
            });
            AddButton(buttons, StiLocalization.Get("Buttons", "MoveUp"), (sender, e) => Move(-1));
            AddButton(buttons, StiLocalization.Get("Buttons", "MoveDown"), (sender, e) => Move(1));
            AddButton(buttons, StiLocalization.Get("Buttons", "Close"), (sender, e) => DialogResult = true);

            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            DockPanel.SetDock(lbSeries, Dock.Left);
            root.Children.Add(buttons);
            root.Children.Add(lbSeries);
            root.Children.Add(propertyGrid);
            Content = root;

            Loaded += (sender, e) => isShow = true;
            Closed += (sender, e) => isShow = false;
        }
    }
}
