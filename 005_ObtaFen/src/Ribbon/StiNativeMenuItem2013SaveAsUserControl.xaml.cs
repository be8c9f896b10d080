/*
 * Builds the ribbon's "Save As" page, which offers a cloud save and a local Browse save. The
 * constructor stores the owning ribbon menu, localizes the texts, sets the icons and shows the
 * cloud button only when a cloud account is signed in. Both click handlers first run the account's
 * activation, trial and product-expiry checks in that order and stop at the first one that fails.
 * The cloud handler then opens a cloud save dialog and, on success, moves the saved report and its
 * cloud key into the shared designer control. The Browse handler passes the designer control to
 * the native Save As action.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using ObtaFen.Images;
using Stimulsoft.Base.Server;
using System.Windows.Interop;
using Stimulsoft.Base;

namespace ObtaFen.Ribbon
{
    [DesignTimeVisible(false)]
    public partial class StiNativeMenuItem2013SaveAsUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owning ribbon menu; both handlers reach the designer control and the application button
        /// through it.
        /// </summary>
        private StiCloudNativeRibbonMenu nativateRibbonMenu;
        #endregion

        #region Methods
        public StiNativeMenuItem2013SaveAsUserControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
        {
            this.nativateRibbonMenu = nativateRibbonMenu;

            InitializeComponent();
            Localize();

            StiDesignerWpfImages.InitImage(this.imageOpen, StiDesignerWpfImages.Actions.BigOpen(), false);
            StiDesignerWpfImages.InitImage(this.imageCloud, StiDesignerWpfImages.Actions.BigCloud(), false);

            // The cloud button is made visible only here, so without a signed-in account it keeps
            // the visibility set in markup.
            if (StiAccountSettings.CurrentAccount != null)
                this.biCloud.Visibility = Visibility.Visible;
        }

        private void Localize()
        {
            // Removes the ampersand access-key marker and any ellipsis from the localized menu
            // text, so a value like "Save &As..." becomes "Save As".
            this.groupCreateSaveAs.Header = StiLocalization.Get("MainMenu", "menuFileSaveAs").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biCloudTitle.Text = "Stimulsoft Cloud";
            this.biOpenSaveAs.Text = StiLocalization.Get("ReportOpen", "Browse");
        }
        #endregion

        #region Handlers
        private void ButtonCloud_Click(object sender, RoutedEventArgs e)
        {
            if (StiAccountSettings.CurrentAccount != null)
            {
                var windowHandle = new WindowInteropHelper(StiWindowHelper.FindWindow(this)).Handle;
                // Each check returns false to cancel, and the later checks run only if the earlier
                // ones pass.
                var result = StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(windowHandle);
                if (!result) return;

                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired();
                if (!result) return;

                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired();
                if (!result) return;
            }

			if (StiAccountSettings.CurrentAccount != null)
			{
				try
				{
					var window = StiWindowHelper.FindWindow(this);
					Point coord = window.PointToScreen(new Point(0, 0));
					// Places the dialog 385 units right of and 100 units below the host window's
					// top-left corner in screen coordinates.
					double left = coord.X + 385;
					double top = coord.Y + 100;
					IntPtr intPtrForm = new WindowInteropHelper(window).Handle;

					var report = nativateRibbonMenu.DesignerControl.Report;
					string reportFileName = report.ReportFile;
					// The file name without its extension replaces the report's own ReportFile as
					// the name proposed to the dialog.
					if (nativateRibbonMenu.DesignerControl != null) reportFileName = System.IO.Path.GetFileNameWithoutExtension(nativateRibbonMenu.DesignerControl.ReportFileName);
					var cloudSaveWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetCloudSaveWindow(report, nativateRibbonMenu.DesignerControl.ReportKey, reportFileName);

					// Comparing with true treats a null dialog result as a cancel; an empty item
					// key also counts as not saved.
					if (cloudSaveWindow.ShowDialog(intPtrForm, left, top) == true && !string.IsNullOrEmpty(cloudSaveWindow.ReportItemKey))
					{
						#region Save designer 
						var newReport = cloudSaveWindow.Report as StiReport;
						if (!string.IsNullOrEmpty(cloudSaveWindow.ReportItemKey) && newReport != null)
						{
							// The report returned by the dialog replaces the designer's report,
							// and the cloud key is stored so that later saves can target the same
							// item.
							nativateRibbonMenu.DesignerControl.Report = newReport;
							nativateRibbonMenu.DesignerControl.ReportNeverSaved = false;
							nativateRibbonMenu.DesignerControl.ReportItemKey = cloudSaveWindow.ReportItemKey;
							nativateRibbonMenu.DesignerControl.ReportFileName = newReport.ReportFile;
							nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

							if (StiOptions.Designer.CanDesignerChangeReportFileName)
							{
								// For example, key "abc" and file "Sales.mrt" give the recent-file
								// entry "cloud\abc\Sales.mrt".
								string tmpReportDir = string.Format("cloud\\{0}\\{1}", cloudSaveWindow.ReportItemKey, newReport.ReportFile);
								nativateRibbonMenu.DesignerControl.AddRecentFile(tmpReportDir, cloudSaveWindow.ReportItemKey);
							}
							nativateRibbonMenu.DesignerControl.RefreshReportFile();
						}
						#endregion
					}
				}
				catch (Exception ex)
				{
					// Any failure while locating the window, showing the dialog or updating the
					// designer is reported in a message box instead of being raised.
					MessageBox.Show(ex.Message);
				}
			}
		}

		private void ButtonBrowse_Click(object sender, RoutedEventArgs e)
        {
            // Marks the routed click as handled and closes the application menu before the checks,
            // so the menu closes even when a check cancels the save.
            e.Handled = true;
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

            if (StiAccountSettings.CurrentAccount != null)
            {
                var windowHandle = new WindowInteropHelper(StiWindowHelper.FindWindow(this)).Handle;
                var result = StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(windowHandle);
                if (!result) return;

                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired();
                if (!result) return;

                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired();
                if (!result) return;
            }

            StiCloudActions.Native.MainMenu.InvokeReportSaveAs(nativateRibbonMenu.DesignerControl);
        } 
        #endregion
    }
}
