/*
 * Opens a modal strips editor form for a chart element, placed at the property grid by the
 * properties panel helper. The returned value is the element's Strips read after the form closes,
 * not a value taken from the form. Instances that are not chart elements fall back to the base
 * UITypeEditor behaviour.
 */
#region Usings

using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Design.Editors.Chart;
using Stimulsoft.Report.Design.Panels;

#endregion

namespace Stimulsoft.Dashboard.Design.Components
{
	public class StiChartStripsEditor : UITypeEditor
    {
        #region UITypeEditor

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The modal style is used only when there is a context with an instance, and the base
            // style is used otherwise.
            return context == null || context.Instance == null ? base.GetEditStyle(context) : UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            var element = context.Instance as StiChartElement;
            if (element == null) return base.EditValue(context, provider, value);

            var editForm = new StiChartStripsEditorForm(element);
            StiPropertiesPanelHelper.ShowAtGrid(editForm, element, null, true, false);

            // The element's Strips collection is read after ShowAtGrid returns.
            return element.Strips;
        }

        #endregion
    }
}
