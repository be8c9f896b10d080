/*
 * Shows a dialog of options for Excel export in which the window itself only forwards calls. The
 * embedded excelGroupExportSetupControl holds the export format and supplies the export service,
 * the settings, the filter title and the filter patterns. The constructor loads the layout, sets
 * the icon, localizes and applies the theme. OK closes with true, while Cancel and Escape close
 * with false. Two further handlers make the control re-check its state once after the template is
 * applied and save its settings when the window closes.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Export.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Viewer.Avalonia.Export
{
    public partial class StiExcelSetupWindow : Window
    {
        #region Properties.Get
        public bool OpenAfterExport => this.excelGroupExportSetupControl.OpenAfterExport;
        #endregion

        #region Properties.Set/Get
        /// <summary>
        /// The window keeps no copy of the format; reads and writes go straight to the control.
        /// </summary>
        public StiExportFormat ExportFormat
        {
            set
            {
                this.excelGroupExportSetupControl.ExportFormat = value;
            }
            get
            {
                return this.excelGroupExportSetupControl.ExportFormat;
            }
        }
        #endregion

        #region Methods
        public StiExportService GetExportService()
        {
            return this.excelGroupExportSetupControl.GetExportService();
        }

        public StiExcelExportSettings GetExportSettings()
        {
            return this.excelGroupExportSetupControl.GetExportSettings();
        }

        public string GetFilterTitle()
        {
            return this.excelGroupExportSetupControl.GetFilterTitle();
        }

        public List<string> GetFilterPatterns()
        {
            return this.excelGroupExportSetupControl.GetFilterPatterns();
        }

        private void Localize()
        {
            // Built the same way as the data-file dialog: "..." is dropped from the Excel label
            // and "&" becomes the underscore access-key marker.
            this.Title = string.Format("{0} - {1}",
                StiLocalization.Get("Export", "ExportTypeExcelFile").Replace("...", ""),
                StiLocalization.Get("Export", "title").Replace("&", "_"));
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void DoTheming()
        {
            this.Background = StiAvaloniaTheme.Current.WindowBrush;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Escape is treated as Cancel, and marking the event handled stops further routing.
        /// </summary>
        private void InputElement_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close(false);
            }
        }

        /// <summary>
        /// The handler detaches itself before calling CheckState, so the check runs only on the
        /// first template application and not on any later re-templating.
        /// </summary>
        private void This_TemplateApplied(object sender, TemplateAppliedEventArgs e)
        {
            this.TemplateApplied -= This_TemplateApplied;
            this.excelGroupExportSetupControl.CheckState();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close(true);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close(false);
        }

        /// <summary>
        /// Saves the control's settings on any close, whether the dialog ended with true or false.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            this.excelGroupExportSetupControl.SaveSettings();
        }
        #endregion

        #region Methods
        public StiExcelSetupWindow()
        {
            InitializeComponent();
            this.Icon = StiWindowIconHelper.Get();
            Localize();
            DoTheming();
        }
        #endregion
    }
}
