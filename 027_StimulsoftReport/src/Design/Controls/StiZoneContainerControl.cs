/*
 * Hosts a vertical, reorderable stack of zone controls. OnControlAdded docks each new child to the
 * top, moves it to index 0, focuses it, and wires its focus, mouse and close handlers. Focus
 * changes in any child are raised again as ChangeFocusedControl. The focused zone can be moved,
 * removed or dragged to a new place, with drag highlighting and auto-scroll. With no children, the
 * control paints a grayscale hint image and text.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Controls
{
    #region StiZoneContainerControl

    [ToolboxItem(false)]
    public class StiZoneContainerControl : UserControl
    {
        #region Constructors

        public StiZoneContainerControl()
        {
            this.InitializeComponent();

            this.AllowDrop = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            // With UserPaint and AllPaintingInWmPaint, all drawing happens in OnPaint, which
            // clears the surface itself.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ContainerControl, true);

            this.DockPadding.All = 2;

            this.BackColor = StiUX.InputBackground;
        }

        #endregion

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool ShowBorder { get; set; } = true;

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // StiZoneContainerControl
            this.AutoScroll = true;
            this.Name = "StiZoneContainerControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Size = new System.Drawing.Size(528, 576);
            this.ResumeLayout(false);
        }

        #endregion

        #region Events

        public event EventHandler ChangeFocusedControl;

        private void InvokeChangeFocusedControl()
        {
            if (this.ChangeFocusedControl != null) this.ChangeFocusedControl(this, EventArgs.Empty);
        }

        #endregion

        #region Override properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            // Always reports the theme input color; a value given to the setter reaches the base
            // control but is not returned here.
            get { return StiUX.InputForeground; }
            set { base.ForeColor = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            // Returns the theme input background whatever was assigned, matching the color OnPaint
            // clears to.
            get { return StiUX.InputBackground; }
            set { base.BackColor = value; }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Scans the children on each read and returns the first zone whose IsFocused is true, or
        /// null; callers that read it several times repeat the scan.
        /// </summary>
        public StiZoneControl FocusedControl
        {
            get
            {
                foreach (Control control in this.Controls)
                {
                    StiZoneControl zone = control as StiZoneControl;
                    if (zone != null)
                    {
                        if (zone.IsFocused) return zone;
                    }
                }
                return null;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image EmptyImage
        {
            get
            {
                return emptyImage;
            }
            set
            {
                // Stores a grayscale copy rather than the given image, so the empty-state hint is
                // drawn without color.
                emptyImage = Stimulsoft.Controls.Win.DotNetBar.ImageHelper.CreateGrayScaleImage(value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string EmptyText { get; set; }

        #endregion

        #region Methods

        private System.ComponentModel.Container components;
        /// <summary>
        /// Mouse-down position in container coordinates, used by OnDragOver to choose the
        /// auto-scroll direction.
        /// </summary>
        private Point startPoint;
        /// <summary>
        /// Area around the mouse-down point, in the pressed child's coordinates, that the pointer
        /// must leave before a drag starts; Empty while no left-button press is tracked.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        private Image emptyImage;

        /// <summary>
        /// Removes the first focused zone and focuses the child just before it. For example,
        /// removing index 2 of four children leaves three and focuses index 1; removing index 0
        /// clamps -1 to 0.
        /// </summary>
        public void RemoveFocused()
        {
            for (int index = 0; index < this.Controls.Count; index++)
            {
                StiZoneControl zone = this.Controls[index] as StiZoneControl;
                if (zone != null)
                {
                    if (zone.IsFocused)
                    {
                        this.Controls.Remove(zone);
                        if (this.Controls.Count == 0) return;
                        index--;
                        if (index < 0) index = 0;
                        if (index >= this.Controls.Count) index = this.Controls.Count - 1;
                        this.Controls[index].Focus();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the given zone only while it has focus; an unfocused zone stays. Focus then
        /// moves to the previous index, clamped as in RemoveFocused.
        /// </summary>
        private void RemoveZoneControl(StiZoneControl zone)
        {
            if (zone != null)
            {
                if (zone.IsFocused)
                {
                    int index = this.Controls.GetChildIndex(zone);
                    this.Controls.Remove(zone);
                    if (this.Controls.Count == 0) return;
                    index--;
                    if (index < 0) index = 0;
                    if (index >= this.Controls.Count) index = this.Controls.Count - 1;
                    this.Controls[index].Focus();
                }
            }
        }

        /// <summary>
        /// With Top docking a higher child index sits higher in the stack, so adding one moves the
        /// zone up a place; the last index is already topmost.
        /// </summary>
        public void MoveUpFocused()
        {
            if (this.FocusedControl != null)
            {
                int index = this.Controls.IndexOf(this.FocusedControl);
                if (index < this.Controls.Count - 1)
                {
                    this.Controls.SetChildIndex(this.FocusedControl, index + 1);
                    this.FocusedControl.Focus();
                }
            }
        }

        /// <summary>
        /// Lowers the child index by one, moving the zone down a place; index 0 is the bottom and
        /// stays put.
        /// </summary>
        public void MoveDownFocused()
        {
            if (this.FocusedControl != null)
            {
                int index = this.Controls.IndexOf(this.FocusedControl);
                if (index > 0)
                {
                    this.Controls.SetChildIndex(this.FocusedControl, index - 1);
                    this.FocusedControl.Focus();
                }
            }
        }

        private void MoveTo(int indexTo)
        {
            if (this.FocusedControl != null)
            {
                this.Controls.SetChildIndex(this.FocusedControl, indexTo);
                this.FocusedControl.Focus();
            }
        }

        /// <summary>
        /// Clears the drag highlight on every zone; IsDragOver repaints only zones whose flag
        /// actually changes.
        /// </summary>
        private void RemoveDragFocus()
        {
            foreach (object control in this.Controls)
            {
                StiZoneControl zone = control as StiZoneControl;
                if (zone != null)
                {
                    zone.IsDragOver = false;
                }
            }
        }

        #endregion

        #region Events override

        /// <summary>
        /// Every added child, zone or not, gets focus and mouse handlers so it can report focus
        /// changes and start a drag; only zones get the Closed handler.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.GotFocus += new EventHandler(Control_ChangeFocus);
            e.Control.LostFocus += new EventHandler(Control_ChangeFocus);
            e.Control.MouseDown += new MouseEventHandler(Control_MouseDown);
            e.Control.MouseMove += new MouseEventHandler(Control_MouseMove);

            StiZoneControl zone = e.Control as StiZoneControl;
            if (zone != null)
            {
                zone.Closed += new System.EventHandler(ZoneControl_Closed);
            }

            e.Control.Dock = DockStyle.Top;
            // Index 0 is docked last, so each new child goes to the bottom of the stack.
            this.Controls.SetChildIndex(e.Control, 0);
            e.Control.Focus();
            this.Invalidate();
        }

        private void ZoneControl_Closed(object sender, EventArgs e)
        {
            StiZoneControl zone = sender as StiZoneControl;
            RemoveZoneControl(zone);
            // Repaints once the last zone is gone so the empty-state hint appears.
            if (this.Controls.Count == 0) this.Invalidate();
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            RemoveDragFocus();

            Point point = this.PointToClient(new Point(e.X, e.Y));
            Control control = this.GetChildAtPoint(new Point(point.X, point.Y));
            if (control != null)
            {
                StiZoneControl zone = control as StiZoneControl;
                // A child that is not a StiZoneControl gets no drag highlight.
                if (zone != null) zone.IsDragOver = true;
            }

            e.Effect = DragDropEffects.Move;

            // Auto-scrolls by the gap between the drag start and the pointer, clamped to 7 pixels
            // per event and to the scroll range. For example, a start at Y 100 and a pointer at Y
            // 120 give -20, which clamps to -7, so the scroll value rises by 7.
            int moveDelta = this.startPoint.Y - point.Y;
            if (moveDelta > 7) moveDelta = 7;
            if (moveDelta < -7) moveDelta = -7;
            int newValue = this.VerticalScroll.Value - moveDelta;
            if (newValue < this.VerticalScroll.Minimum) newValue = this.VerticalScroll.Minimum;
            if (newValue > this.VerticalScroll.Maximum) newValue = this.VerticalScroll.Maximum;
            this.VerticalScroll.Value = newValue;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            RemoveDragFocus();

            Point point = this.PointToClient(new Point(e.X, e.Y));
            Control control = this.GetChildAtPoint(new Point(point.X, point.Y));
            // MoveTo moves the focused zone, not the dragged data, to the index of the child under
            // the drop point; IndexOf gives -1 when there is none.
            int index = this.Controls.IndexOf(control);

            MoveTo(index);
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            Graphics g = p.Graphics;
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);

            g.Clear(StiUX.InputBackground);

            // The hint is drawn only with no children, an image set and non-empty text.
            if (this.Controls.Count == 0 && EmptyImage != null && !string.IsNullOrEmpty(EmptyText))
            {
                using (System.Drawing.Font font = new System.Drawing.Font("Arial", 8))
                using (var brush = new System.Drawing.SolidBrush(StiUX.InputForegroundHint))
                {
                    var size = TextRenderer.MeasureText(EmptyText, font);

                    // Image and text are centered as one block. For example, with height 576, a
                    // 32-pixel image and 13-pixel text, the image top is (576 - 32 - 13) / 2 = 265
                    // and the text starts at 297 + 13 / 2 = 303.
                    var rectImage = new System.Drawing.Rectangle(
                        rect.X + (rect.Width - EmptyImage.Width) / 2,
                        rect.Y + (rect.Height - EmptyImage.Height - size.Height) / 2,
                        EmptyImage.Width, EmptyImage.Height);

                    g.DrawImage(EmptyImage, rectImage);

                    g.DrawString(EmptyText, font, brush, new PointF(
                        rect.X + (rect.Width - size.Width) / 2,
                        rectImage.Bottom + size.Height / 2));
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Skipped because OnPaint clears the whole surface with the theme color itself.
            return;
        }

        void Control_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.startPoint = e.Location;
                this.startPoint.Offset(((Control)sender).Location.X, ((Control)sender).Location.Y);

                // Builds a box of the system drag size centered on the press point, in the child's
                // coordinates like the later MouseMove positions.
                Point p = new Point(e.X - System.Windows.Forms.SystemInformation.DragSize.Width / 2, e.Y - System.Windows.Forms.SystemInformation.DragSize.Height / 2);
                this.dragBoxFromMouseDown = new Rectangle(p, System.Windows.Forms.SystemInformation.DragSize);
            }
        }

        void Control_MouseMove(object sender, MouseEventArgs e)
        {
            if (sender != null && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (this.dragBoxFromMouseDown != Rectangle.Empty &&
                    !this.dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    // The pressed child itself is the drag data, with Move as the only allowed
                    // effect.
                    this.DoDragDrop(sender, DragDropEffects.Move);
                }
            }
            else
            {
                // Any move without the left button ends tracking, so a later move cannot start a
                // drag from an old press.
                this.dragBoxFromMouseDown = Rectangle.Empty;
            }
        }

        void Control_ChangeFocus(object sender, EventArgs e)
        {
            this.InvokeChangeFocusedControl();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            this.Invalidate();
        }

        #endregion
    }

    #endregion
}
