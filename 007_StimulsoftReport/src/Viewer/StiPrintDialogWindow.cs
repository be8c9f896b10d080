/*
 * Shows a localized confirmation window whose Print button closes it, prints the viewer's report
 * through StiPrintReport and raises the report's printed notification, while Cancel only closes
 * it.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.Viewer
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public partial class StiPrintDialogWindow : StiWindow
	{
		#region Fields
        /// <summary>
        /// Viewer whose report gets printed; it is assigned only when the Loaded event fires, not
        /// in the constructor.
        /// </summary>
        private StiSLViewerControl viewer;
		#endregion

		#region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Buttons", "Print");
            this.btPrint.Content = StiLocalization.Get("Buttons", "Print");
            this.btCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
            this.labelPrint.Text = StiLocalization.Get("A_WebViewer", "PrintContinue");
        }

        private void BtPrintClick(object sender, RoutedEventArgs e)
        {
            this.Close();
            // The window is already closed when the print job, given both report and viewer,
            // starts.
            var printReport = new StiPrintReport(this.viewer.Report) { Viewer = this.viewer };
            printReport.Print();
            // Raised only after Print returns.
            this.viewer.Report.InvokePrinted();
        }
        
        private void BtCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
		#endregion
                
        public StiPrintDialogWindow(StiSLViewerControl viewer)
		{
			InitializeComponent();
            // The accept control, the viewer and the localized texts are applied on Loaded, after
            // InitializeComponent has created the controls.
            this.Loaded += (param, sender) =>
            {
                this.AcceptControl = btPrint;
                this.viewer = viewer;
                this.Localize();
            };
		}
	}
}
