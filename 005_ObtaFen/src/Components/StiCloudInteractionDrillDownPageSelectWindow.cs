/*
 * A dialog where the user picks the report page a drill-down interaction opens, or no page. When
 * the window loads, Build fills a list box with a "not assigned" entry followed by the report's
 * pages, skipping the page that holds the interaction's parent component. Those pages are kept in
 * a parallel list that is offset by one from the list box. OK, or a double-click, writes the
 * chosen page (or null) back to the interaction and marks the designer's report as modified.
 * Escape and Cancel close the window without changing anything.
 */
#region Using
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System.Collections.Generic;
#endregion

namespace ObtaFen.Components
{
    /// <summary>
    /// Interaction logic for StiCloudInteractionDrillDownPageSelectWindow.xaml.
    /// </summary>
    public sealed partial class StiCloudInteractionDrillDownPageSelectWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiInteraction component;
        /// <summary>
        /// Holds the pages shown in the list box, in the same order. List box index i maps to
        /// datas[i - 1] because index 0 is the "not assigned" entry.
        /// </summary>
        private List<StiPage> datas;
        #endregion

        #region Methods
        public StiCloudInteractionDrillDownPageSelectWindow(StiDesignerControl designerControl, StiInteraction component)
        {
            this.InitializeComponent();

            // At design time the constructor stops here, so the fields stay null and no localized
            // text is applied.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.HelpUrl = "user-manual/report_internals_interaction_drill_down_reports_drill_down_report_using_report_pages.htm";
            this.designerControl = designerControl;
            this.component = component;

            this.Localize();
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("FormTitles", "InteractionDrillDownPageSelectForm");
            // Ampersand characters are removed from the localized captions before they are shown.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void Build()
        {
            this.listBoxPanels.Items.Clear();


            StiListBoxItem item = new StiListBoxItem
            {
                Height = 26,
                Padding = new Thickness(4, 0, 0, 0),
                VerticalContentAlignment = VerticalAlignment.Center,
                Content = "[" + StiLocalization.Get("Report", "NotAssigned") + "]"
            };

            this.listBoxPanels.Items.Add(item);
            // Selects the unassigned entry by default; this is overridden below if the
            // interaction's current drill-down page is listed.
            this.listBoxPanels.SelectedIndex = 0;

            this.datas = new List<StiPage>();
            StiReport report = this.component.ParentComponent.Report;

            foreach (StiPage page in report.Pages)
            {
                // The page holding the interaction's parent component is never offered as a
                // target.
                if (page != this.component.ParentComponent.Page)
                {
                    this.datas.Add(page);
                    item = new StiListBoxItem
                    {
                        Height = 26,
                        Padding = new Thickness(4, 0, 0, 0),
                        VerticalContentAlignment = VerticalAlignment.Center,
                        Content = page.Name
                    };

                    this.listBoxPanels.Items.Add(item);
                    // The item just added is the last one. For example, the second listed page
                    // gives Items.Count 3 and selected index 2.
                    if (page == this.component.DrillDownPage)
                        this.listBoxPanels.SelectedIndex = this.listBoxPanels.Items.Count - 1;
                }
            }
        }
        #endregion

        #region Event Handlers
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Unsubscribing means Build runs only on the first Loaded event, so the list is not
            // rebuilt again.
            this.Loaded -= this.OnWindowLoaded;

            this.Build();
        }

        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            // The report is flagged as modified even when the selection did not change.
            if (this.designerControl.Report != null) this.designerControl.Report.IsModified = true;

            // Index 2 maps to datas[1], the second listed page. Index 0, or -1 with no selection,
            // clears DrillDownPage.
            if (this.listBoxPanels.SelectedIndex > 0) this.component.DrillDownPage = this.datas[this.listBoxPanels.SelectedIndex - 1];

            else this.component.DrillDownPage = null;

            // Setting DialogResult closes a window that was opened with ShowDialog.
            this.DialogResult = true;
        }

        private void listBoxPanelsMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // Passing null arguments works because buttonOKClick never reads them.
            this.buttonOKClick(null, null);
        }
        #endregion
    }
}
