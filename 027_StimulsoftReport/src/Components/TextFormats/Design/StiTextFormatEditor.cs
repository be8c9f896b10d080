/*
 * Lets a property grid edit the TextFormat of any IStiTextFormat object with the text-format
 * dialog. Unlike the element editors, this one hands the dialog the object itself, so edits land
 * on it directly. A snapshot taken before the dialog opens is put back on cancel. Accepted formats
 * are cloned onto every selected object.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.TextFormats.Design
{
	public class StiTextFormatEditor : UITypeEditor
	{
		#region Methods.Editor
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if ((context != null) && (context.Instance != null))
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle(context);
		}

		public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
		{
			Array array = context.Instance as Array;
            IStiTextFormat page = array != null ? array.GetValue(0) as IStiTextFormat : context.Instance as IStiTextFormat;
            var oldFormat = page?.TextFormat.Clone() as StiFormatService;

            if (page != null)
			{
				StiDesignerControl designer = null;

				// Only a report component can reach a designer; any other format holder opens the
				// dialog with no designer.
				if (page is StiComponent)
				{
					StiComponent component = page as StiComponent;
					designer = component.Report.Designer.DesignerControl as StiDesignerControl;
				}

				using (StiTextFormatEditorForm editor = new StiTextFormatEditorForm(page, designer))
				{
					if (designer != null)
						designer.AddOwnedForm(editor);
					else
					{
						// Without a designer, the dialog is owned by the last entry in
						// Application.OpenForms.
						var form = Application.OpenForms.Cast<Form>().Last();
						form?.AddOwnedForm(editor);
					}

					// Any result other than Cancel counts as acceptance, and no designer redraw
					// follows.
					if (editor.ShowDialog() == DialogResult.Cancel)
					{
						page.TextFormat = oldFormat;
						return value;
					}
                }

                if (array != null)
                {
                    foreach (StiComponent item in array)
                    {
                        ((IStiTextFormat)item).TextFormat = page.TextFormat.Clone() as StiFormatService;
                    }
                }

                return value;
            }
			return null;
		}
		#endregion
	}
}
