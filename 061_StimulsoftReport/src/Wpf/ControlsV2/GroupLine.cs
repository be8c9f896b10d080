using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// A titled group of the option pages: its header followed by a thin line, and its content below.
    /// </summary>
    [DesignTimeVisible(false)]
    public class GroupLine : HeaderedContentControl
    {
        public GroupLine()
        {
            var header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetValue(ContentPresenter.ContentSourceProperty, "Header");
            header.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 6, 0));
            header.SetValue(DockPanel.DockProperty, Dock.Left);

            var line = new FrameworkElementFactory(typeof(Border));
            line.SetValue(FrameworkElement.HeightProperty, 1.0);
            line.SetValue(Border.BackgroundProperty, Brushes.LightGray);
            line.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);

            var title = new FrameworkElementFactory(typeof(DockPanel));
            title.AppendChild(header);
            title.AppendChild(line);

            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(FrameworkElement.MarginProperty, new Thickness(12, 4, 0, 0));

            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.AppendChild(title);
            panel.AppendChild(content);

            this.Template = new ControlTemplate(typeof(GroupLine)) { VisualTree = panel };
        }
    }
}
