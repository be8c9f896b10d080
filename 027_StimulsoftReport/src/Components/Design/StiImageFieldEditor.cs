/*
 * A property-grid editor for image components. It paints a data-column marker for the DataColumn
 * property and opens the image editor dialog modally on the tab that matches the edited property.
 * After the dialog closes, it reads the matching value back from the component so the grid stores
 * it. EditValue maps each property name first to a start tab and then to a returned member, so the
 * two chains must stay in step.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.Design
{
    public class StiImageFieldEditor : StiTextExpressionEditor
    {
        #region Methods
        public override void PaintValue(PaintValueEventArgs e)
        {
            // DataColumn values get the shared marker from StiDataColumnEditor; every other
            // property falls through to the base expression painting.
            if (e.Context.PropertyDescriptor.Name == "DataColumn")
            {
                StiDataColumnEditor.PaintDataColumnMarker(e);
                return;
            }

            base.PaintValue(e);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid offer a button that calls EditValue; with no instance the base
            // class decides.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            StiImage image = context.Instance as StiImage;
            // A property name not matched below leaves the start tab as None.
            StiImageEditorForm.StartTab startTab = StiImageEditorForm.StartTab.None;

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


            using (var form = new StiImageEditorForm(image, startTab))
            {
                // Each link is null-checked, so a component with no designer still gets a plain
                // dialog that is not owned by a designer window.
                image?.Report?.Designer?.DesignerControl?.AddOwnedForm(form);
                form.ShowDialog();

                // The value is read back whatever the dialog result, so the grid gets whatever the
                // form left on the image; any unmatched name falls through to File.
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
        #endregion Methods
    }
}
