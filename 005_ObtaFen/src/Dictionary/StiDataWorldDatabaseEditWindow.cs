using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using ObtaFen.Helpers;
using Stimulsoft.Report;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// The data.world connection window (the data editors fill and read its boxes): name, alias, owner, database and
    /// token, and whether the token is asked by OAuth after OK. OK refuses an empty name or one another connection has.
    /// </summary>
    public sealed class StiDataWorldDatabaseEditWindow : StiWindow
    {
        #region Fields
        private readonly StiReport report;
        private readonly string originalName;
        private readonly TextBlock error = new TextBlock { Visibility = Visibility.Collapsed, Margin = new Thickness(0, 4, 0, 0) };

        internal readonly TextBox textBoxName = new TextBox();
        internal readonly TextBox textBoxAlias = new TextBox();
        internal readonly TextBox textBoxOwner = new TextBox();
        internal readonly TextBox textBoxDatabase = new TextBox();
        internal readonly TextBox textBoxToken = new TextBox();
        internal readonly CheckBox checkBoxOAuthv2 = new CheckBox { Content = "OAuth 2.0", Margin = new Thickness(0, 6, 0, 0) };
        #endregion

        #region Methods
        private void AddRow(Panel panel, string label, TextBox textBox)
        {
            panel.Children.Add(new TextBlock { Text = label, Margin = new Thickness(0, 6, 0, 2) });
            panel.Children.Add(textBox);
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            var name = this.textBoxName.Text.Trim();
            if (name.Length == 0 || (name != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, name)))
            {
                this.error.Text = name.Length == 0 ? StiFieldChecker.NameRequire : StiFieldChecker.NameExists(name);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            this.DialogResult = true;
        }
        #endregion

        public StiDataWorldDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
        {
            this.report = report ?? designerControl.Report;
            this.originalName = originalName;
            this.Width = 400;
            this.SizeToContent = SizeToContent.Height;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var panel = new StackPanel { Margin = new Thickness(8) };
            AddRow(panel, StiLocalization.Get("PropertyMain", "Name"), this.textBoxName);
            AddRow(panel, StiLocalization.Get("PropertyMain", "Alias"), this.textBoxAlias);
            AddRow(panel, "Owner", this.textBoxOwner);
            AddRow(panel, StiLocalization.Get("PropertyMain", "Database"), this.textBoxDatabase);
            AddRow(panel, "Token", this.textBoxToken);
            panel.Children.Add(this.checkBoxOAuthv2);
            panel.Children.Add(this.error);

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            var buttonOK = new Button { Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty), IsDefault = true, MinWidth = 80 };
            buttonOK.Click += this.ButtonOK_Click;
            buttons.Children.Add(buttonOK);
            buttons.Children.Add(new Button { Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty), IsCancel = true, MinWidth = 80, Margin = new Thickness(8, 0, 0, 0) });
            panel.Children.Add(buttons);

            this.Content = panel;
        }
    }
}
