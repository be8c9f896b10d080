/*
 * The designer for dialog components: designing one opens the event editor on the component's
 * default event in its report.
 */
namespace Stimulsoft.Report.Dialogs.Design
{
	#region Using
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

    using Stimulsoft.Report.Design;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Components.Design;
	#endregion

	public class StiReportControlDesigner : StiComponentDesigner
	{
		#region Methods
        public override DialogResult Design(StiComponent component)
        {
            // A StiReportControl gives its own default event. Any other component is cast to
            // StiForm, so it must be one.
            if (component is StiReportControl)
                return Stimulsoft.Report.Design.Editors.StiEventEditor.EditEvent(component.Report, ((StiReportControl)component).GetDefaultEvent());
            else
                return Stimulsoft.Report.Design.Editors.StiEventEditor.EditEvent(component.Report, ((StiForm)component).GetDefaultEvent());
        }
        #endregion

        #region .ctor
        public StiReportControlDesigner(StiDesigner designer)
            : base(designer)
		{
		}
		#endregion
	}
}
