/*
 * Shows a dialog of options for exporting report data to a data file (CSV, DBF, XML, DIF, SYLK or
 * JSON) and hands all real work to the embedded dataGroupExportSetupControl. The constructor loads
 * the layout, sets the icon, localizes the captions, applies the theme and hooks Closed, so the
 * control saves its settings whenever the window closes. OK closes with true, while Cancel and
 * Escape close with false. Afterwards the export settings, a file-filter title and a matching
 * pattern list can be read for the format the control currently holds.
 */
using Avalonia;
using Avalonia.Controls;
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
    public partial class StiDataSetupWindow : Window
    {
        #region Properties.Get
        public bool OpenAfterExport => this.dataGroupExportSetupControl.OpenAfterExport;
        #endregion

        #region Methods
        private void Localize()
        {
            // The export-type label loses its "..." and the title's "&" mnemonic marker becomes
            // the underscore Avalonia uses for access keys, so the result reads as "label -
            // title".
            this.Title = string.Format("{0} - {1}",
                StiLocalization.Get("Export", "ExportTypeDataFile").Replace("...", ""),
                StiLocalization.Get("Export", "title").Replace("&", "_"));
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void DoTheming()
        {
            this.Background = StiAvaloniaTheme.Current.WindowBrush;
        }

        public StiDataExportSettings GetExportSettings()
        {
            return this.dataGroupExportSetupControl.GetExportSettings();
        }

        public string GetFilterTitle()
        {
            // Each localized filter string is taken to end in "|*.ext", and removing that suffix
            // leaves only the label, e.g. "Label|*.csv" becomes "Label"; if the suffix differs,
            // Replace leaves the text unchanged.
            switch (this.dataGroupExportSetupControl.GetExportFormat())
            {
                case StiExportFormat.Csv:
                    return StiLocalization.Get("FileFilters", "CsvFiles").Replace("|*.csv", "");

                case StiExportFormat.Dbf:
                    return StiLocalization.Get("FileFilters", "DbfFiles").Replace("|*.dbf", "");

                case StiExportFormat.Xml:
                    return StiLocalization.Get("FileFilters", "XmlFiles").Replace("|*.xml", "");

                case StiExportFormat.Dif:
                    return StiLocalization.Get("FileFilters", "DifFiles").Replace("|*.dif", "");

                // SYLK files use the .slk extension, not .sylk.
                case StiExportFormat.Sylk:
                    return StiLocalization.Get("FileFilters", "SylkFiles").Replace("|*.slk", "");

                case StiExportFormat.Json:
                    return StiLocalization.Get("FileFilters", "JsonFiles").Replace("|*.json", "");
            }

            // Any format not listed above gets an empty title.
            return "";
        }

        /// <summary>
        /// Mirrors GetFilterTitle case by case, so the title and the single pattern always describe
        /// the same format; an unlisted format yields an empty list.
        /// </summary>
        public List<string> GetFilterPatterns()
        {
            var list = new List<string>();

            switch (this.dataGroupExportSetupControl.GetExportFormat())
            {
                case StiExportFormat.Csv:
                    list.Add("*.csv");
                    break;

                case StiExportFormat.Dbf:
                    list.Add("*.dbf");
                    break;

                case StiExportFormat.Xml:
                    list.Add("*.xml");
                    break;

                case StiExportFormat.Dif:
                    list.Add("*.dif");
                    break;

                case StiExportFormat.Sylk:
                    list.Add("*.slk");
                    break;

                case StiExportFormat.Json:
                    list.Add("*.json");
                    break;
            }

            return list;
        }

        /// <summary>
        /// Runs on every close, Cancel and Escape included, so the control's choices are saved even
        /// when no export follows.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            this.dataGroupExportSetupControl.SaveSettings();
        }

        #endregion

        #region Handlers		
        private void InputElement_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape acts like Cancel, and marking the event handled stops it from routing
            // further.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close(false);            
            }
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
        #endregion

        #region Methods
        public StiDataSetupWindow()
        {
            InitializeComponent();
            Icon = StiWindowIconHelper.Get();
            Localize();
            DoTheming();
            // Subscribed last, once the control exists and has been set up.
            Closed += This_Closed;
        }
        #endregion
    }
}
