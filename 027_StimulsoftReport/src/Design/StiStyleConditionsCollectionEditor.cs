/*
 * Edits the conditions of one report style, or of several selected together, in a modal dialog.
 * The first selected style goes to the editor form, and after OK its conditions are copied to
 * every other selected style.
 */
namespace Stimulsoft.Report.Design
{
    public class StiStyleConditionsCollectionEditor : System.Drawing.Design.UITypeEditor
    {
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // Without a context instance there is no style to edit, so the base edit style is
            // kept.
            if (context == null || context.Instance == null)
                return base.GetEditStyle(context);
            
            return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            Stimulsoft.Report.StiBaseStyle baseStyle = null;
            System.Array baseStyles = null;
            // A multi-selection arrives as an array, and its first element is the style shown in
            // the form.
            if (context.Instance is System.Array)
            {
                baseStyles = context.Instance as System.Array;
                baseStyle = baseStyles.GetValue(0) as Stimulsoft.Report.StiBaseStyle;
            }
            else
            {
                baseStyle = context.Instance as Stimulsoft.Report.StiBaseStyle;
            }

            // The incoming value is returned untouched when the instance is not a style.
            if (baseStyle == null)
                return value;

            using (var form = new Stimulsoft.Report.Design.StiStyleConditionsEditorForm(baseStyle))
            {
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (baseStyles != null)
                    {
                        // Each style, the first included, is assigned a separate clone of the
                        // edited conditions.
                        foreach (Stimulsoft.Report.StiBaseStyle style in baseStyles)
                        {
                            ((Stimulsoft.Report.StiBaseStyle)style).Conditions = baseStyle.Conditions.Clone() as Stimulsoft.Report.StiStyleConditionsCollection;
                        }
                    }
                    else
                        return baseStyle.Conditions;
                }

                // This is reached whether or not OK was pressed, so the caller always gets the
                // first style's current conditions.
                return baseStyle.Conditions;
            }
        }
    }
}
