/*
 * Offers a DBF export encoding choice in a Silverlight user control. The combo box is filled from
 * StiDbfExportService.copePageNames, and callers read the chosen position through
 * EncodingSelectedIndex. Construction builds the XAML, creates the tooltip helper, localizes the
 * encoding label and then fills the list. Unloaded cleans the helper.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SL.Helpers;
using Stimulsoft.Controls.SL;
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
    /// Interaction logic for StiDbfExportSetupControl.xaml
    /// </summary>
	[DesignTimeVisible(false)]
    public partial class StiDbfExportSetupControl : UserControl
    {
        #region Fields
        internal StiToolTipService tooltipService;
        #endregion

        #region Properties

        public Encoding Encoding
        {
            get
            {
                return Encoding.Unicode;
            }
        }

        /// <summary>
        /// Position in copePageNames, since that array is the combo box's items source; -1 if
        /// nothing is selected.
        /// </summary>
        public int EncodingSelectedIndex
        {
            get
            {
                return this.comboBoxEncoding.SelectedIndex;
            }
        }

        #endregion

        public StiDbfExportSetupControl()
        {
            InitializeComponent();            
            tooltipService = new StiToolTipService();
            Localize();
            this.Unloaded += new RoutedEventHandler(thisUnloaded);

            // Items must be empty before ItemsSource is set, or the combo box throws.
            this.comboBoxEncoding.Items.Clear();
            this.comboBoxEncoding.ItemsSource = StiDbfExportService.copePageNames;
            // Preselects the first entry, so copePageNames must not be empty, or the index read
            // below throws.
            this.comboBoxEncoding.SelectedIndex = 0;
            this.comboBoxEncoding.SelectedItem = StiDbfExportService.copePageNames[0];
        }

        #region Methods
        private void Localize()
        {           
            this.labelEncoding.Text = StiLocalization.Get("Export", "Encoding");
            this.labelEncoding.ToolTipText = StiLocalization.Get("HelpViewer", "EncodingData");            
        }

        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            this.tooltipService.Clean();
        }
        #endregion
    }
}
