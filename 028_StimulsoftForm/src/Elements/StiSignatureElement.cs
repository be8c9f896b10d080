/*
 * Models a signature field: its drawing panel size, pen color, signature type, an optional
 * background image, and the Required, Tooltip and Placeholder settings. Property values live in
 * the base element's store, with fallbacks in the static defaultValues table. Save and load move
 * them through an IStiSerializedObject under keys built with nameof; base data is written first on
 * save and read last on load. Width and height are clamped to MinWidth and MinHeight in their
 * setters, so loaded values are clamped as well. GetResizedSignatureImageByteArray turns the
 * stored BackgroundImage into a PNG scaled to the current panel size.
 */
using System.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using Stimulsoft.Form.Elements.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Form.Localization;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Elements
{
    public class StiSignatureElement : StiElement
    {
        #region IStiElement.Methods
        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            
            objectToSaveInto.WriteBoolIfNotDefault(nameof(this.Required), this.Required,
                (bool)defaultValues[nameof(this.Required)]);

            objectToSaveInto.WriteStringIfNotDefault(nameof(this.Tooltip), this.Tooltip,
                (string)defaultValues[nameof(this.Tooltip)]);

            objectToSaveInto.WriteStringIfNotDefault(nameof(this.Placeholder), this.Placeholder,
                (string)defaultValues[nameof(this.Placeholder)]);

            // The width and height defaults equal MinWidth and MinHeight, so a panel left at its
            // minimum size is compared against those same values here.
            objectToSaveInto.WriteIntIfNotDefault(nameof(this.SignaturePanelWidth), this.SignaturePanelWidth,
                (int)defaultValues[nameof(this.SignaturePanelWidth)]);

            objectToSaveInto.WriteIntIfNotDefault(nameof(this.SignaturePanelHeight), this.SignaturePanelHeight,
                (int)defaultValues[nameof(this.SignaturePanelHeight)]);

            objectToSaveInto.WriteEnumIfNotDefault(nameof(this.SignatureType), this.SignatureType,
                (StiSignatureType)defaultValues[nameof(this.SignatureType)]);

            objectToSaveInto.WriteByteArrayIfNotDefault(nameof(this.BackgroundImage), this.BackgroundImage,
                (byte[])defaultValues[nameof(this.BackgroundImage)]);
            
            objectToSaveInto.WriteColorIfNotDefault(nameof(this.PenColor), this.PenColor,
                (Color)defaultValues[nameof(this.PenColor)]);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            // Keys not listed below are ignored in this loop, and the base loader runs afterwards
            // on the same object. The width and height cases go through the clamping setters, so a
            // stored width of 150 comes back as 200.
            foreach (string name in objectToLoadFrom.PropertyNames)
            {
                switch (name)
                {
                    case nameof(this.Required):
                        this.Required = objectToLoadFrom.ReadAsBool(name);
                        break;
                    case nameof(this.Tooltip):
                        this.Tooltip = objectToLoadFrom.ReadAsString(name);
                        break;
                    case nameof(this.Placeholder):
                        this.Placeholder = objectToLoadFrom.ReadAsString(name);
                        break;
                    case nameof(this.SignaturePanelWidth):
                        this.SignaturePanelWidth = objectToLoadFrom.ReadAsInt(name);
                        break;
                    case nameof(this.SignaturePanelHeight):
                        this.SignaturePanelHeight = objectToLoadFrom.ReadAsInt(name);
                        break;
                    case nameof(this.SignatureType):
                        this.SignatureType = objectToLoadFrom.ReadAsEnum<StiSignatureType>(name);
                        break;
                    case nameof(this.BackgroundImage):
                        this.BackgroundImage = objectToLoadFrom.ReadAsByteArray(name);
                        break;
                    case nameof(this.PenColor):
                        this.PenColor = objectToLoadFrom.ReadAsColor(name);
                        break;
                }
            }
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public override object Clone()
        {
            var clone = (StiSignatureElement) base.Clone();
            // The background bytes are copied into a new array so the clone and the original do
            // not share one buffer. A null image stays null through the null-conditional call.
            clone.BackgroundImage = (byte[]) this.BackgroundImage?.Clone();
            // SignatureTextBoxText lives outside the property store and is not written by
            // SaveToSerializedObject, so Clone assigns it here explicitly.
            clone.SignatureTextBoxText = (string) this.SignatureTextBoxText?.Clone();
            return clone;
        }

        #endregion

        #region Properties        
        
        [StiPropertyLabelKey(nameof(PenColor))]
        public Color PenColor
        {
            get
            {
                return (Color) GetPropertyOrDefault(defaultValues, nameof(this.PenColor));
            }
            set
            {
                SetPropertyTo(value, defaultValues, nameof(this.PenColor));
            }
        }
        
        [StiPropertyLabelKey(nameof(Required))]
        public bool Required
        {
            get
            {
                return (bool) GetPropertyOrDefault(defaultValues, nameof(this.Required));
            }
            set
            {
                SetPropertyTo(value, defaultValues, nameof(this.Required));
            }
        }

        [StiPropertyLabelKey(nameof(Tooltip))]
        public string Tooltip
        {
            get
            {
                return (string) GetPropertyOrDefault(defaultValues, nameof(this.Tooltip));
            }
            set
            {
                SetPropertyTo(value, defaultValues, nameof(this.Tooltip));
            }
        }

        public string Placeholder
        {
            get
            {
                return (string) GetPropertyOrDefault(defaultValues, nameof(this.Placeholder));
            }
            set
            {
                SetPropertyTo(value, defaultValues, nameof(this.Placeholder));
            }
        }

        [StiPropertyLabelKey("Width")]
        public int SignaturePanelWidth
        {
            get
            {
                return (int)GetPropertyOrDefault(defaultValues, nameof(this.SignaturePanelWidth));
            }
            set
            {
                // Values below the minimum are raised to it: a width of 150 becomes 200, while 350
                // is kept. The height setter applies the same rule with MinHeight, turning 60 into
                // 100.
                int newValue = Math.Max(StiSignatureElement.MinWidth, value);
                SetPropertyTo(newValue, defaultValues, nameof(this.SignaturePanelWidth));
            }
        }        
        
        [StiPropertyLabelKey("Height")]
        public int SignaturePanelHeight
        {
            get
            {
                return (int)GetPropertyOrDefault(defaultValues, nameof(this.SignaturePanelHeight));
            }
            set
            {
                int newValue = Math.Max(StiSignatureElement.MinHeight, value);
                SetPropertyTo(newValue, defaultValues, nameof(this.SignaturePanelHeight));
            }
        }

        [StiPropertyLabelKey("Type")]
        public StiSignatureType SignatureType
        {
            get
            {
                return (StiSignatureType) GetPropertyOrDefault(defaultValues, nameof(this.SignatureType));
            }
            set
            {
                SetPropertyTo(value, defaultValues, nameof(this.SignatureType));
            }
        }

        /// <summary>
        /// Holds encoded image bytes. GetResizedSignatureImageByteArray decodes them with Bitmap,
        /// so they must be in a format GDI+ can read.
        /// </summary>
        public byte[] BackgroundImage
        {
            get
            {
                return (byte[]) GetPropertyOrDefault(defaultValues, nameof(this.BackgroundImage));
            }
            set
            {
                SetPropertyTo(value, defaultValues, nameof(this.BackgroundImage));
            }
        }

        /// <summary>
        /// A plain auto-property that is not backed by the property store or defaultValues and is
        /// not serialized. Only Clone copies it explicitly.
        /// </summary>
        public string SignatureTextBoxText { get; set; }

        #endregion
        
        #region Default values
        /// <summary>
        /// Every property read or written through GetPropertyOrDefault, SetPropertyTo or the save
        /// calls needs an entry here whose type matches the cast used on it. Otherwise the casts or
        /// the indexer throw.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>()
        {
            { nameof(Required), false },
            { nameof(Tooltip), string.Empty },
            { nameof(Placeholder), string.Empty },
            { nameof(SignaturePanelWidth), StiSignatureElement.MinWidth },
            { nameof(SignaturePanelHeight), StiSignatureElement.MinHeight },
            { nameof(SignatureType), StiSignatureType.Signature },
            { nameof(BackgroundImage), null },
            { nameof(PenColor), Color.Black }
        };
        #endregion

        /// <summary>
        /// Lower bound for the panel, used both by the clamping setters and as the default panel
        /// size.
        /// </summary>
        public static int MinWidth => 200;

        public static int MinHeight => 100;

        /// <summary>
        /// Decodes BackgroundImage, stretches it onto a new bitmap of SignaturePanelWidth by
        /// SignaturePanelHeight, and returns that bitmap encoded as PNG. Aspect ratio is not kept:
        /// a 400 by 400 image drawn into the default 200 by 100 panel has its width halved and its
        /// height quartered. BackgroundImage must be non-null, because the MemoryStream constructor
        /// throws ArgumentNullException on null, and it must hold decodable image data.
        /// </summary>
        public byte[] GetResizedSignatureImageByteArray()
        {
            // The using blocks dispose in reverse order, so the source stream outlives
            // originalImage. GDI+ needs this, because a Bitmap built from a stream keeps reading
            // that stream.
            using (var ms = new MemoryStream(this.BackgroundImage))
            using (var originalImage = new Bitmap(ms))
            using (var resizedImage = new Bitmap(this.SignaturePanelWidth, this.SignaturePanelHeight))
            {
                using (var g = Graphics.FromImage(resizedImage))
                {
                    // Drawing with an explicit destination width and height scales the whole
                    // source image to fill the new bitmap.
                    g.DrawImage(originalImage, 0, 0, resizedImage.Width, resizedImage.Height);
                }

                using (var imageMemoryStream = new MemoryStream())
                {
                    resizedImage.Save(imageMemoryStream, ImageFormat.Png);
                    return imageMemoryStream.ToArray();
                }
            }
        }

        #region Constructor
        public StiSignatureElement()
        {
            // The default label is the localized component name, looked up under the Components
            // group.
            Label = StiLocalization.Get("Components", "StiSignature");
        }
        #endregion
    }
}
