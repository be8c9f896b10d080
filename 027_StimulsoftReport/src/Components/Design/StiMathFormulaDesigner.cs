/*
 * Supplies the in-place editor for math formula components. The base designer calls
 * CreateEditorForm to get the form, which edits the component as a StiMathFormula.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Report.Components.Design
{
    public class StiMathFormulaDesigner : StiInplaceDesigner
    {
        #region Methods.override
        protected override StiInplaceEditorForm CreateEditorForm(object component)
        {
            // A component of another type reaches the form as null through the as-cast.
            return new StiMathFormulaEditorForm(component as StiMathFormula);
        }
        #endregion Methods.override

        public StiMathFormulaDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
