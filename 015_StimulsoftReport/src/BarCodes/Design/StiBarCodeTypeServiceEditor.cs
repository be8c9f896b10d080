/*
 * Lets a property grid user pick a bar code type from a drop-down list of every
 * StiBarCodeTypeService registered in StiConfig.Services. The list shows only when a context and
 * instance are given. EditValue keeps the editor service in a field so the list's click handlers
 * can close the drop-down. It returns a new object of the chosen type, or the current value when
 * the type is unchanged or nothing is registered.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Design;


namespace Stimulsoft.Report.BarCodes.Design
{
	public class StiBarCodeTypeServiceEditor : UITypeEditor
	{
		/// <summary>
		/// Assigned in EditValue before the click handlers are attached, and OnDoubleClick depends
		/// on it.
		/// </summary>
		private IWindowsFormsEditorService edSvc = null;

		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.DropDown;
			}
			return base.GetEditStyle(context);
		}

		/// <summary>
		/// Wired to both Click and DoubleClick, so a single click closes the drop-down and commits
		/// the selection.
		/// </summary>
		internal void OnDoubleClick(object sender, EventArgs e)
		{
			this.edSvc.CloseDropDown();
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			StiBarCodeTypeService service = (StiBarCodeTypeService)Value;
			edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			StiServiceContainer servicesBarCode = StiConfig.Services.GetServices(typeof(StiBarCodeTypeService));
			if (servicesBarCode.Count > 0)
			{
				ListBox lb = new ListBox();
				lb.BorderStyle = BorderStyle.None;
				lb.ItemHeight = 19;

				// Sizes the list to fit every item plus 20 pixels; for example, 10 services give
				// 19 * 10 + 20 = 210 pixels.
				lb.Height = lb.ItemHeight * servicesBarCode.Count + 20;
				lb.Width = 200;
				int selectedIndex = 0;
				int count = 0;  
				foreach (StiBarCodeTypeService service1 in servicesBarCode)
				{
					lb.Items.Add(service1);
					// Matches by runtime type; if nothing matches, or the value is null, the first
					// item stays selected.
					if (service != null && service1 != null && service1.GetType() == service.GetType())
						selectedIndex = count;
					count++;
				}
				lb.SelectedIndex = selectedIndex;

				lb.DoubleClick += new EventHandler(OnDoubleClick);
				lb.Click += new EventHandler(OnDoubleClick);

				edSvc.DropDownControl(lb);

				// A new instance is created only when the type changes, so keeping the same type
				// keeps the existing object and its settings.
				if (service == null || service.GetType() != lb.Items[lb.SelectedIndex].GetType())
					return StiActivator.CreateObject(lb.Items[lb.SelectedIndex].GetType());
				else return service;
			}
			else
			{
				return Value;
			}

		}
	}
}
