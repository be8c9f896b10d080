/*
 * Context menu strip that paints its own flat background and a one-pixel border. The colours come
 * from one of three palettes, in this order of precedence: UITheme, then dark, then light. The
 * menu can stay open when an item is clicked, so several items can be toggled in one visit. Both
 * constructors hide the image and check margins. Items that are StiContextMenuItem read IsDarkMode
 * from this menu.
 */
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Menu
{
    [ToolboxItem(false)]
    public class StiContextMenu : ContextMenuStrip
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDarkMode { get; set; }

        /// <summary>
        /// When this is false, which is the default, a close caused by an item click is cancelled
        /// and the menu stays open. Other close reasons, such as a click outside the menu, still
        /// close it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CloseOnClick { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UITheme { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            // The background goes down before the items paint, and the border after, so item
            // backgrounds cannot cover the border. Width - 1 and Height - 1 are used because
            // DrawRectangle includes the right and bottom pixel.
            StiDrawing.FillRectangle(g, this.GetBackColor(), 0, 0, this.Width, this.Height);

            base.OnPaint(e);

            StiDrawing.DrawRectangle(
                g,
                this.GetBorderColor(),
                0,
                0,
                this.Width - 1,
                this.Height - 1);
        }

        protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
        {
            // The base handler runs first and Cancel is set afterwards, so this override decides
            // last.
            base.OnClosing(e);

            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
            {
                if (CloseOnClick == false)
                {
                    e.Cancel = true;
                }
            }
        }

        private Color GetBorderColor()
        {
            // UITheme takes precedence over IsDarkMode, and GetBackColor uses the same order.
            if (UITheme)
                return StiUX.ItemBorder;

            if (!this.IsDarkMode)
                return StiColor.Get("aaaaaa");

            else
                return StiColor.Get("a0a0a0");
        }

        private Color GetBackColor()
        {
            if (UITheme)
                return StiUX.ItemBackground;

            if (!this.IsDarkMode)
                return StiColor.Get("ffffff");

            else
                return StiColor.Get("2b2b2b");
        }

        public StiContextMenu()
        {
            // The strip's own margins are turned off because StiContextMenuItem draws its icon and
            // check inside its own content rectangle.
            this.ShowImageMargin = false;
            this.ShowCheckMargin = false;
        }

        public StiContextMenu(IContainer components) : base(components)
        {
            this.ShowImageMargin = false;
            this.ShowCheckMargin = false;
        }
    }
}
