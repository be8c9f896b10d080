/*
 * Dialog that gathers options for HTML-style export: a page range, whether to add page breaks, and
 * a layout mode of table, span or div. Zoom and ImageFormat are fixed values rather than read from
 * controls. A caller may set ExportFormat, which only picks the help page shown. The constructor
 * localizes, which also resets the mode combo to its first item, then restores the page-break
 * checkbox and expander states from StiSettings. The Closed handler writes those states back and
 * calls Save, so the mode itself is never persisted.
 */
using Stimulsoft.Report.SL;
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using System.Drawing.Printing;
using System.Drawing.Imaging;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Export.SL.Net
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiHtmlExportSetupWindow : StiWindow
	{
        #region Properties
        /// <summary>
        /// Defaults to Html; it is write-only and read only by the help handler.
        /// </summary>
        private StiExportFormat exportFormat = StiExportFormat.Html;
        public StiExportFormat ExportFormat
        {
            set 
            {
                this.exportFormat = value;
            }
        }

        internal StiPagesRange PagesRange
        {
            get
            {
                return pagesRange.GetPagesRange();
            }
        }

        public int CurrentPage
        {
            get
            {
                return pagesRange.CurrentPage;
            }
            set
            {
                pagesRange.CurrentPage = value;
            }
        }
        
        public bool AddPageBreaks
        {
            get
            {
                return this.checkBoxAddPageBreaks.IsChecked;
            }
        }

        /// <summary>
        /// Both Zoom and ImageFormat below return constants; no control on the window changes them.
        /// </summary>
        public float Zoom
        {
            get
            {                
                return 1;
            }
        }

        public ImageFormat ImageFormat
        {
            get
            {
                return System.Drawing.Imaging.ImageFormat.Jpeg;
            }
        }
        
        /// <summary>
        /// Index 1 is Span and 2 is Div; 0, -1 or any other index gives Table, which is also what
        /// Localize leaves selected.
        /// </summary>
        public StiHtmlExportMode ExportMode
        {
            get
            {
                if (this.comboBoxExportMode.SelectedIndex == 1)
                    return StiHtmlExportMode.Span;

                else if (this.comboBoxExportMode.SelectedIndex == 2)
                    return StiHtmlExportMode.Div;

                return StiHtmlExportMode.Table;
            }
        }        
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Export", "title");            
            
            this.labelImageFormat.Text = StiLocalization.Get("Export", "ImageFormat");
            this.labelScale.Text = StiLocalization.Get("Export", "Zoom");
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings");
            this.labelExportMode.Text = StiLocalization.Get("Export", "ExportMode");
            this.checkBoxAddPageBreaks.Content = StiLocalization.Get("Export", "AddPageBreaks");
            // Forces Table as the starting mode on every open, since the mode is neither saved nor
            // restored.
            this.comboBoxExportMode.SelectedIndex = 0;

            this.labelImageFormat.ToolTipText = StiLocalization.Get("HelpViewer", "ImageFormat");
            this.labelScale.ToolTipText = StiLocalization.Get("HelpViewer", "ScaleHtml");
            this.labelExportMode.ToolTipText = StiLocalization.Get("HelpViewer", "ExportMode");
            this.checkBoxAddPageBreaks.ToolTipText = StiLocalization.Get("HelpViewer", "AddPageBreaks");
            
            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
        }
        #endregion

        #region Handlers
        private void ThisHelpButtonClick(object sender, EventArgs e)
        {
            // Only the Html value selects the html page; any other format value selects the mht
            // page.
            string url = this.exportFormat == StiExportFormat.Html ? 
                "online/user-manual/exports_web_documents_html.htm" :
                "user-manual/exports_web_documents_mht.htm";

            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer(url);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Expanders are saved negated, so the stored flag means collapsed; the constructor
            // negates it back when reading.
            StiSettings.Set(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);

            StiSettings.Set(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);

            StiSettings.Set(this.Name, "AddPageBreaks", this.checkBoxAddPageBreaks.IsChecked);

            StiSettings.Save();
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Escape is consumed and closes the window without setting DialogResult, the same outcome
        /// as Cancel.
        /// </summary>
        private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion
        
        public StiHtmlExportSetupWindow()
        {
            this.InitializeComponent();

            // At design time construction stops after InitializeComponent, skipping help wiring,
            // localization and StiSettings reads.
            if (StiApplicationHelper.IsInDesignMode)
                return;

            this.HasHelpButton = true;
            this.HelpButtonClick += new EventHandler(ThisHelpButtonClick);
            
            this.AcceptControl = buttonOk;

            // Localize runs first and resets the mode combo to Table; the settings block below
            // restores only the checkbox and the expanders.
            this.Localize();

            #region Interface
            // The checkbox's current value is the fallback, so without a stored entry it keeps its
            // initial state.
            this.checkBoxAddPageBreaks.IsChecked = StiSettings.GetBool(this.Name, "AddPageBreaks", this.checkBoxAddPageBreaks.IsChecked);
            // For example, an expander that starts expanded passes false as the default; with
            // nothing stored it reads false and stays expanded, while a stored true collapses it.
            this.expanderExportSettings.IsExpanded = !StiSettings.GetBool(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            #endregion
        }
	}
}
