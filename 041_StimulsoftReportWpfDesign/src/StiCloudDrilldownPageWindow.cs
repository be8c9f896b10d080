using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The drill-down page of a chart series' interaction: "[Not assigned]" and the report's pages but the chart's own;
    /// Page is the page chosen when the window closes with OK (null: not assigned).
    /// </summary>
    public class StiCloudDrilldownPageWindow : StiWindow
    {
        public StiPage Page { get; private set; }

        public StiCloudDrilldownPageWindow(StiSeriesInteraction interaction)
        {
            this.Title = StiLocalization.Get("PropertyMain", "DrillDownPage");
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(300, 400), true);

            var pages = new List<StiPage> { null };
            var listBox = new ListBox();
            listBox.Items.Add("[" + StiLocalization.Get("Report", "NotAssigned") + "]");
            listBox.SelectedIndex = 0;

            var component = interaction?.ParentComponent;
            if (component?.Report != null)
            {
                foreach (StiPage page in component.Report.Pages)
                {
                    if (page == component.Page) continue;
                    pages.Add(page);
                    listBox.Items.Add(page.Name);
                    if (page == interaction.DrillDownPage) listBox.SelectedIndex = listBox.Items.Count - 1;
                }
            }

            System.Action save = () => Page = listBox.SelectedIndex > 0 ? pages[listBox.SelectedIndex] : null;
            listBox.MouseDoubleClick += (s, e) =>
            {
                save();
                this.DialogResult = true;
            };
            StiCodeWindowHelper.SetContent(this, listBox, save, new System.Drawing.Size(300, 400));
        }
    }
}
