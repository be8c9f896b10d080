/*
 * A placeholder panel that fills itself with a chosen colour and, when it holds no child controls
 * and has both an empty-state image and text, centres the image with the text below it. In every
 * other case it only outlines its bounds in gray. Assigning EmptyImage stores the result of
 * ImageHelper.CreateGrayScaleImage rather than the image passed in. Changing BackFill repaints at
 * once. The constructor's styles make each resize redraw the whole surface in one buffered pass.
 */
using Color = System.Drawing.Color;
using Graphics = System.Drawing.Graphics;
using Rectangle = System.Drawing.Rectangle;
using Image = System.Drawing.Image;
using Point = System.Drawing.Point;
using Bitmap = System.Drawing.Bitmap;
using Font = System.Drawing.Font;
using SolidBrush = System.Drawing.SolidBrush;
using Size = System.Drawing.Size;
using Pens = System.Drawing.Pens;
using StringFormat = System.Drawing.StringFormat;

using ToolboxItem = System.ComponentModel.ToolboxItemAttribute;
using BrowsableAttribute = System.ComponentModel.BrowsableAttribute;
using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;
using DesignerSerializationVisibilityAttribute = System.ComponentModel.DesignerSerializationVisibilityAttribute;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using DefaultValue = System.ComponentModel.DefaultValueAttribute;
using Control = System.Windows.Forms.Control;
using PaintEventArgs = System.Windows.Forms.PaintEventArgs;
using ControlStyles = System.Windows.Forms.ControlStyles;
using TextRenderer = System.Windows.Forms.TextRenderer;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiNothingControl : Control
    {
		#region Fields
        private Image emptyImage;
        private StiFill backFill = StiFill.Transparent;
        #endregion

		#region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image EmptyImage
        {
            get
            {
                return this.emptyImage;
            }
            set
            {
                // The field keeps the converted image, and the getter returns that converted
                // result, not the value that was assigned.
                this.emptyImage = ImageHelper.CreateGrayScaleImage(value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string EmptyText { get; set; }

        [Category("Stimulsoft")]
        [DefaultValue(StiFill.Transparent)]
        public StiFill BackFill
        {
            get
            {
                return this.backFill;
            }
            set
            {
                // Only an actual change calls Invalidate, so assigning the same fill again does
                // not cause a repaint.
                if (this.backFill != value)
                {
                    this.backFill = value;
                    Invalidate();
                }
            }
        }
        #endregion

		#region Methods
		protected override void OnPaint(PaintEventArgs p)
        {
            Graphics g = p.Graphics;
            var clientRectangle = new Rectangle(0, 0, Width, Height);

            // Clearing with the fill colour covers the whole client area, which stands in for the
            // background pass that OnPaintBackground leaves empty.
            g.Clear(StiFillHelper.GetColor(this.BackFill));

            // All three conditions must hold. If any child control is present, the image is null,
            // or the text is null or empty, only the gray outline is drawn.
            if (this.Controls.Count == 0 && this.EmptyImage != null && !string.IsNullOrEmpty(this.EmptyText))
            {                
                using (var font = new Font("Arial", 8.0f))
                using (var foreBrush = new SolidBrush(StiUX.InputForegroundHint))
                {
                    var size = TextRenderer.MeasureText(this.EmptyText, font);
                    // The image and text are centred as one block because both heights are
                    // subtracted. For example, a client height of 200, an image 32 high and text
                    // 14 high give Y = (200 - 32 - 14) / 2 = 77.
                    var rectImage = new Rectangle(
                        clientRectangle.X + (clientRectangle.Width - this.EmptyImage.Width) / 2,
                        clientRectangle.Y + (clientRectangle.Height - this.EmptyImage.Height - size.Height) / 2,
                        this.EmptyImage.Width,
                        this.EmptyImage.Height);

                    g.DrawImage(this.EmptyImage, rectImage);

                    // The text starts half a text height below the image and is centred by its
                    // measured width. Continuing the example, Y = 77 + 32 + 7 = 116.
                    g.DrawString(
                        this.EmptyText, font, foreBrush,
                        new Point(
                                clientRectangle.X + (clientRectangle.Width - size.Width) / 2,
                                rectImage.Bottom + size.Height / 2));
                }
            }
            else
            {
                // Subtracting one from the width and height keeps the right and bottom edges of
                // the outline inside the client area.
                g.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
            }
        }

        /// <summary>
        /// Left empty so no separate background pass runs; OnPaint clears the full area itself, and
        /// AllPaintingInWmPaint keeps both steps in a single paint message.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        #endregion

        public StiNothingControl()
        {
			// ResizeRedraw matters here because the centred image and text positions depend on the
			// whole client size.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }
    }
}
