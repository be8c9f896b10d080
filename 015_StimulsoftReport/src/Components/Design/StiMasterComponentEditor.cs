/*
 * Lets the property grid edit a component's master component through a modal band form opened on
 * its master-component tab. The value returned is whatever the component holds when the form
 * closes.
 */
#region Using
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
#endregion

namespace Stimulsoft.Report.Components.Design
{
	public class StiMasterComponentEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal editing is offered only when there is an instance to edit; otherwise the base
			// style applies.
			if(context != null && context.Instance != null)return UITypeEditorEditStyle.Modal;
			else return base.GetEditStyle(context);
		}


		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			StiComponent comp = context.Instance as StiComponent;
			using(StiBandForm form = new StiBandForm(comp, StiDataSelectionControl.StartTab.MasterComponent))
			{
				if(comp != null && comp.Report != null && comp.Report.Designer != null)
				{
					// The undo point is saved before the form opens, so one undo restores the
					// earlier master component.
					comp.Report.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain","MasterComponent"));
					comp.Report.Designer.AddOwnedForm(form);
				}

				form.ShowDialog();
			
				// This is read back whether the dialog was accepted or cancelled, so the grid
				// stores whatever the form left on the component.
				return ((IStiMasterComponent)comp).MasterComponent;
			}
		}
	}
}
