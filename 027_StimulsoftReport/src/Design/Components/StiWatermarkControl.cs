/*
 * Draws a small preview of a page watermark: a light grid with a sample image and rotated text,
 * each of which can sit behind or in front of the grid. Each public property stores its value and
 * calls Invalidate, so the Paint handler rebuilds the whole picture from the current fields
 * through Build. Build picks the layer order from the two Behind flags, and the text and image
 * layers draw nothing unless WatermarkEnable is set. The image layer paints the component image
 * loaded in the constructor and uses the Image property only as an on/off switch, then applies
 * transparency, tiling, stretch or alignment to it.
 */
#region Using directives

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Helpers;
using System.Drawing.Imaging;

#endregion

namespace Stimulsoft.Report.Design.Components
{
    [ToolboxItem(false)]
    public class StiWatermarkControl : UserControl
    {
        #region VariablesAndProperties
        /// <summary>
        /// The picture that DrawImageTemplate actually paints. Transparent copies made from it are
        /// disposed after each paint, but this instance itself is kept.
        /// </summary>
        private Image imageTemplate;
        private string textValue;
        /// <summary>
        /// Holds the converted angle from the TextAngle setter, not the assigned value.
        /// </summary>
        private double textAngle;

        private StiBrush textBrush;
        private bool textBehind;

        private Image imageValue;
        private int imageTransparency;
        private string imageAlignment;
        private bool imageStretch;
        private bool imageTiling;
        private bool imageBehind;

        private bool watermarkEnable;

        /// <summary>
        /// Hidden from designer code serialization; like every property below, the setter calls
        /// Invalidate so the next Paint redraws with the new value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TextValue
        {
            get
            {
                return textValue;
            }
            set
            {
                textValue = value;
                this.Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double TextAngle
        {
            get
            {
                return textAngle;
            }
            set
            {
                // The getter returns the stored number, so setting 30 makes TextAngle read back
                // 330, and the text is drawn at 330 degrees.
                textAngle = 360 - value;
                this.Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiBrush TextBrush
        {
            get
            {
                return textBrush;
            }
            set
            {
                textBrush = value;
                this.Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool TextBehind
        {
            get
            {
                return textBehind;
            }
            set
            {
                textBehind = value;
                this.Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image Image
        {
            get
            {
                return imageValue;
            }
            set
            {
                imageValue = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Zero means opaque; DrawImageTemplate turns the value into an opacity of 1 - value/255,
        /// so 51 gives 0.8 and 255 gives 0.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ImageTransparency
        {
            get
            {
                return imageTransparency;
            }
            set
            {
                imageTransparency = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Compared against localized alignment names in DrawImageTemplate; a string matching none
        /// of them places the image at the top left.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ImageAlignment
        {
            get
            {
                return imageAlignment;
            }
            set
            {
                imageAlignment = value;
                this.Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ImageStretch
        {
            get
            {
                return imageStretch;
            }
            set
            {
                imageStretch = value;
                this.Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ImageTiling
        {
            get
            {
                return imageTiling;
            }
            set
            {
                imageTiling = value;
                this.Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ImageBehind
        {
            get
            {
                return imageBehind;
            }
            set
            {
                imageBehind = value;
                this.Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool WatermarkEnable
        {
            get
            {
                return watermarkEnable;
            }
            set
            {
                watermarkEnable = value;
                this.Invalidate();
            }
        }
        #endregion

        public StiWatermarkControl()
        {
            InitializeComponent();

            // When DesignMode is true the template image is not loaded.
            if (DesignMode)
                return;
            
            imageTemplate = StiReportImages.Components.Image(StiImageSize.Large, true);
        }

        private void ThisPaint(object sender, PaintEventArgs e)
        {
            Build(e.Graphics);
        }

        /// <summary>
        /// Layers marked Behind are drawn before the grid, and the rest after it. For example, with
        /// imageBehind true and textBehind false the order is image, grid, text.
        /// </summary>
        private void Build(Graphics graphic)
        {
            if (imageBehind) DrawImageTemplate(graphic);
            if (textBehind) DrawTextTemplate(graphic);
            DrawGridTemplate(graphic);
            if (!imageBehind) DrawImageTemplate(graphic);
            if (!textBehind) DrawTextTemplate(graphic);
        }

        private void DrawGridTemplate(Graphics graphic)
        {
            var gridOffset = 1f;

            // At these three scale factors every line is shifted up and left by 5 pixels instead
            // of 1.
            if (StiScaleUI.X == 1.25 || StiScaleUI.X == 1.75 || StiScaleUI.X == 2.25)
                gridOffset = 5f;

            // Draws 14 vertical lines at multiples of StiScaleUI.I10, each running from I10 down
            // to 20 * I10; the next loop draws 20 horizontal lines from I10 across to 14 * I10.
            for (int index = 1; index < 15; index++)
            {
                int pos = StiScaleUI.I10 * index;
                graphic.DrawLine(Pens.LightGray, pos - gridOffset, StiScaleUI.I10 - gridOffset, pos - gridOffset, (StiScaleUI.I10 * 20) - gridOffset);
            }
            for (int index = 1; index < 21; index++)
            {
                int pos = StiScaleUI.I10 * index;
                graphic.DrawLine(Pens.LightGray, StiScaleUI.I10 - gridOffset, pos - gridOffset, (StiScaleUI.I10 * 14) - gridOffset, pos - gridOffset);
            }
        }

        private void DrawTextTemplate(Graphics graphic)
        {
            if (string.IsNullOrEmpty(TextValue) || !WatermarkEnable || textBrush == null) return;

            // The size is fixed at 16 points; only the style is taken from the control's font.
            using (var font = new Font("Arial", 16f, this.Font.Style))
            {
                var size = graphic.MeasureString(TextValue, font);
                // The brush is built for the measured text rectangle at the origin, so a gradient
                // spans the size of the text.
                using (var brush = (Brush)StiBrush.GetBrush(textBrush, new RectangleF(new Point(0, 0), size)))
                {
                    // Integer division gives the control's center; CenterCenter rotates the text
                    // about this point.
                    var point = new PointF(Width / 2, Height / 2);
                    using (StringFormat stringFormat = GetStringFormat(new Stimulsoft.Base.Context.StiStringFormatGeom(StringFormat.GenericDefault)))
                    {
                        StiRotatedTextDrawing.DrawString(
                            graphic,
                            TextValue,
                            font,
                            brush,
                            point,
                            stringFormat,
                            StiRotationMode.CenterCenter,
                            (float)TextAngle,
                            true);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the geometry fields into a new StringFormat, starting from a clone of
        /// GenericDefault when the geometry is generic. The caller owns the result and disposes it.
        /// </summary>
        private StringFormat GetStringFormat(Stimulsoft.Base.Context.StiStringFormatGeom sfGeom)
        {
            var format = sfGeom.IsGeneric ? StringFormat.GenericDefault.Clone() as StringFormat : new StringFormat();
            format.Alignment = sfGeom.Alignment;
            format.FormatFlags = sfGeom.FormatFlags;
            format.HotkeyPrefix = sfGeom.HotkeyPrefix;
            format.LineAlignment = sfGeom.LineAlignment;
            format.Trimming = sfGeom.Trimming;

            return format;
        }

        private void DrawImageTemplate(Graphics graphic)
        {
            if (!WatermarkEnable || Image == null) return;

            var image = imageTemplate;

            if (ImageTransparency != 0)
            {
                // For example, a transparency of 51 makes a copy at 80 percent opacity; this copy
                // is disposed at the end of the method.
                image = StiImageTransparenceHelper.GetTransparentedImage(image, 1f - ImageTransparency / 255f);
            }

            // Tiling takes precedence over stretching, and stretching over alignment.
            if (imageTiling)
            {
                // Two columns of Width/2 by three rows of Height/3; y indexes the column and x the
                // row. At the default size of 152 by 212, each cell is 76 by 70.
                int width = Width / 2;
                int height = Height / 3;
                for (int y = 0; y < 2; y++)
                {
                    for (int x = 0; x < 3; x++)
                    {
                        graphic.DrawImage(image, new Rectangle(y * width, x * height, width, height));
                    }
                }
            }
            else if (imageStretch)
            {
                // Fills the whole control, ignoring the image's proportions.
                graphic.DrawImage(image, new Rectangle(0, 0, Width, Height));
            }
            else
            {
                // Starts at the top left, which is also where TopLeft and any unmatched alignment
                // leave the image.
                int x = 0;
                int y = 0;

                if (this.ImageAlignment == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomCenter"))
                {
                    x = Width / 2 - image.Size.Width / 2;
                    y = Height - image.Size.Height;
                }
                else if (ImageAlignment == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomLeft"))
                {
                    y = Height - image.Size.Height;
                }
                else if (ImageAlignment == StiLocalization.Get("PropertyEnum", "ContentAlignmentBottomRight"))
                {
                    x = Width - image.Size.Width;
                    y = Height - image.Size.Height;
                }
                else if (ImageAlignment == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleCenter"))
                {
                    // For example, a 48 by 48 image in a 152 by 212 control lands at x = 76 - 24 =
                    // 52 and y = 106 - 24 = 82.
                    x = Width / 2 - image.Size.Width / 2;
                    y = Height / 2 - image.Size.Height / 2;
                }
                else if (ImageAlignment == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleLeft"))
                {
                    y = Height / 2 - image.Size.Height / 2;
                }
                else if (ImageAlignment == StiLocalization.Get("PropertyEnum", "ContentAlignmentMiddleRight"))
                {
                    x = Width - image.Size.Width;
                    y = Height / 2 - image.Size.Height / 2;
                }
                else if (ImageAlignment == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopCenter"))
                {
                    x = Width / 2 - image.Size.Width / 2;
                }
                else if (ImageAlignment == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopLeft"))
                {
                }
                else if (ImageAlignment == StiLocalization.Get("PropertyEnum", "ContentAlignmentTopRight"))
                {
                    x = Width - image.Size.Width;
                }

                // Drawn at natural size. If the image is larger than the control, the offsets turn
                // negative and the overflow is clipped.
                graphic.DrawImage(image, new Rectangle(x, y, image.Size.Width, image.Size.Height));
            }

            // Only the transparent copy is disposed, so imageTemplate survives for the next paint.
            if (ImageTransparency != 0)
            {
                image.Dispose();
            }
        }

        #region Designer generated code
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Double buffering and the Paint subscription made here are what drive Build on every
        /// repaint; AutoScaleMode is None, so the control is not rescaled with its font.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // StiWatermarkControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DoubleBuffered = true;
            this.Name = "StiWatermarkControl";
            this.Size = new System.Drawing.Size(152, 212);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ThisPaint);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
