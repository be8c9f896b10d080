/*
 * Supplies an in-place designer whose editor form is a math formula editor window, owned by the
 * hosting designer control's root window.
 */
using System.Windows;

using ObtaFen.Components;
using ObtaFen.Designer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Forms;

namespace ObtaFen
{
    public class StiCloudMathFormulaDesigner : StiWpfInplaceDesigner
    {
        #region Methods.Override
        protected override StiWpfInplaceEditorWindow CreateEditorForm(object component)
        {
            // The as cast passes null when component is not a StiMathFormula, whereas the Designer
            // cast throws instead.
            return new StiMathFormulaEditorWindow((StiDesignerControl)Designer, component as StiMathFormula)
            {
                Owner = ((StiDesignerControl)Designer).Parameters.GetRootWindow()
            };
        }
        #endregion

        public StiCloudMathFormulaDesigner(StiDesignerControl designer) : base(designer)
        {
        }
    }
}
