/*
 * Fills the Info page of the designer's ribbon application menu with localized captions, action
 * icons and three actions. Each action first closes the menu by unchecking its application button,
 * then works on the menu's designer control. The menu passed to the constructor is used by every
 * handler and by RefreshState. The protect-with-password option stays enabled only while the
 * report file name does not end in ".mrx". Protecting asks for a password, renames the report file
 * to the .mrx extension, stores the password as the report key and refreshes the file.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media.Animation;

using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Check;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using ObtaFen.Images;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using System.IO;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// Interaction logic for StiRibbon22InfoUserControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiRibbon22InfoUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owning menu; it supplies the designer control and the application button. It stays null
        /// after the parameterless constructor and when the control is built in design mode.
        /// </summary>
        private StiCloudNativeRibbonMenu nativateRibbonMenu = null;
        #endregion

        #region Methods
        public StiRibbon22InfoUserControl()
        {
            InitializeComponent();
        }

        public StiRibbon22InfoUserControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
        {
            InitializeComponent();

            // In the designer this returns before anything that needs the menu or the runtime
            // images, so the control keeps its markup defaults.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.nativateRibbonMenu = nativateRibbonMenu;

            Localize();

            StiDesignerWpfImages.InitImage(imageReportOptions, StiDesignerWpfImages.Actions.ReportOptions(), false);
            StiDesignerWpfImages.InitImage(imageProtectDocument, StiDesignerWpfImages.Actions.Encrypt(), false);
            StiDesignerWpfImages.InitImage(imageCheckIssues, StiDesignerWpfImages.Actions.CheckForIssues(), false);
            // The global designer option collapses this entry rather than merely disabling it.
            gridCheckIssues.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuCheckForIssues ? Visibility.Visible : Visibility.Collapsed;

            // This must come after the field assignment, because RefreshState reads the menu's
            // designer control.
            RefreshState();
        }

        public void Localize()
        {
            groupLabel.Text = StiLocalization.Get("ReportInfo", "Info");

            textBlockButtonReportOptions.Text = StiLocalization.Get("ReportInfo", "ReportOptions");
            textBlockButtonProtectDocument.Text = StiLocalization.Get("ReportInfo", "EncryptWithPassword");
            textBlockButtonCheckIssues.Text = StiLocalization.Get("MainMenu", "menuCheckIssues");

            textBlockReportOptionsTitle.Text = StiLocalization.Get("ReportInfo", "ReportOptions");
            textBlockReportOptions.Text = StiLocalization.Get("ReportInfo", "ReportOptionsAdditionalDescription");

            textBlockProtectDocumentTitle.Text = StiLocalization.Get("ReportInfo", "EncryptWithPasswordDescription");
            textBlockProtectDocument.Text = StiLocalization.Get("ReportInfo", "EncryptWithPasswordAdditionalDescription");

            textBlockCheckIssuesTitle.Text = StiLocalization.Get("MainMenu", "menuCheckIssues");
            textBlockCheckIssues.Text = StiLocalization.Get("ReportInfo", "CheckIssuesAdditionalDescription");
        }

        public void RefreshState()
        {
            // The suffix test is case-sensitive: "Sales.mrx" disables protecting, while
            // "Sales.mrt" or "Sales.MRX" leaves it enabled.
            gridProtectDocument.IsEnabled = !nativateRibbonMenu.DesignerControl.ReportFileName.EndsWith(".mrx");
        }

        private void ButtonReportOptions_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            StiCloudActions.MainMenu.InvokeReportSetup(nativateRibbonMenu.DesignerControl);
        }

        private void ButtonProtectDocument_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;

            var passwordWindow = new StiSavePasswordWindow();
            passwordWindow.Owner = Stimulsoft.Report.Wpf.StiWindowHelper.FindWindow(nativateRibbonMenu.DesignerControl);

            if (passwordWindow.ShowDialog() == true)
            {
                // Only an accepted dialog changes anything; cancelling leaves the file name, the
                // key and the option untouched. Disabling here gives the same state RefreshState
                // would compute after the rename below.
                gridProtectDocument.IsEnabled = false;

                var desigerContrioller = nativateRibbonMenu.DesignerControl;

                // For example, "Sales.mrt" becomes "Sales.mrx". The new name and the key are both
                // set before RefreshReportFile is called.
                desigerContrioller.ReportFileName = Path.ChangeExtension(nativateRibbonMenu.DesignerControl.ReportFileName, ".mrx");
                desigerContrioller.ReportKey = passwordWindow.Password;

                desigerContrioller.RefreshReportFile();
            }
        }

        private void ButtonCheckIssues_Click(object sender, RoutedEventArgs e)
        {
            nativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            StiCloudReportChecker.RunReportChecker(nativateRibbonMenu.DesignerControl);
        }
        #endregion
    }
}
