/*
 * Hosts a vertical stack of zone controls that can be reordered by keyboard-driven calls or by
 * drag and drop. Every added child is docked to the top and given child index 0. WinForms docks
 * the highest index first, so index 0 sits at the bottom and a higher index sits higher on screen.
 * The container hooks each child's focus, mouse and Closed events as it is added. It raises
 * ChangeFocusedControl whenever a child gains or loses focus. The mouse handlers share startPoint
 * and dragBoxFromMouseDown to decide when a drag starts and how far to auto-scroll. A drop moves
 * the currently focused zone to the position under the cursor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Dashboard.Table
{
    [ToolboxItem(false)]
    public class StiTableZoneContainer : UserControl
    {
		#region ChangeFocusedControl
		/// <summary>
		/// Raised on every GotFocus and LostFocus of any child, so one focus switch between zones
		/// fires it twice.
		/// </summary>
		public event EventHandler ChangeFocusedControl;
		private void InvokeChangeFocusedControl()
		{
			if (ChangeFocusedControl != null)
				ChangeFocusedControl(this, EventArgs.Empty);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Recomputed on each read by scanning the children, and returns the first zone that holds
		/// focus itself or in a descendant. Returns null when no zone is focused.
		/// </summary>
		public StiTableZoneControl FocusedControl
        {
            get
            {
                foreach (Control item in Controls)
                {
                    var control = item as StiTableZoneControl;
                    if (control != null && control.IsFocused)
                        return control;
                }
                return null;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// After removing the focused zone, focus goes to the neighbour at the previous index,
        /// clamped to the valid range. With three zones, removing index 1 focuses index 0, and
        /// removing index 0 also focuses the new index 0. If no children remain, nothing is
        /// focused.
        /// </summary>
        public void RemoveFocused()
        {
            for (var index = 0; index < Controls.Count; index++)
            {
                var control = Controls[index] as StiTableZoneControl;
                if (control.IsFocused)
                {
                    Controls.Remove(control);
                    if (Controls.Count == 0)
                        return;

                    index--;
                    if (index < 0)
                        index = 0;

                    if (index >= Controls.Count)
                        index = Controls.Count - 1;

                    Controls[index].Focus();
                    break;
                }
            }
        }
        /// <summary>
        /// Closed-event counterpart of RemoveFocused. It acts only on a focused zone, and the
        /// zone's close button focuses it before raising Closed.
        /// </summary>
        private void RemoveZoneControl(StiTableZoneControl zone)
        {
            if (zone != null && zone.IsFocused)
            {
                var index = Controls.GetChildIndex(zone);
                Controls.Remove(zone);
                if (Controls.Count == 0)
                    return;

                index--;
                if (index < 0)
                    index = 0;

                if (index >= Controls.Count)
                    index = Controls.Count - 1;

                Controls[index].Focus();
            }
        }
        /// <summary>
        /// Because of the docking order, raising the child index moves the zone one row up on
        /// screen. It does nothing if the zone is already at the highest index.
        /// </summary>
        public void MoveUpFocused()
        {
            Control control = null;
            foreach (Control item in Controls)
            {
                var currentControl = item as StiTableZoneControl;
                if (currentControl.IsFocused)
                {
                    control = currentControl;
                    break;
                }
            }
            if (control != null)
            {
                var index = Controls.IndexOf(control);
                if (index < Controls.Count - 1)
                {
                    Controls.SetChildIndex(control, index + 1);
                    control.Focus();
                }
            }
        }
        /// <summary>
        /// Lowering the child index moves the zone one row down on screen, and index 0 is the
        /// bottom row.
        /// </summary>
        public void MoveDownFocused()
        {
            Control control = null;
            foreach (Control item in Controls)
            {
                var currentControl = item as StiTableZoneControl;
                if (currentControl.IsFocused)
                {
                    control = currentControl;
                    break;
                }
            }
            if (control != null)
            {
                var index = Controls.IndexOf(control);
                if (index > 0)
                {
                    Controls.SetChildIndex(control, index - 1);
                    control.Focus();
                }
            }
        }
        /// <summary>
        /// Moves the focused zone, not necessarily the dragged one, to the given child index and
        /// keeps it focused.
        /// </summary>
        private void MoveTo(int indexTo)
        {
            if (FocusedControl != null)
            {
                Controls.SetChildIndex(FocusedControl, indexTo);
                FocusedControl.Focus();
            }
        }
        /// <summary>
        /// Clears the drag highlight on every zone before a new one is set, so at most one zone
        /// shows it.
        /// </summary>
        private void RemoveDragFocus()
        {
            foreach (var control in Controls)
            {
                var zone = control as StiTableZoneControl;
                if (zone != null)
                    zone.IsDragOver = false;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Every child gets the focus and drag-start handlers. Only zone controls get the Closed
        /// hook, and each new child goes to index 0 (the bottom row) and receives focus.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            e.Control.GotFocus += Control_ChangeFocus;
            e.Control.LostFocus += Control_ChangeFocus;
            e.Control.MouseDown += Control_MouseDown;
            e.Control.MouseMove += Control_MouseMove;

            var zoneControl = e.Control as StiTableZoneControl;
            if (zoneControl != null)
            {
                zoneControl.Closed += ZoneControl_Closed;
            }

            e.Control.Dock = DockStyle.Top;
            Controls.SetChildIndex(e.Control, 0);
            e.Control.Focus();
        }
        /// <summary>
        /// Highlights the zone under the cursor and auto-scrolls by the vertical distance from the
        /// drag's start point, clamped to 7 pixels per event. For example, a start Y of 100 and a
        /// cursor Y of 130 give a delta of -30, clamped to -7, so the scroll value rises by 7. The
        /// new value is kept within the scrollbar's Minimum and Maximum.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            RemoveDragFocus();
            var point = PointToClient(new Point(e.X, e.Y));
            var control = GetChildAtPoint(new Point(point.X, point.Y));
            if (control != null)
            {
                var zone = control as StiTableZoneControl;
                zone.IsDragOver = true;
            }
            e.Effect = DragDropEffects.Move;
            var delta = startPoint.Y - point.Y;
            if (delta > 7)
                delta = 7;

            if (delta < -7)
                delta = -7;

            var scrollPos = VerticalScroll.Value - delta;
            if (scrollPos < VerticalScroll.Minimum)
                scrollPos = VerticalScroll.Minimum;

            if (scrollPos > VerticalScroll.Maximum)
                scrollPos = VerticalScroll.Maximum;

            VerticalScroll.Value = scrollPos;
        }
        /// <summary>
        /// The target index is that of the child under the drop point, converted from screen to
        /// client coordinates.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            RemoveDragFocus();
            var point = this.PointToClient(new Point(e.X, e.Y));
            var currentControl = this.GetChildAtPoint(new Point(point.X, point.Y));
            var index = this.Controls.IndexOf(currentControl);
            MoveTo(index);
        }

        private void ZoneControl_Closed(object sender, EventArgs e)
        {
            var zone = sender as StiTableZoneControl;
            RemoveZoneControl(zone);
        }
        /// <summary>
        /// Mouse-down location in container coordinates: the child-relative point offset by the
        /// child's Location, so OnDragOver can compare it with client points.
        /// </summary>
        private Point startPoint;
        /// <summary>
        /// Drag-threshold box centred on the mouse-down point, in the clicked child's coordinates.
        /// Rectangle.Empty means no drag is armed.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.startPoint = e.Location;
                startPoint.Offset(((Control)sender).Location.X, ((Control)sender).Location.Y);
                // Centres a SystemInformation.DragSize box on the click, so small jitter does not
                // start a drag.
                var point = new Point(e.X - SystemInformation.DragSize.Width / 2, e.Y - SystemInformation.DragSize.Height / 2);
                dragBoxFromMouseDown = new Rectangle(point, SystemInformation.DragSize);
            }
        }
        /// <summary>
        /// A drag starts once the left button moves outside the threshold box, with the child
        /// itself as the drag data. Any move without the left button disarms the box.
        /// </summary>
        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            if (sender != null && e.Button == MouseButtons.Left)
            {
                if ((dragBoxFromMouseDown != Rectangle.Empty) && (!dragBoxFromMouseDown.Contains(e.X, e.Y)))
                {
                    DoDragDrop(sender, DragDropEffects.Move);
                }
            }
            else
            {
                this.dragBoxFromMouseDown = Rectangle.Empty;
            }
        }
        private void Control_ChangeFocus(object sender, EventArgs e)
        {
            InvokeChangeFocusedControl();
        }
        #endregion

        /// <summary>
        /// Enables drop handling, double buffering and user painting. The 2-pixel dock padding
        /// leaves a margin around the stacked zones.
        /// </summary>
        public StiTableZoneContainer()
        {
            InitializeComponent();
            this.AllowDrop = true;
            this.DoubleBuffered = true;
			this.SetStyle(ControlStyles.Selectable, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ContainerControl, true);
			DockPadding.All = 2;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer
		private System.ComponentModel.IContainer components = null;
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
		#endregion
	}
}
