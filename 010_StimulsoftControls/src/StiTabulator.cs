using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Tab control whose pages are StiTabulatorPage children. The titles are drawn in the area the
    /// Padding keeps free: a row at the top (Top, TopCenter) or a column at the left or right
    /// (Left, LeftHorizontal, Right; the text is horizontal in all three). The selected page is
    /// shown docked to Fill, the others are hidden.
    /// </summary>
    [ToolboxItem(false)]
    [Designer(typeof(StiTabulatorDesigner))]
    public class StiTabulator : ContainerControl
    {
        #region Fields
        private StiTabulatorPage selectedTab;
        #endregion

        #region Properties
        private List<StiTabulatorPage> Pages => Controls.OfType<StiTabulatorPage>().ToList();

        private bool IsTitleVertical => TabTitlePosition == StiTabTitlePosition.Left ||
            TabTitlePosition == StiTabTitlePosition.LeftHorizontal ||
            TabTitlePosition == StiTabTitlePosition.Right;

        private StiTabTitlePosition tabTitlePosition = StiTabTitlePosition.Top;
        [Category("Stimulsoft")]
        [DefaultValue(StiTabTitlePosition.Top)]
        public StiTabTitlePosition TabTitlePosition
        {
            get
            {
                return tabTitlePosition;
            }
            set
            {
                tabTitlePosition = value;
                Invalidate();
            }
        }

        private Color titleBackColor = SystemColors.Control;
        [Category("Stimulsoft")]
        public Color TitleBackColor
        {
            get
            {
                return titleBackColor;
            }
            set
            {
                titleBackColor = value;
                Invalidate();
            }
        }

        private int titleHeight = 22;
        [Category("Stimulsoft")]
        [DefaultValue(22)]
        public int TitleHeight
        {
            get
            {
                return titleHeight;
            }
            set
            {
                titleHeight = value;
                Invalidate();
            }
        }

        private int titleWidth = 100;
        /// <summary>
        /// Width of the title column when the titles are at the left or right.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(100)]
        public int TitleWidth
        {
            get
            {
                return titleWidth;
            }
            set
            {
                titleWidth = value;
                Invalidate();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiTabulatorPage SelectedTab
        {
            get
            {
                return selectedTab;
            }
            set
            {
                if (value == null || value == selectedTab || !Controls.Contains(value) || (value.Invisible && !DesignMode))
                    return;

                selectedTab = value;
                foreach (var page in Pages)
                {
                    if (page == value)
                    {
                        page.Dock = DockStyle.Fill;
                        page.Visible = true;
                        page.BringToFront();
                    }
                    else
                    {
                        page.Visible = false;
                    }
                }

                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                Invalidate();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get
            {
                return selectedTab == null ? -1 : Pages.IndexOf(selectedTab);
            }
            set
            {
                var pages = Pages;
                if (value >= 0 && value < pages.Count)
                    SelectedTab = pages[value];
            }
        }
        #endregion

        #region Events
        public event EventHandler SelectedIndexChanged;
        #endregion

        #region Methods
        /// <summary>
        /// Pages whose titles are drawn: all but the Invisible pages, which stay only with
        /// InvisibleVisible (greyed) or in the designer.
        /// </summary>
        private List<StiTabulatorPage> GetTitlePages()
        {
            return Pages.Where(p => !p.Invisible || p.InvisibleVisible || DesignMode).ToList();
        }

        private int MeasureTitle(Graphics g, StiTabulatorPage page)
        {
            return TextRenderer.MeasureText(g, page.Text, Font).Width + 16;
        }

        private Dictionary<StiTabulatorPage, Rectangle> GetTitleRects()
        {
            var rects = new Dictionary<StiTabulatorPage, Rectangle>();
            var pages = GetTitlePages();

            if (IsTitleVertical)
            {
                var x = TabTitlePosition == StiTabTitlePosition.Right ? Width - TitleWidth : 0;
                var y = 0;
                foreach (var page in pages)
                {
                    rects[page] = new Rectangle(x, y, TitleWidth, TitleHeight);
                    y += TitleHeight;
                }
            }
            else
            {
                using (var g = CreateGraphics())
                {
                    var widths = pages.Select(p => MeasureTitle(g, p)).ToList();
                    var x = TabTitlePosition == StiTabTitlePosition.TopCenter ? Math.Max(0, (Width - widths.Sum()) / 2) : 0;
                    for (int index = 0; index < pages.Count; index++)
                    {
                        rects[pages[index]] = new Rectangle(x, 0, widths[index], TitleHeight);
                        x += widths[index];
                    }
                }
            }

            return rects;
        }

        public StiTabulatorPage GetTabPageAtPoint(Point point)
        {
            foreach (var pair in GetTitleRects())
            {
                if (pair.Value.Contains(point))
                    return pair.Key;
            }

            return null;
        }

        internal void PagesChanged()
        {
            if (selectedTab != null && selectedTab.Invisible && !DesignMode)
            {
                selectedTab = null;
                var page = Pages.FirstOrDefault(p => !p.Invisible);
                if (page != null)
                    SelectedTab = page;
            }

            Invalidate();
        }
        #endregion

        #region Methods.Override
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;
            var titleArea = IsTitleVertical
                ? new Rectangle(TabTitlePosition == StiTabTitlePosition.Right ? Width - TitleWidth : 0, 0, TitleWidth, Height)
                : new Rectangle(0, 0, Width, TitleHeight);

            using (var brush = new SolidBrush(TitleBackColor))
                g.FillRectangle(brush, titleArea);

            foreach (var pair in GetTitleRects())
                DrawTitle(g, pair.Key, pair.Value);
        }

        /// <summary>
        /// Draws the title of a page in its rectangle; the selected page's title is framed.
        /// </summary>
        protected virtual void DrawTitle(Graphics g, StiTabulatorPage page, Rectangle rect)
        {
            var color = page.Invisible || !Enabled ? SystemColors.GrayText : ForeColor;

            if (page == selectedTab)
            {
                using (var brush = new SolidBrush(page.BackColor))
                    g.FillRectangle(brush, rect);

                g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }

            DrawTitleText(g, page, rect, color);
        }

        protected void DrawTitleText(Graphics g, StiTabulatorPage page, Rectangle rect, Color color)
        {
            var textRect = rect;
            textRect.Inflate(-4, 0);
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis |
                (IsTitleVertical ? TextFormatFlags.Left : TextFormatFlags.HorizontalCenter);

            TextRenderer.DrawText(g, page.Text, Font, textRect, color, flags);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            var page = GetTabPageAtPoint(e.Location);
            if (page == null)
                return;

            if (e.Button == MouseButtons.Left)
                SelectedTab = page;

            else if (e.Button == MouseButtons.Right)
                page.TitleContextMenu?.Show(this, e.Location);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            if (e.Control is StiTabulatorPage page)
            {
                if (selectedTab == null && (!page.Invisible || DesignMode))
                    SelectedTab = page;
                else if (page != selectedTab)
                    page.Visible = false;
            }

            Invalidate();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);

            if (e.Control == selectedTab)
            {
                selectedTab = null;
                var page = Pages.FirstOrDefault(p => !p.Invisible || DesignMode);
                if (page != null)
                    SelectedTab = page;
            }

            Invalidate();
        }
        #endregion

        public StiTabulator()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
        }
    }
}
