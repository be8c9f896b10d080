/*
 * Opens the component designer registered for a dashboard element's type and returns the edited
 * property's value as it is after the designer has run. When several objects are selected, the
 * grid passes an array and only the first element is edited.
 */
namespace Stimulsoft.Dashboard.Design.Components
{
    #region System.ComponentModel

    using System;
    using System.Drawing.Design;
    using System.ComponentModel;

    #endregion

    public class StiElementEditor : UITypeEditor
    {
        #region UITypeEditor

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return context == null || context.Instance == null ? base.GetEditStyle(context) : UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // The instance is either a single element or an array of selected objects, and a
            // non-empty array overrides the single-element cast.
            var arr = context.Instance as Array;
            var element = context.Instance as Stimulsoft.Report.Dashboard.IStiElement;
            if (arr != null && arr.GetLength(0) > 0)
            {
                element = arr.GetValue(0) as Stimulsoft.Report.Dashboard.IStiElement;
            }

            if (element == null)
            {
                // Null is returned when the instance is neither an element nor an array whose
                // first item is one.
                return null;
            }

            // The designer is looked up from the element's report designer and its runtime type,
            // so each element kind gets its own designer.
            var designer = Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(element.Report.Designer, element.GetType());
            designer.Design(element as Stimulsoft.Report.Components.StiComponent);
            // Reading the property back through its descriptor returns whatever value the designer
            // left on the element.
            return context.PropertyDescriptor.GetValue(element);
        }

        #endregion
    }
}
