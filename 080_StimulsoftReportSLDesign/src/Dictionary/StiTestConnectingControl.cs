using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign.Dictionary
{
    /// <summary>
    /// The progress line of a connection editor while its connection is tested: a running bar and the cancel button.
    /// </summary>
    public class StiTestConnectingControl : UserControl
    {
        #region Fields
        public readonly StiButton btCancelSendEMail;
        #endregion

        #region Methods
        public void ShowProgressBar()
        {
            btCancelSendEMail.IsEnabled = true;
            Visibility = Visibility.Visible;
        }

        public void HideProgressBar()
        {
            Visibility = Visibility.Collapsed;
        }
        #endregion

        public StiTestConnectingControl()
        {
            btCancelSendEMail = new StiButton
            {
                Content = StiLocalization.Get("Buttons", "Cancel"),
                MinWidth = 75,
                Margin = new Thickness(6, 0, 0, 0)
            };
            DockPanel.SetDock(btCancelSendEMail, Dock.Right);

            var panel = new DockPanel();
            panel.Children.Add(btCancelSendEMail);
            panel.Children.Add(new ProgressBar { IsIndeterminate = true, Height = 16 });

            Content = panel;
            Visibility = Visibility.Collapsed;
        }
    }
}
