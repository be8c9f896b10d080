using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's conditions window: a component's conditions in a grid, each column one of the
    /// condition's settings, edited in place; Add puts in a new condition, Remove takes out the selected one.
    /// </summary>
    public class StiConditionsEditorWindow : StiWindow
    {
        #region Fields
        private readonly StiConditionsCollection conditions;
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

        public StiConditionsEditorWindow(StiConditionsCollection conditions)
        {
            this.conditions = conditions;
            Title = StiLocalization.Get("FormConditions", "title");
            Width = 700;
            Height = 400;
            Refresh();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            AddButton(buttons, StiLocalization.Get("Buttons", "Add"), (sender, e) =>
            {
                conditions.Add(new StiCondition());
                Refresh();
            });
            AddButton(buttons, StiLocalization.Get("Buttons", "Remove"), (sender, e) =>
            {
                if (!(gridConditions.SelectedItem is StiBaseCondition condition)) return;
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
