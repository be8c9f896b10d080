using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Designer of StiTabPage. A page fills its StiTabControl, so it cannot be moved or sized by
    /// hand, and it can only be dropped onto a StiTabControl.
    /// </summary>
    internal class StiTabPageDesigner : ParentControlDesigner
    {
        private StiTabPage tabPage;

        public override SelectionRules SelectionRules
        {
            get
            {
                return SelectionRules.None;
            }
        }

        public override bool CanBeParentedTo(IDesigner parentDesigner)
        {
            return parentDesigner.Component is StiTabControl;
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            this.tabPage = component as StiTabPage;
        }

        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            if (tabPage == null)
                return;

            // Dashed outline inset 2 px on every side, so the page's extent is visible at design
            // time.
            using (Pen p = new Pen(SystemColors.ControlDark))
            {
                p.DashStyle = DashStyle.Dash;
                pe.Graphics.DrawRectangle(p, 2, 2, tabPage.Width - 5, tabPage.Height - 5);
            }
        }
    }
}
