/*
 * Shows a dialog for choosing HTML export options and hands most of the work to the embedded group
 * export control, which supplies the format, the settings and the open-after-export choice. The
 * constructor loads the XAML, then localizes the text and applies the theme. OK closes the dialog
 * with true, while Cancel or Escape closes it with false. Closing always saves the control's
 * settings. The file-dialog helpers report only a zip filter and a ".zip" extension.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer.Avalonia.Export.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Viewer.Avalonia.Export
{
    public class StiHtmlSetupWindow : Window
    {
        internal StiHtmlGroupExportSetupControl htmlGroupExportSetupControl;
        internal Button buttonOk;
        internal Button buttonCancel;

        public StiHtmlSetupWindow()
        {
            // Must run before Localize, because the button fields stay null until the name-scope
            // lookup fills them.
            InitializeComponent();

            Icon = StiWindowIconHelper.Get();
            Localize();
            DoTheming();

            // The handler unsubscribes itself, so CheckState runs only on the first template
            // application.
            TemplateApplied += This_TemplateApplied;
            Closed += This_Closed;
        }
        
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var scope = this.FindNameScope();
            if (scope != null)
            {
                htmlGroupExportSetupControl = scope.Find<StiHtmlGroupExportSetupControl>("htmlGroupExportSetupControl");
                buttonOk = scope.Find<Button>("buttonOk");
                buttonCancel = scope.Find<Button>("buttonCancel");
            }
        }

        public bool OpenAfterExport => htmlGroupExportSetupControl.OpenAfterExport;
        
        public StiExportFormat ExportFormat
        {
            get => htmlGroupExportSetupControl.ExportFormat;
            set => htmlGroupExportSetupControl.ExportFormat = value;
        }

        private void Localize()
        {
            // The title becomes "<HTML export type> - <export title>", with "..." removed from the
            // first part and "&" in the second turned into Avalonia's "_" access-key marker.
            Title = string.Format("{0} - {1}",
                StiLocalization.Get("Export", "ExportTypeHtmlFile").Replace("...", ""),
                StiLocalization.Get("Export", "title").Replace("&", "_"));

            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void DoTheming()
        {
            Background = StiAvaloniaTheme.Current.WindowBrush;
        }
        
        public StiHtmlExportSettings GetExportSettings()
        {
            return htmlGroupExportSetupControl.GetExportSettings();
        }

        public string GetFilterTitle()
        {
            // Removing "|*.zip" leaves just the description part of the localized filter string.
            return StiLocalization.Get("FileFilters", "ZipArchives").Replace("|*.zip", "");
        }
        
        public StiExportFormat GetExportFormat()
        {
            return htmlGroupExportSetupControl.GetExportFormat();
        }
        
        public string GetExportNameInMenu()
        {
            // Only Mht and Html5 get their own menu names; every other format, Html included, uses
            // the HTML file name.
            switch (htmlGroupExportSetupControl.GetExportFormat())
            {
                case StiExportFormat.Mht:
                    return StiLocalization.Get("Export", "ExportTypeMhtFile");

                case StiExportFormat.Html5:
                    return StiLocalization.Get("Export", "ExportTypeHtml5File");
                default:
                    return StiLocalization.Get("Export", "ExportTypeHtmlFile");
            }
        }

        public string GetDefaultExtension()
        {
            return ".zip";
        }

        public List<string> GetFilterPatterns()
        {
            return new List<string>() { "*.zip" };
        }

        private void InputElement_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape acts like Cancel, and marking the event handled stops further routing.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close(false);
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Because this runs on Closed, settings are saved whether the dialog was accepted or
            // cancelled.
            htmlGroupExportSetupControl.SaveSettings();
        }
        
        private void This_TemplateApplied(object sender, TemplateAppliedEventArgs e)
        {
            TemplateApplied -= This_TemplateApplied;
            htmlGroupExportSetupControl.CheckState();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The true result is what a caller awaiting ShowDialog<bool> receives to start the
            // export.
            Close(true);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close(false);
        }
    }
}
