/*
 * A property-grid drop-down editor that lets the user pick a .NET format string from a fixed list:
 * an empty entry, the numeric specifiers N, C, P, E and F (plain and with two decimals), and three
 * date patterns. EditValue builds a ListBox, shows it through the Windows Forms editor service,
 * and returns the chosen item. The editor service is kept in a field so the list's click handlers
 * can close the drop-down.
 */
#region Using Directives 

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Design;
using System.Windows.Forms.Design;

#endregion

namespace Stimulsoft.Report.Chart.Design
{
	public class StiFormatEditor : UITypeEditor
	{
		private IWindowsFormsEditorService	edSvc = null;
		private object brush = null;

		/// <summary>
		/// The drop-down style applies only when there is a context with an instance; otherwise the
		/// base class decides the style.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if(context != null && context.Instance != null)
				return UITypeEditorEditStyle.DropDown;
		
			return base.GetEditStyle(context);
		}

		internal void OnDoubleClick(object sender, EventArgs e)
		{			
			edSvc.CloseDropDown();
		}

		/// <summary>
		/// Returns the list's selected item, or the original value if the drop-down closes with
		/// nothing selected; the empty entry lets the user pick no format.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			brush = Value;
			
			// Stored in the field because OnDoubleClick needs it to close the drop-down.
			edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			ListBox lb = new ListBox();
			lb.ItemHeight = 19;
			lb.Width = 100;
			lb.BorderStyle = BorderStyle.None;
			lb.Items.Add("");
			lb.Items.Add("N");
			lb.Items.Add("N2");
			lb.Items.Add("C");
			lb.Items.Add("C2");
			lb.Items.Add("P");
			lb.Items.Add("P2");
			lb.Items.Add("E");
			lb.Items.Add("E2");
			lb.Items.Add("F");
			lb.Items.Add("F2");
			lb.Items.Add("MM/dd/yyyy");
			lb.Items.Add("MMMM dd");
			lb.Items.Add("yyyy MMMM");
			lb.Items.Add("F2");
			// The height fits every item without scrolling: 15 items × 19 + 4 = 289 pixels.
			lb.Height = lb.ItemHeight * lb.Items.Count + 4;
			lb.DoubleClick += new EventHandler(OnDoubleClick);
			// A single click also closes the drop-down, so one click is enough to choose.
			lb.Click += new EventHandler(OnDoubleClick);
			// DropDownControl blocks until the drop-down closes, so SelectedItem below holds the
			// final choice.
			edSvc.DropDownControl(lb);		
			if (lb.SelectedItem == null) return Value;
			return lb.SelectedItem;
		}

	}
}
