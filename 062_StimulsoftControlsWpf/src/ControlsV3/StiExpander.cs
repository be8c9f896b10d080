/*
 * A sealed themed expander that fetches the ExpandSite part as an ExpanderDecorator after base
 * template application and updates its height. A template without that part leaves decarator null,
 * so UpdateHeight does nothing.
 */
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public sealed class StiExpander : System.Windows.Controls.Expander, IStiWpfV3Control
    {
        #region Fields
        private ExpanderDecorator decarator;
        #endregion

        public StiExpander()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiExpander;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.decarator = this.GetTemplateChild("ExpandSite") as ExpanderDecorator;

            this.UpdateHeight();
        }

        #region Height
        public void UpdateHeight()
        {
            this.decarator?.UpdateHeight(true);
        }
        #endregion
    }
}
