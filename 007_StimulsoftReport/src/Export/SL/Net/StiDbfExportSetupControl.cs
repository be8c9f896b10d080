/*
 * Builds the DBF export options panel, which offers a single choice of code page. The constructor
 * loads the markup, localizes the encoding label and its tooltip, and registers tooltip cleanup on
 * unload. It then fills the list with twenty code page entries and selects the first. Callers can
 * read the choice either as its display text or as its position in the list.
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
    public partial class StiDbfExportSetupControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Created in the constructor and cleaned when the control unloads.
        /// </summary>
        internal StiToolTipService tooltipService;
        #endregion

        #region Properties
        public string Encoding
        {
            get
            {
                // Returns the whole display entry, with the code page number and description
                // together, for example "866  Russian MS-DOS".
                return this.comboBoxEncoding.SelectedItem.ToString();
            }
        }
        public int EncodingSelectedIndex
        {
            get
            {
                // Position from 0 to 19, matching the numbered entries below; unlike Encoding, it
                // does not depend on the display text.
                return this.comboBoxEncoding.SelectedIndex;
            }
        }
        #endregion

        #region Methods
        public StiDbfExportSetupControl()
        {
            this.InitializeComponent();

            this.tooltipService = new StiToolTipService();

            this.Localize();

            this.Unloaded += this.thisUnloaded;

            // Cleared first because ItemsSource cannot be set while Items still holds entries.
            this.comboBoxEncoding.Items.Clear();
            this.comboBoxEncoding.ItemsSource = new string[] {
                "Default", // 0
                "437  U.S. MS-DOS", // 1
                "620  Mazovia (Polish) MS-DOS", // 2
                "737  Greek MS-DOS (437G)", // 3
                "850  International MS-DOS", // 4
                "852  Eastern European MS-DOS", // 5
                "861  Icelandic MS-DOS", // 6
                "865  Nordic MS-DOS", // 7
                "866  Russian MS-DOS", // 8
                "895  Kamenicky (Czech) MS-DOS", // 9
                "857  Turkish MS-DOS", // 10
                "1250  EasternEuropean MS-DOS", // 11
                "1251  Russian Windows", // 12
                "1252  Windows ANSI", // 13
                "1253  Greek Windows", // 14
                "1254  Turkish Windows", // 15
                "10000  Standard Macintosh", // 16
                "10006  Greek Macintosh", // 17
                "10007  Russian Macintosh", // 18
                "10029  Eastern European Macintosh" // 19
            };
            // Defaults to entry 0 so that both properties have a value without any user action.
            this.comboBoxEncoding.SelectedIndex = 0;
        }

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
