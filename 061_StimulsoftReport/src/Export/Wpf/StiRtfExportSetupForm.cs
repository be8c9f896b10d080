/*
 * Shows RTF export options in a modal window built around a setup control, whose state the public
 * properties pass through to a caller. Construction runs in two layers. The control first loads
 * its own settings, then a second pass reads values from StiSettings, keyed by the window's Name,
 * and writes them into the same controls, so those values win. OK closes the dialog with a true
 * result, and the close handler asks the control to save its settings.
 */
#region Using directives
using System;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using Stimulsoft.Report.Wpf.Export;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export.Wpf
{
    /// <summary>
    /// Interaction logic for StiRtfExportSetupForm.xaml
    /// </summary>
    public partial class StiRtfExportSetupForm : StiWindow
    {
        #region Properties
        public StiPagesRange PagesRange
        {
            get
            {
                return this.rtfExportSetupControl.PagesRange;
            }
        }

        public bool OpenAfterExport
        {
            get
            {
                return this.rtfExportSetupControl.OpenAfterExport;
            }
        }

        public int CurrentPage
        {
            get
            {
                return this.rtfExportSetupControl.CurrentPage;
            }
            set
            {
                this.rtfExportSetupControl.CurrentPage = value;
            }
        }

        public bool OpenAfterExportVisible
        {
            get
            {
                return this.rtfExportSetupControl.OpenAfterExportVisible;
            }
            set
            {
                this.rtfExportSetupControl.OpenAfterExportVisible = value;
            }
        }

        public bool OpenAfterExportEnabled
        {
            get
            {
                return this.rtfExportSetupControl.OpenAfterExportEnabled;
            }
            set
            {
                this.rtfExportSetupControl.OpenAfterExportEnabled = value;
            }
        }

        public float Resolution
        {
            get
            {
                return this.rtfExportSetupControl.Resolution;
            }
        }

        public float ImageQuality
        {
            get
            {
                return this.rtfExportSetupControl.ImageQuality;
            }
        }

        public bool UsePageHeadersAndFooters
        {
            get
            {
                return this.rtfExportSetupControl.UsePageHeadersAndFooters;
            }
        }

        public bool RemoveEmptySpaceAtBottom
        {
            get
            {
                return this.rtfExportSetupControl.RemoveEmptySpaceAtBottom;
            }
        }

        public StiRtfExportMode ExportMode
        {
            get
            {
                return this.rtfExportSetupControl.ExportMode;
            }
        }

        /// <summary>
        /// This is the System.Drawing (GDI+) ImageFormat type, not a WPF imaging type, taken as is
        /// from the control.
        /// </summary>
        public System.Drawing.Imaging.ImageFormat ImageFormat
        {
            get
            {
                return this.rtfExportSetupControl.ImageFormat;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            // Title is "RTF menu label - export title", with "..." dropped and "&" swapped for
            // WPF's "_" access-key marker.
            this.Title = string.Format("{0} - {1}",
                StiLocalization.Get("Export", "ExportTypeRtfFile").Replace("...", ""),
                StiLocalization.Get("Export", "title").Replace("&", "_"));

            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Handlers
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Handling the click stops further routing; setting DialogResult closes a ShowDialog
            // window and makes that call return true.
            this.DialogResult = true;
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Saves through the control, pairing with the LoadSettings call in the constructor. It
            // does not look at DialogResult.
            this.rtfExportSetupControl.SaveSettings();
        }
        #endregion

        public StiRtfExportSetupForm()
        {
            this.InitializeComponent();

            // In the XAML designer construction ends here, so neither settings layer runs and no
            // stored values are read.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Runs before the StiSettings region below, which then overwrites several of the same
            // controls, so for those keys the later values take effect.
            this.rtfExportSetupControl.LoadSettings();
            this.HelpUrl = StiHelpProvider.Viewer.ExportsRtf;
            this.Icon = StiAppIconHelper.Get();

            Localize();

            #region Load Settings
            // StiSettings is loaded before any read. Each read uses this.Name as its section and
            // the control's current value as the default, so a missing key leaves that control as
            // LoadSettings left it.
            StiSettings.Load();
            this.rtfExportSetupControl.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.Name, "OpenAfterExport", this.rtfExportSetupControl.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault());
            // The key stores the collapsed state, so the default is negated going in and the
            // result negated coming out. For example, an expanded expander with no stored key
            // reads false and stays expanded; a stored true collapses it.
            this.rtfExportSetupControl.expanderExportSettings.IsExpanded = !StiSettings.GetBool(this.Name, "ExportSettings", !this.rtfExportSetupControl.expanderExportSettings.IsExpanded);
            // Same inverted scheme for the pages-range expander: a stored true means collapsed.
            this.rtfExportSetupControl.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.rtfExportSetupControl.pagesRange.expander.IsExpanded);
            this.rtfExportSetupControl.comboBoxExportMode.SelectedIndex = StiSettings.GetInt(this.Name, "ExportMode", this.rtfExportSetupControl.comboBoxExportMode.SelectedIndex);
            this.rtfExportSetupControl.checkBoxUsePageHeadersAndFooters.IsChecked = StiSettings.GetBool(this.Name, "UsePageHeadersAndFooters", this.rtfExportSetupControl.checkBoxUsePageHeadersAndFooters.IsChecked.GetValueOrDefault());
            // Unlike the other reads, the default here is the global RichText option rather than
            // the checkbox's current state. With no stored key, the checkbox follows StiOptions
            // and overrides what LoadSettings set.
            this.rtfExportSetupControl.checkBoxRemoveEmptySpaceAtBottom.IsChecked = StiSettings.GetBool(this.Name, "RemoveEmptySpaceAtBottom", StiOptions.Export.RichText.RemoveEmptySpaceAtBottom);
            this.rtfExportSetupControl.comboBoxImageResolution.SelectedIndex = StiSettings.GetInt(this.Name, "ImageResolution", this.rtfExportSetupControl.comboBoxImageResolution.SelectedIndex);
            // Sets the combo box's text rather than an index, and the default is the literal "75".
            // A stored value is therefore shown as stored, even if no list item matches it.
            this.rtfExportSetupControl.comboBoxImageQuality.Text = StiSettings.GetStr(this.Name, "ImageQuality", "75");
            #endregion
        }
    }
}
