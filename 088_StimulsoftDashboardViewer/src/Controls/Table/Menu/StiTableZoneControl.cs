/*
 * A focusable box that draws its own border and marks focus and drag-over state through its
 * colours. While focus is inside it, it shows a close button in its top-right corner. Clicking
 * that button raises Closed, which a host such as the zone container handles by removing it. Enter
 * and Leave of the box itself add and remove the button, while Enter and Leave of its children
 * only reset the background colour.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Viewer.Images;

namespace Stimulsoft.Dashboard.Viewer.Controls.Table.Menu
{
    [ToolboxItem(false)]
	public class StiTableZoneControl : UserControl
	{
        #region Fields
	    /// <summary>
	    /// Created on Enter and disposed on Leave, so it is null whenever focus is outside the
	    /// control.
	    /// </summary>
	    private StiButton closeButton;
        private bool isDragOver;
        private System.ComponentModel.IContainer components = null;
        #endregion

		#region Events
		/// <summary>
		/// Raised with null event args, so handlers must not read e.
		/// </summary>
		public event System.EventHandler Closed;
		internal void InvokeClosed()
		{
			Closed?.Invoke(this, null);
		}
		#endregion

		#region Properties
        /// <summary>
        /// True when the control or any of its children has focus.
        /// </summary>
        public bool IsFocused
        {
            get
            {
                return this.Focused || this.ContainsFocus;
            }
        }

        [DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsDragOver
        {
            get
            {
                return this.isDragOver;
            }
            set
            {
                if (this.isDragOver != value)
                {
                    this.isDragOver = value;
                    this.Invalidate();
                }
            }
        }
		#endregion

		#region Methods
	    private void OnUpdateLayout(object sender, System.EventArgs e)
	    {
            this.SetBackColor();
	    }

	    /// <summary>
	    /// Virtual so derived zones can choose their own background; it is reapplied on click, on
	    /// Enter and Leave, and when any child is entered or left.
	    /// </summary>
	    public virtual void SetBackColor()
	    {
	        this.BackColor = Color.White;
	    }

	    /// <summary>
	    /// The null check stops repeated Enter events from adding a second button. The button sits
	    /// 3 scaled pixels from the top and right edges and is anchored so it follows resizing.
	    /// Child index 0 puts it in front of other children.
	    /// </summary>
	    private void AddCloseButton()
	    {
            if (this.closeButton == null)
            {
                this.closeButton = new StiButton()
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Right,
                    Image = StiDashboardViewerImages.Controls.Remove(),
                    Width = StiScaleUI.I16,
                    Height = StiScaleUI.I16,
                    Location = new Point(ClientRectangle.Right - StiScaleUI.I16 - StiScaleUI.I3, StiScaleUI.I3)
                };
                this.closeButton.Click += new System.EventHandler(this.CloseButton_Click);
                this.Controls.Add(this.closeButton);
                this.Controls.SetChildIndex(this.closeButton, 0);
            }
	    }

	    private void CloseButton_Click(object sender, System.EventArgs e)
	    {
            this.InvokeClosed();
	    }

        private void RemoveCloseButton()
	    {
            if (this.closeButton != null & this.Controls.Contains(this.closeButton))
            {
                this.Controls.Remove(this.closeButton);
                // Disposed and cleared so the next Enter builds a new button.
                this.closeButton.Dispose();
                this.closeButton = null;
            }
	    }
		#endregion

		#region Override methods
	    /// <summary>
	    /// Child Enter and Leave events are tracked so that focus moving inside the box reapplies
	    /// the background colour; OnControlRemoved detaches them again.
	    /// </summary>
	    protected override void OnControlAdded(ControlEventArgs e)
	    {
	        base.OnControlAdded(e);
	        e.Control.Leave += OnUpdateLayout;
	        e.Control.Enter += OnUpdateLayout;
	    }

	    protected override void OnControlRemoved(ControlEventArgs e)
	    {
	        base.OnControlRemoved(e);
	        e.Control.Leave -= OnUpdateLayout;
	        e.Control.Enter -= OnUpdateLayout;
	    }

	    /// <summary>
	    /// Shrinks the client rectangle, then passes Right and Bottom as width and height. For a
	    /// 100×40 client the rectangle is X=1, Y=1, Right=98, Bottom=38, so the outline spans 1–99
	    /// by 1–39 and the fill covers 2–98 by 2–38, inside the outline.
	    /// </summary>
	    protected override void OnPaint(PaintEventArgs e)
	    {
	        var graphics = e.Graphics;
	        var rectBase = this.ClientRectangle;
	        rectBase.X++;
	        rectBase.Y++;
            rectBase.Width -= 3;
            rectBase.Height -= 3;

	        using (var br = new SolidBrush(this.GetLightBaseColor()))
	        using (var pen = new Pen(this.GetBaseColor()))
	        {
	            graphics.FillRectangle(br, rectBase.X + 1, rectBase.Y + 1, rectBase.Right - 1, rectBase.Bottom - 1);
                graphics.DrawRectangle(pen, rectBase.X, rectBase.Y, rectBase.Right, rectBase.Bottom);

                if (this.isDragOver)
                    graphics.DrawRectangle(Pens.DarkGray, rectBase.X, rectBase.Y, rectBase.Right, rectBase.Bottom);
	        }
	    }

        protected Color GetBaseColor()
        {
            // A focused zone gets a darker border (amount 30 against 20), which is why focus
            // changes call Invalidate.
            return StiColorUtils.Dark(Color.White, (byte)(this.IsFocused ? 30 : 20));
        }

        protected Color GetLightBaseColor()
        {
            return StiColorUtils.Light(this.GetBaseColor(), (byte)20);
        }

	    /// <summary>
	    /// Focusing on click makes a click on the zone's empty area select it, so the container's
	    /// focused-zone operations target it.
	    /// </summary>
	    protected override void OnClick(System.EventArgs e)
	    {
            base.OnClick(e);
            this.Focus();
            this.SetBackColor();
	        this.Invalidate();
	    }

	    /// <summary>
	    /// Leave and Enter fire when focus crosses the control's boundary, which is why the close
	    /// button is tied to them and not to child focus changes.
	    /// </summary>
	    protected override void OnLeave(System.EventArgs e)
	    {
	        base.OnLeave(e);
            this.SetBackColor();
            this.RemoveCloseButton();
	        this.Invalidate();
	    }

        protected override void OnEnter(System.EventArgs e)
	    {
	        base.OnEnter(e);
            this.SetBackColor();
	        this.AddCloseButton();
	        this.Invalidate();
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

        public StiTableZoneControl()
        {
            InitializeComponent();

            // In design mode the custom painting styles are not applied.
            if (this.DesignMode) return;

            // Double buffering with UserPaint and AllPaintingInWmPaint lets OnPaint draw
            // everything without flicker.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ContainerControl, true);
        }
    }

}
