using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's globalization strings window: the report's cultures (a new one is filled from the report's
    /// texts), and the selected culture's strings, whose texts are edited in place.
    /// </summary>
    public class StiGlobalizationEditorWindow : StiWindow
    {
        #region Fields
        private readonly StiReport report;
        private readonly ListBox lbCultures = new ListBox { Margin = new Thickness(4), MinWidth = 120 };
        private readonly DataGrid gridItems = new DataGrid { Margin = new Thickness(4), AutoGenerateColumns = true, CanUserAddRows = false };
        private readonly TextBox tbCulture = new TextBox { Margin = new Thickness(4) };
        #endregion

        #region Methods
        private void FillCultures()
        {
            lbCultures.Items.Clear();
            foreach (StiGlobalizationContainer container in report.GlobalizationStrings)
                lbCultures.Items.Add(container);
        }

        private Button CreateButton(string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text.Replace("&", ""), MinWidth = 75, Margin = new Thickness(4) };
            button.Click += click;
            return button;
        }
        #endregion

        public StiGlobalizationEditorWindow(StiReport report)
        {
            this.report = report;
            Title = StiLocalization.Get("FormGlobalizationEditor", "title");
            Width = 600;
            Height = 400;

            FillCultures();
            lbCultures.SelectionChanged += (sender, e) =>
                gridItems.ItemsSource = (lbCultures.SelectedItem as StiGlobalizationContainer)?.Items;

            var addButton = CreateButton(StiLocalization.Get("Buttons", "Add"), (sender, e) =>
            {
                if (string.IsNullOrWhiteSpace(tbCulture.Text)) return;
                var container = new StiGlobalizationContainer(tbCulture.Text.Trim());
                container.FillItemsFromReport(report);
                report.GlobalizationStrings.Add(container);
                FillCultures();
                lbCultures.SelectedItem = container;
            });
            var removeButton = CreateButton(StiLocalization.Get("Buttons", "Remove"), (sender, e) =>
            {
                if (!(lbCultures.SelectedItem is StiGlobalizationContainer container)) return;
                ((System.Collections.IList)report.GlobalizationStrings).Remove(container);
                FillCultures();
            });

            var left = new DockPanel();
            var cultureButtons = new StackPanel();
            cultureButtons.Children.Add(tbCulture);
            cultureButtons.Children.Add(addButton);
            cultureButtons.Children.Add(removeButton);
            DockPanel.SetDock(cultureButtons, Dock.Bottom);
            left.Children.Add(cultureButtons);
            left.Children.Add(lbCultures);

            var closeButton = CreateButton(StiLocalization.Get("Buttons", "Close"), (sender, e) => DialogResult = true);
            closeButton.HorizontalAlignment = HorizontalAlignment.Right;

            var root = new DockPanel();
            DockPanel.SetDock(closeButton, Dock.Bottom);
            DockPanel.SetDock(left, Dock.Left);
            root.Children.Add(closeButton);
            root.Children.Add(left);
            root.Children.Add(gridItems);
            Content = root;
        }
    }
}
