namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The controls and items of the designer control that InitializeComponent creates.
    /// </summary>
    public partial class StiDesignerControl
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.ToolTip ToolTip;
        internal System.Windows.Forms.Timer timerAutoSave;
        internal Stimulsoft.Controls.StiTabControl TabControl;
        internal Stimulsoft.Report.Design.Controls.StiContextMenuBarX ContextMenuBar;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem cmDesigner;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX cmPageContextMenu;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciPageNew;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciDashboardNew;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciFormNew;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciScreenNew;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciPageDuplicate;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciPageRename;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciPageDelete;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciPageViewQuery;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciPageMoveLeft;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciPageMoveRight;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciPageSetup;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciPageOpen;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciPageSave;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX ciShowCodeTab;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem cmQuickButtons;
        internal Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager DotNetBarManager;
        internal Stimulsoft.Controls.Win.DotNetBar.DockSite DockSiteBottom;
        internal Stimulsoft.Controls.Win.DotNetBar.DockSite DockSiteLeft;
        internal Stimulsoft.Controls.Win.DotNetBar.DockSite DockSiteRight;
        internal Stimulsoft.Controls.Win.DotNetBar.DockSite DockSiteBottomBars;
        internal Stimulsoft.Controls.Win.DotNetBar.DockSite DockSiteLeftBars;
        internal Stimulsoft.Controls.Win.DotNetBar.DockSite DockSiteRightBars;
        internal Stimulsoft.Controls.Win.DotNetBar.DockSite DockSiteTopBars;
        internal Stimulsoft.Controls.Win.DotNetBar.Bar MainMenu;
        internal Stimulsoft.Controls.Win.DotNetBar.DockSite DockSiteTop;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonItem1;
        internal Stimulsoft.Controls.Win.DotNetBar.Bar bar1;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem sbpUnit;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX tbCentimeters;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX tbHundredthsOfInch;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX tbInches;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX tbMillimeters;
        internal Stimulsoft.Controls.Win.DotNetBar.ExtendedButtonItem sbpReportChecker;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem sbpComponent;
        internal Stimulsoft.Controls.Win.DotNetBar.LabelItem sbpLocation;
        internal Stimulsoft.Controls.Win.DotNetBar.LabelItem labelItem1;
        internal Stimulsoft.Controls.Win.DotNetBar.ItemContainer icZoom;
        internal Stimulsoft.Controls.Win.DotNetBar.ItemContainer icPageViewMode;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biZoomPageWidth;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biZoomPageHeight;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biZoomOnePage;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biZoom100;
        internal Stimulsoft.Controls.Win.DotNetBar.SliderItem siZoom;
        internal Stimulsoft.Controls.Win.DotNetBar.LabelItem liSeparator2;
        internal Stimulsoft.Controls.Win.DotNetBar.LabelItem lbZoom;
        internal System.Windows.Forms.Timer timerZoomSlider;
        internal Stimulsoft.Controls.Win.DotNetBar.StyleManager StyleManager;
        internal Stimulsoft.Report.Design.Controls.StiSubscriptionPanel panelUpdateLicense;
        internal System.Windows.Forms.Button buttonUpdate;
        #endregion
    }
}
