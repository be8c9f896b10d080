/*
 * An expander with the control theme applied. Each time its template is applied, it looks up the
 * ExpandSite part as an ExpanderDecorator and asks that part to update its height.
 */
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public class PropertyGridCategoryExpanderV1 : System.Windows.Controls.Expander, IStiWpfV3Control
    {
        #region Fields
        private ExpanderDecorator decarator;
        #endregion

        public PropertyGridCategoryExpanderV1()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PropertyGridCategoryExpanderV1;
        }

        #region Methods.Overrides
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing part, or one of another type, leaves decarator null, and UpdateHeight then
            // does nothing.
            this.decarator = this.GetTemplateChild("ExpandSite") as ExpanderDecorator;

            this.UpdateHeight();
        }
        #endregion

        #region Height
        public void UpdateHeight()
        {
            this.decarator?.UpdateHeight(true);
        }
        #endregion
    }
}
