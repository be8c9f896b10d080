/*
 * Provides the in-place designer for a table of contents component. When an editor is requested,
 * it saves an undo point on the first run and then opens a StiTableOfContentsEditorForm, and it
 * lets that window be centered.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Exceptions;
using Stimulsoft.Base.Drawing;

using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.Components.Design
{
    public class StiTableOfContentsDesigner : Stimulsoft.Report.Design.Inplace.StiInplaceDesigner
    {
        #region Methods.Virtual
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            #region Undo/Redo
            // The snapshot is saved before the editor opens, so the state before the edit can be
            // restored. The component must be a StiComponent, or the cast yields null.
            if (FirstRun) Designer.UndoRedoSave((component as Stimulsoft.Report.Components.StiComponent).LocalizedName, true);
            #endregion

            // A component that is not a StiTableOfContents is passed to the form as null.
            return new StiTableOfContentsEditorForm(component as Stimulsoft.Report.Components.StiTableOfContents);
        }

        public override bool IsAllowCenterWindow(object component)
        {
            // The argument is ignored, so centering is allowed for every component.
            return true;
        }
        #endregion

        public StiTableOfContentsDesigner(Stimulsoft.Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
