/*
 * Lets a property grid edit a StiShiftMode flag value through a drop-down of three check boxes.
 * GetEditStyle asks for the drop-down only when a context instance exists. EditValue sets each box
 * from the matching bit and blocks in DropDownControl until the drop-down closes. It then builds a
 * new flag value from the boxes' final states. The service field is fetched again on every
 * EditValue call.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing.Printing;

using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	#region class StiShiftModeEditor
	public class StiShiftModeEditor : UITypeEditor
	{
		#region Fields
		private IWindowsFormsEditorService edSvc = null;
		#endregion

		#region Methods
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// With no context or no edited instance, the base class decides the style.
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.DropDown;

			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{	
			// When any of these is missing, the method returns null instead of the incoming value.
			if (context != null && context.Instance != null && provider != null)
			{										
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				// Value must be a boxed StiShiftMode, because unboxing requires the exact enum
				// type.
				StiShiftMode intValue = (StiShiftMode)Value;
				
				#region Form
			    var form = new Panel
			    {
			        Width = 220,
			        Height = 60
			    };


			    StiCheckBox cbIncreasing = new StiCheckBox();
				// Each box starts checked when its bit is set. For example, IncreasingSize |
				// OnlyInWidthOfComponent checks the first and third boxes.
				cbIncreasing.Checked = (intValue & StiShiftMode.IncreasingSize) != 0;
				cbIncreasing.Text = StiLocalization.Get("PropertyEnum", "StiShiftModeIncreasingSize");
				cbIncreasing.SetBounds(4, 4, 200, 16);

				var cbDecreasing = new StiCheckBox
				{
				    Checked = ((intValue & StiShiftMode.DecreasingSize) != 0),
				    Text = StiLocalization.Get("PropertyEnum", "StiShiftModeDecreasingSize")
				};
			    cbDecreasing.SetBounds(4, 20, 200, 16);
				
				StiCheckBox cbOnlyInWidthOfComponent = new StiCheckBox();
				cbOnlyInWidthOfComponent.Checked = (intValue & StiShiftMode.OnlyInWidthOfComponent) != 0;
				cbOnlyInWidthOfComponent.Text = StiLocalization.Get("PropertyEnum", "StiShiftModeOnlyInWidthOfComponent");
				cbOnlyInWidthOfComponent.SetBounds(4, 36, 200, 16);
								
				form.Controls.Add(cbIncreasing);
				form.Controls.Add(cbDecreasing);
				form.Controls.Add(cbOnlyInWidthOfComponent);

				#endregion
				
				// Control returns here only after the user closes the drop-down, so the check
				// states read below are the final ones.
				edSvc.DropDownControl(form);

				// The result starts from None, so a cleared box drops its bit. Bits with no box
				// are not carried over from the original value.
				intValue = StiShiftMode.None;

				if (cbDecreasing.Checked)intValue |= StiShiftMode.DecreasingSize;
				if (cbIncreasing.Checked)intValue |= StiShiftMode.IncreasingSize;
				if (cbOnlyInWidthOfComponent.Checked)intValue |= StiShiftMode.OnlyInWidthOfComponent;				
				return intValue;					
			}
			return null;
		}
		#endregion
	}
	#endregion

}
