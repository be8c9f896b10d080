using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.UndoRedo;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the image component: its image comes from the image itself, a file, an URL, a data
    /// column or an expression.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiImageDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfImageDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiImageGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiImageWpfPainter, Stimulsoft.Report.Wpf")]
    public class StiImage :
        StiView,
        IStiGlobalizedName,
        IStiBreakable
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var image = (StiImage)base.Clone(cloneProperties);

            image.ImageURL = this.ImageURL?.Clone() as StiImageURLExpression;
            image.ImageData = this.ImageData?.Clone() as StiImageDataExpression;
            image.Margins = this.Margins?.Clone() as StiMargins;

            return image;
        }
        #endregion

        #region IStiGlobalizedName
        /// <summary>
        /// Gets or sets the special identifier which is used for the report globalization.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Description("Gets or sets special identifier which used for report globalization.")]
        public virtual string GlobalizedName { get; set; } = string.Empty;
        #endregion

        #region IStiBreakable
        /// <summary>
        /// Gets or sets a value which indicates whether the component can be broken when it is shown on the next page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets value which indicates whether the component can or cannot break its contents on several pages.")]
        public virtual bool CanBreak { get; set; }

        /// <summary>
        /// An image is not divided: it stays whole in this component.
        /// </summary>
        public virtual bool Break(StiComponent dividedComponent, double devideFactor, ref double divideLine, ref bool haveBreaked)
        {
            haveBreaked = false;
            return true;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the image of the component.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets the image.")]
        public virtual Image Image
        {
            get
            {
                return image;
            }
            set
            {
                // The placeholder of the image editor (the picture is already set) changes nothing.
                if (!ReferenceEquals(value, StiNullImage.Null))
                    image = value;
            }
        }
        private Image image;

        /// <summary>
        /// Gets or sets the path of the file which holds the image.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Description("Gets or sets the path to the file that contains the image.")]
        public virtual string File { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the name of the data column whose value is the image.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Description("Gets or sets a name of the column that contains the image.")]
        public virtual string DataColumn { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the expression which gives the URL of the image.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets the expression that returns the image URL.")]
        public virtual StiImageURLExpression ImageURL { get; set; } = new StiImageURLExpression();

        /// <summary>
        /// Gets or sets the expression which gives the image.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets the expression that returns the image.")]
        public virtual StiImageDataExpression ImageData { get; set; } = new StiImageDataExpression();

        /// <summary>
        /// Gets or sets the way of the processing of duplicated images.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiImageProcessingDuplicatesType.None)]
        [Description("Gets or sets value which indicates how duplicated images are processed.")]
        public virtual StiImageProcessingDuplicatesType ProcessingDuplicates { get; set; } = StiImageProcessingDuplicatesType.None;

        /// <summary>
        /// Gets or sets the rotation of the image.
        /// </summary>
        /// <summary>
        /// The icon of the icon font that the image shows; null where it shows none.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        public virtual StiFontIcons? Icon { get; set; }

        /// <summary>
        /// The colour of the icon that the image shows (the icon colour of the dashboards' elements by default).
        /// </summary>
        [StiSerializable]
        public virtual Color IconColor { get; set; } = Color.FromArgb(68, 114, 196);

        [StiSerializable]
        [DefaultValue(StiImageRotation.None)]
        [Description("Gets or sets value which indicates how the image is rotated before output.")]
        public virtual StiImageRotation ImageRotation { get; set; } = StiImageRotation.None;

        /// <summary>
        /// Gets or sets the margins of the image inside the component.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets image margins.")]
        public virtual StiMargins Margins { get; set; } = new StiMargins();

        /// <summary>
        /// Gets or sets the image of the component as the bytes of an image file (in its own format, PNG for an
        /// image made in memory), or null without an image.
        /// </summary>
        [Browsable(false)]
        public virtual byte[] ImageBytes
        {
            get
            {
                return Image == null ? null : StiImageConverter.ImageToBytes(Image);
            }
            set
            {
                PutImage(value);
            }
        }

        /// <summary>
        /// Gets the image to draw (TakeGdiImageToDraw) as the bytes of an image file, or null without an image.
        /// </summary>
        [Browsable(false)]
        public byte[] ImageBytesToDraw
        {
            get
            {
                var image = TakeGdiImageToDraw();
                return image == null ? null : StiImageConverter.ImageToBytes(image);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true when the component holds an image.
        /// </summary>
        public virtual bool ExistImage()
        {
            return Image != null;
        }

        /// <summary>
        /// Removes the image of the component.
        /// </summary>
        public virtual void ResetImage()
        {
            this.Image = null;
        }

        /// <summary>
        /// Sets the image of the component.
        /// </summary>
        public virtual void PutImage(Image image)
        {
            this.Image = image;
        }

        /// <summary>
        /// Sets the image of the component from the bytes of an image file.
        /// </summary>
        public virtual void PutImage(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                this.Image = null;
                return;
            }

            using (var stream = new MemoryStream(bytes))
            using (var image = System.Drawing.Image.FromStream(stream))
            {
                this.Image = new Bitmap(image);
            }
        }

        /// <summary>
        /// Clears every source of the image (the image itself, its file, data column, URL and expression); the
        /// image editors then set the one source chosen.
        /// </summary>
        public void ResetAllImageProperties()
        {
            Image = null;
            File = string.Empty;
            DataColumn = string.Empty;
            ImageURL = new StiImageURLExpression();
            ImageData = new StiImageDataExpression();
        }

        /// <summary>
        /// Sets the image that the component draws.
        /// </summary>
        public void PutImageToDraw(Image image)
        {
            ImageToDraw = image;
        }

        /// <summary>
        /// The image that the source gives: the image of the component, else for an icon a blank picture of the
        /// component's size (no icon font ships).
        /// </summary>
        public Image GetImageFromSource()
        {
            if (Image != null || Icon == null)
                return Image;

            var unit = Page?.Unit ?? Units.StiUnit.HundredthsOfInch;
            return new Bitmap(Math.Max(1, (int)unit.ConvertToHInches(Width)), Math.Max(1, (int)unit.ConvertToHInches(Height)));
        }

        /// <summary>
        /// Drops the image to draw that the component keeps, so that it is taken again from the source of the
        /// image (in the designer, from its image or file).
        /// </summary>
        public void ResetImageToDraw()
        {
            ImageToDraw = null;
            UpdateImageToDrawInDesigner();
        }

        /// <summary>
        /// Returns the image of the component.
        /// </summary>
        public virtual Image TakeImage()
        {
            return Image;
        }

        /// <summary>
        /// Returns the image of the component as a GDI+ image.
        /// </summary>
        public virtual Image TakeGdiImage()
        {
            return Image;
        }

        /// <summary>
        /// Returns the image to draw: the calculated image of the rendered report or the image of the component,
        /// rotated as ImageRotation says.
        /// </summary>
        public override Image TakeGdiImageToDraw()
        {
            var image = base.TakeGdiImageToDraw() ?? Image;
            if (image == null || ImageRotation == StiImageRotation.None)
                return image;

            var rotated = new Bitmap(image);
            switch (ImageRotation)
            {
                case StiImageRotation.Rotate90CW:
                    rotated.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;

                case StiImageRotation.Rotate90CCW:
                    rotated.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;

                case StiImageRotation.Rotate180:
                    rotated.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;

                case StiImageRotation.FlipHorizontal:
                    rotated.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    break;

                case StiImageRotation.FlipVertical:
                    rotated.RotateFlip(RotateFlipType.RotateNoneFlipY);
                    break;
            }
            return rotated;
        }

        /// <summary>
        /// Returns a copy of the image to draw, not rotated (the WPF painters rotate it as ImageRotation
        /// says), which the caller disposes.
        /// </summary>
        public override Image TakeGdiImageToDraw(float zoom)
        {
            return (ImageToDraw ?? Image)?.Clone() as Image;
        }

        /// <summary>
        /// In the designer, takes the image of the component (its Image, else its file) as the image
        /// to draw, so the designed page shows it.
        /// </summary>
        public void UpdateImageToDrawInDesigner()
        {
            if (!IsDesigning)
                return;

            if (Image != null)
                ImageToDraw = Image;
            else if (!string.IsNullOrEmpty(File) && System.IO.File.Exists(File))
                ImageToDraw = Stimulsoft.Report.Helpers.StiImageHelper.TryFromFile(File);
        }

        /// <summary>
        /// Returns the rectangle (in hundredths of an inch) made smaller by the margins of the image;
        /// with convert, the margins are multiplied by the zoom of the page.
        /// </summary>
        public RectangleD ConvertImageMargins(RectangleD rect, bool convert)
        {
            return ConvertMargins(rect, Margins, convert);
        }

        /// <summary>
        /// Returns the bytes of the image in the PNG format.
        /// </summary>
        private static byte[] GetImageBytes(Image image)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }

        public override bool ExistImageToDraw()
        {
            return base.ExistImageToDraw() || Image != null;
        }
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiImage;

        public override string LocalizedName => StiLocalization.Get("Components", "StiImage");

        public override StiComponent CreateNew()
        {
            return new StiImage();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyStringNullOrEmpty(nameof(GlobalizedName), GlobalizedName);
            jObject.AddPropertyBool(nameof(CanBreak), CanBreak);
            if (Image != null) jObject.AddPropertyByteArray(nameof(Image), GetImageBytes(Image));
            jObject.AddPropertyStringNullOrEmpty(nameof(File), File);
            jObject.AddPropertyStringNullOrEmpty(nameof(DataColumn), DataColumn);
            jObject.AddPropertyStringNullOrEmpty(nameof(ImageURL), ImageURL?.Value);
            jObject.AddPropertyStringNullOrEmpty(nameof(ImageData), ImageData?.Value);
            jObject.AddPropertyEnum(nameof(ProcessingDuplicates), ProcessingDuplicates, StiImageProcessingDuplicatesType.None);
            jObject.AddPropertyEnum(nameof(ImageRotation), ImageRotation, StiImageRotation.None);
            if (Margins != null) jObject.AddPropertyJObject(nameof(Margins), new JObject { { "Left", Margins.Left }, { "Right", Margins.Right }, { "Top", Margins.Top }, { "Bottom", Margins.Bottom } });

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(GlobalizedName):
                        this.GlobalizedName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(CanBreak):
                        this.CanBreak = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(Image):
                        PutImage(StiJsonReportObjectHelper.DeserializeByteArray(property));
                        break;

                    case nameof(File):
                        this.File = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(DataColumn):
                        this.DataColumn = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(ImageURL):
                        this.ImageURL = new StiImageURLExpression(StiJsonReportObjectHelper.DeserializeString(property));
                        break;

                    case nameof(ImageData):
                        this.ImageData = new StiImageDataExpression(StiJsonReportObjectHelper.DeserializeString(property));
                        break;

                    case nameof(ProcessingDuplicates):
                        this.ProcessingDuplicates = StiJsonReportObjectHelper.DeserializeEnum<StiImageProcessingDuplicatesType>(property);
                        break;

                    case nameof(ImageRotation):
                        this.ImageRotation = StiJsonReportObjectHelper.DeserializeEnum<StiImageRotation>(property);
                        break;

                    case nameof(Margins):
                        this.Margins = new StiMargins { Left = property.Value.Value<double?>("Left") ?? 0, Right = property.Value.Value<double?>("Right") ?? 0, Top = property.Value.Value<double?>("Top") ?? 0, Bottom = property.Value.Value<double?>("Bottom") ?? 0 };
                        break;
                }
            }
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Restores the state of the component from an undo/redo record.
        /// </summary>
        public void SetUndoRedoState(StiUndoRedoImageInfo info)
        {
            base.SetUndoRedoState(info);

            this.HorAlignment = info.HorAlignment;
            this.VertAlignment = info.VertAlignment;
            this.Border = info.Border?.ConvertFrom();
            this.Brush = StiBrushInfo.ConvertFrom(info.Brush);
            this.Smoothing = info.Smoothing;
            this.IsCachedImage = info.IsCachedImage;
            this.ImageToDraw = info.ImageToDraw;
            this.Stretch = info.Stretch;
            this.MultipleFactor = info.MultipleFactor;
            this.AspectRatio = info.AspectRatio;
            this.ImageURL = new StiImageURLExpression(info.ImageURL);
            this.ImageData = new StiImageDataExpression(info.ImageData);
            this.ProcessingDuplicates = info.ProcessingDuplicates;
            this.ImageRotation = info.ImageRotation;
            this.Image = info.Image;
            this.File = info.File;
            this.DataColumn = info.DataColumn;
            this.GlobalizedName = info.GlobalizedName;
            this.CanBreak = info.CanBreak;
        }
        #endregion

        #region this
        public StiImage() : this(RectangleD.Empty)
        {
        }

        public StiImage(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
