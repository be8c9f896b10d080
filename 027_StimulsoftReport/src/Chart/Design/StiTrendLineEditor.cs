/*
 * Drop-down property editor that picks a chart series trend line type. EditValue keeps the edited
 * series and the editor service in fields, lists each registered trend line service in a ListBox,
 * and shows that list as a drop-down. Choosing an item runs listBox_SelectedIndexChanged, which
 * needs both fields, so it only works after EditValue has set them.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Base.Services;
using Stimulsoft.Report;

#endregion

namespace Stimulsoft.Report.Chart.Design
{
    public class StiTrendLineEditor : UITypeEditor
    {
        #region Methods
        /// <summary>
        /// A drop-down is offered only when an instance is being edited. Otherwise the base style
        /// applies.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.DropDown;
            }
            return base.GetEditStyle(context);
        }

        private IWindowsFormsEditorService edSvc = null;
        private StiSeries series = null;

        internal void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            StiTrendLine trendLine = ((ListBox)sender).SelectedItem as StiTrendLine;

            if (series != null && trendLine != null)
            {
                // The series receives a new object of the chosen item's type, not the registered
                // item itself. This needs a parameterless constructor.
                series.TrendLine = Activator.CreateInstance(trendLine.GetType()) as StiTrendLine;
            }

            // The drop-down closes even when no series or no trend line was found.
            edSvc.CloseDropDown();
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
        {
            series = context.Instance as StiSeries;
            ListBox lb = new ListBox();
            lb.SelectedIndexChanged += new EventHandler(listBox_SelectedIndexChanged);
            edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            StiServiceContainer services = StiConfig.Services.GetServices(typeof(StiTrendLine));

            foreach (StiTrendLine item in services.ToArray())
            {
                lb.Items.Add(item);
            }

            edSvc.DropDownControl(lb);

            // Value goes back unchanged, because the change was already made on the series in the
            // selection handler.
            return Value;
        }
        #endregion
    }
}
