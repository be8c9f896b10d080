/*
 * Code-behind for a short exception report window: the exception's message as its title text, a
 * Continue button that closes it, and a Report button that replaces it with a
 * StiWpfExceptionWindow for the same exception. The exception is stored by the constructor and
 * read by both Localize and the Report handler. Escape closes the window the way Continue does.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Images;

namespace Stimulsoft.Report.Wpf
{
    public partial class StiWpfExceptionPreviewWindow
    {
		/// <summary>
		/// Localize reads its message through a null check, so a null exception leaves the title
		/// text empty.
		/// </summary>
		private Exception ex;
		
		public StiWpfExceptionPreviewWindow(Exception ex)
        {
            this.InitializeComponent();
			this.ex = ex;

            // In the XAML designer the image and the localized texts are not set up.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiReportWpfImages.InitImage(this.imageMessage, StiReportWpfImages.Trial.Expired(), false);
            this.Localize();
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("ExceptionProvider", "ExceptionReport");
            this.textBlockTitle.Text = ex?.Message;
            this.buttonContinue.Content = Loc.Get("DesignerFx", "Continue");
            this.buttonReport.Content = Loc.Get("Components", "StiReport");
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
                e.Handled = true;
            }
        }

        private void ButtonContinue_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
			this.Close();
        }

        private void ButtonReport_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The detailed window gets this window's owner, or is centered on screen when there is
            // none.
            var window = new StiWpfExceptionWindow(ex);

            if (this.Owner != null)
            {
                window.Owner = this.Owner;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            // This window closes before the detailed one is shown modally, so only one of them is
            // open at a time.
            this.Close();
            window.ShowDialog();
        }
    }
}
