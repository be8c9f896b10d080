/*
 * Gives a button element a designer whose Design action opens the report event editor on that
 * element's click event and returns the editor's dialog result.
 */
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events.Design;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Designers;

public class StiButtonElementDesigner : StiComponentDesigner
{
	public override DialogResult Design(StiComponent component)
	{
		StiButtonElement stiButtonElement = component as StiButtonElement;
		// The report and the click event both come from the same element, so the editor works on
		// that element's handler within its own report.
		return StiEventEditor.RunEventEditor(((StiComponent)(object)stiButtonElement).Report, ((StiComponent)(object)stiButtonElement).ClickEvent);
	}

	public StiButtonElementDesigner(IStiDesignerBase designer)
		: base(designer)
	{
	}
}
