/*
 * Ribbon menu for the designer control that drives saving, closing, issue checking and preview.
 * The control's LockCloudSave flag is the shared guard. Each save path sets it before awaiting
 * Parameters.MethodSave and clears it in finally, and each close path and the save button do
 * nothing while it is set. Closing only happens on a Stimulsoft server and asks whether to save a
 * modified report first. Preview runs through a progress window: checking the tab opens it, its
 * NextStep invokes Parameters.Preview, and closing it unfinished switches back to the design tab.
 * The constructor subscribes to RefreshDesigner so the report buttons follow whether a report is
 * loaded.
 */
namespace ObtaFen.Ribbon
{
    #region Using

    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Stimulsoft.Base.Design;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Wpf;
    using ObtaFen.Check;
    using ObtaFen.Components;
    using System.Threading.Tasks;

    #endregion

    /// <summary>
    /// Logic of interaction for StiCloudRibbonMenuControl.xaml
    /// </summary>
    public partial class StiCloudRibbonMenuControl : UserControl
    {
        #region Methods

        /// <summary>
        /// Results: false when not on a Stimulsoft server or while a save is locked, and also false
        /// on Cancel. On Yes it returns MethodSave's answer. It returns true on No, on an
        /// unmodified report, or when MethodSave is null. The close button is re-enabled only on
        /// Cancel.
        /// </summary>
        internal async Task<bool> InvokeCloudCloseWindowAsync()
        {
            if (designerControl.IsStimulsoftServer && !designerControl.LockCloudSave)
            {
                this.buttonClose.IsEnabled = false;
                // Defaulting to true makes an unmodified report or a missing MethodSave count as
                // success.
                bool reverseButtons = true;
                if (designerControl.Report != null && designerControl.Report.IsModified)
                {
                    // The localized question is formatted with the report name as its first
                    // argument.
                    var message = string.Format(StiLocalization.Get("Questions", "qnSaveChanges"), this.designerControl.Report.ReportName);
                    var result = CloudMessageBox.Show(StiWindowHelper.FindWindow(this), message, StiLocalization.Get("FormDesigner", "title"), MessageBoxButton.YesNoCancel);

                    if (result == MessageBoxResult.Cancel)
                    {
                        this.buttonClose.IsEnabled = true;
                        return false;
                    }
                    else if (result == MessageBoxResult.Yes)
                    {
                        // Setting the lock before the await keeps the save button and close button
                        // from starting a second save meanwhile.
                        designerControl.LockCloudSave = true;
                        try
                        {
                            if (designerControl.Parameters.MethodSave != null)
                                reverseButtons = await designerControl.Parameters.MethodSave.Invoke(designerControl.Report);
                        }
                        finally
                        {
                            // The lock is released once the await ends, whether or not MethodSave
                            // throws.
                            designerControl.LockCloudSave = false;
                        }
                    }
                    else
                        designerControl.Report.IsModified = false;
                }

                return reverseButtons;
            }

            return false;
        }        
        #endregion

        #region Methods.Event

        /// <summary>
        /// Runs on each RefreshDesigner; for example, with no report loaded it collapses the
        /// run-dialog button and disables both save buttons and the issue check.
        /// </summary>
        private void OnRefreshDesigner(object sender, EventArgs e)
        {
            var isReport = false;

            if (this.designerControl.Report != null)
            {
                isReport = true;
                this.ribbonBarReport.RunDialogButtonVisibility = Visibility.Visible;
            }
            else
                this.ribbonBarReport.RunDialogButtonVisibility = Visibility.Collapsed;

            this.biQuickSaveReport.IsEnabled = isReport;
            this.biSaveReport.IsEnabled = isReport;
            this.biCheckIssues.IsEnabled = isReport;
        }

        /// <summary>
        /// Marking the event handled stops it from bubbling further, and the setup window is added
        /// to the navigator's main control rather than shown on its own.
        /// </summary>
        private void RibbonBarReportRunClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.designerControl.Parameters.Navigator.FlatMainControl.AddWindow(new StiCloudReportSetupWindow(this.designerControl));
        }

        /// <summary>
        /// This is an async void handler, so an exception from MethodSave escapes to the dispatcher
        /// after finally has cleared the lock. Clicks during a running save or with no MethodSave
        /// do nothing, and MethodSave's result is ignored here.
        /// </summary>
        private async void biSaveReportClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (!designerControl.LockCloudSave && designerControl.Parameters.MethodSave != null)
            {
                designerControl.LockCloudSave = true;
                try
                {
                    await designerControl.Parameters.MethodSave.Invoke(designerControl.Report);
                }
                finally
                {
                    designerControl.LockCloudSave = false;
                }
            }
        }

        /// <summary>
        /// Differs from InvokeCloudCloseWindowAsync: the window really closes here, and the close
        /// button is disabled only after the question has been answered.
        /// </summary>
        private async void buttonCloseClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (designerControl.IsStimulsoftServer && !designerControl.LockCloudSave)
            {
                if (designerControl.Report != null && designerControl.Report.IsModified)
                {
                    var message = string.Format(StiLocalization.Get("Questions", "qnSaveChanges"), this.designerControl.Report.ReportName);
                    MessageBoxResult result = CloudMessageBox.Show(StiWindowHelper.FindWindow(this), message, StiLocalization.Get("FormDesigner", "title"), MessageBoxButton.YesNoCancel);

                    // Disabling the button keeps a second click from starting another close while
                    // the save is awaited.
                    this.buttonClose.IsEnabled = false;

                    if (result == MessageBoxResult.Cancel)
                    {
                        this.buttonClose.IsEnabled = true;
                        return;
                    }
                    else if (result == MessageBoxResult.Yes)
                    {
                        var reverseButtons = true;
                        designerControl.LockCloudSave = true;
                        try
                        {
                            if (designerControl.Parameters.MethodSave != null)
                                reverseButtons = await designerControl.Parameters.MethodSave.Invoke(designerControl.Report);
                        }
                        finally
                        {
                            designerControl.LockCloudSave = false;
                        }

                        // With reverseButtons true, either because the save succeeded or because
                        // there is no MethodSave, the report is marked unmodified and closing
                        // continues. With false the button is re-enabled and the window stays
                        // open.
                        if (reverseButtons)
                            designerControl.Report.IsModified = false;
                        else
                        {
                            this.buttonClose.IsEnabled = true;
                            return;
                        }
                    }
                    else
                        designerControl.Report.IsModified = false;
                }
                
                // PreparationClosing runs before the cloud window is closed; the No branch and an
                // unmodified report reach it directly.
                designerControl.PreparationClosing();
                designerControl.Parameters.CloudWindow.Close();
                this.buttonClose.IsEnabled = true;
            }
        }

        private void biCheckIssuesClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The whole issue check is delegated to StiCloudReportChecker with this designer
            // control.
            StiCloudReportChecker.RunReportChecker(this.designerControl);
        }

        private void tabPreviewChecked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The progress indicator stays active until progressWindowClosed turns it off.
            this.previewProgress.IsActive = true;

            var progressWindow = new StiCloudPreviewProgressWindow(this.designerControl);
            // The direct cast requires the navigator object to be a Window, or an
            // InvalidCastException is thrown.
            progressWindow.Owner = (Window)designerControl.Parameters.Navigator;
            progressWindow.Closed += this.progressWindowClosed;
            progressWindow.NextStep += this.progressWindowNextStep;
            progressWindow.Show();

            // The report checker's progress control is shown first; preview itself starts only
            // when the window raises NextStep.
            var progressControl = new StiCloudReportCheckerProgressControl(designerControl);
            progressWindow.ShowProgressControl(progressControl);
        }

        void progressWindowNextStep(object sender, RoutedEventArgs e)
        {
            var progressWindow = (StiCloudPreviewProgressWindow)sender;
            // Detaching means Preview is invoked once per progress window even if NextStep fires
            // again.
            progressWindow.NextStep -= this.progressWindowNextStep;

            designerControl.Parameters.Preview.Invoke(designerControl.Report, progressWindow);
        }

        private void progressWindowClosed(object sender, EventArgs e)
        {
            var progressWindow = (StiCloudPreviewProgressWindow)sender;
            this.previewProgress.IsActive = false;

            // If the window closes before finishing, the preview tab is unchecked and the design
            // tab is checked again, so the ribbon does not stay on an empty preview.
            if (!progressWindow.IsFinish)
            {
                this.tabPreview.IsChecked = false;
                designerControl.RibbonMenu.tabDesign.IsChecked = true;
            }
        }        
        #endregion

        #region Flags

        private StiDesignerControl designerControl;

        #endregion

        #region Ctor

        public StiCloudRibbonMenuControl(StiDesignerControl designerControl)
        {
            this.InitializeComponent();

            // In the XAML designer the control has no designer, so subscription and localization
            // are skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.designerControl = designerControl;

            StiRibbonImageLoadedHelper.SetBitmapImage(this.imageSave, "MainMenu/BigSave.png");
            StiRibbonImageLoadedHelper.SetBitmapImage(this.imageCheckIssues, "MainMenu/BigCheckIssues.png");
            StiRibbonImageLoadedHelper.SetBitmapImage(this.imageClose, "MainMenu/BigClose.png");
            this.biQuickSaveReport.Content = StiRibbonImageLoadedHelper.GetDictionaryBitmapImage("Save.png");

            // The subscription is never removed in the code here, so this menu keeps receiving
            // refreshes for the control's lifetime.
            this.designerControl.RefreshDesigner += OnRefreshDesigner;

            this.Localize();
        }
        #endregion

        #region IStiLocalization

        /// <summary>
        /// Rebuilds every label and tooltip from the current localization. Ampersands are stripped,
        /// and the preview header also loses "..." and is upper-cased; for example
        /// "&amp;Preview..." becomes "PREVIEW".
        /// </summary>
        internal void Localize()
        {
            this.designerControl.TextToTextBlock(this.biSaveLabel, StiLocalization.Get("Buttons", "Save").Replace("&", string.Empty));
            this.designerControl.TextToTextBlock(this.biCheckIssuesLabel, StiLocalization.Get("MainMenu", "menuCheckIssues"));

            this.ribbonBarReport.Header = StiLocalization.Get("Components", "StiReport");
            this.ribbonBarReport.OverflowButtonText = StiLocalization.Get("Components", "StiReport");
            this.tabGroupViewer.Header = StiLocalization.Get("FormTitles", "ViewerApplication").ToUpperInvariant();
            this.tabPreview.Header = StiLocalization.Get("MainMenu", "menuFileReportPreview").Replace("&", string.Empty).Replace("...", string.Empty).ToUpperInvariant();
            this.buttonCloseLabel.Text = StiLocalization.Get("Buttons", "Close");

            var toolTipService = this.designerControl.ToolTipService;
            var tabControl = this.designerControl.Parameters.Navigator.RibbonTabControl;

            // The quick save button gets the plain text plus "...", while the big save button gets
            // a designer tooltip using the same text as title and body, placed below it.
            var toolTipText = StiLocalization.Get("MainMenu", "menuFileReportSave").Replace("&", string.Empty);
            this.biQuickSaveReport.ToolTip = toolTipText + "...";
            toolTipService.SetDesignerToolTip(this.biSaveReport, tabControl, toolTipText, toolTipText, null, null, null, System.Windows.Controls.Primitives.PlacementMode.Bottom, 264);

            toolTipText = StiLocalization.Get("MainMenu", "menuCheckIssues");
            toolTipService.SetDesignerToolTip(this.biCheckIssues, tabControl, toolTipText, toolTipText, null, null, null, System.Windows.Controls.Primitives.PlacementMode.Bottom, 264);
        }
        #endregion
    }
}
