/*
 * Shows a page range selection for Excel XML export, with OK, Cancel, Escape and help, and
 * remembers only whether the page range expander was open. Outside design mode, the constructor
 * wires up help, localizes the title and buttons and restores the expander from StiSettings, keyed
 * by this window's Name. Window_Closed writes that state back. Callers read PagesRange and
 * CurrentPage, which both pass straight through to the embedded pagesRange control.
 */
using Stimulsoft.Report.SL;
using System;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Export.SL.Net
{
    [System.ComponentModel.DesignTimeVisible(false)]
    /// <summary>
    /// Represents the Settings Window for Ms Excel XML format exporting.
    /// </summary>
    public partial class StiExcelXmlExportSetupWindow : StiWindow
    {
        #region Properties
        /// <summary>
        /// Gets a value indicates the Pages Range.
        /// </summary>
        internal StiPagesRange PagesRange
        {
            get
            {
                return this.pagesRange.GetPagesRange();
            }
        }

        /// <summary>
        /// Gets or sets a current page.
        /// </summary>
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
        #endregion

        #region methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Export", "title");
            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
        }

        private void ThisHelpButtonClick(object sender, EventArgs e)
        {
            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer("user-manual/exports_spreadsheets_exce_excel_xml.htm");
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Stored inverted, so true means collapsed, to match the negated read in the
            // constructor.
            StiSettings.Set(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            StiSettings.Save();
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // Only OK sets DialogResult to true; Cancel and Escape close the window without
            // setting it.
            this.DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {   
            this.Close();
        }

        private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking the key as handled keeps Escape from reaching other handlers.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        /// <summary>
        /// Creates a new instance of the StiExcelXmlExportSetupWindow class.
        /// </summary>
        public StiExcelXmlExportSetupWindow()
        {
            this.InitializeComponent();
            // Design mode skips everything below, so the designer never touches settings or
            // localization.
            if (StiApplicationHelper.IsInDesignMode) return;

            this.HasHelpButton = true;
            this.HelpButtonClick += new EventHandler(this.ThisHelpButtonClick);

            this.AcceptControl = this.buttonOk;
            this.Localize();

            // With no saved value, the default !IsExpanded negates back to the initial state. A
            // saved true, written when the expander was collapsed, restores it as collapsed.
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
        }
    }
}
