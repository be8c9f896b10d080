using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's window that picks the page a sub-report shows: "not assigned", then the report's pages.
    /// OK writes the choice into the sub-report.
    /// </summary>
    public class StiSubReportPageSelectWindow : StiWindow
    {
        #region Fields
        private readonly StiSubReport subReport;
        private readonly ListBox lbPages = new ListBox { Margin = new Thickness(4) };
        #endregion

        #region Methods
        private void Accept()
        {
            if (subReport != null)
                subReport.SubReportPage = (lbPages.SelectedItem as ListBoxItem)?.Tag as StiPage;
            DialogResult = true;
        }

        private void AddButton(StackPanel panel, string text, bool result)
        {
            var button = new Button { Content = text.Replace("&", ""), MinWidth = 75, Margin = new Thickness(4) };
            button.Click += (sender, e) =>
            {
                if (result) Accept();
                else DialogResult = false;
            };
            panel.Children.Add(button);
        }
        #endregion

        public StiSubReportPageSelectWindow(StiSubReport subReport)
        {
            this.subReport = subReport;
            Title = StiLocalization.Get("FormTitles", "SubReportPageSelectForm");
            Width = 300;
            Height = 350;
            AcceptControl = lbPages;

            lbPages.Items.Add(new ListBoxItem { Content = "[" + StiLocalization.Get("Report", "NotAssigned") + "]" });
            lbPages.SelectedIndex = 0;
            if (subReport?.Report != null)
            {
                foreach (StiPage page in subReport.Report.Pages)
                {
                    if (page == subReport.Page) continue;
                    lbPages.Items.Add(new ListBoxItem { Content = page.Name, Tag = page });
                    if (page == subReport.SubReportPage) lbPages.SelectedIndex = lbPages.Items.Count - 1;
                }
            }
            lbPages.MouseDoubleClick += (sender, e) => Accept();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            AddButton(buttons, StiLocalization.Get("Buttons", "Ok"), true);
            AddButton(buttons, StiLocalization.Get("Buttons", "Cancel"), false);

            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(lbPages);
            Content = root;
        }
    }
}
