/*
 * Edits a StiPdfDigitalSignatureElement in place. Design records an undo point on the first run,
 * then defers to StiInplaceDesigner, and CreateEditorForm supplies the editor window.
 */
using System.ComponentModel;

using System.Windows.Forms;

using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components.TextFormats;

using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Components;

namespace Stimulsoft.Report.Components.Design
{
    public class StiPdfDigitalSignatureElementDesigner : StiInplaceDesigner
    {
        #region Methods.override        
        public override DialogResult Design(StiComponent component)
        {
            // The undo state is saved before the base designer changes anything, and only when
            // FirstRun is set.
            if (this.FirstRun)
                this.Designer.UndoRedoSave(component.LocalizedName, true);

            return base.Design(component);
        }
        
        protected override StiInplaceEditorForm CreateEditorForm(object component)
        {
            // A component of another type is passed on as null.
            return new StiPdfDigitalSignatureElementEditorForm(component as StiPdfDigitalSignatureElement);
        }
        #endregion

        public StiPdfDigitalSignatureElementDesigner(IStiDesignerBase designer) :
            base(designer)
        { }
	}
}
