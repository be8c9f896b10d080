using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Defines drawing for the StiWizardPage control in design mode.
    /// </summary>
    internal class StiWizardPageDesigner : ParentControlDesigner
    {
        private StiWizardPage tabPage;

        /// <summary>
        /// Gets the selection rules that indicate the movement capabilities of a component.
        /// </summary>
        public override SelectionRules SelectionRules
        {
            // Pages cannot be moved or resized by hand in the designer.
            get
            {
                return SelectionRules.None;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the specified parent component can be the parent of the component that this designer is managing.
        /// </summary>
        /// <returns>true if the specified parent component can be the parent of the component that this designer is managing; otherwise, false.</returns>
        public override bool CanBeParentedTo(IDesigner parentDesigner)
        {
            // A page can only be dropped onto a StiWizard.
            return parentDesigner.Component is StiWizard;
        }

        /// <summary>
        /// Initializes the designer with the specified component.
        /// </summary>
        /// <param name="component">The System.ComponentModel.IComponent to associate with the designer.</param>
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            this.tabPage = component as StiWizardPage;
        }

        /// <summary>
        /// Raises the System.Windows.Forms.Design.ControlDesigner.OnPaintAdornments(System.Windows.Forms.PaintEventArgs)
        /// event.
        /// </summary>
        /// <param name="pe">The <see cref="T:System.Windows.Forms.PaintEventArgs" /> that contains the event data.</param>
        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            // Nothing is drawn if the component was not a StiWizardPage.
            if (tabPage == null)
                return;

            using (Pen p = new Pen(SystemColors.ControlDark))
            {
                p.DashStyle = DashStyle.Dash;

                // Dashed outline inset 2 px on every side, so the page's extent is visible at
                // design time. A 100×80 page gets corners (2,2) and (97,77), leaving the last two
                // pixel columns and rows clear.
                pe.Graphics.DrawRectangle(
                    p,
                    2,
                    2,
                    tabPage.Width - 5,
                    tabPage.Height - 5
                    );
            }
        }
    }
}
