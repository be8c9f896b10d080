using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SLDesign.PropertyGrid;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's style designer: the report's styles in a list (add a style, remove the selected one) and
    /// the selected style in a property grid.
    /// </summary>
    public class StiStyleDesignerWindow : StiWindow
    {
        #region Fields
        private readonly StiReport report;
        private readonly ListBox lbStyles = new ListBox { Margin = new Thickness(4), MinWidth = 160, DisplayMemberPath = "Name" };
        private readonly StiPropertyGrid propertyGrid = new StiPropertyGrid { Margin = new Thickness(4) };
        #endregion

        #region Methods
        private void FillStyles()
        {
            lbStyles.Items.Clear();
            foreach (StiBaseStyle style in report.Styles)
                lbStyles.Items.Add(style);
        }

        private string GetNewStyleName()
        {
            var baseName = StiLocalization.Get("FormStyleDesigner", "Style");
            for (int index = 1; ; index++)
            {
                var name = baseName + index;
                bool taken = false;
                foreach (StiBaseStyle style in report.Styles)
                    if (style.Name == name) taken = true;
                if (!taken) return name;
            }
        }

        private Button CreateButton(string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text.Replace("&", ""), MinWidth = 75, Margin = new Thickness(4) };
            button.Click += click;
            return button;
        }
        #endregion

        public StiStyleDesignerWindow(StiSLDesignerControl designer)
        {
            this.report = designer.Report;
            propertyGrid.DesignerControl = designer;
            Title = StiLocalization.Get("Toolbars", "StyleDesigner");
            Width = 600;
            Height = 400;

            FillStyles();
            lbStyles.SelectionChanged += (sender, e) => propertyGrid.SelectedObject = lbStyles.SelectedItem;

            var addButton = CreateButton(StiLocalization.Get("Buttons", "Add"), (sender, e) =>
            {
                var style = new StiStyle(GetNewStyleName());
                report.Styles.Add(style);
                FillStyles();
                lbStyles.SelectedItem = style;
            });
            var removeButton = CreateButton(StiLocalization.Get("Buttons", "Remove"), (sender, e) =>
            {
                if (!(lbStyles.SelectedItem is StiBaseStyle style)) return;
                report.Styles.Remove(style);
                FillStyles();
            });

            var styleButtons = new StackPanel { Orientation = Orientation.Horizontal };
            styleButtons.Children.Add(addButton);
            styleButtons.Children.Add(removeButton);

            var left = new DockPanel();
            DockPanel.SetDock(styleButtons, Dock.Bottom);
            left.Children.Add(styleButtons);
            left.Children.Add(lbStyles);

            var closeButton = CreateButton(StiLocalization.Get("Buttons", "Close"), (sender, e) => DialogResult = true);
            closeButton.HorizontalAlignment = HorizontalAlignment.Right;

            var root = new DockPanel();
            DockPanel.SetDock(closeButton, Dock.Bottom);
            DockPanel.SetDock(left, Dock.Left);
            root.Children.Add(closeButton);
            root.Children.Add(left);
            root.Children.Add(new ScrollViewer { Content = propertyGrid });
            Content = root;
        }
    }
}
