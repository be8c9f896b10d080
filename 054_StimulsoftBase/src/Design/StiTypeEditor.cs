#if !Profile
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Stimulsoft.Base.Design
{
	public class StiTypeEditor : UITypeEditor
	{
		#region Methods
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return (UITypeEditorEditStyle.DropDown);
			}
			return base.GetEditStyle(context);
		}

		private IWindowsFormsEditorService edSvc;

		internal void OnDoubleClick(object sender, EventArgs e)
		{
			this.edSvc.CloseDropDown();
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            StiTypeWrapper[] wrappers = StiTypeWrapper.GetTypeWrappers();
			ListBox lb = new ListBox();
			lb.Height = 100;
			lb.Width = 100;
			lb.BorderStyle = BorderStyle.None;
				
			int i = 0;
			int index = 0;
			foreach (StiTypeWrapper wrapper in wrappers)
			{
				if (wrapper.Type == (Type)Value)
				{
					index = i;
					break;
				}
				i++;
			}

			lb.Items.AddRange(wrappers);
			lb.SelectedIndex = index;

			lb.DoubleClick += new EventHandler(this.OnDoubleClick);
			lb.Click += new EventHandler(this.OnDoubleClick);

			this.edSvc.DropDownControl(lb);

			return ((StiTypeWrapper)lb.SelectedItem).Type;
		}
		#endregion
	}
}
#endif
