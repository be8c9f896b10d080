/*
 * Edits a restriction flag set through a drop-down panel of five check boxes, one for each allow
 * flag. EditValue reads the current flags, taking them from the first selected component when
 * several are selected. It then shows the panel and blocks until the drop-down closes, and
 * rebuilds the flags from the boxes. Without a context, an instance or a provider it returns null.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using StimulsoftControls = Stimulsoft.Controls;


namespace Stimulsoft.Report.Components.Design
{
	/// <summary>
	/// UITypeEditor for the restrictions property.
	/// </summary>
	public class StiRestrictionsModeEditor : UITypeEditor
	{
		/// <summary>
		/// The editor service is fetched anew on each EditValue call and is used only within that
		/// call.
		/// </summary>
		private IWindowsFormsEditorService edSvc;


		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.DropDown;

			return base.GetEditStyle(context);
		}


		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));			
				StiRestrictions result = StiRestrictions.None;
				Array array;
                
				// With a multi-selection the instance is an array, so the first element's
				// Restrictions becomes the starting state and the passed value is ignored.
				if (context.Instance is Array)
				{
					array = context.Instance as Array;
					result = ((StiComponent)array.GetValue(0)).Restrictions;
				}
				else 
					result = (StiRestrictions)Value;
                                
                Panel panel = new Panel();
				panel.Width = 220;
				panel.Height = 90;
				StimulsoftControls.StiCheckBox allowChangeCheck = new StimulsoftControls.StiCheckBox();
				// A box starts checked when its flag bit is set in the current value.
				allowChangeCheck.Checked = (((int)result)&(int)StiRestrictions.AllowChange) > 0;
				allowChangeCheck.Text = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowChange");
				// The boxes are stacked 16 pixels apart starting at y = 4, so the fifth box ends
				// at 84, inside the 90-pixel panel.
				allowChangeCheck.SetBounds(4, 4, 200, 16, BoundsSpecified.All);

				StimulsoftControls.StiCheckBox allowDeleteCheck = new StimulsoftControls.StiCheckBox();
				allowDeleteCheck.Checked = (((int)result)&(int)StiRestrictions.AllowDelete) > 0;
				allowDeleteCheck.Text = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowDelete");
				allowDeleteCheck.SetBounds(4, 20, 200, 16, BoundsSpecified.All);

				StimulsoftControls.StiCheckBox allowMoveCheck = new StimulsoftControls.StiCheckBox();
				allowMoveCheck.Checked = (((int)result)&(int)StiRestrictions.AllowMove) > 0;
				allowMoveCheck.Text = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowMove");
				allowMoveCheck.SetBounds(4, 36, 200, 16, BoundsSpecified.All);

				StimulsoftControls.StiCheckBox allowResizeCheck = new StimulsoftControls.StiCheckBox();
				allowResizeCheck.Checked = (((int)result)&(int)StiRestrictions.AllowResize) > 0;
				allowResizeCheck.Text = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowResize");
				allowResizeCheck.SetBounds(4, 52, 200, 16, BoundsSpecified.All);

				StimulsoftControls.StiCheckBox allowSelectCheck = new StimulsoftControls.StiCheckBox();
				allowSelectCheck.Checked = (((int)result)&(int)StiRestrictions.AllowSelect) > 0;
				allowSelectCheck.Text = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowSelect");
				allowSelectCheck.SetBounds(4, 68, 200, 16, BoundsSpecified.All);

				panel.Controls.Add(allowChangeCheck);
				panel.Controls.Add(allowDeleteCheck);
				panel.Controls.Add(allowMoveCheck);
				panel.Controls.Add(allowResizeCheck);
				panel.Controls.Add(allowSelectCheck);
				
				// This call blocks until the user closes the drop-down, so the check states read
				// below are the ones left at that moment.
				edSvc.DropDownControl(panel);

				// The result is rebuilt from None, so only the five flags shown can appear in it,
				// and any other bit of the original value is dropped. For example, with only the
				// move and select boxes checked, the result is AllowMove | AllowSelect.
				result = StiRestrictions.None;

				if (allowChangeCheck.Checked)
					result |= StiRestrictions.AllowChange;
				
				if (allowDeleteCheck.Checked)
					result |= StiRestrictions.AllowDelete;
				
				if (allowMoveCheck.Checked)
					result |= StiRestrictions.AllowMove;
				
				if (allowResizeCheck.Checked)
					result |= StiRestrictions.AllowResize;
				
				if (allowSelectCheck.Checked)
					result |= StiRestrictions.AllowSelect;

				return result;
			}
			return null;
		}
	}
}
