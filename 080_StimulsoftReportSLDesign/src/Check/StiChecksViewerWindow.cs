using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Check;

namespace Stimulsoft.Report.SLDesign.Check
{
    /// <summary>
    /// The SL designer's report checker: the engine's checks of the designer's report, a line each (status, element,
    /// message; the long message as its tool tip).
    /// </summary>
    public class StiChecksViewerWindow : StiWindow
    {
        public StiChecksViewerWindow(StiSLDesignerControl designer)
        {
            Title = StiLocalization.Get("CheckEditor", "CheckIssues");
            Width = 600;
            Height = 400;

            var list = new ListBox { Margin = new Thickness(4) };
            if (designer?.Report != null)
            {
                var helper = new StiCheckHelper();
                helper.BuildChecks(designer.Report);
                if (helper.Checks != null)
                    foreach (StiCheck check in helper.Checks)
                        list.Items.Add(new ListBoxItem
                        {
                            Content = $"{check.Status}: {check.ElementName} - {check.ShortMessage}",
                            ToolTip = check.LongMessage
                        });
            }

            var closeButton = new Button { Content = StiLocalization.Get("Buttons", "Close"), MinWidth = 75, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };
            closeButton.Click += (sender, e) => DialogResult = true;

            var root = new DockPanel();
            DockPanel.SetDock(closeButton, Dock.Bottom);
            root.Children.Add(closeButton);
            root.Children.Add(list);
            Content = root;
        }
    }
}
