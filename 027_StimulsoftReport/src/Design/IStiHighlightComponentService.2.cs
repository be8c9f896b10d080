/*
 * Contract for a popup tied to a text component while another text component is dragged. Activate
 * takes the highlighted text, the dragged text and a label component, IsOpen reports whether the
 * popup is shown, and ClosePopup hides it.
 */
namespace Stimulsoft.Report.Design
{
	public interface IStiHighlightComponentService
	{
		bool IsOpen { get; }

		void Activate(Stimulsoft.Report.Components.StiText highlightedComp, Stimulsoft.Report.Components.StiText dragingComponent, Stimulsoft.Report.Components.StiComponent labelComp);

		void ClosePopup();
	}
}
