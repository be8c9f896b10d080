/*
 * Lets the user pick which pages an image export covers, either the current page or a typed page
 * list, and returns the choice as a StiPagesRange. Callers set CurrentPage and call SetPagesCount
 * with the page count, then read the result through GetPagesRange. Typing in the page box switches
 * the selection to the pages option. A tooltip helper is created at construction and cleaned on
 * Unloaded.
 */
using System.ComponentModel;
using Stimulsoft.Report.SL.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Export.SL
{
    /// <summary>
    /// Interaction logic for StiImageExportPagesRangeControl.xaml
    /// </summary>
	[DesignTimeVisible(false)]
    public partial class StiImageExportPagesRangeControl : UserControl
    {
        #region Fields
        internal StiToolTipService tooltipService;
        #endregion

        #region Properties
        /// <summary>
        /// Stays 0 until a caller sets CurrentPage, and is passed into every range built by
        /// GetPagesRange.
        /// </summary>
        private int currentPage = 0;

        public int CurrentPage
        {
            get
            {
                return currentPage;
            }
            set
            {
                currentPage = value;
            }
        }
        #endregion

        public StiImageExportPagesRangeControl()
        {
            InitializeComponent();            
            tooltipService = new StiToolTipService();
            Localize();
            this.Unloaded += new RoutedEventHandler(thisUnloaded);
        }

        #region Methods

        public void SetPagesCount(int count)
        {
            // Caps the page box at the page count; for example, 12 pages gives a maximum of 12.
            this.textBoxCustom.Maximum = count;
        }

        public StiPagesRange GetPagesRange()
        {
            // Any state other than the current-page radio being checked yields Pages, and the
            // typed text is passed along even when the type is CurrentPage.
            var type = this.radioButtonCurrentPage.IsChecked ? StiRangeType.CurrentPage : StiRangeType.Pages;            
            return new StiPagesRange(type, this.textBoxCustom.Text, this.CurrentPage);
        }

        public void Localize()
        {
            this.expander.Header = StiLocalization.Get("Report", "RangePage");
            this.radioButtonCurrentPage.Content = StiLocalization.Get("Report", "RangeCurrentPage");
            this.radioButtonPages.Content = StiLocalization.Get("FormViewer", "LabelPageN");

            this.radioButtonCurrentPage.ToolTipText = StiLocalization.Get("HelpViewer", "CurrentPage");
            this.radioButtonPages.ToolTipText = StiLocalization.Get("HelpViewer", "RangePages");         
        }

        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            this.tooltipService.Clean();
        }
        #endregion

        private void textBoxCustom_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Editing the page text selects the pages option, so the typed range is used without a
            // separate click.
            this.radioButtonPages.IsChecked = true;
        }
    }
}
