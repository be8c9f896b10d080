/*
 * Backs a WPF dialog that gathers HTML export options for a dashboard element, keeps them between
 * sessions and returns them as a StiHtmlDashboardExportSettings object. The constructor localizes
 * captions and fills the image-quality, scale and scale-mode lists. It then restores saved values
 * keyed by the window's Name. OK saves the control values and sets DialogResult, while Cancel and
 * Escape close without saving. Every option stays visible whatever the element type, and callers
 * read the result through GetExportSettings.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Export
{
    public partial class StiWpfDashboardHtmlExportSetupWindow
    {
        #region GetExportSettings()
        public Stimulsoft.Dashboard.Export.Settings.StiDashboardExportSettings GetExportSettings()
        {
            // Each TryParse yields 0 when the text without "%" is not an integer: a "75%" quality
            // gives 75, and a "25%" scale gives 25.
            int.TryParse(this.comboBoxImageQuality.Text.Replace("%", ""), out var imageQuality);
            int.TryParse(this.comboBoxScale.Text.Replace("%", ""), out var scale);

            // ScaleMode casts the list index and adds 1, mapping index 0 (ViewSize) to underlying
            // value 1 and index 1 (DesignSize) to 2.
            return new Stimulsoft.Dashboard.Export.Settings.StiHtmlDashboardExportSettings
            {
                OpenAfterExport = this.checkBoxOpenAfterExport.IsChecked == true,
                ImageQuality = imageQuality,
                Scale = scale,
                EnableAnimation = this.checkBoxEnableAnimation.IsChecked == true,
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

            // Text is assigned rather than a selection, and Localize runs first, so the item lists
            // already exist when the stored strings are applied.
            this.comboBoxImageQuality.Text =
                StiSettings.GetStr(Name, "ImageQuality", "200%");

            this.comboBoxScale.Text =
                StiSettings.GetStr(Name, "Scale", "100%");

            this.checkBoxOpenAfterExport.IsChecked =
                StiSettings.GetBool(Name, "OpenAfterExport", true);

            this.checkBoxEnableAnimation.IsChecked =
                StiSettings.GetBool(Name, "EnableAnimation", true);

            // With no stored value the default 0 selects ViewSize, the first item Localize adds.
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

            // Quality and scale both get a trailing "%" when it is missing: a typed "80" scale is
            // stored as "80%".
            StiSettings.Set(Name, "ImageQuality", this.comboBoxImageQuality.Text.EndsWith("%") ? this.comboBoxImageQuality.Text : this.comboBoxImageQuality.Text + "%");
            StiSettings.Set(Name, "Scale", this.comboBoxScale.Text.EndsWith("%") ? this.comboBoxScale.Text : this.comboBoxScale.Text + "%");
            StiSettings.Set(Name, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked == true);
            StiSettings.Set(Name, "EnableAnimation", this.checkBoxEnableAnimation.IsChecked == true);
            StiSettings.Set(Name, "ScaleMode", this.comboBoxScaleMode.SelectedIndex, false);

            StiSettings.Save();
        }
        #endregion

        #region Localize()
        private void Localize()
        {
            // Joins two localized strings, dropping the ellipsis from the first and turning "&"
            // into "_" in the second.
            this.Title = $"{Loc.Get("Export", "ExportTypeDataFile").Replace("...", "")} - {Loc.Get("Export", "title").Replace("&", "_")}";

            this.labelImageQuality.Text = Loc.Get("Export", "ImageQuality").Replace(":", "");
            this.labelScale.Text = Loc.Get("PropertyMain", "Scale");
            this.labelScaleMode.Text = Loc.Get("FormOptions", "ScaleMode");            

            this.checkBoxEnableAnimation.Content = Loc.Get("Export", "EnableAnimation");
            this.checkBoxOpenAfterExport.Content = Loc.Get("Export", "OpenAfterExport");

            // Item order fixes the index-to-mode mapping in GetExportSettings, so ViewSize must
            // stay first and DesignSize second.
            this.comboBoxScaleMode.Items.Clear();
            this.comboBoxScaleMode.Items.Add(Loc.Get("FormOptions", "ViewSize"));
            this.comboBoxScaleMode.Items.Add(Loc.Get("FormOptions", "DesignSize"));

            this.buttonOk.Content = Loc.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", "");

            // The quality choices run from 50% to 500%, and the scale choices from 25% to 300%.
            this.comboBoxImageQuality.ItemsSource = new object[] { "50%", "75%", "100%", "150%", "200%", "300%", "500%" };
            this.comboBoxScale.ItemsSource = new object[] { "25%", "50%", "75%", "100%", "150%", "200%", "300%" };
        }
        #endregion

        #region UpdateState()
        /// <summary>
        /// The body is empty, so the element passed by the constructor changes nothing and every
        /// option stays visible.
        /// </summary>
        private void UpdateState(Report.Dashboard.IStiElement element)
        {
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
            // Escape closes like Cancel, with nothing saved and DialogResult left unset.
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

            // SaveSettings runs first, because setting DialogResult closes a modally shown window.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        #endregion

        #region Constructors
        public StiWpfDashboardHtmlExportSetupWindow(Report.Dashboard.IStiElement element)
        {
            // Name is set before anything else because it is the section key for stored settings.
            this.Name = StiWindowHelper.GetName(this);
            InitializeComponent();

            // Localize must precede LoadSettings so the combo boxes hold their items before saved
            // values are applied.
            Localize();
            LoadSettings();
            UpdateState(element);
        }
        #endregion
    }
}
