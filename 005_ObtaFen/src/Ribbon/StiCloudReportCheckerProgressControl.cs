/*
 * Shows a cancellable progress panel while the designer's report is checked, then reports the
 * outcome through the Completed or Cancel event. After loading, the work is deferred to a one-shot
 * 30 ms dispatcher timer so the panel can appear first. The tick resets the rendered state, clears
 * earlier compiler results and builds checks. It raises Completed when no errors are counted;
 * otherwise it shows the checker results and raises Cancel.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace ObtaFen.Ribbon
{
    [DesignTimeVisible(false)]
    internal sealed partial class StiCloudReportCheckerProgressControl : UserControl, IStiPreviewProgressControl
    {
        #region IStiPreviewProgressControl

        private StiDesignerControl designerControl;
        private StiReport report;
        /// <summary>
        /// Set only by the Cancel button and never reset, so a timer tick that runs afterwards ends
        /// with Cancel instead of checking.
        /// </summary>
        private bool isCancel;

        public event EventHandler Completed;
        private void InvokeCompleted() => Completed?.Invoke(this, EventArgs.Empty);

        public event EventHandler Cancel;
        private void InvokeCancel() => Cancel?.Invoke(this, EventArgs.Empty);

        #endregion

        public StiCloudReportCheckerProgressControl(StiDesignerControl designerControl)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.designerControl = designerControl;
            this.report = designerControl.Report;

            this.Localize();
        }

        private void Localize()
        {
            // Removes '&' from the localized caption, so a caption such as '&Cancel' shows as
            // 'Cancel'.
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.textReportProcessing.Text = StiLocalization.Get("Report", "SavingReport") + "...";
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.isCancel = true;
            this.InvokeCancel();
        }

        private void ThisLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing lets the check start only on the first load, even if the control is
            // loaded again.
            this.Loaded -= this.ThisLoaded;

            var timerStart = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(30) };
            timerStart.Tick += this.timerStartTick;
            timerStart.Start();
        }

        private async void timerStartTick(object sender, EventArgs e)
        {
            var timer = sender as DispatcherTimer;
            // Stopping and detaching the timer makes this handler run exactly once.
            timer.Stop();
            timer.Tick -= this.timerStartTick;
            timer = null;

            if (this.isCancel == true)
            {
                this.InvokeCancel();
                return;
            }

            this.report.ResetRenderedState();

            this.designerControl.InvokeClearingCompilerResults();

            this.designerControl.CheckHelper.BuildChecks(this.report);

            if (this.isCancel == true)
            {
                this.InvokeCancel();
                return;
            }

            // With errors, the results are shown and Cancel is raised after a 50 ms pause, so
            // callers treat a failed check like a cancellation.
            if (this.designerControl.CheckHelper.ErrorsCount > 0)
            {
                this.designerControl.InvokeShowingReportCheckerResults(this.designerControl.Report.CompilerResults);
                await Task.Delay(50);
                this.InvokeCancel();
            }
            else
                this.InvokeCompleted();
        }
    }
}
