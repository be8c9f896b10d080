/*
 * Collects CSV export settings in a Silverlight user control: the separator text, whether to skip
 * column headers, and the index of the chosen data export mode. The encoding is fixed to Unicode.
 * The constructor builds the XAML elements, creates the tooltip helper, fills in localized texts
 * and tooltips, and hooks Unloaded so the helper is cleaned when the control is unloaded. The
 * getters read control state each time they are called and store nothing.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SL.Helpers;
using Stimulsoft.Controls.SL;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Export.SL
{
    /// <summary>
    /// Interaction logic for StiCsvExportSetupControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCsvExportSetupControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Created in the constructor before Localize, which registers the separator panel's
        /// tooltip through it, and cleaned in the Unloaded handler.
        /// </summary>
        internal StiToolTipService tooltipService;
        #endregion

        #region Properties
        
        public Encoding Encoding
        {
            get
            {
                // Fixed value; no control on the form is read.
                return Encoding.Unicode;
            }
        }

        public string Separator
        {
            get
            {
                // Raw text of the box, passed on exactly as typed.
                return this.textBoxSeparator.Text;
            }
        }

        public bool SkipColumnHeaders
        {
            get
            {
                return this.checkBoxSkipColumnHeaders.IsChecked;
            }
        }

        public int DataExportMode
        {
            get
            {
                // Index of the chosen item, so callers depend on the order of the combo box items;
                // it is -1 when nothing is selected.
                return this.cbDataExportMode.SelectedIndex;
            }
        }

        #endregion

        public StiCsvExportSetupControl()
        {
            // Must run first: Localize sets properties on named elements that this call creates,
            // and it also needs tooltipService to exist.
            InitializeComponent();            
            tooltipService = new StiToolTipService();
            Localize();
            this.Unloaded += new RoutedEventHandler(thisUnloaded);
        }

        #region Methods
        private void Localize()
        {
            this.checkBoxSkipColumnHeaders.Content = StiLocalization.Get("Export", "SkipColumnHeaders");
            this.labelEncoding.Text = StiLocalization.Get("Export", "Encoding");
            this.labelSeparator.Text = StiLocalization.Get("Export", "Separator");
            this.labelDataExportMode.Text = StiLocalization.Get("Export", "BandsFilter");

            this.labelEncoding.ToolTipText = StiLocalization.Get("HelpViewer", "EncodingData");
            this.tooltipService.SetToolTipOld(this.stackPanelSeparator, StiLocalization.Get("HelpViewer", "Separator"), PlacementMode.Bottom);
            this.labelDataExportMode.ToolTipText = StiLocalization.Get("HelpViewer", "ExportMode");

            this.checkBoxSkipColumnHeaders.ToolTipText = StiLocalization.Get("HelpViewer", "SkipColumnHeaders");
        }

        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            this.tooltipService.Clean();
        }
        #endregion
    }
}
