/*
 * Shows a dialog for choosing spreadsheet (.ods) export options and returns the user's decision to
 * the caller. The constructor loads the markup, then applies the icon, localized texts and theme
 * before hooking the close event. OK closes the window with true, and Cancel or Escape close it
 * with false. The caller then reads the options through GetExportSettings and OpenAfterExport.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;
using Avalonia.Markup.Xaml;
using System;
using System.Collections.Generic;
using Stimulsoft.Report.Viewer.Avalonia.Export.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Export
{
    public partial class StiOdsExportSetupWindow :  Window
    {
        public StiOdsExportSetupWindow()
        {
            InitializeComponent();
            this.Icon = StiWindowIconHelper.Get();
            this.Localize();
            this.DoTheming();

            // Saving happens on Closed rather than on OK, so the setup control stores its settings
            // even when the dialog is cancelled.
            this.Closed += this.This_Closed;
        }

        #region Properties
        public Boolean OpenAfterExport => this.odsExportSetupControl.OpenAfterExport;
        #endregion

        #region Methods
        private void Localize()
        {
            // The "..." of the menu caption is dropped, and only the "title" part has "&" turned
            // into Avalonia's "_" access-key marker.
            this.Title = StiLocalization.Get("Export", "ExportTypeCalcFile").Replace("...", "") + " - " + StiLocalization.Get("Export", "title").Replace("&", "_");

            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void DoTheming()
        {
            this.Background = StiAvaloniaTheme.Current.WindowBrush;
        }
        public StiOdsExportSettings GetExportSettings()
        {
            return this.odsExportSetupControl.GetExportSettings();
        }
        
        public String GetFilterTitle()
        {
            // The localized filter text ends with its own "|*.ods" pattern, which is cut so only
            // the description remains; GetFilterPatterns supplies the pattern separately.
            return StiLocalization.Get("FileFilters", "CalcFiles").Replace("|*.ods", "");
        }
        
        public List<String> GetFilterPatterns()
        {
            return new List<String> { "*.ods" };
        }

        private void ButtonOk_Click(Object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close(true);
        }

        private void ButtonCancel_Click(Object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close(false);
        }

        private void InputElement_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close(false);
            }
        }

        private void This_Closed(Object sender, EventArgs e)
        {
            this.odsExportSetupControl.SaveSettings();
        }
        #endregion
    }
}
