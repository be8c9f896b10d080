/*
 * Shows a modal dialog for exporting a dashboard to an image, with an image format and a scale
 * percentage, both remembered between runs under the window's Name. Localize fills the scale
 * presets and only those formats that the global viewer export options enable. LoadSettings
 * restores the saved format and scale. The format text drives two things: GetImageType turns it
 * into a StiImageType, and the selection handler turns scale off for vector SVG output. OK saves
 * and sets DialogResult to true. Cancel or Escape closes the window without saving.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;

#endregion

namespace Stimulsoft.TaskScheduler.UI.Export
{
    public partial class StiDbsImageExportWindow : StiWindow, IStiDbsExportWindow
	{
		#region Methods
		private void Localize()
		{
		    // The ellipsis is removed from the caption, and any ampersand access-key marker in the
		    // title caption becomes an underscore.
		    Title = $"{Loc.Get("Export", "ExportTypeImageFile").Replace("...", "")} - {Loc.Get("Export", "title").Replace("&", "_")}";
            labelImageType.Text = Loc.Get("Export", "ImageType");
            labelScale.Text = Loc.Get("PropertyMain", "Scale");

            buttonOk.Content = Loc.Get("Buttons", "Ok").Replace("&", "");
            buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", "");

            comboBoxScale.Items.Add("25%");
            comboBoxScale.Items.Add("50%");
            comboBoxScale.Items.Add("75%");
            comboBoxScale.Items.Add("100%");
            comboBoxScale.Items.Add("150%");
            comboBoxScale.Items.Add("200%");
            comboBoxScale.Items.Add("300%");

            // The list is cleared and refilled inside a BeginInit/EndInit pair, so the combo box
            // handles the batch of changes as one initialization.
            comboBoxImageType.BeginInit();
            comboBoxImageType.Items.Clear();
            // Each format appears only when its StiOptions flag is set. If every flag is off, the
            // list is empty.
            if (StiOptions.Viewer.Windows.Exports.ShowBmp) comboBoxImageType.Items.Add("BMP");
            if (StiOptions.Viewer.Windows.Exports.ShowGif) comboBoxImageType.Items.Add("GIF");
            if (StiOptions.Viewer.Windows.Exports.ShowPng) comboBoxImageType.Items.Add("PNG");
            if (StiOptions.Viewer.Windows.Exports.ShowTiff) comboBoxImageType.Items.Add("TIFF");
            if (StiOptions.Viewer.Windows.Exports.ShowJpeg) comboBoxImageType.Items.Add("JPEG");
            if (StiOptions.Viewer.Windows.Exports.ShowPcx) comboBoxImageType.Items.Add("PCX");
            if (StiOptions.Viewer.Windows.Exports.ShowMetafile) comboBoxImageType.Items.Add("EMF");
            if (StiOptions.Viewer.Windows.Exports.ShowSvg) comboBoxImageType.Items.Add("SVG");
            if (StiOptions.Viewer.Windows.Exports.ShowSvgz) comboBoxImageType.Items.Add("SVGZ");
            comboBoxImageType.EndInit();
        }

        /// <summary>Gets Settings on basis given by the user</summary>
        public StiDashboardExportSettings GetExportSettings()
        {
            // "150%" parses as 150. Text that is not a number gives a scale of 0.
            int.TryParse(comboBoxScale.Text.Replace("%", ""), out int scale);

            // GetImageType is called twice, once for the constructor argument and once for the
            // property. Each call reads the current combo box text, and each throws if that text
            // is not a known format.
            return new StiImageDashboardExportSettings(GetImageType())
            {
                ImageType = GetImageType(),
                Scale = scale
            };
        }

        /// <summary>
        /// Maps the displayed format name to its enum value by exact, case-sensitive text. For
        /// example, "PNG" gives StiImageType.Png, but "png" or empty text reaches the throw.
        /// </summary>
        private StiImageType GetImageType()
        {
            switch (comboBoxImageType.Text)
            {
                case "BMP": return StiImageType.Bmp;
                case "GIF": return StiImageType.Gif;
                case "PNG": return StiImageType.Png;
                case "TIFF": return StiImageType.Tiff;
                case "JPEG": return StiImageType.Jpeg;
                case "PCX": return StiImageType.Pcx;
                case "EMF": return StiImageType.Emf;
                case "SVG": return StiImageType.Svg;
                case "SVGZ": return StiImageType.Svgz;
            }
            // The exception message is the unrecognized text itself.
            throw new Exception(comboBoxImageType.Text);
        }

        private void LoadSettings()
        {
            StiSettings.Load();
            // The defaults apply when nothing is stored: PNG and 100%.
            comboBoxImageType.Text = StiSettings.GetStr(Name, "ImageType", "PNG");
            comboBoxScale.Text = StiSettings.GetStr(Name, "Scale", "100%");
        }

        private void SaveSettings()
		{
            StiSettings.Load();
            // The format name is stored exactly as shown, which is the form GetImageType and
            // LoadSettings expect. Only the scale gets a "%" suffix added when it is missing.
            StiSettings.Set(Name, "ImageType", comboBoxImageType.Text);
            StiSettings.Set(Name, "Scale", comboBoxScale.Text.EndsWith("%") ? comboBoxScale.Text : comboBoxScale.Text + "%");
            StiSettings.Save();
        }				
		#endregion //Methods

		#region Handlers
		private void ButtonOk_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
            SaveSettings();

            // Settings are saved first. When the window is shown with ShowDialog, this then closes
            // it and makes ShowDialog return true.
            DialogResult = true;
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;	
			// Nothing is saved. ShowDialog reports false.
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
            // Scale is turned off only for SVG and SVGZ. Every other format, including empty text,
            // leaves it enabled.
            comboBoxScale.IsEnabled = comboBoxImageType.Text != "SVG" && comboBoxImageType.Text != "SVGZ";
        }
        #endregion

        #region Constructors
        public StiDbsImageExportWindow()
		{
		    // Name keys the stored settings, so it is set before LoadSettings.
		    Name = StiWindowHelper.GetName(this);

            InitializeComponent();
            // Localize must come before LoadSettings, because it fills the lists that the loaded
            // text selects from.
            Localize();
            LoadSettings();
		}        
        #endregion
    }
}
