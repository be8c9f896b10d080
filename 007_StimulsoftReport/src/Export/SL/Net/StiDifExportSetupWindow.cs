/*
 * Lets the user choose a page range and DIF options (export data only, use the system default
 * encoding or pick one from a list), and remembers those choices between openings. Outside design
 * mode, the constructor wires up help, localizes the text and restores the expander and check box
 * states from StiSettings, keyed by this window's Name. After OK sets DialogResult to true, the
 * caller reads PagesRange, ExportDataOnly and UseDefaultSystemEncoding. On close, WindowClosed
 * writes the same four settings back and saves them.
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
    /// Represents the Settings Window for DIF exporting.
    /// </summary>
    public sealed partial class StiDifExportSetupWindow : StiWindow
    {
        #region Properties
        /// <summary>
        /// Gets a value indicates the Pages Range.
        /// </summary>
        internal StiPagesRange PagesRange
        {
            get
            {
                // Delegates to the embedded pagesRange control on every read, so the result
                // reflects that control's state at the time of the call.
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

        /// <summary>
        /// Gets a value indicates that only data should be exported.
        /// </summary>
        public bool ExportDataOnly
        {
            get
            {
                return this.checkBoxExportDataOnly.IsChecked;
            }
        }

        public bool UseDefaultSystemEncoding
        {
            get
            {
                return this.checkBoxUseDefaultSystemEncoding.IsChecked;
            }
        }

        #endregion

        #region methods
        private void ThisHelpButtonClick(object sender, EventArgs e)
        {
            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer("user-manual/exports_data_dif.htm");
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // Only OK sets DialogResult to true; Cancel and Escape close the window without
            // setting it, so callers can tell acceptance from dismissal.
            this.DialogResult = true;
        }       
        
        private void WindowClosed(object sender, EventArgs e)
        {
            // Expander states are stored inverted, so true means collapsed, to match the negated
            // reads in the constructor. Changing one side without the other would flip the
            // restored state on the next opening.
            StiSettings.Set(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            // Check box values are stored as they are, unlike the inverted expander flags above.
            StiSettings.Set(this.Name, "ExportDataOnly", this.checkBoxExportDataOnly.IsChecked);
            StiSettings.Set(this.Name, "UseDefaultSystemEncoding", this.checkBoxUseDefaultSystemEncoding.IsChecked);
            // Called once, after all four Set calls, so the values are persisted together.
            StiSettings.Save();
            
        }

        private void CheckBoxUseDefaultSystemEncodingCheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            // These guards return early while any of the named controls is still null, so the
            // handler does nothing if it fires before those fields are assigned.
            if (this.checkBoxUseDefaultSystemEncoding == null) return;
            if (this.labelEncoding == null) return;
            if (this.comboBoxEncoding == null) return;

            // The encoding list can be edited only while the system default is off: checked
            // disables the combo, unchecked enables it.
            this.comboBoxEncoding.IsEnabled = !this.checkBoxUseDefaultSystemEncoding.IsChecked;
        }

        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {   
            this.Close();
        }

        private void ChildWindowKeyDown(object sender, KeyEventArgs e)
        {
            // Marking the key as handled stops Escape from reaching other handlers once this
            // window has acted on it.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("Export", "title");
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings");
            this.checkBoxExportDataOnly.Content = StiLocalization.Get("Export", "ExportDataOnly");
            this.checkBoxUseDefaultSystemEncoding.Content = StiLocalization.Get("Export", "UseDefaultSystemEncoding");
            this.labelEncoding.Text = StiLocalization.Get("Export", "Encoding");

            this.labelEncoding.ToolTipText = StiLocalization.Get("HelpViewer", "EncodingData");
            this.checkBoxExportDataOnly.ToolTipText = StiLocalization.Get("HelpViewer", "ExportDataOnly");
            this.checkBoxUseDefaultSystemEncoding.ToolTipText = StiLocalization.Get("HelpViewer", "UseDefaultSystemEncoding");

            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
        }
        #endregion

        /// <summary>
        /// Creates a new instance of the StiDifExportSetupWindow class.
        /// </summary>
        public StiDifExportSetupWindow()
        {
            this.InitializeComponent();
            // In the designer the window stops after building its controls and skips help wiring,
            // localization and any settings access.
            if (StiApplicationHelper.IsInDesignMode) return;

            this.HasHelpButton = true;
            this.HelpButtonClick += new EventHandler(this.ThisHelpButtonClick);

            this.AcceptControl = this.buttonOk;
            this.Localize();

            // Starts on the first encoding entry; which encoding that is depends on the list
            // defined with the control.
            this.comboBoxEncoding.SelectedIndex = 0;

            // Reads the inverted flag written by WindowClosed. The default passed is !IsExpanded,
            // so with no saved value the result negates back to the initial state: expanded true
            // gives default false, and !false is true. A saved true, meaning collapsed at the last
            // close, gives false.
            this.expanderExportSettings.IsExpanded = !StiSettings.GetBool(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            this.checkBoxExportDataOnly.IsChecked = StiSettings.GetBool(this.Name, "ExportDataOnly", this.checkBoxExportDataOnly.IsChecked);
            // Falls back to the check box's initial value when nothing is saved. If setting
            // IsChecked raises the change event, the handler then sets the encoding combo's
            // enabled state to match.
            this.checkBoxUseDefaultSystemEncoding.IsChecked = StiSettings.GetBool(this.Name, "UseDefaultSystemEncoding", this.checkBoxUseDefaultSystemEncoding.IsChecked);
        }
    }
}
