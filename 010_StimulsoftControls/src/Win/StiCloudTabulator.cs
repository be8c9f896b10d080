using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls.Win
{
    /// <summary>
    /// Tab control of the back stage and the editors: a StiTabulator whose page titles carry
    /// images (StiCloudTabulatorPage); in the ribbon look (IsRibbon) the selected title is filled
    /// with the accent colour, otherwise framed; ShowSelection off leaves it unmarked.
    /// </summary>
    [ToolboxItem(false)]
    public class StiCloudTabulator : StiTabulator
    {
        #region Properties
        private StiTabTitlePosition titlePosition = StiTabTitlePosition.Top;
        /// <summary>
        /// Gets or sets where the page titles stand (the tabulator's TabTitlePosition, see TitleInLine).
        /// </summary>
        [DefaultValue(StiTabTitlePosition.Top)]
        [Category("Stimulsoft")]
        public StiTabTitlePosition TitlePosition
        {
            get
            {
                return titlePosition;
            }
            set
            {
                titlePosition = value;
                UpdateTabTitlePosition();
            }
        }

        private bool titleInLine = true;
        /// <summary>
        /// Gets or sets whether the titles of a top position stand in one line above the pages; when false they
        /// stand one under another in a column at the right of the pages, TitleWidth wide (the room that the
        /// chart editor's tabs keep with their right padding).
        /// </summary>
        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public bool TitleInLine
        {
            get
            {
                return titleInLine;
            }
            set
            {
                titleInLine = value;
                UpdateTabTitlePosition();
            }
        }

        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool IsRibbon { get; set; }

        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public bool ShowSelection { get; set; } = true;

        /// <summary>
        /// Gets or sets the width the content keeps before it scrolls.
        /// </summary>
        [DefaultValue(0)]
        public int ScrollWidth
        {
            get
            {
                return AutoScrollMinSize.Width;
            }
            set
            {
                AutoScrollMinSize = new Size(value, AutoScrollMinSize.Height);
            }
        }

        /// <summary>
        /// Gets or sets the height the content keeps before it scrolls.
        /// </summary>
        [DefaultValue(0)]
        public int ScrollHeight
        {
            get
            {
                return AutoScrollMinSize.Height;
            }
            set
            {
                AutoScrollMinSize = new Size(AutoScrollMinSize.Width, value);
            }
        }
        #endregion

        #region Methods
        private void UpdateTabTitlePosition()
        {
            var isTop = titlePosition == StiTabTitlePosition.Top || titlePosition == StiTabTitlePosition.TopCenter;
            TabTitlePosition = isTop && !titleInLine ? StiTabTitlePosition.Right : titlePosition;
        }

        protected override void DrawTitle(Graphics g, StiTabulatorPage page, Rectangle rect)
        {
            var cloudPage = page as StiCloudTabulatorPage;
            var selected = page == SelectedTab && ShowSelection && (cloudPage == null || cloudPage.ShowSelected);
            var color = page.Invisible || !Enabled ? SystemColors.GrayText : ForeColor;

            if (cloudPage != null && cloudPage.ShowSeparator)
            {
                using (var pen = new Pen(StiUX.Separator))
                    g.DrawLine(pen, rect.Left + 4, rect.Top, rect.Right - 4, rect.Top);
            }

            if (selected && IsRibbon)
            {
                using (var brush = new SolidBrush(StiUX.Accent))
                    g.FillRectangle(brush, rect);

                color = Color.White;
            }
            else if (selected)
            {
                using (var brush = new SolidBrush(page.BackColor))
                    g.FillRectangle(brush, rect);

                g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }

            var image = cloudPage?.Image;
            if (image != null)
            {
                var size = System.Math.Min(image.Height, rect.Height - 4);
                g.DrawImage(image, rect.X + 4, rect.Y + (rect.Height - size) / 2, size, size);
                rect = new Rectangle(rect.X + size + 6, rect.Y, rect.Width - size - 6, rect.Height);
            }

            DrawTitleText(g, page, rect, color);
        }
        #endregion
    }
}
