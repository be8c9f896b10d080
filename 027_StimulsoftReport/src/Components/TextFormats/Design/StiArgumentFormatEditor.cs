/*
 * Property-grid editor that changes a chart element's argument format through a modal text-format
 * dialog. The grid supplies either a single chart element or an array of them when several are
 * selected, and the first element drives the dialog. A clone of the current format is kept before
 * the dialog opens, so cancelling can put it back. On OK the new format is set on that element,
 * the designer is refreshed and redrawn, and every element in the array gets its own copy.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Components.TextFormats.Design
{
    public class StiArgumentFormatEditor : UITypeEditor
    {
        #region Events
        /// <summary>
        /// Modal only when the grid supplies an instance to edit; without one the base style is
        /// used.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.Modal;
            }

            return base.GetEditStyle(context);
        }
        #endregion

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Array array = context.Instance as Array;
            // A multi-selection arrives as an array, and only its item at index 0 is read here.
            IStiChartElement chartElement = array != null ? array.GetValue(0) as IStiChartElement : context.Instance as IStiChartElement;
            StiFormatService argumentFormat = chartElement.ArgumentFormat.Clone() as StiFormatService;

            if (chartElement != null)
            {
                StiText text = new StiText();
                // The dialog edits a throwaway text component, so the format is copied into it and
                // reaches the chart only on OK.
                text.TextFormat = argumentFormat.Clone() as StiFormatService;

                var designerControl = chartElement.Report.Designer.DesignerControl as Stimulsoft.Report.Design.StiDesignerControl;

                using (StiTextFormatEditorForm form = new StiTextFormatEditorForm(text, designerControl))
                {
                    if (designerControl != null)
                        designerControl.AddOwnedForm(form);

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        chartElement.ArgumentFormat = text.TextFormat;
                        if (designerControl != null)
                            designerControl.Refresh();

                        if (designerControl != null)
                            designerControl.Builder.Redraw();

                        if (array != null)
                        {
                            foreach (IStiChartElement ce in array)
                            {
                                // Each selected element gets a separate clone rather than one
                                // shared format object.
                                ce.ArgumentFormat = chartElement.ArgumentFormat.Clone() as StiFormatService;
                            }
                        }

                        // The format was assigned directly, so the incoming value is handed back
                        // unchanged.
                        return value;
                    }
                    else
                    {
                        chartElement.ArgumentFormat = argumentFormat;
                        return value;
                    }
                }
            }
            return null;
        }
    }
}
