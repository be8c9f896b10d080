/*
 * Opens a cross-tab component in a modal designer window. Design creates the form for the
 * component cast to a cross-tab and makes it an owned form of the report's designer when one is
 * attached. It returns the dialog result, and the using block disposes of the form afterwards.
 */
#region Using directives

using System.Windows.Forms;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design.CrossTab;

#endregion

namespace Stimulsoft.Report.CrossTab.Design
{
	public class StiCrossTabDesigner : StiComponentDesigner
	{
		#region Methods
		/// <summary>
		/// Display cross-tab in modal designer
		/// </summary>
		/// <param name="component">Cross-tab</param>
		/// <returns>Result</returns>
		public override DialogResult Design(StiComponent component)
		{
			using (StiCrossTabDesignerForm form = new StiCrossTabDesignerForm(component as StiCrossTab))
			{
				if (component != null && component.Report != null  && component.Report.Designer != null)
				{
					component.Report.Designer.AddOwnedForm(form);
				}

				return form.ShowDialog();
			}
		}
		#endregion

		public StiCrossTabDesigner(IStiDesignerBase designer) : base(designer)
		{

		}
	}
}
