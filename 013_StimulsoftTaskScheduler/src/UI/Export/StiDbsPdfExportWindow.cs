/*
 * A dialog that collects PDF dashboard export settings: paper size, orientation and image quality.
 * The constructor fills the quality list, localizes the texts and restores the last used values
 * from StiSettings, under a section keyed by the window's name. OK writes these values back and
 * closes with DialogResult true, and GetExportSettings turns the current selections into a
 * StiPdfDashboardExportSettings.
 */
using System;
using System.Windows;
using System.Windows.Input;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;

using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.TaskScheduler.UI.Export
{
    public partial class StiDbsPdfExportWindow : StiWindow, IStiDbsExportWindow
    {
        #region Methods
        public StiDbsPdfExportWindow()
        {
            // The name is set first because LoadSettings and SaveSettings use it as the settings
            // section key.
            this.Name = StiWindowHelper.GetName(this);

            this.InitializeComponent();

            // The quality items must exist before LoadSettings sets the combo box text.
            this.comboBoxImageQuality.Items.Add("50%");
            this.comboBoxImageQuality.Items.Add("75%");
            this.comboBoxImageQuality.Items.Add("100%");
            this.comboBoxImageQuality.Items.Add("150%");
            this.comboBoxImageQuality.Items.Add("200%");
            this.comboBoxImageQuality.Items.Add("300%");
            this.comboBoxImageQuality.Items.Add("500%");

            Localize();
            LoadSettings();
        }

        private void Localize()
        {
            // The trailing '...' is cut from the export type name, and any '&' in the title text
            // becomes '_', the WPF access-key marker.
            this.Title = string.Format("{0} - {1}", 
                Loc.Get("Export", "ExportTypePdfFile").Replace("...", string.Empty), 
                Loc.Get("Export", "title").Replace("&", "_"));

            this.labelImageQuality.Text = Loc.Get("Export", "ImageQuality").Replace(":", string.Empty);
            this.labelOrientation.Text = Loc.Get("FormPageSetup", "Orientation");

            // Item order matters: GetExportSettings reads index 0 as portrait and any other index,
            // including -1, as landscape.
            this.comboBoxOrientation.Items.Clear();
            this.comboBoxOrientation.Items.Add(Loc.Get("FormPageSetup", "PageOrientationPortrait"));
            this.comboBoxOrientation.Items.Add(Loc.Get("FormPageSetup", "PageOrientationLandscape"));

            this.buttonOk.Content = Loc.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", string.Empty);            
        }

        public StiDashboardExportSettings GetExportSettings()
        {
            // A value such as '150%' parses to 150; text that is not a number leaves imageQuality
            // at 0.
            int.TryParse(this.comboBoxImageQuality.Text.Replace("%", string.Empty), out var imageQuality);

            return new StiPdfDashboardExportSettings
            {
                PaperSize = this.paperSizeControl.GetPaperKind(),
                Orientation = this.comboBoxOrientation.SelectedIndex == 0 ? StiPageOrientation.Portrait : StiPageOrientation.Landscape,
                ImageQuality = imageQuality
            };
        }
        #endregion

        #region Methods.Load&Save
        private void LoadSettings()
        {
            StiSettings.Load();

            // If the stored paper name is not in the list, SelectedIndex stays -1, and the next
            // line falls back to the first paper size.
            this.paperSizeControl.comboBoxPaperSize.Text = StiSettings.GetStr(this.Name, "PaperSize", "A4");
            this.paperSizeControl.comboBoxPaperSize.SelectedIndex = Math.Max(0, this.paperSizeControl.comboBoxPaperSize.SelectedIndex);
            // The defaults are landscape (index 1) and 200% quality.
            this.comboBoxOrientation.SelectedIndex = StiSettings.GetInt(this.Name, "Orientation", 1);
            this.comboBoxImageQuality.Text = StiSettings.GetStr(this.Name, "ImageQuality", "200%");

        }

        private void SaveSettings()
        {
            StiSettings.Load();

            StiSettings.Set(this.Name, "PaperSize", this.paperSizeControl.comboBoxPaperSize.Text);
            StiSettings.Set(this.Name, "Orientation", this.comboBoxOrientation.SelectedIndex);
            // A typed value without a percent sign, such as '120', is stored as '120%', the same
            // form LoadSettings restores.
            StiSettings.Set(this.Name, "ImageQuality", this.comboBoxImageQuality.Text.EndsWith("%") ? this.comboBoxImageQuality.Text : this.comboBoxImageQuality.Text + "%");

            StiSettings.Save();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Settings are saved only on OK, and before DialogResult is set, because setting it closes
        /// the dialog.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            SaveSettings();
            this.DialogResult = true;            
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }

        /// <summary>
        /// Escape closes the window the same way Cancel does, without saving.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }
        #endregion
    }
}
