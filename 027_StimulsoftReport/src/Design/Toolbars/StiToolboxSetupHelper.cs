/*
 * Opens the components toolbox window for a designer in the given mode, closing any active
 * in-place editor before the new form is added as the editor. The form is shown owned by the
 * designer's parent form. Any exception is passed to StiExceptionProvider instead of reaching the
 * caller.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Toolbox;
using System;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Toolbars
{
    public static class StiToolboxSetupHelper
    {
        public static void Show(StiToolboxMode mode, StiDesignerControl designer)
        {
            try
            {
                if (StiInplaceDesigner.IsEditorActivated)
                {
                    StiInplaceDesigner.Close(true, null);
                }

                var form = new StiComponentsToolboxForm(mode, designer);
                // FindForm returns null when the designer is not hosted on a form, and the toolbox
                // is then shown without an owner.
                var mainForm = designer.FindForm();
                StiInplaceDesigner.AddEditor(form, null);
                form.Show(mainForm);
            }
            catch (Exception e)
            {
                StiExceptionProvider.Show(e, false, null);
            }
        }
    }
}
