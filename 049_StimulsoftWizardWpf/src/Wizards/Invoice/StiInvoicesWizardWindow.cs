/*
 * A modal six-step invoice wizard: pick a template, choose a data source, map columns, enter
 * company info, pick a language and a theme, then write the choices into a report exposed as
 * ResultReport. The integer selectedIndex holds the current step, and every navigation path
 * changes it and then calls Wizard_SelectedIndexChanged. That method creates each step's control
 * the first time it is needed, enables or disables the buttons, shows only the matching presenter
 * and updates the header checkboxes. Step controls copy their edits into the window or the report
 * through their own OnNext, which runs when leaving a step forwards or on Finish. The step
 * controls are handed the window itself, typed as the mapping and invoice-info interfaces.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Wizard.Wpf.Helpers;
using Stimulsoft.Wizard.Wpf.Wizards.StandardReport;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Wizard.Wpf.Wizards.Invoice
{
    [DesignTimeVisible(false)]
    public partial class StiInvoicesWizardWindow : StiWindow, IStiMappingDataWizardWindow, IStiInvoiceInfoWizardWindow
    {
        #region Methods
        private void Localize()
        {
            this.Title = Base.Localization.StiLocalization.Get("FormTitles", "ReportWizard");

            this.buttonBack.Content = Base.Localization.StiLocalization.Get("A_WebViewer", "ButtonPrev");
            this.buttonNext.Content = Base.Localization.StiLocalization.Get("A_WebViewer", "ButtonNext");
            // The "&" is removed from the Finish caption, so it never shows up as an access-key
            // marker in the button text.
            this.buttonFinish.Content = Base.Localization.StiLocalization.Get("Wizards", "ButtonFinish").Replace("&", string.Empty);
            this.buttonCancel.Content = Base.Localization.StiLocalization.Get("Wizards", "ButtonCancel");
            this.headerSelectTemplate.Title = Base.Localization.StiLocalization.Get("Wizards", "SelectTemplate");
            this.headerSelectTemplate.Description = Base.Localization.StiLocalization.Get("Wizards", "infoSelectTemplate");
            this.headerDataSource.Title = Base.Localization.StiLocalization.Get("Wizards", "DataSource");
            this.headerDataSource.Description = Base.Localization.StiLocalization.Get("Wizards", "infoDataSource");
            this.headerMapping.Title = Base.Localization.StiLocalization.Get("Wizards", "Mapping");
            this.headerMapping.Description = Base.Localization.StiLocalization.Get("Wizards", "infoSelectColumns");
            this.headerThemes.Title = Base.Localization.StiLocalization.Get("Wizards", "Themes");
            this.headerThemes.Description = Base.Localization.StiLocalization.Get("Wizards", "infoThemes");
            this.headerLanguages.Title = Base.Localization.StiLocalization.Get("Services", "categoryLanguages");
            this.headerLanguages.Description = Base.Localization.StiLocalization.Get("Wizards", "infoLanguages");
            this.headerCompanyInfo.Title = Base.Localization.StiLocalization.Get("Wizards", "Company");
            this.headerCompanyInfo.Description = Base.Localization.StiLocalization.Get("Wizards", "infoCompanyInfo");
        }

        /// <summary>
        /// Syncs the UI to selectedIndex. Step controls are built lazily and reused on later
        /// visits, except that NextButtonClick drops them when the template produces a new report.
        /// </summary>
        private void Wizard_SelectedIndexChanged()
        {
            // The tree handler is detached on every call and attached again only on the
            // data-source step, so revisiting that step never subscribes it twice.
            if (this.dataSourcePanel != null)
                this.dataSourcePanel.treeViewDataSources.SelectedItemChanged -= this.OnTvDataSourcesSelectedItemChanged;

            switch (this.selectedIndex)
            {
                case TabIndexSelectTemplate:
                    // On the first visit nothing is selected yet, so all buttons stay off; the
                    // template control must enable Next itself.
                    if (this.selectTemplateControl == null)
                    {
                        this.selectTemplateControl = new StiSelectTemplateControl(this, this.resources);
                        this.presenterSelectTemplate.Content = this.selectTemplateControl;
                        this.buttonBack.IsEnabled = false;
                        this.buttonNext.IsEnabled = false;
                        this.buttonFinish.IsEnabled = false;
                    }
                    else
                    {
                        this.buttonBack.IsEnabled = false;
                        this.buttonNext.IsEnabled = true;
                        this.buttonFinish.IsEnabled = false;
                    }
                    break;

                case TabIndexDataSource:
                    if (this.dataSourcePanel == null)
                    {
                        this.dataSourcePanel = new StiDataSourcePanel(this, this.designer)
                        {
                            Report = this.Report
                        };
                        this.presenterDataSource.Content = this.dataSourcePanel;
                        this.dataSourcePanel.Build();
                    }

                    this.buttonBack.IsEnabled = true;
                    this.buttonFinish.IsEnabled = false;
                    this.dataSourcePanel.treeViewDataSources.SelectedItemChanged += this.OnTvDataSourcesSelectedItemChanged;
                    // Next is enabled only when the selected tree node's Tag is an StiDataSource,
                    // not when it is some other node such as a column.
                    this.buttonNext.IsEnabled = (this.dataSourcePanel.treeViewDataSources.SelectedItem != null) && (this.dataSourcePanel.treeViewDataSources.SelectedItem as StiTreeViewItem).Tag is StiDataSource;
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
                    // The data source is reassigned and the controls refilled on every visit, so
                    // picking a different source and coming back forwards rebuilds the mapping.
                    this.mappingControl.DataSource = this.dataSourcePanel.SelectedDataSource;
                    this.mappingControl.FillControls();
                    break;

                case TabIndexCompanyInfo:
                    if (this.companyInfoControl == null)
                    {
                        this.companyInfoControl = new StiCompanyInfoControl(this, this.Report);
                        this.presenterCompanyInfo.Content = this.companyInfoControl;
                    }
                    this.buttonBack.IsEnabled = true;
                    this.buttonNext.IsEnabled = true;
                    this.buttonFinish.IsEnabled = false;
                    break;

                case TabIndexLanguages:
                    if (this.languagesControl == null)
                    {
                        this.languagesControl = new StiLanguagesControl(this.Report);
                        this.presenterLanguages.Content = this.languagesControl;
                    }
                    this.buttonBack.IsEnabled = true;
                    this.buttonNext.IsEnabled = true;
                    // Finish is already enabled on the languages step, but FinishButtonClick then
                    // only advances to the themes step.
                    this.buttonFinish.IsEnabled = true;
                    break;

                case TabIndexThemes:
                    {
                        if (this.themesControl == null)
                        {
                            this.themesControl = new StiThemesControl(this.Report);
                            this.presenterThemes.Content = this.themesControl;
                        }
                        this.buttonBack.IsEnabled = true;
                        this.buttonNext.IsEnabled = false;
                        this.buttonFinish.IsEnabled = true;
                    }
                    break;
            }

            // The rootPanel children are ContentPresenters in step order, so child N must belong
            // to the step whose constant is N.
            for (int pos = 0; pos < this.rootPanel.Children.Count; pos++)
                (this.rootPanel.Children[pos] as ContentPresenter).Visibility = (pos == this.selectedIndex) ? Visibility.Visible : Visibility.Collapsed;

            var values = new bool?[]
            {
                false, false, false, false, false, false
            };

            // Leaves the current step true, earlier steps null and later steps false. With
            // selectedIndex 2 the pass runs over indices 0, 1 and 2 and yields [null, null, true,
            // false, false, false].
            for (int index = 0; index < this.selectedIndex + 1; index++)
            {
                values[index] = true;
                if (index > 0)
                    values[index - 1] = null;
            }

            for (int index = 0; index < 6; index++)
                (this.panelHeaders.Children[index] as WizardHeaderCheckBox).IsChecked = values[index];
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.OnWindowLoaded;
            this.Wizard_SelectedIndexChanged();
        }

        /// <summary>
        /// Applies the same Next rule as the data-source step whenever the tree selection changes.
        /// </summary>
        private void OnTvDataSourcesSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var treeView = sender as StiTreeView;
            this.buttonNext.IsEnabled = (treeView.SelectedItem != null) && (treeView.SelectedItem as StiTreeViewItem).Tag is StiDataSource;
        }

        /// <summary>
        /// Going back calls no OnNext, so edits on the step being left are not stored at that
        /// moment.
        /// </summary>
        private void BackButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.selectedIndex > 0)
            {
                this.selectedIndex--;
                this.Wizard_SelectedIndexChanged();
            }
        }

        private void NextButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The bound is the header count minus one, so with six headers Next never moves past
            // index 5.
            if (this.selectedIndex < this.panelHeaders.Children.Count - 1)
            {
                // Applying the template can replace Report. When the reference changes, every
                // later step control is dropped so that it is rebuilt against the new report.
                if (this.selectedIndex == TabIndexSelectTemplate)
                {
                    var report = this.Report;
                    this.selectTemplateControl.OnNext();
                    if (!ReferenceEquals(report, this.Report))
                    {
                        this.dataSourcePanel = null;
                        this.mappingControl = null;
                        this.companyInfoControl = null;
                        this.languagesControl = null;
                        this.themesControl = null;
                    }
                }

                // Each step's OnNext stores its edits before the index moves on.
                if (this.selectedIndex == TabIndexMapping)
                    this.mappingControl.OnNext();
                if (this.selectedIndex == TabIndexCompanyInfo)
                    this.companyInfoControl.OnNext();
                if (this.selectedIndex == TabIndexLanguages)
                    this.languagesControl.OnNext();
                if (this.selectedIndex == TabIndexThemes)
                    this.themesControl.OnNext();

                this.selectedIndex++;
                this.Wizard_SelectedIndexChanged();
            }
        }

        /// <summary>
        /// Builds the final report. It runs only from the themes step, which means every step
        /// control has existed on the way there.
        /// </summary>
        private void FinishButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Pressing Finish on the languages step goes to the themes step instead of finishing.
            if (this.selectedIndex == TabIndexLanguages)
            {
                this.selectedIndex = TabIndexThemes;
                this.Wizard_SelectedIndexChanged();
                return;
            }

            // Both calls pick up the current selections, because Finish does not pass through
            // NextButtonClick for these steps.
            this.languagesControl.OnNext();
            this.themesControl.OnNext();

            this.DataBand.DataSourceName = this.dataSourcePanel.SelectedDataSource.Name;

            // Columns, HeaderComps and BandComps are walked in parallel by index, so the two
            // component lists need at least as many entries as Columns.
            for (int i = 0; i < this.Columns.Count; i++)
            {
                var text = this.HeaderComps[i];
                var band = this.BandComps[i];
                var column = this.Columns[i];

                // An unmapped column empties both its header and its band text. A mapped column
                // only sets the band text and keeps the header as it is.
                if (column == null)
                {
                    text.Text.Value = string.Empty;

                    if (band is StiText)
                        (band as StiText).Text = string.Empty;
                }
                else
                {
                    // The escaped braces build an expression, so a column path of Orders.Name
                    // becomes the text {Orders.Name}.
                    if (band is StiText)
                        (band as StiText).Text = $"{{{column.GetColumnPath()}}}";
                }
            }

            if (!string.IsNullOrEmpty(themesControl.ResultCollectionName))
            {
                // The index moves on only when nothing was removed, because RemoveAt shifts the
                // next style into slot i. Entries that are not StiStyle are kept.
                for (int i = 0; i < this.Report.Styles.Count;)
                {
                    if ((this.Report.Styles[i] is StiStyle style) && (style.CollectionName != themesControl.ResultCollectionName))
                    {
                        this.Report.Styles.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }

                this.Report.ApplyStyleCollection(themesControl.ResultCollectionName);
            }

            // After localizing to the chosen culture, the globalization strings are cleared and
            // run-time auto-localization is switched off.
            if (!string.IsNullOrEmpty(this.languagesControl.ResultCultureName))
            {
                this.Report.LocalizeReport(this.languagesControl.ResultCultureName);
                this.Report.GlobalizationStrings.Clear();
                this.Report.AutoLocalizeReportOnRun = false;
            }

            // Each entry's key is looked up in the report's variables and the string value is
            // assigned to it.
            if (VaribleValues.Count > 0)
            {
                var vars = this.Report.Dictionary.Variables;
                foreach (var varible in VaribleValues)
                {
                    vars[varible.Key].Value = varible.Value;
                }
            }

            if (Logo?.Length != 0)
            {
                // Only the first image resource named "Logo" gets the bytes.
                foreach (StiResource resurce in this.Report.Dictionary.Resources)
                {
                    if (resurce.Type == StiResourceType.Image && resurce.Name == "Logo")
                    {
                        resurce.Content = Logo;
                        break;
                    }
                }
            }

            this.ResultReport = this.Report;
            // Setting DialogResult on a window shown as a dialog closes it. Cancel and Escape
            // close it without setting DialogResult.
            this.DialogResult = true;
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The designer object is passed on only to the data-source panel. InitializeComponent runs
        /// before the design-mode check, so the visual tree exists even in the XAML designer, where
        /// everything after the check is skipped.
        /// </summary>
        public StiInvoicesWizardWindow(string[] resources, StiReport baseReport, object designer)
        {
            this.designer = designer;
            this.InitializeComponent();
            this.Icon = StiWizardAppIconHelper.Get();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = StiHelpProvider.Designer.CreatingReportsStandardReportWizard;

            this.resources = resources;
            this.baseReport = baseReport;
            this.Localize();
        }
        #endregion

        #region Fields
        /// <summary>
        /// These indices must match the order of the rootPanel presenters and of the panelHeaders
        /// checkboxes.
        /// </summary>
        private const int TabIndexSelectTemplate = 0;
        private const int TabIndexDataSource = 1;
        private const int TabIndexMapping = 2;
        private const int TabIndexCompanyInfo = 3;
        private const int TabIndexLanguages = 4;
        private const int TabIndexThemes = 5;

        private object designer;
        private string[] resources;
        private StiReport baseReport;
        private StiSelectTemplateControl selectTemplateControl;
        private StiDataSourcePanel dataSourcePanel;
        private StiMappingControl mappingControl;
        private StiCompanyInfoControl companyInfoControl;
        private StiLanguagesControl languagesControl;
        private StiThemesControl themesControl;
        /// <summary>
        /// This starts at 0, so the first Loaded event shows the template step.
        /// </summary>
        private int selectedIndex;
        #endregion

        #region Properties
        /// <summary>
        /// Filled by the step controls through the window's interfaces and applied to the report's
        /// variables on Finish.
        /// </summary>
        public Dictionary<string, string> VaribleValues { get; set; } = new Dictionary<string, string>();

        public byte[] Logo { get; set; } = new byte[0];

        public List<StiText> HeaderComps { get; set; } = new List<StiText>();

        public List<StiDataColumn> Columns { get; set; } = new List<StiDataColumn>();

        public StiReport ResultReport { get; internal set; }

        internal StiReport BaseReport
        {
            get
            {
                return this.baseReport;
            }
        }

        public StiReport Report { get; set; }

        public StiDataBand DataBand { get; set; }

        public StiHeaderBand HeaderBand { get; set; }

        /// <summary>
        /// The entries match Columns and HeaderComps by index. Only StiText entries receive column
        /// expressions.
        /// </summary>
        public List<StiComponent> BandComps { get; set; }
        #endregion
    }
}
