/*
 * A themed expander that finds the ExpandSite template part each time its template is applied and
 * has that part update its height. UpdateHeight is public, so callers can rerun it later.
 */
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public class PropertyGridExpanderV1 : System.Windows.Controls.Expander, IStiWpfV3Control
    {
        #region Fields
        private ExpanderDecorator decarator;
        #endregion

        public PropertyGridExpanderV1()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PropertyGridExpanderV1;
        }

        #region Methods.Overrides
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The as cast returns null when ExpandSite is absent or is not an ExpanderDecorator,
            // and the null-conditional call in UpdateHeight then skips the update.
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
