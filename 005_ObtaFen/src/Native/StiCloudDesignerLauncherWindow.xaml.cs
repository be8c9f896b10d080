/*
 * Hosts the report designer in a ribbon window and builds the designer control lazily on first
 * activation. The constructor restores the saved window size and sets the title. Launch or
 * ShowDesigner then stores the report, takes a wizard type from the report's Tag, subscribes to
 * Activated and shows the window. The activation handler unsubscribes itself, creates the control
 * from the stored report, start-screen flag and wizard type, and makes it the window content.
 * Closing is refused while a cloud save is running. Closed saves the panel layout, closes the
 * in-place designer, raises the global closed-designer event and saves the window state.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf.Designer;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace ObtaFen.Native
{
    public partial class StiCloudDesignerLauncherWindow : StiRibbonWindowV2, IStiDeignerLauncher
    {
        private bool isStartScreen;
        private StiReport report;
        private StiDesignerControl designerControl;
        public StiDesignerWizardServiceType? ServiceWizardType = null;

        public StiCloudDesignerLauncherWindow() : this(false)
        {
        }

        public StiCloudDesignerLauncherWindow(bool isStartScreen)
        {
            this.InitializeComponent();

            this.isStartScreen = isStartScreen;

            this.Icon = (ImageSource)Helpers.StiDesignerIconHelper.Get();

            // In the XAML designer the constructor stops here, so window state is not loaded and
            // the title is not set.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // 800x600 is the size passed to the helper alongside the stored state, and the same
            // size is passed again when the state is saved.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(800, 600), true);

            #region Title
            this.Title = StiOptions.Designer.DesignerTitleText != null
                    ? StiOptions.Designer.DesignerTitleText
                    : StiLocalization.Get("FormDesigner", "title");
            #endregion
        }

        public void Launch(
            #region parameters
            object ownerWindow,
            object report,
            bool dialogForm)
            #endregion
        {
            this.report = report as StiReport;
            

            // If the report is null or its Tag is not a wizard type, ServiceWizardType keeps its
            // current value, which is null unless set from outside.
            if (this.report?.Tag is StiDesignerWizardServiceType)
                ServiceWizardType = (StiDesignerWizardServiceType)this.report.Tag;
               
           
            this.Activated += DesignerWindowActivated;
            // The owner is only set for a WPF Window, and any other owner object is ignored.
            if (ownerWindow is Window) this.Owner = ownerWindow as Window;

            if (dialogForm)
            {
                this.ShowDialog();
            }
            else
            {
                this.Show();
            }
        }

        public void ShowDesigner(
            #region parameters
            StiReport report)
            #endregion
        {
            this.report = report;
         
            if (this.report?.Tag is StiDesignerWizardServiceType)
                ServiceWizardType = (StiDesignerWizardServiceType)this.report.Tag;

            this.Activated += DesignerWindowActivated;
            // When the dialog result is not true, Close is called on the window after ShowDialog
            // returns.
            if (this.ShowDialog() != true) Close();
        }

        private void This_Closing(object sender, CancelEventArgs e)
        {
            if (this.designerControl != null && this.designerControl.IsCloudSaving)
            {
                StiMessageBox.Show(
                    StiWindowHelper.FindWindow(this),
                    StiLocalization.Get("Cloud", "SavingToStimulsoftCloudPleaseWait"),
                    StiOptions.Designer.GetDesignerTitle(),
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);

                // Cancelling keeps the window open, so the user has to close it again once the
                // cloud save has finished.
                e.Cancel = true;
                return;
            }

            // Only a modified report is passed to CheckClosing, which receives the event args and
            // so can cancel the close.
            if (this.designerControl != null && this.designerControl.Report != null && this.designerControl.Report.IsModified)
            {
                this.designerControl.CheckClosing(e);
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            if (this.designerControl != null)
            {
                // PreparationClosing runs before the panel settings are saved.
                this.designerControl.PreparationClosing();
            }
            
            if (this.designerControl != null)
            {
                this.designerControl.SavePanelsSettings();
            }

            
            ObtaFen.Designer.StiWpfInplaceDesigner.Close(true);

            // designerControl is still null here if the window closed before it was ever
            // activated.
            StiOptions.Engine.GlobalEvents.InvokeClosedDesigner(this.designerControl, EventArgs.Empty);

            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(800, 600));
        }

        private void DesignerWindowActivated(object sender, EventArgs e)
        {
            // Unsubscribing first means the designer control is built only once, even though the
            // window can be activated many times.
            this.Activated -= DesignerWindowActivated;

            if (this.designerControl != null)
            {
                this.designerControl.RefreshReportFile();
                
            }

            var parameters = new StiDesignerParameters
            {
                OwnerWindow = this,
                Report = this.report,
                StartScreen = this.isStartScreen,                
            };

            this.designerControl = new StiDesignerControl(parameters)
            {
                ServiceWizardType = this.ServiceWizardType
            };
            
            // Key presses are previewed at window level and routed to the designer control.
            this.PreviewKeyDown += this.designerControl.OnWindowPreviewKeyDown;
            this.Content = this.designerControl;
        }

    }
}
