/*
 * A WPF dialog where the user picks a data export format and whether to open the file afterwards,
 * then turns those choices into export settings. The constructor names the window, builds the UI,
 * fills the format list and restores the last saved choices, all keyed by the window name. OK
 * saves the choices and ends the dialog with a true result, after which a caller can read
 * GetExportSettings. Cancel or Escape closes the window without saving anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Data.Exceptions;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Export
{
    /// <summary>
    /// Interaction logic for StiWpfDashboardDataExportSetupWindow.xaml
    /// </summary>
    public partial class StiWpfDashboardDataExportSetupWindow : StiWindow
    {
        #region Methods
        private void Localize()
        {
            // The export type label drops its "..." suffix, and the title's "&" mnemonic marker
            // becomes WPF's "_" access-key form.
            this.Title = string.Format("{0} - {1}", Loc.Get("Export", "ExportTypeDataFile").Replace("...", ""), Loc.Get("Export", "title").Replace("&", "_"));

            this.labelDataType.Text = Loc.Get("PropertyMain", "DataType");
            this.checkBoxOpenAfterExport.Content = Loc.Get("Export", "OpenAfterExport");
            this.buttonOk.Content = Loc.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", "");

            #region ComboBoxDataType
            // The list holds only the formats whose viewer option is enabled. If every option is
            // off, the list is empty and GetDataType gets a blank Text, which it rejects.
            this.comboBoxDataType.BeginInit();
            this.comboBoxDataType.Items.Clear();
            if (StiOptions.Viewer.Windows.Exports.ShowCsv)
            {
                this.comboBoxDataType.Items.Add("CSV");
            }
            if (StiOptions.Viewer.Windows.Exports.ShowDbf)
            {
                this.comboBoxDataType.Items.Add("DBF");
            }
            if (StiOptions.Viewer.Windows.Exports.ShowXml)
            {
                this.comboBoxDataType.Items.Add("XML");
            }
            if (StiOptions.Viewer.Windows.Exports.ShowJson)
            {
                this.comboBoxDataType.Items.Add("JSON");
            }
            if (StiOptions.Viewer.Windows.Exports.ShowDif)
            {
                this.comboBoxDataType.Items.Add("DIF");
            }
            if (StiOptions.Viewer.Windows.Exports.ShowSylk)
            {
                this.comboBoxDataType.Items.Add("SYLK");
            }
            this.comboBoxDataType.EndInit();
            #endregion
        }
        private void UpdateState(IStiElement element)
        {

        }

        /// <summary>
        /// The checkbox is three-state-capable, so a null value counts as false, the same as
        /// unchecked.
        /// </summary>
        public StiDashboardExportSettings GetExportSettings()
        {
            var settings = new StiDataDashboardExportSettings()
            {
                DataType = GetDataType()
            };
            settings.OpenAfterExport = this.checkBoxOpenAfterExport.IsChecked == true;
            
            return settings;
        }
        private StiDataType GetDataType()
        {
            // The cases must match exactly the strings added in Localize. For example, "JSON" maps
            // to StiDataType.Json, and any other text throws.
            switch (this.comboBoxDataType.Text)
            {
                case "CSV": return StiDataType.Csv;
                case "DBF": return StiDataType.Dbf;
                case "XML": return StiDataType.Xml;
                case "JSON": return StiDataType.Json;
                case "DIF": return StiDataType.Dif;
                case "SYLK": return StiDataType.Sylk;

                default:
                    throw new StiTypeNotRecognizedException(this.comboBoxDataType.Text);
            }
        }

        private void LoadSettings()
        {
            StiSettings.Load();

            // The first time the dialog opens, nothing is stored, so it falls back to CSV with
            // open-after-export turned on.
            this.comboBoxDataType.Text = StiSettings.GetStr(this.Name, "DataType", "CSV");
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.Name, "OpenAfterExport", true);
        }
        private void SaveSettings()
        {
            // Stored settings are reloaded before these two keys are set and written back with
            // Save.
            StiSettings.Load();

            StiSettings.Set(this.Name, "DataType", this.comboBoxDataType.Text);
            StiSettings.Set(this.Name, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked == true);
            
            StiSettings.Save();
        }
        #endregion
        public StiWpfDashboardDataExportSetupWindow(IStiElement element)
        {
            // The name is set before LoadSettings runs because it serves as the settings section
            // key.
            base.Name = StiWindowHelper.GetName(this);

            InitializeComponent();
            Localize();
            LoadSettings();

            UpdateState(element);
        }

        #region Handlers
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            SaveSettings();
            // In WPF, setting DialogResult on a modal window closes it, and ShowDialog then
            // returns true.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The window closes without setting DialogResult, so ShowDialog returns false and no
            // settings are saved.
            this.Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion
    }
}
