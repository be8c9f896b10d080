/*
 * Hosts the report designer inside a cloud main window and builds the designer control on the
 * first Active event rather than in the constructor. The constructor only stores the navigator and
 * report and sets the navigator's title. ThisActive then builds designer parameters of Native type
 * with full dictionary permissions and null save and preview callbacks. It creates the control,
 * moves its footer panel into the window footer and adds the control to the root grid. When the
 * control reports that loading is complete, the window raises its own FullCompleteLoadedDesigner
 * once. The state properties, Localize and OnClosed all tolerate a control that has not been
 * created yet.
 */
namespace ObtaFen.Native
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using Stimulsoft.Base.Design;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Report.Wpf.ControlsV2;

    internal sealed partial class StiWpfDesignerWindow : CloudMainWindow
    {
        #region Flags

        /// <summary>
        /// Navigator supplied by the caller; the constructor sets its title, and ThisActive passes
        /// it into the designer parameters.
        /// </summary>
        private IStiCloudNavigatorWindow cloudNavigator;
        private StiReport report;
        /// <summary>
        /// Stays null until ThisActive runs, which is why most members below check it before use.
        /// </summary>
        internal StiDesignerControl designerControl;

        #endregion

        #region Properties

        /// <summary>
        /// Reports false while the control or its report is missing; otherwise it mirrors the
        /// control's save lock.
        /// </summary>
        public bool IsLockCloudSave
        {
            get
            {
                if (this.designerControl == null || this.designerControl.Report == null)
                    return false;

                return this.designerControl.LockCloudSave;
            }
        }

        /// <summary>
        /// Reports false while the control or its report is missing; otherwise it reads the
        /// report's own modified flag.
        /// </summary>
        public bool IsModified
        {
            get
            {
                if (this.designerControl == null || this.designerControl.Report == null)
                    return false;

                return this.designerControl.Report.IsModified;
            }
        }

        public override bool AllowEscape
        {
            get { return false; }
        }

        public override bool AllowPreviewKeyDown
        {
            get { return true; }
        }
        #endregion

        #region Ctor
        public StiWpfDesignerWindow(IStiCloudNavigatorWindow cloudNavigator, StiReport report)
        {
            this.InitializeComponent();

            // In the XAML designer the constructor stops here, so the navigator and report fields
            // stay null.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.cloudNavigator = cloudNavigator;
            this.report = report;

            // For a report named "Sales" the title becomes "Sales - " followed by the localized
            // designer title; an empty or null name is copied to the title unchanged.
            if (!string.IsNullOrEmpty(report.ReportName))
                this.cloudNavigator.WindowTitle = string.Format("{0} - {1}", report.ReportName, StiLocalization.Get("FormDesigner", "title"));
            else
                this.cloudNavigator.WindowTitle = report.ReportName;
        }
        #endregion

        #region IStiLocalization
        public override void Localize()
        {
            if (this.designerControl != null)
                this.designerControl.Localize();
        }
        #endregion

        #region IStiPreviewKeyDownWindow
        /// <summary>
        /// Unlike the properties, this reads designerControl with no null check, so a key forwarded
        /// before ThisActive has created the control would dereference null.
        /// </summary>
        public override void WindowKeyDown(KeyEventArgs e)
        {
            this.designerControl.WindowPreviewKeyDown(e);
        }
        #endregion

        #region OnClosed
        protected override void OnClosed()
        {
            // Skipped when designerControl does not exist, which happens if the window was
            // never activated.
            if (this.designerControl != null)
                this.designerControl.SavePanelsSettings();
        }
        #endregion

        #region Methods.Event
        private void ThisActive(object sender, RoutedEventArgs e)
        {
            // Detaching first means a later activation of the window does not create a second
            // designer control.
            base.Active -= this.ThisActive;

            // create parameters for designer
            StiCloudDesignerParameters parameters = new StiCloudDesignerParameters(
                StiDesingerType.Native, true)
            {
                CloudWindow = this,
                Navigator = this.cloudNavigator,

                Report = this.report,

                MethodSave = null,

                Preview = null,

                ViewAsync = null,
                ListAttachedItems = null,
                GetItemAsync = null,

                LabelLocFileTypesImage = null,
                LabelLocReportTemplateToolTipInfoUsingAttachImage = null,
                LabelLocCommonItemReportTemplate = null,
                LabelLocReportTemplateToolTipInfoUsingAttachReportTemplate = null,
                LabelLocFileTypesText = null,
                LabelLocReportTemplateToolTipInfoUsingAttachText = null,
                LabelLocCommonLabelName = null,
                LabelLocCommonLabelDescription = null,

                LabelCloud = null,

                CategoryImages = null,
                CategoryRichTexts = null,
                CategorySubReports = null,

                ReportDesignerDictionaryActions = StiCloudPermissions.All,
                ReportDesignerBusinessObjects = StiCloudPermissions.All,
                ReportDesignerDataConnections = StiCloudPermissions.All,
                ReportDesignerDataColumns = StiCloudPermissions.All,
                ReportDesignerDataRelations = StiCloudPermissions.All,
                ReportDesignerDataSources = StiCloudPermissions.All,
                ReportDesignerRestrictions = StiCloudPermissions.All,
                ReportDesignerVariables = StiCloudPermissions.All
            };

            // The control is built from the parameters above, so Report here is the one given to
            // the constructor.
            this.designerControl = new StiDesignerControl(parameters);
            // Subscribing before the control joins the visual tree lets the window see the
            // completion event.
            this.designerControl.FullCompleteLoadedDesigner += this.designerControlFullCompleteLoadedDesigner;

            // The designer's footer panel is shown in the window footer rather than inside the
            // grid.
            this.window.FooterContent = this.designerControl.panelFooter;

            this.rootGrid.Children.Add(this.designerControl);
        }        

        private void designerControlFullCompleteLoadedDesigner(object sender, EventArgs e)
        {
            // The handler detaches itself, so the window forwards completion at most once per
            // control.
            this.designerControl.FullCompleteLoadedDesigner -= this.designerControlFullCompleteLoadedDesigner;

            // With no subscribers the completion is simply dropped.
            if (this.FullCompleteLoadedDesigner != null)
                this.FullCompleteLoadedDesigner(this, EventArgs.Empty);
        }
        #endregion

        public event EventHandler FullCompleteLoadedDesigner;
    }
}
