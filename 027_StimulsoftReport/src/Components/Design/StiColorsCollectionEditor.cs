/*
 * Property-grid editor for a Color array that edits a copy in a modal colors form. The form is
 * owned by the last open application form. On OK it returns a clone of the edited colors; on any
 * other result it returns the original value.
 */
using Stimulsoft.Base.Localization;
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Stimulsoft.Report.Components.Design
{
    public class StiColorsCollectionEditor : System.Drawing.Design.UITypeEditor
    {
        #region Methods
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null) return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var curArray = value as Color[];
            // Values that are not a Color array are returned untouched and no dialog is shown.
            if (curArray == null) return value;

            using (StiColorsEditorForm form = new StiColorsEditorForm(curArray))
            {
                Form curForm = Application.OpenForms.Cast<Form>().Last();
                curForm?.AddOwnedForm(form);

                if (form.ShowDialog() == DialogResult.OK)
                    return form.Colors.Clone();

            }
            // Any non-OK result gives back the original value, so nothing changes.
            return value;
        }
        #endregion
    }
}
