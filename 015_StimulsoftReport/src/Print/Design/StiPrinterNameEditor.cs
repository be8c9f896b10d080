/*
 * Property-grid drop-down for choosing a printer name. It lists an empty entry followed by the
 * printers installed on this machine, and closes on the first click. The entry equal to the
 * current value is preselected; the empty entry is preselected when nothing matches, e.g. a
 * printer no longer installed. The selected text is returned, so picking the empty entry yields an
 * empty string.
 */
#region StiPrinterNameEditor class

using System;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Collections.Specialized;

using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Print.Design
{
	/// <summary>
	/// Summary description for StiPrinterNameEditor.
	/// </summary>
	public class StiPrinterNameEditor : UITypeEditor
	{
		IWindowsFormsEditorService edSvc;
		
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.DropDown;
			}

			return base.GetEditStyle (context);
		}
		
		internal void OnDoubleClick(object sender, EventArgs e)
		{
			this.edSvc.CloseDropDown();
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			this.edSvc = (IWindowsFormsEditorService)
				provider.GetService(typeof(IWindowsFormsEditorService));
		
			ListBox listBox = new ListBox();

			listBox.Height = 100;
			listBox.Width = 100;
			listBox.BorderStyle = BorderStyle.None;

			// Starts at 1 because index 0 is the empty entry added below.
			int index = 1;
			int selIndex = 0;
			listBox.Items.Add(string.Empty);
			PrinterSettings.StringCollection coll = PrinterSettings.InstalledPrinters;
			foreach (string str in coll)
			{
				listBox.Items.Add(str);
				if (str == Value as string) 
					selIndex = index;

				index++;
			}
			listBox.SelectedIndex = selIndex;

			listBox.DoubleClick += new EventHandler(OnDoubleClick);
			listBox.Click += new EventHandler(OnDoubleClick);

			edSvc.DropDownControl(listBox);
			
			return listBox.SelectedItem as string;
		}
	}
}

#endregion
