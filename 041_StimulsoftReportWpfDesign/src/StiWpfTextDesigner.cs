/*
 * Edits a text component's expression in one of two ways. In a page designer report the raw
 * expression is edited through StiWpfTextEditor.EditText and written straight back; otherwise
 * StiWpfTextEditor.EditSystemText edits the component itself. Either way a true result gives OK
 * and false gives Cancel.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign.Designer;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfTextDesigner : StiWpfComponentDesigner
    {
		public override DialogResult Design(StiComponent component)
		{
            if (component.Report.IsPageDesigner)
            {
                // The cast throws InvalidCastException for non-StiText components on this path.
                var exp = ((StiText)component).Text.Value;
                // Null becomes an empty string so the editor always receives a string through ref.
                if (exp == null) exp = string.Empty;

                // The expression is written back and ExcelDataValue reset to null whether the
                // editor returns true or false.
                var result = StiWpfTextEditor.EditText(component.Report, ref exp, StiCodeEditorMode.EditorExpression, null, true, null);
                ((StiText)component).Text.Value = exp;
                ((StiText)component).ExcelDataValue = null;

                if (!result)
			        return DialogResult.Cancel;
		        return DialogResult.OK;
            }
            
            // This path uses an as-cast, so a non-StiText component reaches the editor as null.
            var systemResult = StiWpfTextEditor.EditSystemText(component.Report, component as StiText, StiCodeEditorMode.EditorExpression);
            if (!systemResult)
		        return DialogResult.Cancel;
		    return DialogResult.OK;
		}

        #region Constructors

        public StiWpfTextDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion

    }
}
