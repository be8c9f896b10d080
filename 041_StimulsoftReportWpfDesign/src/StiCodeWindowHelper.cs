using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The frame of the windows laid out in code: the body above OK and Cancel; OK runs the window's save and closes it with
    /// true, Escape closes it, and the window's size is kept when it closes.
    /// </summary>
    internal static class StiCodeWindowHelper
    {
        public static void SetContent(Window window, UIElement body, Action save, System.Drawing.Size size)
        {
            var buttonOk = new StiButton { Content = StiLocalization.Get("Buttons", "Ok"), MinWidth = 80, Margin = new Thickness(0, 0, 6, 0), IsDefault = true };
            var buttonCancel = new StiButton { Content = StiLocalization.Get("Buttons", "Cancel"), MinWidth = 80, IsCancel = true };
            buttonOk.Click += (s, e) =>
            {
                save();
                window.DialogResult = true;
            };

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 8, 0, 0) };
            buttons.Children.Add(buttonOk);
            buttons.Children.Add(buttonCancel);

            var panel = new DockPanel { Margin = new Thickness(8) };
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(body);
            window.Content = panel;

            window.Closed += (s, e) => StiWindowHelper.SaveStateWindow(window, size);
            window.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    e.Handled = true;
                    window.Close();
                }
            };
        }
    }
}
