using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the base class of the components which show an image: the image to draw, its
    /// alignment, stretching and the border and the brush of the component.
    /// </summary>
    [StiGdiPainter(typeof(StiViewGdiPainter))]
    public abstract class StiView :
        StiComponent,
        IStiHorAlignment,
        IStiVertAlignment,
        IStiBorder,
        IStiBrush
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var view = (StiView)base.Clone(cloneProperties);

            view.Border = this.Border?.Clone() as StiBorder;
            view.Brush = this.Brush?.Clone() as StiBrush;

            return view;
        }
        #endregion

        #region IStiHorAlignment, IStiVertAlignment
        /// <summary>
        /// Gets or sets the horizontal alignment of the image in the component.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiHorAlignment.Left)]
        [Description("Gets or sets an horizontal alignment of an output image in the rendered report.")]
        public virtual StiHorAlignment HorAlignment { get; set; } = StiHorAlignment.Left;

        /// <summary>
        /// Gets or sets the vertical alignment of the image in the component.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiVertAlignment.Top)]
        [Description("Gets or sets a vertical alignment of an output image in the rendered report.")]
        public virtual StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Top;
        #endregion

        #region IStiBorder, IStiBrush
        /// <summary>
        /// Gets or sets the border of the component.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets frame of the component.")]
        public virtual StiBorder Border { get; set; } = new StiBorder();

        /// <summary>
        /// Gets or sets the brush which fills the component.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets a brush to fill a component.")]
        public virtual StiBrush Brush { get; set; } = new StiEmptyBrush();
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value which indicates that the image is smoothed when it is drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Description("Gets or sets smoothing mode for drawing image.")]
        public virtual bool Smoothing { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which indicates that the image is stretched to the size of the component.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates whether this component will stretch the image till the image will get size equal in its size on the page.")]
        public virtual bool Stretch { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that a stretched image keeps its aspect ratio.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value, indicates that the image will save its aspect ratio.")]
        public virtual bool AspectRatio { get; set; }

        /// <summary>
        /// Gets or sets the factor by which the image is multiplied when it is not stretched.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        [Description("Gets or sets the value to multiply by it an image size.")]
        public virtual double MultipleFactor { get; set; } = 1d;

        /// <summary>
        /// Gets or sets a value which indicates that the image to draw is kept in the cache of the report.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public virtual bool IsCachedImage { get; set; }

        /// <summary>
        /// Gets or sets the image which is drawn in the rendered report.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDocument)]
        public virtual Image ImageToDraw { get; set; }

        /// <summary>
        /// Gets or sets the object which is drawn instead of an image (a metafile or a drawing).
        /// </summary>
        [Browsable(false)]
        public virtual object ObjectToDraw { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true when the component has an image to draw.
        /// </summary>
        public virtual bool ExistImageToDraw()
        {
            return ImageToDraw != null;
        }

        /// <summary>
        /// Returns the image to draw.
        /// </summary>
        public virtual Image TakeGdiImageToDraw()
        {
            return ImageToDraw;
        }

        /// <summary>
        /// Returns a copy of the image to draw, which the caller disposes; null when there is none. The
        /// zoom is that at which a vector image would be drawn: the images of this engine are bitmaps
        /// and metafiles, copied at their own size.
        /// </summary>
        public virtual Image TakeGdiImageToDraw(float zoom)
        {
            return ImageToDraw?.Clone() as Image;
        }

        /// <summary>
        /// Returns a bitmap of the image to draw fitted into the size (keeping its proportions when
        /// aspectRatio is set), which the caller disposes; null when there is no image. Without
        /// transparent, the bitmap is filled with white under the image.
        /// </summary>
        public virtual Image TryTakeGdiImageToDraw(int width, int height, bool aspectRatio, bool transparent)
        {
            using (var image = TakeGdiImageToDraw(1f))
            {
                if (image == null || width <= 0 || height <= 0 || image.Width <= 0 || image.Height <= 0)
                    return null;

                double scaleX = (double)width / image.Width;
                double scaleY = (double)height / image.Height;
                if (aspectRatio)
                    scaleX = scaleY = Math.Min(scaleX, scaleY);

                var bitmap = new Bitmap(Math.Max(1, (int)Math.Round(image.Width * scaleX)), Math.Max(1, (int)Math.Round(image.Height * scaleY)));
                using (var g = Graphics.FromImage(bitmap))
                {
                    if (!transparent)
                        g.Clear(Color.White);
                    g.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
                }
                return bitmap;
            }
        }

        /// <summary>
        /// Returns the bytes (PNG) of the image to draw, or null when there is none.
        /// </summary>
        public virtual byte[] TakeImageToDraw()
        {
            using (var image = TakeGdiImageToDraw(1f))
            {
                if (image == null)
                    return null;

                using (var stream = new System.IO.MemoryStream())
                {
                    image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    return stream.ToArray();
                }
            }
        }

        /// <summary>
        /// Returns true when the image to draw is a metafile.
        /// </summary>
        public bool ImageToDrawIsMetafile()
        {
            return ImageToDraw is System.Drawing.Imaging.Metafile;
        }

        /// <summary>
        /// Returns true when the image to draw is an SVG image; the images to draw of this engine are
        /// bitmaps and metafiles (SVG data is drawn into a bitmap when it is read), so it never is.
        /// </summary>
        public bool ImageToDrawIsSvg()
        {
            return false;
        }

        /// <summary>
        /// Returns the rectangle of the image in the specified rectangle of the component, as the
        /// alignment, the stretching and the multiple factor say.
        /// </summary>
        public virtual RectangleD GetImageRectangle(RectangleD rect, SizeD imageSize, double zoom)
        {
            if (imageSize.Width <= 0 || imageSize.Height <= 0)
                return rect;

            double width;
            double height;
            if (Stretch)
            {
                width = rect.Width;
                height = rect.Height;
                if (AspectRatio)
                {
                    var factor = Math.Min(rect.Width / imageSize.Width, rect.Height / imageSize.Height);
                    width = imageSize.Width * factor;
                    height = imageSize.Height * factor;
                }
            }
            else
            {
                width = imageSize.Width * MultipleFactor * zoom;
                height = imageSize.Height * MultipleFactor * zoom;
            }

            var x = rect.X;
            if (HorAlignment == StiHorAlignment.Center)
                x += (rect.Width - width) / 2;
            else if (HorAlignment == StiHorAlignment.Right)
                x += rect.Width - width;

            var y = rect.Y;
            if (VertAlignment == StiVertAlignment.Center)
                y += (rect.Height - height) / 2;
            else if (VertAlignment == StiVertAlignment.Bottom)
                y += rect.Height - height;

            return new RectangleD(x, y, width, height);
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyEnum(nameof(HorAlignment), HorAlignment, StiHorAlignment.Left);
            jObject.AddPropertyEnum(nameof(VertAlignment), VertAlignment, StiVertAlignment.Top);
            jObject.AddPropertyBorder(nameof(Border), Border);
            jObject.AddPropertyBrush(nameof(Brush), Brush);
            jObject.AddPropertyBool(nameof(Smoothing), Smoothing, true);
            jObject.AddPropertyBool(nameof(Stretch), Stretch);
            jObject.AddPropertyBool(nameof(AspectRatio), AspectRatio);
            jObject.AddPropertyDouble(nameof(MultipleFactor), MultipleFactor, 1d);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(HorAlignment):
                        this.HorAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiHorAlignment>(property);
                        break;

                    case nameof(VertAlignment):
                        this.VertAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiVertAlignment>(property);
                        break;

                    case nameof(Border):
                        this.Border = StiJsonReportObjectHelper.DeserializeBorder(property);
                        break;

                    case nameof(Brush):
                        this.Brush = StiJsonReportObjectHelper.DeserializeBrush(property);
                        break;

                    case nameof(Smoothing):
                        this.Smoothing = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(Stretch):
                        this.Stretch = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(AspectRatio):
                        this.AspectRatio = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(MultipleFactor):
                        this.MultipleFactor = StiJsonReportObjectHelper.DeserializeDouble(property);
                        break;
                }
            }
        }
        #endregion

        #region this
        protected StiView() : this(RectangleD.Empty)
        {
        }

        protected StiView(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
