using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's window that picks the drill-down page of a chart series' interaction: "not assigned",
    /// then the report's pages. OK writes the choice into the interaction.
    /// </summary>
    public class StiInteractionDrillDownPageSelectWindow : StiWindow
    {
        #region Fields
        private readonly StiSeriesInteraction interaction;
        private readonly ListBox lbPages = new ListBox { Margin = new Thickness(4) };
        #endregion

        #region Methods
        private void Accept()
        {
            if (interaction != null)
                interaction.DrillDownPage = (lbPages.SelectedItem as ListBoxItem)?.Tag as StiPage;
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

        public StiInteractionDrillDownPageSelectWindow(StiSeriesInteraction interaction)
        {
            this.interaction = interaction;
            Title = StiLocalization.Get("FormTitles", "InteractionDrillDownPageSelectForm");
            Width = 300;
            Height = 350;
            AcceptControl = lbPages;

            lbPages.Items.Add(new ListBoxItem { Content = "[" + StiLocalization.Get("Report", "NotAssigned") + "]" });
            lbPages.SelectedIndex = 0;
            var report = interaction?.ParentComponent?.Report;
            if (report != null)
            {
                foreach (StiPage page in report.Pages)
                {
                    lbPages.Items.Add(new ListBoxItem { Content = page.Name, Tag = page });
                    if (page == interaction.DrillDownPage) lbPages.SelectedIndex = lbPages.Items.Count - 1;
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
