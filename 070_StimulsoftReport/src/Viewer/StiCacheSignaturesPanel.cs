using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SignatureFonts;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The popup list of the saved signatures of the viewer's signature form (StiSetSignaturesForm): each entry previews a
    /// saved signature; a click loads it into the form, the entry's delete button removes it from the saved signatures.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    internal sealed class StiCacheSignaturesPanel : Panel
    {
        #region Classes
        [ToolboxItem(false)]
        [Browsable(false)]
        private sealed class ItemInfoPanel : Panel
        {
            #region Fields
            private readonly StiCacheSignaturesPanel owner;
            private readonly StiSignatureCacheItem item;
            private bool isMouseOver;
            private bool isDeleteMouseOver;
            #endregion

            #region Properties
            public Rectangle DeleteButtonRect { get; set; }
            #endregion

            #region Methods
            private void DrawImage(Graphics g, byte[] bytes, Rectangle rect, bool stretch, bool aspectRatio, StiHorAlignment horAlignment, StiVertAlignment vertAlignment)
            {
                using (var img = Image.FromStream(new MemoryStream(bytes)))
                {
                    if (stretch && !aspectRatio)
                    {
                        g.DrawImage(img, rect);
                        return;
                    }

                    var size = img.Size;
                    if (stretch)
                    {
                        var scale = Math.Min((float)rect.Width / size.Width, (float)rect.Height / size.Height);
                        size = new Size((int)(size.Width * scale), (int)(size.Height * scale));
                    }

                    var x = horAlignment == StiHorAlignment.Center ? (rect.Width - size.Width) / 2 : horAlignment == StiHorAlignment.Right ? rect.Width - size.Width : 0;
                    var y = vertAlignment == StiVertAlignment.Center ? (rect.Height - size.Height) / 2 : vertAlignment == StiVertAlignment.Bottom ? rect.Height - size.Height : 0;
                    g.DrawImage(img, new Rectangle(x, y, size.Width, size.Height));
                }
            }
            #endregion

            #region Handlers
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                var g = e.Graphics;
                var rect = this.ClientRectangle;

                StiDrawing.FillRectangle(g, isMouseOver ? StiUX.ItemBackgroundMouseOver : StiUX.ItemBackground, rect);
                StiDrawing.DrawRectangle(g, StiUX.ButtonBorder, new Rectangle(0, 0, rect.Width - 1, rect.Height - 1));

                if (item.SignatureType == StiSignatureMode.Type)
                {
                    var fullName = item.SelectStyleFullName;
                    var initials = item.SelectStyleInitials;
                    var family = !string.IsNullOrEmpty(item.SelectStyleCustomFont)
                        ? StiSignatureFontsHelper.GetFont(item.SelectStyleCustomFont)
                        : StiSignatureFontsHelper.GetFont(item.SelectStyleStyle);

                    using (var font = new Font(family ?? FontFamily.GenericSansSerif, 16))
                    using (var brush = new SolidBrush(StiUX.Foreground))
                    {
                        float x = StiScaleUI.XXI(12);
                        foreach (var text in new[] { fullName, initials })
                        {
                            if (string.IsNullOrEmpty(text)) continue;
                            var size = g.MeasureString(text, font);
                            g.DrawString(text, font, brush, new RectangleF(x, (rect.Height - size.Height) / 2, size.Width, size.Height));
                            x += size.Width + StiScaleUI.XXI(12);
                        }
                    }
                }
                else
                {
                    if (item.ImageImage != null)
                        DrawImage(g, item.ImageImage, rect, item.ImageStretch, item.ImageAspectRatio, item.ImageHorAlignment, item.ImageVertAlignment);

                    if (!string.IsNullOrEmpty(item.TextText))
                    {
                        using (var brush = new SolidBrush(item.TextColor))
                        using (var format = new StringFormat())
                        {
                            format.Alignment = item.TextHorAlignment == StiTextHorAlignment.Center ? StringAlignment.Center :
                                item.TextHorAlignment == StiTextHorAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
                            format.LineAlignment = item.TextVertAlignment == StiVertAlignment.Center ? StringAlignment.Center :
                                item.TextVertAlignment == StiVertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Near;
                            g.DrawString(item.TextText, item.TextFont ?? this.Font, brush, rect, format);
                        }
                    }

                    if (item.SignatureImageBytes != null)
                        DrawImage(g, item.SignatureImageBytes, rect, true, false, StiHorAlignment.Left, StiVertAlignment.Top);
                }

                if (isDeleteMouseOver)
                {
                    StiDrawing.FillRectangle(g, StiUX.ButtonBackgroundMouseOver, this.DeleteButtonRect);
                    StiDrawing.DrawRectangle(g, StiUX.ButtonBorder, this.DeleteButtonRect);

                    var image = StiControlImages.SystemParts.Remove();
                    g.DrawImage(image, new Rectangle(this.DeleteButtonRect.X + StiScaleUI.I2, this.DeleteButtonRect.Y + StiScaleUI.I2, image.Width, image.Height));
                }
            }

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
                this.isDeleteMouseOver = false;
                this.Invalidate();
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                var over = this.DeleteButtonRect.Contains(e.Location);
                if (this.isDeleteMouseOver != over)
                {
                    this.isDeleteMouseOver = over;
                    this.Invalidate();
                }
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);

                if (this.DeleteButtonRect.Contains(e.Location))
                {
                    StiSignatureCache.DeleteAndSave(item);
                    owner.items.Remove(item);
                    owner.Fill();
                }
                else
                {
                    owner.Popup?.Hide();
                    owner.form.LoadSignatureFromCache(item);
                }
            }
            #endregion

            public ItemInfoPanel(StiCacheSignaturesPanel owner, StiSignatureCacheItem item)
            {
                this.owner = owner;
                this.item = item;
                this.DoubleBuffered = true;
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            }
        }
        #endregion

        #region Fields
        private readonly StiSetSignaturesForm form;
        private readonly List<StiSignatureCacheItem> items;
        #endregion

        #region Properties
        public StiPopup Popup { get; set; }
        #endregion

        #region Handlers
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            var rect = this.ClientRectangle;

            StiDrawing.FillRectangle(g, StiUX.Background, rect);
            StiDrawing.DrawRectangle(g, StiUX.ButtonBorder, new Rectangle(0, 0, rect.Width - 1, rect.Height - 1));

            if (this.items == null || this.items.Count == 0)
            {
                using (var brush = new SolidBrush(StiUX.Foreground))
                using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    g.DrawString(StiLocalization.Get("Signature", "NoSavedItems"), this.Font, brush, new RectangleF(0, 0, this.Width, this.Height), format);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>Rebuilds the entries, one under another, and sizes the panel to them (at most 400 high, then it scrolls).</summary>
        public void Fill()
        {
            this.Controls.Clear();

            if (this.items.Count == 0)
            {
                this.AutoScroll = true;
                this.Width = StiScaleUI.XXI(300);
                this.Height = StiScaleUI.YYI(100);
                this.Invalidate();
                return;
            }

            var itemWidth = StiScaleUI.XXI(350);
            var itemHeight = StiScaleUI.YYI(60);
            var top = StiScaleUI.I8;
            foreach (var item in this.items)
            {
                this.Controls.Add(new ItemInfoPanel(this, item)
                {
                    Left = StiScaleUI.I8,
                    Top = top,
                    Width = itemWidth,
                    Height = itemHeight,
                    DeleteButtonRect = new Rectangle(itemWidth - StiScaleUI.XXI(24), StiScaleUI.I4, StiScaleUI.XXI(20), StiScaleUI.XXI(20))
                });
                top += itemHeight + StiScaleUI.I8;
            }

            var width = itemWidth + StiScaleUI.I16;
            if (top > StiScaleUI.XXI(400))
            {
                this.AutoScroll = true;
                this.AutoScrollMinSize = new Size(width, top);
                top = StiScaleUI.XXI(400);
                width += StiScaleUI.XXI(20);
            }
            else
            {
                this.AutoScroll = false;
            }

            this.Width = width;
            this.Height = top;
        }
        #endregion

        /// <summary>The list is kept by reference: entries deleted here leave the caller's list too.</summary>
        public StiCacheSignaturesPanel(StiSetSignaturesForm form, List<StiSignatureCacheItem> items)
        {
            this.form = form;
            this.items = items;
            this.DoubleBuffered = true;
        }
    }
}
