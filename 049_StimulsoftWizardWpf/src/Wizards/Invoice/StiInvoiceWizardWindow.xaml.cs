/*
 * Runs a five-step invoice wizard over a report template loaded from an embedded resource: data
 * source, column mapping, company info, languages and themes. The selectedIndex field drives the
 * window. Back, Next and Finish change it and then call Wizard_SelectedIndexChanged, which builds
 * the step's control on first use, sets the button states, shows one presenter and updates the
 * header check boxes. Through its two interfaces the window also holds shared state: the step
 * controls read HeaderComps and fill Columns, VaribleValues and Logo. OnWindowLoaded must find the
 * template's data band and header texts before the first step is shown. Finish writes the mapped
 * columns, chosen style collection, culture, variables and logo into the report and returns it
 * through ResultReport.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Report;
using Stimulsoft.Report.Help;
using System.ComponentModel;

namespace Stimulsoft.Wizard.Wpf.Wizards.Invoice
{
    [DesignTimeVisible(false)]
    public partial class StiInvoiceWizardWindow :
        IStiMappingDataWizardWindow,
        IStiInvoiceInfoWizardWindow
    {
        #region Const
        /// <summary>
        /// Step indexes. They must match the order of the presenters in rootPanel and of the check
        /// boxes in panelHeaders, because Wizard_SelectedIndexChanged addresses both by position.
        /// </summary>
        const int TabIndexDataSource = 0;
        const int TabIndexMapping = 1;
        const int TabIndexCompanyInfo = 2;
        const int TabIndexLanguages = 3;
        const int TabIndexThemes = 4;
        #endregion

        #region Fields
        private StiReport report;
        private object designer;
        private Wizards.StandardReport.StiDataSourcePanel dataSourcePanel;
        private StiMappingControl mappingControl;
        private StiCompanyInfoControl companyInfoControl;
        private StiThemesControl themesControl;
        private StiLanguagesControl languagesControl;
        /// <summary>
        /// Both bands are located in OnWindowLoaded. The data band is the parent of the first
        /// DATA-tagged text, and the header band is the last header found for it. Finish binds the
        /// data band to the chosen data source.
        /// </summary>
        private Stimulsoft.Report.Components.StiDataBand dataBand;
        private Stimulsoft.Report.Components.StiHeaderBand headerBand;
        /// <summary>
        /// The current step, from 0 to 4. Only the button handlers change it.
        /// </summary>
        private int selectedIndex;
        #endregion

        #region Properties
        public StiReport ResultReport { get; internal set; }

        /// <summary>
        /// Maps variable names to values. On Finish each key is used as an index into
        /// report.Dictionary.Variables, so every key must name a variable of the template.
        /// </summary>
        public Dictionary<string, string> VaribleValues { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Text components on the first page whose interaction tag contains DATA, in component-list
        /// order. Entry i receives the column mapped to HeaderComps[i].
        /// </summary>
        public List<Report.Components.StiComponent> BandComps { get; set; }

        /// <summary>
        /// An empty array leaves the template's logo as it is. Any other value, null included,
        /// replaces the content of the image resource named Logo on Finish.
        /// </summary>
        public byte[] Logo { get; set; } = new byte[0];

        /// <summary>
        /// The texts of the located header band. The mapping step builds one row with a combo box
        /// for each of them.
        /// </summary>
        public List<Report.Components.StiText> HeaderComps { get; set; } = new List<Stimulsoft.Report.Components.StiText>();

        /// <summary>
        /// Filled by the mapping step with one entry per header text, holding null where no column
        /// was picked.
        /// </summary>
        public List<Stimulsoft.Report.Dictionary.StiDataColumn> Columns { get; set; } = new List<Stimulsoft.Report.Dictionary.StiDataColumn>();

        #endregion

        #region Methods
        /// <summary>
        /// designer is only handed on to the data source panel.
        /// </summary>
        public StiInvoiceWizardWindow(string resourceName, StiReport baseReport, object designer)
        {
            this.designer = designer;

            this.InitializeComponent();

            // Stops after InitializeComponent in the XAML designer, so no template is loaded
            // there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = Helpers.StiWizardAppIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Designer.CreatingReportsStandardReportWizard;
            this.report = new StiReport();

            // The template is read from a manifest resource of this assembly, so resourceName must
            // be the full resource name.
            using (var stream = this.GetType().Assembly.GetManifestResourceStream(resourceName))
            {
                this.report.Load(stream);
            }

            // Prepares the template's dictionary from baseReport before any step reads it.
            Helpers.StiWizardHelper.InitDictionary(this.report, baseReport);

            this.Title = report.ReportName;

            this.Localize();
        }

        private void Localize()
        {
            this.buttonBack.Content = Stimulsoft.Base.Localization.StiLocalization.Get("A_WebViewer", "ButtonPrev");
            this.buttonNext.Content = Stimulsoft.Base.Localization.StiLocalization.Get("A_WebViewer", "ButtonNext");
            this.buttonFinish.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "ButtonFinish").Replace("&", string.Empty);
            this.buttonCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "ButtonCancel");

            this.headerDataSource.Title = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "DataSource");
            this.headerDataSource.Description = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "infoDataSource");

            this.headerMapping.Title = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "Mapping");
            this.headerMapping.Description = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "infoSelectColumns");

            this.headerThemes.Title = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "Themes");
            this.headerThemes.Description = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "infoThemes");

            this.headerLanguages.Title = Stimulsoft.Base.Localization.StiLocalization.Get("Services", "categoryLanguages");
            this.headerLanguages.Description = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "infoLanguages");

            this.headerCompanyInfo.Title = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "Company");
            this.headerCompanyInfo.Description = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "infoCompanyInfo");
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Refreshes the window for selectedIndex. Each step's control is created the first time
        /// the step is shown and then reused, so its entries survive moving back and forth.
        /// </summary>
        private void Wizard_SelectedIndexChanged()
        {
            // Detaches the tree handler on every call and reattaches it only on the data source
            // step, so returning to that step never subscribes it twice.
            if (this.dataSourcePanel != null)
                this.dataSourcePanel.treeViewDataSources.SelectedItemChanged -= this.OnTvDataSourcesSelectedItemChanged;

            switch (this.selectedIndex)
            {
                case TabIndexDataSource:
	                if (this.dataSourcePanel == null)
	                {
		                this.dataSourcePanel = new Wizards.StandardReport.StiDataSourcePanel(this, this.designer)
		                {
			                Report = this.report
		                };

						this.presenterDataSource.Content = this.dataSourcePanel;
						this.dataSourcePanel.Build();
	                }

                    this.buttonBack.IsEnabled = false;
                    this.buttonFinish.IsEnabled = false;

                    this.dataSourcePanel.treeViewDataSources.SelectedItemChanged += this.OnTvDataSourcesSelectedItemChanged;
                    // Next is enabled only when the selected tree node's tag is a data source. The
                    // handler attached above keeps this in sync as the selection changes.
                    this.buttonNext.IsEnabled = this.dataSourcePanel.treeViewDataSources.SelectedItem != null &&
                                                ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.dataSourcePanel.treeViewDataSources.SelectedItem).Tag is Report.Dictionary.StiDataSource;
                    break;

                case TabIndexMapping:
                    if (this.mappingControl == null)
                    {
                        this.mappingControl = new StiMappingControl(this);
                        this.presenterMapping.Content = this.mappingControl;
                    }

                    this.buttonBack.IsEnabled = true;
                    this.buttonNext.IsEnabled = true;
                    this.buttonFinish.IsEnabled = false;

                    // The mapping control rebuilds its rows only when this data source differs
                    // from the one it last built them for.
                    this.mappingControl.DataSource = this.dataSourcePanel.SelectedDataSource;
                    this.mappingControl.FillControls();
                    break;

                case TabIndexCompanyInfo:
                    if (this.companyInfoControl == null)
                    {
                        this.companyInfoControl = new StiCompanyInfoControl(this, this.report);
                        this.presenterCompanyInfo.Content = this.companyInfoControl;
                    }

                    this.buttonBack.IsEnabled = true;
                    this.buttonNext.IsEnabled = true;
                    this.buttonFinish.IsEnabled = false;
                    break;

                case TabIndexLanguages:
                    if (this.languagesControl == null)
                    {
                        this.languagesControl = new StiLanguagesControl(this.report);
                        this.presenterLanguages.Content = this.languagesControl;
                    }

                    this.buttonBack.IsEnabled = true;
                    this.buttonNext.IsEnabled = true;
                    // Finish is enabled on this step, but FinishButtonClick only moves on to the
                    // themes step from here.
                    this.buttonFinish.IsEnabled = true;
                    break;

                case TabIndexThemes:
                    if (this.themesControl == null)
                    {
                        this.themesControl = new StiThemesControl(this.report);
                        this.presenterThemes.Content = this.themesControl;
                    }

                    this.buttonBack.IsEnabled = true;
                    this.buttonNext.IsEnabled = false;
                    this.buttonFinish.IsEnabled = true;                    
                    break;
            }

            // Shows only the presenter at selectedIndex. This relies on every rootPanel child
            // being a ContentPresenter, in step order.
            for (int index = 0; index < this.rootPanel.Children.Count; index++)
            {
                ((System.Windows.Controls.ContentPresenter)this.rootPanel.Children[index]).Visibility = index == this.selectedIndex ? Visibility.Visible : Visibility.Collapsed;
            }

            // Completed steps become null (indeterminate), the current step true and later steps
            // false. For selectedIndex 2 the loop gives null, null, true, false, false.
            var checkedList = new bool?[] { false, false, false, false, false };
            for (int index = 0; index < this.selectedIndex + 1; index++)
            {
                checkedList[index] = true;
                if (index > 0)
                    checkedList[index - 1] = null;
            }
            for (int index = 0; index < 5; index++)
            {
                ((Stimulsoft.Controls.Wpf.ControlsV3.WizardHeaderCheckBox)this.panelHeaders.Children[index]).IsChecked = checkedList[index];
            }
        }
        #endregion

        /// <summary>
        /// Runs once. It finds the template parts that the mapping needs and then shows the first
        /// step; HeaderComps must be filled before the mapping control reads it.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.OnWindowLoaded;

            // Requires at least one text tagged DATA on the first page. The first such text
            // decides which data band is used.
            this.BandComps = this.report.Pages[0].GetComponentsList().Where(x => x is Stimulsoft.Report.Components.StiText && x.Interaction.Tag.Value.Contains("DATA")).ToList();
            this.dataBand = this.BandComps[0].Parent as Report.Components.StiDataBand;
            var headers = new Stimulsoft.Report.Engine.StiDataBandV1Builder().GetHeaders(this.dataBand);
            // The last header returned for the band is the one whose texts become mapping rows.
            this.headerBand = (Stimulsoft.Report.Components.StiHeaderBand)headers[headers.Count - 1];

            foreach (var comp in this.headerBand.Components)
            {
                if (comp is Stimulsoft.Report.Components.StiText text)
                {
                    this.HeaderComps.Add(text);
                }
            }

            this.Wizard_SelectedIndexChanged();
        }

        /// <summary>
        /// Keeps Next in step with the tree selection while the data source step is shown.
        /// </summary>
        private void OnTvDataSourcesSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var tree = (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView)sender;
            this.buttonNext.IsEnabled = tree.SelectedItem != null && ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)tree.SelectedItem).Tag is Report.Dictionary.StiDataSource;
        }

        private void BackButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Back does nothing on the first step.
            if (this.selectedIndex > 0)
            {
                this.selectedIndex--;
                this.Wizard_SelectedIndexChanged();
            }
        }

        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Before the index moves on, the current step's control writes its choices into shared
            // state; for example, the mapping step fills Columns.
            if (this.selectedIndex < this.panelHeaders.Children.Count - 1)
            {
                if (this.selectedIndex == TabIndexMapping)
                    this.mappingControl.OnNext();

                if (this.selectedIndex == TabIndexCompanyInfo)
                    this.companyInfoControl.OnNext();

                if (this.selectedIndex == TabIndexThemes)
                    this.themesControl.OnNext();

                if (this.selectedIndex == TabIndexLanguages)
                    this.languagesControl.OnNext();

                this.selectedIndex++;
                this.Wizard_SelectedIndexChanged();
            }
        }

        /// <summary>
        /// On the languages step Finish only jumps to the themes step, so the themes control exists
        /// before its OnNext runs below. The actual finishing work runs only from the themes step.
        /// </summary>
        private void FinishButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.selectedIndex == TabIndexLanguages)
            {
                this.selectedIndex = TabIndexThemes;
                this.Wizard_SelectedIndexChanged();
                return;
            }

            // Both controls exist at this point, because the themes step can only be reached
            // through the languages step.
            this.languagesControl.OnNext();
            this.themesControl.OnNext();
            this.dataBand.DataSourceName = this.dataSourcePanel.SelectedDataSource.Name;

            // Columns, HeaderComps and BandComps are matched by index, and Columns has one entry
            // per header text. An unmapped entry blanks both the header text and the data text. A
            // mapped entry sets the data text to the column path in braces and leaves the header
            // text unchanged.
            for (int i = 0; i < this.Columns.Count; i++)
            {
                Report.Components.StiText headerText = this.HeaderComps[i];
                Report.Components.StiComponent bandComp = this.BandComps[i];
                Report.Dictionary.StiDataColumn currColumn = this.Columns[i];

                if (currColumn == null)
                {
                    headerText.Text.Value = string.Empty;
                    if (bandComp is Report.Components.StiText) (bandComp as Report.Components.StiText).Text = string.Empty;
                    continue;
                }

                if (bandComp is Report.Components.StiText)
                    (bandComp as Report.Components.StiText).Text = "{" + currColumn.GetColumnPath() + "}";
            }

            // Removes every style outside the chosen collection before applying it. The index
            // steps back after each removal so the following style is not skipped. Entries that
            // are not StiStyle are kept.
            if (!string.IsNullOrEmpty(this.themesControl.ResultCollectionName))
            {
                for (int i = 0; i < this.report.Styles.Count; i++)
                {
                    var style = this.report.Styles[i] as Report.StiStyle;

                    if (style == null || style.CollectionName == this.themesControl.ResultCollectionName) continue;

                    this.report.Styles.RemoveAt(i);
                    i--;
                }

                this.report.ApplyStyleCollection(this.themesControl.ResultCollectionName);
            }

            if (!string.IsNullOrEmpty(this.languagesControl.ResultCultureName))
            {
                // Localizes once with the chosen culture, then clears the globalization strings
                // and turns off localization at run time, so the report keeps the localized text.
                this.report.LocalizeReport(this.languagesControl.ResultCultureName);
                this.report.GlobalizationStrings.Clear();
                this.report.AutoLocalizeReportOnRun = false;
            }

            if (this.VaribleValues.Count > 0)
            {
                var variables = this.report.Dictionary.Variables;
                foreach (var item in this.VaribleValues)
                {
                    variables[item.Key].Value = item.Value;
                }
            }

            // Only the first image resource named Logo is replaced.
            if (this.Logo == null || (this.Logo != null && this.Logo.Length != 0))
            {
                foreach (Stimulsoft.Report.Dictionary.StiResource res in this.report.Dictionary.Resources)
                {
                    if (res.Type == Stimulsoft.Report.Dictionary.StiResourceType.Image && res.Name == "Logo")
                    {
                        res.Content = this.Logo;
                        break;
                    }
                }
            }

            // Setting DialogResult to true closes the dialog. ResultReport is the same instance
            // that the steps edited.
            this.ResultReport = this.report;
            this.DialogResult = true;
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// Escape closes the window without setting ResultReport, the same as Cancel.
        /// </summary>
        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
    }
}
