/*
 * Shows the DIF/SYLK export options: an export-data-only checkbox, a use-default-system-encoding
 * checkbox and an encoding combo box, with the two checkbox states exposed as read-only
 * properties. The constructor localizes the texts and hooks Unloaded so the tooltip service is
 * cleaned when the control is unloaded. It then selects the first encoding. Toggling the
 * system-encoding checkbox enables or disables the combo box.
 */
using System;
using Stimulsoft.Report.SL.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using System.Drawing.Imaging;

namespace Stimulsoft.Report.Export.SL.Net
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiDifSylkExportSetupControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Created in the constructor and cleaned in the Unloaded handler.
        /// </summary>
        internal StiToolTipService tooltipService;
        #endregion

        #region Methods
        private void Localize()
        {
            checkBoxExportDataOnly.Content = StiLocalization.Get("Export", "ExportDataOnly");
            checkBoxUseDefaultSystemEncoding.Content = StiLocalization.Get("Export", "UseDefaultSystemEncoding");            
            labelEncoding.Text = StiLocalization.Get("Export", "Encoding");
            
            labelEncoding.ToolTipText = StiLocalization.Get("HelpViewer", "EncodingData");
            checkBoxExportDataOnly.ToolTipText = StiLocalization.Get("HelpViewer", "ExportDataOnly");
            checkBoxUseDefaultSystemEncoding.ToolTipText = StiLocalization.Get("HelpViewer", "UseDefaultSystemEncoding");
        }
        #endregion

        #region Properties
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

        public StiDifSylkExportSetupControl()
        {
            this.InitializeComponent();
            this.tooltipService = new StiToolTipService();

            this.Localize();
            this.Unloaded += new RoutedEventHandler(thisUnloaded);

            // The items come from the markup; index 0 is preselected, so a choice exists even if
            // the user never opens the list.
            this.comboBoxEncoding.SelectedIndex = 0;
        }

        private void CheckBoxUseDefaultSystemEncodingCheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            // The handler returns early while any of the three named controls is still null, so it
            // does nothing if it runs before all of them are assigned.
            if (checkBoxUseDefaultSystemEncoding == null)
                return;

            if (labelEncoding == null)
                return;

            if (comboBoxEncoding == null)
                return;

            // The encoding list is usable only while the system-encoding checkbox is unchecked;
            // checking it disables the list.
            this.comboBoxEncoding.IsEnabled = !this.checkBoxUseDefaultSystemEncoding.IsChecked;
        }

        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            this.tooltipService.Clean();
        }
    }
}
