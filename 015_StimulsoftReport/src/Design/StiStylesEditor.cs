/*
 * Opens the style designer dialog for a report's Styles collection. Afterwards it refreshes the
 * designer view when one is set and applies the styles to the report.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// UITypeEditor for the StiStyles collection.
	/// </summary>
	public class StiStylesEditor : UITypeEditor
	{
		private IWindowsFormsEditorService edSvc;


		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{			
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle(context);
		}


		/// <summary>
		/// Returns new value of taken Styles collection
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				StiReport report = context.Instance as StiReport;
				if (report != null)
				{					
					// The dialog is disposed as soon as it closes. Its result isn't checked, so
					// the refresh and ApplyStyles below run however the dialog was closed.
					using (StiStyleDesigner stylesDesigner = new StiStyleDesigner(report.Designer, report, report.Styles))
					{
						stylesDesigner.ShowDialog();
					}
						
					if (report.designerValue != null)report.designerValue.Refresh();
						
					report.ApplyStyles();
                    // The report's own collection is returned; for any instance other than a
                    // StiReport, the method returns null.
                    return report.Styles;
				}
			}
			return null;			
		}
	}
}
