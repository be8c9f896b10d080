/*
 * Opens a gauge editor for a report component, choosing by a global flag. With the flag set, the
 * gauge is switched to V1 and edited in a modal legacy form. Otherwise it is switched to V2 and
 * edited through the inherited in-place editor, which this class supplies.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Design.Chart.Editor;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Gauge;

namespace Stimulsoft.Gauge.Design
{
	public sealed class StiGaugeDesigner : StiInplaceDesigner
	{		
        public override DialogResult Design(StiComponent component)
		{
			// A component that is not a StiGauge throws InvalidCastException here.
			var gauge = (StiGauge)component;

            if (StiGaugeV2InitHelper.AllowOldEditor)
            {
                // The mode is set before the form is built, so the legacy editor works on a V1
                // gauge.
                gauge.Mode = Stimulsoft.Report.Gauge.StiScaleMode.V1;
                using (var form = new StiCloudGaugeForm(gauge))
                {
                    if (component?.Report?.Designer != null)
                        component.Report.Designer.AddOwnedForm(form);

                    form.ShowDialog();

                    // OK is returned whatever way the dialog was closed.
                    return DialogResult.OK;
                }
            }
            else
            {
                gauge.Mode = Stimulsoft.Report.Gauge.StiScaleMode.V2;
                return base.Design(component);
            }
		}

		protected override StiInplaceEditorForm CreateEditorForm(object component)
		{
			// The `as` cast passes null for a non-gauge component.
			return new StiGaugeEditorFormV2(component as StiGauge);
		}

        public StiGaugeDesigner(IStiDesignerBase designer)
			: base(designer)
		{
		}
	}
}
