/*
 * Lays out toolbar buttons docked inside a panel and moves those that no longer fit into a
 * drop-down popup opened from a strip at the right edge. Margin properties are turned into scaled
 * base padding, and SetBoundsCore derives the height from them when FixedHeight is set. On the
 * first paint it records which children are already hidden. On every paint it measures each
 * side-docked child against the strip, hides those that overflow and lists them for the popup. A
 * click on the strip moves the listed children into a fresh panel shown in a popup, and closing
 * the popup moves them back to the lowest child indexes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Represents a toolbar control.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(StiToolBarDesigner))]
    public class StiToolBar : StiPanel
    {
        #region Fields
        /// <summary>
        /// Holds the overflowed children while the popup is open. It is rebuilt on each click of
        /// the strip and painted by PanelRootPainter.
        /// </summary>
        private Panel morePanel;
        private StiPopup morePopup;

        /// <summary>
        /// Stays true until the first paint, which copies every child hidden at that moment into
        /// realInvisibleControls.
        /// </summary>
        private bool firstPaint = true;

        /// <summary>
        /// Hover state of the strip. It selects the strip's fill colour in PaintMoreButton.
        /// </summary>
        private bool isMouseOverMoreButton = false;

        /// <summary>
        /// Children hidden by their owner rather than by overflow. CheckStateButtons never changes
        /// their Visible, and they alone never make the strip appear.
        /// </summary>
        private List<Control> realInvisibleControls = new List<Control>();

        /// <summary>
        /// Children that did not fit on the last paint, in child index order. CheckStateButtons
        /// rebuilds this list and FillMorePanel reads it.
        /// </summary>
        private List<Control> moreControls = new List<Control>();

        /// <summary>
        /// Width of the strip at the right edge. A child must end to the left of it to stay on the
        /// toolbar.
        /// </summary>
        private int moreButtonWidth = Base.StiScaleUI.I10;
        #endregion

        #region Properties

        /// <summary>
        /// When true, SetBoundsCore replaces any requested height with FixedHeightValue or the
        /// derived default.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool FixedHeight { get; set; } = true;

        /// <summary>
        /// Gets or sets toolbar height, If FixedHeight is equal true.
        /// </summary>
        [DefaultValue(null)]
        [Category("Stimulsoft")]
        public int? FixedHeightValue { get; set; } = null;

        private int leftMargin = 3;
        /// <summary>
        /// Gets or sets value of left margin in toolbar. This margin is scaled.
        /// </summary>
        [DefaultValue(3)]
        [Category("Stimulsoft")]
        public int LeftMargin
        {
            get
            {
                return leftMargin;
            }
            set
            {
                // Each margin setter reapplies the scaled padding only when the value actually
                // changes, and the other three margins work the same way.
                if (leftMargin != value)
                {
                    this.leftMargin = value;
                    SetToolbarPadding();
                }
            }
        }

        private int rightMargin = 3;
        /// <summary>
        /// Gets or sets value of right margin in toolbar. This margin is scaled.
        /// </summary>
        [DefaultValue(3)]
        [Category("Stimulsoft")]
        public int RightMargin
        {
            get
            {
                return rightMargin;
            }
            set
            {
                if (rightMargin != value)
                {
                    this.rightMargin = value;
                    SetToolbarPadding();
                }
            }
        }

        private int topMargin = 3;
        /// <summary>
        /// Gets or sets value of top margin in toolbar. This margin is scaled.
        /// </summary>
        [DefaultValue(3)]
        [Category("Stimulsoft")]
        public int TopMargin
        {
            get
            {
                return topMargin;
            }
            set
            {
                if (topMargin != value)
                {
                    this.topMargin = value;
                    SetToolbarPadding();
                }
            }
        }

        private int bottomMargin = 3;
        /// <summary>
        /// Gets or sets value of bottom margin in toolbar. This margin is scaled.
        /// </summary>
        [DefaultValue(3)]
        [Category("Stimulsoft")]
        public int BottomMargin
        {
            get
            {
                return bottomMargin;
            }
            set
            {
                if (bottomMargin != value)
                {
                    this.bottomMargin = value;
                    SetToolbarPadding();
                }
            }
        }

        /// <summary>
        /// Hidden from the designer and read-only, so padding comes only from the four margin
        /// properties.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DockPaddingEdges DockPadding
        {
            get
            {
                return base.DockPadding;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Padding Padding
        {
            get
            {
                return base.Padding;
            }
            // Assignments are ignored, because the base padding is written only by
            // SetToolbarPadding from the margins.
            set
            {
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Padding Margin
        {
            get
            {
                return base.Margin;
            }
            // Assignments are ignored as for Padding, so the outer margin keeps its base value.
            set
            {
            }
        }

        /// <summary>
        /// Always reports false. The toolbar draws its own lines in OnPaint from DrawBorder and
        /// LineStyle.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AllowDrawBorder
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        private StiToolBarBorderStyle drawBorder = StiToolBarBorderStyle.None;
        [DefaultValue(StiToolBarBorderStyle.None)]
        [Category("Stimulsoft")]
        public StiToolBarBorderStyle DrawBorder
        {
            get
            {
                return drawBorder;
            }
            set
            {
                if (drawBorder != value)
                {
                    // When this is anything other than None, OnPaint ignores LineStyle.
                    drawBorder = value;
                    Invalidate();
                }
            }
        }

        private StiControlStyle controlStyle = StiControlStyle.Reset;
        /// <summary>
        /// Gets or sets the look of the toolbar: the fill it takes (see StiControlStyle).
        /// </summary>
        [DefaultValue(StiControlStyle.Reset)]
        [Category("Stimulsoft")]
        public StiControlStyle ControlStyle
        {
            get
            {
                return controlStyle;
            }
            set
            {
                // Flat switches BackFill to the input background, and any value other than Reset
                // switches it to the plain background. Reset leaves BackFill as it is.
                if (controlStyle == value) return;
                controlStyle = value;
                if (value == StiControlStyle.Flat)
                    BackFill = StiFill.InputBackground;
                else if (value != StiControlStyle.Reset)
                    BackFill = StiFill.Background;
            }
        }

        private StiToolBarLineStyle lineStyle = StiToolBarLineStyle.Null;
        /// <summary>
        /// Gets or sets the line the toolbar draws: none, a border solid or dotted, or a line along its bottom
        /// (where DrawBorder draws none).
        /// </summary>
        [DefaultValue(StiToolBarLineStyle.Null)]
        [Category("Stimulsoft")]
        public StiToolBarLineStyle LineStyle
        {
            get
            {
                return lineStyle;
            }
            set
            {
                if (lineStyle != value)
                {
                    lineStyle = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsMouseOverMoreButton
        {
            get
            {
                return isMouseOverMoreButton;
            }
            set
            {
                if (isMouseOverMoreButton != value)
                {
                    isMouseOverMoreButton = value;
                    // Only the strip is repainted, because hover changes nothing else.
                    Invalidate(GetMoreButtonRectangle());
                }
            }
        }
        #endregion

        #region Methods.Override
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            SetToolbarPadding();

            // The height moves with how far the top and bottom margins differ from their initial
            // value of 3. For example, TopMargin 5 and BottomMargin 3 add I(2) + I(0) to the
            // default toolbar height. FixedHeightValue, when set, is used as given and is not
            // scaled.
            if (FixedHeight)
                height = FixedHeightValue ?? Base.Drawing.StiUX.DefaultToolbarHeight + Base.StiScaleUI.I(this.TopMargin - 3) + Base.StiScaleUI.I(this.BottomMargin - 3);

            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override Color GetBorderColor()
        {
            // A disabled toolbar takes the disabled button border colour, and an enabled one takes
            // the separator colour.
            if (!Enabled)
                return Base.Drawing.StiUX.GetButtonBorderDisabled(ControlTheme);

            return Base.Drawing.StiUX.GetSeparator(ControlTheme);
        }
        #endregion

        #region Methods
        private void SetToolbarPadding()
        {
            // Each margin is scaled separately through StiScaleUI.I and written to the base
            // padding that docking lays out against.
            base.Padding = new Padding(
                Base.StiScaleUI.I(this.LeftMargin), 
                Base.StiScaleUI.I(this.TopMargin), 
                Base.StiScaleUI.I(this.RightMargin), 
                Base.StiScaleUI.I(this.BottomMargin));
        }

        public Rectangle GetDockableRectangle()
        {
            // The client area minus the scaled margins, which is the region docked children can
            // occupy.
            var dockRect = ClientRectangle;
            dockRect.X += Base.StiScaleUI.I(this.LeftMargin);
            dockRect.Y += Base.StiScaleUI.I(this.TopMargin);
            dockRect.Width -= Base.StiScaleUI.I(this.LeftMargin + this.RightMargin);
            dockRect.Height -= Base.StiScaleUI.I(this.TopMargin + this.BottomMargin);

            return dockRect;
        }

        public void CloseMorePopup()
        {
            morePopup?.Close();
        }

        private Rectangle GetMoreButtonRectangle()
        {
            // A full-height strip of moreButtonWidth at the right edge. It is used for hit tests,
            // for hover invalidation and for the fill.
            return new Rectangle(ClientRectangle.Right - moreButtonWidth, ClientRectangle.Y, moreButtonWidth, ClientRectangle.Height);
        }

        private Rectangle GetArrowMoreButtonRectangle()
        {
            // A square of moreButtonWidth at the right edge, raised I4 above the bottom, where the
            // down arrow is drawn.
            return new Rectangle(
                ClientRectangle.Right - moreButtonWidth,
                ClientRectangle.Bottom - Base.StiScaleUI.I4 - moreButtonWidth,
                moreButtonWidth,
                moreButtonWidth);
        }

        private void CheckStateButtons()
        {
            // The list is rebuilt on every paint. Only children docked Left, Top or Bottom are
            // measured, so Right, Fill and undocked children never go to the popup. Children are
            // visited in index order, which runs from the rightmost left-docked button leftward.
            moreControls.Clear();
            foreach (Control child in Controls)
            {
                if (child.Dock != DockStyle.Right && child.Dock != DockStyle.None && child.Dock != DockStyle.Fill)
                {
                    var reallyVisible = ChildReallyVisible(child);
                    // Owner-hidden children keep their visibility. They join the list only after
                    // an earlier child has already overflowed.
                    if (realInvisibleControls.Contains(child))
                    {
                        if (moreControls.Count > 0)
                        {
                            moreControls.Add(child);
                        }
                    }
                    else
                    {
                        // Visibility is written back on each paint, so a child hidden by overflow
                        // reappears once the toolbar is wide enough.
                        child.Visible = reallyVisible;
                        if (!reallyVisible) 
                        {
                            moreControls.Add(child);
                        }
                    }
                }
            }
        }

        private bool IsShowMoreButton()
        {
            // The strip is shown while any overflowed child is not owner-hidden, or while the
            // popup panel still holds children.
            var show = false;
            foreach (var control in moreControls)
            {
                if (!realInvisibleControls.Contains(control))
                {
                    show = true;
                    break;
                }
            }
            return show || morePanel != null && morePanel.Controls.Count > 0;
        }

        private void PaintMoreButton(Graphics g)
        {
            if (IsShowMoreButton())
            {
                // The fill switches to the input hover colour while the cursor is over the strip.
                var color = isMouseOverMoreButton
                    ? Base.Drawing.StiUX.InputBackgroundMouseOver
                    : Base.Drawing.StiUX.Background;

                using (var soldBrush = new SolidBrush(color))
                {
                    g.FillRectangle(soldBrush, GetMoreButtonRectangle());
                }

                StiButtonHelper.DrawDownArrow(g, GetArrowMoreButtonRectangle(), true, false);
            }
        }
        /// <summary>
        /// The buttons in the order they stand on the toolbar: docked to the left, the last added
        /// (lowest index) stands rightmost.
        /// </summary>
        private List<Control> GetButtonsInOrder()
        {
            // Reverses the child collection. For example, Controls [C, B, A] gives [A, B, C],
            // which is left-to-right order.
            var controls = new List<Control>();
            for (int index = Controls.Count - 1; index >= 0; index--)
                controls.Add(Controls[index]);
            return controls;
        }

        private static bool IsSeparator(Control control)
        {
            return control is StiToolButton button && button.Style == StiToolBarButtonStyle.Separator;
        }

        /// <summary>
        /// Hides the separators that separate nothing: those at the start or end of the toolbar
        /// and those that follow another separator once hidden buttons are skipped.
        /// </summary>
        public void CheckSeparators()
        {
            // afterButton records whether a visible non-separator has appeared since the last
            // separator, and invisible buttons are skipped. lastSeparator remembers a shown
            // separator that has nothing visible after it. For example, in [Sep, A, Sep, Sep, B,
            // Sep] the first Sep is hidden, the one after A is shown, the next is hidden, and the
            // final one is shown and then hidden below as trailing.
            Control lastSeparator = null;
            var afterButton = false;
            foreach (var control in GetButtonsInOrder())
            {
                if (IsSeparator(control))
                {
                    control.Visible = afterButton;
                    if (afterButton) lastSeparator = control;
                    afterButton = false;
                }
                else if (control.Visible)
                {
                    afterButton = true;
                    lastSeparator = null;
                }
            }

            // A separator with no visible button after it is the last thing on the toolbar, so it
            // is hidden.
            if (lastSeparator != null)
                lastSeparator.Visible = false;
        }

        /// <summary>
        /// Sizes the toolbar to hold its visible buttons between its margins.
        /// </summary>
        public void DoAutoSize()
        {
            // Width is the horizontal padding plus each visible child's width and horizontal
            // margin, as for one row of buttons. Height takes the tallest visible child with its
            // vertical margins and applies only when FixedHeight is off.
            var width = Padding.Left + Padding.Right;
            var height = 0;
            foreach (Control control in Controls)
            {
                if (!control.Visible) continue;
                width += control.Width + control.Margin.Horizontal;
                height = Math.Max(height, control.Height + control.Margin.Vertical);
            }

            Width = width;
            if (!FixedHeight)
                Height = height + Padding.Top + Padding.Bottom;
        }

        public bool ChildReallyVisible(Control child)
        {
            // The comparison is strict. With a 200-pixel client width and a 10-pixel strip, a
            // child ending at 189 fits and one ending at 190 overflows.
            return ClientRectangle.Right - moreButtonWidth > child.Right;
        }

        private void FillMorePanel()
        {
            // The width starts at I4, which covers the I2 padding on each side set in
            // CreateMorePanel, and grows by each shown child's width.
            morePanel.Width = Base.StiScaleUI.I4;
            foreach (var control in moreControls)
            {
                // Each child leaves the toolbar before it joins the panel. Owner-hidden children
                // move too, but they stay hidden and add no width.
                Controls.Remove(control);
                morePanel.Controls.Add(control); 

                if (!realInvisibleControls.Contains(control))
                {
                    // Children that expose a SubItems property, public or not, get their
                    // EventExpanded and EventCollapsed events wired by reflection to handlers that
                    // keep the popup open while a sub-list is expanded.
                    var subItemsProp = control.GetType().GetProperty("SubItems", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    if (subItemsProp != null)
                    {
                        var eventInfoExpanded = control.GetType().GetEvent("EventExpanded", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                        if (eventInfoExpanded != null)
                        {
                            // The handler is looked up by name on this type, so renaming
                            // Control_EventExpanded or Control_EventCollapsed breaks the wiring.
                            var methodInfoControlTextChanged = this.GetType().GetMethod("Control_EventExpanded", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                            var delegateControlEventHandler = Delegate.CreateDelegate(eventInfoExpanded.EventHandlerType, this, methodInfoControlTextChanged);
                            eventInfoExpanded.AddEventHandler(control, delegateControlEventHandler);
                        }

                        eventInfoExpanded = control.GetType().GetEvent("EventCollapsed", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                        if (eventInfoExpanded != null)
                        {
                            var methodInfoControlTextChanged = this.GetType().GetMethod("Control_EventCollapsed", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                            var delegateControlEventHandler = Delegate.CreateDelegate(eventInfoExpanded.EventHandlerType, this, methodInfoControlTextChanged);
                            eventInfoExpanded.AddEventHandler(control, delegateControlEventHandler);
                        }
                    }
                    // Shown again, because CheckStateButtons hid it when it overflowed.
                    control.Visible = true;
                    morePanel.Width += control.Width;
                }
            }
        }

        private void CreateMorePanel()
        {
            if (morePanel == null)
            {
                morePanel = new Panel();
                morePanel.Paint += PanelRootPainter;
            }

            // The panel matches the toolbar's height, and FillMorePanel sets its width later.
            morePanel.Height = Height;
            morePanel.BackColor = Base.Drawing.StiUX.Background;
            morePanel.Padding = new Padding(Base.StiScaleUI.I2);
        }

        private void CreateMorePopup()
        {
            if (morePopup == null)
            {
                // The popup wraps the current panel, so it must be created after CreateMorePanel
                // and FillMorePanel. Its size copies the filled panel's size.
                morePopup = new StiPopup(morePanel);
                morePopup.Closed += MorePopup_Closed;
            }

            morePopup.Size = morePanel.Size;
        }

        private void Control_EventExpanded(object sender, EventArgs e)
        {
            // Turning AutoClose off keeps the popup open while a moved child shows its sub-items,
            // and Control_EventCollapsed turns it back on.
            if (morePopup != null)
                morePopup.AutoClose = false;
        }

        private void Control_EventCollapsed(object sender, EventArgs e)
        {
            if (morePopup != null)
                morePopup.AutoClose = true;
        }
        #endregion

        #region Handlers.Override
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Every click on the toolbar is tested against the strip.
            CheckMoreButtonClick();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var btnRect = GetMoreButtonRectangle();
            // Uses the live cursor position rather than the event's coordinates.
            var local = PointToClient(Cursor.Position);
            var isMouseOver = btnRect.Contains(local);
            IsMouseOverMoreButton = isMouseOver;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            IsMouseOverMoreButton = false;
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            base.OnPaint(p);

            // The snapshot is taken once, before CheckStateButtons can hide anything, so only
            // children hidden beforehand count as owner-hidden.
            if (firstPaint)
            {
                firstPaint = false;
                foreach (Control control in Controls)
                {
                    if (!control.Visible)
                    {
                        realInvisibleControls.Add(control);
                    }
                }
            }

            Graphics g = p.Graphics;
            // Where DrawBorder draws none, LineStyle gives the line: Solid and Dot a border, Bottom the bottom line.
            var border = drawBorder;
            if (border == StiToolBarBorderStyle.None)
            {
                if (lineStyle == StiToolBarLineStyle.Solid || lineStyle == StiToolBarLineStyle.Dot)
                    border = StiToolBarBorderStyle.All;
                else if (lineStyle == StiToolBarLineStyle.Bottom)
                    border = StiToolBarBorderStyle.Bottom;
            }

            if (border == StiToolBarBorderStyle.All)
            {
                // The border is dotted only when it comes from LineStyle.Dot. An explicit
                // DrawBorder of All is always solid.
                StiButtonHelper.DrawButtonBorder(
                    g,
                    ClientRectangle,
                    GetBorderColor(),
                    false,
                    false,
                    false,
                    drawBorder == StiToolBarBorderStyle.None && lineStyle == StiToolBarLineStyle.Dot ? DashStyle.Dot : DashStyle.Solid);
            }
            else if (border == StiToolBarBorderStyle.Bottom)
            {
                // The last row of pixels is Bottom - 1 (a line at Bottom falls outside the toolbar).
                var penColor = GetBorderColor();
                Base.Drawing.StiDrawing.DrawLine(g, penColor, ClientRectangle.X, ClientRectangle.Bottom - 1, ClientRectangle.Right, ClientRectangle.Bottom - 1);
            }
            else if (DesignMode)
            {
                // With no line to draw, the designer still shows the toolbar's outline as a dashed
                // rectangle.
                using (var pen = new Pen(Base.Drawing.StiUX.GetSeparator(ControlTheme)))
                {
                    pen.DashStyle = DashStyle.Dash;
                    g.DrawRectangle(pen, ClientRectangle);
                }
            }

            // Overflow is recomputed after the border on every paint, and only then is the strip
            // drawn over the right edge.
            CheckStateButtons();
            PaintMoreButton(g);
        }

        private void PanelRootPainter(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            var panel = sender as Control;
            var rect = panel.ClientRectangle;
            Base.Drawing.StiDrawing.FillRectangle(g, Base.Drawing.StiUX.Background, rect);
            // The border is inset by one pixel so its right and bottom edges fall inside the
            // panel.
            Base.Drawing.StiDrawing.DrawRectangle(
                g, 
                Base.Drawing.StiUX.InputBorder,
                rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }
        #endregion

        #region Handlers
        private void ControlVisibleChanged(object sender, EventArgs e)
        {
            // Keeps realInvisibleControls in step with a child's Visible. A shown child is removed
            // from it, and a hidden one is added once.
            var control = sender as Control;
            if (control.Visible)
            {
                if (realInvisibleControls.Contains(control))
                    realInvisibleControls.Remove(control);
            }
            else
            {
                if (!realInvisibleControls.Contains(control))
                    realInvisibleControls.Add(control);
            }
        }

        private void CheckMoreButtonClick()
        {
            if (!IsShowMoreButton())
                return;

            // Any previous popup and panel are disposed first, so each opening builds them fresh
            // from the current overflow list.
            morePopup?.Dispose();
            morePopup = null;
            morePanel?.Dispose();
            morePanel = null;
            var btnRect = GetMoreButtonRectangle();

            var local = PointToClient(Cursor.Position);
            // Both the visible strip and the cursor inside it are required. Otherwise the click
            // only discards the previous popup.
            if (btnRect.Contains(local))
            {
                CreateMorePanel();
                FillMorePanel();
                CreateMorePopup();
                // The popup opens at the strip's bottom-left corner, I2 lower, in screen
                // coordinates.
                morePopup.Show(new Point(RectangleToScreen(btnRect).Left, RectangleToScreen(btnRect).Bottom + Base.StiScaleUI.I2));
            }
        }

        private void MorePopup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Layout is suspended so the toolbar docks its children once, after all of them are
            // back.
            SuspendLayout();
            // Children move back last first, each to child index 0. Panel order [a, b, c]
            // therefore ends as a, b, c at indexes 0 to 2, keeping their relative order.
            while (morePanel.Controls.Count > 0)
            {
                var control = morePanel.Controls[morePanel.Controls.Count - 1];
                morePanel.Controls.Remove(control);
                Controls.Add(control);
                Controls.SetChildIndex(control, 0);
            }
            ResumeLayout();
            IsMouseOverMoreButton = false;
        }
        #endregion

        #region enum StiToolBarLineStyle
        /// <summary>
        /// The line a toolbar draws (LineStyle): none, a solid or dotted border, or a line along its bottom.
        /// </summary>
        public enum StiToolBarLineStyle
        {
            Null,
            Solid,
            Dot,
            Bottom
        }
        #endregion

        #region Constructor
        public StiToolBar()
        {
            // ResizeRedraw makes every resize repaint, which reruns the overflow check in OnPaint.
            SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetToolbarPadding();
        }
        #endregion
    }
}
