/*
 * A WPF user control that offers five schedule types: once, hourly, daily, weekly and monthly.
 * Each type has a localized title, a description and a large image. The constructor stores the
 * owning scheduler window, applies the theme, builds the XAML elements, then fills in their text
 * and images. Clicking a button hands the matching quick trigger type to that window's
 * SelectTrigger.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.TaskScheduler.UI
{
    [DesignTimeVisible(false)]
    public partial class StiTypeShedulerControl : UserControl
    {
        /// <summary>
        /// Set only by the constructor and used by every click handler. It is not checked for null,
        /// so a null window fails on the first click rather than at construction.
        /// </summary>
        private StiSchedulerWindow schedulerWindow;

        public StiTypeShedulerControl(StiSchedulerWindow schedulerWindow)
        {
            this.schedulerWindow = schedulerWindow;

            StiWpfV3ThemeHelper.InitTheme(this);

            // Localize and DoScaling must run after this call, because they write to named
            // elements that InitializeComponent creates; before it those fields are null.
            InitializeComponent();
            Localize();
            DoScaling();
        }

        /// <summary>
        /// Fills each title and description pair, plus the heading, from the "Scheduler"
        /// localization category.
        /// </summary>
        private void Localize()
        {
            labelOnce.Text = StiLocalization.Get("Scheduler", "WizardOnce");
            labelOnceDesc.Text = StiLocalization.Get("Scheduler", "WizardOnceDescription");
            labelHourly.Text = StiLocalization.Get("Scheduler", "WizardHourly");
            labelHourlyDesc.Text = StiLocalization.Get("Scheduler", "WizardHourlyDescription");
            labelDaily.Text = StiLocalization.Get("Scheduler", "WizardDaily");
            labelDailyDesc.Text = StiLocalization.Get("Scheduler", "WizardDailyDescription");
            labelWeekly.Text = StiLocalization.Get("Scheduler", "WizardWeekly");
            labelWeeklyDesc.Text = StiLocalization.Get("Scheduler", "WizardWeeklyDescription");
            labelMonthly.Text = StiLocalization.Get("Scheduler", "WizardMonthly");
            labelMonthlyDesc.Text = StiLocalization.Get("Scheduler", "WizardMonthlyDescription");

            this.labelTitle.Text = StiLocalization.Get("Scheduler", "PleaseSelectSchedulerType");
        }

        /// <summary>
        /// Despite its name, this loads the large image for each schedule type into that type's
        /// Image element.
        /// </summary>
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Schedule.Once(StiImageSize.Large), this.imageOnce);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Schedule.Hourly(StiImageSize.Large), this.imageHourly);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Schedule.Daily(StiImageSize.Large), this.imageDaily);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Schedule.Weekly(StiImageSize.Large), this.imageWeekly);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Schedule.Monthly(StiImageSize.Large), this.imageMonthly);
        }

        #region Handlers
        /// <summary>
        /// Each handler follows the same pattern, differing only in the StiQuickTriggerType value
        /// it passes on.
        /// </summary>
        private void ButtonOnce_Click(object sender, RoutedEventArgs e)
        {
            // Marks the routed Click event as handled, so ancestor elements do not act on it again
            // after the selection.
            e.Handled = true;
            schedulerWindow.SelectTrigger(StiQuickTriggerType.Once);
        }

        private void ButtonHourly_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            schedulerWindow.SelectTrigger(StiQuickTriggerType.Hourly);
        }

        private void ButtonDaily_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            schedulerWindow.SelectTrigger(StiQuickTriggerType.Daily);
        }

        private void ButtonWeekly_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            schedulerWindow.SelectTrigger(StiQuickTriggerType.Weekly);
        }

        private void ButtonMonthly_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            schedulerWindow.SelectTrigger(StiQuickTriggerType.Monthly);
        }
        #endregion
    }
}
