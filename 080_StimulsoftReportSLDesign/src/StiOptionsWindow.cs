using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SLDesign.PropertyGrid;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's options: the report's design settings (grid, headers, rulers, markers...) in a property grid.
    /// </summary>
    public class StiOptionsWindow : StiWindow
    {
        public StiOptionsWindow(StiSLDesignerControl designer)
        {
            Title = StiLocalization.Get("FormOptions", "title");
            Width = 400;
            Height = 500;

            var propertyGrid = new StiPropertyGrid { Margin = new Thickness(4), DesignerControl = designer };
            propertyGrid.SelectedObject = designer.Report?.Info;

            var closeButton = new Button { Content = StiLocalization.Get("Buttons", "Close"), MinWidth = 75, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };
            closeButton.Click += (sender, e) => DialogResult = true;

            var root = new DockPanel();
            DockPanel.SetDock(closeButton, Dock.Bottom);
            root.Children.Add(closeButton);
            root.Children.Add(new ScrollViewer { Content = propertyGrid });
            Content = root;
        }
    }
}
