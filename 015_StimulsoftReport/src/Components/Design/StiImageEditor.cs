/*
 * Edits the image-related properties of a StiImage through a modal StiImageEditorForm. The form
 * opens on the tab that matches the name of the property being edited. After the dialog closes,
 * the editor reads that same property back from the image and returns it. The dialog result is not
 * consulted, so the returned value is whatever the image holds once the form is closed.
 */
#region Using directives

using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report;
using System;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	#region StiImageEditor
	public class StiImageEditor : System.Drawing.Design.UITypeEditor
	{
		#region UITypeEditor Override Method

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if(context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle (context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			StiImage image = context.Instance as StiImage;
			// Stays None when the property name is not one of the five that are handled.
			StiImageEditorForm.StartTab startTab = StiImageEditorForm.StartTab.None;
			if(context.PropertyDescriptor.Name == "Image")startTab = StiImageEditorForm.StartTab.Image;
			else if(context.PropertyDescriptor.Name == "DataColumn")startTab = StiImageEditorForm.StartTab.DataColumn;
			else if(context.PropertyDescriptor.Name == "ImageData")startTab = StiImageEditorForm.StartTab.ImageData;
			else if(context.PropertyDescriptor.Name == "ImageURL")startTab = StiImageEditorForm.StartTab.ImageURL;
			else if(context.PropertyDescriptor.Name == "File")startTab = StiImageEditorForm.StartTab.File;

			using (StiImageEditorForm imageForm = new StiImageEditorForm(image, startTab))
			{
				imageForm.ShowDialog();
				
                if (context.PropertyDescriptor.Name == "Image")return image.Image;
                else if (context.PropertyDescriptor.Name == "DataColumn")return image.DataColumn;
                else if (context.PropertyDescriptor.Name == "ImageData")return image.ImageData;
                else if (context.PropertyDescriptor.Name == "ImageURL")return image.ImageURL;
				// Reached for "File" and also for any property name not matched above.
				return image.File;
			}
		}

		#endregion
	}
	#endregion
}
