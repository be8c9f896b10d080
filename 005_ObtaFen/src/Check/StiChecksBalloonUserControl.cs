using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;

namespace ObtaFen.Check
{
    /// <summary>
    /// The balloon over the status bar's checker button after a check: the counts of errors, warnings,
    /// information and rendering messages of the report. A click closes it.
    /// </summary>
    public class StiChecksBalloonUserControl : UserControl
    {
        #region Fields
        private readonly Popup popup = new Popup { AllowsTransparency = true, StaysOpen = false, Placement = PlacementMode.Top };
        #endregion

        #region Methods
        /// <summary>Opens the balloon above the given element.</summary>
        public void Show(FrameworkElement target)
        {
            if (target == null) return;

            popup.PlacementTarget = target;
            popup.Child = this;
            popup.IsOpen = true;
        }
        #endregion

        public StiChecksBalloonUserControl(StiCheckHelper checkHelper, StiReport report, Window owner)
        {
            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(new TextBlock { Text = $"{StiLocalization.Get("Report", "Errors")}: {checkHelper.ErrorsCount}" });
            panel.Children.Add(new TextBlock { Text = $"{StiLocalization.Get("Report", "Warnings")}: {checkHelper.WarningsCount}" });
            panel.Children.Add(new TextBlock { Text = $"{StiLocalization.Get("Report", "InformationMessages")}: {checkHelper.InformationMessagesCount}" });
            panel.Children.Add(new TextBlock { Text = $"{StiLocalization.Get("Report", "ReportRenderingMessages")}: {checkHelper.ReportRenderingMessagesCount}" });

            this.Content = new Border
            {
                Child = panel,
                Background = SystemColors.InfoBrush,
                BorderBrush = Brushes.Gray,
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(4)
            };
            this.MouseLeftButtonUp += (sender, e) => popup.IsOpen = false;
        }
    }
}
