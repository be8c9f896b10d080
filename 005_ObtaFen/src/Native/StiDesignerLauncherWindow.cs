/*
 * Hosts the report designer in its own window, creating the designer control only when the window
 * is first activated. Launch and ShowDesigner store the report, copy a wizard type from the
 * report's Tag, subscribe the one-shot activation handler and then show the window. That handler
 * builds the designer control from the stored report and start-screen flag and makes it the window
 * content. On closing, the window is held open while a cloud save runs and asks the control about
 * unsaved changes. After closing, control settings are saved and the global closed-designer event
 * is raised.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Native
{
    public partial class StiDesignerLauncherWindow : StiRibbonWindowV2, IStiDeignerLauncher
    {
        /// <summary>
        /// Fixed at construction and passed to the designer control as StartScreen when it is built
        /// on first activation.
        /// </summary>
        private readonly bool isStartScreen;
        private StiReport? report;
        private StiDesignerControl? designerControl;
        /// <summary>
        /// Set from the report's Tag when that Tag is a wizard type; it is handed to the designer
        /// control when the control is created.
        /// </summary>
        public StiDesignerWizardServiceType? ServiceWizardType;

        #region Constructors

        public StiDesignerLauncherWindow() :
            this(false)
        {
        }

        public StiDesignerLauncherWindow(bool isStartScreen)
        {
            this.InitializeComponent();
            this.isStartScreen = isStartScreen;
            this.Icon = StiDesignerIconHelper.Get();

            // In the XAML design surface the title lookup is skipped and the default title is
            // kept.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // A title set in the designer options takes precedence; otherwise the localized form
            // title is used.
            this.Title = StiOptions.Designer.DesignerTitleText ?? StiLocalization.Get("FormDesigner", "title");
        }
        #endregion

        #region IStiDesignerLauncher

        public void Launch(object ownerWindow, object report, bool dialogForm)
        {
            // A report of any other type leaves the field null, and the designer is then built
            // without a report.
            this.report = report as StiReport;
            if (this.report?.Tag is StiDesignerWizardServiceType type)
                ServiceWizardType = type;

            Activated += DesignerWindowActivated;

            if (ownerWindow is Window window)
                Owner = window;

            // ShowDialog blocks the caller until the window closes, while Show returns at once.
            if (dialogForm)
                ShowDialog();
            else
                Show();
        }

        public void ShowDesigner(StiReport report)
        {
            this.report = report;
            if (this.report?.Tag is StiDesignerWizardServiceType type)
                ServiceWizardType = type;

            Activated += DesignerWindowActivated;
            if (ShowDialog() != true)
                Close();
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Closing handler: setting e.Cancel keeps the window open.
        /// </summary>
        private void This_Closing(object sender, CancelEventArgs e)
        {
            if (this.designerControl != null && this.designerControl.IsCloudSaving)
            {
                Stimulsoft.Controls.Wpf.StiMessageBox.Show(
                    Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(this),
                    StiLocalization.Get("Cloud", "SavingToStimulsoftCloudPleaseWait"), StiOptions.Designer.GetDesignerTitle(),
                    MessageBoxButton.OK, MessageBoxImage.Information, null);

                e.Cancel = true;
                return;
            }

            // Only a modified report reaches CheckClosing, which receives the same event args and
            // so can cancel the close.
            if (this.designerControl != null && this.designerControl.Report != null && this.designerControl.Report.IsModified)
                this.designerControl.CheckClosing(e);
        }

        /// <summary>
        /// Runs after the window has closed; the designer control may still be null if the window
        /// never became active.
        /// </summary>
        private void This_Closed(object? sender, EventArgs e)
        {
            this.designerControl?.PreparationClosing();
            this.designerControl?.SavePanelsSettings();

            ObtaFen.Designer.StiWpfInplaceDesigner.Close(true);
            StiOptions.Engine.GlobalEvents.InvokeClosedDesigner(designerControl, EventArgs.Empty);
        }

        private void DesignerWindowActivated(object? sender, EventArgs e)
        {
            //to not run this code again
            Activated -= DesignerWindowActivated;

            this.designerControl?.RefreshReportFile();

            var values = Enum.GetValues(typeof(StiConnectionIdent));
            var officialCondition = new System.Collections.Generic.List<StiConnectionIdent>();
            foreach (var value in values)
            {
                officialCondition.Add((StiConnectionIdent)value);
            }

            var designerParameters = new StiDesignerParameters
            {
                OwnerWindow = this,
                Report = this.report,
                StartScreen = this.isStartScreen
            };

            this.designerControl = new StiDesignerControl(designerParameters)
            {
                ServiceWizardType = ServiceWizardType
            };
            // Routes the window's key presses to the control before child elements see them.
            PreviewKeyDown += this.designerControl.OnWindowPreviewKeyDown;

            Content = this.designerControl;
        }
        #endregion
    }
}
