/*
 * Shows a popup list of saved signature cache items, each drawn as a clickable tile that either
 * loads the signature into the editor form or deletes it from the cache. The outer panel holds the
 * editor form and a list shared with its creator. Fill builds one ItemInfoPanel child per item and
 * sizes the panel around them, so it must run after construction and again whenever the list
 * changes. Each tile keeps a reference back to the outer panel. Deleting an item removes it from
 * the shared list and calls Fill, while choosing one hides the Popup, if set, before the form
 * loads it.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.SignatureFonts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Components.Design
{
    [ToolboxItem(false)]
    [Browsable(false)]
    internal sealed class StiCacheSignaturesPanel : Panel
    {
        #region Classes
        /// <summary>
        /// Tile for one cache item. It paints the signature preview, highlights on hover, and shows
        /// a delete button only while the cursor is inside DeleteButtonRect.
        /// </summary>
        [ToolboxItem(false)]
        [Browsable(false)]
        private class ItemInfoPanel : Panel
        {
            #region Fields            
            /// <summary>
            /// Reference back to the outer panel, used on click to reach its list, Popup and form.
            /// </summary>
            private StiCacheSignaturesPanel owner;
            private StiSignatureCacheItem item;
            
            /// <summary>
            /// Hover over the whole tile switches the background colour, while hover over
            /// DeleteButtonRect decides whether the delete button is painted at all.
            /// </summary>
            private bool isMouseOver;
            private bool isDeleteMouseOver;
            #endregion

            public ItemInfoPanel(StiCacheSignaturesPanel owner, StiSignatureCacheItem item)
            {
                this.owner = owner;
                this.item = item;
                this.DoubleBuffered = true;
                // Double buffering and painting everything in WM_PAINT keep the frequent repaints
                // from mouse moves smooth, and ResizeRedraw repaints the whole tile on resize.
                this.SetStyle(
                    ControlStyles.OptimizedDoubleBuffer |
                    ControlStyles.AllPaintingInWmPaint |
                    ControlStyles.ResizeRedraw,
                    true);
            }

            #region Properties
            /// <summary>
            /// Set by Fill in the tile's own client coordinates; painting and the mouse handlers
            /// both use it for placement and hit testing.
            /// </summary>
            public Rectangle DeleteButtonRect { get; set; }
            #endregion          
            
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                Graphics g = e.Graphics;
                Rectangle rect = this.ClientRectangle;

                if (isMouseOver)
                {
                    // In the dark theme the hover colour comes from StiUX, otherwise from the
                    // Office 2013 blue style.
                    using(SolidBrush brush = new SolidBrush(StiUX.IsDark? StiUX.ItemBackgroundMouseOver: StiStyleOffice2013Blue.ColorButtonButtonMouseOver)) 
                        g.FillRectangle(brush, rect);
                }
                else
                {
                    using(SolidBrush brush = new SolidBrush(StiUX.ItemBackground))
                        g.FillRectangle(brush, rect);
                }

                // Width and height are reduced by one so the right and bottom border lines fall
                // inside the client area.
                using(Pen borderPen = new Pen(StiUX.ButtonBorder, 1))
                    g.DrawRectangle(borderPen, 0, 0, rect.Width - 1, rect.Height - 1);


                #region "Draw signature"
                // Only the Style and Image types draw content; any other value leaves just the
                // background and border.
                switch (item.SignatureType)
                {
                    case StiSignatureViewType.Style:
                        {
                            // Font of size 16 built from what StiSignatureFontsHelper returns for
                            // the item's selected style.
                            var signatureFont = new Font(StiSignatureFontsHelper.GetFont(item.SelectStyleStyle), 16);

                            string fullName = item.SelectStyleFullName;
                            string initials = item.SelectStyleInitials;

                            // When neither name nor initials is set, a localized placeholder is
                            // drawn instead. Initials are derived only if the placeholder splits
                            // on spaces into exactly two words, so "Full Name" gives "FN";
                            // otherwise only the placeholder name appears.
                            if (string.IsNullOrEmpty(fullName) && string.IsNullOrEmpty(initials))
                            {
                                fullName = StiLocalization.Get("PropertyMain", "FullName");

                                string[] parts = fullName.Split(' ');
                                if (parts != null && parts.Length == 2)
                                {
                                    initials = parts[0].Substring(0, 1) + parts[1].Substring(0, 1);
                                }
                            }

                            // Name and initials are laid out left to right from StiScale.XXI(12).
                            // If XXI(12) gives 12 and the name measures 90 wide, the initials
                            // start at 12 + 90 + 12 = 114.
                            int x = StiScale.XXI(12);
                            if (!string.IsNullOrEmpty(fullName))
                            {
                                // Measuring first lets each string be centred vertically: y =
                                // (tile height - text height) / 2.
                                var size = g.MeasureString(fullName, signatureFont);
                                using (SolidBrush brush = new SolidBrush(StiUX.Foreground))
                                {
                                    g.DrawString(fullName, signatureFont, brush, new RectangleF(x, (rect.Height - size.Height) / 2, size.Width, size.Height));
                                }
                                x += (int)size.Width + StiScale.XXI(12);
                            }

                            if (!string.IsNullOrEmpty(initials))
                            {
                                var size = g.MeasureString(initials, signatureFont);
                                using (SolidBrush brush = new SolidBrush(StiUX.Foreground))
                                {
                                    g.DrawString(initials, signatureFont, brush, new RectangleF(x, (rect.Height - size.Height) / 2, size.Width, size.Height));
                                }
                            }
                        }
                        break;

                    case StiSignatureViewType.Image:
                        {
                            #region Draw image
                            // Image signatures stack three layers in order: the background image,
                            // then the text, then SignatureImageBytes stretched over the whole
                            // tile, so later layers cover earlier ones.
                            if (item.ImageImage != null)
                            {
                                // The bytes are decoded again on every paint, and the image is
                                // disposed after drawing.
                                using (Image img = Image.FromStream(new MemoryStream(item.ImageImage)))
                                {
                                    // Stretch without aspect ratio fills the whole tile. Every
                                    // other combination places the image using the alignment
                                    // switches below, either at its natural size or as a square.
                                    if (item.ImageStretch && !item.ImageAspectRatio)
                                    {
                                        g.DrawImage(img, rect);
                                    }
                                    else
                                    {
                                        int x = 0;
                                        int y = 0;
                                        Size imageSize = new Size(img.Width, img.Height);
                                        if (item.ImageStretch && item.ImageAspectRatio)
                                        {
                                            #region CalcAspectRatio
                                            // Stretch with aspect ratio uses the shorter tile side
                                            // for both width and height. A 200 x 80 tile gives an
                                            // 80 x 80 image, which Center alignment places at x =
                                            // (200 - 80) / 2 = 60.
                                            int aspectValue = Math.Min(rect.Width, rect.Height);
                                            imageSize = new Size(aspectValue, aspectValue);
                                            #endregion
                                        }

                                        // An alignment value not listed leaves x or y at 0. When
                                        // the image is larger than the tile, Center, Right and
                                        // Bottom give negative offsets and the image is clipped at
                                        // the tile edge.
                                        switch (item.ImageHorAlignment)
                                        {
                                            case Base.Drawing.StiHorAlignment.Left:
                                                x = 0;
                                                break;

                                            case Base.Drawing.StiHorAlignment.Center:
                                                x = (rect.Width - imageSize.Width) / 2;
                                                break;

                                            case Base.Drawing.StiHorAlignment.Right:
                                                x = rect.Width - imageSize.Width;
                                                break;
                                        }

                                        switch (item.ImageVertAlignment)
                                        {
                                            case StiVertAlignment.Top:
                                                y = 0;
                                                break;

                                            case StiVertAlignment.Center:
                                                y = (rect.Height - imageSize.Height) / 2;
                                                break;

                                            case StiVertAlignment.Bottom:
                                                y = rect.Height - imageSize.Height;
                                                break;
                                        }

                                        g.DrawImage(img, new RectangleF(x, y, imageSize.Width, imageSize.Height));
                                    }
                                }
                            }
                            #endregion

                            #region Draw text with sign                       
                            if (!string.IsNullOrEmpty(item.TextText))
                            {
                                using (SolidBrush brush = new SolidBrush(item.TextColor))
                                {
                                    using (StringFormat format = new StringFormat())
                                    {
                                        // StringAlignment offers only Near, Center and Far, so
                                        // Width alignment falls back to Near, the same as Left.
                                        switch (item.TextHorAlignment)
                                        {
                                            case StiTextHorAlignment.Left:
                                                format.Alignment = StringAlignment.Near;
                                                break;

                                            case StiTextHorAlignment.Center:
                                                format.Alignment = StringAlignment.Center;
                                                break;

                                            case StiTextHorAlignment.Right:
                                                format.Alignment = StringAlignment.Far;
                                                break;

                                            case StiTextHorAlignment.Width:
                                                format.Alignment = StringAlignment.Near;
                                                break;
                                        }

                                        switch (item.TextVertAlignment)
                                        {
                                            case StiVertAlignment.Top:
                                                format.LineAlignment = StringAlignment.Near;
                                                break;

                                            case StiVertAlignment.Center:
                                                format.LineAlignment = StringAlignment.Center;
                                                break;

                                            case StiVertAlignment.Bottom:
                                                format.LineAlignment = StringAlignment.Far;
                                                break;
                                        }

                                        // The text is laid out over the full tile using the item's
                                        // own font and colour rather than the theme foreground.
                                        g.DrawString(item.TextText, item.TextFont, brush, new RectangleF(0, 0, rect.Width, rect.Height), format);
                                    }
                                }
                            }
                            #endregion

                            #region Draw image with sign
                            if (item.SignatureImageBytes != null)
                            {
                                using (Image img = Image.FromStream(new MemoryStream(item.SignatureImageBytes)))
                                {
                                    g.DrawImage(img, rect);
                                }
                            }
                            #endregion 
                        }
                        break;
                }

                #endregion
                
                #region draw the remove button
                // The delete button, with its background, border and icon, is painted only while
                // the cursor is over DeleteButtonRect.
                if (isDeleteMouseOver)
                {
                    using (SolidBrush brush = new SolidBrush(isDeleteMouseOver ? StiUX.ButtonBackgroundMouseOver : StiUX.ButtonBackground))
                        g.FillRectangle(brush, this.DeleteButtonRect);

                    using (Pen borderPen = new Pen(StiUX.ButtonBorder))
                        g.DrawRectangle(borderPen, this.DeleteButtonRect);

                    Image image = StiReportDesignImages.Actions.Remove(StiImageSize.Small, true);
                    // The icon is offset by StiScale.I2 from the button's top-left corner and
                    // drawn at its own size.
                    g.DrawImage(image, new Rectangle(this.DeleteButtonRect.X + StiScale.I2, this.DeleteButtonRect.Y + StiScale.I2, image.Width, image.Height));
                }
                #endregion
            }
            #region Handlers

            /// <summary>
            /// Entering and leaving the tile toggle the hover background and trigger a repaint.
            /// </summary>
            protected override void OnMouseEnter(EventArgs e)
            {
                base.OnMouseEnter(e);

                this.isMouseOver = true;
                this.Invalidate();
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);

                this.isMouseOver = false;
                this.Invalidate();
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                // Repaints only when the cursor crosses the delete button's edge, not on every
                // move.
                bool isMouseOver = this.DeleteButtonRect.Contains(e.Location);
                if (this.isDeleteMouseOver != isMouseOver)
                {
                    this.isDeleteMouseOver = isMouseOver;
                    this.Invalidate();
                }
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);

                // A click inside DeleteButtonRect removes the item from the persisted cache and
                // from the owner's list, which is the same List instance passed to the outer
                // constructor. Fill then rebuilds all tiles, so this tile is dropped.
                if (this.DeleteButtonRect.Contains(e.Location))
                {
                    StiSignatureCache.DeleteAndSave(item);
                    owner.items.Remove(item);

                    owner.Fill();
                }
                else
                {
                    // Any other click closes the hosting popup, if one was assigned, and hands the
                    // item to the editor form to load.
                    owner.Popup?.Hide();
                    owner.form.LoadSignatureFromCache(item);
                }
            }
            #endregion
        }
        #endregion

        #region Fields
        /// <summary>
        /// The editor form receives the chosen item.
        /// </summary>
        private StiSignatureEditorForm form;        
        /// <summary>
        /// Held by reference, so removals made here are also visible in the caller's list.
        /// </summary>
        private List<StiSignatureCacheItem> items;
        #endregion

        #region Properties
        /// <summary>
        /// Optional popup hosting this panel; it is hidden when an item is chosen.
        /// </summary>
        public StiPopup Popup { get; set; }
        #endregion

        #region Handlers

        #region Overrides
        /// <summary>
        /// Paints the background and border. When items is null or empty, it also draws a centred
        /// localized message in place of the tiles.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            var rect = this.ClientRectangle;

            StiDrawing.FillRectangle(g, StiUX.Background, rect);

            rect.Width--;
            rect.Height--;
            StiDrawing.DrawRectangle(g, StiUX.ButtonBorder, rect);

            if (this.items == null || this.items.Count == 0)
            {
                string message = StiLocalization.Get("Signature", "NoSavedItems");

                using (SolidBrush brush = new SolidBrush(StiUX.Foreground))
                {
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;

                        g.DrawString(message, this.Font, brush, new RectangleF(0, 0, this.Width, this.Height), format);
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Rebuilds the child tiles from items and resizes the panel around them; unlike OnPaint,
        /// this needs items to be non-null.
        /// </summary>
        public void Fill()
        {
            // Old tiles are cleared first, so a rebuild after a deletion does not keep stale or
            // duplicate tiles.
            this.Controls.Clear();

            if (this.items.Count > 0)
            {
                int itemsWidth = this.Width - StiScale.XXI(18);
                // Every tile gets the same width, the largest StiScale.XXI of any item's
                // SignatureImageSize.Width, while each tile's height is that item's own
                // SignatureImageSize.Height as given.
                int maxWidth = this.items.Max(x => StiScale.XXI(x.SignatureImageSize.Width));
                // Tiles stack vertically starting at StiScale.I8, with an I8 gap between
                // consecutive tiles.
                int top = StiScale.I8;
                for (int i = 0; i < this.items.Count; i++)
                {
                    var item = this.items[i];
                    if (i > 0) top += StiScale.I8;

                    var itemRect = new Rectangle(StiScale.I8, top, maxWidth, item.SignatureImageSize.Height);
                    // The delete button is a StiScale.XXI(20) square near the tile's top right,
                    // starting XXI(24) from the right edge and I4 from the top.
                    var info = new ItemInfoPanel(this, item)
                    {
                        Left = itemRect.X,
                        Top = itemRect.Y,
                        Width = itemRect.Width,
                        Height = itemRect.Height,
                        DeleteButtonRect = new Rectangle(itemRect.Width - StiScale.XXI(24), StiScale.I4, StiScale.XXI(20), StiScale.XXI(20))
                    };

                    this.Controls.Add(info);

                    top += itemRect.Height;
                }

                // Adds the bottom margin; maxWidth then gains I16 to cover the I8 margin on each
                // side.
                top += StiScale.I8;

                maxWidth += StiScale.I16;

                // Past StiScale.XXI(400) of content height, the panel caps its height there and
                // scrolls. AutoScrollMinSize keeps the full content height plus XXI(20), and the
                // width gains an extra XXI(20).
                if (top > StiScale.XXI(400))
                {
                    this.AutoScroll = true;
                    this.AutoScrollMinSize = new Size(maxWidth, top + StiScale.XXI(20));

                    top = StiScale.XXI(400);
                    maxWidth += StiScale.XXI(20);
                }
                else
                {
                    this.AutoScroll = false;
                }

                this.Width = maxWidth;
                this.Height = top;
            }
            else
            {
                // With no items the panel takes a fixed XXI(300) by YYI(100) size, and OnPaint
                // draws the empty message in it.
                this.AutoScroll = true;
                this.Width = StiScale.XXI(300);
                this.Height = StiScale.YYI(100);
            }
        }
        #endregion

        /// <summary>
        /// Only stores the form and list; no tiles exist until Fill is called.
        /// </summary>
        public StiCacheSignaturesPanel(StiSignatureEditorForm form, List<StiSignatureCacheItem> items)
        {
            this.form = form;
            this.items = items;

            this.DoubleBuffered = true;
        }
    }
}
