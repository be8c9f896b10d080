/*
 * Shows a dialog for choosing PowerPoint (pptx) export options, with the same layout loading,
 * localization, theming and close handling as the PDF dialog. OK closes with true and does no
 * validation. Cancel and Escape close with false. Callers read the PowerPoint settings, the
 * open-after-export flag and the filter title and pattern. The control saves its settings whenever
 * the window closes.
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
using Stimulsoft.Report.Viewer.Avalonia.Theme;

namespace Stimulsoft.Report.Viewer.Avalonia.Export
{
    public class StiPptExportSetupWindow : Window
    {
        #region Fields
        internal StiPptExportSetupControl pptExportSetupControl;
        internal Button buttonOk;
        internal Button buttonCancel;
        #endregion

        #region Constructors
        public StiPptExportSetupWindow()
        {
            // This must run first, because Localize uses the button fields that this call assigns.
            this.InitializeComponent();
            this.Icon = StiWindowIconHelper.Get();

            this.Localize();
            this.DoTheming();

            this.Closed += this.This_Closed;
        }
        #endregion

        #region Properties
        public bool OpenAfterExport => this.pptExportSetupControl.OpenAfterExport;
        #endregion

        #region Methods
        private void Localize()
        {
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            // The "..." is removed from the export type name, and the "&" access-key marker
            // becomes the "_" form used by Avalonia.
            this.Title = $"{StiLocalization.Get("Export", "ExportTypePpt2007File").Replace("...", "")} - {StiLocalization.Get("Export", "title").Replace("&", "_")}";
        }

        private void DoTheming()
        {
            this.Background = StiAvaloniaTheme.Current.WindowBrush;
        }

        public StiPowerPointExportSettings GetExportSettings()
        {
            return this.pptExportSetupControl.GetExportSettings();
        }

        public string GetFilterTitle()
        {
            // A localized entry such as "name|*.pptx" becomes just "name", and GetFilterPatterns
            // supplies the "*.pptx" part.
            return StiLocalization.Get("FileFilters", "Ppt2007Files").Replace("|*.pptx", "");
        }

        public List<string> GetFilterPatterns()
        {
            return new List<string> { "*.pptx" };
        }
        #endregion

        #region Handlers
        private void InputElement_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key as handled stops the Escape press from reaching other handlers
                // after the window starts closing.
                e.Handled = true;

                this.Close(false);
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Settings are saved on every close, whatever the result, so a cancelled dialog still
            // keeps its edits.
            this.pptExportSetupControl.SaveSettings();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Unlike the PDF dialog, nothing is checked before closing with true.
            this.Close(true);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.Close(false);
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                this.pptExportSetupControl = nameScope.Find<StiPptExportSetupControl>("pptExportSetupControl");
                this.buttonOk = nameScope.Find<Button>("buttonOk");
                this.buttonCancel = nameScope.Find<Button>("buttonCancel");
            }
        }
        #endregion
    }
}
