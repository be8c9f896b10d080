/*
 * Dialog that asks for a page number between 1 and the maximum passed to the constructor. The
 * constructor stores that maximum before building and localizing the window, because the "of M"
 * label is formatted from it. OK sets DialogResult to true, while Cancel and Escape close the
 * window without setting it. The caller then reads PageNumber, which returns -1 for any entry it
 * cannot accept.
 */
extern alias res;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Represents the window for the fast page navigation.
    /// </summary>
    public partial class StiGoToPageWindow : Stimulsoft.Report.Xbap.StiWindow
    {
        #region Fields
        /// <summary>
        /// Max count of pages.
        /// </summary>
        private int maxPage;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the number of page.
        /// </summary>
        public int PageNumber
        {
            get
            {
                string pageNumber = textBoxPageN.Text;
                try
                {
                    // Text that is empty, non-numeric or too large for an int makes int.Parse
                    // throw, and the catch below turns that into -1. For example, with maxPage 10,
                    // " 7 " gives 7, while "0" and "11" both give -1.
                    int value = int.Parse(pageNumber.Trim());
                    if (value > this.maxPage) return -1;
                    if (value < 1) return -1;
                    return value;
                }
                catch { }
                return -1;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Localize wwindow.
        /// </summary>
        private void Localize()
        {
            this.Title = StiLocalization.Get("FormViewer", "GoToPage");
            // Replacing "&" with "_" switches the localized access-key marker to the one WPF
            // labels and buttons use.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.labelPageN.Content = StiLocalization.Get("FormViewer", "LabelPageN");
            // maxPage is substituted into the localized format, so it must already be set when
            // Localize runs.
            this.labelOfM.Content = string.Format(StiLocalization.Get("FormViewer", "PageofM"), this.maxPage);
        }
        #endregion

        #region Handlers
        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.textBoxPageN.Focus();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void StiWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key as handled stops Escape from being routed any further once the
                // window closes.
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        #region Constructors
        public StiGoToPageWindow(int maxPage)
		{
            this.Name = StiWindowHelper.GetName(this);
            // This assignment must come before Localize, which reads maxPage for the page-count
            // label.
            this.maxPage = maxPage;
            InitializeComponent();
            Localize();
		}
        #endregion
    }
}
