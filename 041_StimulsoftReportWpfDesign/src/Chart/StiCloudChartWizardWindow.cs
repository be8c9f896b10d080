using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Chart;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign.Chart
{
    /// <summary>
    /// The chart wizard of the V3 designer: the chart's type (its area, with two series of the area's default type), then
    /// its style; Back/Next move between the two pages, Finish (or Next on the last page) keeps the choices in the chart.
    /// A double click on a tile of a page acts as Next (the pages call buttonNextClick).
    /// </summary>
    public class StiCloudChartWizardWindow : StiWindow
    {
        #region Fields
        private readonly StiChart chart;
        private readonly StiCloudChartTypesControl typesControl = new StiCloudChartTypesControl { AllowDoubleClick = true };
        private readonly StiCloudChartStylesControl stylesControl = new StiCloudChartStylesControl { AllowDoubleClick = true };
        private readonly ContentControl presenter = new ContentControl();
        private readonly StiButton buttonBack = new StiButton { MinWidth = 80, Margin = new Thickness(0, 0, 6, 0) };
        private readonly StiButton buttonNext = new StiButton { MinWidth = 80, Margin = new Thickness(0, 0, 6, 0), IsDefault = true };
        private readonly StiButton buttonFinish = new StiButton { MinWidth = 80, Margin = new Thickness(0, 0, 6, 0) };
        private StiArea selectedArea;
        #endregion

        #region Methods
        private void ShowPage(bool typesPage)
        {
            presenter.Content = typesPage ? typesControl : stylesControl;
            buttonBack.IsEnabled = !typesPage;
            buttonNext.IsEnabled = typesPage;
        }

        private void Finish()
        {
            if (selectedArea != null)
            {
                chart.Area = (StiArea)selectedArea.Clone();
                chart.Series.Clear();
                var type = chart.Area.GetDefaultSeriesType();
                chart.Series.Add((StiSeries)StiActivator.CreateObject(type));
                chart.Series.Add((StiSeries)StiActivator.CreateObject(type));
            }
            if (stylesControl.SelectedStyle != null)
                chart.Style = (Stimulsoft.Report.Chart.StiChartStyle)stylesControl.SelectedStyle.Clone();

            this.DialogResult = true;
        }
        #endregion

        #region Handlers
        public void buttonNextClick(object sender, RoutedEventArgs e)
        {
            if (presenter.Content == typesControl) ShowPage(false);
            else Finish();
        }
        #endregion

        public StiCloudChartWizardWindow(StiChart chart)
        {
            this.chart = chart;
            this.Title = StiLocalization.Get("Wizards", "title");
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(700, 500), true);

            typesControl.WizardWindow = this;
            stylesControl.WizardWindow = this;

            var sample = (StiChart)chart.Clone();
            sample.ConstantLines.Clear();
            typesControl.SetProperties(sample, StiOptions.Services.ChartAreas.Where(s => s.ServiceEnabled).ToArray());
            typesControl.SelectionChanged += (s, e) => selectedArea = e.Area;
            typesControl.UpdateTypesAsync();
            stylesControl.SetProperties(sample, StiOptions.Services.ChartStyles);
            stylesControl.UpdateStylesAsync();

            buttonBack.Content = StiLocalization.Get("Wizards", "ButtonBack");
            buttonNext.Content = StiLocalization.Get("Wizards", "ButtonNext");
            buttonFinish.Content = StiLocalization.Get("Wizards", "ButtonFinish");
            var buttonCancel = new StiButton { Content = StiLocalization.Get("Buttons", "Cancel"), MinWidth = 80, IsCancel = true };
            buttonBack.Click += (s, e) => ShowPage(true);
            buttonNext.Click += buttonNextClick;
            buttonFinish.Click += (s, e) => Finish();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            buttons.Children.Add(buttonBack);
            buttons.Children.Add(buttonNext);
            buttons.Children.Add(buttonFinish);
            buttons.Children.Add(buttonCancel);

            var panel = new DockPanel { Margin = new Thickness(8) };
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(presenter);
            this.Content = panel;
            ShowPage(true);

            this.Closed += (s, e) => StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(700, 500));
        }
    }
}
