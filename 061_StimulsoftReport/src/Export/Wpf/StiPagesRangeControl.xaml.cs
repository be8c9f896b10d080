using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Export.Wpf
{
    /// <summary>
    /// The page range of the export setup forms, in an expander: all pages, the current page, or
    /// the pages typed ("1, 3, 5-12").
    /// </summary>
    public partial class StiPagesRangeControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the index (from 0) of the page that the current page range takes.
        /// </summary>
        public int CurrentPage { get; set; }
        #endregion

        #region Methods
        public StiPagesRange GetPagesRange()
        {
            var rangeType = StiRangeType.All;
            if (radioButtonCurrentPage.IsChecked == true)
                rangeType = StiRangeType.CurrentPage;
            else if (radioButtonPages.IsChecked == true)
                rangeType = StiRangeType.Pages;

            return new StiPagesRange(rangeType, textBoxPages.Text, CurrentPage);
        }

        public void SetPagesRange(StiPagesRange range)
        {
            if (range == null)
            {
                Reset();
                return;
            }

            CurrentPage = range.CurrentPage;
            textBoxPages.Text = range.PageRanges ?? string.Empty;
            radioButtonAll.IsChecked = range.RangeType == StiRangeType.All;
            radioButtonCurrentPage.IsChecked = range.RangeType == StiRangeType.CurrentPage;
            radioButtonPages.IsChecked = range.RangeType == StiRangeType.Pages;
        }

        /// <summary>
        /// Goes back to all pages.
        /// </summary>
        public void Reset()
        {
            textBoxPages.Text = string.Empty;
            radioButtonAll.IsChecked = true;
        }

        private void Localize()
        {
            expander.Header = StiLocalization.Get("Report", "RangePage");
            radioButtonAll.Content = StiLocalization.Get("Report", "RangeAll");
            radioButtonCurrentPage.Content = StiLocalization.Get("Report", "RangeCurrentPage");
            radioButtonPages.Content = StiLocalization.Get("Report", "RangePages");
            labelInfo.Text = StiLocalization.Get("Report", "RangeInfo");
        }

        private void TextBoxPages_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (textBoxPages.Text.Length > 0)
                radioButtonPages.IsChecked = true;
        }
        #endregion

        public StiPagesRangeControl()
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Localize();
        }
    }
}
