/*
 * A ribbon window hosts a Stimulsoft report designer. Launch or ShowDesigner records the report
 * and any wizard type stored in its Tag, subscribes to the first activation, and shows the window.
 * That activation sets the title, builds a StiDesignerControl for the report and places it in the
 * designer tab. Until then designerControl is null, which is why the click and close handlers
 * check it first. The save, undo and redo quick buttons forward to cloud actions on that control
 * and switch between white and black icons as the mouse moves over and leaves them. On closing,
 * the designer is asked to check unsaved changes, then prepares for close and saves its panel
 * settings, and the window state is saved.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using ComBox = System.Windows.Controls.ComboBox;
using MessageBox = System.Windows.MessageBox;
using Button = System.Windows.Controls.Button;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.IO;
using ObtaFen.Ribbon;

namespace ObtaFen.Native
{
    #region IStiDeignerLauncher

    public sealed partial class StiWpfDesignerLauncherWindow : IStiCloudNavigatorWindow, IStiDeignerLauncher
    {
        #region Fields
        /// <summary>
        /// Icon pairs are loaded once in the constructor: the white image is shown at rest and the
        /// black one while the mouse is over the button.
        /// </summary>
        Image saveImageWhite;
        Image saveImageBlack;
        Image undoImageWhite;
        Image undoImageBlack;
        Image redoImageWhite;
        Image redoImageBlack;
        #endregion

        #region Variables
        /// <summary>
        /// Set by Launch or ShowDesigner. Launch casts with as, so a non-report argument leaves
        /// this null.
        /// </summary>
        StiReport report;
        StiDesignerControl designerControl;
        /// <summary>
        /// Filled only when the report's Tag holds a StiDesignerWizardServiceType, and handed to
        /// the designer control when it is built.
        /// </summary>
        public StiDesignerWizardServiceType? ServiceWizardType = null;
        internal bool IsDesignerMode;
        #endregion

        public StiRibbonWindowBorderV2 RibbonWindowBorder
        {
            get
            {
                return this.ribbonWindowBorder;
            }
        }

        /// <summary>
        /// Write-only, and keeps the ribbon border caption and the Window title the same.
        /// </summary>
        public string WindowTitle
        {
            set
            {
                this.ribbonWindowBorder.Title = value;
                this.Title = value;
            }
        }
        public StiRibbonTabControlV2 RibbonTabControl
        {
            get
            {
                return this.ribbonTabControl;
            }
        }
        public StiDesignerEmptyTabItemV2 TabItemDesigner
        {
            get
            {
                return this.tabItemDesigner;
            }
        }
        public StiDesignerEmptyTabItemV2 TabItemCode
        {
            get
            {
                return this.tabItemCode;
            }
        }
        public StiDesignerEmptyTabItemV2 TabItemViewer
        {
            get
            {
                return this.tabItemViewer;
            }
        }

        /// <summary>
        /// With show false, all three quick buttons are disabled. With show true, save is always
        /// enabled, while undo and redo follow the designer's UndoRedo state and take tooltips from
        /// the clipboard actions. The true branch reads designerControl, so it needs the control to
        /// exist already.
        /// </summary>
        public void UpdateQuickButtonsState(bool show)
        {
            if (!show)
            {
                this.quickButtonReportSave.IsEnabled = false;
                this.quickButtonUndo.IsEnabled = false;
                this.quickButtonRedo.IsEnabled = false;
            }
            else
            {
                this.quickButtonReportSave.IsEnabled = true;
                this.quickButtonUndo.IsEnabled = designerControl.UndoRedo.CanUndo;
                this.quickButtonUndo.ToolTip = StiCloudActions.Clipboard.GetUndoText(designerControl);
                this.quickButtonRedo.IsEnabled = designerControl.UndoRedo.CanRedo;
                this.quickButtonRedo.ToolTip = StiCloudActions.Clipboard.GetRedoText(designerControl);
            }
        }
        private void Localize()
        {
            this.ribbonWindowBorder.Title = StiLocalization.Get("FormDesigner", "title");
        }

        #region IStiCloudNavigatorWindow

        /// <summary>
        /// The Activated handler must be attached before Show or ShowDialog, because that handler
        /// creates the designer. The owner is set only when ownerWindow is a WPF Window. dialogForm
        /// picks modal ShowDialog, which blocks until the window closes, or modeless Show, which
        /// returns at once.
        /// </summary>
        public void Launch(object ownerWindow, object report, bool dialogForm)
        {
            this.IsDesignerMode = true;

            this.report = report as StiReport;
            if (this.report != null && this.report.Tag is StiDesignerWizardServiceType)
            {
                ServiceWizardType = (StiDesignerWizardServiceType)this.report.Tag;
            }

            this.Activated += this.DesignerWindowActivated;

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

        /// <summary>
        /// Does the same as Launch, but always modal and with no owner.
        /// </summary>
        public void ShowDesigner(StiReport report)
        {
            this.IsDesignerMode = true;
            this.report = report;
            if (this.report != null && this.report.Tag is StiDesignerWizardServiceType)
            {
                ServiceWizardType = (StiDesignerWizardServiceType)this.report.Tag;
            }
            this.Activated += this.DesignerWindowActivated;
            this.ShowDialog();
        }

        private void biUndoClick(object sender, RoutedEventArgs e)
        {
            // Marking the event handled stops the click from routing further up the tree.
            e.Handled = true;
            if (this.designerControl != null)
            {
                StiCloudActions.Clipboard.InvokeUndo(this.designerControl);
            }
        }
        private void biRedoClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.designerControl != null)
            {
                StiCloudActions.Clipboard.InvokeRedo(this.designerControl);
            }
        }

        private void ThisClosed(object sender, EventArgs e)
        {
            if (this.designerControl != null)
            {
                this.designerControl.SavePanelsSettings();
            }
        }

        private void WindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
        }
        private void WindowClosing(object sender, CancelEventArgs e)

        {
            // Reports with no unsaved changes close without the designer's check.
            if (this.designerControl != null && this.designerControl.Report != null && this.designerControl.Report.IsModified)
            {
                this.designerControl.CheckClosing(e);
            }
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            if (this.designerControl != null)
            {
                this.designerControl.PreparationClosing();

            }
            // Uses the same 800x600 default size as the LoadStateWindow call in the constructor.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(800, 600), true);
        }

        private void DesignerWindowActivated(object sender, EventArgs e)
        {
            // Activated fires each time the window gains focus, so unsubscribing first makes sure
            // the designer is built only once.
            this.Activated -= this.DesignerWindowActivated;
            if (this.report != null)
            {
                // The title prefers the file name without extension, so a ReportFile of Sales.mrt
                // gives "Sales - " plus the localized designer title. Next comes the report name.
                // Otherwise the title is set to that null or empty ReportName.
                if (!string.IsNullOrEmpty(this.report.ReportFile))
                {
                    this.WindowTitle = System.IO.Path.GetFileNameWithoutExtension(this.report.ReportFile) + " - " + StiLocalization.Get("FormDesigner", "title");
                }
                else if (!string.IsNullOrEmpty(this.report.ReportName))
                {
                    this.WindowTitle = string.Format("{0} - {1}", this.report.ReportName, StiLocalization.Get("FormDesigner", "title"));
                }
                else
                {
                    this.WindowTitle = this.report.ReportName;
                }
            }

            // Passing this window as NavigatorEmptyWindow gives the designer the ribbon and tab
            // members of IStiCloudNavigatorWindow shown above.
            var parameters = new StiCloudDesignerParameters()
            {
                NavigatorEmptyWindow = this,
                Report = this.report
            };
            this.designerControl = new StiDesignerControl(parameters)
            {
                ServiceWizardType = this.ServiceWizardType
            };
            // Window-level key presses are forwarded to the designer, since this window's own
            // WindowPreviewKeyDown has an empty body.
            this.PreviewKeyDown += this.designerControl.OnWindowPreviewKeyDown;
            this.tabItemDesigner.Content = this.designerControl;
        }
        #endregion

        public StiWpfDesignerLauncherWindow()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
            return;

            ribbonWindowBorder.TabControlSize = StiRibbonWindowBorderV2.RibbonWindowBorder2016Size.Designer;
            // The saved size and position are restored before the window is shown, with 800x600 as
            // the default.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(800, 600), true, false);
            
            WindowTitle = StiLocalization.Get("FormDesigner", "title");
            Localize();

            saveImageWhite = StiRibbonImageLoadedHelper.GetScaleIcon("Ribbon/SaveWhite", 16, 16);
            saveImageBlack = StiRibbonImageLoadedHelper.GetScaleIcon("Ribbon/SaveBlack", 16, 16);
            undoImageWhite = StiRibbonImageLoadedHelper.GetScaleIcon("Ribbon/UndoWhite", 16, 16);
            undoImageBlack = StiRibbonImageLoadedHelper.GetScaleIcon("Ribbon/UndoBlack", 16, 16);
            redoImageWhite = StiRibbonImageLoadedHelper.GetScaleIcon("Ribbon/RedoWhite", 16, 16);
            redoImageBlack = StiRibbonImageLoadedHelper.GetScaleIcon("Ribbon/RedoBlack", 16, 16);

            // Buttons start with the white icons, and the mouse handlers below swap them to black
            // and back.
            this.quickButtonReportSave.Content = saveImageWhite;
            this.quickButtonUndo.Content = undoImageWhite;
            this.quickButtonRedo.Content = redoImageWhite;

            this.Closed += ThisClosed;
        }

        private void quickButtonReportSave_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.designerControl != null)
            {
                StiCloudActions.Native.MainMenu.InvokeReportSave(this.designerControl);
            }
        }

        private void OnSaveMouseLeave(object sender, MouseEventArgs e)
        {
            this.quickButtonReportSave.Content = this.saveImageWhite;
        }

        private void OnSaveMouseMove(object sender, MouseEventArgs e)
        {
            this.quickButtonReportSave.Content = this.saveImageBlack;
        }

        private void OnUndoMouseMove(object sender, MouseEventArgs e)
        {
            this.quickButtonUndo.Content = this.undoImageBlack;
        }

        private void OnUndoMouseLeave(object sender, MouseEventArgs e)
        {
            this.quickButtonUndo.Content = this.undoImageWhite;
        }

        private void OnRedoMouseMove(object sender, MouseEventArgs e)
        {
            this.quickButtonRedo.Content = this.redoImageBlack;
        }

        private void OnRedoMouseLeave(object sender, MouseEventArgs e)
        {
            this.quickButtonRedo.Content = this.redoImageWhite;
        }
    }
    #endregion
}
