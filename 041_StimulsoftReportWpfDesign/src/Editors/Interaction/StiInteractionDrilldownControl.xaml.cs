/*
 * Edits the drill-down settings of one StiInteraction: the enabled flag, the target report file,
 * the drill-down mode and the target page. The constructor and Localize copy the interaction's
 * values into the checkbox, text box and mode combo box. The page list is built once, when the
 * control is first loaded. Save writes every value back, reading the page from the Tag of the
 * selected list item. The browse button only fills the file-name text box; nothing reaches the
 * interaction until Save runs.
 */
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign.Editors.Interaction
{
    /// <summary>
    /// Interaction logic for StiInteractionDrilldownControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiInteractionDrilldownControl : System.Windows.Controls.UserControl
    {
        #region Fields
        /// <summary>
        /// Designer control.
        /// </summary>
        private StiWpfDesignerControl designerControl;

        /// <summary>
        /// Component that edit in control.
        /// </summary>
        private StiInteraction component;

        /// <summary>
        /// Pages shown in the page list box.
        /// </summary>
        private System.Collections.Generic.List<StiPage> datas;

        /// <summary>
        /// Flag is DrillDown pages built.
        /// </summary>
        private bool isBuildDrillDownPages;
        #endregion

        /// <summary>
        /// Creates new instance.
        /// </summary>
        public StiInteractionDrilldownControl(StiWpfDesignerControl designerControl, StiInteraction component)
        {
            this.InitializeComponent();

            // In the XAML designer there is no interaction to read, so the constructor stops
            // before touching the component.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.component = component;
            // The checkbox and text box start from the interaction's current values; the mode
            // combo box is set later, inside Localize.
            this.checkBoxDrillDownEnabled.IsChecked = this.component.DrillDownEnabled;
            this.textBoxDrillDownReportFileName.Text = this.component.DrillDownReport;

            this.Localize();

            // Building the page list waits for Loaded, so it runs once the control is shown rather
            // than during construction.
            this.Loaded += this.ThisLoaded;
        }
        /// <summary>
        /// Localizes control.
        /// </summary>
        public void Localize()
        {
            this.checkBoxDrillDownEnabled.Content = Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownEnabled");
            this.groupBoxDrillDownPage.Header = Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownPage");
            this.groupBoxDrillDownReport.Header = Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownReport");
            this.labelDrillDownReportFileName.Text = Base.Localization.StiLocalization.Get("Cloud", "labelFileName");
            this.labelDrillDownMode.Text = Base.Localization.StiLocalization.Get("PropertyMain", "DrillDownMode") + ":";

            // Clearing the items resets the selection, so the current index is kept first and put
            // back after the items are refilled with localized text.
            int index = this.comboBoxDrillDownMode.SelectedIndex;
            this.comboBoxDrillDownMode.Items.Clear();
            this.comboBoxDrillDownMode.Items.Add(Base.Localization.StiLocalization.Get("PropertyEnum", "StiDrillDownModeSinglePage"));
            this.comboBoxDrillDownMode.Items.Add(Base.Localization.StiLocalization.Get("PropertyEnum", "StiDrillDownModeMultiPage"));            
            // On the first call nothing is selected yet, so the index comes from the enum value.
            // This relies on the enum order matching the item order: SinglePage at 0, MultiPage at
            // 1.
            if (index == -1) index = (int)this.component.DrillDownMode;
            this.comboBoxDrillDownMode.SelectedIndex = index;
        }
        /// <summary>
        /// Saves a component.
        /// </summary>
        public void Save()
        {
            this.component.DrillDownEnabled = this.checkBoxDrillDownEnabled.IsChecked.GetValueOrDefault();
            this.component.DrillDownReport = this.textBoxDrillDownReportFileName.Text;
            // The selected combo index is cast straight back to the enum, the reverse of the
            // mapping used in Localize.
            this.component.DrillDownMode = (StiDrillDownMode)this.comboBoxDrillDownMode.SelectedIndex;

            // The "[NotAssigned]" entry has no Tag, so selecting it stores a null DrillDownPage.
            this.component.DrillDownPage = ((System.Windows.Controls.ListBoxItem)this.listBoxPanels.SelectedItem).Tag as Stimulsoft.Report.Components.StiPage;
        }
        private void Build()
        {
            // The flag makes the list build only once, even if Loaded fires again, so a selection
            // the user has made is not replaced.
            if (this.isBuildDrillDownPages) return;
            this.isBuildDrillDownPages = true;

            // Entry 0 is always the "not assigned" item, and it is selected by default. It stays
            // selected when the interaction has no drill-down page or its page is not in the list.
            this.listBoxPanels.Items.Clear();
            var item0 = new Stimulsoft.Controls.Wpf.ControlsV3.StiListBoxItem
            {
                Height = 26,
                Padding = new System.Windows.Thickness(4, 0, 0, 0),
                VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                Content = "[" + Base.Localization.StiLocalization.Get("Report", "NotAssigned") + "]"
            };
            this.listBoxPanels.Items.Add(item0);
            this.listBoxPanels.SelectedIndex = 0;

            // The candidate pages are collected here in the same order as the list items that
            // follow entry 0.
            this.datas = new System.Collections.Generic.List<StiPage>();
            var report = this.component.ParentComponent.Report;
            foreach (StiPage page in report.Pages)
            {
                // The page that holds the interaction's own component is left out, so it cannot be
                // chosen as its own drill-down target.
                if (!ReferenceEquals(page, this.component.ParentComponent.Page))
                {
                    this.datas.Add(page);

                    var item = new Stimulsoft.Controls.Wpf.ControlsV3.StiListBoxItem
                    {
                        Height = 26,
                        Padding = new System.Windows.Thickness(4, 0, 0, 0),
                        VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                        Content = page.Name,
                        Tag = page
                    };
                    this.listBoxPanels.Items.Add(item);

                    // The item for this page was just added, so Count - 1 is its index. For
                    // example, with entry 0 and two pages added so far, the index is 2.
                    if (ReferenceEquals(page, this.component.DrillDownPage))
                        this.listBoxPanels.SelectedIndex = this.listBoxPanels.Items.Count - 1;
                }
            }
        }

        private void ThisLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Build();
        }

        private void buttonDrillDownReportFileNameClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Marks the routed click as handled so it does not bubble up to parent elements.
            e.Handled = true;
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                // A non-empty path in the designer options wins over the path stored in the
                // settings under StiDesigner/ReportSaveLoadPath.
                StiSettings.Load();
                string pathSetting = StiOptions.Designer.ReportSaveLoadPath;
                if (string.IsNullOrEmpty(pathSetting))
                    pathSetting = StiSettings.GetStr("StiDesigner", "ReportSaveLoadPath", string.Empty);

                // The dialog only starts in that folder if the folder still exists; otherwise the
                // dialog's default is used.
                if (!string.IsNullOrEmpty(pathSetting) && System.IO.Directory.Exists(pathSetting))
                    dialog.InitialDirectory = pathSetting;

                dialog.Filter = Report.SaveLoad.StiSLService.GetReportFilters(Report.SaveLoad.StiSLActions.Save);
                dialog.Title = Base.StiHint.CreateHint(Base.Localization.StiLocalization.Get("MainMenu", "menuFileReportOpen"));
                dialog.RestoreDirectory = true;

                // The chosen file is shown in the text box only after OK with a non-empty name;
                // cancelling leaves the previous text.
                if ((dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) && !string.IsNullOrEmpty(dialog.FileName))
                    this.textBoxDrillDownReportFileName.Text = dialog.FileName;
            }
        }
    }
}
