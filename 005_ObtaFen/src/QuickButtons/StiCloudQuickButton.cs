using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.QuickButtons
{
    /// <summary>
    /// A quick button that the page view shows at the corner of the selected component (the band,
    /// text, data source, relation… buttons): its name and the toggle button that opens its editor.
    /// </summary>
    public abstract class StiCloudQuickButton
    {
        #region Fields
        protected StiDesignerControl designerControl;

        /// <summary>The component the button acts on (set on each GetButtons).</summary>
        protected StiComponent component;

        /// <summary>The button, made once and reused.</summary>
        protected RibbonCategoryQuickToggleButton button;
        #endregion

        #region Properties
        public abstract string Name { get; }
        #endregion

        #region Methods
        public abstract RibbonCategoryQuickToggleButton GetButtons(StiComponent comp);
        #endregion

        protected StiCloudQuickButton(StiDesignerControl designerControl)
        {
            this.designerControl = designerControl;
        }
    }
}
