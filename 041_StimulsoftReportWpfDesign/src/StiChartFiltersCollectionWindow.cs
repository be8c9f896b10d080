using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.WpfDesign.Chart;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The filters of a chart series (the series' Filters row of the property grid): the chart's filters control over
    /// the collection; OK writes its filters back into the collection.
    /// </summary>
    public class StiChartFiltersCollectionWindow : StiWindow
    {
        public StiChartFiltersCollectionWindow(StiChartFiltersCollection filters, StiSeries series)
        {
            this.Title = StiLocalization.Get("PropertyMain", "Filters");
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(500, 400), true);

            var control = new StiCloudChartFiltersCollectionControl();
            control.Init(filters, series);
            control.Build();

            var buttonOk = new StiButton { Content = StiLocalization.Get("Buttons", "Ok"), MinWidth = 80, Margin = new Thickness(0, 0, 6, 0), IsDefault = true };
            var buttonCancel = new StiButton { Content = StiLocalization.Get("Buttons", "Cancel"), MinWidth = 80, IsCancel = true };
            buttonOk.Click += (s, e) =>
            {
                control.AddFilters();
                this.DialogResult = true;
            };

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            buttons.Children.Add(buttonOk);
            buttons.Children.Add(buttonCancel);

            var panel = new DockPanel { Margin = new Thickness(8) };
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(control);
            this.Content = panel;

            this.Closed += (s, e) => StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(500, 400));
            this.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    e.Handled = true;
                    this.Close();
                }
            };
        }
    }
}
