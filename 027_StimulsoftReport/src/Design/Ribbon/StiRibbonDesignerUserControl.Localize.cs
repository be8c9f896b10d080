using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Ribbon
{
    /// <summary>
    /// The captions of the ribbon's tabs and bars in the language of the designer, and its
    /// scaling; both run when the ribbon is laid out and LocalizeDesigner runs them again.
    /// </summary>
    public partial class StiRibbonDesignerUserControl
    {
        #region Methods
        public void Localize()
        {
            this.ribbonTabHome.Text = StiLocalization.Get("Toolbars", "TabHome");
            this.ribbonTabInsert.Text = StiLocalization.Get("Toolbars", "TabInsert");
            this.ribbonTabReport.Text = StiLocalization.Get("Report", "Report");
            this.ribbonTabPage.Text = StiLocalization.Get("Toolbars", "TabPage");
            this.ribbonTabLayout.Text = StiLocalization.Get("Toolbars", "TabLayout");

            this.ribbonBarClipboard.Text = StiLocalization.Get("Toolbars", "ToolbarClipboard");
            this.ribbonBarFont.Text = StiLocalization.Get("Toolbars", "ToolbarFont");
            this.ribbonBarAlignment.Text = StiLocalization.Get("Toolbars", "ToolbarAlignment");
            this.ribbonBarBorders.Text = StiLocalization.Get("Toolbars", "ToolbarBorders");
            this.ribbonBarTextFormat.Text = StiLocalization.Get("Toolbars", "ToolbarTextFormat");
            this.ribbonBarStyle.Text = StiLocalization.Get("Toolbars", "ToolbarStyle");
            this.ribbonBarArrange.Text = StiLocalization.Get("Toolbars", "ToolbarArrange");
            this.ribbonBarView.Text = StiLocalization.Get("Toolbars", "ToolbarView");
            this.ribbonBarReport.Text = StiLocalization.Get("Report", "Report");
            this.ribbonBarAssistant.Text = StiLocalization.Get("Toolbars", "ToolbarAssistant");

            LocalizeBarPageSetup();
            LocalizeBarWatermarkText();
            LocalizeBarViewOptions();
            LocalizeQuickBar();
        }

        /// <summary>
        /// The start button keeps its picture's padding at the scale of the screen.
        /// </summary>
        private void DoScaling()
        {
            InitScaledOfficeButton();
        }
        #endregion
    }
}
