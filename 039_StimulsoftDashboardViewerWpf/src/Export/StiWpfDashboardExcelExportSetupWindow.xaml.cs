/*
 * Backs a WPF dialog that collects Excel export options for one dashboard element, keeps them
 * between sessions and returns them as a StiExcelDashboardExportSettings object. The constructor
 * fills the image-quality list, localizes captions and the scale-mode choices, and restores saved
 * values keyed by the window's Name. It then shows the data-only checkbox only for table and
 * pivot-table elements. OK saves the control values and sets DialogResult, while Cancel and Escape
 * close without saving.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Controls.Wpf;


namespace Stimulsoft.Dashboard.Viewer.Wpf.Export
{
    public partial class StiWpfDashboardExcelExportSetupWindow 
    {
        #region GetExportSettings()
        /// <summary>
        /// Builds the settings from the current control state rather than from the stored values,
        /// so it reflects whatever the user left in the dialog.
        /// </summary>
        public Stimulsoft.Dashboard.Export.Settings.StiDashboardExportSettings GetExportSettings()
        {
            // TryParse leaves imageQuality at 0 when the text, once "%" is removed, is not an
            // integer: "150%" gives 150, while "high" gives 0.
            int.TryParse(this.comboBoxImageQuality.Text.Replace("%", ""), out var imageQuality);

            // ExportDataOnly counts only while its checkbox is visible, so a stored true is
            // ignored for other element types. ScaleMode casts the index and then adds 1: index 0
            // (ViewSize) gives underlying value 1, and index 1 (DesignSize) gives 2.
            return new Stimulsoft.Dashboard.Export.Settings.StiExcelDashboardExportSettings
            {
                ExportDataOnly = this.checkBoxExportDataOnly.Visibility == Visibility.Visible && this.checkBoxExportDataOnly.IsChecked == true,
                OpenAfterExport = this.checkBoxOpenAfterExport.IsChecked == true,
                ImageQuality = imageQuality,
                ScaleMode = (Stimulsoft.Report.Dashboard.StiDashboardScaleMode)this.comboBoxScaleMode.SelectedIndex + 1
            };
        }
        #endregion

        #region LoadSettings()
        /// <summary>
        /// Loads the form settings from a configuration manager.
        /// </summary>
        private void LoadSettings()
        {
            StiSettings.Load();

            this.comboBoxImageQuality.Text =
                StiSettings.GetStr(Name, "ImageQuality", "200%");

            this.checkBoxExportDataOnly.IsChecked =
                StiSettings.GetBool(Name, "ExportDataOnly", false);

            this.checkBoxOpenAfterExport.IsChecked =
                StiSettings.GetBool(Name, "OpenAfterExport", true);

            // The constructor runs Localize before this method, so both scale-mode items already
            // exist when the saved index is applied.
            this.comboBoxScaleMode.SelectedIndex =
                StiSettings.GetInt(Name, "ScaleMode", 0, false);
        }
        #endregion

        #region SaveSettings()
        /// <summary>
        /// Saves the Settings.
        /// </summary>
        private void SaveSettings()
        {
            StiSettings.Load();

            StiSettings.Set(Name, "ExportDataOnly", this.checkBoxExportDataOnly.IsChecked == true);
            // Appends a missing percent sign so the stored text matches the list items: a typed
            // "120" is saved as "120%".
            StiSettings.Set(Name, "ImageQuality", this.comboBoxImageQuality.Text.EndsWith("%") ? this.comboBoxImageQuality.Text : this.comboBoxImageQuality.Text + "%");
            StiSettings.Set(Name, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked == true);
            StiSettings.Set(Name, "ScaleMode", this.comboBoxScaleMode.SelectedIndex, false);

            StiSettings.Save();
        }
        #endregion

        #region Localize()
        private void Localize()
        {
            // Removes the ellipsis from the export-type text and turns "&" into "_" in the second
            // part of the title.
            this.Title = $"{Loc.Get("Export", "ExportTypeExcelFile").Replace("...", "")} - {Loc.Get("Export", "title").Replace("&", "_")}";

            this.labelImageQuality.Text = Loc.Get("Export", "ImageQuality").Replace(":", "");
            this.labelScaleMode.Text = Loc.Get("FormOptions", "ScaleMode");                

            this.checkBoxExportDataOnly.Content = Loc.Get("Export", "ExportDataOnly");
            this.checkBoxOpenAfterExport.Content = Loc.Get("Export", "OpenAfterExport");

            // Item order defines the index that LoadSettings restores and GetExportSettings maps
            // to a scale mode, so ViewSize must stay first and DesignSize second.
            this.comboBoxScaleMode.Items.Clear();
            this.comboBoxScaleMode.Items.Add(Loc.Get("FormOptions", "ViewSize"));
            this.comboBoxScaleMode.Items.Add(Loc.Get("FormOptions", "DesignSize"));


            this.buttonOk.Content = Loc.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", "");
        }
        #endregion

        #region UpdateState()
        private void UpdateState(Report.Dashboard.IStiElement element)
        {
            // SaveSettings still stores ExportDataOnly from IsChecked while the checkbox is
            // hidden.
            this.checkBoxExportDataOnly.Visibility = (element is IStiTableElement || element is IStiPivotTableElement).ToVisibility();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Handles the Onkeydown event of the form.
        /// </summary>
        /// <param name="sender">Event's sender.</param>
        /// <param name="e">The e.</param>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape behaves like Cancel: nothing is saved and DialogResult stays unset.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        #region Button.Click
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            SaveSettings();

            // Settings are saved before DialogResult is set, because setting it closes a modally
            // shown window.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        #endregion

        #region Constructors
        public StiWpfDashboardExcelExportSetupWindow(Report.Dashboard.IStiElement element)
        {
            // Name is set first because LoadSettings and SaveSettings use it as the section key
            // for stored values.
            this.Name = StiWindowHelper.GetName(this);
            InitializeComponent();

            foreach (var quality in new[] { "50%", "75%", "100%", "150%", "200%", "300%", "500%" })
                this.comboBoxImageQuality.Items.Add(quality);

            Localize();
            LoadSettings();
            UpdateState(element);
        }
        #endregion
    }
}
