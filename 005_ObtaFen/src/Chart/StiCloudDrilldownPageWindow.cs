/*
 * Lets the user choose which report page a chart series interaction drills down to, or none. The
 * constructor stores the interaction and localizes captions. On first load, Build lists a "not
 * assigned" entry, then every page except the one holding the interaction's parent component, and
 * preselects the current drill-down page. OK or a double-click writes the choice back, while
 * Cancel closes without changing it.
 */
using System.Collections.Generic;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Chart;
using System.Windows;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using System.ComponentModel;

namespace ObtaFen.Chart
{
    public partial class StiCloudDrilldownPageWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiSeriesInteraction component;
        /// <summary>
        /// Pages in list order, offset by one because list item 0 is the "not assigned" entry.
        /// </summary>
        private List<StiPage> datas;
        #endregion

        #region Methods
        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            // Index 0 clears the drill-down page; e.g. with pages A (hosting the chart), B and C,
            // the list reads [not assigned, B, C] and index 2 maps to datas[1], which is C.
            if (listBoxPanels.SelectedIndex > 0)
                component.DrillDownPage = datas[listBoxPanels.SelectedIndex - 1];
            else
                component.DrillDownPage = null;

            // Setting DialogResult closes a modally shown window and reports acceptance to the
            // caller.
            this.DialogResult = true;
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("FormTitles", "InteractionDrillDownPageSelectForm");

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void Build()
        {
            this.listBoxPanels.Items.Clear();

            var item0 = new StiListBoxItem
            {
                Height = 26,
                Padding = new Thickness(4, 0, 0, 0),
                VerticalContentAlignment = VerticalAlignment.Center,
                Content = "[" + StiLocalization.Get("Report", "NotAssigned") + "]"
            };

            this.listBoxPanels.Items.Add(item0);
            // Default selection, replaced below if the current drill-down page is found.
            this.listBoxPanels.SelectedIndex = 0;

            datas = new List<StiPage>();
            var report = this.component.ParentComponent.Report;
            foreach (StiPage page in report.Pages)
            {
                // The page holding the chart is skipped, so it is never offered as a drill-down
                // target.
                if (page != this.component.ParentComponent.Page)
                {
                    datas.Add(page);

                    var item = new StiListBoxItem
                    {
                        Height = 26,
                        Padding = new Thickness(4, 0, 0, 0),
                        VerticalContentAlignment = VerticalAlignment.Center,
                        Content = page.Name
                    };

                    this.listBoxPanels.Items.Add(item);
                    if (page == component.DrillDownPage)
                        this.listBoxPanels.SelectedIndex = this.listBoxPanels.Items.Count - 1;
                }
            }
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes Build run only on the first load.
            this.Loaded -= OnWindowLoaded;

            Build();
        }

        private void listBoxPanelsMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // Null arguments work here because buttonOKClick does not read them.
            this.buttonOKClick(null, null);
        }
        #endregion

        #region Constructor

        public StiCloudDrilldownPageWindow(StiDesignerControl designerControl, StiSeriesInteraction component)
        {
            this.InitializeComponent();
            // In the design-time view only the XAML is built and no component is stored.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = "user-manual/report_internals_interaction_drill_down_reports_drill_down_report_using_report_pages.htm";

            this.designerControl = designerControl;
            this.component = component;

            this.Localize();
        }
        #endregion
    }
}
