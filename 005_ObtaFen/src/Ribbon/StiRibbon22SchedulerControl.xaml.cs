/*
 * Hosts the task scheduler items control on the ribbon's info page. In design mode the constructor
 * stops right after InitializeComponent. On first load, it asks the scheduler settings for a
 * control bound to the designer's root window, subscribes to its auto-save request, shows it, and
 * fills it with the current report and file name. An auto-save request first saves the report when
 * its file is not on disk, then returns the report's file name as the path.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Server;
using System.Windows.Interop;
using Stimulsoft.Base.Helpers;
using System.Windows.Threading;
using System.IO;
using System.ComponentModel;

namespace ObtaFen.Ribbon
{
    [DesignTimeVisible(false)]
    public partial class StiRibbon22SchedulerControl : UserControl
    {
        private StiCloudNativeRibbonMenu nativateRibbonMenu;

        public StiRibbon22SchedulerControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
        {
            InitializeComponent();
            // In design mode no menu is stored and Loaded is not hooked, so the page stays empty.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.nativateRibbonMenu = nativateRibbonMenu;

            Localize();
            this.Loaded += This_Loaded;
        }

        public void Localize()
        {
            this.groupLabel.Text = StiLocalization.Get("ReportInfo", "Info");
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;

            // A null result leaves the page empty and attaches no auto-save handler.
            var schedulerItemsControl = StiTaskSchedulerSettings.Current.GetSchedulerItemsControl(this.nativateRibbonMenu.DesignerControl.Parameters.GetRootWindowHandle());

            if (schedulerItemsControl != null)
            {
                schedulerItemsControl.AutoSaveReport += SchedulerItemsControl_AutoSaveReport;

                contentPresenter.Content = schedulerItemsControl;
                schedulerItemsControl.Update(nativateRibbonMenu.DesignerControl.Report, nativateRibbonMenu.DesignerControl.ReportFileName);
            }
        }

        private void SchedulerItemsControl_AutoSaveReport(object sender, StiSchedulerSaveReportEventArgs e)
        {
            // The file name is read after the save, so e.Path gets the name current at that point.
            if (!File.Exists(this.nativateRibbonMenu.DesignerControl.ReportFileName))
                StiCloudActions.MainMenu.InvokeReportSave(this.nativateRibbonMenu.DesignerControl);

            e.Path = this.nativateRibbonMenu.DesignerControl.ReportFileName;
        }
    }
}
