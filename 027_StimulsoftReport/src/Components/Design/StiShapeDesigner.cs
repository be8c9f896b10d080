/*
 * Design hook for shapes: on first run it records an undo point named after the component, then
 * delegates to the in-place designer. That designer calls CreateEditorForm to get a shape editor
 * form for the component.
 */
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Report.Components.Design
{
    public class StiShapeDesigner : StiInplaceDesigner
    {
        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            // Saving before base.Design makes the state from before editing the one that undo
            // restores.
            if (FirstRun)
            {
                Designer.UndoRedoSave(component.LocalizedName, true);
            }

            return base.Design(component);
        }
        #endregion

        #region StiInplaceDesigner override
        protected override StiInplaceEditorForm CreateEditorForm(object component)
        {
            return new StiShapeEditorForm(component as StiShape);
        }
        #endregion

        #region StiComponentDesigner override
        public StiShapeDesigner(IStiDesignerBase designer) : 
            base(designer)
        {
        }
        #endregion
    }
}
