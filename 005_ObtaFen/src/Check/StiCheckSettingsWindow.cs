using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Check;

namespace ObtaFen.Check
{
    /// <summary>
    /// The checker's settings (the status control's settings button): a box per check of the engine, grouped by
    /// status, turns the check on or off. The trial check stays on and is not listed.
    /// </summary>
    public sealed class StiCheckSettingsWindow : StiWindow
    {
        public StiCheckSettingsWindow()
        {
            this.Title = StiLocalization.Get("Export", "Settings");
            this.Width = 600;
            this.Height = 450;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var list = new StackPanel { Margin = new Thickness(8) };
            foreach (var status in new[] { StiCheckStatus.Error, StiCheckStatus.Warning, StiCheckStatus.Information })
            {
                list.Children.Add(new TextBlock { Text = status.ToString(), FontWeight = FontWeights.Bold, Margin = new Thickness(0, 6, 0, 2) });
                foreach (var check in StiCheckEngine.Checks)
                {
                    if (check is StiLicenseTrialCheck)
                    {
                        check.Enabled = true;
                        continue;
                    }
                    if (check.Status != status) continue;

                    var box = new CheckBox { Content = check.GetType().Name, IsChecked = check.Enabled, Margin = new Thickness(12, 1, 0, 1) };
                    box.Click += (s, e) => check.Enabled = box.IsChecked == true;
                    list.Children.Add(box);
                }
            }

            var buttonOk = new Button { Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty), IsDefault = true, MinWidth = 80, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(8) };
            buttonOk.Click += (s, e) => this.Close();

            var root = new DockPanel();
            DockPanel.SetDock(buttonOk, Dock.Bottom);
            root.Children.Add(buttonOk);
            root.Children.Add(new ScrollViewer { Content = list });
            this.Content = root;
        }
    }
}
