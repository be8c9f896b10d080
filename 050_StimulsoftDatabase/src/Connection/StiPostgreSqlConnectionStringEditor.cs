using System;
using System.Data.Common;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Database.Connection
{
    /// <summary>
    /// The WPF editor of a PostgreSQL connection string (StiPostgreSqlConnectionHelper of the WPF designers): server, port,
    /// database, user and password; the string's other keys are kept as they are.
    /// </summary>
    internal class StiPostgreSqlConnectionStringEditor : StiWindow
    {
        #region Fields
        private static readonly string[] Keys = { "Server", "Port", "Database", "User Id", "Password" };

        private readonly DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
        private readonly TextBox[] textBoxes = new TextBox[Keys.Length];
        #endregion

        #region Properties
        internal string ConnectionString
        {
            get
            {
                for (var index = 0; index < Keys.Length; index++)
                {
                    if (string.IsNullOrEmpty(textBoxes[index].Text))
                        builder.Remove(Keys[index]);
                    else
                        builder[Keys[index]] = textBoxes[index].Text;
                }
                return builder.ConnectionString;
            }
            set
            {
                builder.Clear();
                try
                {
                    builder.ConnectionString = value ?? string.Empty;
                }
                catch (ArgumentException)
                {
                    // A string that cannot be read is started anew.
                }

                for (var index = 0; index < Keys.Length; index++)
                    textBoxes[index].Text = builder.TryGetValue(Keys[index], out var keyValue) ? keyValue?.ToString() : string.Empty;
            }
        }
        #endregion

        public StiPostgreSqlConnectionStringEditor()
        {
            Title = "PostgreSQL";
            Width = 400;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var grid = new Grid { Margin = new Thickness(8) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            for (var index = 0; index < Keys.Length; index++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var label = new TextBlock { Text = Keys[index], VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 4, 8, 4) };
                Grid.SetRow(label, index);
                grid.Children.Add(label);

                textBoxes[index] = new Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox { Margin = new Thickness(0, 4, 0, 4) };
                Grid.SetRow(textBoxes[index], index);
                Grid.SetColumn(textBoxes[index], 1);
                grid.Children.Add(textBoxes[index]);
            }

            var buttonOk = new Stimulsoft.Controls.Wpf.ControlsV3.StiButton { Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty), MinWidth = 80, IsDefault = true };
            var buttonCancel = new Stimulsoft.Controls.Wpf.ControlsV3.StiButton { Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty), MinWidth = 80, IsCancel = true, Margin = new Thickness(8, 0, 0, 0) };
            buttonOk.Click += (sender, e) => DialogResult = true;

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            buttons.Children.Add(buttonOk);
            buttons.Children.Add(buttonCancel);

            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(buttons, Keys.Length);
            Grid.SetColumnSpan(buttons, 2);
            grid.Children.Add(buttons);

            Content = grid;
        }
    }
}
