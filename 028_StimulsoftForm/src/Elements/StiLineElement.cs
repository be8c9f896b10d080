/*
 * Defines a line element for a form, with a color and a thickness. Both values go through the base
 * element's property store, and a shared static table supplies their defaults. Saving writes the
 * base properties first and then each value together with its default. Loading reads only this
 * element's two names from the serialized object and then passes the same object on to the base
 * class.
 */
using Stimulsoft.Form.Localization;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Elements
{
    public class StiLineElement : Base.StiElement
    {
        public override void SaveToSerializedObject(Serialization.IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            // Each default is unboxed to the property's exact type. The LineThickness entry must
            // therefore stay a boxed int, because a boxed long or decimal in the table would make
            // this cast throw.
            objectToSaveInto.WriteColorIfNotDefault(nameof(LineColor), LineColor, (Color)defaultValues[nameof(LineColor)]);
            objectToSaveInto.WriteIntIfNotDefault(nameof(LineThickness), LineThickness, (int)defaultValues[nameof(LineThickness)]);
        }

        public override void LoadFromSerializedObject(Serialization.IStiSerializedObject objectToLoadFrom)
        {
            // Property names other than the two cases below match nothing and are skipped. The
            // base call after the loop still receives the whole object.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(LineColor):
                        LineColor = objectToLoadFrom.ReadAsColor(propertyName);
                        break;
                    case nameof(LineThickness):
                        LineThickness = objectToLoadFrom.ReadAsInt(propertyName);
                        break;
                }
            }

            base.LoadFromSerializedObject(objectToLoadFrom);
        }

        public override object Clone()
        {
            // The cast throws InvalidCastException if the base clone is not a StiLineElement.
            return (StiLineElement)base.Clone();
        }

        /// <summary>
        /// Static readonly, so it is built once and shared by every instance. LineColor defaults to
        /// opaque ARGB (255, 192, 191, 192) and LineThickness to 1.
        /// </summary>
        private static readonly Dictionary<string, object> defaultValues = new Dictionary<string, object>
        {
            {nameof(LineColor), Color.FromArgb(255, 192, 191, 192) },
            {nameof(LineThickness), 1 }
        };

        /// <summary>
        /// Gets or sets a color of a line.
        /// </summary>
        [StiPropertyLabelKey(nameof(LineColor))]
        public Color LineColor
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
        /// Gets or sets a thickness of a line.
        /// </summary>
        [StiPropertyLabelKey(nameof(LineThickness))]
        public int LineThickness
        {
            get
            {
                return (int)GetPropertyOrDefault(defaultValues);
            }
            set
            {
                SetPropertyTo(value, defaultValues);
            }
        }

        public StiLineElement()
        {
            // Lines start with an empty label, while the other elements here use a localized
            // component name.
            Label = string.Empty;
        }
    }
}
