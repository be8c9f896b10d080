/*
 * A modal six-step wizard that loads an embedded purchase-order report template and lets the user
 * pick a data source, map columns, enter company and invoice details, choose a style collection
 * and choose a culture. It then writes those choices into the template. The selectedIndex field
 * drives the steps: Back and Next move it, and Wizard_SelectedIndexChanged creates each page
 * control on first visit, shows only that page's presenter and updates the header check boxes.
 * Page controls receive this window through its two wizard-window interfaces, which expose
 * Columns, HeaderComps, VaribleValues and Logo. Finish applies everything to the report, stores it
 * as ResultReport and closes with a true DialogResult.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using System.Collections.Generic;
using Stimulsoft.Wizard.Wpf.Controls;
using Stimulsoft.Wizard.Wpf.Wizards.Invoice;
using Stimulsoft.Wizard.Wpf.Wizards.StandardReport;
using StiWindow = Stimulsoft.Report.Wpf.ControlsV2.StiWindow;

namespace Stimulsoft.Wizard.Wpf.Wizards.PurchaseOrder
{
    /// <summary>
    /// Interaction logic for StiPurchaseOrderWizardWindow.xaml
    /// </summary>
    public partial class StiPurchaseOrderWizardWindow : StiWindow,
        IStiMappingDataWizardWindow,
        IStiInvoiceInfoWizardWindow
    {
        #region IStiMappingDataWizardWindow
        /// <summary>
        /// Holds the text components of the last header band above the template's data band, in
        /// component order, and is filled on load. Finish pairs HeaderComps[i] with BandComps[i]
        /// and Columns[i] by position.
        /// </summary>
        public List<StiText> HeaderComps { get; set; } = new List<StiText>();
        /// <summary>
        /// Each entry stands for one mapped position, and a null entry blanks that position's
        /// header and data text at Finish. Finish indexes HeaderComps and BandComps with the same
        /// positions, so both need at least Columns.Count items.
        /// </summary>
        public List<StiDataColumn> Columns { get; set; } = new List<StiDataColumn>();
        #endregion

        #region IStiInvoiceInfoWizardWindow
        /// <summary>
        /// Maps variable names to text collected by the info pages; Finish copies each entry into
        /// the matching report variable.
        /// </summary>
        public Dictionary<string, string> VaribleValues { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Starts as an empty array, which Finish treats as keeping the template's logo. Null or
        /// any non-empty array replaces the logo image resource's content.
        /// </summary>
        public byte[] Logo { get; set; } = new byte[0];
        #endregion

        #region Fields
        /// <summary>
        /// These step positions match the order of presenters in rootPanel and of check boxes in
        /// panelHeaders, which are both indexed with the same values.
        /// </summary>
        private const int TabIndexDataSource = 0;
        private const int TabIndexMapping = 1;
        private const int TabIndexCompanyInfo = 2;
        private const int TabIndexInvoiceInfo = 3;
        private const int TabIndexStyles = 4;
        private const int TabIndexLanguages = 5;

        private StiReport report;
        private StiDataSourcePanel dataSourcePanel;
        private StiMappingControl mappingControl;
        private StiCompanyInfoControl companyInfoControl;
        private StiInvoiceInfoControl invoiceInfoControl;
        private StiThemesControl themesControl;
        private StiLanguagesControl languagesControl;

        /// <summary>
        /// Set only by Finish, so it stays null when the dialog is cancelled.
        /// </summary>
        public StiReport ResultReport { get; internal set; }
        private StiDataBand dataBand;
        private StiHeaderBand headerBand;        
        /// <summary>
        /// Holds the current step; Back stops at 0 and Next stops at the last header index.
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// Holds the first page's text components whose names end with _DATA, in component-list
        /// order. The first one's parent is taken as the data band.
        /// </summary>
        public List<StiComponent> BandComps { get; set; }
        #endregion

        #region Methods
        private void Localize()
        {
            this.buttonBack.Content = StiLocalization.Get("A_WebViewer", "ButtonPrev");
            this.buttonNext.Content = StiLocalization.Get("A_WebViewer", "ButtonNext");
            // Ampersands are removed from the localized Finish text before it is used as button
            // content.
            this.buttonFinish.Content = StiLocalization.Get("Wizards", "ButtonFinish").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Wizards", "ButtonCancel");

            this.headerDataSource.Title = StiLocalization.Get("Wizards", "DataSource");
            this.headerDataSource.Description = StiLocalization.Get("Wizards", "infoDataSource");
                        
            this.headerMapping.Title = "Mapping";
            this.headerMapping.Description = StiLocalization.Get("Wizards", "infoSelectColumns");

            this.headerThemes.Title = StiLocalization.Get("Wizards", "Themes");
            this.headerThemes.Description = StiLocalization.Get("Wizards", "infoThemes");

            this.headerLanguages.Title = StiLocalization.Get("Services", "categoryLanguages");
            this.headerLanguages.Description = StiLocalization.Get("Services", "categoryLanguages");

            this.headerCompanyInfo.Title = "Company Info";
            this.headerInvoiceInfo.Title = "Invoice Info";
        }

        private void Wizard_SelectedIndexChanged()
        {
            // The tree handler is detached on every step change and reattached only on the
            // data-source step, so tree selection controls Next only while that step is shown.
            if (dataSourcePanel != null)
                this.dataSourcePanel.treeViewDataSources.SelectedItemChanged -= this.OnTvDataSourcesSelectedItemChanged;
            switch (this.selectedIndex)
            {
                #region Data Source
                case TabIndexDataSource:
                    // Each page control is created on its first visit and reused afterwards, so
                    // its state persists when the user goes back.
                    if (dataSourcePanel == null)
                    {
                        dataSourcePanel = new StiDataSourcePanel(this, null) { Report = this.report };
                        this.presenterDataSource.Content = this.dataSourcePanel;
                        dataSourcePanel.Build();
                    }
                    this.dataSourcePanel.treeViewDataSources.SelectedItemChanged += this.OnTvDataSourcesSelectedItemChanged;
                    // Next is enabled only when the selected tree node's Tag is a StiDataSource;
                    // selecting any other node keeps the user on this step.
                    this.buttonNext.IsEnabled = this.dataSourcePanel.treeViewDataSources.SelectedItem != null && ((TreeViewItem)this.dataSourcePanel.treeViewDataSources.SelectedItem).Tag is StiDataSource;
                    break;
                #endregion

                #region Mapping
                case TabIndexMapping:
                    if (mappingControl == null)
                    {
                        mappingControl = new StiMappingControl(this);
                        this.presenterMapping.Content = this.mappingControl;
                    }
                    // The current selection is passed on every visit, not only at creation, so a
                    // data source changed after going back reaches the mapping page.
                    this.mappingControl.DataSource = this.dataSourcePanel.SelectedDataSource;
                    break;
                #endregion
                
                #region Company Info
                case TabIndexCompanyInfo:
                    if (companyInfoControl == null)
                    {
                        companyInfoControl = new StiCompanyInfoControl(this, report);
                        this.presenterCompanyInfo.Content = this.companyInfoControl;
                    }
                    break;
                #endregion

                #region Invoice Info
                case TabIndexInvoiceInfo:
                    if (invoiceInfoControl == null)
                    {
                        invoiceInfoControl = new StiInvoiceInfoControl(this, report);
                        this.presenterInvoiceInfo.Content = this.invoiceInfoControl;
                    }
                    break;
                #endregion

                #region Themes
                case TabIndexStyles:
                    if (themesControl == null)
                    {
                        themesControl = new StiThemesControl(report);
                        this.presenterThemes.Content = this.themesControl;
                    }
                    break;
                #endregion

                #region Cultures
                case TabIndexLanguages:
                    if (languagesControl == null)
                    {
                        languagesControl = new StiLanguagesControl(report);
                        this.presenterLanguages.Content = this.languagesControl;
                    }
                    break;
                #endregion
            }
            // Shows only the presenter whose position equals selectedIndex, which requires every
            // rootPanel child to be a ContentPresenter in step order.
            for (int index = 0; index < rootPanel.Children.Count; index++)
                ((ContentPresenter)rootPanel.Children[index]).Visibility = index == this.selectedIndex ? Visibility.Visible : Visibility.Collapsed;

            // Steps before the current one become null (indeterminate), the current step becomes
            // true and later steps stay false. Example: selectedIndex 2 gives null, null, true,
            // false, false, false.
            var headersChecked = new bool?[6] { false, false, false, false, false, false };
            for (var i = 0; i < this.selectedIndex + 1; i++)
            {
                headersChecked[i] = true;
                if (i > 0)
                    headersChecked[i-1] = null;
            }
            // Expects panelHeaders to hold exactly six WizardHeaderCheckBox children in step
            // order.
            for (var i = 0; i < 6; i++)
                ((WizardHeaderCheckBox)this.panelHeaders.Children[i]).IsChecked = headersChecked[i];

            labelHeader.Text = ((WizardHeaderCheckBox)panelHeaders.Children[this.selectedIndex]).Description;
        }
        #endregion

        #region Handlers
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the template inspection run once; a second Loaded would append
            // duplicate entries to HeaderComps.
            this.Loaded -= this.OnWindowLoaded;

            // The template must contain at least one _DATA text component, because BandComps[0] is
            // read next.
            BandComps = ((StiContainer)report.Pages[0]).GetComponentsList().Where(x => x is StiText && x.Name.EndsWith("_DATA")).ToList();
            this.dataBand = BandComps[0].Parent as StiDataBand;

            // The last header band that GetHeaders returns supplies the column captions, and only
            // its StiText components are collected.
            var headers = new StiDataBandV1Builder().GetHeaders(dataBand);
            this.headerBand = (StiHeaderBand) headers[headers.Count - 1];
            foreach (var header in (ICollection)this.headerBand.Components)
            {
                var sttext = header as StiText;
                if (sttext != null)
                {
                    this.HeaderComps.Add(sttext);
                }
            }            
            // The first step is built only after the template has been inspected.
            Wizard_SelectedIndexChanged();
        }

        private void OnTvDataSourcesSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var treeView = (TreeView)sender;
            this.buttonNext.IsEnabled = treeView.SelectedItem != null && ((TreeViewItem)treeView.SelectedItem).Tag is StiDataSource;
        }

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
            // Next does nothing on the last step, where Finish is the only way forward.
            if (this.selectedIndex < this.panelHeaders.Children.Count - 1)
            {
                #region Mapping
                // Each page's OnNext runs before the index moves, so the page's inputs are stored
                // before it is left. The data-source step has no OnNext because its selection is
                // read from dataSourcePanel when needed.
                if (this.selectedIndex == TabIndexMapping)
                    this.mappingControl.OnNext();
                #endregion

                #region Company Info
                if (this.selectedIndex == TabIndexCompanyInfo)
                    this.companyInfoControl.OnNext();
                #endregion
                
                #region Invoice Info
                if (this.selectedIndex == TabIndexInvoiceInfo)
                    this.invoiceInfoControl.OnNext();
                #endregion

                #region Cultures
                if (this.selectedIndex == TabIndexLanguages)
                    this.languagesControl.OnNext();
                #endregion

                #region Styles
                if (this.selectedIndex == TabIndexStyles)
                    this.themesControl.OnNext();
                #endregion

                this.selectedIndex++;
                this.Wizard_SelectedIndexChanged();
            }
        }

        private void FinishButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Without a chosen data source, Finish does nothing and the dialog stays open.
            if (this.dataSourcePanel == null || this.dataSourcePanel.SelectedDataSource == null)
                return;

            // Binds the template's data band to the chosen source by its name.
            this.dataBand.DataSourceName = this.dataSourcePanel.SelectedDataSource.Name;
            // A null column blanks both the header caption and the data text. Otherwise the data
            // text becomes a braced expression and the header keeps its template text. Example: a
            // column whose path is Orders.Price gives {Orders.Price}.
            for (var i = 0; i < Columns.Count; i++)
            {
                var dispText = HeaderComps[i];
                var comp = BandComps[i];
                var column = Columns[i];

                if (column == null)
                {
                    dispText.Text.Value = string.Empty;
                    if (comp is StiText)
                        ((StiText)comp).Text = string.Empty;
                    continue;
                }                
                if (comp is StiText)
                    ((StiText)comp).Text = $"{{{column.GetColumnPath()}}}";
            }
            
            #region Styles
            // Removes every StiStyle from another collection, keeps entries that are not StiStyle,
            // then applies the chosen collection. The index advances only when an item is kept,
            // because RemoveAt shifts the next item into position i.
            if (this.themesControl != null && !string.IsNullOrEmpty(this.themesControl.ResultCollectionName))
            {
                var i = 0;
                while (i < report.Styles.Count)
                {
                    var style = report.Styles[i] as StiStyle;
                    if (style == null || style.CollectionName == this.themesControl.ResultCollectionName)
                    {
                        i++;
                        continue;
                    }
                    report.Styles.RemoveAt(i);
                }
                report.ApplyStyleCollection(this.themesControl.ResultCollectionName);
            }
            #endregion

            #region Cultures
            // Localizes the report once to the chosen culture, then clears its globalization
            // strings and turns off auto-localization on run.
            if (this.languagesControl != null && !string.IsNullOrEmpty(this.languagesControl.ResultCultureName))
            {
                this.report.LocalizeReport(this.languagesControl.ResultCultureName);
                this.report.GlobalizationStrings.Clear();
                this.report.AutoLocalizeReportOnRun = false;
            }
            #endregion

            #region Invoice Info

            // Each collected value overwrites the Value of the report variable with the same name.
            // The keys come from report variable names through the invoice page's ApplyVariable.
            if (VaribleValues.Count > 0)
            {
                var variables = report.Dictionary.Variables;
                foreach (var varName in VaribleValues)
                {
                    variables[varName.Key].Value = varName.Value;
                }
            }
            // Only the first image resource named Logo is updated; if no such resource exists,
            // Logo is not written anywhere.
            if (Logo == null || (Logo != null && Logo.Length > 0))
            {
                foreach (StiResource resource in report.Dictionary.Resources)
                {
                    if (resource.Type == StiResourceType.Image && resource.Name == "Logo")
                    {
                        resource.Content = Logo;
                        break;
                    }
                }
            }
            #endregion
            ResultReport = report;

            // Setting DialogResult to true closes the modal window, and the service then reads
            // ResultReport.
            this.DialogResult = true;
        }

        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false, so the service
        /// returns null.
        /// </summary>
        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            // Escape behaves like Cancel.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        public StiPurchaseOrderWizardWindow()
        {
            this.InitializeComponent();

            // In design mode, construction stops after InitializeComponent, so no template is
            // loaded and no text is localized.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = "user-manual/reports_designer_creating_reports_in_designer_overview_standard_report_wizard.htm";

            this.report = new StiReport();

            // The template comes from the embedded PurchaseOrder.mrt resource. OnWindowLoaded
            // later expects it to hold _DATA text components inside a data band that has a header
            // band.
            using (Stream stream = this.GetType().Assembly.GetManifestResourceStream("Stimulsoft.Wizard.Wpf.Wizards.PurchaseOrder.PurchaseOrder.mrt"))
            {
                this.report.Load(stream);
            }

            Localize();
        }
    }
}
