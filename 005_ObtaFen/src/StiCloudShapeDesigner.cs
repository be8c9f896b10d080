using System.Windows.Forms;
using ObtaFen.Components;
using ObtaFen.Designer;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the shape in the report template.
    /// </summary>
    public class StiCloudShapeDesigner : StiWpfInplaceDesigner
    {
        /// <summary>
        /// Builds the in-place shape editor; a component that is not a StiShape reaches the window
        /// as null.
        /// </summary>
        protected override Designer.StiWpfInplaceEditorWindow CreateEditorForm(object component)
        {
            var form = new StiShapeEditorWindow((StiDesignerControl)this.Designer, component as Stimulsoft.Report.Components.StiShape);
            form.Owner = ((StiDesignerControl)this.Designer).Parameters.GetRootWindow();
            return form;
        }


        /// <summary>
        /// Creates a new instance of the StiCloudShapeDesigner class.
        /// </summary>
        public StiCloudShapeDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
