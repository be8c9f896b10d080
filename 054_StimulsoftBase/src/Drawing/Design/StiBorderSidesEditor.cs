using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

#if !Profile
using System.Windows.Forms.Design;
#endif

namespace Stimulsoft.Base.Drawing.Design
{
	public class StiBorderSidesEditor : UITypeEditor
	{
		#region Methods
#if !Profile
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return (UITypeEditorEditStyle.DropDown);
			}
			return base.GetEditStyle(context);
		}
#endif
		#endregion

#if !Profile
        private IWindowsFormsEditorService edSvc;

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			StiBorderSideViewForm borderSideViewForm;
			
			StiBorderSides borderSide = StiBorderSides.None;
			if (Value is StiBorder)
				borderSide = ((StiBorder)Value).Side;
			else if (Value != null)
				borderSide = (StiBorderSides)Value;

			borderSideViewForm = new StiBorderSideViewForm(borderSide);
			borderSideViewForm.SetBorder();
			
			this.edSvc.DropDownControl(borderSideViewForm.panel1);

			if (Value is StiBorder)
			{
				StiBorder border = new StiBorder();
				border.Color = ((StiBorder)Value).Color;
				border.ShadowBrush = ((StiBorder)Value).ShadowBrush;
				border.ShadowSize = ((StiBorder)Value).ShadowSize;
				border.Size = ((StiBorder)Value).Size;
				border.Style = ((StiBorder)Value).Style;
                border.DropShadow = ((StiBorder)Value).DropShadow;
				border.Side = borderSideViewForm.BorderSide;

				return border;
			}
			else
				return borderSideViewForm.BorderSide;
		}
#endif
	}
}
