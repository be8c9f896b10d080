/*
 * Designer action for dialog components that runs the event editor on the component's default
 * event. The event comes from the StiReportControl when the component is one, and otherwise from
 * the component taken as a StiForm. The editor's dialog result is returned to the caller.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events.Design;

namespace Stimulsoft.Report.Dialogs.Design
{
    public class StiReportControlDesigner : StiComponentDesigner
    {
        #region Events
        public override DialogResult Design(StiComponent component)
        {
            StiReportControl control = component as StiReportControl;
            if (control != null)
            {
                return StiEventEditor.RunEventEditor(control.Report, control.GetDefaultEvent());
            }
            else
            {
                StiForm form = component as StiForm;
                return StiEventEditor.RunEventEditor(component.Report, form.GetDefaultEvent());
            }

        }
        #endregion

        public StiReportControlDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
