using Stimulsoft.Report;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// The ribbon's refresh after the selection or report changed, and the code tab's state.
    /// </summary>
    public sealed partial class StiRibbonMenuControl
    {
        /// <summary>
        /// Refreshes the selected tab at once; the others are marked and refresh when next opened.
        /// </summary>
        internal void Refresh()
        {
            if (this.designerControl.IsDisposed) return;

            this.RefreshOnlyRibbonDesign();

            if (this.tabDesignPage.IsSelected)
                this.RefreshRibbonPage();
            else
                this.updateRibbonTabPage = true;

            if (this.ribbonPageLayout != null)
            {
                if (this.tabDesignLayout.IsSelected)
                    this.ribbonPageLayout.RefreshRibbonLayout();
                else
                    this.updateRibbonTabLayout = true;
            }
        }

        /// <summary>
        /// The code tab (the builder's page button) is shown as the designer options' ShowCodeTab setting asks,
        /// as the builder shows it when it builds the report.
        /// </summary>
        internal void UpdateCodePageState()
        {
            this.designerControl.Builder.UpdateCodePageState(StiSettings.GetBool("StiDesignerOptions", "ShowCodeTab", false));
        }
    }
}
