/*
 * Shows one child page at a time and draws a strip of page titles along the top, left or right
 * edge, which the user clicks to switch pages. Titles are measured (text sizes cached by text),
 * placed one after another by GetTitlePageRectangle, and painted in OnPaint. SetLayout reserves
 * the strip through DockPadding so the docked selected page fills the remaining area. Mouse
 * handlers hit-test titles through GetTabPageAtPoint to select, press, hover and drag-reorder
 * pages. When a top strip overflows, scroll buttons hide leading pages through their Invisible
 * flag, and a timer repeats the scroll while a button is held. The loops cast every child to
 * StiTabPage, so only pages are expected in Controls.
 */
#region Using

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Linq;

#endregion

namespace Stimulsoft.Controls
{
    /// <summary>
    /// The child order in Controls is both the title order on screen and the index used by
    /// SelectedIndex, PressedPageIndex and MouseOverPageIndex.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(StiTabControlDesigner))]
    public class StiTabControl : ContainerControl, IStiVisualThemeControl
    {
        #region Fields
        /// <summary>
        /// Set by LockRefresh and cleared by UnlockRefresh; while true, OnPaint returns at once, so
        /// a batch of page changes draws nothing until UnlockRefresh re-measures and lays out
        /// again.
        /// </summary>
        private bool locked;

        /// <summary>
        /// Offset of the first title along the strip; OnPaint switches it between StiScaleUI.I8 and
        /// StiScaleUI.XXI(18) so the titles start past the left scroll button whenever that button
        /// shows.
        /// </summary>
        private int startPosTitle = StiScaleUI.I8;
        private int endPosTitle = StiScaleUI.I8;
        /// <summary>
        /// spaceVert is added to the height of a top strip; spaceHor is the margin on each side of
        /// the titles in a left or right strip.
        /// </summary>
        private int spaceVert = StiScaleUI.I4;
        private int spaceHor = StiScaleUI.I12;

        private Rectangle rightScrollButtonRect;
        private Rectangle leftScrollButtonRect;
        /// <summary>
        /// Fires every 150 ms while a scroll button is held, repeating the scroll step;
        /// GetScrollButtonAtPoint enables it and UpScrollButton disables it on mouse up.
        /// </summary>
        private Timer timerScroll = new Timer();
        private bool visibilityRightScrollButton;
        private bool visibilityLeftScrollButton;
        private bool rightScrollButtonPressed;
        private bool leftScrollButtonPressed;
        /// <summary>
        /// True when either scroll button is drawn; GetTabPageAtPoint then treats both button
        /// rectangles as dead zones for title hits.
        /// </summary>
        private bool scrollButtonVisible;
        /// <summary>
        /// Number of leading pages scrolled out of a top strip; every page whose index is below
        /// this value has Invisible set, and VisiblePage resets it to 0.
        /// </summary>
        private int countScrollPage;

        private Point startPoint;
        /// <summary>
        /// A SystemInformation.DragSize box centred on the mouse-down point; a page drag starts
        /// only once the pointer leaves it, and OnMouseMove resets it to Empty on any move without
        /// the left button held.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        private StiTabPage dragTabPage;

        private int tabHeaderHeight;
        private int titleWidth = 0;
        private StiTabPage selectedTab = null;
        /// <summary>
        /// Text sizes from MeasureTitleText keyed by the page text, not by the page, so pages with
        /// equal text share one entry; cleared when the title position or font changes, since both
        /// affect the stored width.
        /// </summary>
        private Hashtable cachedMeasureSizes = new Hashtable();
        private StiTabControlTitlePosition titlePosition = StiTabControlTitlePosition.Top;
        private bool drawTitleSeparator = true;
        /// <summary>
        /// Both indexes use -1 for no page; their setters repaint only the title strip.
        /// </summary>
        private int mouseOverPageIndex = -1;
        private int pressedPageIndex = -1;
        private System.Windows.Forms.ImageList imageList = null;
        #endregion

        /// <summary>
        /// Part of IStiVisualThemeControl; nothing to refresh here because every paint reads its
        /// colors from StiUX directly.
        /// </summary>
        public void RefreshThemeColors()
        {
        }

        #region Properties

        /// <summary>
        /// Defaults to false, so OnMouseMove never starts a page drag until a caller sets it; it is
        /// hidden from the property grid and not serialized.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowPageDragDrop { get; set; }

        /// <summary>
        /// Redeclared only to hide the inherited padding from the designer; SetLayout drives the
        /// docking space through DockPadding instead.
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
        public new ScrollableControl.DockPaddingEdges DockPadding
        {
            get
            {
                return base.DockPadding;
            }
        }

        /// <summary>
        /// A change clears the text cache because MeasureTitleText adds extra width only for side
        /// titles; UpdateTitle then re-measures and moves the DockPadding to the new side.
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
        /// 0 means use StiUX.DefaultTabHeaderHeight (see GetDefaultTabHeight); setting it only
        /// invalidates the control.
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

        /// <summary>
        /// The three side tests compare TitlePosition directly; most layout and drawing code
        /// branches on them, with top as the case that enables scroll buttons.
        /// </summary>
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
        /// Hidden from the designer; OnSystemColorsChanged overwrites it with StiUX.Background.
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
        /// A minimum width for side titles: GetMaxPageTitleSize takes the larger of TitleWidth.I()
        /// and the widest measured title, so raising it widens a left or right strip.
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
            set
            {
                // Outside design mode the children are recorded last-to-first and, at the end,
                // each is brought to front in that order, which leaves the first recorded child's
                // predecessors ahead of it again, so the title order ends as it began.
                this.SuspendLayout();

                var list = new List<Control>();
                if (!this.DesignMode)
                {
                    for (int index = this.Controls.Count - 1; index >= 0; index--)
                    {
                        list.Add(this.Controls[index]);
                    }
                }

                // Docks and shows only the requested page; exceptions from Dock or Visible are
                // swallowed, and a null or foreign value shows nothing.
                foreach (StiTabPage page in this.Controls)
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

                // Hides every other page, so at most one page stays visible; passing null hides
                // all of them.
                foreach (StiTabPage page in this.Controls)
                {
                    if (page != value)
                    {
                        page.Visible = false;
                    }
                }

                // Events fire only when the reference actually changes; reassigning the same page
                // still re-applies visibility and order but raises nothing, and
                // SelectedIndexChanged always precedes SelectedTabChanged, whose args carry the
                // old and new page.
                if (selectedTab != value)
                {
                    StiTabPage old = selectedTab;
                    selectedTab = value;
                    Invalidate();
                    InvokeSelectedIndexChanged(this, EventArgs.Empty);
                    InvokeSelectedTabChanged(this, new StiTabPageChangedEventArgs(old, value));
                    SelectedTab?.Invalidate();
                }

                if (!this.DesignMode)
                {
                    foreach (var element in list)
                    {
                        element.BringToFront();
                    }
                }

                this.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Reads -1 when nothing is selected; out-of-range writes are ignored without error.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get
            {
                return this.Controls.IndexOf(SelectedTab);
            }
            set
            {
                if (value >= 0 && value < this.Controls.Count)
                {
                    this.SelectedTab = this.Controls[value] as StiTabPage;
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

        /// <summary>
        /// Builds a new list on every read, so changing the list does not add, remove or reorder
        /// pages.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<StiTabPage> Tabs
        {
            get
            {
                return Controls.Cast<StiTabPage>().ToList();
            }
        }

        /// <summary>
        /// DrawTitleImage picks an image from this list by the page's PageIndex; its ImageSize
        /// sizes the image slot for pages without their own Image.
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

        #region Event
        [Category("Stimulsoft")]
        public event MouseEventHandler TitleMouseUp;

        protected virtual void OnTitleMouseUp(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Runs the virtual hook and then the event; any exception from either is swallowed. The
        /// move and down invokers below work the same way.
        /// </summary>
        public virtual void InvokeTitleMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                this.OnTitleMouseUp(e);
                if (this.TitleMouseUp != null) this.TitleMouseUp((object)sender, e);
            }
            catch { }
        }


        [Category("Stimulsoft")]
        public event MouseEventHandler TitleMouseMove;

        protected virtual void OnTitleMouseMove(MouseEventArgs e)
        {
        }

        public virtual void InvokeTitleMouseMove (object sender, MouseEventArgs e)
        {
            try
            {
                this.OnTitleMouseMove(e);
                if (this.TitleMouseMove != null) this.TitleMouseMove((object)sender, e);
            }
            catch { }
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
                this.OnTitleMouseDown(e);
                if (this.TitleMouseDown != null) this.TitleMouseDown((object)sender, e);
            }
            catch { }
        }


        [Category("Stimulsoft")]
        public event EventHandler SelectedIndexChanged;

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
        }

        /// <summary>
        /// Unlike the title-mouse invokers there is no try/catch, so an exception in a handler
        /// escapes into the SelectedTab setter; the hook always receives EventArgs.Empty regardless
        /// of e.
        /// </summary>
        public virtual void InvokeSelectedIndexChanged(object sender, EventArgs e)
        {
            OnSelectedIndexChanged(EventArgs.Empty);
            if (this.SelectedIndexChanged != null) this.SelectedIndexChanged((object)sender, e);
        }



        [Category("Stimulsoft")]
        public event StiSelectedTabPageChangedEventHandler SelectedTabChanged;

        protected virtual void OnSelectedTabChanged(StiTabPageChangedEventArgs e)
        {
        }

        /// <summary>
        /// Called by the SelectedTab setter right after SelectedIndexChanged, with the previous
        /// page in the args.
        /// </summary>
        public virtual void InvokeSelectedTabChanged(object sender, StiTabPageChangedEventArgs e)
        {
            OnSelectedTabChanged(e);
            if (this.SelectedTabChanged != null) this.SelectedTabChanged((object)sender, e);
        }

        [Category("Stimulsoft")]
        public event StiTabPageDragDropedEventArgsHandler TabDragDroped;

        protected virtual void OnTabDragDroped(StiTabPageDragDropedEventArgs e)
        {
        }

        /// <summary>
        /// Raised by OnDragDrop after the page has already been moved, with its new and old child
        /// index.
        /// </summary>
        public virtual void InvokeTabDragDroped(object sender, StiTabPageDragDropedEventArgs e)
        {
            OnTabDragDroped(e);
            if (this.TabDragDroped != null) this.TabDragDroped((object)sender, e);
        }
        #endregion

        #region Methods
        /// <summary>
        /// TabHeaderHeight wins when nonzero, e.g. 30 gives 30; 0 falls back to
        /// StiUX.DefaultTabHeaderHeight.
        /// </summary>
        public int GetDefaultTabHeight()
        {
            if (TabHeaderHeight != 0)
            {
                return TabHeaderHeight;
            }

            return StiUX.DefaultTabHeaderHeight;
        }

        /// <summary>
        /// Adding the page raises ControlAdded first (This_ControlAdded docks it, selects it if it
        /// is the only page and re-measures), then SetChildIndex moves it to the requested title
        /// position.
        /// </summary>
        public void InsertTab(StiTabPage page, int index)
        {
            this.SuspendLayout();
            page.Location = new Point(0, 0);
            page.Size = this.Size;

            this.Controls.Add(page);
            this.Controls.SetChildIndex(page, index);
            this.ResumeLayout();
        }

        /// <summary>
        /// Un-hides every scrolled page once all titles fit; OnPaint calls it in the case where no
        /// scroll button is needed.
        /// </summary>
        private void VisiblePage()
        {
            if (countScrollPage > 0)
            {
                countScrollPage = 0;

                for (int index = 0; index < this.Controls.Count; index++)
                {
                    ((StiTabPage)this.Controls[index]).Invisible = false;
                }
            }
        }

        /// <summary>
        /// Runs once from the constructor; the right button's X is taken from the current width
        /// here and later moved by ResizeScrollButton during paint.
        /// </summary>
        private void InitializeScrollButtonSize()
        {
            timerScroll.Interval = 150;
            timerScroll.Tick += new EventHandler(TimerScroll_Tick);

            rightScrollButtonRect = new Rectangle(this.Width - StiScaleUI.XXI(18), StiScaleUI.I1, StiScaleUI.XXI(16), GetDefaultTabHeight() - StiScaleUI.I2);
            leftScrollButtonRect = new Rectangle(0, StiScaleUI.I1, StiScaleUI.XXI(16), GetDefaultTabHeight() - StiScaleUI.I2);
        }

        private void ResizeScrollButton()
        {
            rightScrollButtonRect.X = this.Width - StiScaleUI.XXI(16);
        }

        /// <summary>
        /// More than a hit test: a hit on a visible button also performs the first scroll step and
        /// starts the repeat timer. It answers only for a top strip and checks the right button
        /// before the left.
        /// </summary>
        private bool GetScrollButtonAtPoint(Point p)
        {
            if (TitlePosition != StiTabControlTitlePosition.Top)
            {
                return false;
            }

            if (visibilityRightScrollButton && rightScrollButtonRect.Contains(p))
            {
                this.rightScrollButtonPressed = true;
                this.RightScrollButton_Click();

                timerScroll.Enabled = true;

                return true;
            }
            else if (visibilityLeftScrollButton && leftScrollButtonRect.Contains(p))
            {
                this.leftScrollButtonPressed = true;
                this.LeftScrollButton_Click();

                timerScroll.Enabled = true;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears both pressed flags so the next paint draws the buttons unpressed and further
        /// timer ticks do nothing.
        /// </summary>
        private void UpScrollButton()
        {
            timerScroll.Enabled = false;
            this.leftScrollButtonPressed = false;
            this.rightScrollButtonPressed = false;
            timerScroll.Enabled = false;
        }

        /// <summary>
        /// Reads the live cursor position rather than event coordinates, so OnMouseEnter, which has
        /// none, can use it too.
        /// </summary>
        private void RefreshMouseOverPageIndex()
        {
            StiTabPage page = GetTabPageAtPoint(this.PointToClient(Cursor.Position));
            this.MouseOverPageIndex = page != null ? this.Controls.IndexOf(page) : -1;
        }

        public void LockRefresh()
        {
            locked = true;
        }

        /// <summary>
        /// Re-measures and re-lays out only on unlock, catching up on page changes made while
        /// painting was suspended.
        /// </summary>
        public void UnlockRefresh()
        {
            locked = false;
            MeasureTitles();
            UpdateTitle();
        }

        /// <summary>
        /// For a top strip: full width by tab height plus spaceVert, e.g. a 24 height gives 24 +
        /// spaceVert. For a side strip the width is the widest title plus spaceHor on each side.
        /// With no pages the whole client area is returned.
        /// </summary>
        public Rectangle GetTitleRectangle()
        {
            if (this.Controls.Count > 0)
            {
                if (IsTopTitle)
                {
                    return new Rectangle(0, 0, this.Width, GetDefaultTabHeight() + spaceVert);
                }
                else
                {
                    int maxPageHeader = GetMaxPageTitleSize().Width + spaceHor * 2;
                    if (IsLeftTitle)
                    {
                        return new Rectangle(0, 0, maxPageHeader, this.Height);
                    }
                    else
                    {
                        return new Rectangle(this.Width - maxPageHeader, 0, maxPageHeader, this.Height);
                    }
                }
            }
            else
            {
                return new Rectangle(0, 0, this.Width, this.Height);
            }
        }

        /// <summary>
        /// Sums the extents of the earlier pages in the parent's child order, skipping scrolled-out
        /// pages except in design mode: title widths for a top strip, the fixed tab height for a
        /// side strip. Example: startPosTitle 8 and earlier widths 60 and 80 put the third top
        /// title at X 148. The result is then shrunk by StiScaleUI.I1 on every side.
        /// </summary>
        internal Rectangle GetTitlePageRectangle(StiTabPage page)
        {
            int pos = startPosTitle;

            foreach (StiTabPage cpage in page.Parent.Controls)
            {
                if (cpage == page)
                {
                    break;
                }

                if (!cpage.Invisible || this.DesignMode)
                {
                    // Measures lazily so a page that was never measured still gets a size before
                    // its extent is added.
                    if (cpage.TitleSize.IsEmpty)
                    {
                        cpage.MeasureTitle();
                    }

                    if (IsTopTitle)
                    {
                        pos += cpage.TitleSize.Width;
                    }
                    else
                    {
                        pos += GetDefaultTabHeight();
                    }
                }
            }

            var pageHeaderMaxWidth = GetMaxPageTitleSize().Width;

            Rectangle rect;
            if (IsTopTitle)
            {
                rect = new Rectangle(pos, 0, page.TitleSize.Width, GetDefaultTabHeight());
            }
            else if (IsLeftTitle)
            {
                rect = new Rectangle(spaceHor, pos, pageHeaderMaxWidth, GetDefaultTabHeight());
            }
            else
            {
                rect = new Rectangle(this.Width - spaceHor - pageHeaderMaxWidth, pos, pageHeaderMaxWidth, GetDefaultTabHeight());
            }
            rect.Inflate(-StiScaleUI.I1, -StiScaleUI.I1);

            return rect;
        }

		/// <summary>
		/// Returns Empty when neither the ImageList nor the page Image exists; a page Image takes
		/// precedence for the size. The image is centred vertically: a 30-high title and a 16-high
		/// image give a top offset of 7, and a top strip lifts it by StiScaleUI.I1 more.
		/// </summary>
		public virtual Rectangle GetTitleImageRectangle(Rectangle rect, StiTabPage page)
		{
			if (ImageList == null && page.Image == null)
			{
				return Rectangle.Empty;
			}

			Size imageSize = page.Image != null ? page.Image.Size : ImageList.ImageSize;

			if (IsTopTitle)
			{
				return new Rectangle(rect.X + StiScaleUI.I4, rect.Y + (rect.Height - imageSize.Height) / 2 - StiScaleUI.I1, imageSize.Width, imageSize.Height);
			}

			if (IsLeftTitle)
			{
				return new Rectangle(rect.X + spaceHor, rect.Y + (rect.Height - imageSize.Height) / 2, imageSize.Width, imageSize.Height);
			}

			if (IsRightTitle)
			{
				return new Rectangle(rect.X + spaceHor, rect.Y + (rect.Height - imageSize.Height) / 2, imageSize.Width, imageSize.Height);
			}

			return Rectangle.Empty;
		}

		/// <summary>
		/// Moves the text area's left edge past the image slot by its width only; title margins are
		/// added later in DrawTitleText.
		/// </summary>
		public virtual Rectangle GetTitleTextRectangle(Rectangle rect, StiTabPage page)
		{
			var rect1 = GetTitleImageRectangle(rect, page);
			if (rect1.IsEmpty)
				return rect;

			rect.Width -= rect1.Width;
			rect.X += rect1.Width;
			
			return rect;
		}

		/// <summary>
		/// Over a shown scroll button this returns null so a click there never selects a page;
		/// otherwise it returns the first page in child order whose inset title rectangle contains
		/// the point.
		/// </summary>
		public StiTabPage GetTabPageAtPoint(Point p)
        {
            if (scrollButtonVisible)
            {
                if (leftScrollButtonRect.Contains(p) || rightScrollButtonRect.Contains(p))
                {
                    return null;
                }
            }

            foreach (StiTabPage page in this.Controls)
            {
                if (!page.Invisible || this.DesignMode)
                {
                    Rectangle rect = GetTitlePageRectangle(page);

                    if (rect.Contains(p))
                    {
                        return page;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// tt is a deferred query enumerated once per Max call, measuring any unmeasured page on
        /// the way; Max throws on an empty sequence, so the callers shown reach it only when at
        /// least one page exists.
        /// </summary>
        private Size GetMaxPageTitleSize()
        {
            var titleWidth = TitleWidth.I();

            var tt = this.Controls.Cast<StiTabPage>().Select(t =>
            {
                if (t.TitleSize.IsEmpty)
                    t.MeasureTitle();

                return t.TitleSize;
            });

            return new Size(
                Math.Max(tt.Max(p => p.Width), titleWidth),
                tt.Max(p => p.Height)
            );
        }

        /// <summary>
        /// The order matters: sizes must be fresh before SetLayout reads the strip size, and the
        /// strip and page are repainted after the padding moves.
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
            this.Invalidate(GetTitleRectangle());
        }

        private void MeasureTitles()
        {
            Controls.Cast<StiTabPage>().ToList().ForEach(p => p.MeasureTitle());
        }

        /// <summary>
        /// Pads only the side that holds the strip so the Fill-docked page takes the rest; e.g. a
        /// top strip of height 28 gives DockPadding.Top 28 and 0 elsewhere. Called from the
        /// constructor with no pages, the top padding equals the full height until a page is added.
        /// </summary>
        private void SetLayout()
        {
            Rectangle titleRect = GetTitleRectangle();
            DockPadding.Top = IsTopTitle ? titleRect.Height : 0;
            DockPadding.Left = IsLeftTitle ? titleRect.Width : 0;
            DockPadding.Right = IsRightTitle ? titleRect.Width : 0;
            DockPadding.Bottom = 0;
        }

        /// <summary>
        /// Background is drawn only for selected, hovered, pressed or drag-target titles, with the
        /// color chosen by priority: pressed over hover or drag, over selected. The selection bar
        /// follows the strip side and is drawn only while the control is enabled.
        /// </summary>
        private void DrawPageTitle(Graphics g, StiTabPage page)
        {
            if (page.Invisible && !this.DesignMode)
            {
                return;
            }

            Rectangle titleRect = GetTitlePageRectangle(page);

            bool isMouseOver = (MouseOverPageIndex == this.Controls.IndexOf(page));
            bool isPressed = (PressedPageIndex == this.Controls.IndexOf(page));

            bool selected = (SelectedTab == page);
            bool drawDragFocus = page.IsDragOver;

            if (selected || isMouseOver || isPressed || drawDragFocus)
            {
                var backgroundColor = StiUX.TabHeaderBackgroundSelected;
                if (isMouseOver || drawDragFocus)
                    backgroundColor = StiUX.TabHeaderBackgroundMouseOver;

                if (isPressed)
                    backgroundColor = StiUX.TabHeaderBackgroundPressed;

                StiButtonHelper.DrawButtonBackground(g, titleRect, backgroundColor, new StiCornerRadius(StiUX.DefaultButtonCornerRadius));

                if (selected && this.Enabled)
                {
                    if (IsTopTitle)
                    {
                        var rect1 = GetTitleImageRectangle(titleRect, page);
                        int textWidth = MeasureTitleText(page).Width;
                        // The bar is centred under the text: title X 10, width 100 and text width
                        // 60 give X 30, and a 16-wide image moves it right by 8 to follow the text
                        // shifted by the image.
                        Rectangle lineRect = new Rectangle(titleRect.X + (titleRect.Width - textWidth) / 2, titleRect.Bottom - StiScaleUI.I7, textWidth, StiScaleUI.I3);
						if (!rect1.IsEmpty)
							lineRect.X += rect1.Width / 2;

                        StiDrawing.FillRectangle(g, StiUX.TabHeaderSelection, lineRect);
                    }
                    else if (IsLeftTitle)
                    {
                        StiDrawing.FillRectangle(g, StiUX.TabHeaderSelection, titleRect.X + StiScaleUI.I4, titleRect.Y + StiScaleUI.I5, StiScaleUI.I3, titleRect.Height - StiScaleUI.I10);
                    }
                    else if (IsRightTitle)
                    {
                        StiDrawing.FillRectangle(g, StiUX.TabHeaderSelection, titleRect.Right - StiScaleUI.I7 - 1, titleRect.Y + StiScaleUI.I5, StiScaleUI.I3, titleRect.Height - StiScaleUI.I10);
                    }
                }
            }

            // Text, then image, then marker, so the image and marker paint over any text overflow.
            DrawTitleText(g, titleRect, page);
            DrawTitleImage(g, titleRect, page);
            DrawTitleMarker(g, titleRect, page);
        }

		/// <summary>
		/// At draw time the ImageList wins whenever it holds an image at the page's PageIndex, even
		/// if the page has its own Image, while the slot size came from the page Image. The
		/// ImageList branch checks only ImageEnabled; the page Image branch also needs
		/// page.Enabled.
		/// </summary>
		public virtual void DrawTitleImage (Graphics g, Rectangle rect, StiTabPage page)
		{
			var rect1 = GetTitleImageRectangle(rect, page);
			if (rect1.IsEmpty)
				return;

            int imageIndex = page.PageIndex;

            if (ImageList != null && ImageList.Images.Count > imageIndex)
            {
                if (page.ImageEnabled)
                {
					ImageList.Draw(g, rect1.X, rect1.Y, rect1.Width, rect1.Height, imageIndex);
                }
                else
                {
                    StiControlPaint.DrawImageDisabled(g, ImageList.Images[imageIndex], rect1);
                }
            }
            else if (page.Image != null)
            {
                if (page.ImageEnabled && page.Enabled)
                {
					g.DrawImage(page.Image, rect1);
                }
                else
                {
                    StiControlPaint.DrawImageDisabled(g, page.Image, rect1);
                }
            }
        }

        /// <summary>
        /// Top titles are shrunk by StiScaleUI.I4 top and bottom plus StiScaleUI.I2 more and
        /// centred horizontally; side titles are indented by StiScaleUI.I12, plus StiScaleUI.I4
        /// when an image is present, and left-aligned. A disabled control overrides any page
        /// TitleColor.
        /// </summary>
        public virtual void DrawTitleText(Graphics g, Rectangle rect, StiTabPage page)
        {
			var rect1 = GetTitleTextRectangle(rect, page);

            if (IsTopTitle)
            {
				rect1.Inflate(0, -StiScaleUI.I4);
				rect1.Height -= StiScaleUI.I2;
            }
            else
            {
				rect1.X += StiScaleUI.I12;
				rect1.Width -= StiScaleUI.I12;

                if (!GetTitleImageRectangle(rect, page).IsEmpty)
                {
					rect1.X += StiScaleUI.I4;
					rect1.Width -= StiScaleUI.I4;
                }
            }

            Color color = page.TitleColor.GetValueOrDefault(StiUX.ItemForeground);
            if (!this.Enabled)
            {
                color = StiUX.TabHeaderForegroundDisabled;
            }

            TextRenderer.DrawText(g, page.Text, this.Font, 
				rect1,
                color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | (IsTopTitle ? TextFormatFlags.HorizontalCenter : (TextFormatFlags)0) | (this.RightToLeft == RightToLeft.Yes ? TextFormatFlags.RightToLeft : (TextFormatFlags)0));
        }

        /// <summary>
        /// Markers appear only on side titles while both the control and the page are enabled: near
        /// the left of a right-strip title, 22.I() in from the right edge of a left-strip title,
        /// centred vertically.
        /// </summary>
        public virtual void DrawTitleMarker(Graphics g, Rectangle rect, StiTabPage page)
        {
            if (page.ShowMarker && !IsTopTitle && Enabled && page.Enabled)
            {
                Rectangle markerRect;
                if (TitlePosition == StiTabControlTitlePosition.Right)
                {
                    markerRect = new Rectangle(rect.X + 12.I(), rect.Y + (rect.Height - StiScaleUI.I12) / 2, StiScaleUI.I12, StiScaleUI.I12);
                }
                else
                {
                    markerRect = new Rectangle(rect.Right - 22.I(), rect.Y + (rect.Height - StiScaleUI.I12) / 2, StiScaleUI.I12, StiScaleUI.I12);
                }

                DrawMarker(g, markerRect);
            }
        }

        /// <summary>
        /// Paints a white disc and a second disc StiScaleUI.I2 smaller in a fixed color, leaving a
        /// white ring; the caller's smoothing mode is restored even if drawing throws.
        /// </summary>
        public static void DrawMarker(Graphics g, Rectangle rect)
        {
            var old = g.SmoothingMode;

            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                using (SolidBrush back = new SolidBrush(StiColor.Get("2276d5")))
                {
                    StiDrawing.FillEllipse(g, Brushes.White, rect);
                    rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
                    StiDrawing.FillEllipse(g, back, rect);
                }
            }
            finally
            {
                g.SmoothingMode = old;
            }
        }

        /// <summary>
        /// Cached by text, measured on one unbounded line; side titles get StiScaleUI.I(20) more
        /// width, which is why TitlePosition changes clear the cache.
        /// </summary>
        public virtual Size MeasureTitleText(StiTabPage page)
        {
            if (cachedMeasureSizes[page.Text] != null)
            {
                return (Size)cachedMeasureSizes[page.Text];
            }

            Size size = TextRenderer.MeasureText(
				page.Text, this.Font,
				new Size(Int32.MaxValue, Int32.MaxValue),
				TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);
			
            if (!IsTopTitle)
            {
				size.Width += StiScaleUI.I(20);
			}

            cachedMeasureSizes[page.Text] = size;
            return size;
        }

        /// <summary>
        /// Uses an as-cast, so unlike most loops here a child that is not a page is skipped rather
        /// than failing.
        /// </summary>
        private void RemoveDragFocus()
        {
            foreach (object c in this.Controls)
            {
                StiTabPage page = c as StiTabPage;
                if (page != null)
                {
                    page.IsDragOver = false;
                }
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// TitleMouseMove fires only over a title. A drag starts only with a recorded drag page,
        /// the left button held, AllowPageDragDrop set and the pointer outside the drag box;
        /// DoDragDrop does not return until the drop finishes.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            Point p = new Point(e.X, e.Y);

            var page = GetTabPageAtPoint(p);
            if (page != null)
            {
                InvokeTitleMouseMove(this, e);
            }

            RefreshMouseOverPageIndex();

            if (dragTabPage != null && e.Button == MouseButtons.Left)
            {
                if (AllowPageDragDrop && dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    this.DoDragDrop(dragTabPage, DragDropEffects.Move);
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

            MouseOverPageIndex = -1;
        }

        /// <summary>
        /// Refreshes the hover index on entry so a title already under the pointer highlights
        /// before the first move.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            RefreshMouseOverPageIndex();
        }

        /// <summary>
        /// Text widths depend on the font, so cached sizes are dropped before re-measuring.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            this.cachedMeasureSizes.Clear();

            cachedMeasureSizes.Clear();
            MeasureTitles();
            UpdateTitle();
        }

        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);

            BackColor = StiUX.Background;
        }

        /// <summary>
        /// Selects the first page whose text carries a mnemonic matching the key and reports the
        /// key as handled; otherwise lets the key pass on.
        /// </summary>
        protected override bool ProcessMnemonic(char key)
        {
            foreach (StiTabPage page in this.Controls)
            {
                if (IsMnemonic(key, page.Text))
                {
                    SelectedTab = page;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Left empty: with UserPaint and AllPaintingInWmPaint there is no separate erase, and
        /// OnPaint fills only the title strip while the docked page paints the rest.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs p)
        {
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            if (locked) return;
            Graphics g = p.Graphics;
            Rectangle titleRect = GetTitleRectangle();
            if ((this.Width != 0) && (this.Height != 0))
            {
                StiDrawing.FillRectangle(g, StiUX.TabHeaderBackground, titleRect);

                // Counts pages not scrolled out and their total title width; these drive the
                // scroll-button case below.
                int countShowingPage = 0;
                int widthTitle = 0;
                int invisiblePage = 0;
                foreach (StiTabPage page in this.Controls)
                {
                    if (page.TitleSize.IsEmpty)
                    {
                        page.MeasureTitle();
                    }
                    if (!page.Invisible)
                    {
                        countShowingPage++;
                    }
                    if (!page.Invisible)
                    {
                        widthTitle += page.TitleSize.Width;
                    }
                    else
                    {
                        invisiblePage++;
                    }
                }

                // Four cases for a top strip: titles fit but some are scrolled out gives only the
                // left button; overflow with none scrolled out gives only the right; fitting with
                // none scrolled out gives no buttons and resets scrolling; anything else,
                // including a width exactly equal to the control, gives both. Example: width 300,
                // visible titles 350, none hidden gives right only.
                if (IsTopTitle)
                {
                    if (widthTitle < this.Width && invisiblePage > 0)
                    {
                        visibilityRightScrollButton = false;
                        visibilityLeftScrollButton = true;
                        startPosTitle = StiScaleUI.XXI(18);
                        scrollButtonVisible = true;
                        ResizeScrollButton();
                    }
                    else if (widthTitle > this.Width && invisiblePage == 0)
                    {
                        visibilityRightScrollButton = true;
                        visibilityLeftScrollButton = false;
                        startPosTitle = StiScaleUI.I8;
                        scrollButtonVisible = true;
                        ResizeScrollButton();
                    }
                    else if (widthTitle < this.Width)
                    {
                        visibilityRightScrollButton = false;
                        visibilityLeftScrollButton = false;
                        startPosTitle = StiScaleUI.I8;
                        scrollButtonVisible = false;
                        VisiblePage();
                    }
                    else
                    {
                        visibilityRightScrollButton = true;
                        visibilityLeftScrollButton = true;
                        startPosTitle = StiScaleUI.XXI(18);
                        scrollButtonVisible = true;
                        ResizeScrollButton();
                    }
                }

                // The designer draws every title, including scrolled-out ones.
                if (this.DesignMode)
                {
                    countShowingPage = this.Controls.Count;
                }
                if (countShowingPage > 0)
                {
                    // Selecting the first page from inside paint raises the selection events
                    // during painting.
                    if (selectedTab == null)
                    {
                        this.SelectedTab = this.Controls[0] as StiTabPage;
                    }

                    // Unselected titles are drawn last-to-first and the selected one last, so its
                    // background ends on top.
                    for (int index = this.Controls.Count - 1; index >= 0; index--)
                    {
                        StiTabPage page = (StiTabPage)this.Controls[index];
                        if (page != selectedTab && (!page.Invisible || this.DesignMode)) DrawPageTitle(g, page);
                    }
                    DrawPageTitle(g, selectedTab);
                }

                if (IsTopTitle && scrollButtonVisible)
                {
                    if (visibilityRightScrollButton)
                    {
                        Color backColor = rightScrollButtonPressed ? StiUX.ButtonBackgroundPressed : StiUX.ButtonBackground;
                        StiButtonHelper.DrawButtonBackground(g, rightScrollButtonRect, backColor, new StiCornerRadius(StiUX.DefaultButtonCornerRadius));
                        StiButtonHelper.DrawRightArrow(g, rightScrollButtonRect, true);
                    }
                    if (visibilityLeftScrollButton)
                    {
                        Color backColor = leftScrollButtonPressed ? StiUX.ButtonBackgroundPressed : StiUX.ButtonBackground;
                        StiButtonHelper.DrawButtonBackground(g, leftScrollButtonRect, backColor, new StiCornerRadius(StiUX.DefaultButtonCornerRadius));
                        StiButtonHelper.DrawLeftArrow(g, leftScrollButtonRect, true);
                    }
                }

                // The separator runs along the strip edge that faces the page area.
                if (DrawTitleSeparator)
                {
                    if (TitlePosition == StiTabControlTitlePosition.Top)
                        StiDrawing.DrawLine(g, StiUX.TabBorder, titleRect.X, titleRect.Bottom - 1, titleRect.Right, titleRect.Bottom - 1);
                    else if (TitlePosition == StiTabControlTitlePosition.Left)
                        StiDrawing.DrawLine(g, StiUX.TabBorder, titleRect.Right - 1, titleRect.Y, titleRect.Right - 1, titleRect.Bottom);
                    else if (TitlePosition == StiTabControlTitlePosition.Right)
                        StiDrawing.DrawLine(g, StiUX.TabBorder, titleRect.X, titleRect.Y, titleRect.X, titleRect.Bottom);
                }
            }
        }

        /// <summary>
        /// Clears the pressed title and stops scroll repetition before raising TitleMouseUp, which
        /// fires only if the release lands on a title.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            this.PressedPageIndex = -1;

            this.UpScrollButton();

            Point p = new Point(e.X, e.Y);

            var page = GetTabPageAtPoint(p);
            if (page != null)
            {
                InvokeTitleMouseUp(this, e);
            }
        }

        /// <summary>
        /// Scroll buttons take the click first and swallow it. Otherwise a title hit records the
        /// pressed index and raises TitleMouseDown, and only the left button selects the page and
        /// may arm a drag.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            Point p = new Point(e.X, e.Y);

            if (GetScrollButtonAtPoint(p))
            {
                return;
            }

            StiTabPage page = GetTabPageAtPoint(p);
            if (page != null)
            {
                PressedPageIndex = this.Controls.IndexOf(page);

                InvokeTitleMouseDown(this, e);

                if ((e.Button & MouseButtons.Left) > 0)
                {
                    this.SelectedTab = page;
                    startPoint = e.Location;
                    startPoint.Offset(page.Location.X, page.Location.Y);
                    if (!page.LockDrop)
                    {
                        // Centres the drag box on the click: a 4x4 DragSize at (50, 10) gives the
                        // box (48, 8, 4, 4).
                        Point pnt = new Point(e.X - SystemInformation.DragSize.Width / 2, e.Y - SystemInformation.DragSize.Height / 2);
                        dragBoxFromMouseDown = new Rectangle(pnt, SystemInformation.DragSize);
                        dragTabPage = page;
                    }
                }
            }
        }

        /// <summary>
        /// Title positions and the right scroll button depend on the control size, so layout is
        /// redone on every resize.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            MeasureTitles();
            UpdateTitle();
        }

        /// <summary>
        /// The event gives screen coordinates, converted here before hit-testing. All highlights
        /// are cleared first so only the title under the cursor stays marked, and a LockDrop page
        /// refuses the drop.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            RemoveDragFocus();
            Point p = this.PointToClient(new Point(e.X, e.Y));
            StiTabPage page = GetTabPageAtPoint(p);
            if (page != null && !page.LockDrop)
            {
                page.IsDragOver = true;
                e.Effect = DragDropEffects.Move;
                this.Invalidate();
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Reorders only when the dragged page still belongs to this control: moving index 0 onto
        /// the page at index 2 calls SetChildIndex(drag, 2), shifting the pages between down by
        /// one. Highlights and the pressed index are reset whether or not a move happened.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            Point p = this.PointToClient(new Point(e.X, e.Y));
            StiTabPage page = GetTabPageAtPoint(p);

            if (page != null && !page.LockDrop && dragTabPage != null && this.Controls.Contains(dragTabPage))
            {
                int oldIndex = this.Controls.IndexOf(dragTabPage);
                int newIndex = this.Controls.IndexOf(page);

                this.Controls.SetChildIndex(dragTabPage, newIndex);
                InvokeTabDragDroped(this, new StiTabPageDragDropedEventArgs(dragTabPage, newIndex, oldIndex));
            }

            RemoveDragFocus();
            PressedPageIndex = -1;
            this.Invalidate();
        }

        /// <summary>
        /// Forces every added child to fill the area left by DockPadding; the first page added
        /// becomes the selection.
        /// </summary>
        private void This_ControlAdded(object sender, ControlEventArgs e)
        {
            e.Control.Dock = DockStyle.Fill;

            if (this.Controls.Count == 1)
            {
                this.SelectedTab = this.Controls[0] as StiTabPage;
            }

            MeasureTitles();
            this.UpdateTitle();
        }

        /// <summary>
        /// If the selected page is still a child only a repaint is needed; otherwise the first
        /// remaining page is selected, or the selection is cleared and the layout redone when no
        /// pages are left.
        /// </summary>
        private void This_ControlRemoved(object sender, ControlEventArgs e)
        {
            foreach (StiTabPage page in this.Controls)
            {
                if (page == SelectedTab)
                {
                    this.Invalidate();
                    return;
                }
            }

            if (this.Controls.Count > 0)
            {
                this.SelectedTab = this.Controls[0] as StiTabPage;
                this.Invalidate();
            }
            else
            {
                this.SelectedTab = null;
                MeasureTitles();
                this.UpdateTitle();
            }
        }

        #endregion
        #region ScrollButton

        /// <summary>
        /// The right step also requires the right button to be shown; the left step runs whenever
        /// the left button is held.
        /// </summary>
        private void TimerScroll_Tick(object sender, EventArgs e)
        {
            if (rightScrollButtonPressed && visibilityRightScrollButton)
            {
                RightScrollButton_Click();
            }

            if (leftScrollButtonPressed)
            {
                LeftScrollButton_Click();
            }
        }

        /// <summary>
        /// Stops at Count - 1 so the last page always stays visible; e.g. five pages scrolled twice
        /// leave pages 0 and 1 Invisible and 2 to 4 shown.
        /// </summary>
        private void RightScrollButton_Click()
        {
            if (countScrollPage + 1 < this.Controls.Count)
            {
                countScrollPage++;
                if (countScrollPage != 0)
                {
                    for (int index = 0; index < this.Controls.Count; index++)
                    {
                        if (index < countScrollPage)
                        {
                            ((StiTabPage)this.Controls[index]).Invisible = true;
                        }
                        else
                        {
                            ((StiTabPage)this.Controls[index]).Invisible = false;
                        }
                    }
                }
            }
            selectedTab.Invalidate();
        }

        /// <summary>
        /// Reverses one right step, un-hiding the page at the new countScrollPage; at 0 nothing
        /// changes.
        /// </summary>
        private void LeftScrollButton_Click()
        {
            if (countScrollPage != 0)
            {
                countScrollPage--;

                for (int index = 0; index < this.Controls.Count; index++)
                {
                    if (index < countScrollPage)
                    {
                        ((StiTabPage)this.Controls[index]).Invisible = true;
                    }
                    else
                    {
                        ((StiTabPage)this.Controls[index]).Invisible = false;
                    }
                }
            }
            selectedTab.Invalidate();
        }
        #endregion

        #region StiPanel.Methods.Overrides
        /// <summary>
        /// Unhooks the child handlers attached in the constructor and drops the cached sizes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                this.ControlAdded -= new ControlEventHandler(This_ControlAdded);
                this.ControlRemoved -= new ControlEventHandler(This_ControlRemoved);
                cachedMeasureSizes.Clear();
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// AllowDrop enables the page reorder handlers; the styles give double-buffered, fully
        /// custom painting that also repaints on resize. SetLayout runs last so the initial
        /// DockPadding matches the empty control.
        /// </summary>
        public StiTabControl()
        {
            this.AllowDrop = true;

            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ContainerControl, true);

            this.ControlAdded += new ControlEventHandler(This_ControlAdded);
            this.ControlRemoved += new ControlEventHandler(This_ControlRemoved);
            this.InitializeScrollButtonSize();
            this.SetLayout();
        }
        #endregion
    }
}
