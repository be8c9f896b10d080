/*
 * Property-grid editor for a report's styles: when the edited object is a StiReport it opens the
 * style designer in the properties panel and returns the report's Styles collection.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Panels;



namespace Stimulsoft.Report.Design
{
	public class StiStylesEditor : UITypeEditor
    {
        #region Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal only when there is an object being edited; otherwise the base default applies.
            if (context != null && context.Instance != null) 
                return UITypeEditorEditStyle.Modal;
            else return base.GetEditStyle(context);
        }
        
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            StiReport report = context.Instance as StiReport;
            if (report == null) return base.EditValue(context, provider, value);

            StiStyleDesigner dr = new StiStyleDesigner(report);

            Report.Design.Panels.StiPropertiesPanelHelper.ShowAtGrid(dr, report, null, Loc.GetMain("Styles"), false, false, true);

            // Returns report.Styles rather than the incoming value.
            return report.Styles;
		}
		#endregion
    }
}
