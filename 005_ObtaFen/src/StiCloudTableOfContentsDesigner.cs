using System.Windows.Forms;
using ObtaFen.Components;
using ObtaFen.Designer;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the table of contents in the report template.
    /// </summary>
    public class StiCloudTableOfContentsDesigner : StiWpfInplaceDesigner
    {
        /// <summary>
        /// Builds the in-place editor for a table of contents, owned by the root window.
        /// </summary>
        protected override Designer.StiWpfInplaceEditorWindow CreateEditorForm(object component)
        {
            var editForm = new StiCloudTableOfContentsEditorWindow(component as StiTableOfContents);
            editForm.Owner = ((StiDesignerControl)this.Designer).Parameters.GetRootWindow();

            return editForm;
        }

        /// <summary>
        /// Always lets the editor window be centred.
        /// </summary>
        public override bool IsAllowCenterWindow(object component)
        {
            return true;
        }


        /// <summary>
        /// Creates a new instance of the StiCloudTableOfContentsDesigner class.
        /// </summary>
        public StiCloudTableOfContentsDesigner(Stimulsoft.Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
