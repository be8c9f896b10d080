/*
 * Opens the editor for a text component when the designer asks and reports OK or Cancel. In page
 * designer mode it edits the Text expression through the text expression dialog and writes it
 * back. Otherwise it shows the system text editor form, owned by the designer when one is present.
 */
#region Using directives

using System.Windows.Forms;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

#endregion

namespace Stimulsoft.Report.Components.Design
{
    public class StiTextDesigner : StiComponentDesigner
    {
        #region Methods.Design
        public override DialogResult Design(StiComponent component)
        {
            var text = component as StiText;
            if (component.Report.IsPageDesigner)
            {
                // A null expression value is edited as an empty string, so the dialog always
                // receives text.
                var expFiled = text.Text.Value ?? string.Empty;

                var result = StiTextEditor.EditTextExpression(component.Report, ref expFiled, StiExpressionTip.Text, false, null, null);

                if (result)
                {
                    text.Text.Value = expFiled;
                    // Clears the Excel value after the text is written back. This runs only when the
                    // editor returns true.
                    text.ExcelDataValue = null;
                }

                // Maps the boolean editor result to the DialogResult the caller expects.
                return result ? DialogResult.OK : DialogResult.Cancel;
            }
            else
            {
                using (var formState = new StiSystemTextEditorForm(component.Report, text, FirstRun))
                {
                    component.Report?.Designer?.AddOwnedForm(formState);

                    return formState.ShowDialog();
                }
            }
        }
        #endregion

        public StiTextDesigner(IStiDesignerBase designer):base (designer)
		{
		}
	}
}
