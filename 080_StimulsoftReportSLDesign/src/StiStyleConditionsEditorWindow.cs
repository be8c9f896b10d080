using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's style conditions window: the style's conditions in a grid, each column one of the
    /// condition's settings, edited in place; Add puts in a new condition, Remove takes out the selected one.
    /// </summary>
    public class StiStyleConditionsEditorWindow : StiWindow
    {
        #region Fields
        private readonly StiStyleConditionsCollection conditions;
        private readonly DataGrid gridConditions = new DataGrid { Margin = new Thickness(4), AutoGenerateColumns = true, CanUserAddRows = false };
        #endregion

        #region Methods
        private void Refresh()
        {
            gridConditions.ItemsSource = null;
            gridConditions.ItemsSource = conditions;
        }

        private void AddButton(StackPanel panel, string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text.Replace("&", ""), MinWidth = 75, Margin = new Thickness(4) };
            button.Click += click;
            panel.Children.Add(button);
        }
        #endregion

        public StiStyleConditionsEditorWindow(StiStyleConditionsCollection conditions)
        {
            this.conditions = conditions;
            Title = StiLocalization.Get("PropertyMain", "Conditions");
            Width = 700;
            Height = 400;
            Refresh();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            AddButton(buttons, StiLocalization.Get("Buttons", "Add"), (sender, e) =>
            {
                conditions.Add(new StiStyleCondition());
                Refresh();
            });
            AddButton(buttons, StiLocalization.Get("Buttons", "Remove"), (sender, e) =>
            {
                if (!(gridConditions.SelectedItem is StiStyleCondition condition)) return;
                conditions.Remove(condition);
                Refresh();
            });
            AddButton(buttons, StiLocalization.Get("Buttons", "Close"), (sender, e) => DialogResult = true);

            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(gridConditions);
            Content = root;
        }
    }
}
