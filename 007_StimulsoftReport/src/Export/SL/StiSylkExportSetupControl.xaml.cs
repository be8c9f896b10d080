/*
 * Collects SYLK export settings: whether to export data only and whether to use the default system
 * encoding. The combo box is filled from StiDbfExportService.copePageNames with its first entry
 * preselected, and it is disabled while the default system encoding checkbox is checked.
 * Construction builds the XAML, creates the tooltip helper and localizes the texts, then hooks
 * Unloaded to clean the helper.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SL.Helpers;
using Stimulsoft.Controls.SL;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Export.SL
{
    /// <summary>
    /// Interaction logic for StiSylkExportSetupControl.xaml
    /// </summary>
	[DesignTimeVisible(false)]
    public partial class StiSylkExportSetupControl : UserControl
    {
        #region Fields
        internal StiToolTipService tooltipService;
        #endregion

        #region Properties

        public bool ExportDataOnly
        {
            get
            {
                return this.checkBoxExportDataOnly.IsChecked;
            }
        }

        public Encoding Encoding
        {
            get
            {                
                // Yields null, so callers receive no Encoding instance from this control.
                return null;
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

        public StiSylkExportSetupControl()
        {
            InitializeComponent();            
            tooltipService = new StiToolTipService();
            Localize();
            this.Unloaded += new RoutedEventHandler(thisUnloaded);

            // Cleared first because ItemsSource cannot be set while Items holds entries; the list
            // is the same one the DBF control shows.
            this.comboBoxEncoding.Items.Clear();
            this.comboBoxEncoding.ItemsSource = StiDbfExportService.copePageNames;
            // Needs a non-empty copePageNames, or the index read on the next line throws.
            this.comboBoxEncoding.SelectedIndex = 0;
            this.comboBoxEncoding.SelectedItem = StiDbfExportService.copePageNames[0];
        }

        #region Methods

        private void Localize()
        {
            this.checkBoxExportDataOnly.Content = StiLocalization.Get("Export", "ExportDataOnly");
            this.checkBoxUseDefaultSystemEncoding.Content = StiLocalization.Get("Export", "UseDefaultSystemEncoding");
            this.labelEncoding.Text = StiLocalization.Get("Export", "Encoding");

            this.labelEncoding.ToolTipText = StiLocalization.Get("HelpViewer", "EncodingData");
            this.checkBoxExportDataOnly.ToolTipText = StiLocalization.Get("HelpViewer", "ExportDataOnly");
            this.checkBoxUseDefaultSystemEncoding.ToolTipText = StiLocalization.Get("HelpViewer", "UseDefaultSystemEncoding");            
        }               

        /// <summary>
        /// Returns early if any of the three named elements is not yet assigned, so the handler
        /// does nothing if it is raised before the XAML fields exist.
        /// </summary>
        private void CheckBoxUseDefaultSystemEncodingCheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            if (this.checkBoxUseDefaultSystemEncoding == null)
                return;

            if (this.labelEncoding == null)
                return;

            if (this.comboBoxEncoding == null)
                return;

            // When the box is checked, the system default encoding is used, so the explicit list
            // is disabled; unchecking it enables the list again.
            this.comboBoxEncoding.IsEnabled = !this.checkBoxUseDefaultSystemEncoding.IsChecked;
        }

        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            this.tooltipService.Clean();
        }
        #endregion
    }
}
