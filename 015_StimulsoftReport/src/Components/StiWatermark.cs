using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The watermark of a page: a rotated text and an image drawn behind or over the page content.
    /// </summary>
    public class StiWatermark : ICloneable
    {
        #region ICloneable
        /// <summary>
        /// Creates a copy of the watermark with its own font and brush; the image is shared.
        /// </summary>
        public object Clone()
        {
            var watermark = (StiWatermark)MemberwiseClone();
            watermark.font = StiFontUtils.CloneFont(font);
            watermark.textBrush = (StiBrush)textBrush.Clone();
            return watermark;
        }
        #endregion

        #region Json
        /// <summary>
        /// Saves the settings that differ from the defaults.
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyFont("Font", Font);
            jObject.AddPropertyBrush("TextBrush", TextBrush);
            jObject.AddPropertyStringNullOrEmpty("Text", Text);
            jObject.AddPropertyFloat("Angle", Angle, 45f);
            jObject.AddPropertyBool("RightToLeft", RightToLeft);
            jObject.AddPropertyBool("ShowBehind", ShowBehind);
            jObject.AddPropertyByteArray("Image", ImageBytes);
            jObject.AddPropertyStringNullOrEmpty("ImageHyperlink", ImageHyperlink);
            jObject.AddPropertyEnum("ImageAlignment", ImageAlignment, ContentAlignment.MiddleCenter);
            jObject.AddPropertyDouble("ImageMultipleFactor", ImageMultipleFactor, 1d);
            jObject.AddPropertyInt("ImageTransparency", ImageTransparency);
            jObject.AddPropertyBool("ImageTiling", ImageTiling);
            jObject.AddPropertyBool("ImageStretch", ImageStretch);
            jObject.AddPropertyBool("AspectRatio", AspectRatio);
            jObject.AddPropertyBool("ShowImageBehind", ShowImageBehind, true);
            jObject.AddPropertyBool("Enabled", Enabled, true);
            jObject.AddPropertyStringNullOrEmpty("EnabledExpression", EnabledExpression);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var jProp in jObject.Properties())
            {
                switch (jProp.Name)
                {
                    case "Font":
                        this.Font = jProp.DeserializeFont(this.Font);
                        break;

                    case "TextBrush":
                        this.TextBrush = jProp.DeserializeBrush();
                        break;

                    case "Text":
                        this.Text = jProp.DeserializeString();
                        break;

                    case "Angle":
                        this.Angle = jProp.DeserializeFloat();
                        break;

                    case "RightToLeft":
                        this.RightToLeft = jProp.DeserializeBool();
                        break;

                    case "ShowBehind":
                        this.ShowBehind = jProp.DeserializeBool();
                        break;

                    case "Image":
                        this.ImageBytes = jProp.DeserializeByteArray();
                        break;

                    case "ImageHyperlink":
                        this.ImageHyperlink = jProp.DeserializeString();
                        break;

                    case "ImageAlignment":
                        this.ImageAlignment = jProp.DeserializeEnum<ContentAlignment>();
                        break;

                    case "ImageMultipleFactor":
                        this.ImageMultipleFactor = jProp.DeserializeDouble();
                        break;

                    case "ImageTransparency":
                        this.ImageTransparency = jProp.DeserializeInt();
                        break;

                    case "ImageTiling":
                        this.ImageTiling = jProp.DeserializeBool();
                        break;

                    case "ImageStretch":
                        this.ImageStretch = jProp.DeserializeBool();
                        break;

                    case "AspectRatio":
                        this.AspectRatio = jProp.DeserializeBool();
                        break;

                    case "ShowImageBehind":
                        this.ShowImageBehind = jProp.DeserializeBool();
                        break;

                    case "Enabled":
                        this.Enabled = jProp.DeserializeBool();
                        break;

                    case "EnabledExpression":
                        this.EnabledExpression = jProp.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region Properties.Text
        private Font font = new Font("Arial", 100);
        /// <summary>
        /// Gets or sets the font of the watermark text.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets the font of the watermark text.")]
        public virtual Font Font
        {
            get
            {
                return font;
            }
            set
            {
                font = value ?? new Font("Arial", 100);
            }
        }

        private StiBrush textBrush = new StiSolidBrush(Color.FromArgb(50, 0, 0, 0));
        /// <summary>
        /// Gets or sets the brush of the watermark text.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Description("Gets or sets the brush of the watermark text.")]
        public virtual StiBrush TextBrush
        {
            get
            {
                return textBrush;
            }
            set
            {
                textBrush = value ?? new StiSolidBrush(Color.FromArgb(50, 0, 0, 0));
            }
        }

        /// <summary>
        /// Gets or sets the text of the watermark.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Description("Gets or sets the text of the watermark.")]
        public virtual string Text { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the angle of the watermark text, in degrees.
        /// </summary>
        [StiSerializable]
        [DefaultValue(45f)]
        [Description("Gets or sets the angle of the watermark text.")]
        public virtual float Angle { get; set; } = 45f;

        /// <summary>
        /// Gets or sets a value which indicates that the watermark text is drawn from right to left.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets the watermark text output direction.")]
        public virtual bool RightToLeft { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the watermark text is drawn behind the page content.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets a value which indicates where the watermark text is drawn: behind or over the page content.")]
        public virtual bool ShowBehind { get; set; }
        #endregion

        #region Properties.Image
        /// <summary>
        /// Gets or sets the image of the watermark.
        /// </summary>
        [StiSerializable]
        [Description("Gets or sets the image of the watermark.")]
        public virtual Image Image { get; set; }

        /// <summary>
        /// Gets or sets the image of the watermark as the bytes of an image file.
        /// </summary>
        [Browsable(false)]
        public byte[] ImageBytes
        {
            get
            {
                return Image == null ? null : StiImageConverter.ImageToBytes(Image);
            }
            set
            {
                Image = value == null ? null : StiImageConverter.BytesToImage(value);
            }
        }

        /// <summary>
        /// Gets or sets the hyperlink (an URL or a file path) of the watermark image.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Description("Gets or sets the hyperlink of the watermark image.")]
        public virtual string ImageHyperlink { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the place of the watermark image on the page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(ContentAlignment.MiddleCenter)]
        [Description("Gets or sets the alignment of the watermark image.")]
        public virtual ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleCenter;

        /// <summary>
        /// Gets or sets the factor by which the watermark image is scaled.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        [Description("Gets or sets the factor by which the watermark image is scaled.")]
        public virtual double ImageMultipleFactor { get; set; } = 1d;

        /// <summary>
        /// Gets or sets the transparency of the watermark image, from 0 (opaque) to 255.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [Description("Gets or sets the transparency of the watermark image.")]
        public virtual int ImageTransparency { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the watermark image is repeated over the page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets a value which indicates that the watermark image is repeated over the page.")]
        public virtual bool ImageTiling { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the watermark image is stretched over the page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets a value which indicates that the watermark image is stretched over the page.")]
        public virtual bool ImageStretch { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that a stretched watermark image keeps its aspect ratio.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Description("Gets or sets a value which indicates that a stretched watermark image keeps its aspect ratio.")]
        public virtual bool AspectRatio { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the watermark image is drawn behind the page content.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates where the watermark image is drawn: behind or over the page content.")]
        public virtual bool ShowImageBehind { get; set; } = true;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value which indicates that the watermark is drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the watermark is drawn.")]
        public virtual bool Enabled { get; set; } = true;

        /// <summary>
        /// Gets or sets an expression which, calculated on the page, says whether the watermark is drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Description("Gets or sets an expression which says whether the watermark is drawn.")]
        public virtual string EnabledExpression { get; set; } = string.Empty;
        #endregion

        #region Methods
        /// <summary>
        /// Returns true when the watermark has an image.
        /// </summary>
        public bool ExistImage()
        {
            return Image != null;
        }

        /// <summary>
        /// Returns the image of the watermark.
        /// </summary>
        public Image TakeImage()
        {
            return Image;
        }

        /// <summary>
        /// Returns the image of the watermark as a GDI+ image.
        /// </summary>
        public Image TakeGdiImage()
        {
            return Image;
        }

        /// <summary>
        /// Sets the image of the watermark.
        /// </summary>
        public void PutImage(Image image)
        {
            Image = image;
        }

        /// <summary>
        /// Sets the image of the watermark from the bytes of an image file.
        /// </summary>
        public void PutImage(byte[] bytes)
        {
            ImageBytes = bytes;
        }

        /// <summary>
        /// Removes the image of the watermark.
        /// </summary>
        public void ResetImage()
        {
            Image = null;
        }
        #endregion

        /// <summary>
        /// Creates a new instance of the StiWatermark class.
        /// </summary>
        public StiWatermark()
        {
        }

        /// <summary>
        /// Creates a new instance of the StiWatermark class.
        /// </summary>
        public StiWatermark(StiBrush textBrush, string text, float angle, Font font, bool showBehind, bool enabled, bool aspectRatio, bool rightToLeft)
        {
            this.TextBrush = textBrush;
            this.Text = text ?? string.Empty;
            this.Angle = angle;
            this.Font = font;
            this.ShowBehind = showBehind;
            this.Enabled = enabled;
            this.AspectRatio = aspectRatio;
            this.RightToLeft = rightToLeft;
        }
    }
}
