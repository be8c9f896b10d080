/*
 * Draws a custom button that shows a folder icon next to a collection name. The background colour
 * depends on two things: a hover flag that the mouse enter and leave handlers toggle, and the
 * IsSelected flag set from outside. The hover handlers call Invalidate so OnPaint redraws with the
 * new state.
 */
using System;
using System.Drawing;			
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Ribbon.Styles
{
    [ToolboxItem(false)]
    internal sealed class StiCollectionNameStyleButton : Control
    {
        #region Fields
        /// <summary>
        /// Set only by the constructor and drawn as the button's label.
        /// </summary>
        private string collectionName;
        private bool isMouseOver = false;
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsSelected { get; set; }
        #endregion

        #region Methods
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;

            var rect = this.ClientRectangle;

            var backColor = StiUX.ItemBackground;
            if (this.isMouseOver) backColor = StiUX.ItemBackgroundMouseOver;
            // Assigned after the hover colour, so the selected colour wins when both flags are
            // true.
            if (this.IsSelected) backColor = StiUX.ItemBackgroundSelected;

            // Moves the origin by I3 and shrinks the size by I6, giving a margin around the drawn
            // button.
            rect.X += StiScaleUI.I3;
            rect.Y += StiScaleUI.I3;
            rect.Width -= StiScaleUI.I6;
            rect.Height -= StiScaleUI.I6;

            StiButtonHelper.DrawButtonBackground(g, rect, backColor);
            StiButtonHelper.DrawButtonBorder(g, rect, StiUX.ItemBorder);

            var image = StiReportDesignImages.Actions.Folder(StiImageSize.Large, true);
            // Centres the icon vertically: with rect.Height 40 and an image 32 high, the icon
            // starts 4 pixels below rect.Y.
            g.DrawImage(image, new Rectangle(rect.X + StiScaleUI.I5, rect.Y + (rect.Height - image.Height) / 2, image.Width, image.Height));
            
            // Text starts after the icon plus an I10 gap.
            rect.X += image.Width + StiScaleUI.I10;
            rect.Width -= image.Height + StiScaleUI.I5;

            using (var font = new Font("Arial", 8))
            {
                using (var sf = new StringFormat())
                {
                    using (var foreBrush = new SolidBrush(StiUX.ItemForeground))
                    {
                        // Centres the text vertically; horizontal alignment keeps the StringFormat
                        // default.
                        sf.LineAlignment = StringAlignment.Center;
                        g.DrawString(this.collectionName, font, foreBrush, rect, sf);
                    }
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.isMouseOver = false;
            this.Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.isMouseOver = true;
            this.Invalidate();
        }
        #endregion

        #region Constructors
        public StiCollectionNameStyleButton(string collectionName)
        {
            // Both styles together make painting double-buffered inside WM_PAINT, which avoids
            // flicker on hover repaints.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            this.collectionName = collectionName;
        }
        #endregion
    }
}
