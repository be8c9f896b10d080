/*
 * Dialog for editing a report's parameters. The constructor stores the report path and parameter
 * list, and on first load the embedded parameters control builds its editors from them
 * asynchronously. OK is enabled here only when that build reports no error. Callers read the
 * edited values back through ReportParameters.
 */
#region Using
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.TaskScheduler.SaveLoad.Actions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
#endregion

namespace Stimulsoft.TaskScheduler.UI.Actions
{
    [DesignTimeVisible(false)]
    public sealed partial class StiSetParametersWindow : StiWindow
    {
        #region Fields
        private string reportPath;
        private List<StiReportParameter> reportParameters;
        #endregion

        #region Properties
        public StiReportParameterCollection ReportParameters => this.parametersControl.GetReportParameters();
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
            // Unsubscribes first so the build runs only once, since WPF can raise Loaded again
            // when the window is reloaded.
            this.Loaded -= this.This_Loaded;

            await this.parametersControl.BuildAsync(this.reportPath, this.reportParameters);

            // If the build flagged an error, OK is not enabled here, which leaves Cancel or Escape
            // as the way out.
            if (!this.parametersControl.IsError) this.buttonOK.IsEnabled = true;

            this.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The awaited build may still be running when the window closes, so the control is
            // told the window is gone.
            this.parametersControl.IsClosed = true;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Setting DialogResult closes a window opened with ShowDialog and returns true to the
            // caller.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        #endregion

        public StiSetParametersWindow(string reportPath, List<StiReportParameter> reportParameters)
        {
            this.InitializeComponent();
            // In the designer, skip storing the data and localizing so the XAML preview loads
            // without them.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.reportPath = reportPath;
            this.reportParameters = reportParameters;
            this.Localize();
        }
    }
}
