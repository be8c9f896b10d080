/*
 * Shows a modal dialog where the user picks an image quality percentage for an Excel dashboard
 * export, and remembers that choice between runs. The constructor gives the window its Name before
 * loading, because the stored value is filed under that Name. It then fills the preset list,
 * localizes the captions and restores the saved text. OK saves the text and sets DialogResult to
 * true, after which the caller reads GetExportSettings. Cancel or Escape closes the window without
 * saving.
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
	public partial class StiDbsExcelExportWindow : StiWindow, IStiDbsExportWindow
	{
		#region Methods
		private void Localize()
		{
		    // The ellipsis is removed from the export type caption, and any ampersand access-key
		    // marker in the title caption becomes an underscore.
		    Title = $"{Loc.Get("Export", "ExportTypeExcelFile").Replace("...", "")} - {Loc.Get("Export", "title").Replace("&", "_")}";
            labelImageQuality.Text = Loc.Get("Export", "ImageQuality").Replace(":", "");

            buttonOk.Content = Loc.Get("Buttons", "Ok").Replace("&", "");
            buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", "");
        }

        /// <summary>Gets Settings on basis given by the user</summary>
        public StiDashboardExportSettings GetExportSettings()
        {
            // The percent sign is stripped before parsing, so "200%" yields 200. Text that is not
            // a number leaves imageQuality at 0, because TryParse fails without throwing.
            int.TryParse(comboBoxImageQuality.Text.Replace("%", ""), out int imageQuality);

            return new StiExcelDashboardExportSettings
            {
                ImageQuality = imageQuality
            };
        }

        private void LoadSettings()
        {
            StiSettings.Load();
            // If nothing has been stored yet, the default "200%" is used.
            comboBoxImageQuality.Text = StiSettings.GetStr(Name, "ImageQuality", "200%");
        }

        private void SaveSettings()
		{
            StiSettings.Load(); 
            // A typed value such as "150" is stored as "150%", so it reloads in the same form as
            // the preset items.
            StiSettings.Set(Name, "ImageQuality", comboBoxImageQuality.Text.EndsWith("%") ? comboBoxImageQuality.Text : comboBoxImageQuality.Text + "%");
            StiSettings.Save();
        }				
		#endregion //Methods

		#region Handlers
		private void ButtonOk_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
            // Settings are saved only on OK, before DialogResult closes the window.
            SaveSettings();

            // When the window is shown with ShowDialog, setting this closes it and makes
            // ShowDialog return true.
            DialogResult = true;
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;	
			// Closing without setting DialogResult makes ShowDialog report false, so the caller
			// can tell Cancel from OK.
			Close();
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
            // Escape behaves like Cancel: it closes the window and saves nothing.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }
        #endregion

        #region Constructors
        public StiDbsExcelExportWindow()
		{
		    // Name is assigned before LoadSettings runs, because it is the key under which every
		    // setting is read and written.
		    Name = StiWindowHelper.GetName(this);

            InitializeComponent();
            comboBoxImageQuality.Items.Add("50%");
            comboBoxImageQuality.Items.Add("75%");
            comboBoxImageQuality.Items.Add("100%");
            comboBoxImageQuality.Items.Add("150%");
            comboBoxImageQuality.Items.Add("200%");
            comboBoxImageQuality.Items.Add("300%");
            comboBoxImageQuality.Items.Add("500%");

            Localize();
            LoadSettings();
		}        
        #endregion
    }
}
