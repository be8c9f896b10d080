/*
 * Shows a dialog for choosing PDF export options. It loads its layout from XAML, finds the
 * settings control and the OK and Cancel buttons by name, then sets a localized title, button
 * captions and the theme background. Callers read the chosen settings, the open-after-export flag,
 * and the title and pattern for the save-file filter. OK closes with true unless a digital
 * signature is checked with no certificate given; Cancel and Escape close with false. Every close
 * makes the control save its settings.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Export.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.MessageBox;
using Stimulsoft.Report.Viewer.Avalonia.Theme;

namespace Stimulsoft.Report.Viewer.Avalonia.Export
{
    public class StiPdfExportSetupWindow : Window
    {
        #region Fields
        internal StiPdfExportSetupControl pdfExportSetupControl;
        internal Button buttonOk;
        internal Button buttonCancel;
        #endregion

        #region Constructors
        public StiPdfExportSetupWindow()
        {
            // Localize dereferences buttonOk and buttonCancel, so the component must be loaded and
            // the fields assigned first.
            this.InitializeComponent();
            this.Icon = StiWindowIconHelper.Get();

            this.Localize();
            this.DoTheming();

            this.Closed += this.This_Closed;
        }
        #endregion

        #region Properties
        public bool OpenAfterExport => this.pdfExportSetupControl.OpenAfterExport;
        #endregion

        #region Methods
        private void Localize()
        {
            #region Window
            // The "..." is removed from the export type name, and the "&" access-key marker
            // becomes "_", which is the form Avalonia uses.
            this.Title = $"{StiLocalization.Get("Export", "ExportTypePdfFile").Replace("...", "")} - {StiLocalization.Get("Export", "title").Replace("&", "_")}";
            #endregion

            #region Buttons
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            #endregion
        }

        private void DoTheming()
        {
            this.Background = StiAvaloniaTheme.Current.WindowBrush;
        }

        public StiPdfExportSettings GetExportSettings()
        {
            return this.pdfExportSetupControl.GetExportSettings();
        }

        public string GetFilterTitle()
        {
            // A filter entry shaped like "name|*.pdf" is reduced to just "name"; the pattern
            // itself comes from GetFilterPatterns.
            return StiLocalization.Get("FileFilters", "PdfFiles").Replace("|*.pdf", "");
        }

        public List<string> GetFilterPatterns()
        {
            return new List<string> { "*.pdf" };
        }
        #endregion

        #region Handlers
        private async void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, so an unset check box counts as unchecked.
            if (this.pdfExportSetupControl.checkBoxDigitalSignature.IsChecked.GetValueOrDefault()
                && string.IsNullOrWhiteSpace(this.pdfExportSetupControl.textBoxDigitalSignature.Text))
            {
                // The dialog stays open after the warning, so the user can enter a certificate or
                // clear the check box.
                await StiMessageBox.ShowAsync(this, "Please specify a digital certificate!", "", StiMessageBoxButton.OK, StiMessageBoxImage.Warning);
            }
            else
            {
                // The value true becomes the result of the ShowDialog call that opened this
                // window.
                this.Close(true);
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.Close(false);
        }

        private void InputElement_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;

                this.Close(false);
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // This runs on every close, including Cancel and Escape, so edits are kept even when
            // the export is abandoned.
            this.pdfExportSetupControl.SaveSettings();
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.pdfExportSetupControl = nameScope.Find<StiPdfExportSetupControl>("pdfExportSetupControl");
                this.buttonOk = nameScope.Find<Button>("buttonOk");
                this.buttonCancel = nameScope.Find<Button>("buttonCancel");
            }
        }
        #endregion
    }
}
