/*
 * Dialog that collects the options for an ODT export: page range, image quality and resolution,
 * page headers and footers, and trimming of empty space at the page bottom. The constructor
 * localizes the controls and restores their last state from StiSettings, keyed by the window's
 * Name. Window_Closed writes the same keys back and saves them, so both places must use matching
 * key names. The caller reads the choices through the public properties after OK sets DialogResult
 * to true.
 */
#region Using

using Stimulsoft.Report.SL;
using System.Windows;
using Stimulsoft.Report.SL.Helpers;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using System.ComponentModel;
using Stimulsoft.Controls.SL;
using System.Windows.Input;

#endregion

namespace Stimulsoft.Report.Export.SL.Net
{
    [DesignTimeVisible(false)]
    public partial class StiOdtExportSetupWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Created in the constructor only when not in design mode, and cleaned when the window
        /// unloads.
        /// </summary>
        internal StiToolTipService tooltipService;
        #endregion

        #region Properties
        internal StiPagesRange PagesRange
        {
            get
            {
                // Builds a new StiPagesRange from the page range control's current selection each
                // time the property is read.
                return this.pagesRange.GetPagesRange();
            }
        }

        public int CurrentPage
        {
            get
            {
                // Passes straight through to the page range control's own CurrentPage.
                return this.pagesRange.CurrentPage;
            }
            set
            {
                this.pagesRange.CurrentPage = value;
            }
        }

        public float ImageQuality
        {
            get
            {
                int result;
                // Parses the text of the selected item. TryParse leaves 0 when the text is not an
                // integer, so "75" yields 75 and any non-numeric text yields 0.
                int.TryParse(((StiComboBoxItem)this.comboBoxImageQuality.SelectedItem).Content.ToString(), out result);
                return result;
            }
        }

        public bool UsePageHeadersAndFooters
        {
            get
            {
                return this.checkBoxUsePageHeadersAndFooters.IsChecked;
            }
        }

        public bool RemoveEmptySpaceAtBottom
        {
            get
            {
                return this.checkboxRemoveEmptySpaceAtBottom.IsChecked;
            }
        }
        #endregion

        #region Event handlers
        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            this.tooltipService.Clean();
        }

        private void ThisHelpButtonClick(object sender, System.EventArgs e)
        {
            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer("user-manual/exports_text_formats_word2007_2010_odt.htm");
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            // Expander states are stored inverted, as collapsed flags, to match the negation the
            // constructor applies when it reads them back.
            StiSettings.Set(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            StiSettings.Set(this.Name, "UsePageHeadersAndFooters", this.checkBoxUsePageHeadersAndFooters.IsChecked);
            StiSettings.Set(this.Name, "RemoveEmptySpaceAtBottom", this.checkboxRemoveEmptySpaceAtBottom.IsChecked);
            // Resolution is kept as the selected item's string form, which the constructor assigns
            // back as SelectedItem.
            StiSettings.Set(this.Name, "ImageResolution", this.comboBoxImageResolution.SelectedItem.ToString());
            StiSettings.Save();
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // Marks the options as accepted for the caller. Cancel and Escape close the window
            // without setting DialogResult.
            this.DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key as handled stops the Escape press from reaching other handlers
                // before the window closes.
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings");
            this.checkBoxUsePageHeadersAndFooters.Content = StiLocalization.Get("Export", "UsePageHeadersAndFooters");
            this.labelImageQuality.Text = StiLocalization.Get("Export", "ImageQuality");
            this.labelImageResolution.Text = StiLocalization.Get("Export", "ImageResolution");
            this.checkboxRemoveEmptySpaceAtBottom.Content = StiLocalization.Get("Export", "RemoveEmptySpaceAtBottom");

            // The title joins two localized texts: the export type text with "..." removed, and
            // the title text with each "&" changed to "_".
            this.Title = string.Format("{0} - {1}",
                StiLocalization.Get("Export", "ExportTypeWriterFile").Replace("...", ""),
                StiLocalization.Get("Export", "title").Replace("&", "_"));
            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");

            this.labelImageResolution.ToolTipText = StiLocalization.Get("HelpViewer", "ImageResolution");
            this.labelImageQuality.ToolTipText = StiLocalization.Get("HelpViewer", "ImageQuality");
            this.checkBoxUsePageHeadersAndFooters.ToolTipText = StiLocalization.Get("HelpViewer", "UsePageHeadersAndFooters");
            this.checkboxRemoveEmptySpaceAtBottom.ToolTipText = StiLocalization.Get("HelpViewer", "RemoveEmptySpaceAtBottom");
        }
        #endregion

        #region Constructors
        public StiOdtExportSetupWindow()
        {
            this.InitializeComponent();
            // In a designer, only the XAML content is built. Help, tooltips, localization and
            // stored settings are skipped.
            if (StiApplicationHelper.IsInDesignMode) return;

            this.HasHelpButton = true;
            this.HelpButtonClick += new System.EventHandler(this.ThisHelpButtonClick);
            this.Unloaded += new RoutedEventHandler(this.thisUnloaded);

            this.tooltipService = new StiToolTipService();
            this.AcceptControl = this.buttonOk;
            this.Localize();

            // Each default passed to StiSettings is the control's current state, negated for the
            // inverted expander flags. An absent key therefore leaves the XAML state unchanged.
            // RemoveEmptySpaceAtBottom is the exception and defaults to checked.
            this.expanderExportSettings.IsExpanded = !StiSettings.GetBool(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            this.checkBoxUsePageHeadersAndFooters.IsChecked = StiSettings.GetBool(this.Name, "UsePageHeadersAndFooters", this.checkBoxUsePageHeadersAndFooters.IsChecked);
            this.checkboxRemoveEmptySpaceAtBottom.IsChecked = StiSettings.GetBool(this.Name, "RemoveEmptySpaceAtBottom", true);
            this.comboBoxImageResolution.SelectedItem = StiSettings.GetStr(this.Name, "ImageResolution", this.comboBoxImageResolution.SelectedItem.ToString());
        }
        #endregion
    }
}
