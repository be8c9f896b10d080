using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dictionary;


namespace Stimulsoft.Report.Components.Design
{
    #region Designer

    /// <summary>
    /// Represents a class that provides a user interface for editing collections of conditions in a report designer.
    /// </summary>
    public class StiConditionsCollectionEditor : UITypeEditor
    {
        /// <summary>
        /// Gets the edit style for the collection of conditions.
        /// </summary>
        /// <param name="context">Context of the type</param>
        /// <returns>The edit style for the collection</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // A modal dialog is offered only when there is an instance to edit.
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }


        /// <summary>
        /// Edits the collection of conditions.
        /// </summary>
        /// <param name="context">Context of the type</param>
        /// <param name="provider">Service provider</param>
        /// <param name="value">Old values</param>
        /// <returns>New values</returns>
        public override object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            StiComponent component;
            Array array = null;

            // With several components selected, the instance is an array and its first element is
            // edited on behalf of all of them.
            if (context.Instance is Array)
            {
                array = context.Instance as Array;
                component = array.GetValue(0) as StiComponent;
            }
            else
            {
                component = context.Instance as StiComponent;
            }

            // When the instance is not a component, the value is returned unchanged and no dialog
            // is shown.
            if (component == null) return value;
            
            StiConditionsCollection collection = ((IStiConditions)component).Conditions;
            
            using (var form = new StiConditionsEditorForm(component.Report, 
                collection, component))
            {
                if (component.Report != null && component.Report.Designer != null)
                    component.Report.Designer.AddOwnedForm(form);

                // The rules are copied to the other selected components only when the dialog is
                // accepted and several were selected; a single component is edited in place by the
                // form.
                if (form.ShowDialog() == DialogResult.OK && array != null)
                {
                    StiConditionsCollection conditions = ((IStiConditions)component).Conditions;
                    foreach (StiComponent cont in array)
                    {
                        // Each component gets its own clone of the first component's rules, so
                        // later edits to one component do not change the others.
                        cont.Conditions = (StiConditionsCollection)conditions.Clone();
                    }
                }
                
                // The conditions are read again here rather than reusing the earlier reference,
                // since the form may have replaced the collection.
                return ((IStiConditions)component).Conditions;
            }
        }
    }
    #endregion
}
