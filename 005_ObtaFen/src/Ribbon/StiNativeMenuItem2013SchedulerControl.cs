/*
 * Fills the ribbon's Info group with a task scheduler control that is tied to the current report.
 * The control is created on the first Loaded event, receives the designer's report and file name,
 * and asks for a saved file path through its AutoSaveReport event. When the report has no file on
 * disk yet, the handler saves it first and then returns the designer's file name.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Windows;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Base;

namespace ObtaFen.Ribbon
{
    [DesignTimeVisible(false)]
    public partial class StiNativeMenuItem2013SchedulerControl : UserControl
    {
        #region Fields
        private StiCloudNativeRibbonMenu nativateRibbonMenu; 
        #endregion

        #region Methods
        public StiNativeMenuItem2013SchedulerControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
        {
            // Markup is built before the design-mode check so the designer can still render the
            // control; in design mode no menu is stored and no Loaded handler is attached.
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.nativateRibbonMenu = nativateRibbonMenu;

            Localize();
            this.Loaded += new RoutedEventHandler(This_Loaded);
        }

        public void Localize()
        {
            this.groupScheduler.Header = StiLocalization.Get("ReportInfo", "Info");
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the scheduler control get created only once, even if the control
            // is loaded again.
            this.Loaded -= new RoutedEventHandler(This_Loaded);

            var schedulerItemsControl = StiTaskSchedulerSettings.Current.GetSchedulerItemsControl(nativateRibbonMenu.DesignerControl.Parameters.GetRootWindowHandle());
            // When no scheduler control is available, the group keeps the content it has in
            // markup.
            if (schedulerItemsControl != null)
            {
                schedulerItemsControl.AutoSaveReport += SchedulerItemsControl_AutoSaveReport;
                this.groupScheduler.Content = schedulerItemsControl;
                schedulerItemsControl.Update(nativateRibbonMenu.DesignerControl.Report, nativateRibbonMenu.DesignerControl.ReportFileName);
            }
        }

        private void SchedulerItemsControl_AutoSaveReport(object sender, StiSchedulerSaveReportEventArgs e)
        {
            // A report that has not been written to disk is saved first; e.Path is then set to the
            // designer's file name whether or not that save took place.
            if (!System.IO.File.Exists(this.nativateRibbonMenu.DesignerControl.ReportFileName))
            {
                StiCloudActions.MainMenu.InvokeReportSave(nativateRibbonMenu.DesignerControl);
            }
            e.Path = this.nativateRibbonMenu.DesignerControl.ReportFileName;
        } 
        #endregion
    }
}
