/*
 * Draws a strip of tab titles along the top, left or right edge and shows only the selected child
 * page, docked to fill the rest of the control. Every child is cast to StiTabPage, so only tab
 * pages are expected as children. Title sizes are measured per text and cached; titles are laid
 * out by walking the children in order and adding up offsets, and SetLayout reserves the strip
 * through DockPadding. Mouse and drag handlers hit-test titles through GetTabPageAtPoint to track
 * hover and pressed state, select pages and reorder children. With top titles, OnPaint compares
 * the total title width to Width to show scroll buttons, and scrolling marks leading pages
 * Invisible so that layout skips them.
 */
namespace Stimulsoft.Controls;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

/// <summary>
/// Represents a collection of tab pages.
/// </summary>
[ToolboxItem(false)]
[Designer(typeof(StiTabControlDesigner))]
public class StiTabControl : ContainerControl, IStiVisualThemeControl
{
    #region Fields
    /// <summary>
    /// Set by LockRefresh, and OnPaint returns without drawing while it is set. UnlockRefresh
    /// clears it and remeasures the titles.
    /// </summary>
    private bool locked;
    /// <summary>
    /// Offset of the first title along the strip. OnPaint sets it to a scaled 18 when the left
    /// scroll button takes that space, and to a scaled 8 otherwise. Vertical layouts also start
    /// from it.
    /// </summary>
    private int startPosTitle = StiScaleUI.I8;
    private int endPosTitle = StiScaleUI.I8;
    /// <summary>
    /// spaceVert is added to the header height for the top strip. spaceHor pads each side of the
    /// left or right title column.
    /// </summary>
    private int spaceVert = StiScaleUI.I4;
    private int spaceHor = StiScaleUI.I12;
    /// <summary>
    /// Both rectangles are built once by InitializeScrollButtonSize. Only the X of the right button
    /// follows later width changes, through ResizeScrollButton.
    /// </summary>
    private Rectangle rightScrollButtonRect;
    private Rectangle leftScrollButtonRect;
    /// <summary>
    /// Repeats scrolling every 150 ms while a scroll button is held. GetScrollButtonAtPoint enables
    /// it and UpScrollButton disables it.
    /// </summary>
    private System.Windows.Forms.Timer timerScroll = new();
    /// <summary>
    /// OnPaint sets these visibility flags from the title widths. The pressed flags choose the
    /// button colour and drive the timer repeats.
    /// </summary>
    private bool visibilityRightScrollButton;
    private bool visibilityLeftScrollButton;
    private bool rightScrollButtonPressed;
    private bool leftScrollButtonPressed;
    /// <summary>
    /// While this is set, GetTabPageAtPoint reports no page over either scroll button rectangle,
    /// including a button that is currently hidden.
    /// </summary>
    private bool scrollButtonVisible;
    /// <summary>
    /// Number of leading pages hidden by scrolling: each page whose index is below this value is
    /// marked Invisible.
    /// </summary>
    private int countScrollPage;
    /// <summary>
    /// Keyed by page text, so pages with equal text share one entry. The stored size depends on
    /// Font and on TitlePosition, so both changes clear it.
    /// </summary>
    private Hashtable cachedMeasureSizes = new();
    private StiTabControlTitlePosition titlePosition = StiTabControlTitlePosition.Top;
    private bool drawTitleSeparator = true;
    private Point startPoint;
    /// <summary>
    /// Both indexes refer to positions in Controls, and -1 means no page.
    /// </summary>
    private int mouseOverPageIndex = -1;
    private int pressedPageIndex = -1;
    /// <summary>
    /// A box of SystemInformation.DragSize centred on the mouse-down point. Rectangle.Empty means
    /// no drag is pending.
    /// </summary>
    private Rectangle dragBoxFromMouseDown;
    private StiTabPage dragTabPage;
    /// <summary>
    /// Zero means GetDefaultTabHeight falls back to StiUX.DefaultTabHeaderHeight.
    /// </summary>
    private int tabHeaderHeight;
    /// <summary>
    /// Minimum width of the left or right title column in unscaled units. GetMaxPageTitleSize
    /// scales it.
    /// </summary>
    private int titleWidth;
    private StiTabPage selectedTab;
    private ImageList imageList;
    #endregion

    #region Theme
    public void RefreshThemeColors()
    {
    }
    #endregion

    #region IStiAllowPageDragDrop
    /// <summary>
    /// Read only in OnMouseMove, where it decides whether a pressed title can start a drag.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool AllowPageDragDrop { get; set; }
    #endregion

    #region Properties
    /// <summary>
    /// Hidden from the designer because SetLayout writes every edge through DockPadding to reserve
    /// the title strip, which replaces any stored value on the next layout.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new Padding Padding
    {
        get
        {
            return base.Padding;
        }
        set
        {
            base.Padding = value;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new DockPaddingEdges DockPadding
    {
        get
        {
            return base.DockPadding;
        }
    }

    /// <summary>
    /// A change clears the size cache because MeasureTitleText adds extra width only for non-top
    /// titles. UpdateTitle then remeasures, re-pads and repaints.
    /// </summary>
    [DefaultValue(StiTabControlTitlePosition.Top)]
    [Category("Stimulsoft")]
    public StiTabControlTitlePosition TitlePosition
    {
        get
        {
            return titlePosition;
        }
        set
        {
            if (titlePosition != value)
            {
                titlePosition = value;
                cachedMeasureSizes.Clear();
                UpdateTitle();
            }
        }
    }

    [DefaultValue(true)]
    [Category("Stimulsoft")]
    public bool DrawTitleSeparator
    {
        get
        {
            return drawTitleSeparator;
        }
        set
        {
            if (drawTitleSeparator != value)
            {
                drawTitleSeparator = value;
                Invalidate();
            }
        }
    }

    /// <summary>
    /// Read through GetDefaultTabHeight. This setter only repaints; the padding is recomputed on
    /// the next UpdateTitle.
    /// </summary>
    [DefaultValue(0)]
    [Category("Stimulsoft")]
    public int TabHeaderHeight
    {
        get
        {
            return tabHeaderHeight;
        }
        set
        {
            if (tabHeaderHeight != value)
            {
                tabHeaderHeight = value;
                Invalidate();
            }
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal bool IsTopTitle
    {
        get
        {
            return TitlePosition == StiTabControlTitlePosition.Top;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal bool IsLeftTitle
    {
        get
        {
            return TitlePosition == StiTabControlTitlePosition.Left;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal bool IsRightTitle
    {
        get
        {
            return TitlePosition == StiTabControlTitlePosition.Right;
        }
    }

    /// <summary>
    /// Setting a different index repaints only the title strip, not the page area.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal int MouseOverPageIndex
    {
        get
        {
            return mouseOverPageIndex;
        }
        set
        {
            if (mouseOverPageIndex != value)
            {
                mouseOverPageIndex = value;
                InvalidateTitle();
            }
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal int PressedPageIndex
    {
        get
        {
            return pressedPageIndex;
        }
        set
        {
            if (pressedPageIndex != value)
            {
                pressedPageIndex = value;
                InvalidateTitle();
            }
        }
    }

    /// <summary>
    /// OnSystemColorsChanged resets this to StiUX.Background.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Color BackColor
    {
        get
        {
            return base.BackColor;
        }
        set
        {
            base.BackColor = value;
        }
    }

    /// <summary>
    /// GetMaxPageTitleSize takes the larger of the scaled value and the widest title. UpdateTitle
    /// then re-pads the side column.
    /// </summary>
    [DefaultValue(0)]
    [Category("Stimulsoft")]
    public int TitleWidth
    {
        get
        {
            return titleWidth;
        }
        set
        {
            if (titleWidth != value)
            {
                titleWidth = value;
                UpdateTitle();
                Invalidate();
            }
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public StiTabPage SelectedTab
    {
        get
        {
            return selectedTab;
        }
        // Shows the given page filling the area and hides every other page, so passing null hides
        // all pages. Events are raised only when the selection actually changes:
        // SelectedIndexChanged first, then SelectedTabChanged with the old and new page.
        // Exceptions while showing the page are swallowed.
        set
        {
            SuspendLayout();
            // Outside design mode the children are recorded in reverse order and later brought to
            // front in that order, which restores the child order; for example [A,B,C] is recorded
            // as [C,B,A] and ends as [A,B,C]. Child order is also the title order.
            var parameters = new List<Control>();
            if (!DesignMode)
            {
                for (int i = Controls.Count - 1; i >= 0; i--)
                {
                    parameters.Add(Controls[i]);
                }
            }
            foreach (StiTabPage page in Controls)
            {
                if (page == value)
                {
                    try
                    {
                        page.Dock = DockStyle.Fill;
                        page.Visible = true;
                        break;
                    }
                    catch
                    {
                    }
                }
            }
            foreach (StiTabPage page in Controls)
            {
                if (page != value)
                {
                    page.Visible = false;
                }
            }

            if (selectedTab != value)
            {
                var oldPage = selectedTab;
                selectedTab = value;

                Invalidate();
                InvokeSelectedIndexChanged(this, EventArgs.Empty);
                InvokeSelectedTabChanged(this, new StiTabPageChangedEventArgs(oldPage, value));
                SelectedTab?.Invalidate();
            }

            if (!DesignMode)
            {
                foreach (var c in parameters)
                {
                    c.BringToFront();
                }
            }
            ResumeLayout(true);
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int SelectedIndex
    {
        // Returns -1 when no page is selected.
        get
        {
            return Controls.IndexOf(SelectedTab);
        }
        set
        {
            // An out-of-range index is ignored and leaves the selection unchanged.
            if (value >= 0 && value < Controls.Count)
            {
                SelectedTab = Controls[value] as StiTabPage;
            }
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int SelectedTabIndex
    {
        get
        {
            return SelectedIndex;
        }
        set
        {
            SelectedIndex = value;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<StiTabPage> Tabs
    {
        // Builds a new list on each call, so adding to or removing from it does not change the
        // pages.
        get
        {
            return Controls.Cast<StiTabPage>().ToList();
        }
    }


    /// <summary>
    /// Image indexes come from each page's PageIndex. When the list holds an image at that index,
    /// it takes priority over page.Image.
    /// </summary>
    [Category("Stimulsoft")]
    [DefaultValue(null)]
    public virtual ImageList ImageList
    {
        get
        {
            return imageList;
        }
        set
        {
            if (imageList != value)
            {
                imageList = value;
                UpdateTitle();
                InvalidateTitle();
            }
        }
    }

    #endregion

    #region Methods
    [Category("Stimulsoft")]
    public event MouseEventHandler TitleMouseUp;
    protected virtual void OnTitleMouseUp(MouseEventArgs e)
    {
    }

    /// <summary>
    /// Calls the overridable hook first, then the event. Any exception from either is swallowed,
    /// and a throw in the hook skips the event. The move and down invokers below follow the same
    /// pattern.
    /// </summary>
    public virtual void InvokeTitleMouseUp(object sender, MouseEventArgs e)
    {
        try
        {
            OnTitleMouseUp(e);
            TitleMouseUp?.Invoke(sender, e);
        }
        catch
        {
        }
    }

    [Category("Stimulsoft")]
    public event MouseEventHandler TitleMouseMove;
    protected virtual void OnTitleMouseMove(MouseEventArgs e)
    {
    }

    public virtual void InvokeTitleMouseMove(object sender, MouseEventArgs e)
    {
        try
        {
            OnTitleMouseMove(e);
            TitleMouseMove?.Invoke(sender, e);
        }
        catch
        {
        }
    }

    [Category("Stimulsoft")]
    public event MouseEventHandler TitleMouseDown;
    protected virtual void OnTitleMouseDown(MouseEventArgs e)
    {
    }

    public virtual void InvokeTitleMouseDown(object sender, MouseEventArgs e)
    {
        try
        {
            OnTitleMouseDown(e);
            TitleMouseDown?.Invoke(sender, e);
        }
        catch
        {
        }
    }

    [Category("Stimulsoft")]
    public event EventHandler SelectedIndexChanged;

    protected virtual void OnSelectedIndexChanged(EventArgs e)
    {
    }

    /// <summary>
    /// The hook receives EventArgs.Empty, while handlers get the given e. Exceptions are not caught
    /// here, so they reach the caller, such as the SelectedTab setter.
    /// </summary>
    public virtual void InvokeSelectedIndexChanged(object sender, EventArgs e)
    {
        OnSelectedIndexChanged(EventArgs.Empty);
        SelectedIndexChanged?.Invoke(sender, e);
    }

    [Category("Stimulsoft")]
    public event StiSelectedTabPageChangedEventHandler SelectedTabChanged;

    protected virtual void OnSelectedTabChanged(StiTabPageChangedEventArgs e)
    {
    }

    public virtual void InvokeSelectedTabChanged(object sender, StiTabPageChangedEventArgs e)
    {
        OnSelectedTabChanged(e);
        SelectedTabChanged?.Invoke(sender, e);
    }

    [Category("Stimulsoft")]
    public event StiTabPageDragDropedEventArgsHandler TabDragDroped;

    protected virtual void OnTabDragDroped(StiTabPageDragDropedEventArgs e)
    {
    }

    /// <summary>
    /// Raised by OnDragDrop after the dragged page has already been moved to its new child index.
    /// </summary>
    public virtual void InvokeTabDragDroped(object sender, StiTabPageDragDropedEventArgs e)
    {
        OnTabDragDroped(e);
        TabDragDroped?.Invoke(sender, e);
    }

    public int GetDefaultTabHeight()
    {
        if (TabHeaderHeight != 0)
        {
            return TabHeaderHeight;
        }

        return StiUX.DefaultTabHeaderHeight;
    }

    /// <summary>
    /// Controls.Add appends the page and raises ControlAdded, which docks and measures it.
    /// SetChildIndex then moves it to the given position, which is also its title position.
    /// </summary>
    public void InsertTab(StiTabPage page, int index)
    {
        SuspendLayout();
        page.Location = new Point(0, 0);
        page.Size = Size;
        Controls.Add(page);
        Controls.SetChildIndex(page, index);
        ResumeLayout();
    }

    /// <summary>
    /// Clears the scroll state by showing every page again. The early return means repeated paints
    /// do no work when nothing is scrolled.
    /// </summary>
    private void VisiblePage()
    {
        if (countScrollPage <= 0)
        {
            return;
        }
        countScrollPage = 0;
        for (int idx = 0; idx < Controls.Count; idx++)
        {
            ((StiTabPage)Controls[idx]).Invisible = false;
        }
    }

    /// <summary>
    /// Runs once from the constructor, so the right button's X uses the width at that time. Both
    /// buttons sit 1 px below the top and are 2 px shorter than the header.
    /// </summary>
    private void InitializeScrollButtonSize()
    {
        timerScroll.Interval = 150;
        timerScroll.Tick += new EventHandler(TimerScroll_Tick);

        this.rightScrollButtonRect = new Rectangle(
            Width - StiScaleUI.XXI(18),
            StiScaleUI.I1,
            StiScaleUI.XXI(16),
            GetDefaultTabHeight() - StiScaleUI.I2);

        this.leftScrollButtonRect = new Rectangle(
            0,
            StiScaleUI.I1,
            StiScaleUI.XXI(16),
            GetDefaultTabHeight() - StiScaleUI.I2);

    }
    /// <summary>
    /// Keeps the right button against the right edge: with Width 300 its X is 300 minus a scaled
    /// 16, so a 16-wide button ends at the edge.
    /// </summary>
    private void ResizeScrollButton()
    {
        rightScrollButtonRect.X = Width - (int)StiScaleUI.XXI(16);
    }
    /// <summary>
    /// Works only with top titles. A hit scrolls once immediately and starts the timer for repeats;
    /// the right button is tested before the left one.
    /// </summary>
    private bool GetScrollButtonAtPoint(Point p)
    {
        if (this.TitlePosition != StiTabControlTitlePosition.Top) return false;

        if (this.visibilityRightScrollButton && this.rightScrollButtonRect.Contains(p))
        {

            this.rightScrollButtonPressed = true;
            this.RightScrollButton_Click();
            this.timerScroll.Enabled = true;
            return true;
        }
        if (this.visibilityLeftScrollButton && this.leftScrollButtonRect.Contains(p))
        {

            this.leftScrollButtonPressed = true;
            this.LeftScrollButton_Click();
            this.timerScroll.Enabled = true;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Called from OnMouseUp wherever the mouse is released, so repeating stops even off the
    /// button.
    /// </summary>
    private void UpScrollButton()
    {
        this.timerScroll.Enabled = false;
        this.leftScrollButtonPressed = false;
        this.rightScrollButtonPressed = false;
        timerScroll.Enabled = false;
    }

    /// <summary>
    /// Uses the live cursor position instead of an event point, so it also works from OnMouseEnter,
    /// which carries no coordinates.
    /// </summary>
    private void RefreshMouseOverPageIndex()
    {
        var page = GetTabPageAtPoint(PointToClient(Cursor.Position));
        MouseOverPageIndex = page != null ? Controls.IndexOf(page) : -1;
    }

    public void LockRefresh()
    {
        this.locked = true;
    }

    /// <summary>
    /// Remeasures, re-pads and invalidates the strip, so the next paint draws with the sizes
    /// current at this moment.
    /// </summary>
    public void UnlockRefresh()
    {
        locked = false;
        MeasureTitles();
        UpdateTitle();
    }
    /// <summary>
    /// The top strip spans the full width and is one header height plus spaceVert tall. A side
    /// column is the widest title plus spaceHor on each side; for example, a widest title of 100
    /// and spaceHor 12 give 124. With no pages the whole client area is returned.
    /// </summary>
    public Rectangle GetTitleRectangle()
    {
        if (Controls.Count > 0)
        {
            if(IsTopTitle)
            {
                return new Rectangle(0, 0, Width, GetDefaultTabHeight() + this.spaceVert);
            }

            int width = this.GetMaxPageTitleSize().Width + this.spaceHor * 2;
            if (IsLeftTitle)
            {
                return new Rectangle(0, 0, width, Height);
            }
            return new Rectangle(Width - width, 0, width, Height);
        }
        return new Rectangle(0, 0, Width, Height);
    }

    /// <summary>
    /// Walks the parent's children up to this page and adds the title width of each preceding title
    /// for top layouts, or one header height for side layouts. Pages hidden by scrolling are
    /// skipped except in design mode. For example, startPos 8 and preceding widths 60 and 80 give X
    /// 148. The result is shrunk by 1 px on every side.
    /// </summary>
    internal Rectangle GetTitlePageRectangle(StiTabPage page)
    {
        int startPos = this.startPosTitle;
        foreach (StiTabPage currentPage in page.Parent.Controls)
        {
            if (currentPage == page) break;
            if (!currentPage.Invisible || this.DesignMode)
            {
                if (currentPage.TitleSize.IsEmpty)
                    currentPage.MeasureTitle();

                if (this.IsTopTitle)
                    startPos += currentPage.TitleSize.Width;
                else
                    startPos += this.GetDefaultTabHeight();
            }
        }
        int maxSize = this.GetMaxPageTitleSize().Width;

        Rectangle rectangle;
        if (this.IsTopTitle)
            rectangle = new Rectangle(startPos, 0, page.TitleSize.Width, GetDefaultTabHeight());
        else if (this.IsLeftTitle)
            rectangle = new Rectangle(this.spaceHor, startPos, maxSize, GetDefaultTabHeight());
        else
            rectangle = new Rectangle(this.Width - this.spaceHor - maxSize, startPos, maxSize, GetDefaultTabHeight());

        rectangle.Inflate(-StiScaleUI.I1, -StiScaleUI.I1);

        return rectangle;
    }

    /// <summary>
    /// Returns Empty when there is neither an ImageList nor page.Image. The size comes from
    /// page.Image if set, otherwise from ImageList.ImageSize. A top image sits 4 px from the left,
    /// centred vertically and then raised 1 px; a rect height of 30 and an image of 16 give Y + 6.
    /// </summary>
    public virtual Rectangle GetTitleImageRectangle(Rectangle rect, StiTabPage page)
    {
        if (this.ImageList == null && page.Image == null)
            return Rectangle.Empty;

        Size imageSize = page.Image != null ? page.Image.Size : this.ImageList.ImageSize;

        if (IsTopTitle)
            return new Rectangle(
                rect.X + StiScaleUI.I4,
                rect.Y + (rect.Height - imageSize.Height) / 2 - StiScaleUI.I1,
                imageSize.Width,
                imageSize.Height);

        if (IsLeftTitle)
            return new Rectangle(
                rect.X + this.spaceHor,
                rect.Y + (rect.Height - imageSize.Height) / 2,
                imageSize.Width,
                imageSize.Height);

        if (IsRightTitle)
            return new Rectangle(
                rect.X + this.spaceHor,
                rect.Y + (rect.Height - imageSize.Height) / 2,
                imageSize.Width,
                imageSize.Height);

        return Rectangle.Empty;
    }

    /// <summary>
    /// Removes the image width from the left of the rect: X 10 and Width 100 with a 16-px image
    /// give X 26 and Width 84. DrawTitleText applies further insets.
    /// </summary>
    public virtual Rectangle GetTitleTextRectangle(Rectangle rect, StiTabPage page)
    {
        var imageRect = GetTitleImageRectangle(rect, page);
        if (imageRect.IsEmpty)
            return rect;

        rect.Width -= imageRect.Width;
        rect.X += imageRect.Width;

        return rect;
    }

    /// <summary>
    /// The scroll-button test runs first, so clicks there never select a page. Otherwise the first
    /// title in child order that contains the point wins.
    /// </summary>
    public StiTabPage GetTabPageAtPoint(Point p)
    {
        if (this.scrollButtonVisible)
        {
            if (this.leftScrollButtonRect.Contains(p) || this.rightScrollButtonRect.Contains(p))
                return null;
        }

        foreach (StiTabPage page in this.Controls)
        {
            if (!page.Invisible || this.DesignMode)
            {
                if (GetTitlePageRectangle(page).Contains(p))
                    return page;
            }
        }
        return null;
    }

    /// <summary>
    /// Titles that have not been measured yet are measured on first use. The query runs twice, once
    /// for each Max call. Callers reach this only with at least one page, because Max throws on an
    /// empty sequence.
    /// </summary>
    private Size GetMaxPageTitleSize()
    {
        int defaultWidth = StiScaleUI.I(this.TitleWidth);

        var sizes = this.Controls.Cast<StiTabPage>().Select(t =>
        {
            if (t.TitleSize.IsEmpty)
                t.MeasureTitle();
            return t.TitleSize;
        });

        return new Size(
            Math.Max(sizes.Max(p => p.Width), defaultWidth),
            sizes.Max(p => p.Height));
    }

    /// <summary>
    /// Measuring has to come before SetLayout, because a side column's width comes from the
    /// measured titles.
    /// </summary>
    internal void UpdateTitle()
    {
        MeasureTitles();
        SetLayout();
        InvalidateTitle();
        SelectedTab?.Invalidate();
    }

    private void InvalidateTitle()
    {
        // Repaints only the strip, so hover and pressed changes do not redraw the page area.
        Invalidate(this.GetTitleRectangle());
    }

    private void MeasureTitles()
    {
        // Iterates over a list copy of the children.
        Controls.Cast<StiTabPage>().ToList().ForEach(p => p.MeasureTitle());
    }

    /// <summary>
    /// Pads only the side that holds the titles, so the page docked to Fill takes the rest; a top
    /// strip 30 tall makes the page start at Y 30.
    /// </summary>
    private void SetLayout()
    {
        Rectangle titleRect = this.GetTitleRectangle();

        DockPadding.Top = IsTopTitle ? titleRect.Height : 0;
        DockPadding.Left = IsLeftTitle ? titleRect.Width : 0;
        DockPadding.Right = IsRightTitle ? titleRect.Width : 0;
        DockPadding.Bottom = 0;
    }

    /// <summary>
    /// Skips pages hidden by scrolling outside design mode. It draws the highlight, then text,
    /// image and marker, in that order.
    /// </summary>
    private void DrawPageTitle(Graphics g, StiTabPage page)
    {
        if (page.Invisible && !DesignMode) return;

        Rectangle pageRect = GetTitlePageRectangle(page);

        bool isMouseOver = MouseOverPageIndex == Controls.IndexOf(page);
        bool isPressed = PressedPageIndex == Controls.IndexOf(page);
        bool isSelected = SelectedTab == page;
        bool isDragOver = page.IsDragOver;

        // Colour precedence is pressed, then hover or drag-over, then selected; a selected title
        // under the mouse uses the hover colour.
        if (isSelected || isMouseOver || isPressed || isDragOver)
        {
            Color back = StiUX.TabHeaderBackgroundSelected;

            if (isMouseOver || isDragOver)
                back = StiUX.TabHeaderBackgroundMouseOver;

            if (isPressed)
                back = StiUX.TabHeaderBackgroundPressed;

            #region draw background of the headerTab
            StiButtonHelper.DrawButtonBackground(g, pageRect, back, new StiCornerRadius(StiUX.DefaultButtonCornerRadius));

            // The selection bar is drawn only while the control is enabled.
            if (isSelected && Enabled)
            {
                if (IsTopTitle)
                {
                    Rectangle image = this.GetTitleImageRectangle(pageRect, page);
                    int textWidth = this.MeasureTitleText(page).Width;

                    // The bar is centred on the text width: a page rect at X 100 with Width 120
                    // and text width 60 gives X 130. With a 16-px image it moves 8 more, to 138.
                    Rectangle selectionRect = new Rectangle(pageRect.X + (pageRect.Width - textWidth) / 2,
                        pageRect.Bottom - StiScaleUI.I7,
                        textWidth,
                        StiScaleUI.I3);

                    if (!image.IsEmpty)
                        selectionRect.X += (image.Width / 2);

                    StiDrawing.FillRectangle(g, StiUX.TabHeaderSelection, selectionRect);
                }
                else if (IsLeftTitle)
                {
                    // For left titles a vertical bar is drawn near the inner left edge; the
                    // right-title branch puts it near the right edge.
                    StiDrawing.FillRectangle(
                        g,
                        StiUX.TabHeaderSelection,
                        pageRect.X + StiScaleUI.I4,
                        pageRect.Y + StiScaleUI.I5,
                        StiScaleUI.I3,
                        pageRect.Height - StiScaleUI.I10);
                }
                else if (IsRightTitle)
                {
                    StiDrawing.FillRectangle(
                        g,
                        StiUX.TabHeaderSelection,
                        pageRect.Right - StiScaleUI.I7 - 1,
                        pageRect.Y + StiScaleUI.I5,
                        StiScaleUI.I3,
                        pageRect.Height - StiScaleUI.I10);
                }
            }
            #endregion
        }

        #region draw text and image of the tab
        DrawTitleText(g, pageRect, page);
        DrawTitleImage(g, pageRect, page);
        DrawTitleMarker(g, pageRect, page);
        #endregion
    }

    /// <summary>
    /// ImageList is used when it holds an image at PageIndex, otherwise page.Image. The ImageList
    /// path checks only ImageEnabled, while page.Image also needs page.Enabled to draw normally.
    /// </summary>
    public virtual void DrawTitleImage(Graphics g, Rectangle rect, StiTabPage page)
    {
        Rectangle imageRect = this.GetTitleImageRectangle(rect, page);

        if (imageRect.IsEmpty)
            return;

        int imageIndex = page.PageIndex;

        if (this.ImageList != null && this.ImageList.Images.Count > imageIndex)
        {
            if (page.ImageEnabled)
                this.ImageList.Draw(g, imageRect.X, imageRect.Y, imageRect.Width, imageRect.Height, imageIndex);
            else
                StiControlPaint.DrawImageDisabled(g, this.ImageList.Images[imageIndex], imageRect);
        }
        else if (page.Image != null)
        {
            if (page.ImageEnabled && page.Enabled)
                g.DrawImage(page.Image, imageRect);
            else
                StiControlPaint.DrawImageDisabled(g, page.Image, imageRect);
        }
    }

    public virtual void DrawTitleText(Graphics g, Rectangle rect, StiTabPage page)
    {
        Rectangle textRect = this.GetTitleTextRectangle(rect, page);

        // Top text is inset 4 px at the top and bottom, then 2 px more at the bottom. Side text is
        // indented 12 px, plus 4 px more when there is an image.
        if (IsTopTitle)
        {
            textRect.Inflate(0, -StiScaleUI.I4);
            textRect.Height -= StiScaleUI.I2;
        }
        else
        {
            textRect.X += StiScaleUI.I12;
            textRect.Width -= StiScaleUI.I12;

            if (!GetTitleImageRectangle(rect, page).IsEmpty)
            {
                textRect.X += StiScaleUI.I4;
                textRect.Width -= StiScaleUI.I4;
            }
        }

        // A disabled control overrides both the page's TitleColor and the default colour.
        var defaultForeColor = page.TitleColor ?? StiUX.ItemForeground;

        if (!Enabled)
            defaultForeColor = StiUX.TabHeaderForegroundDisabled;

        // NoPrefix draws "&" literally, while ProcessMnemonic still reads the same text for
        // mnemonics. The text is centred vertically and cut with an ellipsis, and top titles
        // centre it horizontally.
        TextRenderer.DrawText(g, page.Text, this.Font, textRect, defaultForeColor, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix |
            TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis |
            (this.IsTopTitle ? TextFormatFlags.HorizontalCenter : 0) | (this.RightToLeft == RightToLeft.Yes ? TextFormatFlags.RightToLeft : 0));
    }

    /// <summary>
    /// Draws only for side titles, and only when both the control and the page are enabled. The
    /// 12-px dot is centred vertically, 12 px from the left for right titles or 22 px from the
    /// right for left titles.
    /// </summary>
    public virtual void DrawTitleMarker(Graphics g, Rectangle rect, StiTabPage page)
    {
        if (!page.ShowMarker || IsTopTitle || !Enabled || !page.Enabled)
            return;

        Rectangle rectMarker;
        if (TitlePosition == StiTabControlTitlePosition.Right)
        {
            rectMarker = new Rectangle(
                rect.X + StiScaleUI.I(12),
                rect.Y + (rect.Height - StiScaleUI.I12) / 2,
                StiScaleUI.I12,
                StiScaleUI.I12);
        }
        else
        {
            rectMarker = new Rectangle(
                rect.Right - StiScaleUI.I(22),
                rect.Y + (rect.Height - StiScaleUI.I12) / 2,
                StiScaleUI.I12,
                StiScaleUI.I12);
        }
        DrawMarker(g, rectMarker);
    }

    /// <summary>
    /// A white disc with a coloured disc 2 px inside it, drawn antialiased. The finally block
    /// restores the caller's smoothing mode even if drawing throws.
    /// </summary>
    public static void DrawMarker(Graphics g, Rectangle rect)
    {
        var oldRender = g.SmoothingMode;

        try
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var brushJitter = new SolidBrush(StiColor.Get("2276d5")))
            {
                StiDrawing.FillEllipse(g, System.Drawing.Brushes.White, rect);
                rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
                StiDrawing.FillEllipse(g, brushJitter, rect);
            }
        }
        finally
        {
            g.SmoothingMode = oldRender;
        }
    }
    /// <summary>
    /// Measures the width and height of a string for a given page a title.
    /// </summary>
    public virtual Size MeasureTitleText(StiTabPage page)
    {
        // A cache hit returns the stored size directly. A miss measures with an unbounded size, so
        // the text never wraps.
        if (this.cachedMeasureSizes[page.Text] != null)
            return (Size)this.cachedMeasureSizes[page.Text];

        Size size = TextRenderer.MeasureText(page.Text, this.Font, new Size(int.MaxValue, int.MaxValue),
            TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis);

        // Non-top titles get a scaled 20 px extra. Because the cached value includes this, a
        // change of TitlePosition clears the cache.
        if (!this.IsTopTitle)
            size.Width += StiScaleUI.I(20);

        this.cachedMeasureSizes[page.Text] = size;
        return size;
    }

    /// <summary>
    /// Clears every drag highlight. It runs before each drag-over test and after a drop.
    /// </summary>
    private void RemoveDragFocus()
    {
        foreach (object o in Controls)
        {
            if (o is StiTabPage page)
            {
                page.IsDragOver = false;
            }
        }
    }

    /// <summary>
    /// TitleMouseMove is raised only over a title, while the hover index is refreshed on every
    /// move.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);

        var pnt = new Point(e.X, e.Y);

        StiTabPage page = this.GetTabPageAtPoint(pnt);

        if (page != null)
        {
            this.InvokeTitleMouseMove(this, e);
        }

        RefreshMouseOverPageIndex();

        // A drag starts only while the left button is held after pressing a title, drag is
        // allowed, and the cursor has left the drag box. DoDragDrop does not return until the drop
        // ends. Any other move clears the drag box.
        if (this.dragTabPage != null && e.Button == MouseButtons.Left)
        {
            if (this.AllowPageDragDrop && dragBoxFromMouseDown != Rectangle.Empty &&
                !dragBoxFromMouseDown.Contains(e.X, e.Y))
            {

                DoDragDrop(dragTabPage, DragDropEffects.Move);

            }
        }
        else
        {

            dragBoxFromMouseDown = Rectangle.Empty;

        }



    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        // Clears the hover state when the mouse leaves the control.
        MouseOverPageIndex = -1;
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        RefreshMouseOverPageIndex();
    }

    /// <summary>
    /// Measured sizes depend on Font, so the cache is cleared before the titles are remeasured and
    /// laid out again.
    /// </summary>
    protected override void OnFontChanged(EventArgs e)
    {
        base.OnFontChanged(e);
        this.cachedMeasureSizes.Clear();
        cachedMeasureSizes.Clear();
        this.MeasureTitles();
        this.UpdateTitle();
    }

    protected override void OnSystemColorsChanged(EventArgs e)
    {
        base.OnSystemColorsChanged(e);
        BackColor = StiUX.Background;
    }

    /// <summary>
    /// Selects the first page whose Text holds a mnemonic matching key; for example, "&amp;Data"
    /// matches 'D'. Returning true consumes the key.
    /// </summary>
    protected override bool ProcessMnemonic(char key)
    {
        foreach (StiTabPage page in Controls)
        {
            if (Control.IsMnemonic(key, page.Text))
            {
                SelectedTab = page;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Left empty so no separate background pass runs; OnPaint fills the title strip itself.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs p)
    {
    }

    protected override void OnPaint(PaintEventArgs p)
    {
        // A locked control draws nothing, not even the strip background.
        if (locked)
            return;

        Graphics g = p.Graphics;
        Rectangle titleRect = this.GetTitleRectangle();

        if (Width == 0 || Height == 0)
            return;

        StiDrawing.FillRectangle(
            g,
            StiUX.TabHeaderBackground,
            titleRect);

        // Measures titles that have not been measured yet, counts the visible ones and adds up
        // their widths, and counts the pages hidden by scrolling.
        int visibleCount = 0;
        int sumWidth = 0;
        int countInvisiblePages = 0;
        foreach (StiTabPage page in Controls)
        {
            if (page.TitleSize.IsEmpty)
                page.MeasureTitle();
            if (!page.Invisible)
                visibleCount++;
            if (!page.Invisible)
                sumWidth += page.TitleSize.Width;
            else
                countInvisiblePages++;
        }

        // Example with Width 300: a visible total of 250 with hidden pages shows only the left
        // button; 400 with none hidden shows only the right; 250 with none hidden shows none and
        // resets the scroll. Any other case, including a total exactly equal to Width, shows both.
        if (IsTopTitle)
        {
            if (sumWidth < Width && countInvisiblePages > 0)
            {
                visibilityRightScrollButton = false;
                visibilityLeftScrollButton = true;
                startPosTitle = (int)StiScaleUI.XXI(18);
                scrollButtonVisible = true;
                this.ResizeScrollButton();
            }
            else if (sumWidth > Width && countInvisiblePages == 0)
            {
                visibilityRightScrollButton = true;
                visibilityLeftScrollButton = false;
                startPosTitle = StiScaleUI.I8;
                scrollButtonVisible = true;
                this.ResizeScrollButton();
            }
            else if (sumWidth < Width)
            {
                visibilityRightScrollButton = false;
                visibilityLeftScrollButton = false;
                startPosTitle = StiScaleUI.I8;
                scrollButtonVisible = false;
                VisiblePage();
            }
            else
            {
                startPosTitle = (int)StiScaleUI.XXI(18);
                visibilityRightScrollButton = true;
                visibilityLeftScrollButton = true;
                scrollButtonVisible = true;
                this.ResizeScrollButton();
            }
        }

        // In design mode every page counts as visible, so scrolled pages still get titles.
        if (DesignMode)
        {
            visibleCount = Controls.Count;
        }
        if (visibleCount > 0)
        {
            // When nothing is selected, the first child is selected here, which raises the
            // selection events during paint.
            if (selectedTab == null)
            {
                SelectedTab = Controls[0] as StiTabPage;
            }
            // Other titles are drawn from last to first, and the selected title is drawn last so
            // that it lies on top.
            for (int idx = Controls.Count - 1; idx >= 0; idx--)
            {
                StiTabPage page = (StiTabPage)Controls[idx];
                if (page != this.SelectedTab)

                    if (!page.Invisible || this.DesignMode)
                        DrawPageTitle(g, page);
            }
            DrawPageTitle(g, this.SelectedTab);
        }

        // Buttons are drawn after the titles, so they cover any title under them.
        if (IsTopTitle && scrollButtonVisible)
        {
            if (this.visibilityRightScrollButton)
            {

                Color back = rightScrollButtonPressed ? StiUX.ButtonBackgroundPressed : StiUX.ButtonBackground;

                StiButtonHelper.DrawButtonBackground(g, this.rightScrollButtonRect, back, new StiCornerRadius(StiUX.DefaultButtonCornerRadius));
                StiButtonHelper.DrawRightArrow(g, this.rightScrollButtonRect, true);
            }
            if (this.visibilityLeftScrollButton)
            {
                Color back = leftScrollButtonPressed ? StiUX.ButtonBackgroundPressed : StiUX.ButtonBackground;

                StiButtonHelper.DrawButtonBackground(g, this.leftScrollButtonRect, back, new StiCornerRadius(StiUX.DefaultButtonCornerRadius));
                StiButtonHelper.DrawLeftArrow(g, this.leftScrollButtonRect, true);
            }
        }

        // The separator runs along the edge of the strip that faces the page area.
        if (DrawTitleSeparator)
        {
            if (TitlePosition == StiTabControlTitlePosition.Top)
            {
                StiDrawing.DrawLine(g,StiUX. TabBorder, titleRect.X, titleRect.Bottom - 1, titleRect.Right, titleRect.Bottom - 1);
            }
            else if (TitlePosition == StiTabControlTitlePosition.Left)
            {
                StiDrawing.DrawLine(g, StiUX.TabBorder, titleRect.Right - 1, titleRect.Y, titleRect.Right - 1, titleRect.Bottom);
            }
            else if (TitlePosition == StiTabControlTitlePosition.Right)
            {
                StiDrawing.DrawLine(g, StiUX.TabBorder, titleRect.X, titleRect.Y, titleRect.X, titleRect.Bottom);
            }
        }

    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);

        // Pressed state and scroll repeating are cleared wherever the button is released;
        // TitleMouseUp is raised only over a title.
        this.PressedPageIndex = -1;
        this.UpScrollButton();

        var pnt = new Point(e.X, e.Y);

        StiTabPage page = this.GetTabPageAtPoint(pnt);

        if (page != null)
        {
            this.InvokeTitleMouseUp(this, e);
        }


    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);

        var pnt = new Point(e.X, e.Y);

        // Scroll buttons take priority over titles. Any mouse button marks the title as pressed
        // and raises TitleMouseDown, but only the left button selects the page and arms a drag.
        if (!GetScrollButtonAtPoint(pnt))
        {

            StiTabPage page = GetTabPageAtPoint(pnt);

            if (page != null)
            {
                this.PressedPageIndex = Controls.IndexOf(page);

                this.InvokeTitleMouseDown(this, e);

                if ((e.Button & MouseButtons.Left) > 0)
                {
                    this.SelectedTab = page;


                    this.startPoint = e.Location;
                    this.startPoint.Offset(page.Location.X, page.Location.Y);

                    // Pages with LockDrop set never become a drag source.
                    if (!page.LockDrop)
                    {
                        // The box is centred on the click: a 4x4 DragSize at (100, 20) gives a box
                        // at (98, 18) of size 4x4.
                        var size = SystemInformation.DragSize;
                        var tmpDragBox = new Point(e.X - (size.Width / 2), e.Y - (size.Height / 2));
                        this.dragBoxFromMouseDown = new Rectangle(tmpDragBox, size);
                        this.dragTabPage = page;
                    }

                }
            }

        }
    }

    /// <summary>
    /// The top strip spans Width, and side columns span Height, so both require a new layout.
    /// </summary>
    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        this.MeasureTitles();
        this.UpdateTitle();
    }

    /// <summary>
    /// Only the title under the cursor is highlighted. Screen coordinates are converted to client
    /// coordinates, and titles with LockDrop refuse the drop.
    /// </summary>
    protected override void OnDragOver(DragEventArgs e)
    {
        base.OnDragOver(e);

        this.RemoveDragFocus();

        var dropPoint = PointToClient(new Point(e.X, e.Y));
        StiTabPage page = this.GetTabPageAtPoint(dropPoint);

        if (page != null && !page.LockDrop)
        {
            page.IsDragOver = true;
            e.Effect = DragDropEffects.Move;
            Invalidate();
        }
        else
        {
            e.Effect = DragDropEffects.None;
        }
    }

    protected override void OnDragDrop(DragEventArgs e)
    {
        base.OnDragDrop(e);

        var dropPoint = PointToClient(new Point(e.X, e.Y));
        StiTabPage page = this.GetTabPageAtPoint(dropPoint);

        // Moves the dragged page to the target's index. With [A,B,C,D], dropping A onto C gives
        // remove 0 and insert 2, and the order becomes [B,C,A,D]. Dropping a page on itself leaves
        // the order unchanged, but the event is still raised.
        if (page != null && !page.LockDrop && dragTabPage != null && this.Controls.Contains(dragTabPage))
        {
            int removeIndex = Controls.IndexOf(dragTabPage);
            int insertIndex = Controls.IndexOf(page);

            Controls.SetChildIndex(dragTabPage, insertIndex);

            InvokeTabDragDroped(this, new StiTabPageDragDropedEventArgs(dragTabPage, insertIndex, removeIndex));
        }

        // Cleanup runs whether or not the drop was accepted.
        this.RemoveDragFocus();
        this.PressedPageIndex = -1;
        this.Invalidate();
    }

    /// <summary>
    /// Every added control is docked to Fill, and the first page added becomes selected.
    /// </summary>
    private void This_ControlAdded(object sender, ControlEventArgs e)
    {
        e.Control.Dock = DockStyle.Fill;

        if (Controls.Count == 1)
            SelectedTab = Controls[0] as StiTabPage;

        MeasureTitles();
        UpdateTitle();
    }

    /// <summary>
    /// If the selected page is still a child, only a repaint is needed. Otherwise the first
    /// remaining page is selected, or none when no pages are left, and then the layout is redone.
    /// </summary>
    private void This_ControlRemoved(object sender, ControlEventArgs e)
    {
        foreach (StiTabPage o in Controls)
        {
            if (o == SelectedTab)
            {
                Invalidate();
                return;
            }
        }

        if (Controls.Count > 0)
        {
            SelectedTab = Controls[0] as StiTabPage;
            Invalidate();
        }
        else
        {
            SelectedTab = null;
            MeasureTitles();
            UpdateTitle();
        }
    }

    private void TimerScroll_Tick(object sender, EventArgs e)
    {
        // The right repeat also needs the right button to still be visible, so repeating stops
        // once the last titles are in view.
        if (this.rightScrollButtonPressed && visibilityRightScrollButton)
            RightScrollButton_Click();

        if (leftScrollButtonPressed)
            LeftScrollButton_Click();

    }

    private void RightScrollButton_Click()
    {
        // Keeps at least the last page visible: with 5 pages, going from 3 to 4 hides pages 0 to
        // 3, and the next click changes nothing.
        if (countScrollPage + 1 < Controls.Count)
        {
            countScrollPage++;
            if (countScrollPage != 0)
            {
                for (int idx = 0; idx < Controls.Count; idx++)
                {
                    if (idx < countScrollPage)
                    {
                        ((StiTabPage)Controls[idx]).Invisible = true;
                    }
                    else
                    {
                        ((StiTabPage)Controls[idx]).Invisible = false;
                    }
                }
            }
        }
        selectedTab.Invalidate();
    }

    private void LeftScrollButton_Click()
    {
        // Shows one more leading page; at zero nothing changes.
        if (countScrollPage != 0)
        {
            countScrollPage--;
            for (int idx = 0; idx < Controls.Count; idx++)
            {
                if (idx < countScrollPage)
                {
                    ((StiTabPage)Controls[idx]).Invisible = true;
                }
                else
                {
                    ((StiTabPage)Controls[idx]).Invisible = false;
                }
            }
        }
        selectedTab.Invalidate();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);

        // Detaches the add and remove handlers attached in the constructor and clears the size
        // cache.
        if (disposing)
        {
            base.ControlAdded -= new ControlEventHandler(this.This_ControlAdded);
            base.ControlRemoved -= new ControlEventHandler(this.This_ControlRemoved);
            this.cachedMeasureSizes.Clear();
        }
    }
    #endregion

    #region Constructors
    public StiTabControl()
    {
        // AllowDrop lets titles act as drop targets for reordering. UserPaint with double
        // buffering lets OnPaint draw the whole control.
        this.AllowDrop = true;

        base.SetStyle(ControlStyles.ResizeRedraw, true);
        base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        base.SetStyle(ControlStyles.UserPaint, true);
        base.SetStyle(ControlStyles.DoubleBuffer, true);
        base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        base.SetStyle(ControlStyles.ContainerControl, true);

        // The handlers are attached before any page is added, so the first page gets docked and
        // selected. With no pages yet, SetLayout pads a top strip equal to the full height.
        base.ControlAdded += new ControlEventHandler(this.This_ControlAdded);
        base.ControlRemoved += new ControlEventHandler(this.This_ControlRemoved);
        this.InitializeScrollButtonSize();

        SetLayout();
    }
    #endregion
}
