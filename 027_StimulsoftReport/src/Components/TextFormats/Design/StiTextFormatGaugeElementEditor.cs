/*
 * Lets a property grid edit a gauge element's value format with the shared text-format dialog. The
 * current format is cloned twice: one copy is kept for cancel, and the other is put on a temporary
 * StiText that the dialog edits. On OK, that text's format becomes the gauge's ValueFormat and the
 * designer is refreshed and redrawn. On any other result, the kept copy is restored.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.TextFormats.Design
{
	public class StiTextFormatGaugeElementEditor : UITypeEditor
	{
		#region Methods.Editor
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if ((context != null) && (context.Instance != null))
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Array array = context.Instance as Array;
            IStiGaugeElement page = array != null ? array.GetValue(0) as IStiGaugeElement : context.Instance as IStiGaugeElement;
            var oldFormat = page?.ValueFormat.Clone() as StiFormatService;

            if (page != null)
			{
				StiDesignerControl designer = page.Report.Designer.DesignerControl as StiDesignerControl;
				StiText selectedText = new StiText();
				// The second clone keeps the dialog's edits apart from the copy held for cancel.
				selectedText.TextFormat = oldFormat.Clone() as StiFormatService;

				using (StiTextFormatEditorForm editor = new StiTextFormatEditorForm(selectedText, designer))
				{
					if (designer != null)
						designer.AddOwnedForm(editor);

					if (editor.ShowDialog() == DialogResult.OK)
					{
						page.ValueFormat = selectedText.TextFormat;

						if (designer != null)
						{
							designer.Refresh();
							designer.Builder.Redraw();
						}
					}
					else
                    {
                        page.ValueFormat = oldFormat;
						return value;
                    }
				}

                if (array != null)
                {
                    // Every selected gauge, the first one included, gets its own clone, so no two
                    // gauges share one format object.
                    foreach (IStiGaugeElement item in array)
                    {
                        item.ValueFormat = page.ValueFormat.Clone() as StiFormatService;
                    }
                }

                return value;
			}
			return null;
		}
		#endregion
	}
}
