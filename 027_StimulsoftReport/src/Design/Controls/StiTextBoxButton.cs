/*
 * Text box with an embedded square button on its right edge, whose clicks are exposed as
 * ButtonClick. On each resize the button is sized to the client height and the text box's right
 * margin is set to the button width so typed text stops short of it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
	public class StiTextBoxButton : TextBox
	{
		#region Fields
        private static readonly bool IsWindowsVistaOrGreater =
            Environment.OSVersion.Version.Major >= 6 &&
            Environment.OSVersion.Version.Minor >= 1;
		#endregion

		#region DllImport	
		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
		#endregion

		#region Properties
        private StiOperationButton Button { get; }

        public override Size MinimumSize
		{
			// Enforces a 24px minimum height; the setter's value is passed to the base but never
			// returned.
			get => new Size(0, 24);
		    set => base.MinimumSize = value;
		}
		#endregion

		#region Events
        public event EventHandler ButtonClick
        {
            add => this.Button.Click += value;
            remove => this.Button.Click -= value;
        }
		#endregion
		
		#region Methods.overrided
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			var h = ClientSize.Height;
			// A square at the right edge as tall as the client area; a 100x20 client gives
			// (80,0,20,20).
			var rect = new Rectangle(ClientSize.Width - h, 0, h, h);
			if (IsWindowsVistaOrGreater) rect.Inflate(1, 1);
			this.Button.Location = rect.Location;
			this.Button.Size = rect.Size;
			// EM_SETMARGINS with EC_RIGHTMARGIN, carrying the right margin in the high word of
			// lParam, so text does not run under the button.
			SendMessage(this.Handle, 0xd3, (IntPtr)2, (IntPtr)(this.Button.Width << 16));
		}
		#endregion
    
		#region Constructors
    	public StiTextBoxButton()
    	{
    	    this.Button = new StiOperationButton { Cursor = Cursors.Default, FlatStyle = FlatStyle.System, BackColor = Color.Transparent, TabStop = false };
            // Re-running the layout when the button resizes keeps the margin matched to its actual
            // width.
            this.Button.SizeChanged += (o, e) => this.OnResize(e);
			this.Controls.Add(Button);			
		}
		#endregion
    }
}
