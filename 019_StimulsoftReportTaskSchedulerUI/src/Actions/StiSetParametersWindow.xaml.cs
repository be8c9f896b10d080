/*
 * Hosts StiSetParametersControl in a modal window that collects values for a report's requested
 * variables. The constructor only stores the report path and the earlier parameters. The build is
 * deferred to the first Loaded event, which awaits BuildAsync. If the build fails, the window
 * shows the error and closes; on success it enables OK. ReportParameters reads the current values
 * from the control, and closing the window flags the control so an unfinished build stops early.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Report.TaskScheduler.SaveLoad.Actions;

namespace Stimulsoft.Report.TaskScheduler.UI.Actions
{
    public sealed partial class StiSetParametersWindow
    {
        #region Properties
        /// <summary>
        /// Reads the controls again on each access, so it is meaningful only after a successful
        /// build.
        /// </summary>
        public List<StiReportParameter> ReportParameters => this.parametersControl.GetReportParameters();
        #endregion

        #region Fields
        private readonly string reportPath;
        private readonly List<StiReportParameter> reportParameters;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = Base.Localization.StiLocalization.Get("FormViewer", "Parameters");
            this.buttonOK.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
        }
        #endregion

        #region Handlers
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes the build run once even if Loaded is raised again.
            Loaded -= This_Loaded;
            try
            {
                await this.parametersControl.BuildAsync(this.reportPath, this.reportParameters);
            }
            catch (Exception ex)
            {
                // Any load, compile or build error is shown with the window title and ends the
                // dialog.
                MessageBox.Show(this, ex.Message, this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                Close();
                return;
            }
            // OK is enabled only after a successful build, so DialogResult true follows a
            // completed parameter panel.
            this.buttonOK.IsEnabled = true;
            this.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Lets a build still awaiting compilation skip creating controls for a window that is
            // gone.
            this.parametersControl.IsClosed = true;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }
        #endregion

        #region StiWindowThemeHelper
        public StiSetParametersWindow(string reportPath, List<StiReportParameter> reportParameters)
        {
            InitializeComponent();

            // In the designer it returns before storing the path and parameters and before
            // localizing.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.reportPath = reportPath;
            this.reportParameters = reportParameters;

            this.Localize();
        }
        #endregion
    }
}
