/*
 * Defines a page that acts as a rectangular container. Its size lives inside PaperKind, and
 * Padding surrounds the content area. Width and Height read from PaperKind and write back a
 * changed copy. Each is kept at least as large as the sum of the paddings on its axis. Setting the
 * orientation swaps Width and Height so that the shorter side becomes the width for portrait or
 * the height for landscape. The page also stores a background color, an optional image as bytes
 * with an aspect-ratio flag, and a new GUID Key per instance. The Key is not part of the shown
 * save or load.
 */
using Stimulsoft.Form.Localization;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace Stimulsoft.Form.Elements
{
    public class StiPageElement : Base.StiRectangleContainer
    {
        public override void SaveToSerializedObject(Serialization.IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            // Width and Height are not written on their own, because they are carried inside
            // PaperKind.
            objectToSaveInto.WriteEnumIfNotDefault(nameof(Orientarion), Orientarion, (StiPageOrientation)defaultValues[nameof(Orientarion)]);
            objectToSaveInto.WriteFormObjectIfNotDefault(nameof(Padding), Padding, (StiPadding)defaultValues[nameof(Padding)]);
            objectToSaveInto.WriteFormObjectIfNotDefault(nameof(PaperKind), PaperKind, (StiPagePaperKind)defaultValues[nameof(PaperKind)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(BackColor), BackColor, (Color)defaultValues[nameof(BackColor)]);
            objectToSaveInto.WriteBoolIfNotDefault(nameof(PreserveAspectRatio), PreserveAspectRatio, (bool)defaultValues[nameof(PreserveAspectRatio)]);
            objectToSaveInto.WriteByteArrayIfNotDefault(nameof(ImageByteArray), ImageByteArray, (byte[])defaultValues[nameof(ImageByteArray)]);
        }

        public override void LoadFromSerializedObject(Serialization.IStiSerializedObject objectToLoadFrom)
        {
            // Assignments follow the order of PropertyNames. The Orientarion setter resizes
            // whatever PaperKind and Padding hold when it runs, so the final size depends on
            // whether those properties are read before or after it.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Orientarion):
                        Orientarion = objectToLoadFrom.ReadAsEnum<StiPageOrientation>(propertyName);
                        break;
                    case nameof(Padding):
                        Padding = objectToLoadFrom.ReadAsPadding(propertyName);
                        break;
                    case nameof(PaperKind):
                        PaperKind = objectToLoadFrom.ReadAsPaperKind(propertyName);
                        break;
                    case nameof(BackColor):
                        BackColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(PreserveAspectRatio):
                        PreserveAspectRatio = objectToLoadFrom.ReadAsBool(propertyName);
                        break;
                    case nameof(ImageByteArray):
                        ImageByteArray = objectToLoadFrom.ReadAsByteArray(propertyName);
                        break;
                }
            }

            // The base container loads after the page's own settings.
            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public override object Clone()
        {
            // The cast throws InvalidCastException if the base clone has a different runtime type.
            return (StiPageElement)base.Clone();
        }

        /// <summary>
        /// The defaults give a portrait A4 page with 37.44 padding on every side and a transparent
        /// background. The image defaults to null, so the byte-array write receives null as its
        /// default.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            {nameof(Orientarion), StiPageOrientation.Portrait },
            {nameof(Padding), new StiPadding(37.44M, 37.44M, 37.44M, 37.44M) },
            {nameof(PaperKind), StiPagePaperKind.FromStandardPaperKind(global::System.Drawing.Printing.PaperKind.A4) },
            {nameof(BackColor), Color.Transparent },
            {nameof(PreserveAspectRatio), false },
            {nameof(ImageByteArray), null },
        };

        /// <summary>
        /// Gets or sets the value indicating whether we should keep the image aspect ratio. 
        /// </summary>
        [StiPropertyLabelKey(nameof(PreserveAspectRatio))]
        public bool PreserveAspectRatio
        {
            get
            {
                return (bool)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the image in byte array.
        /// </summary>
        public byte[] ImageByteArray
        {
            get
            {
                return (byte[])GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the orientation.
        /// </summary>
        public StiPageOrientation Orientarion
        {
            get
            {
                return (StiPageOrientation)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                // Only Portrait and Landscape resize the page. Any other value is stored without a
                // swap.
                if (value == StiPageOrientation.Portrait)
                {
                    // Both extremes are taken before either side is assigned, so the swap never
                    // reads a half-updated size. For example, an 800 by 600 page becomes 600 by
                    // 800 in portrait.
                    var min = Math.Min(Width, Height);
                    var max = Math.Max(Width, Height);
                    Width = min;
                    Height = max;
                }
                else if (value == StiPageOrientation.Landscape)
                {
                    var max = Math.Max(Width, Height);
                    var min = Math.Min(Width, Height);
                    Width = max;
                    Height = min;
                }

                // The orientation is stored after the resize, and it is stored even when the sides
                // already matched.
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        [StiPropertyLabelKey(nameof(Padding))]
        public StiPadding Padding
        {
            get
            {
                return (StiPadding)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the paper kind.
        /// </summary>
        [StiPropertyLabelKey(nameof(PaperKind))]
        public StiPagePaperKind PaperKind
        {
            get
            {
                return (StiPagePaperKind)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the backgorund color. 
        /// </summary>
        [StiPropertyLabelKey(nameof(BackColor))]
        public Color BackColor
        {
            get
            {
                return (Color)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        [StiPropertyLabelKey(nameof(Width))]
        public Decimal Width
        {
            // The width is not stored on its own; it always comes from the current PaperKind.
            get { return PaperKind.Width; }
            set
            {
                // The width is clamped so that ContentAreaWidth cannot go negative. With the
                // default 37.44 padding on each side, a requested width of 50 becomes 74.88.
                var decimalError = Math.Max(value, Padding.Left + Padding.Right);
                // PaperKind is replaced by the copy with the new width, so Width setters always go
                // through the PaperKind setter.
                PaperKind = PaperKind.WithWidth(decimalError);
            }
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        [StiPropertyLabelKey(nameof(Height))]
        public Decimal Height
        {
            get { return PaperKind.Height; }
            set
            {
                // The same clamp applies vertically, using the top and bottom padding.
                var decimalError = Math.Max(value, Padding.Top + Padding.Bottom);
                PaperKind = PaperKind.WithHeight(decimalError);
            }
        }

        public override decimal ContentAreaWidth
        {
            get
            {
                // Padding is read once into a local, so both sides come from the same value. A
                // 600-wide page with the default padding gives 600 - 37.44 - 37.44 = 525.12.
                var padding = Padding;
                return Width - padding.Left - padding.Right;
            }
        }

        public override decimal ContentAreaHeight
        {
            get
            {
                var padding = Padding;
                return Height - padding.Top - padding.Bottom;
            }
        }

        /// <summary>
        /// Each call returns a new page with its own new Key.
        /// </summary>
        public static StiPageElement GetEmpty()
        {
            return new StiPageElement();
        }

        public string Key { get; set; }

        public StiPageElement()
        {
            // Every construction, including the one inside GetEmpty, produces a new GUID string.
            Key = Guid.NewGuid().ToString();
        }
    }
}
