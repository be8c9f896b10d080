/*
 * Lets a component's globalized name be picked from a drop-down list filled by the report's
 * globalization manager. The manager must implement IStiGlobalizationManagerList; otherwise the
 * value comes back unchanged. A click or double-click on the list closes the drop-down, and
 * EditValue then returns the selected entry as a string.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// UITypeEditor for the globalized name property.
	/// </summary>
	public class StiGlobabalizationManagerEditor : UITypeEditor
	{
		private IWindowsFormsEditorService edSvc;


		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.DropDown;

			return base.GetEditStyle(context);
		}


		/// <summary>
		/// This handler is attached to both Click and DoubleClick, so a single click commits the
		/// choice.
		/// </summary>
		internal void OnDoubleClick(object sender, System.EventArgs e)
		{			
			this.edSvc.CloseDropDown();
		}


		/// <summary>
		/// Returns new value of taken strign property
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null && provider != null)
			{				
				string val = value as string;
				StiComponent comp = context.Instance as StiComponent;
				// A multi-selection arrives as an object array, and its first element supplies the
				// component.
				object[] instances = context.Instance as object[];
				if (comp == null && instances != null && instances.Length > 0)
					comp = instances[0] as StiComponent;
				if (comp == null)
					return val;
				IStiGlobalizationManagerList glManager = comp.Report.GlobalizationManager as IStiGlobalizationManagerList;

				if (glManager != null)
				{
					edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

					ListBox listBox = new ListBox();
					listBox.BorderStyle = BorderStyle.None;
					// The leading empty entry lets the name be cleared; choosing it returns an
					// empty string.
					listBox.Items.Add(string.Empty);	
					listBox.SelectedIndex = 0;
					
					string[] names = null;
					// Image components list image globalized names, and all other components list
					// text names.
					if (comp is StiImage)
						names = glManager.GetImageGlobalizedNames();
					else
						names = glManager.GetTextGlobalizedNames();

					listBox.Items.AddRange(names);
					listBox.SelectedItem = val;
					
					listBox.DoubleClick += new System.EventHandler(this.OnDoubleClick);
					listBox.Click += new System.EventHandler(this.OnDoubleClick);

					// The list is sized to fit all entries plus 10 pixels, capped at 300. With a
					// 13-pixel item height and six entries, this gives 13 * 6 + 10 = 88.
					listBox.Height = listBox.ItemHeight * listBox.Items.Count + 10;					

					if (listBox.Height > 300)listBox.Height = 300;
					
					this.edSvc.DropDownControl(listBox);
					return (listBox.SelectedItem as string);
				}
				else
					return val;
			}
			return null;
		}
	}
}
