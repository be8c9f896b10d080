/*
 * Wraps an export setup control in a modal window for writer-file export. The control holds every
 * option. The window loads the control's stored settings when it is built, localizes its captions,
 * and has the control save them again when it closes. Each public property passes straight through
 * to the control, so values read after OK show the control's current state. The few setters let a
 * caller preset the current page and the open-after-export checkbox before the dialog is shown.
 */
#region Using directives
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Report.Wpf.Export;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export.Wpf
{
    public partial class StiOdtExportSetupForm : StiWindow
    {
        public StiOdtExportSetupForm()
        {
            this.InitializeComponent();

            // Inside the XAML designer the constructor stops here, so loading settings, the help
            // link, the icon and localization never run at design time.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.odtExportSetupControl.LoadSettings();
            this.HelpUrl = StiHelpProvider.Viewer.ExportsOdt;
            this.Icon = StiAppIconHelper.Get();

            Localize();
        }

        public StiPagesRange PagesRange
        {
            get
            {
                return this.odtExportSetupControl.PagesRange;
            }
        }

        public bool OpenAfterExport
        {
            get
            {
                return this.odtExportSetupControl.OpenAfterExport;
            }
        }

        public int CurrentPage
        {
            get
            {
                return this.odtExportSetupControl.CurrentPage;
            }
            set
            {
                this.odtExportSetupControl.CurrentPage = value;
            }
        }

        public bool OpenAfterExportVisible
        {
            get
            {
                return this.odtExportSetupControl.OpenAfterExportVisible;
            }
            set
            {
                this.odtExportSetupControl.OpenAfterExportVisible = value;
            }
        }

        public bool OpenAfterExportEnabled
        {
            get
            {
                return this.odtExportSetupControl.OpenAfterExportEnabled;
            }
            set
            {
                this.odtExportSetupControl.OpenAfterExportEnabled = value;
            }
        }

        public float Resolution
        {
            get
            {
                return this.odtExportSetupControl.Resolution;
            }
        }

        public float ImageQuality
        {
            get
            {
                return this.odtExportSetupControl.ImageQuality;
            }
        }

        public bool UsePageHeadersAndFooters
        {
            get
            {
                return this.odtExportSetupControl.UsePageHeadersAndFooters;
            }
        }

        public bool RemoveEmptySpaceAtBottom
        {
            get
            {
                return this.odtExportSetupControl.RemoveEmptySpaceAtBottom;
            }
        }

        #region Methods
        private void Localize()
        {
            // Builds the title as "menu label - export title". The "..." of the menu label is
            // dropped and "&" becomes "_", WPF's access-key marker. For example, labels "Writer
            // File..." and "&Export" would give "Writer File - _Export".
            this.Title = string.Format("{0} - {1}",
                StiLocalization.Get("Export", "ExportTypeWriterFile").Replace("...", ""),
                StiLocalization.Get("Export", "title").Replace("&", "_"));

            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Handlers

        private void This_Closed(object sender, EventArgs e)
        {
            // Hands saving back to the control, pairing with the LoadSettings call in the
            // constructor. Nothing here checks DialogResult, so it saves the same way whichever
            // button ended the dialog.
            this.odtExportSetupControl.SaveSettings();

        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops it routing further up the element tree. Setting
            // DialogResult then closes a window opened with ShowDialog and makes that call return
            // true.
            e.Handled = true;
            this.DialogResult = true;
        }
        #endregion
    }
}
