/*
 * Edits an image component's source properties. It opens one modal image dialog on the tab that
 * matches the edited property, then reads the result back from the component itself rather than
 * from the dialog. The property name chooses both the start tab and the member that is returned,
 * so the two chains of name checks must stay in step.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.Components.Design
{
    public class StiImageExpressionEditor : StiExpressionEditor
    {
        #region Methods.override
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var image = context.Instance as StiImage;

            // Any property name outside the five listed keeps StartTab.None.
            var startTab = StiImageEditorForm.StartTab.None;
            if (context.PropertyDescriptor.Name == "Image")
                startTab = StiImageEditorForm.StartTab.Image;
            else if (context.PropertyDescriptor.Name == "DataColumn")
                startTab = StiImageEditorForm.StartTab.DataColumn;
            else if (context.PropertyDescriptor.Name == "Expression") 
                startTab = StiImageEditorForm.StartTab.ImageData;
            else if (context.PropertyDescriptor.Name == "ImageURL")
                startTab = StiImageEditorForm.StartTab.ImageURL;
            else if (context.PropertyDescriptor.Name == "File")
                startTab = StiImageEditorForm.StartTab.File;

            using (var editor = new StiImageEditorForm(image, startTab))
            {
                // Registering the dialog as owned by the designer control ties it to that window;
                // if any link in the chain is null, this step is skipped.
                image?.Report?.Designer?.DesignerControl?.AddOwnedForm(editor);
                editor.ShowDialog();

                // The dialog result is not checked, so the component's current value is returned
                // whichever button closed it. Any name other than the four listed here falls
                // through to File.
                if (context.PropertyDescriptor.Name == "Image")
                    return image.TakeGdiImage();
                else if (context.PropertyDescriptor.Name == "DataColumn")
                    return image.DataColumn;
                else if (context.PropertyDescriptor.Name == "Expression")
                    return image.ImageData;
                else if (context.PropertyDescriptor.Name == "ImageURL")
                    return image.ImageURL;
                else
                    return image.File;
            }
        }
        #endregion
    }
}
