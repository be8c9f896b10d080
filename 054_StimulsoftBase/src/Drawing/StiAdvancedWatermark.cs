using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The watermark of a dashboard or a panel: a rotated text, an image and a weave of font icons
    /// repeated over the area.
    /// </summary>
    public class StiAdvancedWatermark : ICloneable
    {
        #region Consts
        private static readonly Font DefaultTextFont = new Font("Arial", 36);
        private static readonly Color DefaultTextColor = Color.FromArgb(50, 0, 0, 0);
        private static readonly Color DefaultWeaveColor = Color.FromArgb(119, 119, 119);
        #endregion

        #region Fields
        private byte[] image;
        private byte[] cachedImage;
        #endregion

        #region ICloneable
        /// <summary>
        /// Creates a copy of the watermark with its own font; the image bytes are shared and the
        /// cached image is not copied.
        /// </summary>
        public object Clone()
        {
            var watermark = (StiAdvancedWatermark)MemberwiseClone();
            watermark.textFont = StiFontUtils.CloneFont(textFont);
            watermark.cachedImage = null;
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

            jObject.AddPropertyBool("TextEnabled", TextEnabled, true);
            jObject.AddPropertyStringNullOrEmpty("Text", Text);
            if (!AreFontsEqual(TextFont, DefaultTextFont))
                jObject.AddPropertyFont("TextFont", TextFont);
            jObject.AddPropertyColor("TextColor", TextColor, DefaultTextColor);
            jObject.AddPropertyFloat("TextAngle", TextAngle, 45f);

            jObject.AddPropertyBool("ImageEnabled", ImageEnabled, true);
            if (image != null)
                jObject.AddPropertyByteArray("Image", image);
            jObject.AddPropertyEnum("ImageAlignment", ImageAlignment, ContentAlignment.MiddleCenter);
            jObject.AddPropertyInt("ImageTransparency", ImageTransparency);
            jObject.AddPropertyBool("ImageTiling", ImageTiling);
            jObject.AddPropertyBool("ImageStretch", ImageStretch);
            jObject.AddPropertyBool("ImageAspectRatio", ImageAspectRatio, true);

            jObject.AddPropertyBool("WeaveEnabled", WeaveEnabled);
            if (WeaveMajorIcon != null)
                jObject.AddPropertyEnum("WeaveMajorIcon", WeaveMajorIcon.Value);
            jObject.AddPropertyColor("WeaveMajorColor", WeaveMajorColor, DefaultWeaveColor);
            jObject.AddPropertyInt("WeaveMajorSize", WeaveMajorSize, 5);
            if (WeaveMinorIcon != null)
                jObject.AddPropertyEnum("WeaveMinorIcon", WeaveMinorIcon.Value);
            jObject.AddPropertyColor("WeaveMinorColor", WeaveMinorColor, DefaultWeaveColor);
            jObject.AddPropertyInt("WeaveMinorSize", WeaveMinorSize, 3);
            jObject.AddPropertyInt("WeaveDistance", WeaveDistance, 30);
            jObject.AddPropertyInt("WeaveAngle", WeaveAngle);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            foreach (var jProp in jObject.Properties())
            {
                switch (jProp.Name)
                {
                    case "TextEnabled":
                        this.TextEnabled = jProp.DeserializeBool();
                        break;

                    case "Text":
                        this.Text = jProp.DeserializeString();
                        break;

                    case "TextFont":
                        this.TextFont = jProp.DeserializeFont(DefaultTextFont);
                        break;

                    case "TextColor":
                        this.TextColor = jProp.DeserializeColor();
                        break;

                    case "TextAngle":
                        this.TextAngle = jProp.DeserializeFloat();
                        break;

                    case "ImageEnabled":
                        this.ImageEnabled = jProp.DeserializeBool();
                        break;

                    case "Image":
                        this.PutImage(jProp.DeserializeByteArray());
                        break;

                    case "ImageAlignment":
                        this.ImageAlignment = jProp.DeserializeEnum<ContentAlignment>();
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

                    case "ImageAspectRatio":
                        this.ImageAspectRatio = jProp.DeserializeBool();
                        break;

                    case "WeaveEnabled":
                        this.WeaveEnabled = jProp.DeserializeBool();
                        break;

                    case "WeaveMajorIcon":
                        this.WeaveMajorIcon = jProp.DeserializeEnum<StiFontIcons>();
                        break;

                    case "WeaveMajorColor":
                        this.WeaveMajorColor = jProp.DeserializeColor();
                        break;

                    case "WeaveMajorSize":
                        this.WeaveMajorSize = jProp.DeserializeInt();
                        break;

                    case "WeaveMinorIcon":
                        this.WeaveMinorIcon = jProp.DeserializeEnum<StiFontIcons>();
                        break;

                    case "WeaveMinorColor":
                        this.WeaveMinorColor = jProp.DeserializeColor();
                        break;

                    case "WeaveMinorSize":
                        this.WeaveMinorSize = jProp.DeserializeInt();
                        break;

                    case "WeaveDistance":
                        this.WeaveDistance = jProp.DeserializeInt();
                        break;

                    case "WeaveAngle":
                        this.WeaveAngle = jProp.DeserializeInt();
                        break;
                }
            }
        }
        #endregion

        #region Properties.Text
        /// <summary>
        /// Gets or sets a value which indicates that the watermark text is drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool TextEnabled { get; set; } = true;

        /// <summary>
        /// Gets or sets the text of the watermark.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Text { get; set; } = string.Empty;

        private Font textFont = StiFontUtils.CloneFont(DefaultTextFont);
        /// <summary>
        /// Gets or sets the font of the watermark text.
        /// </summary>
        [StiSerializable]
        public Font TextFont
        {
            get
            {
                return textFont;
            }
            set
            {
                textFont = value ?? StiFontUtils.CloneFont(DefaultTextFont);
            }
        }

        /// <summary>
        /// Gets or sets the color of the watermark text.
        /// </summary>
        [StiSerializable]
        public Color TextColor { get; set; } = DefaultTextColor;

        /// <summary>
        /// Gets or sets the angle of the watermark text, in degrees.
        /// </summary>
        [StiSerializable]
        [DefaultValue(45f)]
        public float TextAngle { get; set; } = 45f;
        #endregion

        #region Properties.Image
        /// <summary>
        /// Gets or sets a value which indicates that the watermark image is drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool ImageEnabled { get; set; } = true;

        /// <summary>
        /// Gets or sets the place of the watermark image in the area.
        /// </summary>
        [StiSerializable]
        [DefaultValue(ContentAlignment.MiddleCenter)]
        public ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleCenter;

        private int imageTransparency;
        /// <summary>
        /// Gets or sets the transparency of the watermark image, from 0 (opaque) to 255.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        public int ImageTransparency
        {
            get
            {
                return imageTransparency;
            }
            set
            {
                if (imageTransparency == value) return;

                imageTransparency = value;
                cachedImage = null;
            }
        }

        /// <summary>
        /// Gets or sets a value which indicates that the watermark image is repeated over the area.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool ImageTiling { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the watermark image is stretched over the area.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool ImageStretch { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that a stretched watermark image keeps its aspect ratio.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool ImageAspectRatio { get; set; } = true;
        #endregion

        #region Properties.Weave
        /// <summary>
        /// Gets or sets a value which indicates that the weave of icons is drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool WeaveEnabled { get; set; }

        /// <summary>
        /// Gets or sets the major icon of the weave.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        public StiFontIcons? WeaveMajorIcon { get; set; }

        /// <summary>
        /// Gets or sets the color of the major icon of the weave.
        /// </summary>
        [StiSerializable]
        public Color WeaveMajorColor { get; set; } = DefaultWeaveColor;

        /// <summary>
        /// Gets or sets the size of the major icon; an icon is five pixels per unit.
        /// </summary>
        [StiSerializable]
        [DefaultValue(5)]
        public int WeaveMajorSize { get; set; } = 5;

        /// <summary>
        /// Gets or sets the minor icon of the weave.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        public StiFontIcons? WeaveMinorIcon { get; set; }

        /// <summary>
        /// Gets or sets the color of the minor icon of the weave.
        /// </summary>
        [StiSerializable]
        public Color WeaveMinorColor { get; set; } = DefaultWeaveColor;

        /// <summary>
        /// Gets or sets the size of the minor icon; an icon is five pixels per unit.
        /// </summary>
        [StiSerializable]
        [DefaultValue(3)]
        public int WeaveMinorSize { get; set; } = 3;

        /// <summary>
        /// Gets or sets the distance between the icons of the weave, in pixels.
        /// </summary>
        [StiSerializable]
        [DefaultValue(30)]
        public int WeaveDistance { get; set; } = 30;

        /// <summary>
        /// Gets or sets the angle of the weave lines, in degrees.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        public int WeaveAngle { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value which indicates that something of the watermark is drawn.
        /// </summary>
        [Browsable(false)]
        public bool IsVisible =>
            (TextEnabled && !string.IsNullOrEmpty(Text)) ||
            (ImageEnabled && image != null) ||
            (WeaveEnabled && (WeaveMajorIcon != null || WeaveMinorIcon != null));

        /// <summary>
        /// Gets a value which indicates that all settings of the watermark are the defaults.
        /// </summary>
        [Browsable(false)]
        public bool IsDefault =>
            TextEnabled &&
            string.IsNullOrEmpty(Text) &&
            AreFontsEqual(TextFont, DefaultTextFont) &&
            TextColor == DefaultTextColor &&
            TextAngle == 45f &&
            ImageEnabled &&
            image == null &&
            ImageAlignment == ContentAlignment.MiddleCenter &&
            ImageTransparency == 0 &&
            !ImageTiling &&
            !ImageStretch &&
            ImageAspectRatio &&
            !WeaveEnabled &&
            WeaveMajorIcon == null &&
            WeaveMajorColor == DefaultWeaveColor &&
            WeaveMajorSize == 5 &&
            WeaveMinorIcon == null &&
            WeaveMinorColor == DefaultWeaveColor &&
            WeaveMinorSize == 3 &&
            WeaveDistance == 30 &&
            WeaveAngle == 0;
        #endregion

        #region Methods
        private static bool AreFontsEqual(Font font1, Font font2)
        {
            return font1.Name == font2.Name && font1.Size == font2.Size && font1.Style == font2.Style && font1.Unit == font2.Unit;
        }

        /// <summary>
        /// Returns the bytes of the watermark image, or null.
        /// </summary>
        public byte[] TakeImage()
        {
            return image;
        }

        /// <summary>
        /// Sets the watermark image from the bytes of an image file; the cached image is dropped.
        /// </summary>
        public void PutImage(byte[] bytes)
        {
            if (image != null && bytes != null && image.SequenceEqual(bytes)) return;

            image = bytes;
            cachedImage = null;
        }

        /// <summary>
        /// Returns the image prepared for drawing (with the transparency applied), or null when none
        /// is cached.
        /// </summary>
        public byte[] GetCachedImage()
        {
            return cachedImage;
        }

        /// <summary>
        /// Keeps the image prepared for drawing until the image or its transparency changes.
        /// </summary>
        public void PutCachedImage(byte[] bytes)
        {
            cachedImage = bytes;
        }
        #endregion
    }
}
