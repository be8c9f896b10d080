using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.Account
{
    /// <summary>
    /// The account's update page: the version in use and a button that checks for a newer build in the update window,
    /// modal over the account's owner.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiAccountUpdateControl : UserControl
    {
        public StiAccountUpdateControl(IntPtr intPtrOwner)
        {
            this.intPtrOwner = intPtrOwner;

            labelVersion = new TextBlock { Margin = new Thickness(12) };
            buttonCheck = new Button { HorizontalAlignment = HorizontalAlignment.Left, Padding = new Thickness(12, 4, 12, 4), Margin = new Thickness(12, 0, 12, 12) };
            buttonCheck.Click += ButtonCheck_Click;

            var panel = new StackPanel();
            panel.Children.Add(labelVersion);
            panel.Children.Add(buttonCheck);
            Content = panel;

            Localize();
        }

        #region Fields
        private readonly IntPtr intPtrOwner;
        private readonly TextBlock labelVersion;
        private readonly Button buttonCheck;
        #endregion

        #region Methods
        public void Localize()
        {
            labelVersion.Text = $"{StiLocalization.Get("PropertyMain", "Version")}: {StiUpdateWindow.ShortVersion}";
            buttonCheck.Content = StiLocalization.Get("Cloud", "CheckForUpdate");
        }

        private void ButtonCheck_Click(object sender, RoutedEventArgs e)
        {
            new StiUpdateWindow().ShowDialog(intPtrOwner);
        }
        #endregion
    }
}
