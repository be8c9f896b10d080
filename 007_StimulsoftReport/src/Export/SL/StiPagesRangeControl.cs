/*
 * Lets the user pick which pages to export: all, the current page, or a typed range. The
 * constructor builds the UI, sets localized texts and tooltips, applies the theme border, and
 * hooks Unloaded to clean the tooltip service. GetPagesRange turns the radio buttons, the custom
 * text and CurrentPage into a StiPagesRange.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Export.SL
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public partial class StiPagesRangeControl : UserControl
	{
		#region Properties
		/// <summary>
		/// Nothing in this control sets this value, so callers must set CurrentPage before calling
		/// GetPagesRange.
		/// </summary>
		private int currentPage;
		internal Stimulsoft.Report.SL.Helpers.StiToolTipService tooltipService;

		public int CurrentPage
		{
			get
			{
				return this.currentPage;
			}
			set
			{
				this.currentPage = value;
			}
		}
		#endregion

		#region EventHandlers
		/// <summary>
		/// Typing a range switches the choice to Pages, so the typed text is the range that gets
		/// used.
		/// </summary>
		private void textBoxCustom_TextChanged(object sender, TextChangedEventArgs e)
		{
			this.radioButtonPages.IsChecked = true;
		}
		#endregion

		#region Methods
		public StiPagesRange GetPagesRange()
		{
			StiRangeType type = StiRangeType.All;
			// All is checked first, then CurrentPage, so if neither is checked the result falls
			// through to Pages.
			if (this.radioButtonAll.IsChecked)
				type = StiRangeType.All;
			else if (this.radioButtonCurrentPage.IsChecked)
				type = StiRangeType.CurrentPage;
			else
				type = StiRangeType.Pages;

			// The custom text and current page are passed whatever the range type is.
			return new StiPagesRange(type, this.textBoxCustom.Text, this.CurrentPage);
		}

		private void ThemeInitialize()
		{
			if (Stimulsoft.Controls.SL.StiWindowInternalHelper.Options.IsOffice2013Theme)
            {
				// Only the top and bottom borders are drawn (0, 1, 0, 1) under the Office 2013
				// theme.
				this.expander.BorderThickness = new System.Windows.Thickness(0, 1, 0, 1);
            }
		}

        public void Localize()
        {
            expander.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "RangePage");
            
            radioButtonAll.Content = Base.Localization.StiLocalization.Get("Report", "RangeAll");
            radioButtonCurrentPage.Content = Base.Localization.StiLocalization.Get("Report", "RangeCurrentPage");
            radioButtonPages.Content = Base.Localization.StiLocalization.Get("Report", "RangePages");

            radioButtonAll.ToolTipText = Stimulsoft.Base.Localization.StiLocalization.Get("HelpViewer", "PageAll");
            radioButtonCurrentPage.ToolTipText = Stimulsoft.Base.Localization.StiLocalization.Get("HelpViewer", "CurrentPage");
            radioButtonPages.ToolTipText = Stimulsoft.Base.Localization.StiLocalization.Get("HelpViewer", "RangePages");
        }

		public StiPagesRangeControl()
		{
			InitializeComponent();
            this.tooltipService = new Stimulsoft.Report.SL.Helpers.StiToolTipService();

            // Localize is public, so it can be called again later to refresh the labels and
            // tooltips.
            this.Localize();
			this.ThemeInitialize();

            // Unloaded cleans the tooltip service created above.
            this.Unloaded += new RoutedEventHandler(this.thisUnloaded);
		}
		#endregion

        #region methods.events
        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            this.tooltipService.Clean();
        }
        #endregion
    }
}
