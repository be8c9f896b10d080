/*
 * Implements a toolbar panel that keeps a fixed height, turns four margin properties into scaled
 * padding, and hides docked children that reach a strip at its right edge. On the first paint it
 * records which children are already hidden. Every paint after that rebuilds the overflow list and
 * draws a down-arrow button when the list holds anything. Clicking that button moves the
 * overflowed children into a new panel shown in a popup under the button. Closing the popup moves
 * them back to the front of the toolbar's child list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base;

namespace Stimulsoft.Controls;

[ToolboxItem(false)]
[Designer(typeof(StiToolBarDesigner))]
public class StiToolBar : StiPanel
{
    #region Fields
    [Category("Stimulsoft")]
    [DefaultValue(true)]
    public bool FixedHeight { get; set; } = true;

    [Category("Stimulsoft")]
    [DefaultValue(null)]
    public int? FixedHeightValue { get; set; }

    /// <summary>
    /// Cleared on the first paint, after which realInvisibleControls is no longer filled from the
    /// child list.
    /// </summary>
    private bool firstPaint = true;

    /// <summary>
    /// Children hidden by their owner rather than by overflow; the overflow check never forces them
    /// visible, and they do not count toward the more button or the popup width.
    /// </summary>
    private List<Control> realInvisibleControls = [];

    /// <summary>
    /// Rebuilt on every paint with the docked children that no longer fit; FillMorePanel moves
    /// exactly these into the popup.
    /// </summary>
    private List<Control> moreControls = [];

    /// <summary>
    /// Width of the overflow strip at the right edge; children whose right edge reaches it count as
    /// overflowed.
    /// </summary>
    private int moreButtonWidth = StiScaleUI.I10;
    #endregion Fields

    #region Properties
    /// <summary>
    /// Margins are stored unscaled; SetToolbarPadding scales all four into base.Padding whenever
    /// one changes.
    /// </summary>
    private int leftMargin = 3;

    [Category("Stimulsoft")]
    [DefaultValue(3)]
    public int LeftMargin
    {
        get
        {
            return this.leftMargin;
        }
        set
        {
            if (this.leftMargin != value)
            {
                this.leftMargin = value;
                this.SetToolbarPadding();
            }
        }
    }

    private int rightMargin = 3;

    [Category("Stimulsoft")]
    [DefaultValue(3)]
    public int RightMargin
    {
        get
        {
            return this.rightMargin;
        }
        set
        {
            if (this.rightMargin != value)
            {
                this.rightMargin = value;
                this.SetToolbarPadding();
            }
        }
    }

    private int topMargin = 3;

    [Category("Stimulsoft")]
    [DefaultValue(3)]
    public int TopMargin
    {
        get
        {
            return this.topMargin;
        }
        set
        {
            if (this.topMargin != value)
            {
                this.topMargin = value;
                this.SetToolbarPadding();
            }
        }
    }

    private int bottomMargin = 3;

    [Category("Stimulsoft")]
    [DefaultValue(3)]
    public int BottomMargin
    {
        get
        {
            return this.bottomMargin;
        }
        set
        {
            if (this.bottomMargin != value)
            {
                this.bottomMargin = value;
                this.SetToolbarPadding();
            }
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    new public DockPaddingEdges DockPadding
    {
        get
        {
            return base.DockPadding;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    new public Padding Padding
    {
        get
        {
            return base.Padding;
        }
        // Assignments are ignored, so base.Padding stays what SetToolbarPadding derives from the
        // margins.
        set
        {
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    new public Padding Margin
    {
        get
        {
            return base.Margin;
        }
        // Assignments are ignored, so the outer margin stays at its base value.
        set
        {
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool AllowDrawBorder
    {
        get
        {
            // Always false, and assignments are ignored; OnPaint draws borders from DrawBorder
            // instead.
            return false;
        }
        set
        {
        }
    }

    private StiToolBarBorderStyle drawBorder = StiToolBarBorderStyle.None;

    [Category("Stimulsoft")]
    [DefaultValue(StiToolBarBorderStyle.None)]
    public StiToolBarBorderStyle DrawBorder
    {
        get
        {
            return this.drawBorder;
        }
        set
        {
            if (this.drawBorder != value)
            {
                this.drawBorder = value;
                this.Invalidate();
            }
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsMouseOverMoreButton
    {
        get
        {
            return this.isMouseOverMoreButton;
        }
        set
        {
            if (this.isMouseOverMoreButton != value)
            {
                this.isMouseOverMoreButton = value;
                // Only the more-button strip is invalidated, so a hover change repaints just that
                // area.
                this.Invalidate(this.GetMoreButtonRectangle());
            }
        }
    }
    #endregion Properties

    protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
    {
        this.SetToolbarPadding();
        // Padding is reapplied before the height is worked out. With no FixedHeightValue, margins
        // above 3 add scaled height: TopMargin 5 and BottomMargin 3 give DefaultToolbarHeight +
        // I(2) + I(0). Margins below 3 reduce it.
        if (FixedHeight) height = FixedHeightValue ??
            Base.Drawing.StiUX.DefaultToolbarHeight + StiScaleUI.I(this.TopMargin - 3) + 
            StiScaleUI.I(this.BottomMargin - 3);

        base.SetBoundsCore(x, y, width, height, specified);
    }

    public StiToolBar()
    {
        // ResizeRedraw repaints the whole toolbar on each resize, and every repaint reruns the
        // overflow check, so the more button follows width changes.
        base.SetStyle(ControlStyles.ResizeRedraw, true);
        SetToolbarPadding();
    }

    protected override Color GetBorderColor()
    {
        if (!this.Enabled)
        {
            return Base.Drawing.StiUX.GetButtonBorderDisabled(this.ControlTheme);
        }
        return Base.Drawing.StiUX.GetSeparator(this.ControlTheme);
    }

    private void SetToolbarPadding()
    {
        base.Padding = new Padding(
            Base.StiScaleUI.I(this.LeftMargin), 
            Base.StiScaleUI.I(this.TopMargin),
            Base.StiScaleUI.I(this.RightMargin), 
            Base.StiScaleUI.I(this.BottomMargin));
    }

    /// <summary>
    /// The client area inset by each scaled margin.
    /// </summary>
    public Rectangle GetDockableRectangle()
    {
        var rect = this.ClientRectangle;
        rect.X += StiScaleUI.I(this.LeftMargin);
        rect.Y += StiScaleUI.I(this.TopMargin);
        rect.Width -= StiScaleUI.I(this.LeftMargin + this.RightMargin);
        rect.Height -= StiScaleUI.I(this.TopMargin + this.BottomMargin);

        return rect;
    }

    public void CloseMorePopup()
    {
        this.morePopup?.Close();
    }

    #region MorePanel
    private StiPopup morePopup;

    /// <summary>
    /// Spans the full client height at the right edge; both hover and click tests use this
    /// rectangle.
    /// </summary>
    private Rectangle GetMoreButtonRectangle()
    {
        return new Rectangle(
            x: this.ClientRectangle.Right - this.moreButtonWidth,
            y: this.ClientRectangle.Y,
            width: this.moreButtonWidth,
            height: this.ClientRectangle.Height);
    }
    
    /// <summary>
    /// A square with side moreButtonWidth whose bottom sits StiScaleUI.I4 above the client bottom.
    /// </summary>
    private Rectangle GetArrowMoreButtonRectangle()
    {
        return new Rectangle(
            this.ClientRectangle.Right - this.moreButtonWidth,
            this.ClientRectangle.Bottom - StiScaleUI.I4 - this.moreButtonWidth,
            this.moreButtonWidth,
            this.moreButtonWidth);
    }

    private Panel morePanel;

    private bool isMouseOverMoreButton;

    private void CheckStateButtons()
    {
        this.moreControls.Clear();
        foreach (Control control in this.Controls)
        {
            // Only children docked Left, Top or Bottom take part; Right, None and Fill children
            // are never hidden or moved.
            if (control.Dock != DockStyle.Right &&
                control.Dock != DockStyle.None &&
                control.Dock != DockStyle.Fill)
            {
                bool visible = this.ChildReallyVisible(control);

                // An owner-hidden child joins the list only after another child has already
                // overflowed, so it travels into the popup without counting toward the button or
                // the panel width.
                if (realInvisibleControls.Contains(control))
                {
                    if (this.moreControls.Count > 0)
                    {
                        this.moreControls.Add(control);
                    }
                }
                else
                {
                    // Visible is reassigned on every check, so an overflowed child shows again
                    // once the toolbar is wide enough.
                    control.Visible = visible;
                    if (!visible) 
                        this.moreControls.Add(control);
                }
            }
        }
    }

    private bool IsShowMoreButton()
    {
        var showMoreButton = false;
        foreach (Control control in this.moreControls)
        {
            if (!realInvisibleControls.Contains(control))
            {
                showMoreButton = true;
                break;
            }
        }
        // The button also shows while morePanel still holds children. That happens while the popup
        // is open, because the rebuilt list no longer contains those children.
        return showMoreButton || (this.morePanel != null && this.morePanel.Controls.Count > 0);
    }

    private void PaintMoreButton(Graphics g)
    {
        if (this.IsShowMoreButton())
        {
            var bgColor = this.isMouseOverMoreButton ?
                Base.Drawing.StiUX.InputBackgroundMouseOver :
                Base.Drawing.StiUX.Background;

            using (var brush = new SolidBrush(bgColor))
            {
                g.FillRectangle(brush, this.GetMoreButtonRectangle());
            }

            StiButtonHelper.DrawDownArrow(g, this.GetArrowMoreButtonRectangle(), true, false);
        }
    }
    
    public bool ChildReallyVisible(Control child)
    {
        // The comparison is strict. With a client right edge of 200 and moreButtonWidth 10, a
        // child ending at 189 stays visible, while one ending at 190 overflows.
        return this.ClientRectangle.Right - moreButtonWidth > child.Right;
    }

    private void FillMorePanel()
    {
        // The width starts at a small inset and grows by the width of each moved child that its
        // owner has not hidden. CreateMorePopup then sizes the popup to match.
        this.morePanel.Width = StiScaleUI.I4;
        foreach (var control in this.moreControls)
        {
            this.Controls.Remove(control);
            this.morePanel.Controls.Add(control);
            if (!this.realInvisibleControls.Contains(control))
            {
                // Only children whose type has a SubItems property get their EventExpanded and
                // EventCollapsed events bound by reflection to the two private handlers. Renaming
                // those handlers breaks this binding.
                var prop = control.GetType()
                    .GetProperty("SubItems", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (prop != null)
                {
                    var eventInfo = control.GetType()
                        .GetEvent("EventExpanded", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (eventInfo != null)
                    {
                        var methodInfo = this.GetType()
                            .GetMethod("Control_EventExpanded", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        var del = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, methodInfo);
                        eventInfo.AddEventHandler(control, del);
                    }
                    eventInfo = control.GetType()
                        .GetEvent("EventCollapsed", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (eventInfo != null)
                    {
                        var methodInfo = this.GetType()
                            .GetMethod("Control_EventCollapsed", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        var del = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, methodInfo);
                        eventInfo.AddEventHandler(control, del);
                    }
                }

                // The overflow check hid this child, so it is shown again inside the panel.
                control.Visible = true;
                this.morePanel.Width += control.Width;
            }
        }
    }

    private void CreateMorePanel()
    {
        // The panel is rebuilt for each popup, because CheckMoreButtonClick disposes the old one.
        if (this.morePanel == null)
        {
            this.morePanel = new Panel();
            this.morePanel.Paint += PanelRootPainter;
        }

        this.morePanel.Height = this.Height;
        this.morePanel.BackColor = Base.Drawing.StiUX.Background;
        this.morePanel.Padding = new Padding(StiScaleUI.I2);
    }

    private void CreateMorePopup()
    {
        if (this.morePopup == null)
        {
            this.morePopup = new StiPopup(this.morePanel);
            this.morePopup.Closed += MorePopup_Closed;
        }
        this.morePopup.Size = this.morePanel.Size;
    }
    #endregion

    protected override void OnClick(System.EventArgs e)
    {
        base.OnClick(e);
        this.CheckMoreButtonClick();
    }
    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        var rect = this.GetMoreButtonRectangle();
        var pnt = PointToClient(Cursor.Position);
        var contains = rect.Contains(pnt);
        this.IsMouseOverMoreButton = contains;
    }
        
    protected override void OnMouseLeave(System.EventArgs e)
    {
        base.OnMouseLeave(e);
        this.IsMouseOverMoreButton = false;
    }

    private void Control_EventExpanded(object sender, System.EventArgs e)
    {
        // While an overflowed child is expanded, AutoClose is off so the popup stays open;
        // collapsing the child turns it back on.
        if (this.morePopup != null) this.morePopup.AutoClose = false;
    }

    private void Control_EventCollapsed(object sender, System.EventArgs e)
    {
        if (this.morePopup != null) this.morePopup.AutoClose = true;
    }

    protected override void OnPaint(PaintEventArgs p)
    {
        base.OnPaint(p);
        // Hidden children are captured before CheckStateButtons starts setting Visible itself.
        // After that, Visible alone can't tell overflow-hidden children from owner-hidden ones.
        if (firstPaint)
        {
            firstPaint = false;
            foreach (Control control in this.Controls)
            {
                if (!control.Visible) this.realInvisibleControls.Add(control);
            }
        }

        var g = p.Graphics;
        // All draws a full border and Bottom draws a single bottom line; with neither, a dashed
        // outline marks the bounds in design mode.
        if (this.DrawBorder == StiToolBarBorderStyle.All)
        {
            StiButtonHelper.DrawButtonBorder(g, this.ClientRectangle, this.GetBorderColor());
        }
        else if (this.DrawBorder == StiToolBarBorderStyle.Bottom)
        {
            var borderColor = this.GetBorderColor();
            Base.Drawing.StiDrawing.DrawLine(g, borderColor, this.ClientRectangle.X, this.ClientRectangle.Bottom, this.ClientRectangle.Right, this.ClientRectangle.Bottom);
        }
        else if (this.DesignMode)
        {
            using (var pen = new Pen(Base.Drawing.StiUX.GetSeparator(this.ControlTheme)))
            {
                pen.DashStyle = DashStyle.Dash;
                g.DrawRectangle(pen, this.ClientRectangle);
            }
        }
        // The overflow list is rebuilt before PaintMoreButton reads it.
        this.CheckStateButtons();
        PaintMoreButton(g);
    }

    void PanelRootPainter(object sender, PaintEventArgs e)
    {
        var g = e.Graphics;
        var panel = sender as Control;
        var rect = panel.ClientRectangle;

        Base.Drawing.StiDrawing.FillRectangle(g, Base.Drawing.StiUX.Background, rect);
        // The outline sits one pixel in from the right and bottom so that it falls inside the
        // client area.
        Base.Drawing.StiDrawing.DrawRectangle(g, Base.Drawing.StiUX.InputBorder, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
    }

    private void ControlVisibleChanged(object sender, EventArgs e)
    {
        var control = sender as Control;
        // Showing a child removes it from realInvisibleControls; hiding adds it once.
        if (control.Visible)
        {
            if (this.realInvisibleControls.Contains(control))
            {
                this.realInvisibleControls.Remove(control);
            }
        }
        else
        {
            if (!this.realInvisibleControls.Contains(control))
            {
                this.realInvisibleControls.Add(control);
            }
        }
    }

    private void CheckMoreButtonClick()
    {
        // Nothing happens when there is nothing to show. Otherwise the earlier popup and panel are
        // disposed, so each click builds them fresh from the current overflow list.
        if (!this.IsShowMoreButton()) return;

        this.morePopup?.Dispose();
        this.morePopup = null;
        this.morePanel?.Dispose();
        this.morePanel = null;
        
        var moreFlag = this.GetMoreButtonRectangle();
        var currPoint = this.PointToClient(Cursor.Position);
        if (moreFlag.Contains(currPoint))
        {
            this.CreateMorePanel();
            this.FillMorePanel();
            this.CreateMorePopup();
            // The popup opens at the button's left edge on screen, StiScaleUI.I2 below its bottom.
            this.morePopup.Show(new Point(this.RectangleToScreen(moreFlag).Left, this.RectangleToScreen(moreFlag).Bottom + StiScaleUI.I2));
        }                
    }

    private void MorePopup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
        this.SuspendLayout();
        // Children are taken from the end of the panel and each inserted at index 0, which keeps
        // their order: panel A, B, C returns as A, B, C at the front. WinForms docks higher-index
        // children first, so these are docked last.
        while (this.morePanel.Controls.Count > 0)
        {
            var control = this.morePanel.Controls[this.morePanel.Controls.Count - 1];
            this.morePanel.Controls.Remove(control);
            this.Controls.Add(control);
            this.Controls.SetChildIndex(control, 0);
        }
        this.ResumeLayout();
        // Clears the hover state so the button repaints without the highlight.
        this.IsMouseOverMoreButton = false;
    }
}
