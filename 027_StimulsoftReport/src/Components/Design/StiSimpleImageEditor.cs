/*
 * The declared property type drives each step. Bytes are turned into an image before the form
 * opens. On OK or Cancel the returned object has the same type the property declares, and a null
 * image on OK clears a byte property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// Modal editor for image properties typed either as Image or as byte[]; byte arrays are
    /// decoded for editing and re-encoded as PNG on OK.
    /// </summary>
    public class StiSimpleImageEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal style is requested only when an instance is being edited; otherwise the base
            // style applies.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var img = context.PropertyDescriptor.PropertyType == typeof(byte[])
                ? StiImageHelper.GetImageFromObject(value as byte[])
                : value as Image;

            // The using block disposes the form whichever branch returns.
            using (var form = new StiSimpleImageEditorForm(img))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (context.PropertyDescriptor.PropertyType == typeof(byte[]))
                    {
                        if (form.Image != null)
                        {
                            using (var stream = new MemoryStream())
                            {
                                // Every image saved into a byte property is written as PNG,
                                // whatever format the incoming bytes had.
                                form.Image.ConvertAndSave(stream, System.Drawing.Imaging.ImageFormat.Png);
                                return stream.ToArray();
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }

                    return form.Image;
                }
                else
                {
                    // On cancel a byte[] property keeps its bytes as they were.
                    if (context.PropertyDescriptor.PropertyType == typeof(byte[]))
                        return value;

                    // For an Image property, Cancel returns img, which is the incoming value cast
                    // to Image, or null if the value was not an Image.
                    return img;
                }
            }
        }
    }
}
