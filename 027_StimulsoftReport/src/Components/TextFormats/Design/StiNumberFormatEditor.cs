/*
 * Supplies a modal property-grid editor for the number format of a report object or a
 * multi-selection of them. EditValue edits the first selected object, keeping a clone of its value
 * format first. It shows the text format dialog, owned by the designer control or by the last open
 * form. On Cancel the clone is put back. Otherwise each selected component receives its own clone
 * of the edited format.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report.Components.TextFormats.Design
{
	public class StiNumberFormatEditor : UITypeEditor
	{
		/// <summary>
		/// The dialog style is used only when the grid supplies an instance to edit; otherwise the
		/// base style applies.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle(context);
		}
					

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A multi-selection arrives as an array; only its first element goes through the
            // dialog.
            var contextArray = context.Instance as Array;
            var numberFormat = contextArray != null
                ? contextArray.GetValue(0) as IStiNumberFormat
                : context.Instance as IStiNumberFormat;

            // This snapshot is taken before the dialog so that Cancel can undo changes made to the
            // format.
            var cloneValueFormat = (numberFormat?.ValueFormat as StiService)?.Clone() as StiFormatService;

            if (numberFormat != null)
            {
                StiDesignerControl designerControl = null;
                if (numberFormat is StiComponent)
                {
                    var component = numberFormat as StiComponent;
                    designerControl = component.Report.Designer.DesignerControl as StiDesignerControl;
                }

                using (StiTextFormatEditorForm editor = new StiTextFormatEditorForm(numberFormat, designerControl))
                {
                    if (designerControl != null)
                    {
                        designerControl.AddOwnedForm(editor);
                    }
                    else
                    {
                        var lastForm = Application.OpenForms.Cast<Form>().Last();
                        if (lastForm != null)
                            lastForm.AddOwnedForm(editor);
                    }

                    // On Cancel the saved clone is restored and the incoming value is returned
                    // untouched.
                    if (editor.ShowDialog() == DialogResult.Cancel)
                    {
                        numberFormat.ValueFormat = cloneValueFormat;
                        return value;
                    }
                }

                if (contextArray != null)
                {
                    // Giving each component a separate clone keeps the selected components from
                    // sharing one format instance.
                    foreach (StiComponent comp in contextArray)
                    {
                        (comp as IStiNumberFormat).ValueFormat = (numberFormat.ValueFormat as StiService).Clone() as StiFormatService;
                    }
                }
                // The edit is applied directly to the ValueFormat properties, so the passed value
                // is returned as is.
                return value;
            }
            return null;
        }
    }
}
