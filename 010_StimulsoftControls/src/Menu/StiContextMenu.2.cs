/*
 * Context menu strip that paints its own flat background and a border, with colors taken from
 * UITheme first and from IsDarkMode otherwise. Closing caused by an item click is cancelled unless
 * CloseOnClick is set, so by default the menu stays open while items are clicked.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Menu
{
    [ToolboxItem(false)]
    public class StiContextMenu : ContextMenuStrip
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDarkMode { get; set; }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CloseOnClick { get; set; }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UITheme { get; set; }

        public StiContextMenu()
        {
            // Both margins are hidden; StiContextMenuItem paints its own image and check inside
            // its content area.
            ShowImageMargin = false;
            ShowCheckMargin = false;
        }

        public StiContextMenu(System.ComponentModel.IContainer components) : base(components)
        {
            ShowImageMargin = false;
            ShowCheckMargin = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // Order matters: background first, then the base painting of the items, then the
            // border on top so no item covers it.
            StiDrawing.FillRectangle(g, GetBackColor(), 0, 0, Width, Height);
            base.OnPaint(e);
            StiDrawing.DrawRectangle(g, GetBorderColor(), 0, 0, Width - 1, Height - 1);
        }

        protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
        {
            base.OnClosing(e);
            // Only item-click closings are blocked; clicking outside or pressing Escape still
            // closes the menu.
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked && !CloseOnClick)
            {
                e.Cancel = true;
            }
        }

        private Color GetBorderColor()
        {
            // UITheme wins over IsDarkMode here and in GetBackColor.
            if (UITheme) return StiUX.ItemBorder;
            return IsDarkMode ? StiColor.Get("a0a0a0") : StiColor.Get("aaaaaa");
        }

        private Color GetBackColor()
        {
            if(UITheme) return StiUX.ItemBackground;
            return IsDarkMode ? StiColor.Get("2b2b2b") : StiColor.Get("ffffff");
        }
    }
}
