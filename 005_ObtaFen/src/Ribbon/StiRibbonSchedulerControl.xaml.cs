/*
 * Hosts the task scheduler panel inside the designer's ribbon. The constructor localizes the group
 * label and defers setup to the first Loaded event. There, the scheduler items control is fetched
 * for the root window, placed in the content presenter and given the current report and file name.
 * When the scheduler asks to auto-save, the report is saved first if its file does not yet exist,
 * and the file path is passed back.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.TaskScheduler;
using Loc = Stimulsoft.Base.Localization.StiLocalization;

namespace ObtaFen.Ribbon
{
    [DesignTimeVisible(false)]
    public partial class StiRibbonSchedulerControl : UserControl
    {
        #region Fields
        private StiCloudNativeRibbonMenu nativateRibbonMenu;
        #endregion

        #region Methods
        public void Localize()
        {
            this.groupLabel.Text = Loc.Get("ReportInfo", "Info");
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the setup run only on the first load, even if the control is
            // loaded again.
            this.Loaded -= new RoutedEventHandler(this.This_Loaded);

            var schedulerItemsControl = StiTaskSchedulerSettings.Current.GetSchedulerItemsControl(this.nativateRibbonMenu.DesignerControl.Parameters.GetRootWindowHandle());
            // If no scheduler control is available, the presenter stays empty.
            if (schedulerItemsControl != null)
            {
                schedulerItemsControl.AutoSaveReport += StiRibbonSchedulerControl_AutoSaveReport;

                this.contentPresenter.Content = schedulerItemsControl;
                schedulerItemsControl.Update(this.nativateRibbonMenu.DesignerControl.Report, this.nativateRibbonMenu.DesignerControl.ReportFileName);
            }
        }

        private void StiRibbonSchedulerControl_AutoSaveReport(object sender, StiSchedulerSaveReportEventArgs e)
        {
            // A report that was never saved to disk is saved first, so the path passed back points
            // to an existing file.
            if (!System.IO.File.Exists(this.nativateRibbonMenu.DesignerControl.ReportFileName))
                StiCloudActions.MainMenu.InvokeReportSave(this.nativateRibbonMenu.DesignerControl);

            e.Path = this.nativateRibbonMenu.DesignerControl.ReportFileName;
        }
        #endregion

        public StiRibbonSchedulerControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
        {
            InitializeComponent();
            // In the XAML designer, the control skips localization and setup, leaving
            // nativateRibbonMenu unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.nativateRibbonMenu = nativateRibbonMenu;
            Localize();
            this.Loaded += new RoutedEventHandler(this.This_Loaded);
        }

    }
}
