/*
 * Hosts a vertical stack of zone controls that can be reordered by public calls or by mouse drag,
 * and removed through each zone's close button. Every added child is docked to the top, moved to
 * child index 0, focused, and hooked for focus changes, left-button press and move, and (for zone
 * controls) Closed. Focus changes are re-raised as ChangeFocusedControl. Moves and removals act on
 * the zone that currently holds focus, found by scanning Controls for IsFocused, and a removal
 * hands focus to a neighbour. During a drag the zone under the cursor is highlighted and the view
 * scrolls toward the cursor; on drop the focused zone takes that zone's index.
 */
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Viewer.Controls.Table.Menu
{
    [ToolboxItem(false)]
    public class StiTableZoneContainer : System.Windows.Forms.UserControl
    {
        #region Fields
        /// <summary>
        /// Press position in this container's client coordinates; OnDragOver compares the current
        /// cursor Y against it to pick the scroll direction.
        /// </summary>
        private System.Drawing.Point startPoint = new System.Drawing.Point(0, 0);
        /// <summary>
        /// Drag-size box centred on the last left-button press, in the pressed child's coordinates;
        /// Rectangle.Empty means no drag is pending.
        /// </summary>
        private System.Drawing.Rectangle dragBoxFromMouseDown;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Events
        /// <summary>
        /// Raised whenever any child gains or loses focus, through the handlers attached in
        /// OnControlAdded.
        /// </summary>
        public event System.EventHandler ChangeFocusedControl;
        private void InvokeChangeFocusedControl()
        {
            if (this.ChangeFocusedControl != null)
                this.ChangeFocusedControl(this, System.EventArgs.Empty);
        }
        #endregion

        #region Properties
        /// <summary>
        /// First zone child whose IsFocused is true, in Controls order, or null when no zone holds
        /// focus.
        /// </summary>
        public StiTableZoneControl FocusedControl
        {
            get
            {
                foreach (System.Windows.Forms.Control control in this.Controls)
                {
                    StiTableZoneControl FocusOpt = control as StiTableZoneControl;

                    if (FocusOpt != null)
                    {
                        if (FocusOpt.IsFocused)
                            return FocusOpt;
                    }
                }

                return null;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Removes the first focused zone and focuses the child just before it in the collection,
        /// or index 0 if the removed one was first. With three children and index 1 focused, Count
        /// drops to 2, index becomes 0 and Controls[0] gets focus.
        /// </summary>
        public void RemoveFocused()
        {
            for (int index = 0; index < this.Controls.Count; index++)
            {
                var control = this.Controls[index] as StiTableZoneControl;

                if (control.IsFocused)
                {
                    this.Controls.Remove(control);
                    // Nothing is left to take focus.
                    if (this.Controls.Count == 0) return;

                    index--;
                    if (index < 0)
                        index = 0;

                    // Keeps the neighbour index inside the shrunken collection before focusing it.
                    if (index >= this.Controls.Count)
                        index = this.Controls.Count - 1;

                    this.Controls[index].Focus();
                    break;
                }
            }
        }

        /// <summary>
        /// Closed handler path: only a focused zone is removed, and the zone before it takes focus.
        /// The close button that raises Closed exists only while focus is inside the zone, so a
        /// click on it normally passes this check.
        /// </summary>
        private void RemoveZoneControl(StiTableZoneControl zone)
        {
            if (zone != null)
            {
                if (zone.IsFocused)
                {
                    // Index is read before removal so the neighbour can be located afterwards.
                    int controlIndex = this.Controls.GetChildIndex(zone);
                    this.Controls.Remove(zone);

                    if (this.Controls.Count == 0) return;

                    controlIndex--;
                    if (controlIndex < 0)
                        controlIndex = 0;

                    if (controlIndex >= this.Controls.Count)
                        controlIndex = this.Controls.Count - 1;

                    this.Controls[controlIndex].Focus();

                    return;
                }
            }
        }

        /// <summary>
        /// Raises the focused zone's child index by one, unless it is already last, then refocuses
        /// it, since SetChildIndex alone does not keep focus on it.
        /// </summary>
        public void MoveUpFocused()
        {
            System.Windows.Forms.Control zone = null;
            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                StiTableZoneControl focControl = control as StiTableZoneControl;

                if (focControl.IsFocused)
                {
                    zone = focControl;
                    break;
                }
            }

            if (zone != null)
            {
                int controlIndex = this.Controls.IndexOf(zone);
                if (controlIndex < this.Controls.Count - 1)
                {
                    this.Controls.SetChildIndex(zone, controlIndex + 1);
                    zone.Focus();
                }
            }
        }

        /// <summary>
        /// Lowers the focused zone's child index by one, unless it is already at 0, then refocuses
        /// it.
        /// </summary>
        public void MoveDownFocused()
        {
            System.Windows.Forms.Control zone = null;
            foreach (System.Windows.Forms.Control control in this.Controls)
            {
                StiTableZoneControl focControl = control as StiTableZoneControl;

                if (focControl.IsFocused)
                {
                    zone = focControl;
                    break;
                }
            }

            if (zone != null)
            {
                int controlIndex = this.Controls.IndexOf(zone);
                if (controlIndex > 0)
                {
                    this.Controls.SetChildIndex(zone, controlIndex - 1);
                    zone.Focus();
                }
            }
        }

        /// <summary>
        /// Moves the focused zone, not the object carried in the drag data, to the given index. An
        /// index of -1 moves it to the end of the collection.
        /// </summary>
        private void MoveTo(int indexTo)
        {
            if (this.FocusedControl != null)
            {
                this.Controls.SetChildIndex(this.FocusedControl, indexTo);
                this.FocusedControl.Focus();
            }
        }

        /// <summary>
        /// Clears the drag highlight on every zone so that only one is marked at a time.
        /// </summary>
        private void RemoveDragFocus()
        {
            foreach (object control in this.Controls)
            {
                StiTableZoneControl zoneOpt = control as StiTableZoneControl;
                if (zoneOpt != null)
                    zoneOpt.IsDragOver = false;
            }
        }
        #endregion

        #region Override methods
        /// <summary>
        /// Index 0 places the new child at the front of the z-order. Focusing it makes it the
        /// target of later Move and Remove calls.
        /// </summary>
        protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.GotFocus += new System.EventHandler(this.Control_ChangeFocus);
            e.Control.LostFocus += new System.EventHandler(this.Control_ChangeFocus);
            e.Control.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Control_MouseDown);
            e.Control.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseMove);
            var zoneControl = e.Control as StiTableZoneControl;
            if (zoneControl != null)
            {
                // Zone controls raise Closed from their close button, which leads to
                // RemoveZoneControl.
                zoneControl.Closed += new System.EventHandler(ZoneControl_Closed);
            }
            e.Control.Dock = System.Windows.Forms.DockStyle.Top;
            base.Controls.SetChildIndex(e.Control, 0);
            e.Control.Focus();
        }

        void ZoneControl_Closed(object sender, System.EventArgs e)
        {
            var control = sender as Table.Menu.StiTableZoneControl;
            this.RemoveZoneControl(control);
        }

        /// <summary>
        /// Highlights the zone under the cursor and auto-scrolls. The scroll step is the
        /// press-to-cursor distance clamped to ±7. For a press at Y=100 and a cursor at Y=130, vert
        /// is -30 and is clamped to -7, so each DragOver event raises the scroll value by 7, kept
        /// within Minimum and Maximum.
        /// </summary>
        protected override void OnDragOver(System.Windows.Forms.DragEventArgs e)
        {
            base.OnDragOver(e);
            this.RemoveDragFocus();

            // DragEventArgs carries screen coordinates; the conversion puts them in the same space
            // as startPoint.
            System.Drawing.Point point = this.PointToClient(new System.Drawing.Point(e.X, e.Y));
            System.Windows.Forms.Control control = this.GetChildAtPoint(new System.Drawing.Point(point.X, point.Y));
            if (control != null)
            {
                StiTableZoneControl Zone = control as StiTableZoneControl;
                Zone.IsDragOver = true;
            }
            // Move is the only effect accepted, matching the effect offered in DoDragDrop.
            e.Effect = System.Windows.Forms.DragDropEffects.Move;

            int vert = this.startPoint.Y - point.Y;

            if (vert > 7)
                vert = 7;

            if (vert < -7)
                vert = -7;

            int val = this.VerticalScroll.Value - vert;

            if (val < this.VerticalScroll.Minimum)
                val = this.VerticalScroll.Minimum;

            if (val > this.VerticalScroll.Maximum)
                val = this.VerticalScroll.Maximum;

            this.VerticalScroll.Value = val;
        }

        protected override void OnDragDrop(System.Windows.Forms.DragEventArgs e)
        {
            base.OnDragDrop(e);
            this.RemoveDragFocus();

            System.Drawing.Point point = this.PointToClient(new System.Drawing.Point(e.X, e.Y));
            System.Windows.Forms.Control control = this.GetChildAtPoint(new System.Drawing.Point(point.X, point.Y));
            // IsDragOver flags are cleared first so no highlight survives the drop. If no child is
            // under the cursor, IndexOf returns -1 and MoveTo sends the focused zone to the end.
            int index = this.Controls.IndexOf(control);

            MoveTo(index);
        }

        /// <summary>
        /// Records the drag start. startPoint is shifted by the child's location into container
        /// coordinates, while the drag box stays in child coordinates because MouseMove reports
        /// positions in the same child's space.
        /// </summary>
        private void Control_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.startPoint = e.Location;
                this.startPoint.Offset(((System.Windows.Forms.Control)sender).Location.X, ((System.Windows.Forms.Control)sender).Location.Y);
                System.Drawing.Point p = new System.Drawing.Point(e.X - System.Windows.Forms.SystemInformation.DragSize.Width / 2, e.Y - System.Windows.Forms.SystemInformation.DragSize.Height / 2);
                this.dragBoxFromMouseDown = new System.Drawing.Rectangle(p, System.Windows.Forms.SystemInformation.DragSize);
            }
        }

        /// <summary>
        /// Releasing or lacking the left button cancels any pending drag. Once the cursor leaves
        /// the drag box with the button held, the sender becomes the drag data and DoDragDrop
        /// starts.
        /// </summary>
        private void Control_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (sender == null || e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                this.dragBoxFromMouseDown = System.Drawing.Rectangle.Empty;
                return;
            }
            if (this.dragBoxFromMouseDown != System.Drawing.Rectangle.Empty)
            {
                if (!this.dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    this.DoDragDrop(sender, System.Windows.Forms.DragDropEffects.Move);
                    return;
                }
            }
        }

        private void Control_ChangeFocus(object sender, System.EventArgs e)
        {
            this.InvokeChangeFocusedControl();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        public StiTableZoneContainer()
        {
            InitializeComponent();
            // Without AllowDrop the container would never receive OnDragOver or OnDragDrop.
            this.AllowDrop = true;
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.ContainerControl, true);
            // Leaves a 2-pixel border between the container's edge and the top-docked zones.
            this.DockPadding.All = 2;
        }
    }

}
