using Stimulsoft.Base.Server;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Stimulsoft.Accounts.Wpf.Map
{
    /// <summary>
    /// The editor of a custom map's JSON: the map creator's Edit button and the resource editors open it on the map's
    /// text; OK gives back the edited text as ResultJson, Cancel keeps the map as it was.
    /// </summary>
    public class StiCustomMapGeneratorWindow : Window, IStiCustomMapEditorWindow
    {
        public StiCustomMapGeneratorWindow(string fileData)
        {
            Title = "Custom Map";
            Width = 640;
            Height = 480;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            textBox = new TextBox
            {
                Text = fileData,
                AcceptsReturn = true,
                AcceptsTab = true,
                TextWrapping = TextWrapping.NoWrap,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                Margin = new Thickness(8)
            };

            var buttonOk = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(4) };
            buttonOk.Click += (s, e) =>
            {
                ResultJson = textBox.Text;
                DialogResult = true;
            };
            var buttonCancel = new Button { Content = "Cancel", IsCancel = true, Width = 80, Margin = new Thickness(4) };

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(4) };
            buttons.Children.Add(buttonOk);
            buttons.Children.Add(buttonCancel);

            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(textBox);
            Content = panel;
        }

        #region Fields
        private readonly TextBox textBox;
        #endregion

        #region Properties
        public string ResultJson { get; private set; }
        #endregion

        #region Methods
        public bool? ShowDialog(IntPtr intPtr)
        {
            new WindowInteropHelper(this) { Owner = intPtr };
            return ShowDialog();
        }
        #endregion
    }
}
