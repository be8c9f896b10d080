using Stimulsoft.Base.Localization;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.Items
{
    /// <summary>
    /// Asks the name of a new folder: the cloud save window and the Google Drive pages open it and, on OK, create a
    /// folder of that name in the folder they show.
    /// </summary>
    public class StiCloudNewFolderWindow : Window
    {
        public StiCloudNewFolderWindow()
        {
            Title = StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;

            textBoxName = new TextBox { Width = 300, Margin = new Thickness(8) };

            var buttonOk = new Button { Content = StiLocalization.Get("Buttons", "Ok"), IsDefault = true, Width = 80, Margin = new Thickness(4) };
            buttonOk.Click += (s, e) =>
            {
                if (!string.IsNullOrWhiteSpace(textBoxName.Text))
                    DialogResult = true;
            };
            var buttonCancel = new Button { Content = StiLocalization.Get("Buttons", "Cancel"), IsCancel = true, Width = 80, Margin = new Thickness(4) };

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(4) };
            buttons.Children.Add(buttonOk);
            buttons.Children.Add(buttonCancel);

            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = StiLocalization.Get("PropertyMain", "Name"), Margin = new Thickness(8, 8, 8, 0) });
            panel.Children.Add(textBoxName);
            panel.Children.Add(buttons);
            Content = panel;

            Loaded += (s, e) => textBoxName.Focus();
        }

        #region Fields
        private readonly TextBox textBoxName;
        #endregion

        #region Methods
        public string GetFolderName()
        {
            return textBoxName.Text.Trim();
        }
        #endregion
    }
}
