/*
 * A vertical stack of zone controls: each added child is docked to the top and focused, and the
 * public methods delete the focused zone or shift it one step in the stack by changing its index
 * in Controls. The container paints its own flat background and one-pixel border.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Controls
{
	/// <summary>
	/// Summary description for StiZoneContainerControl.
	/// </summary>
	[ToolboxItem(false)]
	public class StiZoneContainerControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;

		public StiZoneContainerControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.SetStyle(ControlStyles.Selectable, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ContainerControl, true);
			// The 2-pixel padding keeps docked zones off the edge, so the border drawn in OnPaint
			// stays visible.
			this.DockPadding.All = 2;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.AutoScroll = true;
            this.Name = "StiZoneContainerControl";
            this.Size = new System.Drawing.Size(264, 288);

		}
		#endregion

		/// <summary>
		/// After removal, focus goes to the previous zone, clamped into range: removing index 2 of
		/// 4 focuses index 1, and removing index 0 moves the index to -1, which clamps to 0.
		/// </summary>
		public void RemoveFocused()
		{
            for (int index = 0; index < this.Controls.Count; index++)
            {
                StiZoneControl zone = this.Controls[index] as StiZoneControl;
                if (zone.IsFocused)
                {
                    this.Controls.Remove(zone);
                    // With no zones left there is nothing to focus, so the method stops here.
                    if (this.Controls.Count == 0) return;
                    index--;
                    if (index < 0) index = 0;
                    if (index >= this.Controls.Count) index = this.Controls.Count - 1;
                    this.Controls[index].Focus();
                    return;
                }
            }
		}

        /// <summary>
        /// WinForms docks the highest-index child first, so it sits at the top. Raising the focused
        /// zone's index by one moves it one place up on screen. The last zone is already at the top
        /// and is left unchanged.
        /// </summary>
        public void MoveUpFocused()
        {
            Control selectedZone = null;
            foreach (Control control in this.Controls)
            {
                StiZoneControl zone = control as StiZoneControl;
                if (zone.IsFocused)
                {
                    selectedZone = zone;
                    break;
                }
            }
            if (selectedZone != null)
            {
                int index = this.Controls.IndexOf(selectedZone);
                if (index < this.Controls.Count - 1)
                {
                    // Focus is set again after the reorder so the moved zone stays the active one.
                    this.Controls.SetChildIndex(selectedZone, index + 1);
                    selectedZone.Focus();
                }
            }
        }

        /// <summary>
        /// Lowering the index by one moves the zone one place down on screen. Index 0 is already
        /// the bottom zone and is left unchanged.
        /// </summary>
        public void MoveDownFocused()
        {
            Control selectedZone = null;
            foreach (Control control in this.Controls)
            {
                StiZoneControl zone = control as StiZoneControl;
                if (zone.IsFocused)
                {
                    selectedZone = zone;
                    break;
                }
            }
            if (selectedZone != null)
            {
                int index = this.Controls.IndexOf(selectedZone);
                if (index > 0)
                {
                    this.Controls.SetChildIndex(selectedZone, index - 1);
                    selectedZone.Focus();
                }
            }
        }

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded (e);
			e.Control.Dock = DockStyle.Top;
            // Index 0 docks last, so a newly added zone appears below the existing ones and then
            // takes focus.
            this.Controls.SetChildIndex(e.Control, 0);
            e.Control.Focus();
		}

        /// <summary>
        /// Left empty because OnPaint fills the whole client area itself. This avoids painting the
        /// background twice.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics gr = e.Graphics;
			Rectangle rect = this.ClientRectangle;
            using (Brush brush = new SolidBrush(StiColorUtils.Dark(StiColors.Content, 10)))
            {
                gr.FillRectangle(brush, rect);
            }

            // DrawRectangle draws one pixel beyond the given width and height. Shrinking by one
            // keeps the right and bottom edges inside the client area.
            rect.Width -= 1;
            rect.Height -= 1;
            using (Pen pen = new Pen(StiColorUtils.Dark(SystemColors.Control, 50)))
            {
                gr.DrawRectangle(pen, rect);
            }
		}
	}
}
