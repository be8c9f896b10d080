/*
 * Defines a panel that acts as a rectangular container with its own width, height and background
 * color. The size is stored in the base element's property store and defaults to the static
 * minimums. Each setter clamps its value up to the matching minimum. The content area is the full
 * panel size, because no padding is subtracted. Save and load follow the same pattern as the other
 * elements: base first on save, and own properties first on load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Elements
{
    public class StiPanelElement : Base.StiRectangleContainer
    {
        public override void SaveToSerializedObject(Serialization.IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            // The value is written together with its default, which is the minimum size.
            objectToSaveInto.WriteDecimalIfNotDefault(nameof(Width), Width, (decimal)defaultValues[nameof(Width)]);
            objectToSaveInto.WriteDecimalIfNotDefault(nameof(Height), Height, (decimal)defaultValues[nameof(Height)]);
            objectToSaveInto.WriteColorIfNotDefault(nameof(BackgroundColor), BackgroundColor, (Color)defaultValues[nameof(BackgroundColor)]);
        }

        public override void LoadFromSerializedObject(Serialization.IStiSerializedObject objectToLoadFrom)
        {
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Width):
                        // Loaded sizes pass through the clamping setters, so a stored value below
                        // the minimum comes back raised to it.
                        Width = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                    case nameof(Height):
                        Height = objectToLoadFrom.ReadAsDecimal(propertyName);
                        break;
                    case nameof(BackgroundColor):
                        BackgroundColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public override object Clone()
        {
            return (StiPanelElement)base.Clone();
        }

        /// <summary>
        /// A static readonly initializer that reads the static MinWidth and MinHeight, so the
        /// default size is 150 by 50. The values are boxed as decimal because those properties
        /// return decimal literals.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            {nameof(Width), MinWidth },
            {nameof(Height), MinHeight },
            {nameof(BackgroundColor), Color.Transparent }
        };

        /// <summary>
        /// Gets or sets the width of component.
        /// </summary>
        [StiPropertyLabelKey(nameof(Width))]
        public decimal Width
        {
            get
            {
                return (decimal)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                // For example, setting Width to 100 stores 150, while setting it to 200 stores
                // 200.
                var decimalError = Math.Max(MinWidth, value);
                SetPropertyTo(decimalError, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the height of component.
        /// </summary>
        [StiPropertyLabelKey(nameof(Height))]
        public decimal Height
        {
            get
            {
                return (decimal)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                // The height is clamped the same way against 50.
                var decimalError = Math.Max(MinHeight, value);
                SetPropertyTo(decimalError, defaultValues);
            }
        }

        /// <summary>
        /// Gets or sets the background color of component.
        /// </summary>
        [StiPropertyLabelKey("BackColor")]
        public Color BackgroundColor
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
        /// Gets the minimum width of component.
        /// </summary>
        public static decimal MinWidth => 150M;

        /// <summary>
        /// Gets the minimum height of component.
        /// </summary>
        public static decimal MinHeight => 50M;

        /// <summary>
        /// Gets the width of content.
        /// </summary>
        public override decimal ContentAreaWidth => Width;

        /// <summary>
        /// Gets the height of content.
        /// </summary>
        public override decimal ContentAreaHeight => Height;

        public StiPanelElement()
        {
            // The label comes from the localized "StiPanel" component name.
            Label = Localization.StiLocalization.Get("Components", "StiPanel");
        }
    }
}
