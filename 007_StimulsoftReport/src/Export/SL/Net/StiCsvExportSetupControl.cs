/*
 * Builds the CSV export options panel. The constructor loads the markup-defined controls,
 * localizes their captions and tooltips, fills the encoding list with six encoding names and
 * selects the first, then hooks unloading to clean the tooltip service. The read-only properties
 * read the controls directly, so each value reflects the user's selection at the moment it is
 * read.
 */
using System.Windows;
using Stimulsoft.Report.SL.Helpers;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.Export.SL.Net
{
    [DesignTimeVisible(false)]
    public partial class StiCsvExportSetupControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Created in the constructor and cleaned when the control unloads; nothing else in this
        /// class uses it.
        /// </summary>
        internal StiToolTipService tooltipService;
        #endregion

        #region Properties
        public string Encoding
        {
            get
            {
                // Returns the chosen name as plain text, for example "UTF8" for the last entry,
                // not an encoding object.
                return this.comboBoxEncoding.SelectedItem.ToString();
            }
        }
        public string Separator
        {
            get
            {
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
                // Raw zero-based position in the list captioned with the BandsFilter text; no
                // mapping to a named mode is done here.
                return this.cbDataExportMode.SelectedIndex;
            }
        }
        #endregion

        #region Methods
        public StiCsvExportSetupControl()
        {
            // Must run first, because the named controls used below exist only after the markup is
            // loaded.
            this.InitializeComponent();

            this.tooltipService = new StiToolTipService();

            this.Localize();

            // Items must be empty before ItemsSource is assigned, or the control rejects the
            // assignment.
            this.comboBoxEncoding.Items.Clear();
            this.comboBoxEncoding.ItemsSource = new string[] {
                "Default",
                "ASCII",
                "BigEndianUnicode",
                "Unicode",
                "UTF7",
                "UTF8"}
            ;
            // Selects Default so that Encoding returns a value even if the user never opens the
            // list.
            this.comboBoxEncoding.SelectedIndex = 0;
            this.Unloaded += this.thisUnloaded;
        }

        private void Localize()
        {
            this.checkBoxSkipColumnHeaders.Content = StiLocalization.Get("Export", "SkipColumnHeaders");
            this.labelEncoding.Text = StiLocalization.Get("Export", "Encoding");
            this.labelSeparator.Text = StiLocalization.Get("Export", "Separator");
            this.labelDataExportMode.Text = StiLocalization.Get("Export", "BandsFilter");

            this.labelEncoding.ToolTipText = StiLocalization.Get("HelpViewer", "EncodingData");
            this.labelSeparator.ToolTipText = StiLocalization.Get("HelpViewer", "Separator");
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
