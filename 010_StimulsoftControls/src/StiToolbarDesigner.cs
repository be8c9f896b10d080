/*
 * Gives the toolbar design-time support as a parent designer, so children can be placed inside it,
 * and offers two verbs that add a tool button or a separator. Each verb creates the button through
 * the designer host inside a transaction, docks it left and puts it at child index 0, which is the
 * rightmost spot on the toolbar. The designer grid is not drawn.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Stimulsoft.Controls
{
    internal class StiToolBarDesigner : ParentControlDesigner
    {
        #region Fields
        private DesignerVerb addToolButton;
        private DesignerVerb addSeparator;
        private StiToolBar toolBar;
        #endregion

        #region Methods.Override
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // Cached so the verb handlers can add children directly.
            toolBar = (StiToolBar)Control;
        }
        #endregion

        #region Handlers
        private void OnAddToolButton(object sender, EventArgs e)
        {
            //Create a DesignerTransaction to encapsulate the changes you make:
            var host = (IDesignerHost)GetService(typeof(IDesignerHost));
            // The transaction groups creation and insertion so the designer undoes them as one
            // step.
            var transaction = host.CreateTransaction("Add ToolButton");

            //Create a new object using its Type:
            var ctrl = (StiToolButton)host.CreateComponent(typeof(StiToolButton));
            ctrl.Dock = DockStyle.Left;
            toolBar.Controls.Add(ctrl);
            // Index 0 places the new button after the existing ones, at the right end.
            toolBar.Controls.SetChildIndex(ctrl, 0);
            transaction.Commit();
        }

        private void OnAddSeparator(object sender, EventArgs e)
        {
            //Create a DesignerTransaction to encapsulate the changes you make:
            var host = (IDesignerHost)GetService(typeof(IDesignerHost));
            var transaction = host.CreateTransaction("Add Separator");

            //Create a new object using its Type:
            var ctrl = (StiToolButton)host.CreateComponent(typeof(StiToolButton));
            ctrl.Dock = DockStyle.Left;
            ctrl.Style = StiToolBarButtonStyle.Separator;
            // A fixed 8-pixel width that is not passed through StiScaleUI.
            ctrl.Width = 8;
            toolBar.Controls.Add(ctrl);
            toolBar.Controls.SetChildIndex(ctrl, 0);
            transaction.Commit();
        }
        #endregion

        #region Properties.Override
        public override DesignerVerbCollection Verbs
        {
            get
            {
                // A new collection is built on each read from the two verbs created in the
                // constructor.
                var verbCollection = new DesignerVerbCollection
                { 
                    addToolButton,
                    addSeparator 
                };
                return verbCollection;
            }
        }

        protected override bool DrawGrid
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Constructor
        public StiToolBarDesigner()
        {
            addToolButton = new DesignerVerb("Add ToolButton", OnAddToolButton);
            addSeparator = new DesignerVerb("Add Separator", OnAddSeparator);
        }
        #endregion
    }
}
