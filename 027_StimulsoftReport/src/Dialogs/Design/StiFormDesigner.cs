/*
 * Designer action for dialog-style components that opens the event editor on the component's
 * default event. It uses the IStiReportControl default event when the component implements that
 * interface, and otherwise treats the component as a StiForm.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Dialogs.Design
{
    public class StiFormDesigner : StiComponentDesigner
    {
        #region Events

        public override DialogResult Design(StiComponent component)
        {
            if (component is IStiReportControl)
            {
                IStiReportControl form = component as IStiReportControl;
                // The event editor's dialog result becomes this designer's result.
                return StiEventEditor.EditEvent(component.Report, form.GetDefaultEvent());
            }
            else
            {
                StiForm form = component as StiForm;
                return StiEventEditor.EditEvent(component.Report, form.GetDefaultEvent());
            }
        }

        #endregion

        public StiFormDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
