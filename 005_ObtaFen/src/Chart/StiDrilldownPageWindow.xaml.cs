/*
 * Lets the user choose which report page a chart series interaction drills down to. The
 * constructor stores the interaction and localizes the captions. When the window loads, Build
 * fills the list with a "not assigned" entry, then every other page of the report. OK writes the
 * chosen page, or null, back to the interaction's DrillDownPage. Double-click does the same, while
 * Escape and Cancel close without assigning anything.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.Chart
{
    /// <summary>
    /// Interaction logic for StiDrilldownPageWindow.xaml
    /// </summary>
    public partial class StiDrilldownPageWindow : StiWindow
    {
        #region Methods

        public void Localize()
        {
            Title = StiLocalization.Get("FormTitles", "InteractionDrillDownPageSelectForm");
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void Build()
        {
            this.listBoxPanels.Items.Clear();
            // Index 0 is always the "not assigned" entry. It stays selected unless a listed page
            // matches the current DrillDownPage.
            StiListBoxItem itemNotAssigned = new StiListBoxItem { Content = "[" + StiLocalization.Get("Report", "NotAssigned") + "]" };
            this.listBoxPanels.Items.Add(itemNotAssigned);
            this.listBoxPanels.SelectedIndex = 0;

            this.datas = new List<StiPage>();
            StiReport report = this.component.ParentComponent.Report;

            foreach (StiPage page in report.Pages)
            {
                // The interaction's own page is skipped, so datas[i] always matches list item i +
                // 1.
                if (page != this.component.ParentComponent.Page)
                {
                    this.datas.Add(page);
                    StiListBoxItem item = new StiListBoxItem { Content = page.Name };
                    this.listBoxPanels.Items.Add(item);

                    if (page == this.component.DrillDownPage)
                    {
                        // For example, if the second listed page matches, Count is 3 and the
                        // selection becomes 2.
                        this.listBoxPanels.SelectedIndex = this.listBoxPanels.Items.Count - 1;
                    }
                }
            }
        }

        #endregion

        #region EventHandler
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes Build run only once, even if Loaded fires again.
            this.Loaded -= new RoutedEventHandler(This_Loaded);
            Build();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Index k above 0 maps to datas[k - 1]. Index 0, or -1 when nothing is selected,
            // clears the drill-down page.
            if (this.listBoxPanels.SelectedIndex > 0)
            {
                this.component.DrillDownPage = this.datas[this.listBoxPanels.SelectedIndex - 1];
            }
            else
            {
                this.component.DrillDownPage = null;
            }

            // When the window is shown with ShowDialog, setting this also closes it.
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ListBoxPanels_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // Passing nulls is fine because ButtonOK_Click never reads its arguments.
            ButtonOK_Click(null, null);
        }

        #endregion

        #region Fields
        private StiDesignerControl designerControl;
        /// <summary>
        /// The interaction whose DrillDownPage Build reads and ButtonOK_Click writes.
        /// </summary>
        private StiSeriesInteraction component;
        private List<StiPage> datas;
        #endregion

        #region Constructors
        public StiDrilldownPageWindow(StiDesignerControl designerControl, StiSeriesInteraction component)
        {
            InitializeComponent();
            // In the XAML designer the constructor stops here, leaving component unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Report.DrillDown;

            this.designerControl = designerControl;

            this.component = component;

            Localize();
        }
        #endregion
    }
}
