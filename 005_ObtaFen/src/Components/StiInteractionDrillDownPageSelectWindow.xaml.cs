/*
 * Lets the user pick which report page a component, chart series or series interaction drills down
 * to, or clear that choice. On first load the list is filled from the designer's report pages,
 * with an unassigned entry first and the page holding the target left out. On OK the chosen page
 * is written back through the target's DrillDownPage property and the report is marked modified.
 * Escape and Cancel close the window, and a double-click acts like OK.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Report.Chart;

namespace ObtaFen.Components
{
    public sealed partial class StiInteractionDrillDownPageSelectWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private object component;
        /// <summary>
        /// Holds the listed pages in list order, so list item i maps to datas[i - 1], because item
        /// 0 is the unassigned entry.
        /// </summary>
        private List<StiPage> datas;
        #endregion

        #region Constructors
        public StiInteractionDrillDownPageSelectWindow(StiDesignerControl designerControl, object component)
        {
            this.InitializeComponent();

            // On a design surface the icon, help link, fields and texts are not set.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Report.DrillDown;

            this.designerControl = designerControl;
            this.component = component;

            this.Localize();
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormTitles", "InteractionDrillDownPageSelectForm");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void Build()
        {
            this.listBoxPanels.Items.Clear();
            this.listBoxPanels.Items.Add(new StiListBoxItem
            {
                Content = $"[{StiLocalization.Get("Report", "NotAssigned")}]"
            });
            // Unassigned stays selected when the current DrillDownPage is null or is not among the
            // listed pages.
            this.listBoxPanels.SelectedIndex = 0;

            this.datas = new List<StiPage>();
            var report = this.designerControl.Report;
            // Stays null for any other target type, and then every report page is listed.
            StiPage currentPage = null;
            if (this.component is StiComponent component)
            {
                currentPage = component.Page;
            }
            else if (this.component is StiSeries series)
            {
                currentPage = (series.Chart as StiChart)?.Page;
            }
            else if (this.component is StiSeriesInteraction interaction)
            {
                currentPage = interaction.ParentComponent?.Page;
            }

            // Read by reflection so any target type works, as long as it exposes a DrillDownPage
            // property.
            var drillDownPage = this.component.GetType().GetProperty("DrillDownPage")
                .GetValue(this.component) as StiPage;

            foreach (StiPage page in report.Pages)
            {
                if (page != currentPage)
                {
                    this.datas.Add(page);
                    this.listBoxPanels.Items.Add(new StiListBoxItem
                    {
                        Content = page.Name
                    });
                    // With pages A, B and C, a target on A and a drill-down to C, the items are
                    // unassigned, B and C, and C is selected at index 2.
                    if (page == drillDownPage)
                        this.listBoxPanels.SelectedIndex = this.listBoxPanels.Items.Count - 1;
                }
            }
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes Build run only on the first Loaded event.
            this.Loaded -= this.This_Loaded;
            this.Build();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }

            var property = this.component.GetType().GetProperty("DrillDownPage");
            // Index 0, or -1 when nothing is selected, clears the drill-down; index 2 maps to
            // datas[1].
            if (this.listBoxPanels.SelectedIndex > 0)
            {
                property.SetValue(this.component, this.datas[this.listBoxPanels.SelectedIndex - 1]);
            }
            else
            {
                property.SetValue(this.component, null);
            }

            // Setting DialogResult closes the window and reports true to the caller.
            this.DialogResult = true;
        }

        private void ListBoxPanels_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // Commits the current selection; null arguments are passed since the OK handler does
            // not use them.
            this.ButtonOK_Click(null, null);
        }
        #endregion
    }
}
