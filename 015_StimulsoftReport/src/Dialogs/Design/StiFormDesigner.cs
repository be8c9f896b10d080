using System.Windows.Forms;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Dialogs.Design
{
    /// <summary>
    /// Defines a designer for the StiForm object.
    /// </summary>
	public class StiFormDesigner : StiComponentDesigner
	{
        /// <summary>
        /// Sets the designer in action.
        /// </summary>
        /// <returns>DialogResult value.</returns>
		public override DialogResult Design(StiComponent component)
		{
		    // Report controls supply their own default event. Any other component is cast to
		    // StiForm, so a component that is neither throws InvalidCastException.
		    if (component is IStiReportControl)
                return StiEventEditor.EditEvent(component.Report, ((IStiReportControl)component).GetDefaultEvent());

		    return StiEventEditor.EditEvent(component.Report, ((StiForm)component).GetDefaultEvent());
        }

        /// <summary>
        /// Inits a new instance of the designer.
        /// </summary>
        /// <param name="designer">Report Designer.</param>
		public StiFormDesigner(StiDesigner designer) : base(designer) { }
	}
}
