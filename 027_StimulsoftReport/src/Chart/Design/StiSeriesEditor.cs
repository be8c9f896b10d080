/*
 * A property-grid type editor that opens the series editor dialog for a chart's series collection.
 * When several charts are selected, context.Instance is an array and only the first chart's Series
 * is edited. An undo point is saved in the report designer before the dialog opens. The same
 * collection object is returned, because the dialog edits it in place.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Chart.Design
{
	/// <summary>
	/// Summary description for StiSeriesEditor.
	/// </summary>
	public class StiSeriesEditor : System.Drawing.Design.UITypeEditor
	{
        #region Fields
        private IWindowsFormsEditorService edSvc;
        #endregion

        #region Methods
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The grid shows a modal editor only when there is an instance to edit; otherwise the
            // base style applies.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
        {
            StiSeriesCollection seriesCollection;

            // With several charts selected, element 0 is cast to StiChart, so a different element
            // type would fail here.
            if (context.Instance is Array)
            {
                Array array = context.Instance as Array;
                seriesCollection = (((StiChart)array.GetValue(0))).Series;
            }
            else
                seriesCollection = (StiSeriesCollection)Value;

            edSvc = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));

            ((StiComponent)seriesCollection.Chart).Report.Designer.UndoRedoSave(StiLocalization.Get("Chart", "Series"), true);

            using (StiSeriesEditorForm seriesEditorForm = new StiSeriesEditorForm(seriesCollection.Chart))
            {
                seriesEditorForm.ShowDialog();
            }

            return seriesCollection;
        }
        #endregion
    }
}
