/*
 * Base for designer quick buttons, sharing the designer control and current component; each
 * subclass supplies a localized Name and GetButtons, which returns the toggle button for a
 * component.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;

namespace ObtaFen.QuickButtons
{
    public abstract class StiWpfQuickButton
    {
        #region Fields
        protected StiQuickToggleButton button;
        protected StiDesignerControl designerControl;

        internal StiComponent component;
        #endregion

        #region Properties
        public abstract string Name { get; }
        #endregion

        #region Methods
        public abstract StiQuickToggleButton GetButtons(StiComponent comp);
        #endregion

        #region Constructor
        protected StiWpfQuickButton(StiDesignerControl designerControl)
        {
            this.designerControl = designerControl;
        }
        #endregion
    }
}
