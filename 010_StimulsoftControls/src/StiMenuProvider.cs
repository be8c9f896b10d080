using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Draws the items of classic menus (MenuItem) itself: the items it draws (Draw) show the
    /// picture of their image list and index in a column before their text, in the provider's Font.
    /// </summary>
    [ToolboxItem(false)]
    [ProvideProperty("Draw", typeof(MenuItem))]
    [ProvideProperty("ImageList", typeof(MenuItem))]
    [ProvideProperty("ImageIndex", typeof(MenuItem))]
    public class StiMenuProvider : Component, IExtenderProvider
    {
        #region Fields
        private class ItemInfo
        {
            public bool Draw;
            public ImageList ImageList;
            public int ImageIndex = -1;
        }

        private readonly Dictionary<MenuItem, ItemInfo> items = new Dictionary<MenuItem, ItemInfo>();
        private const int ImageColumnWidth = 24;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the font of the items; null takes the system's menu font.
        /// </summary>
        [DefaultValue(null)]
        public Font Font { get; set; }

        private Font ItemFont => Font ?? SystemInformation.MenuFont;
        #endregion

        #region IExtenderProvider
        public bool CanExtend(object extendee)
        {
            return extendee is MenuItem;
        }
        #endregion

        #region Methods
        private ItemInfo GetInfo(MenuItem item)
        {
            if (!items.TryGetValue(item, out var info))
            {
                info = new ItemInfo();
                items[item] = info;
            }
            return info;
        }

        [DefaultValue(false)]
        public bool GetDraw(MenuItem item)
        {
            return items.TryGetValue(item, out var info) && info.Draw;
        }

        public void SetDraw(MenuItem item, bool draw)
        {
            var info = GetInfo(item);
            if (info.Draw == draw) return;

            info.Draw = draw;
            item.OwnerDraw = draw;
            if (draw)
            {
                item.MeasureItem += MeasureItem;
                item.DrawItem += DrawItem;
            }
            else
            {
                item.MeasureItem -= MeasureItem;
                item.DrawItem -= DrawItem;
            }
        }

        [DefaultValue(null)]
        public ImageList GetImageList(MenuItem item)
        {
            return items.TryGetValue(item, out var info) ? info.ImageList : null;
        }

        public void SetImageList(MenuItem item, ImageList imageList)
        {
            GetInfo(item).ImageList = imageList;
        }

        [DefaultValue(-1)]
        public int GetImageIndex(MenuItem item)
        {
            return items.TryGetValue(item, out var info) ? info.ImageIndex : -1;
        }

        public void SetImageIndex(MenuItem item, int imageIndex)
        {
            GetInfo(item).ImageIndex = imageIndex;
        }

        private Image GetImage(MenuItem item)
        {
            if (!items.TryGetValue(item, out var info) || info.ImageList == null) return null;
            return info.ImageIndex >= 0 && info.ImageIndex < info.ImageList.Images.Count ? info.ImageList.Images[info.ImageIndex] : null;
        }

        private static bool IsSeparator(MenuItem item)
        {
            return item.Text == "-";
        }

        private bool IsTopLevel(MenuItem item)
        {
            return item.Parent is MainMenu;
        }

        private void MeasureItem(object sender, MeasureItemEventArgs e)
        {
            var item = (MenuItem)sender;
            if (IsSeparator(item))
            {
                e.ItemHeight = 5;
                e.ItemWidth = 10;
                return;
            }

            var size = TextRenderer.MeasureText(e.Graphics, item.Text.Replace("&", ""), ItemFont);
            e.ItemHeight = System.Math.Max(size.Height + 6, IsTopLevel(item) ? 0 : 22);
            e.ItemWidth = size.Width + (IsTopLevel(item) ? 4 : ImageColumnWidth + 24);
        }

        private void DrawItem(object sender, DrawItemEventArgs e)
        {
            var item = (MenuItem)sender;
            var g = e.Graphics;
            var bounds = e.Bounds;
            var selected = (e.State & DrawItemState.Selected) != 0 && item.Enabled;

            g.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Menu, bounds);

            if (IsSeparator(item))
            {
                var y = bounds.Top + bounds.Height / 2;
                g.DrawLine(SystemPens.ControlDark, bounds.Left + ImageColumnWidth, y, bounds.Right, y);
                return;
            }

            var textLeft = bounds.Left + 2;
            if (!IsTopLevel(item))
            {
                var image = GetImage(item);
                if (image != null)
                {
                    var imageRect = new Rectangle(bounds.Left + (ImageColumnWidth - image.Width) / 2, bounds.Top + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                    if (item.Enabled) g.DrawImage(image, imageRect);
                    else ControlPaint.DrawImageDisabled(g, image, imageRect.X, imageRect.Y, Color.Transparent);
                }
                else if (item.Checked)
                {
                    ControlPaint.DrawMenuGlyph(g, new Rectangle(bounds.Left + 4, bounds.Top + (bounds.Height - 16) / 2, 16, 16),
                        item.RadioCheck ? MenuGlyph.Bullet : MenuGlyph.Checkmark, selected ? SystemColors.HighlightText : SystemColors.MenuText, Color.Transparent);
                }
                textLeft = bounds.Left + ImageColumnWidth + 4;
            }

            var color = !item.Enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : SystemColors.MenuText;
            TextRenderer.DrawText(g, item.Text, ItemFont, new Rectangle(textLeft, bounds.Top, bounds.Right - textLeft, bounds.Height), color,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine);
        }

        /// <summary>
        /// Lets the provider draw the items of the menu and of all their sub menus.
        /// </summary>
        public static void AddMenuProviderToMenu(System.Windows.Forms.Menu menu, StiMenuProvider menuProvider)
        {
            foreach (MenuItem item in menu.MenuItems)
                AddMenuProviderToMenuItem(item, menuProvider);
        }

        /// <summary>
        /// Lets the provider draw the item and its sub items; images and index, when given, are
        /// the picture of the item.
        /// </summary>
        public static void AddMenuProviderToMenuItem(MenuItem item, StiMenuProvider menuProvider, ImageList images = null, int imageIndex = -1)
        {
            if (menuProvider == null) return;

            menuProvider.SetDraw(item, true);
            if (images != null)
            {
                menuProvider.SetImageList(item, images);
                menuProvider.SetImageIndex(item, imageIndex);
            }

            foreach (MenuItem child in item.MenuItems)
                AddMenuProviderToMenuItem(child, menuProvider);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var item in new List<MenuItem>(items.Keys))
                    SetDraw(item, false);
                items.Clear();
            }
            base.Dispose(disposing);
        }
        #endregion

        public StiMenuProvider()
        {
        }

        public StiMenuProvider(IContainer container) : this()
        {
            container?.Add(this);
        }
    }
}
