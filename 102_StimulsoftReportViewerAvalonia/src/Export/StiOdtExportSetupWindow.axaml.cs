/*
 * Shows a dialog for choosing text document (.odt) export options and returns the user's decision
 * to the caller. Setup runs in a fixed order: markup, icon, localized captions, theme background,
 * then the close hook. Confirming closes with true, and Cancel or Escape close with false. Any way
 * the window closes, the setup control persists its settings before the caller reads
 * GetExportSettings and OpenAfterExport.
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
    public partial class StiOdtExportSetupWindow : Window
    {
        public StiOdtExportSetupWindow()
        {
            InitializeComponent();
            this.Icon = StiWindowIconHelper.Get();
            this.Localize();
            this.DoTheming();

            this.Closed += this.This_Closed;
        }

        #region Properties
        public Boolean OpenAfterExport => this.odtExportSetupControl.OpenAfterExport;
        #endregion

        #region Methods
        private void Localize()
        {
            // Mirrors the spreadsheet dialog: the caption loses its "...", and "&" becomes "_"
            // only in the "title" string, because the Replace binds to that call alone.
            this.Title = StiLocalization.Get("Export", "ExportTypeWriterFile").Replace("...", "") + " - " + StiLocalization.Get("Export", "title").Replace("&", "_");

            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void DoTheming()
        {
            this.Background = StiAvaloniaTheme.Current.WindowBrush;
        }
        public StiOdtExportSettings GetExportSettings()
        {
            return this.odtExportSetupControl.GetExportSettings();
        }

        public String GetFilterTitle()
        {
            // Stripping "|*.odt" leaves just the human-readable description, so the title and the
            // pattern list stay separate.
            return StiLocalization.Get("FileFilters", "WriterFiles").Replace("|*.odt", "");
        }

        public List<String> GetFilterPatterns()
        {
            return new List<String> { "*.odt" };
        }

        /// <summary>
        /// Only Escape is handled here, and it counts as a cancel, so other keys keep their normal
        /// routing.
        /// </summary>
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
            // Runs for every close path, including OK, Cancel, Escape and the window's own close
            // button.
            this.odtExportSetupControl.SaveSettings();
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
        #endregion
    }
}
