/*
 * Runs the dialog where a user picks PDF export options for a dashboard element and returns them
 * as export settings. The constructor fills the image-quality choices, then localizes the labels
 * and the orientation and scale-mode lists, and only then loads the saved values, because those
 * values select items by index in lists that must already be filled. OK saves every value under
 * the window's name and closes with a true result. The caller then reads GetExportSettings. Cancel
 * and Escape close the window without saving.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Dashboard.Viewer.Wpf.Export.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Export;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Export
{
    /// <summary>
    /// Interaction logic for StiWpfDashboardPdfExportSetupWindow.xaml
    /// </summary>
    public partial class StiWpfDashboardPdfExportSetupWindow : StiWindow
    {
        public StiWpfDashboardPdfExportSetupWindow(IStiElement element)
        {
            Name = StiWindowHelper.GetName(this);

            InitializeComponent();

            // Percent strings are both shown and stored. GetExportSettings strips the "%" to get
            // the number.
            this.comboBoxImageQuality.Items.Add("50%");
            this.comboBoxImageQuality.Items.Add("75%");
            this.comboBoxImageQuality.Items.Add("100%");
            this.comboBoxImageQuality.Items.Add("150%");
            this.comboBoxImageQuality.Items.Add("200%");

            this.comboBoxImageQuality.Items.Add("300%");
            this.comboBoxImageQuality.Items.Add("500%");

            this.Localize();
            this.LoadSettings();
            this.UpdateState(element);
        }

        private void Localize()
        {
            this.Title = $"{Loc.Get("Export", "ExportTypePdfFile").Replace("...", string.Empty)} - {Loc.Get("Export", "title").Replace("&", "_")}";
            this.labelImageQuality.Text = Loc.Get("Export", "ImageQuality").Replace(":", string.Empty);
            this.labelOrientation.Text = Loc.Get("FormPageSetup", "Orientation");
            this.labelScaleMode.Text = Loc.Get("FormOptions", "ScaleMode");
            this.checkBoxOpenAfterExport.Content = Loc.Get("Export", "OpenAfterExport");
            this.comboBoxOrientation.Items.Clear();
            this.comboBoxOrientation.Items.Add(Loc.Get("FormPageSetup", "PageOrientationPortrait"));
            this.comboBoxOrientation.Items.Add(Loc.Get("FormPageSetup", "PageOrientationLandscape"));
            this.comboBoxScaleMode.Items.Clear();
            this.comboBoxScaleMode.Items.Add(Loc.Get("PropertyMain", "PaperSize"));
            this.comboBoxScaleMode.Items.Add(Loc.Get("FormOptions", "ViewSize"));
            this.comboBoxScaleMode.Items.Add(Loc.Get("FormOptions", "DesignSize"));
            this.buttonOk.Content = Loc.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        /// <summary>
        /// Reads the live control values. Orientation index 0 means Portrait, and any other index,
        /// including -1, means Landscape.
        /// </summary>
        public StiDashboardExportSettings GetExportSettings()
        {
            // If parsing fails, imageQuality stays 0, for example when the text is "abc". "150%"
            // gives 150.
            int.TryParse(this.comboBoxImageQuality.Text.Replace("%", string.Empty), out var imageQuality);

            // ScaleMode casts the list position straight to the enum, so the order of items added
            // in Localize must match the enum's numeric values.
            return new StiPdfDashboardExportSettings
            {
                PaperSize = this.paperSizeControl.GetPaperKind(),
                Orientation = this.comboBoxOrientation.SelectedIndex == 0 ? StiPageOrientation.Portrait : StiPageOrientation.Landscape,
                OpenAfterExport = this.checkBoxOpenAfterExport.IsChecked ?? false,
                ImageQuality = imageQuality,
                ScaleMode = (StiDashboardScaleMode)this.comboBoxScaleMode.SelectedIndex
            };
        }

        private void UpdateState(IStiElement element)
        {
        }

        /// <summary>
        /// Defaults apply when nothing is saved: A4, index 1 (Landscape), 200%, open after export,
        /// and scale mode 0 (paper size).
        /// </summary>
        private void LoadSettings()
        {
            StiSettings.Load();
            this.paperSizeControl.comboBoxPaperSize.Text = StiSettings.GetStr(Name, "PaperSize", "A4");
            // If the stored paper name matches no listed item, SelectedIndex is -1. It is clamped
            // to 0 so the first paper size is selected.
            this.paperSizeControl.comboBoxPaperSize.SelectedIndex = Math.Max(0, this.paperSizeControl.comboBoxPaperSize.SelectedIndex);
            this.comboBoxOrientation.SelectedIndex = StiSettings.GetInt(Name, "Orientation", 1);
            this.comboBoxImageQuality.Text = StiSettings.GetStr(Name, "ImageQuality", "200%");
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(Name, "OpenAfterExport", true);
            this.comboBoxScaleMode.SelectedIndex = StiSettings.GetInt(Name, "ScaleMode", 0);
        }

        /// <summary>
        /// Settings are keyed by the window's Name, so load and save must use the same name.
        /// </summary>
        private void SaveSettings()
        {
            StiSettings.Load();
            StiSettings.Set(Name, "PaperSize", this.paperSizeControl.comboBoxPaperSize.Text);
            StiSettings.Set(Name, "Orientation", this.comboBoxOrientation.SelectedIndex);
            // Adds a missing "%" so a hand-typed "120" is saved as "120%", which matches the
            // format of the list items.
            StiSettings.Set(Name, "ImageQuality", this.comboBoxImageQuality.Text.EndsWith("%") ? this.comboBoxImageQuality.Text : this.comboBoxImageQuality.Text + "%");
            StiSettings.Set(Name, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked ?? false);
            StiSettings.Set(Name, "ScaleMode", this.comboBoxScaleMode.SelectedIndex);
            StiSettings.Save();
        }

        /// <summary>
        /// Saves only on OK. Setting DialogResult to true ends a dialog opened with ShowDialog.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.SaveSettings();
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }

        /// <summary>
        /// Escape behaves like Cancel: the window closes and the settings are not saved.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }
    }
}
