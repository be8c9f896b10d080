/*
 * Shows a modal setup dialog for exporting a dashboard element to an image file, and turns the
 * user's choices into a StiImageDashboardExportSettings object. The constructor fills the combo
 * boxes, restores the last choices from StiSettings under a section named after the window's Name,
 * and then syncs the enabled state of the scale box. OK saves the choices and closes with
 * DialogResult true, while Cancel and Escape close without saving. The caller reads
 * GetExportSettings after the dialog closes, and it parses the current control text at that
 * moment.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Data.Exceptions;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Export
{
    public partial class StiWpfDashboardImageExportSetupWindow : StiWindow
    {
        public StiWpfDashboardImageExportSetupWindow(IStiElement element)
        {
            // Name must be set before LoadSettings, because it is the settings section key used
            // both to read and to save the choices.
            Name = StiWindowHelper.GetName(this);
            InitializeComponent();
            // Localize must run before LoadSettings, since LoadSettings picks entries from the
            // combo box items that Localize adds.
            Localize();
            LoadSettings();
            UpdateState(element);
        }

        private void Localize()
        {
            // Trailing "..." is removed from the menu caption, and "&" becomes "_", the access-key
            // marker WPF uses.
            this.Title = $"{Loc.Get("Export", "ExportTypeImageFile").Replace("...", "")} - {Loc.Get("Export", "title").Replace("&", "_")}";
            this.labelImageType.Text = Loc.Get("Export", "ImageType");
            this.labelScale.Text = Loc.Get("PropertyMain", "Scale");
            this.labelScaleMode.Text = Loc.Get("FormOptions", "ScaleMode");
            this.checkBoxOpenAfterExport.Content = Loc.Get("Export", "OpenAfterExport");
            this.buttonOk.Content = Loc.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", "");
            this.comboBoxScale.Items.Add("25%");
            this.comboBoxScale.Items.Add("50%");
            this.comboBoxScale.Items.Add("75%");
            this.comboBoxScale.Items.Add("100%");
            this.comboBoxScale.Items.Add("150%");
            this.comboBoxScale.Items.Add("200%");
            this.comboBoxScale.Items.Add("300%");
            
            this.comboBoxScaleMode.Items.Clear();
            this.comboBoxScaleMode.Items.Add(Loc.Get("FormOptions", "ViewSize"));
            this.comboBoxScaleMode.Items.Add(Loc.Get("FormOptions", "DesignSize"));

            this.comboBoxImageType.BeginInit();

            this.comboBoxImageType.Items.Clear();
            // Only the formats enabled in StiOptions are offered. If every flag is off, the list
            // is empty and GetImageType throws on OK.
            if (StiOptions.Viewer.Windows.Exports.ShowBmp)
                this.comboBoxImageType.Items.Add("BMP");
            if (StiOptions.Viewer.Windows.Exports.ShowGif)
                this.comboBoxImageType.Items.Add("GIF");
            if (StiOptions.Viewer.Windows.Exports.ShowPng)
                this.comboBoxImageType.Items.Add("PNG");
            if (StiOptions.Viewer.Windows.Exports.ShowTiff)
                this.comboBoxImageType.Items.Add("TIFF");
            if (StiOptions.Viewer.Windows.Exports.ShowJpeg)
                this.comboBoxImageType.Items.Add("JPEG");
            if (StiOptions.Viewer.Windows.Exports.ShowPcx)
                this.comboBoxImageType.Items.Add("PCX");
            if (StiOptions.Viewer.Windows.Exports.ShowMetafile)
                this.comboBoxImageType.Items.Add("EMF");
            if (StiOptions.Viewer.Windows.Exports.ShowSvg)
                this.comboBoxImageType.Items.Add("SVG");
            if (StiOptions.Viewer.Windows.Exports.ShowSvgz)
                this.comboBoxImageType.Items.Add("SVGZ");

            this.comboBoxImageType.EndInit();
        }

        private void UpdateState(IStiElement element)
        {
            // Passing null arguments is fine here, because the handler never reads them.
            ComboBoxImageType_SelectionChanged(this, null);
        }

        public StiDashboardExportSettings GetExportSettings()
        {
            // TryParse leaves scale at 0 if the text is not a number. For example, "150%" becomes
            // "150" and then 150.
            int.TryParse(comboBoxScale.Text.Replace("%", ""), out int scale);

            var imageSettings = new StiImageDashboardExportSettings(GetImageType())
            {
                ImageType = GetImageType(),
                OpenAfterExport = checkBoxOpenAfterExport.IsChecked.GetValueOrDefault(),
                Scale = scale,
                ScaleMode = (StiDashboardScaleMode)(this.comboBoxScaleMode.SelectedIndex + 1)
            };

            return imageSettings;
        }

        private StiImageType GetImageType()
        {
            // The mapping matches on the displayed text, so these literals must stay identical to
            // the strings added in Localize.
            switch (this.comboBoxImageType.Text)
            {
                case "BMP":
                    return StiImageType.Bmp;

                case "GIF":
                    return StiImageType.Gif;

                case "PNG":
                    return StiImageType.Png;

                case "TIFF":
                    return StiImageType.Tiff;

                case "JPEG":
                    return StiImageType.Jpeg;

                case "PCX":
                    return StiImageType.Pcx;

                case "EMF":
                    return StiImageType.Emf;

                case "SVG":
                    return StiImageType.Svg;

                case "SVGZ":
                    return StiImageType.Svgz;

                default:
                    // This case is reached when the text is empty or is not one of the listed
                    // formats.
                    throw new StiTypeNotRecognizedException(this.comboBoxImageType.Text);
            }
        }

        private void LoadSettings()
        {
            StiSettings.Load();
            // Defaults apply when nothing is stored yet: PNG, 100%, open after export, and scale
            // mode index 0.
            this.comboBoxImageType.Text = StiSettings.GetStr(this.Name, "ImageType", "PNG");
            this.comboBoxScale.Text = StiSettings.GetStr(this.Name, "Scale", "100%");
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.Name, "OpenAfterExport", true);
            this.comboBoxScaleMode.SelectedIndex = StiSettings.GetInt(this.Name, "ScaleMode");
        }

        private void SaveSettings()
        {
            StiSettings.Load();
            StiSettings.Set(this.Name, "ImageType", this.comboBoxImageType.Text);
            // A typed value without a percent sign is saved with one, so "120" is stored as "120%"
            // and loads back in the same format as the list items.
            StiSettings.Set(this.Name, "Scale", this.comboBoxScale.Text.EndsWith("%") ? this.comboBoxScale.Text : ($"{this.comboBoxScale.Text}%"));
            StiSettings.Set(this.Name, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "ScaleMode", this.comboBoxScaleMode.SelectedIndex);
            // Set only changes the loaded values, and this Save call writes them out.
            StiSettings.Save();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            SaveSettings();
            // Setting DialogResult closes the dialog, and ShowDialog then returns true to the
            // caller.
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Closing without setting DialogResult makes ShowDialog return false, and the settings
            // are not saved.
            Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape behaves like Cancel.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }
               
        private void ComboBoxImageType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Scale is disabled for the vector formats SVG and SVGZ, and enabled for every raster
            // format.
            this.comboBoxScale.IsEnabled = 
                this.comboBoxImageType.SelectedItem as string != "SVG" && this.comboBoxImageType.SelectedItem as string != "SVGZ";
        }       
    }
}
