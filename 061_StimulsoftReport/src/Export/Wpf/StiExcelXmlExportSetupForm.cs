/*
 * Dialog window for Excel XML export that offers only the open-after-export choice and the page
 * range. The constructor sets the help link and takes the window's Name as the settings section.
 * It then applies localized captions and restores the open-after-export check and the pages-range
 * expander from StiSettings. The Closed handler saves both back on every close. The expander state
 * is stored inverted, as a collapsed flag.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Export.Wpf
{
    /// <summary>
    /// Interaction logic for StiExcelXmlExportSetupForm.xaml
    /// </summary>
    public partial class StiExcelXmlExportSetupForm : StiWindow
    {
        #region Properties
        public StiPagesRange PagesRange => this.pagesRange.GetPagesRange();

        public bool OpenAfterExport => this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault();

        public int CurrentPage
        {
            get
            {
                return this.pagesRange.CurrentPage;
            }
            set
            {
                this.pagesRange.CurrentPage = value;
            }
        }

        public bool OpenAfterExportVisible
        {
            get
            {
                return this.checkBoxOpenAfterExport.Visibility == Visibility.Visible;
            }
            set
            {
                // Hidden keeps the check box's layout space. The getter returns false for both
                // Hidden and Collapsed.
                this.checkBoxOpenAfterExport.Visibility = value
                    ? Visibility.Visible
                    : Visibility.Hidden;
            }
        }

        public bool OpenAfterExportEnabled
        {
            get
            {
                return this.checkBoxOpenAfterExport.IsEnabled;
            }

            set
            {
                this.checkBoxOpenAfterExport.IsEnabled = value;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Export", "title").Replace("&", "_");
            this.checkBoxOpenAfterExport.Content = StiLocalization.Get("Export", "OpenAfterExport").Replace("&", "_");
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Saves on every close, including cancel. PagesRanges stores true when the expander is
        /// collapsed.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set(this.Name, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            StiSettings.Save();
        }

        /// <summary>
        /// Setting DialogResult closes the modal window with a true result, which then raises
        /// Closed.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.DialogResult = true;
        }
        #endregion

        #region Constructors
        public StiExcelXmlExportSetupForm()
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = StiHelpProvider.Viewer.ExportsSpreadSheetsExcelXml;
            this.Icon = StiAppIconHelper.Get();
            // Must come before the settings reads below, since the name keys the saved values.
            this.Name = StiWindowHelper.GetName(this);

            this.Localize();

            StiSettings.Load();
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.Name, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault());
            // Negated on both the default and the result, matching the collapsed flag written in
            // This_Closed.
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
        }
        #endregion
    }
}
