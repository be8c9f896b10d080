#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Stimulsoft.Base.Drawing;

#endregion

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// Represents the class that allows you to perform the visual editing value of the images property.
    /// </summary>
    public class StiImageExpressionEditor : StiExpressionEditor
    {
        /// <summary>
        /// Gets a visual editor's style as a value of the UITypeEditorEditStyle enumeration.
        /// Indicates that the UITypeEditor.EditValue 
        /// method displays a modal dialog box when invoked. This style is typically used with a common dialog box.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
        /// <returns>A UITypeEditorEditStyle value that indicates the style of editor used by the EditValue method. 
        /// If the UITypeEditor does not support this method, then GetEditStyle will return UITypeEditorEditStyle.None.</returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            if ((context != null) && (context.Instance != null))
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by GetEditStyle. 
        /// Indicates that the UITypeEditor.EditValue 
        /// method displays a modal dialog box when invoked. This style is typically used with a common dialog box.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
        /// <param name="provider">An IServiceProvider that this editor can use to obtain services.</param>
        /// <param name="value">The object to edit.</param>
        /// <returns>The new value of the object. If the value of the object has not changed, 
        /// this should return the same object it was passed.</returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object Value)
        {
            // The edited component comes from context.Instance; the property name picks the editor
            // tab and which value is returned.
            StiImage image = context.Instance as StiImage;
            StiImageEditorForm.StartTab startTab = StiImageEditorForm.StartTab.None;

            if (context.PropertyDescriptor.Name == "Image") startTab = StiImageEditorForm.StartTab.Image;
            else if (context.PropertyDescriptor.Name == "DataColumn") startTab = StiImageEditorForm.StartTab.DataColumn;
            else if (context.PropertyDescriptor.Name == "ImageData") startTab = StiImageEditorForm.StartTab.ImageData;
            else if (context.PropertyDescriptor.Name == "ImageURL") startTab = StiImageEditorForm.StartTab.ImageURL;
            else if (context.PropertyDescriptor.Name == "File") startTab = StiImageEditorForm.StartTab.File;

            // The form edits the component directly, so the returned value is re-read from the
            // component after the dialog closes, whatever the result.
            using (StiImageEditorForm form = new StiImageEditorForm(image, startTab))
            {
                form.ShowDialog();

                // Any property name not listed above returns File, which matches the editor having
                // opened with StartTab.None.
                if (context.PropertyDescriptor.Name == "Image")
                    return image.Image;
                else if (context.PropertyDescriptor.Name == "DataColumn")
                    return image.DataColumn;
                else if (context.PropertyDescriptor.Name == "ImageData")
                    return image.ImageData;
                else if (context.PropertyDescriptor.Name == "ImageURL")
                    return image.ImageURL;
                else
                    return image.File;
            }
        }
    }
}
