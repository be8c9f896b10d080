/*
 * Wraps a shared txtExportSetupControl in a modal dialog for plain-text export. Every option
 * property simply forwards to that control. The control reads its own saved settings in the
 * constructor and writes them back when the window closes, so this window persists nothing itself.
 * The window adds only the help link, the icon, the localized title and buttons, and OK handling
 * that closes the dialog with a true result.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Export.Wpf
{
    public partial class StiTxtExportSetupForm : StiWindow
    {
        /// <summary>
        /// Like the properties below, this holds no state of its own and reads the embedded control
        /// live.
        /// </summary>
        public StiPagesRange PagesRange => txtExportSetupControl.PagesRange;
        public bool OpenAfterExport => txtExportSetupControl.OpenAfterExport;

        public int CurrentPage
        {
            get => txtExportSetupControl.CurrentPage;
            set => txtExportSetupControl.CurrentPage = value;
        }

        public bool OpenAfterExportVisible
        {
            get => txtExportSetupControl.OpenAfterExportVisible;
            set => txtExportSetupControl.OpenAfterExportVisible = value;
        }

        public bool OpenAfterExportEnabled
        {
            get => txtExportSetupControl.OpenAfterExportEnabled;
            set => txtExportSetupControl.OpenAfterExportEnabled = value;
        }

        public bool DrawBorder => txtExportSetupControl.DrawBorder;
        public bool KillSpaceLines => txtExportSetupControl.KillSpaceLines;
        public bool PutFeedPageCode => txtExportSetupControl.PutFeedPageCode;
        public bool CutLongLines => txtExportSetupControl.CutLongLines;
        public Encoding Encoding => txtExportSetupControl.Encoding;
        public StiTxtBorderType BorderType => txtExportSetupControl.BorderType;
        public float ZoomX => txtExportSetupControl.ZoomX;
        public float ZoomY => txtExportSetupControl.ZoomY;

        #region Methods
        private void Localize()
        {
            // The title joins the text-file export type name, with its "..." removed, and the
            // generic export title, separated by " - ".
            Title = string.Format("{0} - {1}",
                StiLocalization.Get("Export", "ExportTypeTxtFile").Replace("...", ""),
                StiLocalization.Get("Export", "title").Replace("&", "_"));

            // '&' access-key markers become WPF '_' markers.
            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_").Replace("&", "_");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_").Replace("&", "_");
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Handling the click and setting DialogResult closes the modal dialog with a true
            // result.
            e.Handled = true;
            DialogResult = true;
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Closing by any route, OK or Cancel, saves the control's current values.
            txtExportSetupControl.SaveSettings();
        }
        #endregion

        #region Ctor
        public StiTxtExportSetupForm()
        {
            InitializeComponent();
            // In design mode the constructor stops here, before settings are read or the window is
            // localized.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Settings are loaded before localization. No Name is assigned here, so storage keys
            // are left to the control.
            txtExportSetupControl.LoadSettings();

            HelpUrl = StiHelpProvider.Viewer.ExportsText;

            Icon = StiAppIconHelper.Get();
            Localize();
        }

        #endregion
    }
}
