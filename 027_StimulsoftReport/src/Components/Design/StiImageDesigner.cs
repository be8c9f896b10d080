/*
 * Two editors open the same image editing dialog. StiImageDesigner shows it for a single image
 * component. StiImageEditor shows it from a property grid and picks the starting tab from the
 * edited property's name. When the grid passes an array of selected components, it edits the first
 * element and copies the result into every element.
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.Design
{
    public class StiImageDesigner : StiComponentDesigner
    {
        #region Methods.Override
        /// <summary>
        /// Invokes the designer of this component.
        /// </summary>
        public override DialogResult Design(StiComponent component)
        {
            var image = component as StiImage;
            using (var designForm = new StiImageEditorForm(image))
            {
                component.Report.Designer.AddOwnedForm(designForm);
                // Reports the way the dialog was closed.
                return designForm.ShowDialog();
            }
        }
        #endregion

        public StiImageDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }

    public class StiImageEditor : System.Drawing.Design.UITypeEditor
    {
        #region Methods.Override
        /// <summary>
        /// Modal is reported only when the grid has an instance to edit. Otherwise the base
        /// behaviour applies, which for UITypeEditor means no editor button.
        /// </summary>
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        /// <summary>
        /// The property name decides both the opening tab and which property is copied back after
        /// the dialog closes.
        /// </summary>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // With multiple selection the instance is an array, so the cast to StiImage on the
            // next line yields null and the image is taken from the array below.
            var colorArray = context.Instance as System.Array;
            var image = context.Instance as StiImage;

            // Names not listed here leave the tab as None. For example, editing "ImageURL" opens
            // the URL tab.
            var startTab = StiImageEditorForm.StartTab.None;
            if (context.PropertyDescriptor.Name == "Image")
                startTab = StiImageEditorForm.StartTab.Image;

            else if (context.PropertyDescriptor.Name == "DataColumn")
                startTab = StiImageEditorForm.StartTab.DataColumn;

            else if (context.PropertyDescriptor.Name == "ImageData")
                startTab = StiImageEditorForm.StartTab.ImageData;

            else if (context.PropertyDescriptor.Name == "ImageURL")
                startTab = StiImageEditorForm.StartTab.ImageURL;

            else if (context.PropertyDescriptor.Name == "File")
                startTab = StiImageEditorForm.StartTab.File;

            // The first selected element becomes the template the dialog edits. An empty array
            // leaves image null.
            if (colorArray != null && colorArray.GetLength(0) > 0)
                image = colorArray.GetValue(0) as StiImage;

            using (var designForm = new StiImageEditorForm(image, startTab))
            {
                if (image.Report.Designer != null && image.Report.Designer.DesignerControl != null)
                    image.Report.Designer.DesignerControl.AddOwnedForm(designForm);

                // The dialog result is not checked, so the copy step below runs however the dialog
                // closes.
                designForm.ShowDialog();

                // For example, with three images selected and "DataColumn" edited, element 0 is
                // changed in the dialog, and the loop then writes its string into elements 0, 1
                // and 2.
                if (context.PropertyDescriptor.Name == "Image")
                {
                    if (colorArray != null)
                    {
                        for (int index = 0; index < colorArray.GetLength(0); index++)
                        {
                            var changedImage = colorArray.GetValue(index) as StiImage;
                            // The bitmap is pushed into each element through PutImage instead of
                            // through the returned value.
                            changedImage.PutImage(image.TakeImage());
                        }
                    }

                    // The grid receives the null image marker, not the edited picture.
                    return Report.Components.StiNullImage.Null;
                }
                else if (context.PropertyDescriptor.Name == "DataColumn")
                {
                    if (colorArray != null)
                    {
                        for (int index = 0; index < colorArray.GetLength(0); index++)
                        {
                            var changedImage = colorArray.GetValue(index) as StiImage;
                            changedImage.DataColumn = image.DataColumn.Clone() as string;
                        }
                    }

                    return image.DataColumn;
                }
                else if (context.PropertyDescriptor.Name == "ImageData")
                {
                    if (colorArray != null)
                    {
                        for (int index = 0; index < colorArray.GetLength(0); index++)
                        {
                            var changedImage = colorArray.GetValue(index) as StiImage;
                            changedImage.ImageData.Value = image.ImageData.Value.Clone() as string;
                        }
                    }

                    return image.ImageData;
                }
                else if (context.PropertyDescriptor.Name == "ImageURL")
                {
                    if (colorArray != null)
                    {
                        for (int index = 0; index < colorArray.GetLength(0); index++)
                        {
                            var changedImage = colorArray.GetValue(index) as StiImage;
                            changedImage.ImageURL.Value = image.ImageURL.Value.Clone() as string;
                        }
                    }

                    return image.ImageURL;
                }
                else
                {
                    if (colorArray != null)
                    {
                        for (int index = 0; index < colorArray.GetLength(0); index++)
                        {
                            var changedImage = colorArray.GetValue(index) as StiImage;
                            changedImage.File = image.File.Clone() as string;
                        }
                    }

                    return image.File;
                }
            }
        }
        #endregion
    }
}
