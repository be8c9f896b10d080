/*
 * Shows a modal dialog for HTML dashboard export settings: image quality, scale and whether
 * animation is enabled. The choices are kept between runs under the window's Name. Localize sets
 * the captions and also fills both preset lists. LoadSettings then restores the saved text and
 * check state. OK writes all three values back and sets DialogResult to true, and the caller
 * builds the export settings through GetExportSettings. Cancel or Escape closes the window without
 * saving anything.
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
	public partial class StiDbsHtmlExportWindow : StiWindow, IStiDbsExportWindow
	{
		#region Methods
		private void Localize()
		{
		    // The ellipsis is removed from the caption, and any ampersand access-key marker in the
		    // title caption becomes an underscore.
		    Title = $"{Loc.Get("Export", "ExportTypeDataFile").Replace("...", "")} - {Loc.Get("Export", "title").Replace("&", "_")}";
            labelImageQuality.Text = Loc.Get("Export", "ImageQuality").Replace(":", "");
            labelScale.Text = Loc.Get("PropertyMain", "Scale");
            checkBoxEnableAnimation.Content = Loc.Get("Export", "EnableAnimation");

            buttonOk.Content = Loc.Get("Buttons", "Ok").Replace("&", "");
            buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", "");

            // The preset lists are filled here rather than in the constructor, so they exist
            // before LoadSettings sets the combo box text.
            comboBoxImageQuality.ItemsSource = new object[] { "50%", "75%", "100%", "150%", "200%", "300%", "500%" };
            comboBoxScale.ItemsSource = new object[] { "25%", "50%", "75%", "100%", "150%", "200%", "300%" };
        }

        /// <summary>Gets Settings on basis given by the user</summary>
        public StiDashboardExportSettings GetExportSettings()
        {
            // Each percentage loses its "%" before parsing, so "75%" yields 75. Text that is not a
            // number gives 0 rather than an exception.
            int.TryParse(comboBoxImageQuality.Text.Replace("%", ""), out int imageQuality);
            int.TryParse(comboBoxScale.Text.Replace("%", ""), out int scale);

            return new StiHtmlDashboardExportSettings
            {
                EnableAnimation = checkBoxEnableAnimation.IsChecked.GetValueOrDefault(),
                ImageQuality = imageQuality,
                Scale = scale
            };
        }

        private void LoadSettings()
        {
            StiSettings.Load();
            comboBoxImageQuality.Text = StiSettings.GetStr(Name, "ImageQuality", "200%");
            // The defaults apply when nothing is stored: 200% for quality, 100% for scale and
            // animation on.
            comboBoxScale.Text = StiSettings.GetStr(Name, "Scale", "100%");
            checkBoxEnableAnimation.IsChecked = StiSettings.GetBool(Name, "EnableAnimation", true);
        }

        private void SaveSettings()
		{
            StiSettings.Load();
            // A missing "%" suffix is added, so a typed "150" is stored as "150%", in the same
            // form as the preset items.
            StiSettings.Set(Name, "ImageQuality", comboBoxImageQuality.Text.EndsWith("%") ? comboBoxImageQuality.Text : comboBoxImageQuality.Text + "%");
            StiSettings.Set(Name, "Scale", comboBoxScale.Text.EndsWith("%") ? comboBoxScale.Text : comboBoxScale.Text + "%");
            // Stored as a plain bool. A null state is saved as false.
            StiSettings.Set(Name, "EnableAnimation", checkBoxEnableAnimation.IsChecked.GetValueOrDefault());
            StiSettings.Save();
        }				
		#endregion //Methods

		#region Handlers
		private void ButtonOk_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
            SaveSettings();

            // Settings are saved before this line. When the window is shown with ShowDialog, this
            // closes it and makes ShowDialog return true.
            DialogResult = true;
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;	
			// No settings are written here. ShowDialog reports false.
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
        #endregion

        #region Constructors
        public StiDbsHtmlExportWindow()
		{
		    // The Name set here keys every read and write to StiSettings, so it must be set before
		    // LoadSettings.
		    Name = StiWindowHelper.GetName(this);

            InitializeComponent();
            Localize();
            LoadSettings();
		}        
		#endregion
    }
}
