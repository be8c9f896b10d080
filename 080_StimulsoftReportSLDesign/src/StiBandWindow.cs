using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's band window: the band's data settings (StiDataSelectionControl) opened at the asked tab,
    /// OK and Cancel. OK writes them into the component. It is shown without waiting; the caller reads DialogResult
    /// when it closes.
    /// </summary>
    public class StiBandWindow : StiWindow
    {
        #region Fields
        private readonly StiDataSelectionControl dataSelectionControl;
        #endregion

        #region Properties
        /// <summary>
        /// True when the window was closed by OK.
        /// </summary>
        public new bool DialogResult { get; set; }
        #endregion

        #region Methods
        private void AddButton(StackPanel panel, string text, bool result)
        {
            var button = new Button { Content = text, MinWidth = 75, Margin = new Thickness(4) };
            button.Click += (sender, e) =>
            {
                if (result) dataSelectionControl.SaveData();
                DialogResult = result;
                Close();
            };
            panel.Children.Add(button);
        }
        #endregion

        public StiBandWindow(StiComponent component, StiDataSelectionControl.StartTab startTab)
        {
            Title = StiLocalization.Get("Components", "StiDataBand");
            Width = 500;
            Height = 400;

            dataSelectionControl = new StiDataSelectionControl(component, startTab) { Margin = new Thickness(4) };

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            AddButton(buttons, StiLocalization.Get("Buttons", "Ok").Replace("&", ""), true);
            AddButton(buttons, StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), false);

            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(dataSelectionControl);
            Content = root;
        }
    }
}
